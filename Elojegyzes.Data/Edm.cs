/*
 * Maps database tables for EF Core: each class is a row shape whose properties become columns, and
 * most classes also implement IEntityTypeConfiguration for their own type, so one class serves as
 * both entity and fluent configuration. Keys, table names and string lengths come from data
 * annotations ([Key], [Table], [MaxLength]). Configure adds only what attributes cannot express
 * here: SQL Server identity seeding, a composite key, or mapping an entity onto a raw SQL query.
 * Many Configure bodies are empty, which leaves the mapping to attributes and conventions. A
 * Configure method takes effect only when the context applies these configurations while building
 * its model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;

namespace Elojegyzes.Data.Entities
{
    /// <summary>
    /// Row keyed by the decimal IF_GYOGYSZ, with text fields and nullable age bounds grouped under
    /// three name prefixes (norm, euem, eukiem) next to the matching _kihi strings.
    /// </summary>
    public class PUPHA_PLUSZ : IEntityTypeConfiguration<PUPHA_PLUSZ>
    {
        [Key]
        public decimal IF_GYOGYSZ { get; set; }
        public Decimal? FI_KEZELO { get; set; }
        public string MAGI1 { get; set; }
        public string MAGI2 { get; set; }
        public string MAGI3 { get; set; }
        public string norm_kihi { get; set; }
        public string euem_kihi { get; set; }
        public string eukiem_kihi { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string TIPUS { get; set; }
        public decimal? KISZ_MENNY { get; set; }
        public string KISZ_EGYS { get; set; }
        /// <summary>
        /// The age bounds are nullable, so a missing bound reads as null rather than 0; in C# a
        /// lifted comparison such as age &gt;= null is false, so code checking ages against them
        /// has to handle null on its own.
        /// </summary>
        public decimal? NORM_MIN_ELETKOR { get; set; }
        public decimal? NORM_MAX_ELETKOR { get; set; }
        public decimal? EUEM_MIN_ELETKOR { get; set; }
        public decimal? EUEM_MAX_ELETKOR { get; set; }
        public decimal? EUKIEM_MIN_ELETKOR { get; set; }
        public decimal? EUKIEM_MAX_ELETKOR { get; set; }
        public string NEM { get; set; }
        public string ADOMANY { get; set; }


        /// <summary>
        /// An empty body still satisfies the interface; column or key changes for this entity go
        /// either here or into attributes on the properties.
        /// </summary>
        public void Configure(EntityTypeBuilder<PUPHA_PLUSZ> builder)
        {

        }
    }


    /// <summary>
    /// Keyed by the string TTT rather than a number, so lookups match the exact text, with
    /// quantity, unit and a nullable fi_afa value per key.
    /// </summary>
    public class PUPHA_TTT : IEntityTypeConfiguration<PUPHA_TTT>
    {
        [Key]
        public string TTT { get; set; }
        public decimal? KISZ_MENNY { get; set; }
        public string KISZ_EGYS { get; set; }
        public decimal? fi_afa { get; set; }

        public void Configure(EntityTypeBuilder<PUPHA_TTT> builder)
        {

        }
    }


    /// <summary>
    /// Keyed by an int Id through the attribute; with Configure empty, EF Core's convention for int
    /// keys makes Id value-generated on add, so new rows are inserted with Id 0 and get their value
    /// from the database.
    /// </summary>
    public class RendelesiIdo : IEntityTypeConfiguration<RendelesiIdo>
    {
        [Key]
        public int Id { get; set; }
        /// <summary>
        /// Nap and Het are plain ints with no range check in this class, so any value, including 0
        /// or a negative one, is stored as given.
        /// </summary>
        public Int32 Nap { get; set; }
        public DateTime Mettol { get; set; }
        public DateTime Meddig { get; set; }
        public decimal? FI_KEZELO { get; set; }

        public decimal? FI_EGYSEG { get; set; }

        public string Archiv { get; set; }
        public Int32 Het { get; set; }

        public DateTime Kezd { get; set; }

        /// <summary>
        /// Aktiv is a string, so the states in the trailing comment are compared as the texts "0"
        /// and "1", not as numbers.
        /// </summary>
        public string Aktiv { get; set; }//0  torolve 1 aktiv
        public DateTime MODDATUM { get; set; }

        /// <summary>
        /// Vege is the only nullable date in this class; Mettol, Meddig, Kezd and MODDATUM always
        /// hold a value, which is DateTime.MinValue on a new object that never had them set.
        /// </summary>
        public DateTime? Vege { get; set; }


        /// <summary>
        /// Being nullable, a null here is a separate state from 0 and matches none of the values in
        /// the trailing comment.
        /// </summary>
        public int? Paros { get; set; }//0 minden, 1 parosak 2 paratlanok

        public int AktivalasId { get; set; }

        public int? FI_KEZELOSZOBA { get; set; }

        public void Configure(EntityTypeBuilder<RendelesiIdo> builder)
        {

        }
    }//RendelesiIdo

    /// <summary>
    /// Schedule row keyed by ID_RENDIDO, with start and end times, a nullable OSZTAS value and
    /// status texts such as TOROL and ARCHIV.
    /// </summary>
    public class RENDELESI_IDOK : IEntityTypeConfiguration<RENDELESI_IDOK>
    {
        [Key]
        public Decimal ID_RENDIDO { get; set; }
        public Decimal? FI_EGYSEG { get; set; }
        public string FI_ELOMOD { get; set; }
        public DateTime KEZD { get; set; }
        public DateTime VEGE { get; set; }
        public Decimal? OSZTAS { get; set; }
        public string KIIRAS { get; set; }
        public string DARAB { get ; set; }
        public Decimal? BETEG { get; set; }
        public string idegen { get; set; }
        public string NET { get; set; }
        public Decimal? BETEG_ORVOS { get; set; }
        public string NET_KOD { get; set; }
        public string TOROL { get; set; }
        public string ARCHIV { get; set; }
        public string MEGJEGYZES { get; set; }


        public void Configure(EntityTypeBuilder<RENDELESI_IDOK> builder)
        {
            // SQL Server identity with seed 1 and step 1: the first inserted row gets ID_RENDIDO
            // 1, the next 2, and so on; a failed or rolled-back insert can still use up a value,
            // so the numbers may have gaps.
            builder.Property(t => t.ID_RENDIDO).UseIdentityColumn(1, 1);
        }
    }//RENDELESI_IDOK

    /// <summary>
    /// Pairs an int IF_KEZELO with an int IF_RENDIDO, both marked [Key], and carries nullable KEZD,
    /// VEGE and beteg values for that pair; unlike its neighbours it implements no configuration
    /// interface.
    /// </summary>
    public class RENDELESI_IDOK_ORVOS
    {
        [Key]
        public int IF_KEZELO { get; set; }
        [Key]
        public int IF_RENDIDO { get; set; }
        public DateTime? KEZD { get; set; }
        public DateTime? VEGE { get; set; }
        public int? beteg { get; set; }
        public string NET_KOD { get; set; }
        public string TOROL { get; set; }
    }//RENDELESI_IDOK_ORVOS

    /// <summary>
    /// Ties a row of RENDELESI_IDOK (through IF_RENDIDO) to a test type IF_V_TIPUS, with an
    /// optional beteg value.
    /// </summary>
    public class RENDELESI_IDOK_VIZSGALAT : IEntityTypeConfiguration<RENDELESI_IDOK_VIZSGALAT>
    {
        [Key]
        public Decimal IF_RENDIDO { get; set; }
        public Decimal IF_V_TIPUS { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public Decimal? beteg { get; set; }


        public void Configure(EntityTypeBuilder<RENDELESI_IDOK_VIZSGALAT> builder)
        {
            // This fluent key takes precedence over the single [Key] on IF_RENDIDO, so a row is
            // identified by both values: IF_RENDIDO 7 can have rows for IF_V_TIPUS 3 and 4, but a
            // second row for 7 and 3 breaks the key.
            builder.HasKey(k => new { k.IF_RENDIDO, k.IF_V_TIPUS });
        }
    }//RENDELESI_IDOK_VIZSGALAT

    /// <summary>
    /// Inherits IdentityUser&lt;int&gt;, so its model also carries the ASP.NET Core Identity user
    /// properties (UserName, Email, PasswordHash and others) next to the scheduling fields; Id is
    /// declared again with the same int type as the inherited key.
    /// </summary>
    public class Rendelesi_Nap : IdentityUser<int>, IEntityTypeConfiguration<Rendelesi_Nap>
    {
        public int Id { get; set; }
        public DateTime Kezd { get; set; }

        public DateTime Vege { get; set; }
        /// <summary>
        /// Foglalt and Szabad are stored separately, and nothing in this class keeps them
        /// consistent with each other or with the Kezd to Vege range.
        /// </summary>
        public int Foglalt { get; set; }
        public int Szabad { get; set; }
        public int DolgozoId { get; set; }
        public int Nap { get; set; }

        public string Idopont { get; set; }

        /// <summary>
        /// StartDatum and StopDatum are non-nullable, so a new object holds DateTime.MinValue in
        /// both until they are set.
        /// </summary>
        public DateTime StartDatum { get; set; }
        public DateTime StopDatum { get; set; }

        public int? FI_KEZELOSZOBA { get; set; }
        public int? EgysegId { get; set; }

        public void Configure(EntityTypeBuilder<Rendelesi_Nap> builder)
        {
            // Same identity seeding as RENDELESI_IDOK: Id starts at 1 and grows by 1 on each
            // insert.
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);
        }
    }//Rendelesi_Nap

    /// <summary>
    /// Request row with an optional TESTID and NBID and a text STATUS; VIZSKER_REQUEST reads this
    /// same table through its query.
    /// </summary>
    public class REQUEST : IEntityTypeConfiguration<REQUEST>
    {
        [Key]
        public Decimal RQID { get; set; }
        public Decimal? TESTID { get; set; }
        public Decimal? NBID { get; set; }
        public string STATUS { get; set; }

        public void Configure(EntityTypeBuilder<REQUEST> builder)
        {
            // RQID is database-generated from 1 upward, so new REQUEST objects are saved without
            // setting it and get their key back after SaveChanges.
            builder.Property(t => t.RQID).UseIdentityColumn(1, 1);
        }
    }//REQUEST

    /// <summary>
    /// A REQUEST row with the request (VIZSKER) its NAPIBETEG row belongs to (NAPIBETEG.HREQUID), and
    /// its test or test group (TESTID): VIZSKER.REQUESTS. Read through a query, so it adds no table
    /// or constraint.
    /// </summary>
    public class VIZSKER_REQUEST : IEntityTypeConfiguration<VIZSKER_REQUEST>
    {
        /// <summary>
        /// RQID comes straight from REQUEST.RQID through the query, so it is the same value the
        /// REQUEST entity holds for that row.
        /// </summary>
        [Key]
        public Decimal RQID { get; set; }
        public Decimal HREQUID { get; set; }
        public Decimal? TESTID { get; set; }
        /// <summary>
        /// Both navigations are resolved from the one TESTID value, looked up once as a TEST0 key
        /// and once as a TEST_CSOPORT key; whichever table holds that value yields a non-null
        /// navigation, and with TESTID null both stay null.
        /// </summary>
        public TEST0 TEST0 { get; set; }
        public TEST_CSOPORT TEST_CSOPORT0 { get; set; }

        public void Configure(EntityTypeBuilder<VIZSKER_REQUEST> builder)
        {
            // An inner join: a REQUEST whose NBID is null or matches no NAPIBETEG row is left out.
            // The selected column names must match the scalar properties RQID, TESTID and HREQUID,
            // so a new scalar property needs its column added to this SELECT before queries can
            // read it.
            builder.ToSqlQuery("SELECT R.RQID, R.TESTID, N.HREQUID FROM REQUEST R JOIN NAPIBETEG N ON N.NBID = R.NBID");
            // WithMany() with no argument declares no collection on TEST0, and because TESTID is
            // nullable the relationship is optional.
            builder.HasOne(t => t.TEST0).WithMany().HasForeignKey(t => t.TESTID);
            // Reuses TESTID as the foreign key, so one column drives both relationships and
            // changing TESTID retargets both at once.
            builder.HasOne(t => t.TEST_CSOPORT0).WithMany().HasForeignKey(t => t.TESTID);
        }
    }


/// <summary>
/// Carries a WEBKEZELO together with a patient identifier; it has no key and no configuration,
/// WKezelo may be null, and Id_Beteg is 0 until set.
/// </summary>
public class ReservationUser
{
    public WEBKEZELO? WKezelo { get; set; }
    public Decimal Id_Beteg { get; set; }
}

    /// <summary>
    /// Keyed by an int Id; each row holds text fields (KIIRAS, VNEV, MEZO, TESZT) sorted into kinds
    /// by TIPUS.
    /// </summary>
    public class RTE_SEGED : IEntityTypeConfiguration<RTE_SEGED>
    {
        [Key]
        public Int32 Id { get; set; }
        public string KIIRAS { get; set; }
        public string VNEV { get; set; }
        public string MEZO { get; set; }
        public string TESZT { get; set; }
        public string TIPUS { get; set; }//VIZSG HELYIRAT FORMATUM HELYIRATHTML BNO

        public void Configure(EntityTypeBuilder<RTE_SEGED> builder)
        {

        }
    }//RTE_SEGED

/// <summary>
/// Session event log mapped to the SessionLog table by attribute; each MaxLength sets the column
/// size when EF Core builds the schema, and SQL Server rejects a longer string at save time instead
/// of cutting it.
/// </summary>
[Table("SessionLog")]
public class SessionLog
{
    [Key]
    public int Id { get; set; }

    [MaxLength(100)]
    public string SessionId { get; set; } = string.Empty;

    /// <summary>
    /// 450 matches the length ASP.NET Core Identity uses for its string user keys, so an Identity
    /// user id fits without truncation.
    /// </summary>
    [MaxLength(450)]
    public string? UserId { get; set; }

    [MaxLength(200)]
    public string? UserName { get; set; }

    [MaxLength(50)]
    public string EventType { get; set; } = string.Empty;  // Login, Logout, SessionExpired, ActivityCheck

    /// <summary>
    /// Defaults to local server time when the object is constructed, not when it is saved; its Kind
    /// is Local, so subtracting it from a UTC value gives an interval off by the server's offset.
    /// </summary>
    public DateTime EventTime { get; set; } = DateTime.Now;

    [MaxLength(250)]
    public string? IpAddress { get; set; }

    [MaxLength(500)]
    public string? UserAgent { get; set; }

    [MaxLength(500)]
    public string? RequestPath { get; set; }

    /// <summary>
    /// Has no MaxLength, so on SQL Server it maps to an unbounded nvarchar(max) column.
    /// </summary>
    public string? Details { get; set; }  // JSON részletek

    [MaxLength(100)]
    public string? ClaimSessionId { get; set; }  // SessionInstance GUID
    /// <summary>
    /// These five session fields are nullable, so an unset value reads as null rather than false, 0
    /// or DateTime.MinValue.
    /// </summary>
    public bool? IsActive { get; set; }  // Aktív-e a session
    public int? IdleTimeoutMinutes { get; set; }  // Inaktivitási timeout
    public DateTime? LastActivity { get; set; }  // Utolsó aktivitás
    public DateTime? ExpiresAt { get; set; }  // Lejárat ideje
    [MaxLength(100)]
    public string? ServerName { get; set; }
}

    /// <summary>
    /// Settings keyed by a string ID, each row holding a text value, a nullable decimal value and a
    /// second text value side by side.
    /// </summary>
    public class SETUP : IEntityTypeConfiguration<SETUP>
    {
        [Key]
        public string ID { get; set; }
        public string C_ERTEK { get; set; }
        public decimal? N_ERTEK { get; set; }
        public string T_ERTEK { get; set; }


        public void Configure(EntityTypeBuilder<SETUP> builder)
        {

        }
    }//SETUP

    /// <summary>
    /// Keyed by ID_SZAKMA with text columns; the key is generated by the database.
    /// </summary>
    public class szakma : IEntityTypeConfiguration<szakma>
    {
        [Key]
        public decimal ID_SZAKMA { get; set; }
        public string MEGNEV { get; set; }
        public string SZAKMA { get; set; }
        public string JELENTO { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }


        public void Configure(EntityTypeBuilder<szakma> builder)
        {
            // Same identity seeding as RENDELESI_IDOK: the first row gets 1, each later row the
            // next number.
            builder.Property(t => t.ID_SZAKMA).UseIdentityColumn(1, 1);
        }
    }//szakma


    /// <summary>
    /// Keyed by ID_SZAKVELEMENY; the FI_ references, SORSZAM and both dates are non-nullable, so on
    /// a new object they hold 0 and DateTime.MinValue until set.
    /// </summary>
    public class SZAKVELEMENY : IEntityTypeConfiguration<SZAKVELEMENY>
    {
        [Key]
        public decimal ID_SZAKVELEMENY { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal FI_KEZELO { get; set; }
        public decimal FI_EGYSEG { get; set; }
        public decimal FI_PUPHA_GYOGYSZ { get; set; }
        public decimal FI_BNO { get; set; }
        public decimal SORSZAM { get; set; }
        public DateTime DATUM_TOL { get; set; }
        public DateTime DATUM_IG { get; set; }
        public string DOZIS { get; set; }
        public decimal? FI_EUPONTOK { get; set; }
        public string TETELEK { get; set; }
        public string OLD { get; set; }
        public string AKTIV { get; set; }
        public string JOGCIM { get; set; }
        public decimal? FI_HISTORY { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string EESZT_ID { get; set; }


        public void Configure(EntityTypeBuilder<SZAKVELEMENY> builder)
        {

        }
    }//SZAKVELEMENY

    /// <summary>
    /// The primary key is the Guid ID_SZEMELY, not ID_BETEG; ID_BETEG is an ordinary decimal
    /// column, and this class declares no uniqueness for it.
    /// </summary>
    public class SZEMELY : IEntityTypeConfiguration<SZEMELY>
    {
        public decimal ID_BETEG { get; set; }
        public decimal? FI_PARTNER { get; set; }
        public string EMAIL { get; set; }
        public string Position { get; set; }
        [Key]
        public Guid ID_SZEMELY { get; set; }
        public decimal? FI_IRSZ { get; set; }
        public decimal? FI_CSALALL { get; set; }
        public string FI_ORSZAG { get; set; }
        public string FI_FEOR { get; set; }
        public string FI_VERCSOP { get; set; }
        public string TAJ { get; set; }
        public string BETEGNEME { get; set; }
        public string BETEGNEV { get; set; }
        public string LEANYNEV { get; set; }
        public string VAROS { get; set; }
        public string CIM { get; set; }
        public string ANYJANEV { get; set; }
        public DateTime? SZULDAT { get; set; }
        public string MUNNEV { get; set; }
        public string MUNCIM { get; set; }
        public string HOZZATART { get; set; }
        public string HOZZATARTCIM { get; set; }
        public string SZULSULY { get; set; }
        public decimal FI_FELVIVO { get; set; }
        public decimal FI_KEZELO { get; set; }
        public DateTime MODDATUM { get; set; }
        public decimal? FI_HAZIORV { get; set; }
        public string MAS_TAJ { get; set; }
        public string AZ_KOD { get; set; }
        public string TELEFON1 { get; set; }
        public string TELEFON2 { get; set; }
        public string TELEFON3 { get; set; }
        public string TASAK { get; set; }
        public DateTime? HALAL_IDEJE { get; set; }
        public decimal? FI_SZUL_IRSZ { get; set; }
        public string SZUL_HELY { get; set; }
        /// <summary>
        /// TESTSULY is text while TESTMAG is a nullable decimal, so a calculation using both has to
        /// parse the weight string first.
        /// </summary>
        public string TESTSULY { get; set; }
        public decimal? TESTMAG { get; set; }
        public decimal? TT_IDX { get; set; }
        public string KOZGYOGY { get; set; }
        public DateTime? KOZGYOGY_ERV { get; set; }
        public string KOZGY_SZAM { get; set; }
        public DateTime? ERV_DATUM { get; set; }
        public string MEGHALT { get; set; }
        public string PASSZIV { get; set; }
        public string IKIR { get; set; }
        public string IKIR_AZON { get; set; }
        public decimal? FI_AJANLO { get; set; }
        public string PKOD { get; set; }
        public string IDEIG_IRSZ { get; set; }
        public string IDEIG_VAROS { get; set; }
        public string IDEIG_CIM { get; set; }
        public string TEMP_BETEG { get; set; }
        public string FI_LAKCIM_TIPUS { get; set; }
        public string PID { get; set; }
        public decimal? OLD_ID { get; set; }
        public decimal? FI_IRSZ_SZAMLA { get; set; }
        public string SZAMLA_NEV { get; set; }
        public string SZAMLA_VAROS { get; set; }
        public string SZAMLA_CIM { get; set; }
        public string TITKOS { get; set; }
        public decimal? ONKOL_SZAM { get; set; }
        public string HISCOM { get; set; }
        public decimal? FI_BIZTOSITO { get; set; }
        public string IDEGEN_KOD { get; set; }
        public string BONC_SZAM { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public string LAKO { get; set; }
        public string SZINT { get; set; }
        public string AJTO { get; set; }
        public string KULSO_IRSZ { get; set; }
        public DateTime? ONKOLOGISTIC_KEZD { get; set; }
        public string VIP { get; set; }
        public string temp { get; set; }
        public string MEGJEGYZES { get; set; }
        public string FI_LAKCIMTIPUS { get; set; }
        public string NFC { get; set; }
        public string HIRLEVEL { get; set; }
        public string GPD { get; set; }
        public string ARCHIV { get; set; }
        public decimal? FI_OKMANYTIPUS { get; set; }
        public string TORZSSZAM { get; set; }
        public string OKTATASISZAM { get; set; }
        public string ADOSZAM { get; set; }
        public string ELOJEGYZES_EMAIL { get; set; }
        public string ELOJEGYZES_SMS { get; set; }
        public string EMAIL2 { get; set; }
        public decimal? FI_GYUJTO { get; set; }
        public string IDEGEN2 { get; set; }
        public decimal? KEDVEZMENY { get; set; }
        public string LELET_EMAIL { get; set; }
        public string PROFILKEP_CONTENTTYPE { get; set; }
        public string REGISZTRACIO { get; set; }
        public string Street { get; set; }
        public string Jelleg { get; set; }
        public string HouseNumber { get; set; }


        public void Configure(EntityTypeBuilder<SZEMELY> builder)
        {

        }
    }//SZEMELY

    /// <summary>
    /// Keyed by an int Id generated by the database; the two FI_ references are nullable decimals,
    /// and every form field is a nullable string, so numeric readings are stored as entered text.
    /// </summary>
    public class SzemeszetiUrlap : IEntityTypeConfiguration<SzemeszetiUrlap>
    {
        [Key]
        public Int32 Id { get; set; }
        public Decimal? FI_HISTORY { get; set; }
        public Decimal? FI_KEZELO { get; set; }
        public string? AltAnamnezis { get; set; }
        public string? SzemeszetiAnamnezis { get; set; }
        public string? Sut_od { get; set; }
        public string? Sut_od_Dsph { get; set; }
        public string? Sut_od_Dcyl { get; set; }
        public string? Sut_os { get; set; }
        public string? Sut_os_Dsph { get; set; }
        public string? Sut_os_Dcyl { get; set; }
        public string? Sut_Add { get; set; }
        public string? Suk_od { get; set; }
        public string? Suk_od_Dsph { get; set; }
        public string? Suk_od_Dcyl { get; set; }
        public string? Suk_os { get; set; }
        public string? Suk_os_Dsph { get; set; }
        public string? Suk_os_Dcyl { get; set; }
        public string? Ar_od { get; set; }
        public string? Ar_od_Dsph { get; set; }
        public string? Ar_od_Dcyl { get; set; }
        public string? Ar_os { get; set; }
        public string? Ar_os_Dsph { get; set; }
        public string? Ar_os_Dcyl { get; set; }
        public string? Latas_od { get; set; }
        public string? Latas_od_Dsph { get; set; }
        public string? Latas_od_Dcyl { get; set; }
        public string? Latas_od_Box { get; set; }
        public string? Latas_os { get; set; }
        public string? Latas_os_Dsph { get; set; }
        public string? Latas_os_Dcyl { get; set; }
        public string? Latas_os_Box { get; set; }
        public string? Empty_Box { get; set; }
        public string? Tkorrekcio_od { get; set; }
        public string? Tkorrekcio_od_Dsph { get; set; }
        public string? Tkorrekcio_od_Dcyl { get; set; }
        public string? Tkorrekcio_os { get; set; }
        public string? Tkorrekcio_os_Dsph { get; set; }
        public string? Tkorrekcio_os_Dcyl { get; set; }
        public string? Tkorrekcio_Add { get; set; }
        public string? Kkorrekcio_od { get; set; }
        public string? Kkorrekcio_od_Dsph { get; set; }
        public string? Kkorrekcio_od_Dcyl { get; set; }
        public string? Kkorrekcio_os { get; set; }
        public string? Kkorrekcio_os_Dsph { get; set; }
        public string? Kkorrekcio_os_Dcyl { get; set; }
        public string? Kkorrekcio_PD { get; set; }
        public string? Reslampa { get; set; }
        public string? Szenfenek { get; set; }
        public string? Szinlatas { get; set; }
        public string? Velemeny { get; set; }
        public DateTime? Crea_datum { get; set; }
        public DateTime? Moddatum { get; set; }
        /// <summary>
        /// SavedHtml is a nullable string with no length limit in this class, holding HTML text
        /// beside the separate form fields.
        /// </summary>
        public string? SavedHtml { get; set; }
        public string? Latas_od_text { get; set; }
        public string? Latas_os_text { get; set; }


        public void Configure(EntityTypeBuilder<SzemeszetiUrlap> builder)
        {
            // Same identity seeding as RENDELESI_IDOK, starting at 1 and rising by 1.
            builder.Property(t => t.Id).UseIdentityColumn(1, 1);
        }
    }//SzemeszetiUrlap

    /// <summary>
    /// Room row keyed by ID_SZOBA and tied to a unit through the non-nullable FI_EGYSEG, which is 0
    /// on a new object until set.
    /// </summary>
    public class szoba : IEntityTypeConfiguration<szoba>
    {
        [Key]
        public decimal ID_SZOBA { get; set; }
        public decimal FI_EGYSEG { get; set; }
        public string SZOBANEV { get; set; }
        public string SZOBATIP { get; set; }
        public string MEGJEGYZES { get; set; }
        public decimal FI_KEZELO  { get; set; }
        public DateTime MODDATUM { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public decimal? OLD_ID { get; set; }


        public void Configure(EntityTypeBuilder<szoba> builder)
        {
            // ID_SZOBA is generated by the database from 1 upward.
            builder.Property(t => t.ID_SZOBA).UseIdentityColumn(1, 1);
        }
    }//szoba




    /// <summary>
    /// Keyed by ID_TANITA; the inputs from FI_HISTORY to TARGET_BF are non-nullable and hold 0 on a
    /// new object, while the measured values from WEIGHT onward are nullable and stay null until
    /// set.
    /// </summary>
    public class TANITA : IEntityTypeConfiguration<TANITA>
    {
        [Key]
        public decimal ID_TANITA { get; set; }
        public decimal FI_HISTORY { get; set; }
        public decimal? RUHA_SULYA { get; set; }
        public decimal TEST_TIPUS { get; set; }
        public decimal MAGASSAG { get; set; }
        public decimal KORA { get; set; }
        public decimal TARGET_BF { get; set; }
        public DateTime? DATUM_KERES { get; set; }
        public DateTime? DATUM_KEZD { get; set; }
        public DateTime? DATUM_VEGE { get; set; }
        public string ERROR_CODE { get; set; }
        public decimal? WEIGHT { get; set; }
        public decimal? BODY_FAT_PERCENT { get; set; }
        public decimal? FAT_MASS { get; set; }
        public decimal? FAT_FREE_MASS { get; set; }
        public decimal? BODY_WATER_MASS { get; set; }
        public decimal? BMI { get; set; }
        public decimal? BMR { get; set; }
        public decimal? WHOLE_BODY_IMP { get; set; }
        public decimal? RIGHT_LEG_IMP { get; set; }
        public decimal? LEFT_LEG_IMP { get; set; }
        public decimal? RIGHT_ARM_IMP { get; set; }
        public decimal? LEFT_ARM_IMP { get; set; }
        public decimal? RL_BODY_FAT_PERCENT { get; set; }
        public decimal? RL_FAT_MASS { get; set; }
        public decimal? RL_FAT_FREE_MASS { get; set; }
        public decimal? RL_PREDICTED_MUSCLE_MASS { get; set; }
        public decimal? LL_BODY_FAT_PERCENT { get; set; }
        public decimal? LL_FAT_MASS { get; set; }
        public decimal? LL_FAT_FREE_MASS { get; set; }
        public decimal? LL_PREDICTED_MUSCLE_MASS { get; set; }
        public decimal? RA_BODY_FAT_PERCENT { get; set; }
        public decimal? RA_FAT_MASS { get; set; }
        public decimal? RA_FAT_FREE_MASS { get; set; }
        public decimal? RA_PREDICTED_MUSCLE_MASS { get; set; }
        public decimal? LA_BODY_FAT_PERCENT { get; set; }
        public decimal? LA_FAT_MASS { get; set; }
        public decimal? LA_FAT_FREE_MASS { get; set; }
        public decimal? LA_PREDICTED_MUSCLE_MASS { get; set; }
        public decimal? TRUNK_BODY_FAT_PERCENT { get; set; }
        public decimal? TRUNK_FAT_MASS { get; set; }
        public decimal? TRUNK_FAT_FREE_MASS { get; set; }
        public decimal? TRUNK_PREDICTED_MUSCLE_MASS { get; set; }


        public void Configure(EntityTypeBuilder<TANITA> builder)
        {
            // ID_TANITA is an identity column starting at 1, so inserts leave it unset and read it
            // back after saving.
            builder.Property(t => t.ID_TANITA).UseIdentityColumn(1, 1);
        }
    }//TANITA

}
