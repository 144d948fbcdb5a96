/*
 * Positional record of one form entry; record equality compares the Document array by reference.
 */
namespace Elojegyzes.Models
{
    public record FormsRec(int Id_froms, decimal Fi_egyseg, string Label, byte[] Document, string Fi_szoveg, int Fi_tipus, string szures, string tipus);
}
