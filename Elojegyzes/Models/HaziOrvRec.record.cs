/*
 * Immutable positional record; only FI_IRSZ may be null.
 */
namespace Elojegyzes.Models
{
    public record HaziOrvRec(
        decimal ID_HAZIORV,
        string KEZELONEV,
        string BELEPOKOD,
        decimal? FI_IRSZ,
        string VAROS,
        string CIM);
}
