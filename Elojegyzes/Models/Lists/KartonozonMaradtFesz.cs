namespace Elojegyzes.Models.Lists
{
    /// <summary>
    /// Kartonozós QueryType
    /// </summary>
    /// <param name="Taj">Taj</param>
    /// <param name="Betegnev">Beteg név</param>
    /// <param name="Szuldat">Beteg születési dátum</param>
    /// <param name="Anyjanev">Anyja neve</param>
    /// <param name="Cim">Cím</param>
    /// <param name="Id_kartonozva">Belépési dátum, az extended árnál a lekérdezésé a dátum</param>
    /// <param name="Munkaadone">Munkáadó</param>
    /// <param name="Kezelonev">Kezelő neve</param>
    /// <param name="Felvett">Ki vitte fel</param>
    public partial record KartonozonMaradtFesz(
        string Taj, 
        string Betegnev, 
        DateTime? Szuldat, 
        string Anyjanev, 
        string Cim, 
        DateTime Id_kartonozva, 
        string Munkaadone, 
        string Kezelonev, 
        string Felvett
        )
    {
        // Ide nem kell semmi más, ez csak egy adatmodell.
    }
}
