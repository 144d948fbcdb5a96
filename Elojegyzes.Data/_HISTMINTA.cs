/*
 * Holds _HISTMINTA rows with a decimal key that SQL Server numbers from 1, plus the string columns
 * MINTATIPUS, MINTANEV, MOD_SOR and TOLT_SOR.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _HISTMINTA : IEntityTypeConfiguration<_HISTMINTA>
    {
        [Key]
        public decimal ID_HISTMINTA { get; set; }
        public string MINTATIPUS { get; set; }
        public string MINTANEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public void Configure(EntityTypeBuilder<_HISTMINTA> builder)
        {
            // Leave ID_HISTMINTA unset when adding; the database assigns it.
            builder.Property(t => t.ID_HISTMINTA).UseIdentityColumn(1, 1);
        }
    }
}
