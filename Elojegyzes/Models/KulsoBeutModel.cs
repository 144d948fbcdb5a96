/*
 * Bundles an EgysegKarbListRec list, KezdDat and VegeDat, and two action-name strings. EgysegList
 * stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Net.WebSockets;

namespace Elojegyzes.Models
{
    public class KulsoBeutModel
    {
        public List<EgysegKarbListRec> EgysegList { get; set; }
        public DateTime KezdDat { get; set; }
        public DateTime VegeDat { get; set; }
        public string ActionName { get; set; }
        public string XlsActionName { get; set; }
    }
}
