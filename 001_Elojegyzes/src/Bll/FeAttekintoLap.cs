using Elojegyzes_new.Bll;
using Elojegyzes.Data;
using Elojegyzes.Data.Models;
using Elojegyzes.Data.Repository;
using Frontend.Models.Torzs;
using Microsoft.AspNetCore.Mvc;
using QRCoder;
using System.ComponentModel.Design;
using System.Reflection.Metadata;
using Elojegyzes_new.Bll.COM;
using System.Security.Cryptography.X509Certificates;
using Frontend.Models.Fesz;
using Elojegyzes.Models;
using System.Linq.Expressions;
using FrontEnd.API.DataAccsess;
using Elojegyzes_new.Models.Torzsadatok;
using Elojegyzes_new.Bll.Fesz;
using System.Reflection.Metadata.Ecma335;
using static HtmlAgilityPack.HtmlDocument;
using Microsoft.AspNetCore.Html;

namespace Elojegyzes.Bll;

/// <summary>
/// Positional record, so overview rows with identical fields compare equal.
/// </summary>
public record FeAttekintoLap(decimal History, DateTime Erkezesido, string JellegTipusNev,
            string JellegNev);    

        /// <summary>
        /// Every list starts null; whatever fills the page must assign each one before a reader
        /// enumerates it. GetDiagnozis and GetBeavatkKorabbiakAll hold records from another
        /// namespace.
        /// </summary>
        public class FeAttekintoLapClasas
    {     


    public List<FeAttekintoLap> GetAttekintoLap { get; set; }
    public List<Frontend.Models.Torzs.MunkavallaloListaTorzsadatMunkakorok> Fe_ListaTorzsadatMunkakorok { get; set; }
    public List<Bll.Fesz.FeszVizsgalatClassLista> GetFeszVizsgalatLista { get; set; }
    public List<Bll.Fesz.FeHallasgorbeClass> GetHallasgorbe { get; set; }

    public List<Elojegyzes.Models.DiagnozisRec> GetDiagnozis { get; set; }   
    public List<Elojegyzes.Models.BeavatkRec> GetBeavatkKorabbiakAll { get; set; }

    public List<HistdokumentumAll> GetHistdokumentumList {  get; set; }


}
