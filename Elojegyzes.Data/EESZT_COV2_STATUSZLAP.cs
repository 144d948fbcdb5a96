/*
 * Maps one record row holding numeric measurements, decimal references to the lookup entities, and
 * text and date columns. The class configures itself: Configure marks the decimal key as
 * database-generated. No navigations or foreign keys are declared, so every FI_ column is stored
 * as a plain value.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_COV2_STATUSZLAP: IEntityTypeConfiguration<EESZT_COV2_STATUSZLAP>
    {
        /// <summary>
        /// [Key] is required because ID_EESZT_COV2_STATUSZLAP matches neither the Id nor the
        /// type-name-plus-Id convention, so EF would find no key without it.
        /// </summary>
        [Key]
        public decimal ID_EESZT_COV2_STATUSZLAP { get; set; }
        /// <summary>
        /// FI_HISTORY, FI_KEZELO_DOKBEKULDO and DOKDATUM are non-nullable value types, so they map
        /// to required columns, and an unset value is saved as 0 or DateTime.MinValue instead of
        /// null.
        /// </summary>
        public decimal FI_HISTORY { get; set; }
        public decimal FI_KEZELO_DOKBEKULDO { get; set; }
        public DateTime DOKDATUM { get; set; }
        public decimal? DOKVERZIO { get; set; }
        public string? DOKCIM { get; set; }
        public string? DOKTIPUS { get; set; }
        public decimal? FI_BNO_IRANYDIAGNOZIS { get; set; }
        public decimal? FI_BNO_DIAGNOZIS { get; set; }
        public decimal? TESTHOMERSEKLET { get; set; }
        public decimal? PULZUS { get; set; }
        public decimal? VERNYOMAS_SZI { get; set; }
        public decimal? VERNYOMAS_DIA { get; set; }
        public decimal? LEGZESSZAM { get; set; }
        public decimal? VERCUKOR { get; set; }
        /// <summary>
        /// Each FI_EESZT_COV2_ field has the same decimal type as the matching lookup key, for
        /// example ID_EESZT_COV2_LEGZESMEGITELES. Because no relationship is configured here, EF
        /// does not check that the stored value exists in the lookup table.
        /// </summary>
        public decimal? FI_EESZT_COV2_HIDEGRAZAS { get; set; }
        public decimal? FI_EESZT_COV2_ALTALANOSGYENGESEG { get; set; }
        public decimal? FI_EESZT_COV2_KOPETURITES { get; set; }
        public decimal? FI_EESZT_COV2_KOHOGES { get; set; }
        public decimal? FI_EESZT_COV2_LEGZESMEGITELES { get; set; }
        public decimal? FI_EESZT_COV2_FEJFAJAS { get; set; }
        public decimal? FI_EESZT_COV2_IZULETIFAJDALOM { get; set; }
        public decimal? FI_EESZT_COV2_HANYAS { get; set; }
        public decimal? FI_EESZT_COV2_HASMENES { get; set; }
        public decimal? FI_EESZT_COV2_TOROKFAJAS { get; set; }
        public decimal? TUDOGYULLADASKLINIKAI { get; set; }
        public decimal? TUDOGYULLADASRADIOLOGIAI { get; set; }
        public decimal? FI_EESZT_COV2_SULYOSSAG { get; set; }
        public decimal? FI_EESZT_COV2_LELEGEZTETES { get; set; }
        public decimal? FI_EESZT_COV2_VIZELETMENNYISEGE { get; set; }
        public string? EGYEBTUNET { get; set; }
        public string? MEGJEGYZES { get; set; }
        public string? KULDENDO { get; set; }
        public string? XML_KERES { get; set; }
        public DateTime? VALASZ_DATUM { get; set; }
        public string? VALASZ { get; set; }
        public string? SIKER { get; set; }
        public string? AKTIV { get; set; }
        public string? EESZT_DOCID { get; set; }
        public decimal? EESZT_VERSION { get; set; }
        public string? EESZT_DELETED { get; set; }


        /// <summary>
        /// Leave the key at 0 when adding a row; the database assigns it, and EF reads it back
        /// after SaveChanges.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_COV2_STATUSZLAP> builder)
        {
           builder.Property(t => t.ID_EESZT_COV2_STATUSZLAP).UseIdentityColumn();
        }
    }


}
