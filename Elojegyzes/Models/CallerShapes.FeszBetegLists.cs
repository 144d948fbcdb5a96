// Members that the services FESZServiceAsync, BetegserviceAsync, ListsService and FESZService.StatuszLapLezaras/.KorabbiVizsgText/.NNSTech
// build or read on these models and that the models did not have. Each is an addition only: the
// existing constructors and members are unchanged.

namespace Elojegyzes.Models
{
    /// <summary>
    /// The patient record as BetegserviceAsync.GetBetegAdatAsync fills it: created empty, then given
    /// the notification history (JSON) and the job name.
    /// </summary>
    public partial record BetegRec
    {
        public BetegRec() : this(null, null, null, null, null, null, null, null, null, null, null, 0, 0, null)
        {
        }

        /// <summary>The patient's notification history (BETEG_ERTESITES rows) as a JSON array.</summary>
        public string ErtesitList { get; set; }

        /// <summary>The dictionary text of the patient's newest job ("M") entry.</summary>
        public string Munkakor { get; set; }
    }

    /// <summary>
    /// The short row of the patient search in BetegserviceAsync (SZEMELY): identity, phones, e-mail,
    /// archive status ("Archív"/"Aktív"), position and family doctor.
    /// </summary>
    public partial record BetegSearch_Lista
    {
        public BetegSearch_Lista(decimal? Id_beteg, decimal? Fi_partner, string TAJ, string Betegnev, string Betegneme,
            string Cim, string Telefon1, string Telefon2, string Telefon3, string Email, string Statusz, string Position,
            string Anyjanev, decimal? Fi_haziorv)
            : this(Id_beteg ?? 0, null, null, null, null, null, TAJ, Betegneme, Betegnev, null, null, Cim, Anyjanev, null,
                null, null, null, null, null, null, null, null, null, null, Email, null, null, null, null, 0, null, 0, false,
                null, null)
        {
            this.Fi_partner = Fi_partner;
            this.Telefon1 = Telefon1;
            this.Telefon2 = Telefon2;
            this.Telefon3 = Telefon3;
            this.Statusz = Statusz;
            this.Position = Position;
            this.Fi_haziorv = Fi_haziorv;
        }

        public decimal? Fi_partner { get; init; }
        public string Telefon1 { get; init; }
        public string Telefon2 { get; init; }
        public string Telefon3 { get; init; }
        public string Statusz { get; init; }
        public string Position { get; init; }
        public decimal? Fi_haziorv { get; init; }

        /// <summary>The text the search list is ordered by: the patient's name.</summary>
        public string Text => Betegnev;
    }

    /// <summary>
    /// Further filters of the patient search (BetegserviceAsync): address part, archive code
    /// ("O" active, "A" archived) and life status ("G" deceased, "E" living).
    /// </summary>
    public partial class SearchPropFesz
    {
        public string? cim { get; set; }
        public string? oadosz { get; set; }
        public string? statusz { get; set; }
    }

    /// <summary>
    /// A restriction row as FESZService.GetKorlatozasokFromHistory reads it from FE_KORLATOZAS by
    /// visit: id, dates, restriction type, exam, visit and remark, with the type's category name
    /// (KATEGORIA) filled in afterwards.
    /// </summary>
    public partial record KorlatozasokRec
    {
        public KorlatozasokRec(decimal? ID_KORL, DateTime? LETREHOZAS_DATUM, DateTime? DATUM, decimal? FI_FE_KORLATOZAS_TIPUS,
            DateTime? MOD_DATUM, decimal? FI_FE_VIZSGALAT, decimal? FI_HISTORY, string MEGJEGYZES)
            : this(ID_KORL ?? 0, FI_FE_KORLATOZAS_TIPUS ?? 0, FI_FE_VIZSGALAT ?? 0, null, MEGJEGYZES, null, null)
        {
            this.LETREHOZAS_DATUM = LETREHOZAS_DATUM;
            this.DATUM = DATUM;
            this.FI_FE_KORLATOZAS_TIPUS = FI_FE_KORLATOZAS_TIPUS;
            this.MOD_DATUM = MOD_DATUM;
            this.FI_HISTORY = FI_HISTORY;
        }

