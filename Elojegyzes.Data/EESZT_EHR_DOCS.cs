/*
 * Maps one stored document row with a decimal identity key, a required decimal reference FI_BETEG,
 * an optional FI_KEZELO, and many nullable text columns. Configure only makes the key
 * database-generated, and no relationships are declared.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EHR_DOCS: IEntityTypeConfiguration<EESZT_EHR_DOCS>
    {
        /// <summary>
        /// [Key] is needed because ID_EESZT_EHR_DOCS matches no EF key-naming convention; without
        /// it, model building finds no key.
        /// </summary>
        [Key]
        public decimal ID_EESZT_EHR_DOCS { get; set; }
        /// <summary>
        /// FI_BETEG is a non-nullable decimal, so it is required and defaults to 0, while FI_KEZELO
        /// further down is nullable and may be left empty.
        /// </summary>
        public decimal FI_BETEG { get; set; }
        public string? EESZT_ID { get; set; }
        /// <summary>
        /// EESZT_VERSION, VERSION, TIME_STAMP, ADMTS and DISCHTS are strings. EF applies no number
        /// or date conversion to them, and sorting on them compares text, so "10" sorts before "9".
        /// </summary>
        public string? EESZT_VERSION { get; set; }
        public string? DOCUMENTID { get; set; }
        public string? DOCUMENTTYPE { get; set; }
        public string? LOCATIONCODE { get; set; }
        public string? DOCTOR_FIRSTNAME { get; set; }
        public string? DOCTOR_LASTNAME { get; set; }
        public string? DOCTOR_STAMPNO { get; set; }
        public string? TIME_STAMP { get; set; }
        public string? EKATID { get; set; }
        public string? MIMETYPE { get; set; }
        public string? VERSION { get; set; }
        public string? CASETYPE { get; set; }
        public string? HOSPITALCODE { get; set; }
        public string? HOSPITALDESCR { get; set; }
        public string? CASEID { get; set; }
        public string? ADMTS { get; set; }
        public string? DISCHTS { get; set; }
        public string? DEPTCODE { get; set; }
        public string? DEPTDESCR { get; set; }
        public string? DIAGNOSE { get; set; }
        public string? WHO { get; set; }
        public string? DOCUMENT_ERKEZETT { get; set; }
        public string? DOCUMENT { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public string? DOCUMENT_PATH { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }
        public string? STRUCTURED_DOC { get; set; }
        public string? STRUCTURED_MIME { get; set; }
        public string? STRUCTURED_SPECID { get; set; }
        public string? STRUCTURED_SPECVERSION { get; set; }


        /// <summary>
        /// EF writes the generated key back into ID_EESZT_EHR_DOCS after SaveChanges.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_EHR_DOCS> builder)
        {
           builder.Property(t => t.ID_EESZT_EHR_DOCS).UseIdentityColumn();
        }
    }


}
