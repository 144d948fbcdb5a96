using Common;
using Elojegyzes.Data;
using LinqToDB;
using Microsoft.AspNetCore.DataProtection.XmlEncryption;
using static Elojegyzes.Data.AllDataModel;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// VizsgDat is nullable, so consumers must handle examinations without a date.
    /// </summary>
    public record KorabbiVizsgTRec(decimal Id_Vizsgalat, DateTime? VizsgDat, string VizsgNev, string VizsgTipNev);
}
