/*
 * Mutable bag of optional values: a string array, a nullable date, three nullable decimals and a
 * RendIdoData list.
 */
#nullable disable

using System;
using System.Collections.Generic;

namespace Elojegyzes.Models;

public class RendelesAdatModel {
    public string[] ErtekSA1 { get; set; }
    public DateTime? ErtekDt1 { get; set; }
    public decimal? ErtekD1 { get; set; }
    public decimal? ErtekD2 { get; set; }
    public decimal? ErtekD3 { get; set; }
    /// <summary>
    /// Starts as null because no list is created by default.
    /// </summary>
    public List<RendIdoData> ErtekIA1 { get; set; }
}
