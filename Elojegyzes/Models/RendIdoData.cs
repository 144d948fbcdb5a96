/*
 * Mutable pair of decimals, Id and Id_V_Tip, both zero until assigned.
 */
#nullable disable

namespace Elojegyzes.Models;

public class RendIdoData {
    public decimal Id { get; set; }
    public decimal Id_V_Tip { get; set; }
}
