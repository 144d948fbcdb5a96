/*
 * Holds a search view model. The nested BNOSearch_ pairs one DiagnozisEdit with a list of
 * BNOSearchRec results, beside a name-filter string.
 */
using System.Collections.Generic;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;

namespace Elojegyzes.Models
{
    public class BNOSearchClass
    {
        public BNOSearch_ bNOSearch_ { get; set; }
        /// <summary>
        /// Filter text for names; null until assigned.
        /// </summary>
        public string BnoNevSzures { get; set; }

        public class BNOSearch_
        {
            public DiagnozisEdit BnoEdit { get; set; }
            public List<BNOSearchRec> bNOSearch { get; set; }
        }
    }

}
