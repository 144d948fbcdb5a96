/*
 * Immutable positional record of five values; equality compares all five, as records do.
 */
namespace Elojegyzes.Models.Fesz
{
    public record FeszTelephelyRecRec(decimal Id_telep, string nev, decimal fi_munkaado, bool jel, int db);
}
