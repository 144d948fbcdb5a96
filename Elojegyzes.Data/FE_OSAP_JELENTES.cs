/*
 * Maps a row keyed by a decimal ID, holding several text columns and an optional SZAM; Configure
 * is empty, so conventions fix the mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_OSAP_JELENTES : IEntityTypeConfiguration<FE_OSAP_JELENTES>
    {
        [Key]
        public decimal ID { get; set; }
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        public string TIP { get; set; }
        public string SZOVEG { get; set; }
        public decimal? SZAM { get; set; }
        /// <summary>
        /// The lower-case name binds to a column of the same name by convention.
        /// </summary>
        public string seged { get; set; }
        public string ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_OSAP_JELENTES> builder)
        {
        }
    }
}
