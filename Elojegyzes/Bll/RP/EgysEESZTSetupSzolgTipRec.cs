/*
 * Positional record holding two strings, KOD and MEGNEVEZES, with value equality and
 * deconstruction.
 */
namespace Elojegyzes.BLL.RP;

public record EgysEESZTSetupSzolgTipRec(string KOD, string MEGNEVEZES);
