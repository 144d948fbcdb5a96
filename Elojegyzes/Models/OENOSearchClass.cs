/*
 * Wraps a list of OENOSearchRec results. The list is null until assigned.
 */
using System.Collections.Generic;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;

namespace Elojegyzes.Models
{
    public class OENOSearchClass
    {
        public List<OENOSearchRec> oENOSearch { get; set; }
    }
}
