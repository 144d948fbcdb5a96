/*
 * Maps an EF Core entity keyed by ID_BETEGSEG, with one required decimal column and nullable text,
 * date and binary columns. Configure adds no mapping beyond the attributes.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_BETEGSEG : IEntityTypeConfiguration<FE_BETEGSEG>
    {
        [Key]
        public decimal ID_BETEGSEG { get; set; }

        public decimal FI_MUNKAVALLALO { get; set; }

        public string? JELLEG { get; set; }

        public string? BNO { get; set; }

        /// <summary>
        /// LEIRAS and SZOVEG_NEW are byte arrays mapped to binary columns and hold raw bytes.
        /// Nothing in this class converts them to text.
        /// </summary>
        public byte[]? LEIRAS { get; set; }

        public DateTime? DATUM { get; set; }

        public string? CRYPT { get; set; }

        public byte[]? SZOVEG_NEW { get; set; }

        public string? TIPUS { get; set; }

        public void Configure(EntityTypeBuilder<FE_BETEGSEG> builder)
        {
        }
    }
}
