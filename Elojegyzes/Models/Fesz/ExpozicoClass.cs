namespace Elojegyzes.Models.Fesz;

/// <summary>
/// One recorded exposure (FE_EXPOZICIO row) of a worker, a plant or a job, with the names of its
/// type and category for listing and printing.
/// </summary>
public record ExpozicoClass(
    decimal ID_EXPOZICIO,
    decimal? FI_EXP_TIPUS,
    decimal? FI_EXP_KAT,
    string KategoriaNev,
    string TipusNev,
    string Kod,
    DateTime? IDOSZAK_E,
    DateTime? IDOSZAK_V);

/// <summary>
/// The period of one recorded exposure as posted back for saving.
/// </summary>
public class ExpozicioDatumClass
{
    public decimal? ID_EXPOZICIO { get; set; }
    public DateTime? IDOSZAK_E { get; set; }
    public DateTime? IDOSZAK_V { get; set; }
}

/// <summary>
/// An exposure category for a selection list.
/// </summary>
public record ExpozicioKategoriaSelectClass(decimal ID_EXP_KAT, string NEV, decimal SSZ, string ERVENYES);

/// <summary>
/// An exposure type for a selection list; Jel tells whether it is recorded for the asked
/// worker, plant or job.
/// </summary>
public record ExpozicioTipusSelectClass(decimal ID_EXP_TIPUS, decimal FI_EXP_KAT, string NEV, decimal SSZ,
    string ERVENYES, string KIBONTAS, string KOD, bool Jel);
