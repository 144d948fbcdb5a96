/*
 * Holds one history row as 55 settable properties, each set from the constructor parameter of the
 * same name. There is no parameterless constructor, so every value must be supplied positionally
 * in declaration order. Nullable value types mark the properties that can hold no value, while the
 * string properties can be null whatever their position.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Web;

namespace Elojegyzes.Models
{
    public class HistoryClass
    {
        /// <summary>
        /// Each parameter shares its property's name, so the this qualifier on every assignment is
        /// what routes the value to the property. Without it, the parameter would be assigned to
        /// itself and the property would keep its default.
        /// </summary>
        public HistoryClass(decimal ID_HISTORY, decimal FI_BETEG, decimal FI_EGYSEG, decimal? FI_KEZELOORVOS, decimal FI_FELVIVO, decimal? FI_LEZARO, decimal? FI_BEKULDO, string HISTTIPUS, DateTime ERKEZESIDO, DateTime? TAVOZASIDO, string HISTLEZARVA, string MEGJEGYZES, decimal FI_KEZELO, DateTime MODDATUM, string BIZALMAS, decimal? FI_BEKORV, decimal? FI_HBCS, decimal? FI_FO_BNO, decimal? FI_HBCS_BEOLV, DateTime? VARHATO_TAV, decimal? FI_HBCS_GYOGYI, string NAPLO, decimal? FI_OJOTE, decimal? FI_RTERDIJ, DateTime? BEUT_KELTE, DateTime? ELOJEGYZ_DATUM, string SEPCI, string SPECI, string RTERDIJ_KODOK, string LELETEZVE, decimal? FI_MODOSITO, decimal? OLD_ID, decimal? FI_MUNKAADO, string FI_FE_V_JELLEG_TIPKOD, decimal? FI_BEOSZTAS, string FI_SZAKMA, decimal? FI_KEZELOORVOS_2, decimal? ELO_SORSZ, decimal? FI_NOVER, decimal? FI_LEZARO_ORVOS, decimal? FI_LEZARO_NOVER, string PUBLIKALANDO, string PUBLIKALT, string CATO, string FI_SBO_FELV_JELLEG, string FI_SBO_KISERO_SZEMELY, string FI_SBO_BETEG_STATUSZA, string status, string erad_kesz, string KORLAP_ATADVA, string LELEGEZTETTVE, decimal? FI_KEZELOSZOBA, DateTime? MINTAVETEL_DATUM, string NET_KOD, string PIC_ID)
        {
            this.ID_HISTORY = ID_HISTORY;
            this.FI_BETEG = FI_BETEG;
            this.FI_EGYSEG = FI_EGYSEG;
            this.FI_KEZELOORVOS = FI_KEZELOORVOS;
            this.FI_FELVIVO = FI_FELVIVO;
            this.FI_LEZARO = FI_LEZARO;
            // Many neighbouring parameters share a type, so a call site that swaps them still
            // compiles. For example, passing FI_LEZARO and FI_BEKULDO in reverse order compiles
            // because both are decimal?. Swapping FI_KEZELOORVOS with FI_FELVIVO fails, because a
            // decimal? does not convert implicitly to decimal.
            this.FI_BEKULDO = FI_BEKULDO;
            this.HISTTIPUS = HISTTIPUS;
            this.ERKEZESIDO = ERKEZESIDO;
            this.TAVOZASIDO = TAVOZASIDO;
            this.HISTLEZARVA = HISTLEZARVA;
            this.MEGJEGYZES = MEGJEGYZES;
            this.FI_KEZELO = FI_KEZELO;
            this.MODDATUM = MODDATUM;
            this.BIZALMAS = BIZALMAS;
            this.FI_BEKORV = FI_BEKORV;
            this.FI_HBCS = FI_HBCS;
            this.FI_FO_BNO = FI_FO_BNO;
            this.FI_HBCS_BEOLV = FI_HBCS_BEOLV;
            this.VARHATO_TAV = VARHATO_TAV;
            this.FI_HBCS_GYOGYI = FI_HBCS_GYOGYI;
            this.NAPLO = NAPLO;
            this.FI_OJOTE = FI_OJOTE;
            this.FI_RTERDIJ = FI_RTERDIJ;
            this.BEUT_KELTE = BEUT_KELTE;
            this.ELOJEGYZ_DATUM = ELOJEGYZ_DATUM;
            // SEPCI and SPECI are two separate string properties, each taking its own argument,
            // and the compiler cannot catch a mix-up between them.
            this.SEPCI = SEPCI;
            this.SPECI = SPECI;
            this.RTERDIJ_KODOK = RTERDIJ_KODOK;
            this.LELETEZVE = LELETEZVE;
            this.FI_MODOSITO = FI_MODOSITO;
            this.OLD_ID = OLD_ID;
            this.FI_MUNKAADO = FI_MUNKAADO;
            this.FI_FE_V_JELLEG_TIPKOD = FI_FE_V_JELLEG_TIPKOD;
            this.FI_BEOSZTAS = FI_BEOSZTAS;
            this.FI_SZAKMA = FI_SZAKMA;
            this.FI_KEZELOORVOS_2 = FI_KEZELOORVOS_2;
            this.ELO_SORSZ = ELO_SORSZ;
            this.FI_NOVER = FI_NOVER;
            this.FI_LEZARO_ORVOS = FI_LEZARO_ORVOS;
            this.FI_LEZARO_NOVER = FI_LEZARO_NOVER;
            this.PUBLIKALANDO = PUBLIKALANDO;
            this.PUBLIKALT = PUBLIKALT;
            this.CATO = CATO;
            this.FI_SBO_FELV_JELLEG = FI_SBO_FELV_JELLEG;
            this.FI_SBO_KISERO_SZEMELY = FI_SBO_KISERO_SZEMELY;
            this.FI_SBO_BETEG_STATUSZA = FI_SBO_BETEG_STATUSZA;
            // status and erad_kesz are the only lowercase names here. The this qualifier still
            // separates each one from its parameter.
            this.status = status;
            this.erad_kesz = erad_kesz;
            this.KORLAP_ATADVA = KORLAP_ATADVA;
            this.LELEGEZTETTVE = LELEGEZTETTVE;
            this.FI_KEZELOSZOBA = FI_KEZELOSZOBA;
            this.MINTAVETEL_DATUM = MINTAVETEL_DATUM;
            this.NET_KOD = NET_KOD;
            this.PIC_ID = PIC_ID;
        }
        
        /// <summary>
        /// ID_HISTORY, FI_BETEG, FI_EGYSEG, FI_FELVIVO and FI_KEZELO are non-nullable decimals, so
        /// a missing source value must be replaced before the constructor is called.
        /// </summary>
        public decimal ID_HISTORY { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal FI_EGYSEG { get; set; }
        public decimal? FI_KEZELOORVOS { get; set; }
        public decimal FI_FELVIVO { get; set; }
        public decimal? FI_LEZARO { get; set; }
        public decimal? FI_BEKULDO { get; set; }
        public string HISTTIPUS { get; set; }
        /// <summary>
        /// ERKEZESIDO and MODDATUM are non-nullable DateTime values and must always be given.
        /// TAVOZASIDO, VARHATO_TAV and the other DateTime? properties may hold null.
        /// </summary>
        public DateTime ERKEZESIDO { get; set; }
        public DateTime? TAVOZASIDO { get; set; }
        public string HISTLEZARVA { get; set; }
        public string MEGJEGYZES { get; set; }
        public decimal FI_KEZELO { get; set; }
        public DateTime MODDATUM { get; set; }
        public string BIZALMAS { get; set; }
        public decimal? FI_BEKORV { get; set; }
        public decimal? FI_HBCS { get; set; }
        public decimal? FI_FO_BNO { get; set; }
        public decimal? FI_HBCS_BEOLV { get; set; }
        public DateTime? VARHATO_TAV { get; set; }
        public decimal? FI_HBCS_GYOGYI { get; set; }
        public string NAPLO { get; set; }
        public decimal? FI_OJOTE { get; set; }
        public decimal? FI_RTERDIJ { get; set; }
        public DateTime? BEUT_KELTE { get; set; }
        public DateTime? ELOJEGYZ_DATUM { get; set; }
        public string SEPCI { get; set; }
        public string SPECI { get; set; }
        public string RTERDIJ_KODOK { get; set; }
        public string LELETEZVE { get; set; }
        public decimal? FI_MODOSITO { get; set; }
        public decimal? OLD_ID { get; set; }
        public decimal? FI_MUNKAADO { get; set; }
        public string FI_FE_V_JELLEG_TIPKOD { get; set; }
        public decimal? FI_BEOSZTAS { get; set; }
        public string FI_SZAKMA { get; set; }
        public decimal? FI_KEZELOORVOS_2 { get; set; }
        /// <summary>
        /// ELO_SORSZ is a nullable decimal like most FI_ properties, so code reading it has to
        /// handle the no-value case before using it in arithmetic.
        /// </summary>
        public decimal? ELO_SORSZ { get; set; }
        public decimal? FI_NOVER { get; set; }
        public decimal? FI_LEZARO_ORVOS { get; set; }
        public decimal? FI_LEZARO_NOVER { get; set; }
        public string PUBLIKALANDO { get; set; }
        public string PUBLIKALT { get; set; }
        public string CATO { get; set; }
        public string FI_SBO_FELV_JELLEG { get; set; }
        public string FI_SBO_KISERO_SZEMELY { get; set; }
        public string FI_SBO_BETEG_STATUSZA { get; set; }
        public string status { get; set; }
        public string erad_kesz { get; set; }
        public string KORLAP_ATADVA { get; set; }
        public string LELEGEZTETTVE { get; set; }
        public decimal? FI_KEZELOSZOBA { get; set; }
        public DateTime? MINTAVETEL_DATUM { get; set; }
        public string NET_KOD { get; set; }
        /// <summary>
        /// PIC_ID, like NET_KOD, is a plain string, and the constructor passes it through without
        /// any check.
        /// </summary>
        public string PIC_ID { get; set; }
    }
}
