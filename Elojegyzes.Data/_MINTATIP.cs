/*
 * Maps a row with a decimal key and six string columns. Configure makes the key an identity column
 * with seed 1 and step 1, so the database assigns ID_MINTATIP on insert.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _MINTATIP : IEntityTypeConfiguration<_MINTATIP>
    {
        [Key]
        public decimal ID_MINTATIP { get; set; }
        public string MINTATIP { get; set; }
        public string SP_TIP { get; set; }
        public string MINTAKOD { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_MINTATIP> builder)
        {
            // An entity added with ID_MINTATIP left at 0 lets the database pick the value, which
            // is read back into the property after saving.
            builder.Property(t => t.ID_MINTATIP)
                                .UseIdentityColumn(1, 1);
        }
    }
}
