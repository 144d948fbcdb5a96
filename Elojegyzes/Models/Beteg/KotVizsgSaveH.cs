/*
 * LinqToDB mapping over the same four columns as KotVizsgSave, but with ID_KOT_VIZSG, FI_KOD and
 * Id_dolgozo typed as nullable strings instead of int and non-null string.
 */
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg
{
    public class KotVizsgSaveH
    {
        [Column("ID_KOT_VIZSG"), PrimaryKey, NotNull]
        public string? ID_KOT_VIZSG { get; set; }
        [Column("FI_KOD"), NotNull]
        public string? FI_KOD { get; set; }
        [Column("Id_dolgozo"), NotNull]
        public string? Id_dolgozo { get; set; }
        [Column("KOV_DATUM"), Nullable]
        public DateTime? KOV_DATUM { get; set; }
    }
}
