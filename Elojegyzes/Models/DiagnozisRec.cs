using System;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Diagnozis
    /// </summary>
    public record DiagnozisRec(
         //! Diagnozis azonosító
         decimal? Id_diagnozis,
         //! Fi_history (Főkód lookup)
         decimal? Fi_history,
         //! Fi_diagtip (Diagnozis tipus)
         string Fi_diagtip,
         //! Diagkod (Diagnozis kód)
         decimal? Diagkod,
         //! Diagdatum (Diagnozis időpontja)
         DateTime? Diagdatum,
         //! Fi_kezelo (Dokumentáló kód)
         decimal? Fi_kezelo,
         //! Moddatum (Akció időpontja)
         DateTime? Moddatum,
         //! Latin (Latin név)
         string Latin,
         //! Tipus (BNO10 csoport)
         string Tipus,
         //! Nem_oep (OEP-ben nem támogatott)
         string Nem_oep,
         //! Jel (Megnyitás jelző)
         Boolean Jel,
         //! Bnokod (BnOKod)
         string Bnokod,
         //! Bnonev (BNO elnevezése)
         string Bnonev,
         //! Diagtipnev (DgTipNev)
         string Diagtipnev,
         //! Favorite (Favorite identifier)
         string Favorite
        )
    {
    }
}
