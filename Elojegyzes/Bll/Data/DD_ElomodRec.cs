/*
 * Record of two strings, ID_ELOMOD and MEGNEVEZES, set once through the constructor and compared
 * by value.
 */
namespace Elojegyzes.Bll.Data;

public record DD_ElomodRec(string ID_ELOMOD, string MEGNEVEZES);
