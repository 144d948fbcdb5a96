/*
 * Immutable positional record pairing two strings, AZ_KOD and MEGNEVEZES, with value-based
 * equality.
 */
#nullable disable

namespace Elojegyzes.Models;

public record AzKodRec(string AZ_KOD, string MEGNEVEZES);
