namespace Elojegyzes.Models.Lists
{
    /// <summary>
    /// A doctor (KEZELO row with KEZELOTIP "O") in a choice list: login code, name, id and the
    /// selection flag (SzotarService.GetOrvosokValogatasa).
    /// </summary>
    public record OrvosokValaszt(string Belepokod, string Kezelonev, decimal Id_kezelo, bool jel);
}
