/*
 * Immutable record of ID_KAT, MEGNEV and HasKategoria, compared by value.
 */
namespace Elojegyzes.Bll
{
    public record ApolasKategRec(string ID_KAT, string MEGNEV, bool HasKategoria);
}