        public DateTime? LETREHOZAS_DATUM { get; init; }
        public DateTime? DATUM { get; init; }
        public decimal? FI_FE_KORLATOZAS_TIPUS { get; init; }
        public DateTime? MOD_DATUM { get; init; }
        public decimal? FI_HISTORY { get; init; }

        /// <summary>The name of the restriction type; set after the row is read.</summary>
        public string KATEGORIA { get; set; }
    }

    /// <summary>
    /// Page context carried along with the three values: the page kind and its parameter (a
    /// diagnosis id on METARS_PO pages, a patient id elsewhere), the unit, and the form tech code
    /// and plant of the previous-exam lookups (FESZService.GetKorabbiVizsgTextList, GetNNStech).
    /// </summary>
    public partial record GetNNSRec
    {
        public pageTipus page_tipus { get; init; }
        public decimal? page_param { get; init; }
        public decimal? egyseg { get; init; }
        public string TECH { get; init; }
        public string PLANT { get; init; }
    }
}

namespace Elojegyzes.Models.Fesz
{
    /// <summary>
    /// The short worker record of FESZServiceAsync.MunkasAsync: name, role text and identifier.
    /// </summary>
    public partial class FeszMunkavallaloRec
    {
        public FeszMunkavallaloRec()
        {
        }

        public FeszMunkavallaloRec(string nev, string munkakor, string azonosito)
        {
            NEV = nev;
            MUNKAKOR = munkakor;
            AZONOSITO = azonosito;
        }

        /// <summary>Role text: the role's type, with the position in brackets when one is set.</summary>
        public string MUNKAKOR { get; set; }

        /// <summary>The worker's identifier (FE_MUNKAVALLALO.AZONOSITO).</summary>
        public string AZONOSITO { get; set; }
    }

    /// <summary>
    /// The worker the role row belongs to (FESZServiceAsync.DolgozoMunkakorViewAsync filters on it).
    /// </summary>
    public partial class MunkavallaloMunkakorokViewRec
    {
        public decimal? ID_MUNKAVALLALO { get; set; }
    }

    /// <summary>
    /// The short card row of FESZServiceAsync.GetFeszKartonozoEsemAsync / GetFeszKartonozoEloAsync: a
    /// worker starting in the time window, with his code, name, position and serial number. The
    /// worker id is the row id (Id_beteg) and Dolgozo; the serial number goes to Sorszam.
    /// </summary>
    public partial class FeszKartonozo_Esem
    {
        public FeszKartonozo_Esem(decimal Dolgozo, string Htkod, string Betegnev, string Leanynev, string Pozicio, decimal? Sorszam)
            : this(Dolgozo, null, null, null, null, Betegnev, Leanynev, null, null, null, null, null, null, null, null, null,
                null, null, null, null, 0, null, null, null, null, null, null, null, Sorszam, null, null, null, (int?)Dolgozo,
                null, null)
        {
            this.Htkod = Htkod;
            this.Pozicio = Pozicio;
        }

        public string Htkod { get; set; }
        public string Pozicio { get; set; }
    }
}

namespace Elojegyzes.Models.Lists
{
    /// <summary>
    /// The row of the list of items left at carding (view v_Kartonozon_Maradt_Fesz) as
    /// ListsService.GetKartonozonMaradtFesz fills it by name.
    /// </summary>
    public partial record KartonozonMaradtFesz
    {
        public KartonozonMaradtFesz() : this(null, null, null, null, null, default, null, null, null)
        {
        }

        public int Id { get; init; }
        public string Vonalkod { get; init; }
        public string Batch { get; init; }
        public string Material { get; init; }
        public string Description { get; init; }
        public string LastInspLenotv { get; init; }
        public DateTime? DatumFesztartaly { get; init; }
        public DateTime? DatumKartonozo { get; init; }
    }

    /// <summary>The free-text search of the list (null or blank: no filter).</summary>
    public partial record KartonozonMaradtFeszProp
    {
        public string Searching { get; init; }
    }

    /// <summary>The lowest row id of the list and its free-text search (null or blank: no filter).</summary>
    public partial record KartonozonMaradtFeszPropMore
    {
        public int Id { get; init; }
        public string Searching { get; init; }
    }
}
