namespace Elojegyzes.Models;

/// <summary>
/// One EESZT origin entry (configuration section "EeszOrigins"): the calling origin, the EESZT
/// institute (TMIH) whose units it may list, and whether it sees every unit (Orszagos).
/// </summary>
public class EeszTO
{
    public string origin { get; set; }
    public decimal? ID_TMIH_INSTITUTE { get; set; }
    public bool? Orszagos { get; set; }
}
