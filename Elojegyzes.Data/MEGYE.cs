/*
 * Maps KOD to NEV; Configure is empty, so the [Key] attribute and EF Core conventions decide the
 * mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class MEGYE : IEntityTypeConfiguration<MEGYE>
    {
        /// <summary>
        /// EF Core requires key values, even though the type is string?.
        /// </summary>
        [Key]
        public string? KOD { get; set; }
        public string? NEV { get; set; }

        public void Configure(EntityTypeBuilder<MEGYE> builder)
        {
        }
    }
}
