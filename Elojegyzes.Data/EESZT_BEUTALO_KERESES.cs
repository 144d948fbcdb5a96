/*
 * Maps a wide EF Core entity in which every decimal and date besides the key is a nullable type
 * and the remaining columns are strings. Its own Configure makes the decimal key an identity
 * column. Nothing here renames columns or defines relationships, so the property names are the
 * column names and the decimal columns are plain scalars to EF Core.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_BEUTALO_KERESES : IEntityTypeConfiguration<EESZT_BEUTALO_KERESES>
    { 
        /// <summary>
        /// The attribute is required because the name does not fit EF Core's key naming convention
        /// of Id or the type name plus Id.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_BEUTALO_KERESES { get; set; }

        /// <summary>
        /// Nullable, so a row missing any of these values reads as null instead of failing.
        /// </summary>
        public Decimal? FI_HISTORY { get; set; }

        public Decimal? FI_BETEG { get; set; }

        public Decimal? FI_KEZELO { get; set; }

        public String BEUTALOAZONOSITO { get; set; }

        public String BETEGERTESITES { get; set; }

        public String ORVOSERTESITES { get; set; }

        public String BEUTALOOKA { get; set; }

        public String BEUTALOTIPUS { get; set; }

        public String BEUTALOINTTIPUS { get; set; }

        public String UTAZASIKTG { get; set; }

        public String UTAZASIUTALVANYSZAM { get; set; }

        public String SZOLGALTATASTIPUS { get; set; }

        public String KORELOZMENY { get; set; }

        public String BEUTALOSZOVEG { get; set; }

        public String KONZILIUM { get; set; }

        public String BNO { get; set; }

        public String TEK { get; set; }

        public String PAPIRALAPU { get; set; }

        public String TPSORONKIVUL { get; set; }

        public String TPNAPLOSZAM { get; set; }

        public String SURGOSSEGI { get; set; }

        /// <summary>
        /// Nullable decimal, so an empty column loads as null, not 0.
        /// </summary>
        public Decimal? BETEGSEGIDO { get; set; }

        public String ELLINTKOD { get; set; }

        public String ELLINTNEV { get; set; }

        public String ELLEGYSKOD { get; set; }

        public String ELLEGYSNEV { get; set; }

        public String UTOLAGOSINTVALASZTAS { get; set; }

        public String TORLESOKA { get; set; }

        public String ALLAPOT { get; set; }

        public String FOGLALASID { get; set; }

        /// <summary>
        /// All three dates in this class, including SZULDAT, are nullable and load as null when
        /// empty.
        /// </summary>
        public DateTime? KIALLITAS { get; set; }

        public DateTime? ERVENYESSEG { get; set; }

        public String PECSETSZAM { get; set; }

        public String ORVOSNEV { get; set; }

        public String BNONEV { get; set; }

        public String BEUINTKOD { get; set; }

        public String BEUINTNEV { get; set; }

        public String BEUEGYSKOD { get; set; }

        public String BEUEGYSNEV { get; set; }

        public String NAPLOSZAM { get; set; }

        public String EESZT_ID { get; set; }

        public String EESZT_VERSION { get; set; }

        public String EESZT_INTEGRATIONID { get; set; }

        public String AKTIV { get; set; }

        public String MOD_SOR { get; set; }

        public String TOLT_SOR { get; set; }

        public String TOLT_SZOV { get; set; }

        public String KERESES_TIPUS { get; set; }

        public String AZ_KOD { get; set; }

        public String BETEGAZON { get; set; }

        public String TAJ { get; set; }

        public String BETEGNEV { get; set; }

        public DateTime? SZULDAT { get; set; }

        public String DOKUMENTUM { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_BEUTALO_KERESES> builder)
        {
            // Identity: leave the key at 0 when adding, and EF Core fills it from the database
            // after SaveChanges. A non-zero value is sent as an explicit key.
            builder.Property(t => t.ID_EESZT_BEUTALO_KERESES).UseIdentityColumn();
        }
    }
}
