/*
 * Maps a row with a decimal key, two optional decimal columns and two string columns. Only the
 * key's identity (seed 1, step 1) is configured; everything else, including the table name,
 * follows EF Core conventions.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.Proforma
{
    public class ELOSZLA_CSOPORT : IEntityTypeConfiguration<ELOSZLA_CSOPORT>
    {
        [Key]
        public decimal ID_ELOSZLA_CSOPORT { get; set; }
        public decimal? FI_PAVILON { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public decimal? FI_EGYSEG { get; set; }

        public void Configure(EntityTypeBuilder<ELOSZLA_CSOPORT> builder)
        {
            builder.Property(t => t.ID_ELOSZLA_CSOPORT)
                    .UseIdentityColumn(1, 1);
        }
    }
}
