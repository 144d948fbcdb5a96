/*
 * Maps a wide EF Core entity: three non-nullable decimals, several nullable decimals and dates,
 * and many text columns. The class's own Configure makes the decimal key an identity column.
 * Columns take the property names because nothing here renames them, and no relationships are
 * configured, so EF Core treats every decimal column as a plain scalar.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_BEUTALO : IEntityTypeConfiguration<EESZT_BEUTALO>
    { 
        /// <summary>
        /// The attribute is required because the name does not follow EF Core's Id or
        /// type-name-plus-Id key convention.
        /// </summary>
        [Key]
        public Decimal ID_EESZT_BEUTALO { get; set; }

        /// <summary>
        /// Non-nullable, so an entity created without setting it stores 0, and a NULL in the column
        /// makes reading fail.
        /// </summary>
        public Decimal FI_HISTORY { get; set; }

        public Decimal FI_BETEG { get; set; }

        /// <summary>
        /// Nullable, so a row without a value loads as null instead of 0.
        /// </summary>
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
        /// Both dates are nullable and load as null when the column is empty, rather than as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime? KIALLITAS { get; set; }

        public DateTime? ERVENYESSEG { get; set; }

        public String EESZT_ID { get; set; }

        public String EESZT_VERSION { get; set; }

        public String EESZT_INTEGRATIONID { get; set; }

        public String AKTIV { get; set; }

        public String MOD_SOR { get; set; }

        public String TOLT_SOR { get; set; }

        public String TOLT_SZOV { get; set; }

        public String DOKUMENTUM { get; set; }

        public Decimal? FI_NNK_COVID_VIZSGALATKERO { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_BEUTALO> builder)
        {
            // A new row keeps ID_EESZT_BEUTALO at 0, so EF Core leaves it out of the INSERT and
            // writes the generated number back after SaveChanges. A non-zero value would be sent
            // as an explicit key.
            builder.Property(t => t.ID_EESZT_BEUTALO).UseIdentityColumn();
        }
    }
}
