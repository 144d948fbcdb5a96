/*
 * Entity linking IF_KEZELO to IF_EGYSEG with IKIR_ and EESZT_ text columns, under a separate
 * decimal identity key ID_EGYSKEZEL. Configure only sets that identity.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EGYSKEZEL : IEntityTypeConfiguration<EGYSKEZEL>
    {
        /// <summary>
        /// Column order places IF_KEZELO and IF_EGYSEG first but does not make them a key. The key
        /// is ID_EGYSKEZEL, so the model allows the same pair in several rows.
        /// </summary>
        [Column(Order = 0)]
        public decimal IF_KEZELO { get; set; }
        [Column(Order = 1)]
        public decimal IF_EGYSEG { get; set; }
        public string? IKIR_TOL { get; set; }
        public string? IKIR_IG { get; set; }
        public string? IKIR_SZEREPKOR { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }
        /// <summary>
        /// The EESZT_ columns are independent nullable strings, one per setting. Adding one needs
        /// both a new property and a matching database column, since EF reads every mapped
        /// property.
        /// </summary>
        public string? EESZT_SZERVEZET { get; set; }
        public string? EESZT_TOROL { get; set; }
        public string? EESZT_FELHASZNALO { get; set; }
        public string? EESZT_GYOGYSZ { get; set; }
        public string? EESZT_PSZICHOLOGUS { get; set; }
        public string? EESZT_TECHNIKAI { get; set; }
        public string? EESZT_EUASSZ { get; set; }
        public string? EESZT_ALAPSZEREPKOR { get; set; }
        public string? EESZT_ORVOS { get; set; }
        public string? EESZT_GYOGYSZASSZ { get; set; }
        public string? EESZT_KAT_ROGZITO { get; set; }
        public string? EESZT_PRO_ROGZITO { get; set; }
        public string? EESZT_EPUEROFG { get; set; }
        public string? EESZT_EHR_ROGZITO { get; set; }
        public string? EESZT_SZRREGBEK { get; set; }
        public string? EESZT_IAMINTJOG { get; set; }

        [Key]
        public decimal ID_EGYSKEZEL { get; set; }

        public void Configure(EntityTypeBuilder<EGYSKEZEL> builder)
        {
            builder.Property(t => t.ID_EGYSKEZEL).UseIdentityColumn(1, 1);
        }
    }
}
