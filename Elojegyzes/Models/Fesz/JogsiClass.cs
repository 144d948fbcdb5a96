/*
 * An empty class sits beside two immutable four-value records; all their fields are strings except
 * the decimal ID_JTIPUS.
 */
namespace Elojegyzes.Models.Fesz
{
    public class JogsiClass
    {
        public JogsiClass()
        {
        }
    }

    public record FeJogsiTipusRec(decimal ID_JTIPUS, string NEV, string ERVENYES, string KOD);

    public record FeJogsiKategoriaRec(string ID_JOGSI_KATEGORIA, string MEGNEV, string TIPUS, string ARCHIV);
}
