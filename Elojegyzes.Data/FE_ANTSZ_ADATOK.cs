/*
 * Maps one EF Core entity whose shape comes only from the [Key] attribute and the property types,
 * because Configure adds nothing.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ANTSZ_ADATOK : IEntityTypeConfiguration<FE_ANTSZ_ADATOK> 
    {
        [Key]
        public decimal ID_ANTSZ_ADATOK { get; set; }
        
        public decimal FI_MUNKAVALLALO { get; set; }
        
        /// <summary>
        /// DATUM is a non-nullable DateTime, so its column is required and an unset instance
        /// carries DateTime.MinValue.
        /// </summary>
        public DateTime DATUM { get; set; }

        public string? IDO { get; set; }

        public string? ANYAG { get; set; }

        public string? ERTEK { get; set; }

        public string? MINTA { get; set; }

        public void Configure(EntityTypeBuilder<FE_ANTSZ_ADATOK> builder)
        {
        }
    }
}
