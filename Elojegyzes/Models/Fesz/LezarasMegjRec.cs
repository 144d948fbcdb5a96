namespace Elojegyzes.Models.Fesz;

/// <summary>
/// The closing remark of an examination (FE_VIZSGALAT.szoveg) and its translated text.
/// </summary>
public record LezarasMegjRec(decimal Id_Vizsgalat, decimal? Fi_History, string Szoveg, string Szoveg_lang);
