/*
 * LinqToDB entity keyed on an int ID_KOT_VIZSG; Size(15) limits FI_KOD, which unlike Id_dolgozo
 * carries no NotNull marker.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public class KotVizsgSave {
        [Column("ID_KOT_VIZSG"), PrimaryKey, NotNull]
        public int ID_KOT_VIZSG { get; set; }
        [Column("FI_KOD"), Size(15)]
        public string FI_KOD { get; set; } = null!;
        [Column("Id_dolgozo"), NotNull]
        public int Id_dolgozo { get; set; }
        [Column("KOV_DATUM"), Nullable]
        public DateTime? KOV_DATUM { get; set; }
    }
}
