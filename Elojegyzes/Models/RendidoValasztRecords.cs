namespace Elojegyzes.Models
{
    // Choice-list rows of RecepcioServices (booking reception): id, name and a "jel" selection
    // flag, in the style of the other selection records.

    /// <summary>A doctor who has a consulting day after now (RecepcioServices.GetOrvosRendido).</summary>
    public record OrvosRendido(decimal Id_kezelo, string Kezelonev, bool jel);

    /// <summary>A unit with consulting days or opening hours after now (RecepcioServices.GetEgysegRendido).</summary>
    public record EgysegRendido(decimal Id_egyseg, string Egysegnev, bool jel);

    /// <summary>A non-archived examination type (RecepcioServices.GetVizsgRendido).</summary>
    public record VizsgRendido(decimal Id_v_tipus, string Megnev, bool jel);

    /// <summary>Patient and consulting-time ids of one booking row of KARTONOZO.</summary>
    public record ElojegyzAdatBetegRendido(decimal If_beteg, decimal? Fi_rendido);
}
