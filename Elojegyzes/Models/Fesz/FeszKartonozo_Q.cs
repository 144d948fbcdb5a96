/*
 * Stores the same 35 values, in the same constructor order, as FeszKartonozo_Elo and
 * FeszKartonozo_Esem. The one difference is c_count, which is int? here. Construction is
 * all-or-nothing through the positional constructor, since no parameterless one exists. Every
 * property stays publicly settable afterwards, so later code can overwrite what the constructor
 * stored.
 */
using System;

namespace Elojegyzes.Models.Fesz
{
    public class FeszKartonozo_Q
    {
        /// <summary>
        /// Passing a decimal? into the c_count slot fails to compile, so the caller must cast. For
        /// example, (int?)3.0m gives 3, and a null decimal? stays null after the cast.
        /// </summary>
        public FeszKartonozo_Q(decimal Id_beteg, string Labor, string Rtg, string Taj, string Betegneme, string Betegnev, string Leanynev, string Varos, string Cim, string Anyjanev, Nullable<System.DateTime> Szuldat, string Temp_beteg, Nullable<System.DateTime> Id_kartonozva, Nullable<decimal> If_egyseg, Nullable<decimal> If_beteg, string Kezelonev, Nullable<decimal> Id_kezelo, string Tipus, Nullable<decimal> Fi_konz_egyseg, Nullable<System.DateTime> Datum, decimal Id_kart, string Megj, Nullable<int> c_count, string Pid, Nullable<System.DateTime> MEGREKEZETT, Nullable<decimal> Elo_sorsz, Nullable<decimal> Fi_konzilium, Nullable<decimal> Fi_elojegyzett, Nullable<decimal> Sorszam, string Fi_fe_v_jelleg_tipkod, Nullable<decimal> Fi_kezeloorvos, string Szla, Nullable<int> Dolgozo, string kezeloorvos, Nullable<int> egyseg)
        {
            // The assignments run in parameter order but do not depend on each other, so
            // reordering them changes nothing. Only the order of the parameter list is binding for
            // callers.
            this.Id_beteg = Id_beteg;
            this.Labor = Labor;
            this.Rtg = Rtg;
            this.Taj = Taj;
            this.Betegneme = Betegneme;
            this.Betegnev = Betegnev;
            this.Leanynev = Leanynev;
            this.Varos = Varos;
            this.Cim = Cim;
            this.Anyjanev = Anyjanev;
            this.Szuldat = Szuldat;
            this.Temp_beteg = Temp_beteg;
            this.Id_kartonozva = Id_kartonozva;
            this.If_egyseg = If_egyseg;
            this.If_beteg = If_beteg;
            this.Kezelonev = Kezelonev;
            this.Id_kezelo = Id_kezelo;
            this.Tipus = Tipus;
            this.Fi_konz_egyseg = Fi_konz_egyseg;
            this.Datum = Datum;
            this.Id_kart = Id_kart;
            this.Megj = Megj;
            this.c_count = c_count;
            this.Pid = Pid;
            this.MEGREKEZETT = MEGREKEZETT;
            this.Elo_sorsz = Elo_sorsz;
            this.Fi_konzilium = Fi_konzilium;
            this.Fi_elojegyzett = Fi_elojegyzett;
            this.Sorszam = Sorszam;
            this.Fi_fe_v_jelleg_tipkod = Fi_fe_v_jelleg_tipkod;
            this.Fi_kezeloorvos = Fi_kezeloorvos;
            this.Szla = Szla;
            this.Dolgozo = Dolgozo;
            this.kezeloorvos = kezeloorvos;
            this.egyseg = egyseg;
        }

        public decimal Id_beteg { get; set; }
        public string Labor { get; set; }
        public string Rtg { get; set; }
        public string Taj { get; set; }
        public string Betegneme { get; set; }
        public string Betegnev { get; set; }
        public string Leanynev { get; set; }
        public string Varos { get; set; }
        public string Cim { get; set; }
        public string Anyjanev { get; set; }
        public Nullable<System.DateTime> Szuldat { get; set; }
        public string Temp_beteg { get; set; }
        public Nullable<System.DateTime> Id_kartonozva { get; set; }
        public Nullable<decimal> If_egyseg { get; set; }
        public Nullable<decimal> If_beteg { get; set; }
        public string Kezelonev { get; set; }
        public Nullable<decimal> Id_kezelo { get; set; }
        public string Tipus { get; set; }
        public Nullable<decimal> Fi_konz_egyseg { get; set; }
        public Nullable<System.DateTime> Datum { get; set; }
        public decimal Id_kart { get; set; }
        public string Megj { get; set; }
        /// <summary>
        /// Holds the count as int?, so a value above int.MaxValue (2147483647) cannot be stored
        /// here. The decimal? versions in the sibling classes have no such limit at that size.
        /// </summary>
        public Nullable<int> c_count { get; set; }
        public string Pid { get; set; }
        public Nullable<System.DateTime> MEGREKEZETT { get; set; }
        public Nullable<decimal> Elo_sorsz { get; set; }
        public Nullable<decimal> Fi_konzilium { get; set; }
        public Nullable<decimal> Fi_elojegyzett { get; set; }
        public Nullable<decimal> Sorszam { get; set; }
        public string Fi_fe_v_jelleg_tipkod { get; set; }
        public Nullable<decimal> Fi_kezeloorvos { get; set; }
        public string Szla { get; set; }
        public Nullable<int> Dolgozo { get; set; }
        /// <summary>
        /// kezeloorvos holds text while Fi_kezeloorvos holds a nullable number. Each can be set on
        /// its own, and nothing keeps the two consistent.
        /// </summary>
        public string kezeloorvos { get; set; }
        public Nullable<int> egyseg { get; set; }
    }
}
