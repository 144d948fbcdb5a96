namespace Elojegyzes.Models
{
    public partial class Model
    {
        /// <summary>
        /// Fogászat szűrések lista elem modell.
        /// </summary>
        public record FogSzuresListRec(
            decimal ID_FOG_SZURES,
            decimal FI_HISTORY,
            decimal FI_KEZELO,
            DateTime DATUM,
            string REGISTER,
            string KEZELO
        );

        /// <summary>
        /// Fogászat szűrések részletes modell.
        /// </summary>
        public record FogSzuresRec(
            decimal ID_FOG_SZURES,
            decimal FI_HISTORY,
            decimal FI_KEZELO,
            DateTime DATUM,
            string REGISTER,
            string STO,
            string PARA,
            string CARI,
            string HIANY,
            string RENDELL,
            string EGYEB,
            string KEZELES,
            string SZAJ,
            string PARADON,
            string POTLAS,
            string SZABALYOZAS,
            string SZAJ_TEXT,
            string PARADON_TEXT,
            string POTLAS_TEXT,
            string SZABALYOZAS_TEXT,
            DateTime MODDATUM,
            string FEJLODES
        );
    }
}
