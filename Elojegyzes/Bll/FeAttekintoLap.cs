/*
 * Defines a positional record of one decimal, one timestamp and two strings, and a class that
 * groups several lists of records as settable properties. The lists are filled separately and read
 * together as one bundle.
 */
using Elojegyzes_new.Bll;
using Elojegyzes.Data;
using Microsoft.AspNetCore.Mvc;
using QRCoder;
using System.ComponentModel.Design;
using System.Reflection.Metadata;
using System.Security.Cryptography.X509Certificates;
using Elojegyzes.Models;
using System.Linq.Expressions;
using System.Reflection.Metadata.Ecma335;
using static HtmlAgilityPack.HtmlDocument;
using Microsoft.AspNetCore.Html;

namespace Elojegyzes.Bll;

/// <summary>
/// Because it is a record, equality compares all four values, so two entries holding the same
/// values count as equal.
/// </summary>
public record FeAttekintoLap(decimal History, DateTime Erkezesido, string JellegTipusNev,
            string JellegNev);    

        public class FeAttekintoLapClasas
    {     


    /// <summary>
    /// None of these list properties has an initializer, so each one is null until it is assigned.
    /// Assign a list before reading it or looping over it.
    /// </summary>
    public List<FeAttekintoLap> GetAttekintoLap { get; set; }
    public List<MunkavallaloListaTorzsadatMunkakorok> Fe_ListaTorzsadatMunkakorok { get; set; }
    public List<FeszVizsgalatClassLista> GetFeszVizsgalatLista { get; set; }
    public List<FeHallasgorbeClass> GetHallasgorbe { get; set; }

    public List<Elojegyzes.Models.DiagnozisRec> GetDiagnozis { get; set; }   
    public List<Elojegyzes.Models.BeavatkRec> GetBeavatkKorabbiakAll { get; set; }

    public List<HistdokumentumAll> GetHistdokumentumList {  get; set; }


}
