/*
 * Maps a row of three required decimal columns and acts as its own EF Core configuration, which
 * makes ID a database identity column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_JOGSI_KORLATOZAS : IEntityTypeConfiguration<FE_JOGSI_KORLATOZAS>
    {
        [Key]
        public decimal ID { get; set; }
        public decimal FI_KORL_TIPUS { get; set; }
        public decimal FI_JOGSI { get; set; }

        public void Configure(EntityTypeBuilder<FE_JOGSI_KORLATOZAS> builder)
        {
            // Leave ID at 0 when adding a row; the database assigns it, starting at 1.
            builder.Property(t => t.ID).UseIdentityColumn(1);
        }
    }
}
