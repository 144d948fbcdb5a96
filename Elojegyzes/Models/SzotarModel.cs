namespace Elojegyzes.Models {
    /// <summary>
    /// SzotarModel has no fields and no instance members. It only groups the nested types below, so
    /// callers can refer to them as SzotarModel.RecordName without creating an instance.
    /// </summary>
    public class SzotarModel
    {
        /// <summary>
        /// The constructor is empty. Creating an instance gives nothing that the nested types need.
        /// </summary>
        public SzotarModel() { }

        #region Orvos

        /// <summary>
        /// This mixes decimal keys with string codes and names. Positional records compare by
        /// value, so two instances with the same six values are equal.
        /// </summary>
        public record GetOrvosBekuldoRecord(decimal Id_bekuldo, decimal Id_bekorv, string Bekkod, string Beknev, string Orvoskod, string Orvosnev);

        /// <summary>
        /// This record has the same shape as EgysegTulajdonsagokRec and
        /// KezeloszobaTulajdonsagokRec. Record equality also checks the runtime type, so instances
        /// of different records with identical values are never equal.
        /// </summary>
        public record OrvosTulajdonsagokRec(int Id_tulajd, string Megnev, string Archiv);

        #endregion
        #region Uzem

        public record EgysegTulajdonsagokRec(int Id_tulajd, string Megnev, string Archiv);

        #endregion
        #region Kezelöszoba

        public record KezeloszobaTulajdonsagokRec(int Id_tulajd, string Megnev, string Archiv);

        public record KezeloszobaRec(int Id_szoba, string Megnev, string Archiv);

        /// <summary>
        /// This pairs a decimal Fi_kezelo key with an int FI_ORVOS_TULAJDONSAGOK key.
        /// OrvosokPropertyRec repeats the same two keys and adds the Nev and Megnev texts.
        /// </summary>
        public record OrvosPropRec(int Id_Prop, decimal Fi_kezelo, int FI_ORVOS_TULAJDONSAGOK);

        public record OrvosokPropertyRec(decimal Id_kezelo, string Nev, string Megnev, int FI_ORVOS_TULAJDONSAGOK, int Id_Prop);
        #endregion

        /// <summary>
        /// Jel is a bool carried alongside one Id_tulajd and one Id_szoba. OrvosKapcsTuladRec below
        /// keeps the same layout but swaps Id_szoba for Id_kezelo.
        /// </summary>
        public record KezeloszobaKapcsTuladRec(bool Jel,string Megnev, int Id_tulajd, int Id_szoba);
        public record OrvosKapcsTuladRec(bool Jel, string Megnev, int Id_tulajd, int Id_kezelo);
        public record PaciensIgazolvanyTipusRec(int Id_igazolvany_tipus, string Megnev, string Archiv);
        /// <summary>
        /// Changing the order of these positional parameters silently breaks any caller that
        /// constructs or deconstructs the record by position. This matters most here, where many
        /// adjacent parameters share the string type.
        /// </summary>
        public record MunkaadoRec(decimal Id_munkaado, string Nev, string Kapcstarto, string Tel1, string Tel2, string Email1, string Email2, string Fi_kod, DateTime? SzerzEleje, DateTime? SzerzVege, string Vezeto, string Ugyint, string Cegjegyzek, string Irsz, string Varos, string Cim, string Adoszam, string Email, string Archiv);

        /// <summary>
        /// This is a separate shape from MunkaadoRec. It adds Fe_azonosito, the Kap_ fields and
        /// Fi_agazat, but has no Vezeto, Ugyint, Cegjegyzek or Email.
        /// </summary>
        public record MunkaadoCreateRec(decimal Id_munkaado, string Fe_azonosito, string Nev, string Kapcstarto, string Tel1, string Tel2, string Email1, string Email2, string Fi_kod, DateTime? SzerzEleje, DateTime? SzerzVege, string Irsz, string Varos, string Cim, string Adoszam, string Archiv, string Kap_beoszt, string Kap_tel, string Kap_email, string Fi_agazat);

        public record MunkaadoTelepRecord(decimal Id_telephely, decimal Fi_munkaado, decimal? Fi_irsz, string Varos, string Utca, string Jelleg, string Nev, DateTime? Szerzodes_e, DateTime? Szerzodes_v, DateTime? Ervenyes_e, DateTime? Ervenyes_v, string Sap_kostl, decimal? Fi_kezelo, DateTime? Moddatum, decimal? Kat_a, decimal? Kat_b, decimal? Kat_c, decimal? Kat_d, decimal? Dij_a, decimal? Dij_b, decimal? Dij_c, decimal? Dij_d, decimal? Lezar, string Idegen_kod);

        public record TelepUzemRec(decimal Id_uzem, decimal Fi_telephely, string Fi_kod, DateTime? Ervenyes_e, DateTime? Ervenyes_v, string Nev);

        /// <summary>
        /// Nev is the only member in these types that carries a length limit, at 50 characters.
        /// </summary>
        public record TelepMunkakorRec(decimal Id_munkakor, string Fi_feor, decimal Fi_munkaado, [System.ComponentModel.DataAnnotations.StringLength(50)] string Nev, DateTime? Ervenyes_e, DateTime? Ervenyes_v, string Feu_oszt, string Teaor, decimal? Alkamassag, decimal? Fi_uzem);

        /// <summary>
        /// Fajl is an array, so record equality compares it by reference. Two MeresRec instances
        /// with identical file bytes in different arrays are not equal.
        /// </summary>
        public record MeresRec(decimal Id_meres, decimal? Fi_uzem, decimal? Fi_munkakor, string Nev, decimal? Ertek_num, string Ertek_szov, string Me, string Scan, DateTime? Datum, byte[]? Fajl, string Fajl_path);

        /// <summary>
        /// Unlike the nullable keys before them, KatSsz, TipSsz and Id_exp_kat are non-nullable
        /// decimals. These values must always be supplied.
        /// </summary>
        public record ExpozicioRec(decimal Id_expozicio, decimal? Fi_exp_tip, decimal? Fi_uzem, decimal? Fi_munkakor, byte[]? Protokoll, decimal? Fi_munkavall, DateTime? Idoszak_e, DateTime? Idoszak_v, decimal? Fi_exp_altip,string KatNev, string TipNev, decimal KatSsz, decimal TipSsz, decimal Id_exp_kat, string Altipmegnev);

        public record VedofelszRec(decimal Id_vedofelsz, decimal Fi_ved_felsz_tip, decimal? Fi_uzem, decimal? Fi_munkakor, string Kotelezo, DateTime? Idoszak_e, DateTime? Idoszak_v, string VedofelszNev);

        /// <summary>
        /// Szoveg is a byte array, so the same reference-equality rule as Fajl applies.
        /// </summary>
        public record UzemBejarRec(decimal Id_bejaras, decimal? Fi_uzem, byte[]? Szoveg, DateTime? Datum);

        public record SzolgaltatoRec(decimal Id, string Nev, string Varos, string Cim1, string Cim2, decimal? Foallasu, decimal? Reszallasu, decimal? Apolo, string Egyeb, string Vezeto_orvos, string Titulus, string Tel1, string Tel2, string Email1, string Web, string Irsz, string Megye, string HAZSZAM, string ADOS, string JOGOSULT_SZEMELY, string JOGOSULT_TEL, string KITOLTO, string KITOLTO_TEL, string KITOLTO_EMAIL, decimal? ORVOS_1_3, decimal? ORVOS_1_4, decimal? ORVOS_1_7, decimal? ORVOS_1_8);

        public record SzolgaltatoEgysegRec(decimal ID_EGYSEG, string BELSOKOD, string EGYSEGNEV, bool Felvett);

        public record ExpKategoriaRec(decimal Id_Exp_Kat, string Nev, decimal? Ssz, string Ervenyes, decimal? Db);

        public record ExpTipusRec(decimal Id_Exp_Tip, decimal? Fi_Exp_Kat, string Nev, decimal? Ssz, string Ervenyes, string Kod);

        /// <summary>
        /// This is a class with settable properties, unlike the records. Its instances compare by
        /// reference and can be changed after construction.
        /// </summary>
        public class VedofelszerelesClass {

            public VedofelszerelesClass(decimal id_Ved_Felsz_Tip, string nev, string ervenyes)
            {
                this.Id_Ved_Felsz_Tip = id_Ved_Felsz_Tip;
                this.Nev = nev;
                this.Ervenyes = ervenyes;
            }

            public decimal Id_Ved_Felsz_Tip { get; set; }

            public string Nev { get; set; }

            public string Ervenyes { get; set; }
        }

        /// <summary>
        /// Id_Korl_Tip is nullable here, while the other Id fields in this file are not.
        /// </summary>
        public record KorlatozasTipRec(decimal? Id_Korl_Tip, string Kod, string Nev, string Ervenyes, string Kat, string Katnev);

        public class JogsiTipusClass {

            /// <summary>
            /// The constructor takes kod last, after ervenyes, although Kod is declared second.
            /// Positional callers must follow this parameter order.
            /// </summary>
            public JogsiTipusClass(decimal id, string nev, string ervenyes, string kod)
            {
                this.Id_Jogsi_Tip = id;
                this.Kod = kod;
                this.Nev = nev;
                this.Ervenyes = ervenyes;
            }

            public decimal Id_Jogsi_Tip { get; set; }

            public string Kod { get; set; }

            public string Nev { get; set; }

            public string Ervenyes { get; set; }
        }
    }
}
