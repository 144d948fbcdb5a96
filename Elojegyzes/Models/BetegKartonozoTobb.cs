/*
 * Groups row records with one decimal value, and the list stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Elojegyzes.Models;

public class BetegKartonozoTobb
{
    public List<BetegKartomozoRec> betegKartomozoRec { get; set; }
    public decimal beteg { get; set; }
}
