/*
 * Maps a row holding an int identity key (seed 1, step 1), a second int column and a byte array,
 * which EF Core stores as a binary column.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _Preview : IEntityTypeConfiguration<_Preview>
    {
        [Key]
        public int ID { get; set; }
        public int SZOVEGID { get; set; }
        /// <summary>
        /// Null or empty arrays are stored as given; nothing here limits the array's length.
        /// </summary>
        public byte[] SZOVEG { get; set; }

        public void Configure(EntityTypeBuilder<_Preview> builder)
        {
            builder.Property(t => t.ID)
                        .UseIdentityColumn(1, 1);
        }
    }
}
