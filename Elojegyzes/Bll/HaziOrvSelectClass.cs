/*
 * Mutable holder pairing a list of HaziOrvRec entries with two nullable strings; all three start
 * null.
 */
using System.Collections.Generic;
using Elojegyzes.Models;
namespace Elojegyzes.Bll
{
    public class HaziOrvSelectClass
    {
        public List<HaziOrvRec>? HaziOrvosok { get; set; }
        public string? ValueHolderElement { get; set; }
        public string? DisplayerElement { get; set; }
    }
}
