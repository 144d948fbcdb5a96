/*
 * Maps an error record that stores a single text payload and a creation time, with a
 * database-generated integer key.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public class Error : IEntityTypeConfiguration<Error>
    {
        [Key]
        public int Id { get; set; }
        
        public string Values { get; set; }

        /// <summary>
        /// Non-nullable, so an unset value is stored as DateTime.MinValue.
        /// </summary>
        public DateTime Created { get; set; }

        public void Configure(EntityTypeBuilder<Error> builder)
        {
            builder.Property(t => t.Id).UseIdentityColumn();
        }
    }
}
