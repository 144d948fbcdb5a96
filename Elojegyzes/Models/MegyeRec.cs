/*
 * Record holding a KOD string and a NEV string, compared by value.
 */
namespace Elojegyzes.Models;
public record MegyeRec(string KOD, string NEV);
