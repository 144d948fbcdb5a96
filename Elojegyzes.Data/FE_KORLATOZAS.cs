/*
 * Maps a row keyed by ID_KORLATOZAS that holds several nullable decimal reference columns, text
 * and three nullable timestamps; Configure adds nothing, so no relationship or default is
 * declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KORLATOZAS : IEntityTypeConfiguration<FE_KORLATOZAS>
    {
        [Key]
        public decimal ID_KORLATOZAS { get; set; }
        public decimal? FI_KORL_TIPUS { get; set; }
        public decimal? FI_VIZSGALAT { get; set; }
        public string JELLEG { get; set; }
        public string SZOVEG { get; set; }
        /// <summary>
        /// Despite its prefix this is an ordinary nullable column; the key is ID_KORLATOZAS.
        /// </summary>
        public decimal? ID_KORL { get; set; }
        public decimal? FI_HISTORY { get; set; }
        /// <summary>
        /// Sits beside FI_KORL_TIPUS as a separate column, and the model links neither to a type
        /// row.
        /// </summary>
        public decimal? FI_FE_KORLATOZAS_TIPUS { get; set; }
        public decimal? FI_FE_VIZSGALAT { get; set; }
        public DateTime? DATUM { get; set; }
        public DateTime? LETREHOZAS_DATUM { get; set; }
        public DateTime? MOD_DATUM { get; set; }
        public string MEGJEGYZES { get; set; }

        public void Configure(EntityTypeBuilder<FE_KORLATOZAS> builder)
        {

        }
    }
}
