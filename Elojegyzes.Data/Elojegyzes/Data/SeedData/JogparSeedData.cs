/*
 * Builds a fixed, in-code list of _JOGPAR records, each giving a module code, an identifier, a
 * display name and an active flag, for seeding the _JOGPAR data. The single static property builds
 * the list from scratch on every read, so there is no shared state and no call order to keep.
 * Entry order in the list is the order written here, since List<T> keeps insertion order. Every
 * entry sets the same four string fields. AKTIV is always either "I" or "N", and IF_MODUL is "H"
 * for all entries except one.
 */
using System.Collections.Generic;
using Elojegyzes.Data.Entities;

namespace Elojegyzes.Data.SeedData
{
    /// <summary>
    /// Static holder with no fields or constructor, so its one member has no setup to wait for and
    /// can be read from any thread at any time. Each read gets its own list and objects. A caller
    /// that edits or sorts the list, or changes an entry, affects only its own copy. The next read
    /// still returns the entries exactly as written here.
    /// </summary>
    public static class JogparSeedData
    {
        /// <summary>
        /// The property is expression-bodied ("=&gt;"), not an initialized auto-property, so every
        /// get runs the whole collection initializer again and allocates a new list and new _JOGPAR
        /// objects. Two reads never return the same instance, and reference comparison between them
        /// fails. Cache the result if it is read often. Identifiers are not unique across the list.
        /// "01" appears under module "H" and under module "N". Within module "H", "Jogositvany",
        /// "Korlatozasok" and "segedPage" each appear twice. "Jogositvany" and "Korlatozasok" carry
        /// different JOGPARNEV text in each copy. Nothing here filters repeats, so a consumer that
        /// inserts or looks up rows by module plus identifier must handle more than one match.
        /// </summary>
        public static List<_JOGPAR> RequiredJogpats => new List<_JOGPAR>
        {
            new _JOGPAR
            {
                // Each entry uses an object initializer, so the parameterless _JOGPAR constructor
                // runs first and these four assignments follow in the order written. Any other
                // members of _JOGPAR keep whatever that constructor leaves them with. The values
                // are literal strings, compared exactly as written: case and spacing count. For
                // example, "Menuszerk" and "menuszerk" are separate identifiers here. Entries such
                // as "nem jött el" and "Pupha betoltes" contain spaces, and "Kezelő_karb" and
                // "prof_véglegesítés" contain accented letters. A store that trims, folds case or
                // narrows the character set would treat these identifiers differently from this
                // list.
                IF_MODUL = "H",
                ID_JOGPAR = "01",
                JOGPARNEV = "Lista - Kódolással kapcsoatos",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "02",
                JOGPARNEV = "Lista - Statisztikák",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "03",
                JOGPARNEV = "Lista - Nyitott esemény",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A1",
                JOGPARNEV = "Intézeti protokollt szerkeszthet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A2",
                JOGPARNEV = "Ápolási csoport/elem szerkesztés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A3",
                JOGPARNEV = "Ápolási eseményt felvihet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A4",
                JOGPARNEV = "Főnövéri utasítást írhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A5",
                JOGPARNEV = "Klinikai eseményt szerkeszthet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A6",
                JOGPARNEV = "Nyomtatvány",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "A7",
                JOGPARNEV = "Müszakot zárhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "AmbulansLapFog",
                JOGPARNEV = "AmbulansLapFog",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "atemel",
                JOGPARNEV = "Átemelje-e neki a kórlapot - kérdés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "b_t",
                JOGPARNEV = "Beteg titkos megjegyzése",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "B1",
                JOGPARNEV = "Beteg adatait megtekintheti",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "B2",
                JOGPARNEV = "Beteg adatait módosíthatja",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "B2B",
                JOGPARNEV = "Triton B2B",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "B3",
                JOGPARNEV = "Beteget gondozásra felvehet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "B4",
                JOGPARNEV = "Beteget táppénzre felvehet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "B5",
                JOGPARNEV = "Kartonozásból törölhet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BA",
                JOGPARNEV = "beteg_archiv_vissz",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BekorvValasztPage",
                JOGPARNEV = "BekorvValasztPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Beosztás választásko",
                JOGPARNEV = "Marhaság, ne használd",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "betefelveteli",
                JOGPARNEV = "betefelveteli",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BetegKereses",
                JOGPARNEV = "BetegKereses",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BetegListaPage",
                JOGPARNEV = "BetegListaPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BetegModositPage",
                JOGPARNEV = "BetegModositPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BS",
                JOGPARNEV = "Beküldő orvost felvehet",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "C0",
                JOGPARNEV = "Csomag ár módosításának és lezárásának joga",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ClientTools",
                JOGPARNEV = "ClientTools",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "CS",
                JOGPARNEV = "Csomag II karbantartása",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "CsomagII",
                JOGPARNEV = "Csomag karbantartás",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "CsoportSeged",
                JOGPARNEV = "CsoportSeged",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "D1",
                JOGPARNEV = "Laborban leletezhet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "DownloadFile",
                JOGPARNEV = "DownloadFile",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "E1",
                JOGPARNEV = "Diétát megadhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EESZTEgysegSetup",
                JOGPARNEV = "EESZTEgysegSetup",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EesztKommTipPage",
                JOGPARNEV = "EesztKommTipPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EESZTsegedPage",
                JOGPARNEV = "EESZTsegedPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EgysegKarbList",
                JOGPARNEV = "EgysegKarbList",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EgysegKarbSzerk",
                JOGPARNEV = "EgysegKarbSzerk",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "egyseglistteszt",
                JOGPARNEV = "egyseglistteszt",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EgysegTulajdPage",
                JOGPARNEV = "EgysegTulajdPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EK",
                JOGPARNEV = "Egyeztetőre kiadhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EL",
                JOGPARNEV = "Életút",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ElojegyzesPage",
                JOGPARNEV = "ElojegyzesPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ElojegyzVizsgTip",
                JOGPARNEV = "ElojegyzVizsgTip",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EloListaPage",
                JOGPARNEV = "EloListaPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EloPipaPage",
                JOGPARNEV = "EloPipaPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ErrorView",
                JOGPARNEV = "ErrorView",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ErrorLogView",
                JOGPARNEV = "ErrorLogView",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "DbLogView",
                JOGPARNEV = "DbLogView",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "LogTableView",
                JOGPARNEV = "LogTableView",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "esemenyek_old",
                JOGPARNEV = "esemenyek_old",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Eszrevetel",
                JOGPARNEV = "Eszrevetel",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ExpozicioKarbPage",
                JOGPARNEV = "ExpozicioKarbPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "extra_eset_torl",
                JOGPARNEV = "Napi betegekből esemény törlése jog",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F1",
                JOGPARNEV = "Felvételi - Járó",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F2",
                JOGPARNEV = "Felvételi - Fekvő",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F3",
                JOGPARNEV = "Felvételi - Diagnosztika",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F4",
                JOGPARNEV = "Felvételi - TP javítás",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F5",
                JOGPARNEV = "Felvételi - Kódolás jav.",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F6",
                JOGPARNEV = "Felvételi - Időpont jav.",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F7",
                JOGPARNEV = "Felvételi - Esemény felnyitás",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F8",
                JOGPARNEV = "Felvételi - Esemény törlés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "F9",
                JOGPARNEV = "Felvételi - Javító listába tesz",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "FelhToKez",
                JOGPARNEV = "FelhToKez",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "FeszEsemenyekPage",
                JOGPARNEV = "FeszEsemenyekPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "FeszMindenBetegPage",
                JOGPARNEV = "FeszMindenBetegPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fj_log",
                JOGPARNEV = "Esemény visszanyitás",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "FogAdatok_old",
                JOGPARNEV = "FogAdatok_old",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "FogaszatiKezeles",
                JOGPARNEV = "FogaszatiKezeles",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogbno_old",
                JOGPARNEV = "fogbno_old",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogNewHist",
                JOGPARNEV = "fogNewHist",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogOep",
                JOGPARNEV = "fogOep",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogStatusz",
                JOGPARNEV = "fogStatusz",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogStatuszLista",
                JOGPARNEV = "fogStatuszLista",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogszures",
                JOGPARNEV = "fogszures",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "fogSzuresLista",
                JOGPARNEV = "fogSzuresLista",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "FogTappenz",
                JOGPARNEV = "FogTappenz",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "G1",
                JOGPARNEV = "Gyszer - Gyógyszerelés",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "G2",
                JOGPARNEV = "Gyszer - Gyógyszerelést módosít",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "G3",
                JOGPARNEV = "Gyszer - Átadás",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "G4",
                JOGPARNEV = "Gyszer - Rendelés",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "G5",
                JOGPARNEV = "Gyszer - Listák",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "GF",
                JOGPARNEV = "Genetikai labor - Fázisváltás",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "GysePage",
                JOGPARNEV = "GysePage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H1",
                JOGPARNEV = "Eseménysort megtekinthet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H2",
                JOGPARNEV = "Eseménysort karbantarthat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H3",
                JOGPARNEV = "Kezelőorvos az adott egységen",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H4",
                JOGPARNEV = "Receptet felírhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H5",
                JOGPARNEV = "Eseménysort lezárhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H6",
                JOGPARNEV = "További sorsot módosíthat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H7",
                JOGPARNEV = "Sztornózhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H8",
                JOGPARNEV = "Kórlaputánírást végezhet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "H9",
                JOGPARNEV = "Esemény - Új eseményt létrehozhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Ha",
                JOGPARNEV = "Esemény - Leírást szerkesztket",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Hb",
                JOGPARNEV = "Esemény - Kódolás",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Hc",
                JOGPARNEV = "Esemény - Látlelet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Hd",
                JOGPARNEV = "Esemény - Kórlaputánírás",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "He",
                JOGPARNEV = "Esemény - Műtét kezelése",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Hf",
                JOGPARNEV = "Esemény - Műtét leírása",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Hg",
                JOGPARNEV = "Esemény - RTG képkezelés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Iconlist",
                JOGPARNEV = "Icon megn?z?s",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "J1",
                JOGPARNEV = "Jelentés - Járó napi zárás",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "J2",
                JOGPARNEV = "Jelentés - Járóbeteg havi jel.",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "J3",
                JOGPARNEV = "Jelentés - Fekvőbeteg havi jel.",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "J4",
                JOGPARNEV = "Jelentés - TP heti jelentés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "J5",
                JOGPARNEV = "Jelentés - Recept jelentés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "JogsiTipPage",
                JOGPARNEV = "JogsiTipPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "JsonEditor",
                JOGPARNEV = "JsonEditor szerkeszt?s",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "kezelolistpage",
                JOGPARNEV = "kezelolistpage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "KezeloszobaPage",
                JOGPARNEV = "KezeloszobaPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Kezelő_karb",
                JOGPARNEV = "Kezelők szerkesztése",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "KezszobaTulajdPage",
                JOGPARNEV = "KezszobaTulajdPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "konzi_elo_torl",
                JOGPARNEV = "Mégis törölheti  a konzis előjegyzést",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "KorlatozasPage",
                JOGPARNEV = "KorlatozasPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "L1",
                JOGPARNEV = "Leletet törölhet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "L2",
                JOGPARNEV = "Labor leletet sztórnózhat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "L3",
                JOGPARNEV = "Labor - Egyedi kódok szerkesztése",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "LAKO_ARCHIVBA",
                JOGPARNEV = "SZOC LAKÓ ARCHIVÁLÁSA",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "LAKO_ARCHIVBOL",
                JOGPARNEV = "SZOC LAKÓ ARCHIVÁLÁSA VISSZA",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "LanguagePage",
                JOGPARNEV = "LanguagePage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "LH",
                JOGPARNEV = "Labor - Helyi menüpontok",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "LicensePage",
                JOGPARNEV = "LicensePage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ListsPage",
                JOGPARNEV = "ListsPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "M1",
                JOGPARNEV = "Mindenkit kezelhet - Meddőségi",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Menuszerk",
                JOGPARNEV = "Menüszerkesztés (webfesz)",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Menuszerkeszto",
                JOGPARNEV = "Menuszerkeszto szerkeszt?s",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "MunkaadoPage",
                JOGPARNEV = "MunkaadoPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "MunkavallaloPage",
                JOGPARNEV = "MunkavallaloPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "N1",
                JOGPARNEV = "Nyomtatás - Labor / RTG",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "N2",
                JOGPARNEV = "Nyomtatás - Konzílium",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "N3",
                JOGPARNEV = "Nyomtatás - Amb. lap / Záró",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "N4",
                JOGPARNEV = "Nyomtatás - Betegszámla",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "N5",
                JOGPARNEV = "Nyomtatás - Gyógyszerelés",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "nem jött el",
                JOGPARNEV = "Kartonozóban nem jött el listához - TRITON",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "NySzerkeszto",
                JOGPARNEV = "NySzerkeszto",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "OrvosElojegyzes",
                JOGPARNEV = "OrvosElojegyzes",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "orvoskeresoPage",
                JOGPARNEV = "orvoskeresoPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "OrvosPropPage",
                JOGPARNEV = "OrvosPropPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "OrvosTulajdPage",
                JOGPARNEV = "OrvosTulajdPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "PaciensIgTipPage",
                JOGPARNEV = "PaciensIgTipPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "prof_véglegesítés",
                JOGPARNEV = "Proforma számlát véglegesíthet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Recepcio_old",
                JOGPARNEV = "Recepcio_old",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ReceptPage",
                JOGPARNEV = "ReceptPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "RendidoOrvosPage",
                JOGPARNEV = "RendidoOrvosPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "RendidoOrvosUpd",
                JOGPARNEV = "RendidoOrvosUpd",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "RendOrvPage",
                JOGPARNEV = "RendOrvPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "ReservationPage",
                JOGPARNEV = "ReservationPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "S1",
                JOGPARNEV = "Betegszállítási feladatok",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SablonSzovPage",
                JOGPARNEV = "SablonSzovPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "segedPage",
                JOGPARNEV = "segedPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SetupManager",
                JOGPARNEV = "SetupManager szerkeszt?s",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SzerepkorokSzerk",
                JOGPARNEV = "SzerepkorokSzerk",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SZINKRON_NET",
                JOGPARNEV = "SZIKRON A NET ÉS AZ ELŐ. IDŐP. KÖZÖTT",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SzolgaltatoPage",
                JOGPARNEV = "SzolgaltatoPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SzotarPage",
                JOGPARNEV = "SzotarPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Ta",
                JOGPARNEV = "TAJ csere",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "TesztMenü01",
                JOGPARNEV = "Teszt menü",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "UE",
                JOGPARNEV = "Utso eset",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "UjBetegFelv",
                JOGPARNEV = "UjBetegFelv",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "V1",
                JOGPARNEV = "Vizsgálatkérés - Labor",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "V2",
                JOGPARNEV = "Vizsgálatkérés - RTG",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "V3",
                JOGPARNEV = "Vizsgálatkérés - Konzílium",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "VARAKOZO_ARCHIVBA",
                JOGPARNEV = "SZOC VÁRAKOZÓ ARCHIVÁLÁSA",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "VARAKOZO_ARCHIVBOL",
                JOGPARNEV = "SZOC VÁRAKOZÓ ARCHIVÁLÁSA VISSZA",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "VedofelszPage",
                JOGPARNEV = "VedofelszPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "VizsgSablonPage",
                JOGPARNEV = "VizsgSablonPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "webuser_mod",
                JOGPARNEV = "Webkezelő felh. módosítása gomb",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SecretEditor",
                JOGPARNEV = "connectstring titkosítása",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "N",
                ID_JOGPAR = "01",
                JOGPARNEV = "MedMatrix.NFC.WebAPI bejelentkezés",
                AKTIV = "N"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Pupha betoltes",
                JOGPARNEV = "Pupha betőltés EESZT-ből",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "KartononMadatak",
                JOGPARNEV = "Kartonon maradtak listája FESZ",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Jogositvany",
                JOGPARNEV = "Jogosítványok szerkesztése",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Korlatozasok",
                JOGPARNEV = "Korlátozások szerkesztése",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Diagnozis",
                JOGPARNEV = "Diagnozis",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "AVBengedely",
                JOGPARNEV = "AVBengedely",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "beavatkozas",
                JOGPARNEV = "beavatkozas",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "beavszotar",
                JOGPARNEV = "beavszotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "bekorv",
                JOGPARNEV = "bekorv",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "bekuldo",
                JOGPARNEV = "bekuldo",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "beleeggyezo",
                JOGPARNEV = "beleeggyezo",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "beteg",
                JOGPARNEV = "beteg",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "betegallergia",
                JOGPARNEV = "betegallergia",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "cardiax",
                JOGPARNEV = "cardiax",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "csaladianamn",
                JOGPARNEV = "csaladianamn",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "csoportvezetok",
                JOGPARNEV = "csoportvezetok",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "dbcompare",
                JOGPARNEV = "dbcompare",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "defaultsablon",
                JOGPARNEV = "defaultsablon",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "diagnisztikak",
                JOGPARNEV = "diagnisztikak",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "editor",
                JOGPARNEV = "editor",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "EESZTbeutalo",
                JOGPARNEV = "EESZTbeutalo",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "eesztegysegkarb",
                JOGPARNEV = "eesztegysegkarb",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "eloreszov",
                JOGPARNEV = "eloreszov",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "eluker",
                JOGPARNEV = "eluker",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "esemeny",
                JOGPARNEV = "esemeny",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "expozicio",
                JOGPARNEV = "expozicio",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "feszlezaras",
                JOGPARNEV = "feszlezaras",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "formsexport",
                JOGPARNEV = "formsexport",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "gyse",
                JOGPARNEV = "gyse",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "hallasgorbe",
                JOGPARNEV = "hallasgorbe",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "jaroesemlezaras",
                JOGPARNEV = "jaroesemlezaras",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Jogositvany",
                JOGPARNEV = "Jogositvany",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "JogsiTipszotar",
                JOGPARNEV = "JogsiTipszotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "kezelokarbantart",
                JOGPARNEV = "kezelokarbantart",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "Korlatozasok",
                JOGPARNEV = "Korlatozasok",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "KorlatozasSzotar",
                JOGPARNEV = "KorlatozasSzotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "kotelezovizsgalat",
                JOGPARNEV = "kotelezovizsgalat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "kotvizsgalat",
                JOGPARNEV = "kotvizsgalat",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "kulsoallomany",
                JOGPARNEV = "kulsoallomany",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "menu",
                JOGPARNEV = "menu",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "menuexport",
                JOGPARNEV = "menuexport",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "menuszerk",
                JOGPARNEV = "menuszerk",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "munkaadoSzervezet",
                JOGPARNEV = "munkaadoSzervezet",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "MunkaadoSzotar",
                JOGPARNEV = "MunkaadoSzotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "nyomtatvanyexpimp",
                JOGPARNEV = "nyomtatvanyexpimp",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "nyomtatvanyszerk",
                JOGPARNEV = "nyomtatvanyszerk",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "OEPkódok",
                JOGPARNEV = "OEPkódok",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "oltasok",
                JOGPARNEV = "oltasok",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "PatientNotification",
                JOGPARNEV = "PatientNotification",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "piston",
                JOGPARNEV = "piston",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "proforma",
                JOGPARNEV = "proforma",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "pupha",
                JOGPARNEV = "pupha",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "receptek",
                JOGPARNEV = "receptek",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SablonSzovSzotar",
                JOGPARNEV = "SablonSzovSzotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "segedPage",
                JOGPARNEV = "segedPage",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "statuszlap",
                JOGPARNEV = "statuszlap",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "statuszlapsave",
                JOGPARNEV = "statuszlapsave",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "szakvelemeny",
                JOGPARNEV = "szakvelemeny",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "szakvelemenyCreate",
                JOGPARNEV = "szakvelemenyCreate",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "szemeszetiurlap",
                JOGPARNEV = "szemeszetiurlap",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "tanita",
                JOGPARNEV = "tanita",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "uj_esemeny",
                JOGPARNEV = "uj_esemeny",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "userregisztracio",
                JOGPARNEV = "userregisztracio",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "VedofelszSzotar",
                JOGPARNEV = "VedofelszSzotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "VizsgSablonSzotar",
                JOGPARNEV = "VizsgSablonSzotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "voice",
                JOGPARNEV = "voice",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "webkezelo",
                JOGPARNEV = "webkezelo",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "SmsSetup",
                JOGPARNEV = "SmsSetup",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "BekorvValasztSzotar",
                JOGPARNEV = "BekorvValasztSzotar",
                AKTIV = "I"
            },
            new _JOGPAR
            {
                IF_MODUL = "H",
                ID_JOGPAR = "PaciensIgTipSzotar",
                JOGPARNEV = "PaciensIgTipSzotar",
                AKTIV = "I"
            }
        };
    }
}
