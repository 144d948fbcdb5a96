using System;
using Elojegyzes.Data;

namespace Elojegyzes.Models
{
    public partial class Model
    {
        // BetegListaRec
        public partial record BetegListaRec;

        // EsemenyRec
        public record EsemenyRec(long Id_History, long Id_Beteg, DateTime ErkIdo, DateTime? TavIdo, long Id_Egyseg,
        long Id_Kezelo, string EgysegNev, string KezeloNev, string HistLezarva, string EgysegTip);

        // SajatPaciensRec
        public record SajatPaciensRec(long Id_History, long Id_Beteg, DateTime ErkIdo, DateTime? TavIdo, long Id_Egyseg,
        long Id_Kezelo, string EgysegNev, string KezeloNev, string HistLezarva, string EgysegTip, string Taj, 
        string Betegnev, DateTime? Szuldat, string Tel, string Email, string Anyja);


        // EsemenypropRec
        public partial record EsemenypropRec(long Id_History, long Id_Beteg, DateTime ErkIdo, DateTime? TavIdo, long Id_Egyseg,
        long Id_Kezelo, string EgysegNev, string KezeloNev);


    }
}
