/*
 * Immutable positional record carrying an examination id, code and next date; equality compares
 * all three values.
 */
using LinqToDB;
using LinqToDB.Mapping;

namespace Elojegyzes.Models.Beteg {
    public record KotVizsgSaveRecord(int ID_KOT_VIZSG, string FI_KOD, DateTime KOV_DATUM);
}
