/*
 * An immutable record in which only Fi_History is nullable and every other field is required.
 */
namespace Elojegyzes.Bll
{
    public record PrevEsemHistDokRec(decimal Id_Histdoku, decimal? Fi_History, string Leiras, string Szoveg);
}
