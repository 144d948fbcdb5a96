
namespace Elojegyzes.Models
{
    public partial class Model
    {

        // ---- ÉRTÉKOBJEKTUMOK ----

        /// <summary>
        /// Új elojegyz sor, ami eddig nem volt az adatbázisban
        /// </summary>
        /// <param name="Idrendido">Rendidő ID sorszámosztástól függően esetleg nincs is</param>
        /// <param name="Idbeteg">BETEG ID</param>
        /// <param name="Megnev">Beteg neve rangsorolás szerint</param>
        /// <param name="Tipus">[sorszamosztas], [kezd], [vege], [perc], [aktiv], [megjegyzes1], [mutetr],[megjegyzes2], [fi_egyseg] mező-ből javaslat</param>
        /// <param name="Megerkezett">Ld [sorszamosztas] -nál</param>
        /// <param name="Sorszamosztas">[sorszamosztas]</param>
        /// <param name="Kezd"> Ld [kezd] Rendidő kezd</param>
        public record DailyNewElojegyz(int Idrendido, int Idbeteg, string Megnev, string Tipus, string Megerkezett, string Sorszamosztas, DateTime Kezd);

        /// <summary>
        /// DailyTables stays null until it is assigned. Error and Type sit next to the row list, so
        /// one result can carry a message alongside the rows.
        /// </summary>
        public class DailyelojegyzTables
        {
            public dailyelojegyzTables DailyTables { get; set; }

            public class dailyelojegyzTables
            {
                public List<DailyelojegyzTable> Dailyetable { get; set; }
                public string Error { get; set; }
                public string Type { get; set; }

            }
        }
        /// <summary>
        /// The constructor takes 28 values by position and copies each one to the property of the
        /// same name. Many neighbouring parameters are strings, so swapping two of them still
        /// compiles and only shows up as wrong data.
        /// </summary>
        public class DailyelojegyzTable
        {
            /// <summary>
            /// DailyelojegyzTable
            /// </summary>
            public DailyelojegyzTable(decimal Id_rendido, decimal Fi_egyseg, string Fi_elomod, DateTime Kezd, DateTime Vege, decimal? Osztas, string Kiiras, string Darab, decimal? Beteg, decimal? Red, decimal? Green, decimal? Blue, string Status, string Megnevezes, int? BetegCount, int? Aktualis, string Megnev, int? OrvosCount, int? Brush, int? First_Kart, string Egysegnev, string ClassName, string betegnev, string taj, string email, decimal? IdKart, decimal? FiBeteg, string Megj)
            {
                this.Id_rendido = Id_rendido;
                this.Fi_egyseg = Fi_egyseg;
                this.Fi_elomod = Fi_elomod;
                this.Kezd = Kezd;
                this.Vege = Vege;
                this.Osztas = Osztas;
                this.Kiiras = Kiiras;
                this.Darab = Darab;
                this.Beteg = Beteg;
                this.Red = Red;
                this.Green = Green;
                this.Blue = Blue;
                this.Status = Status;
                this.Megnevezes = Megnevezes;
                this.BetegCount = BetegCount;
                this.Aktualis = Aktualis;
                this.Megnev = Megnev;
                this.OrvosCount = OrvosCount;
                this.Brush = Brush;
                this.First_Kart = First_Kart;
                this.Egysegnev = Egysegnev;
                this.ClassName = ClassName;
                this.betegnev = betegnev;
                this.taj = taj;
                this.email = email;
                this.IdKart = IdKart;
                this.FiBeteg = FiBeteg;
                this.Megj = Megj;
            }

            /// <summary>
            /// Ids here are decimal while DailyNewElojegyz uses int. An explicit cast from decimal
            /// to int drops any fraction and throws OverflowException outside the int range.
            /// </summary>
            public decimal Id_rendido{ get; set; }
            public decimal Fi_egyseg{ get; set; }
            public string Fi_elomod{get; set; }
            public DateTime Kezd { get; set; }
            public DateTime Vege { get; set; }
            public decimal? Osztas { get; set; }
            public string Kiiras { get; set; }
            public string Darab { get; set; }
            public decimal? Beteg { get; set; }
            /// <summary>
            /// Red, Green and Blue are each nullable, so a row may lack any or all of them, and a
            /// consumer must handle null before building a colour.
            /// </summary>
            public decimal? Red { get; set; }
            public decimal? Green { get; set; }
            public decimal? Blue { get; set; }
            public string Status { get; set; }
            public string Megnevezes { get; set; }
            public int? BetegCount { get; set; }
            public int? Aktualis { get; set; }
            public string Megnev { get; set; }
            public int? OrvosCount { get; set; }
            public int? Brush { get; set; }
            public int? First_Kart { get; set; }
            public string Egysegnev { get; set; }
            public string ClassName { get; set; }
            public string betegnev { get; set; }
            public string taj { get; set; }
            public string email { get; set; }
            public decimal? IdKart { get; set; }
            public decimal? FiBeteg { get; set; }
            public string Megj { get; set; }

        }

        /// <summary>
        /// Elojegyz
        /// </summary>
        public class ElojegyzTables
        {
            public ElojegyzTables(decimal Id_egyseg)
            {
                this.Id_egyseg = Id_egyseg;
            }

            public decimal Id_egyseg { get; set; }
        }
        /// <summary>
        /// Records compare by value, so two entries with the same Id_kezelo and Kezelonev are equal
        /// and Distinct drops the duplicate.
        /// </summary>
        public record EloOrvosokRec(decimal Id_kezelo, string Kezelonev);
        /// <summary>
        /// Positional record parameters become property names, so this property is the lowercase
        /// vege. Renaming it changes every caller and any serialized field name.
        /// </summary>
        public record AktivRendidoRec(DateTime Kezd, DateTime vege, int Nap, string Napnev)
        {
            /// <summary>The calendar reads the range as KezdTol..KezdIg and the day as "yyyy.MM.dd".</summary>
            public DateTime KezdTol => Kezd;
            public DateTime KezdIg => vege;
            public string id_nap => Kezd.ToString("yyyy.MM.dd");
            /// <summary>The unit of the range, when the list is made for a unit.</summary>
            public decimal? IF_EGYSEG { get; init; }
        }

        /// <summary>
        /// Sorszámosztáshoz
        /// </summary>
        /// <param name="Mod">True esetén aktiválás, false esetén deaktiválás</param>
        /// <param name="Torol">Ha mod=false, lehet true esetén törlés</param>
        /// <param name="Kezd">Kezdő dátumidő</param>
        /// <param name="vege">Zárólag vége dátumidő</param>
        /// <param name="Nap">Rendidő nap mezőjéhez maszk</param>
        /// <param name="Fi_szoba">Rendido szobaszám RENDIDO táblára</param>
        /// <param name="Kezd_alap">Original Kezd</param>
        /// <param name="Vege_alap">Original vege</param>
        public record RendidoUpdRec(bool Mod, bool Torol, DateTime Kezd, DateTime vege, int Nap, int Fi_szoba, DateTime Kezd_alap, DateTime Vege_alap);

        /// <summary>
        /// Perc is nullable, so a duration must be checked before it is added to a start time.
        /// </summary>
        public record ElvegezhetoTipusRec(decimal Id, string Megnev, int? Perc);


    }
}
