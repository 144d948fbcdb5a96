/*
 * Stores LICENCE_KEY and LICENCE_DATA text plus optional LICENCE_FILE bytes under a
 * database-generated ID_LICENCE.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class LICENCE : IEntityTypeConfiguration<LICENCE>
    {
        [Key]
        public decimal ID_LICENCE { get; set; }
        public string? LICENCE_KEY { get; set; }
        public string? LICENCE_DATA { get; set; }
        public byte[]? LICENCE_FILE { get; set; }

        public void Configure(EntityTypeBuilder<LICENCE> builder)
        {
            // With identity seed 1 and step 1, ID_LICENCE values run 1, 2, 3 as rows are inserted.
            builder.Property(t => t.ID_LICENCE).UseIdentityColumn(1, 1);
        }
    }
}
