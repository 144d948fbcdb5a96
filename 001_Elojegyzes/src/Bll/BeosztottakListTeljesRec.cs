namespace Elojegyzes.Bll;

/// <summary>
/// One subordinate of a group leader (FE_BEOSZTOTTAK row) with the subordinate's name and
/// numbers. Fkcsoportvezid is FE_BEOSZTOTTAK.FI_CSOPVEZ, Fi_dolgozo the subordinate's patient id.
/// </summary>
public record BeosztottakListTeljesRec(int Id, int Fkcsoportvezid, decimal Fi_dolgozo, string Nev, string PalyazoSzam, string Torzsszam);
