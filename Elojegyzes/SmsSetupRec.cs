/// <summary>
/// SMS beállítások rekord típusa
/// </summary>
/// <param name="Id">A beállítás egyedi azonosítója.</param>
/// <param name="C_Ertek">Karakteres érték.</param>
/// <param name="N_Ertek">Számszerű érték.</param>
/// <param name="T_Ertek">Szöveges érték.</param>
public record SmsSetupRec(string Id, string? C_Ertek, decimal? N_Ertek, string? T_Ertek);
