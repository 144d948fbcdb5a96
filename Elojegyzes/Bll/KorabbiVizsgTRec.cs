using Elojegyzes.Data;
using LinqToDB;
using Microsoft.AspNetCore.DataProtection.XmlEncryption;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// VizsgDat is nullable, so consumers must handle examinations without a date.
    /// </summary>
    public partial record KorabbiVizsgTRec(decimal Id_Vizsgalat, DateTime? VizsgDat, string VizsgNev, string VizsgTipNev);
}
