/*
 * Maps one document row that has a decimal identity key, two required decimal references, and many
 * nullable text and date columns. Configure makes the key database-generated. No relationships are
 * declared, so EF stores the references as plain values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EDOC: IEntityTypeConfiguration<EESZT_EDOC>
    {
        [Key]
        public decimal ID_EESZT_EDOC { get; set; }
        /// <summary>
        /// FI_KEZELO and FI_BETEG are non-nullable decimals, so they map to required columns, and
        /// an unset value is stored as 0.
        /// </summary>
        public decimal FI_KEZELO { get; set; }
        public decimal FI_BETEG { get; set; }
        /// <summary>
        /// ID is a nullable text column distinct from the key ID_EESZT_EDOC; EF treats only the
        /// [Key] property as the entity key.
        /// </summary>
        public string? ID { get; set; }
        public string? DOCTYPE { get; set; }
        public string? DOCTYPENAME { get; set; }
        public string? DOCSTATUS { get; set; }
        public string? DOCSTATUSNAME { get; set; }
        public string? DOCFELTOLTOINTEZMENY { get; set; }
        public string? DOCFELTOLTOSZERVEZETIEGYSEG { get; set; }
        public string? DOCFELTOLTOUSER { get; set; }
        public string? DOCFELELOSUSER { get; set; }
        public string? AZTIPUS { get; set; }
        public string? AZONOSITO { get; set; }
        public DateTime? FELTOLTESIDEJE { get; set; }
        public DateTime? TAROLASIDO { get; set; }
        public string? ATTACHMENT { get; set; }
        public string? LINKEDDOCUMENT { get; set; }
        public string? FORRASDOCID { get; set; }
        public string? PARENTDOCID { get; set; }
        public string? PDF { get; set; }
        public string? STATUSZ { get; set; }
        public string? STATUSZNEV { get; set; }


        /// <summary>
        /// After an insert, EF reads the generated value back into ID_EESZT_EDOC.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_EDOC> builder)
        {
           builder.Property(t => t.ID_EESZT_EDOC).UseIdentityColumn();
        }
    }


}
