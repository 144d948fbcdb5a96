/*
 * Same shape as RendelesAdatModel, except that ErtekD1 is a string here rather than a nullable
 * decimal.
 */
#nullable disable

using System;
using System.Collections.Generic;

namespace Elojegyzes.Models;

public class RendelesAdatModelH {
    public string[] ErtekSA1 { get; set; }
    public DateTime? ErtekDt1 { get; set; }
    public string ErtekD1 { get; set; }
    public decimal? ErtekD2 { get; set; }
    public decimal? ErtekD3 { get; set; }
    public List<RendIdoData> ErtekIA1 { get; set; }
}
