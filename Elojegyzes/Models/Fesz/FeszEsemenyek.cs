namespace Elojegyzes.Models.Fesz;

/// <summary>
/// One visit in the occupational-health event list of a worker or patient.
/// </summary>
public record FeszEsemenyek(
    decimal id_history,
    decimal fi_beteg,
    decimal? fi_kezeloorvos,
    decimal fi_egyseg,
    DateTime erkezesido,
    DateTime? tavozasido,
    string histlezarva,
    string orvosnev,
    string egysegnev,
    string vizsgalat,
    decimal? idvizsgala,
    string kat,
    string histtip,
    string bizalmas);
