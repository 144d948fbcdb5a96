/*
 * Defines the data shapes nested in UserModel: positional records and settable classes that carry
 * rows of user, unit, menu, parameter, rights and procedure data between queries and their
 * callers. Nearly every member is plain data; the one piece of logic is
 * MenuRec.ShouldBeDisplayedWith, which filters menu entries against a set of right codes. Several
 * shapes come in pairs: a record beside a mutable class with the same fields (EgysParamRec and
 * EgysParamClass, EgysKezJogRec and EgysKezJogClass), or a decimal-keyed record beside a
 * string-keyed H variant. A field change in one member of a pair usually needs the same change in
 * the other. Container classes such as BmenuSzerk, KezeloActualJog and EgysegBeavClass bundle
 * lists of these records and do no checking of their own.
 */
using System;
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    /// <summary>
    /// Has no state of its own and serves only as the enclosing scope, so outside code names these
    /// types as UserModel.X.
    /// </summary>
    public class UserModel
    {

        public record Id_OsztoRec(string Tabla, decimal Id_value);

        /// <summary>
        /// Id_value is a nullable int here but a decimal in Id_OsztoRec, so moving a value between
        /// the two needs an explicit conversion.
        /// </summary>
        public record IdRec(int? Id_value);
        public record KezeloQueryRec(decimal Id_kezelo, string Kezelonev, string Belepokod, string Orvtip);

        /// <summary>
        /// Unlike the other id fields, Id_egyseg is nullable, so a row without a unit id maps to
        /// null instead of failing or becoming 0.
        /// </summary>
        public record EgysegQueryRec(decimal? Id_egyseg,string Nev,string Kod,string Tip);

        /// <summary>
        /// Positional record, so the parameter order is the constructor order, and inserting or
        /// reordering a member breaks every caller that builds it by position. OLD_ID, VALID_TIME
        /// and IDOTARTAM are the only non-string members that can hold no value; ID_KEZELO and
        /// MODDATUM must always be present.
        /// </summary>
        public record KezeloFullRec(decimal ID_KEZELO,string BELEPOKOD,string KEZELONEV,string PWD,string AKTIVKEZELO,string KEZELOTIP,string KEZELOBEOSZT,DateTime MODDATUM,string AVBJOG
	,string AVBKOD,string AVBJELSZO,string AVBJOGCIM,string PWD_KELL,string ANTSZ,string IKIR_HASH,string BEKULDO_ORVOS,decimal? OLD_ID,string IDEGEN_KOD,string ALIAS_,string EESZT_USER,string EESZT_PASS
	,string EESZT_PASS_MENT,string EESZT_TOKEN_ID,DateTime? VALID_TIME,string OBR,string EMAIL,string SZAKTERULET,string sm_user,string sm_pwd,string sap_kod,string SZLATIP,string SZLA_PWD,string SZLA_PWD_KELL
	,string SSO_ID,string SSO_ADMIN,string KEZELOBEOSZT_EN,string AGAZAT,string ELOJEGYZES_SMS,string ELOJEGYZES_EMAIL,string OJOTE_USER,string OJOTE_PASSW,decimal? IDOTARTAM,string ELOJEGYZES,string ORVOS_AZON_TIP);


        /// <summary>
        /// Reuses the member names of KezeloFullRec, so a row that fits the full record can also
        /// fill this narrower one.
        /// </summary>
        public record KezeloShortRec(decimal ID_KEZELO,string KEZELONEV,string KEZELOTIP,string EESZT_USER);


        public record EgysKezelRec(decimal IF_KEZELO, decimal IF_EGYSEG,string EGYSEGNEV);


        /// <summary>
        /// Egyseg and If_param are optional and default to null. Gyerekek sits outside the
        /// positional list, so it is left out of Deconstruct but still counts in record equality.
        /// </summary>
        public record MenuRec(string Id, string ParentId, string MenuName, string MenuType, string MenuIcon,string Action, int Sorrend, string Tipus, string Modul, int? Egyseg = null,string If_param = null)
        {
            /// <summary>Number of entries under this one (0 marks a leaf), where the query counts them.</summary>
            public int Gyerekek { get; init; }

            /// <summary>
            /// An entry without a required right (If_param) is always shown; otherwise only to a
            /// user whose rights (kod values) include it.
            /// </summary>
            public bool ShouldBeDisplayedWith(ISet<string> ids)
            {
                // Only If_param is trimmed, not the set's entries. For example, If_param " ADM "
                // with ids {"ADM"} becomes "ADM" and is shown; with ids null, only blank entries
                // are shown. Contains uses the set's own comparer, so the caller decides whether
                // matching ignores case.
                return string.IsNullOrWhiteSpace(If_param) || (ids != null && ids.Contains(If_param.Trim()));
            }
        }
        /// <summary>
        /// BelsoMenu stays null until it is assigned. Egyseg is a non-nullable int that defaults to
        /// 0, while MenuRec.Egyseg is nullable.
        /// </summary>
        public class BmenuSzerk
        {
            public List<MenuRec> BelsoMenu { get; set; }
            public string Tipus { get; set; }
            public int Egyseg { get; set; }
        }


        public record EgysParamRec(decimal egyseg, string Kulcs, string Ertek, string TextErtek);

        /// <summary>
        /// Same fields as EgysParamRec, but egyseg is a string, so values need converting to
        /// decimal before they can be compared with the decimal-keyed form.
        /// </summary>
        public record EgysParamRecH(string egyseg, string Kulcs, string Ertek, string TextErtek);



        /// <summary>
        /// Mutable counterpart of EgysParamRec: its properties can be set one by one, where the
        /// record gets its values only through its constructor.
        /// </summary>
        public class EgysParamClass
        {
            public decimal Egyseg { get; set; }

            public string Kulcs { get; set; }
            public string Ertek { get; set; }
            public string TextErtek { get; set; }
        }


        /// <summary>
        /// Mutable counterpart of EgysKezJogRec with the same four fields in a different order.
        /// </summary>
        public class EgysKezJogClass
        { 
            public string If_modul { get; set; }
            public string If_jogpar { get; set; }

            public decimal If_kezelo { get; set; }
            public decimal If_egyseg { get; set; }
        }

        public record EgysKezJogRec(string If_modul, string If_jogpar, decimal If_kezelo, decimal If_egyseg);




        /// <summary>
        /// Positional record, so callers depend on the order of these parameters.
        /// </summary>
        public record LeirasREc
        (
    	decimal ID_LEIRAS,
	    decimal FI_HISTMINTA,
	    decimal BELSOSRSZ,
	    string LEIRASNEV,
	    string FORMATUM,
	    string KOTELEZO,
	    string KEPLET,
	    string MODOSITHATO,
	    string LELETVARO,
	    string RVARO,
	    string AP_NAPLO,
	    string GY_VARO,
	    string AMBLAP,
	    string fi_kat,
	    string OBR,
	    string OBX,
        string TORZS_ANAM,
        string NAPLOBA

            );

        public class FelhesznaloKezeloRec
        {
            /// <summary>
            /// Kezelonev and Aktivkezelo default to the empty string and Admin to 0, not null, so a
            /// caller that omits them gets "" and 0. Id_kezelo has no default and may be null.
            /// </summary>
            public FelhesznaloKezeloRec(int Id, string Nev, string Username, decimal? Id_kezelo, string Belepokod,
		    string Kezelonev = "", string Aktivkezelo = "", int? Admin = 0)
            {
                this.Id = Id;
                this.Nev = Nev;
                this.Username = Username;
                this.Id_kezelo = Id_kezelo;
                this.Belepokod = Belepokod;
                this.Kezelonev = Kezelonev;
                this.Aktivkezelo = Aktivkezelo;
                this.Admin = Admin;
            }

            public int Id { get; set; }
            public string Nev { get; set; }
            public string Username { get; set; }
            public decimal? Id_kezelo { get; set; }
            public string Belepokod { get; set; }
            public string Kezelonev { get; set; }
            public string Aktivkezelo { get; set; }
            public int? Admin { get; set; }


        }


        public class FelhasznaloClass
        {
            /// <summary>
            /// Copies each argument into the property of the same name without any check. The
            /// nullable bools keep three states, so null is distinct from false.
            /// </summary>
            public FelhasznaloClass(   int Id,	string Nev,	string UserName,	string NormalizedUserName,	string Email,	string NormalizedEmail
            ,bool? EmailConfirmed,	string PasswordHash
		    ,string SecurityStamp,	string ConcurrencyStamp,	string PhoneNumber,	bool? PhoneNumberConfirmed
		    ,bool? TwoFactorEnabled,	DateTimeOffset? LockoutEnd,	bool? LockoutEnabled,	int? AccessFailedCount)
            {
                this.Id = Id;
                this.Nev = Nev;
                this.UserName = UserName;
                this.NormalizedUserName = NormalizedUserName;
                this.Email = Email;
                this.NormalizedEmail = NormalizedEmail;
                this.EmailConfirmed = EmailConfirmed;
                this.PasswordHash = PasswordHash;
                this.SecurityStamp = SecurityStamp;
                this.ConcurrencyStamp = ConcurrencyStamp;
                this.PhoneNumber = PhoneNumber;
                this.PhoneNumberConfirmed = PhoneNumberConfirmed;
                this.TwoFactorEnabled = TwoFactorEnabled;
                this.LockoutEnd = LockoutEnd;
                this.LockoutEnabled=LockoutEnabled;
                this.AccessFailedCount = AccessFailedCount;
            }

            public int Id {get; set;}
            public string Nev {get; set;}
            public string UserName {get; set;}
            public string NormalizedUserName {get; set;}
            public string Email {get; set;}
            public string NormalizedEmail {get; set;}
            public bool? EmailConfirmed {get; set;}
            public string PasswordHash {get; set;}
            public string SecurityStamp {get; set; }
            public string ConcurrencyStamp {get; set;}
            public string PhoneNumber {get; set;}
            public bool? PhoneNumberConfirmed {get; set;}
            public bool? TwoFactorEnabled {get; set;}
            public DateTimeOffset? LockoutEnd {get; set;}
            public bool? LockoutEnabled {get; set;}
            public int? AccessFailedCount {get; set;}

        }



	public record GetJogcsoport(decimal ID_JOGCSOPORT,string MEGNEV);


	public record GetJogtetelek( decimal ID_JOGTETELEK, decimal?  FI_JOGCSOPORT, string FI_MODUL, string FI_JOGPAR, string Param);

	public record GetJogtetel(string kod, string nev,string modul,bool jel);

	/// <summary>
	/// ID_JOGPAR is computed from kod on each read, so it follows kod through with-expressions.
	/// jogkod is outside the positional list and stays null unless set in an initializer.
	/// </summary>
	public record GetJogtetelAct( string kod, string nev,string modul,bool jel, string tipus)
	{
		/// <summary>The right's id (_JOGPAR.ID_JOGPAR) is held in kod.</summary>
		public string ID_JOGPAR => kod;
		/// <summary>The right's code in the module-based rights (JOGOK.JOGKOD).</summary>
		public string jogkod { get; init; }
	}




	public record GetKezeloEgyseg(decimal id_kezelo,decimal id_egyseg,string egysegnev,string kezelonev,bool jel);


	public record GetKezeloSzerepkor(decimal id_jogcsoport,string megnev);

        /// <summary>
        /// Both lists stay null until assigned. idjogcsoport is nullable, so no selected group is
        /// represented as null.
        /// </summary>
        public class KezeloActualJog
        {
            public List<GetJogtetelAct> getJogtetels { get; set; }
            public List<GetKezeloSzerepkor> getKezeloSzerepkors { get; set; }

            public string Szerepnev { get; set; }
            public decimal? idjogcsoport {get;set;}
        }

        public record EgysBeavRec(decimal If_Egyseg,decimal If_Beav,string BeavNev,string Beavkod);


        public record BeavKodRec
	    (
	    decimal Id_Beav,
	    string Beavkod,
	    string BeavNev,
	    decimal NemetPont,
	    string BeavErv,
	    string FekvoKod,
	    string Jelentheto
        );


	   /// <summary>
	   /// String-keyed form of BeavKodRec; Id_Beav is a string here but a decimal in BeavKodRec,
	   /// and the other fields match.
	   /// </summary>
	   public record BeavKodRecH
        (
	     string Id_Beav,
	    string Beavkod,
	    string BeavNev,
	    decimal NemetPont,
	    string BeavErv,
	    string FekvoKod,
	    string Jelentheto
        );

        public class EgysegBeavClass
        {
            public List<EgysBeavRec> EgysBeavs { get; set; }
            public List<BeavKodRec> Beavok { get; set; }
        }


        /// <summary>
        /// Every field except Torzs is nullable, so a missing date, runtime or count stays null
        /// instead of taking a default.
        /// </summary>
        public record PuphaRefresh
        (
        string Torzs,	
	    DateTime? Keres_Datum,	
	    DateTime? Valasz_datum,	
	    int? Futasido,	
	    string Valasz,	
	    int? Rekord 
        );

        public class PuphaRefreshClass
        {
            /// <summary>
            /// Rekord is a non-nullable int here, unlike the int? in PuphaRefresh. Kesz is not a
            /// constructor parameter and starts as "N" on every new instance.
            /// </summary>
            public PuphaRefreshClass(string torzs, string valasz, int rekord)
            {
                Torzs = torzs;
                Valasz = valasz;
                Rekord = rekord;
            }
            public string Torzs { get; set; }
            public string Valasz { get; set; }
            public int Rekord { get; set; }

            public string Kesz { get; set; } = "N";
        }

    }

}
