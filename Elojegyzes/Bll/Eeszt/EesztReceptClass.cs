/*
 * Holds prescription data: a positional record for one prescription row and a mutable class that
 * carries a list of those rows together with the date, reason and status filter values; neither
 * type has any behaviour of its own.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.WebSockets;
using System.Numerics;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text.Json;
using Elojegyzes.Data;
using QRCoder;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Data.SqlClient;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;

namespace Elojegyzes.Bll.Eeszt
{
    /// <summary>
    /// Being a positional record, instances compare by value across all 23 fields; the nullable
    /// amounts and dates may be absent, so readers must handle null.
    /// </summary>
    public record EesztReceptRec(decimal Id_Eeszt_Recept_Lista,
                                string Termeknev,
                                string TermTipus,
                                string Hatoanyag,
                                string Feliras_Jogcime,
                                decimal? FelirtMenny,
                                string MennyisegiEgys,
                                string Kiszereles,
                                string KiadottTermNev,
                                string KiadotTermTip,
                                string KiadottKiszereles,
                                decimal? KiadottMenny,
                                string KiadottMe,
                                string KiadasId,
                                string KiadoGyogysztarId,
                                string KiadoGyogyszereszId,
                                string FeliroOrvFirst,
                                string FeliroOrvLast,
                                string FeliroOrvStampNo,
                                string ReceptId,
                                string ReceptStatus,
                                DateTime? Kiallitas_Datuma,
                                DateTime? KiadasDatuma);
    /// <summary>
    /// Has no constructor, so ReceptList stays null until something assigns it.
    /// </summary>
    public class EesztReceptClass
    {
        // Output
        public List<EesztReceptRec> ReceptList { get; set; }

        // Filter      
        public DateTime? DatumTol { get; set; }
        /// <summary>
        /// Nothing here checks that DatumIg falls after DatumTol, or that either is set.
        /// </summary>
        public DateTime? DatumIg { get; set; }

        public String SosIndok { get; set; }

        /// <summary>
        /// Defaults to true, so a new instance filters for active prescriptions unless the caller
        /// clears it.
        /// </summary>
        public Boolean AktivReceptek { get; set; } = true;

    }
}
