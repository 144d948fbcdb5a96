/*
 * Maps one document version row with a decimal identity key, a required FI_HISTORY reference, a
 * required numeric VERSION, and nullable text and date columns. Configure only sets key
 * generation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EHR_DOC_VERSION: IEntityTypeConfiguration<EESZT_EHR_DOC_VERSION>
    {
        [Key]
        public decimal ID_EESZT_EHR_DOC_VERSION { get; set; }
        /// <summary>
        /// FI_HISTORY and VERSION are non-nullable decimals, so both are required columns and an
        /// unset value is stored as 0.
        /// </summary>
        public decimal FI_HISTORY { get; set; }
        public string? SZOVEG { get; set; }
        public decimal VERSION { get; set; }
        public string? EESZT_DOCID { get; set; }
        public string? EESZT_EKATID { get; set; }
        public DateTime? DATUM { get; set; }
        public decimal? FI_VIZSKER { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }
        public string? DOKUMENTTYPE { get; set; }
        /// <summary>
        /// TOROLVE is a plain nullable date; nothing here filters out rows where it is set.
        /// </summary>
        public DateTime? TOROLVE { get; set; }
        public decimal? FI_FEKVMUT { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_EHR_DOC_VERSION> builder)
        {
           builder.Property(t => t.ID_EESZT_EHR_DOC_VERSION).UseIdentityColumn();
        }
    }


}
