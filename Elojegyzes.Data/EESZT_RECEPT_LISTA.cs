/*
 * Maps a wide row to an EF Core entity keyed by a database-generated decimal: three required
 * decimal references, then many string, nullable decimal and nullable date columns mapped by
 * convention. It configures its own key through IEntityTypeConfiguration, so the setting takes
 * effect only when the model builder applies this class.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_RECEPT_LISTA : IEntityTypeConfiguration<EESZT_RECEPT_LISTA>
    {
        /// <summary>
        /// Explicit key attribute; the name does not fit EF Core's Id or &lt;type&gt;Id convention.
        /// </summary>
        [Key]
        public decimal ID_EESZT_RECEPT_LISTA { get; set; }
        /// <summary>
        /// These three decimals are non-nullable, so each row needs a value, and an unset one is
        /// saved as 0. No navigation property is declared for them here.
        /// </summary>
        public decimal FI_HISTORY { get; set; }
        public decimal FI_BETEG { get; set; }
        public decimal FI_KEZELO { get; set; }
        public string FELIRASJOGCIME { get; set; }
        public string EGYENERTEKUSEGICSPORTID { get; set; }
        public string HATOANYAGINNKOD { get; set; }
        public string HATOANYAGNEV { get; set; }
        public string ATCKOD { get; set; }
        public string KISZERELES { get; set; }
        /// <summary>
        /// Nullable decimals in this class can be stored as null, unlike the three references
        /// above.
        /// </summary>
        public decimal? FELIRTMENNYISEG { get; set; }
        public string MENNYISEGIEGYSEG { get; set; }
        public decimal? ELLATVA { get; set; }
        public string FOGLALOGYOGYSZERESZID { get; set; }
        public string FOGLALOGYOGYSZERTARID { get; set; }
        /// <summary>
        /// Nullable date pair; either end may be empty on its own, as nothing here ties the two
        /// together.
        /// </summary>
        public DateTime? FOGLALASKEZDETE { get; set; }
        public DateTime? FOGLALASVEGE { get; set; }
        public DateTime? KIADASDATUMA { get; set; }
        /// <summary>
        /// A plain nullable decimal column; no timing behaviour is attached to it in this class.
        /// </summary>
        public decimal? TIMEOUT { get; set; }
        public string TORLESINDOKLAS { get; set; }
        public string SOROZATID { get; set; }
        public decimal? SOROZATIDX { get; set; }
        public string CSOPORTID { get; set; }
        public string RECEPTID { get; set; }
        public string TERMEKID { get; set; }
        public string TERMEKNEV { get; set; }
        public string TERMEKTIPUS { get; set; }
        public string ISMETLODOVENY { get; set; }
        public DateTime? KIALLITAS_DATUMA { get; set; }
        public DateTime? ERVENYESSEGKEZDETE { get; set; }
        public DateTime? ERVENYESSEGVEGE { get; set; }
        public string RECEPTSTATUS { get; set; }
        public string PATIKAIROGZITES { get; set; }
        public string ROGZITOGYOGYSZERTARID { get; set; }
        public string ESEMENYKATALOGUSID { get; set; }
        public string VENYIRASIKATEGORIA { get; set; }
        public string FELIROORVOSFIRST { get; set; }
        public string FELIROORVOSLAST { get; set; }
        public string FELIROORVOSSTAMPNO { get; set; }
        public string SZOLGALTATOID { get; set; }
        public decimal? KIADOTTMENNYISEG { get; set; }
        public string KIADASID { get; set; }
        public string KIADASRECEPTID { get; set; }
        public string KIADOGYOGYSZERTARID { get; set; }
        public string KIADOGYOGYSZERESZID { get; set; }
        public string KIADASJOGCIME { get; set; }
        public string KIADOTTTERMEKID { get; set; }
        public string KIADOTTTERMEKNEV { get; set; }
        public string KIADOTTTERMEKTIPUS { get; set; }
        public string KIADOTTKISZERELES { get; set; }
        public string KIADOTTME { get; set; }
        public string KIADASIVERZIO { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        /// <summary>
        /// Only sets identity generation for the key; every other column keeps EF Core's defaults
        /// for its type.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_RECEPT_LISTA> builder)
        {
            builder.Property(t => t.ID_EESZT_RECEPT_LISTA).UseIdentityColumn();
        }
    }
}
