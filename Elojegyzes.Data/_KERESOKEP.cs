/*
 * Maps a row with a string primary key and four string columns. Its empty Configure leaves the
 * mapping to EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _KERESOKEP : IEntityTypeConfiguration<_KERESOKEP>
    {
        /// <summary>
        /// The caller supplies this key; EF Core does not generate string keys by convention.
        /// </summary>
        [Key]
        public string ID_KERESOKEP { get; set; }
        public string KERESOKEPNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_KERESOKEP> builder)
        {
            
        }
    }
}
