/*
 * Mutable result holding a Message string and a decimal Id_hist, which is zero when unset.
 */
#nullable disable


namespace Elojegyzes.Models;

public class RetHist {
    public string Message { get; set; }
    public decimal Id_hist { get; set; }
}
