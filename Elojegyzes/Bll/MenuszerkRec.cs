/*
 * Immutable record with the menu fields plus a nullable int db, and it gets value-based equality.
 */
namespace Elojegyzes.Bll
{
    public record MenuszerkRec(string Id, string ParentId, string MenuName, string MenuType, string MenuIcon, string Action, int Sorrend, string Tipus, string Modul, int? db);
}
