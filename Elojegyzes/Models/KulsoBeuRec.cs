/*
 * Immutable positional record of strings, a DateTime and a decimal VizskerId, compared by value.
 */
using System;

namespace Elojegyzes.Models
{
    public record KulsoBeuRec(string Tipus, string EgysegNev, string EgysegKod, string EgyediNev, DateTime KerDat, string BetegNev, string Torzsszam, string Palyazoszam, string Naploszam, decimal VizskerId);
}
