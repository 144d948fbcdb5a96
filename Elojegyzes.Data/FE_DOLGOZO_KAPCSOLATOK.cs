/*
 * Maps an EF Core entity keyed by the int ID_KAPCSOLATOK, with four required columns and one
 * nullable ARCHIV string. Key generation is left to EF conventions because Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_DOLGOZO_KAPCSOLATOK : IEntityTypeConfiguration<FE_DOLGOZO_KAPCSOLATOK>
    {
        [Key]
        public int ID_KAPCSOLATOK { get; set; }

        public decimal FI_MUNKAVALLALO { get; set; }

        public decimal FI_MUNKAVALLALO_FELETTES { get; set; }

        public int FI_TITULUS { get; set; }

        public string? ARCHIV { get; set; }

        /// <summary>
        /// MODDATUM is non-nullable, so every row must carry a date, and an unset instance holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime MODDATUM { get; set; }

        public void Configure(EntityTypeBuilder<FE_DOLGOZO_KAPCSOLATOK> builder)
        {
        }
    }
}
