/*
 * Maps a row with a string primary key and four string columns. The empty Configure leaves the
 * whole mapping to EF Core conventions.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class _FIZIOKERES : IEntityTypeConfiguration<_FIZIOKERES>
    {
        /// <summary>
        /// Must be assigned before insert, because EF Core does not configure database generation
        /// for string keys by convention.
        /// </summary>
        [Key]
        public string ID_FIZIOKERES { get; set; }
        public string FIZIOKERESNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_FIZIOKERES> builder)
        {
            
        }
    }
}
