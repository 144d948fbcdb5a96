namespace Elojegyzes.Models.Lists
{
    /// <summary>
    /// A traffic (driving-licence) examination type from FE_V_JELLEG_TIP; Kivalasztva marks the
    /// ones ticked on the form.
    /// </summary>
    public record ForgalmiTipus(string Nev, string Kod, bool Kivalasztva);

    /// <summary>
    /// A traffic examination character from FE_V_JELLEG, under the type FiKod.
    /// </summary>
    public record ForgalmiJelleg(string Nev, string JellegKod, string FiKod, bool Kivalasztva);
}
