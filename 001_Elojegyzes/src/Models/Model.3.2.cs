using Microsoft.Data.SqlClient;

namespace Elojegyzes.Models
{
    public partial class Model
    {

        /// <summary>
        /// Id is decimal, not int. Among the numeric members, only VergiKod, KeretKod and Kategk
        /// accept null.
        /// </summary>
        public record VizsgTipusokRec(

        decimal Id,
        string TipusNev,
        string ApechaKod,
        decimal? VergiKod,
        decimal? KeretKod,
        string Rendelheto,
        string ElojTipus,
        string Vizsgalo,
        decimal? Kategk,
        string Bnkod,
        string Spec,
        string Szurtnem,
        string CatLev,
        string VizsgFaj,
        string VizsNaplo
        );

    }
}
