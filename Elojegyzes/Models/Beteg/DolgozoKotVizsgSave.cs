/*
 * LinqToDB entity for an employee-linked examination record, keyed on ID_KOT_VIZSG, with FI_KOD
 * and FI_KEZELO declared NotNull and the three dates optional.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class DolgozoKotVizsgSave {
        [Column("ID_KOT_VIZSG"), PrimaryKey, NotNull]
        public decimal ID_KOT_VIZSG { get; set; }
        [Column("FI_KOD"), NotNull]
        public string FI_KOD { get; set; } = null!;
        [Column("FI_MUNKAVALLALO"), Nullable]
        public decimal? FI_MUNKAVALLALO { get; set; }
        [Column("FI_VIZSGALAT"), Nullable]
        public decimal? FI_VIZSGALAT { get; set; }
        [Column("FI_KEZELO"), NotNull]
        public decimal FI_KEZELO { get; set; }
        [Column("ELVEGZ_DATUM"), Nullable]
        public DateTime? ELVEGZ_DATUM { get; set; }
        [Column("KOV_DATUM"), Nullable]
        public DateTime? KOV_DATUM { get; set; }
        [Column("MODDATUM"), Nullable]
        public DateTime? MODDATUM { get; set; }
        /// <summary>
        /// Unlike every other property here, VizsgNev carries no Column attribute.
        /// </summary>
        public string? VizsgNev { get; set; }
    }
}
