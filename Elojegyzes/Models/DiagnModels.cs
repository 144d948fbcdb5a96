/*
 * Declares view data: a positional record for one earlier request row with decimal keys, a date
 * and display strings; a container pairing a list of those rows with titles and action names; and
 * a wrapper adding a history record.
 */
namespace Elojegyzes.Models
{
    using static Elojegyzes.Models.Model;

    public partial record KorabbiVizskerVizsgk(
      decimal Id_Vizsker,
      decimal? Id_History,
      decimal? Id_Egyseg,
      decimal? Id_Kero_Egyseg,
      decimal? K_sorsz,
      string BetegNev,
      string KeroOsztNev,
      string DiagnOsztNev,
      string KeroOrv,
      DateTime? MintaDatum,
      string Minta_Ok,
      string Speclab,
      string LeletezoOrv
    );



    public class KorabbiVizskerClass
    {
        public string Title { get; set; }
        public string ButtonTitle { get; set; }
        public string ActionName { get; set; }
        public string PrintActionName { get; set; }
        /// <summary>
        /// Holds a function name only as text, so whatever reads this model must resolve it by that
        /// name.
        /// </summary>
        public string SelectRowFnName { get; set; }
        public string EditPrintActionName { get; set; }
        public string EditActionName { get; set; }
        public string EditTitle { get; set; }

        /// <summary>
        /// No initializer, so this is null until assigned; callers must set it before iterating.
        /// </summary>
        public List<KorabbiVizskerVizsgk> korabbiVizskers { get; set; }
    }
    public class DiagnModels
    {
        public KorabbiVizskerClass korabbiVizskerClass { get; set; }
        public HistoryViewRec historyRec { get; set; }
    }


}
