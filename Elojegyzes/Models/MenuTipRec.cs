/*
 * Record holding a KOD string and a MEGNEV string, compared by value.
 */
namespace Elojegyzes.Models;
public record MenuTipRec(string KOD, string MEGNEV);
