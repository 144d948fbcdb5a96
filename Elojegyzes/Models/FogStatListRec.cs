namespace Elojegyzes.Models
{
    public partial class Model
    {
        /// <summary>
        /// Fogstátusz lista rekord.
        /// </summary>
        public partial record FogStatListRec(
            decimal Id_Fogterkep,
            DateTime Datum,
            decimal Fi_Hist,
            string? Fogzin,
            string? Erzekenyseg
        );
    }
}
