/*
 * Maps a VIZSKER row keyed by the IDENTITY(1,1) column ID_VIZSKER and wires its only configured
 * relationships: a required link to EGYSEG through ID_EGYSEG, and three one-to-many collections
 * whose dependent rows point back at ID_VIZSKER. All other members are plain columns, and their
 * ID_ and FI_ names set up no relationship. The navigation properties stay unfilled unless a query
 * loads them, for example with Include.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System; // for DateTime
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class VIZSKER : IEntityTypeConfiguration<VIZSKER>
    {
        /// <summary>
        /// ID_PAPIR sits before the key and shares the ID_ prefix, but it is an ordinary nullable
        /// column; only ID_VIZSKER carries [Key].
        /// </summary>
        public decimal? ID_PAPIR { get; set; }
        [Key]
        public decimal ID_VIZSKER { get; set; }
        /// <summary>
        /// ID_EGYSEG is a non-nullable decimal, so the EGYSEG relationship configured below is
        /// required, and every row must hold an existing EGYSEG key.
        /// </summary>
        public decimal ID_EGYSEG { get; set; }
        public decimal? EGY_ID_EGYSEG { get; set; }
        public decimal? ID_HISTORY { get; set; }
        public string ID_JARTERKAT { get; set; }
        public string ID_ELATTIP { get; set; }
        public decimal? ID_BEKULDO { get; set; }
        public decimal? ID_BETEG { get; set; }
        public decimal? ID_KEZELO { get; set; }
        public decimal? KEZ_ID_KEZELO { get; set; }
        public decimal? FI_LEZARO { get; set; }
        public string ID_JARTOVSORS { get; set; }
        public string __NE_TOROLD_LE { get; set; }
        public DateTime KERES_DATUM { get; set; }             // not null
        /// <summary>
        /// MINTA_DATUM and K_SORSZ are non-nullable as well, so unset values reach the database as
        /// DateTime.MinValue and 0 rather than as null.
        /// </summary>
        public DateTime MINTA_DATUM { get; set; }
        public decimal K_SORSZ { get; set; }
        public string M_JELZES { get; set; }
        public string SURGOS { get; set; }
        public string MLISTA { get; set; }
        public string FEKV_JARO { get; set; }
        public string MINTA_OK { get; set; }
        public string NAPLO { get; set; }
        public DateTime? ELVEGZ_DATUM { get; set; }
        public string KER_SZOV { get; set; }
        public string MINTA_STATUS { get; set; }
        public decimal? ID_LELETSZOV { get; set; }
        public decimal? expo { get; set; }
        public string SZTORNO { get; set; }
        public string MENNYISEG { get; set; }
        public DateTime? VET_DATUM { get; set; }
        public DateTime? ERK_DATUM { get; set; }
        public DateTime? KEZD_DATUM { get; set; }
        public string ELTETT { get; set; }
        public string EAN { get; set; }
        public string FI_ESEM_STATUS { get; set; }
        public decimal? FI_VERTVEVO { get; set; }
        public decimal? FI_MINTATIP { get; set; }
        public decimal? FI_HUTO { get; set; }
        public decimal? FI_TEMASZAM { get; set; }
        public string K_MOD { get; set; }
        public DateTime? KULDVE { get; set; }
        public decimal? FI_CSOTIPUS { get; set; }
        public decimal? FI_GYUJTES { get; set; }
        public string TESTSULY { get; set; }
        public string KULDO_NAPLO { get; set; }
        public string FI_VIZIT_JOGCIM { get; set; }
        public string FI_VIZIT_FIZMOD { get; set; }
        public string FI_KOD { get; set; }
        public decimal? FI_OJOTE { get; set; }
        public DateTime? BEUT_KELTE { get; set; }
        public string AGFA_LISTA { get; set; }
        public string SPECI { get; set; }
        public string AUT_SORSZ { get; set; }
        public string NYOMTATVA { get; set; }
        public decimal? IDEGEN_ID { get; set; }
        public string VISSZA_KULDVE { get; set; }
        public string ELKULDOTT { get; set; }
        public DateTime? VISSZAKULDOTT_DATUM { get; set; }
        public DateTime? ELKULDOTT_DATUM { get; set; }
        public decimal? FI_VEGLEGESITO { get; set; }
        public decimal? CSOMAG { get; set; }
        public decimal? ID_HISTORY_KERT { get; set; }
        public decimal? FI_RTG_GEP { get; set; }
        public string FI_UTIKOLSTEG { get; set; }
        public string VONALKOD { get; set; }
        public string KOMM_FINAL { get; set; }
        public string MINTA_VONALKOD { get; set; }
        public string BEUTALO_ID { get; set; }
        public string ERAD_KESZ { get; set; }
        public string STATUS { get; set; }
        public DateTime? ERAD_CREADATUM { get; set; }
        public DateTime? ERAD_MODDATUM { get; set; }
        public DateTime? GEPKEZD { get; set; }
        public DateTime? GEPVEGE { get; set; }
        public string ELUKER_KERVE { get; set; }
        public string EREKVSZAM { get; set; }
        public decimal? FI_KESZULEK { get; set; }
        public DateTime? KIADAS_DATUM { get; set; }
        // Navigations DiagnosticService reads, from the keys the code joins on: the unit (ID_EGYSEG),
        // the requested examinations (KER_IDO.FI_VIZSKER; KER_IDOPONT_1 the same rows, see KER_IDO_1)
        // and the laboratory tests (VIZSKER_REQUEST).
        public EGYSEG EGYSEG { get; set; }
        /// <summary>
        /// The lists have no initializer, so they are null, not empty, on a new object and after
        /// any query that does not load them; check for null before iterating.
        /// </summary>
        public List<KER_IDO> KER_IDOPONT { get; set; }
        public List<KER_IDO_1> KER_IDOPONT_1 { get; set; }
        public List<VIZSKER_REQUEST> REQUESTS { get; set; }

        public void Configure(EntityTypeBuilder<VIZSKER> builder)
        {
            // WithMany() without an argument means EGYSEG has no collection back to VIZSKER.
            // NoAction means the database refuses to delete an EGYSEG that still has VIZSKER rows,
            // instead of cascading the delete.
            builder.HasOne(t => t.EGYSEG).WithMany().HasForeignKey(t => t.ID_EGYSEG).OnDelete(DeleteBehavior.NoAction);
            // KER_IDOPONT and KER_IDOPONT_1 each join on a FI_VIZSKER column of their own entity
            // type, so the same ID_VIZSKER value serves as the foreign key in both.
            builder.HasMany(t => t.KER_IDOPONT).WithOne().HasForeignKey(k => k.FI_VIZSKER);
            builder.HasMany(t => t.KER_IDOPONT_1).WithOne().HasForeignKey(k => k.FI_VIZSKER);
            // REQUESTS joins on HREQUID rather than on a FI_VIZSKER column. These three collection
            // relationships keep EF Core's default delete behaviour, unlike the NoAction set for
            // EGYSEG.
            builder.HasMany(t => t.REQUESTS).WithOne().HasForeignKey(r => r.HREQUID);
            // The identity is declared after the relationships; fluent configuration calls do not
            // depend on order, so moving this line changes nothing.
            builder.Property(t => t.ID_VIZSKER).UseIdentityColumn(1, 1);
        }
    }
}
