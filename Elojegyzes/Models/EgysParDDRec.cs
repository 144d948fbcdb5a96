/*
 * Positional record of two strings, ID_PARAM and PARAMNEV, compared by value rather than
 * reference.
 */
#nullable disable

namespace Elojegyzes.Models;

public record EgysParDDRec(string ID_PARAM, string PARAMNEV);
