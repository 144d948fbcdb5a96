using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Beavatk
    /// </summary>
    public record BeavatkRec(
        //! Beavatkozás azonosító
        decimal Id_beav,
        //! Fi_history (Főkód lookup)
        decimal Fi_history,
        //! Beavkod (Beavatkozás kód)
        string Beavkod,
        //! Beavmenny (Beavatkozás mennyiség)
        decimal Beavmenny,
        //! ModDatum (Akció időpontja)
        DateTime ModDatum,
        //! Fi_kezelo (Dokumentáló kód)
        decimal Fi_kezelo,
        //! Beavnev (Beavatkozás neve)
        string Beavnev,
        //! Nemetpont (Végzettségi szint)
        decimal Nemetpont,
        //! Id_ambbeav (Ambulan_Beavat.Id_ambbeav FK)
        decimal Id_ambbeav,
        //! Fi_beav_jelleg (Beavatkozás jellege)
        string Fi_beav_jelleg,
        //! Favorite (Favorite?)
        string Favorite    
        ) { }
}
