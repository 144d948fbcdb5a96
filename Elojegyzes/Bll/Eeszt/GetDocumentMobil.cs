using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.Json;

namespace Elojegyzes.Bll.Eeszt
{
    /// <summary>
    /// E-leletek megjelenítéséhez, mobil verzióhoz.
    /// </summary>
    public record GetDocumentMobil
        (int Id,
        int? Fi_beteg,
        int? Fi_kezelo,
        string Szoveg,
        string Szoveg_elmondott,
        DateTime? Datum,
        string Nyugta);
}
