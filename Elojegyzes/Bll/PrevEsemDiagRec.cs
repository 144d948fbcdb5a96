/*
 * An immutable, value-compared record of a decimal and two non-nullable strings.
 */
namespace Elojegyzes.Bll
{
    public record PrevEsemDiagRec(decimal Id_Diag, string BnoKod, string BnoNev);
}
