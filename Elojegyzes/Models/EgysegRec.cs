/*
 * Positional record holding a decimal ID_EGYSEG and two strings, EGYSEGNEV and BELSOKOD.
 */
#nullable disable

namespace Elojegyzes.Models;

public record EgysegRec(decimal ID_EGYSEG, string EGYSEGNEV, string BELSOKOD);
