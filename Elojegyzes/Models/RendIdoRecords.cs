namespace Elojegyzes.Models;

/// <summary>
/// One stored slot (RENDELESI_IDOK or Rendelesi_Nap) as AdminService.RendelesiIdokList groups it:
/// start, end (stored one second short), booking mode code and the number of patients per slot.
/// </summary>
public record DateTimeInterval(DateTime StartDate, DateTime EndDate, string Elomod, decimal? BetegSzam);

/// <summary>
/// Consecutive slots of equal length (and booking mode) merged into one block.
/// Elomod holds the booking mode's display name, BetegSzam the patients per slot of the block.
/// </summary>
public class GroupedInterval
{
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
    public int IntervalInMinutes { get; set; }
    public string Elomod { get; set; }
    public decimal BetegSzam { get; set; }
}

/// <summary>
/// A slot of a unit in the group editor (AdminService.RendIdoCsopSzerk).
/// </summary>
public record RendIdoListRec(decimal Id_Rendido, DateTime Kezd, DateTime Vege, string Elomod, string Net);

/// <summary>
/// A slot of a unit with its booking mode name, patient count and first examination type
/// (AdminService.RendelesiIdoList).
/// </summary>
public record RendelesiIdokRec(
    decimal Id_Rendido,
    DateTime Kezd,
    DateTime Vege,
    string Elomod,
    decimal? Beteg,
    bool HasExamination,
    string VizsgNev,
    decimal? Id_V_Tip);

/// <summary>
/// An examination type that can be booked into a slot (ELVEGEZHETO_VIZSGALAT_TIPUSOK).
/// </summary>
public record VegezhetoVizsgRec(decimal Id_V_Tipus, string Megnev, decimal? Perc, decimal? Fi_Egyseg);

/// <summary>
/// What the slot editor posts to AdminService.ModifyAndReplicateRendIdoRows: changed rows, the ids of
/// deleted rows, and how to copy the change to the same slots of other days and weeks.
/// </summary>
public class RendIdoModifyRequest
{
    public decimal Id_Egyseg { get; set; }
    public List<RendIdoRowModifyRec> Rows { get; set; } = new();
    public List<decimal> DeletedRowIds { get; set; } = new();
    public string[] SelectedDays { get; set; } = [];
    public int NumberOfWeeks { get; set; }
    public bool EveryOtherWeek { get; set; }
}

/// <summary>
/// A subordinate (FE_BEOSZTOTTAK row) of a group leader with the patient's data
/// (AdminService.BeosztottList).
/// </summary>
public record BeosztottakListTeljesRec(int Id, int Fkcsoportvezid, decimal Fi_Dolgozo, string Nev, string Taj, DateTime? SzulDat, string Torzsszam);
