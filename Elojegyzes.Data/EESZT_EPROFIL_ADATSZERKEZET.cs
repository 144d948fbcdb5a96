/*
 * Maps one data-structure row with a decimal identity key, a required numeric VERSION, and
 * nullable audit dates, text identifiers and data-type columns. Configure only makes the key
 * database-generated.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EPROFIL_ADATSZERKEZET : IEntityTypeConfiguration<EESZT_EPROFIL_ADATSZERKEZET>
    {
        [Key]
        public decimal ID_EESZT_EPROFIL_ADATSZERKEZET { get; set; }
        public string? EESZT_ID { get; set; }
        /// <summary>
        /// VERSION is a non-nullable decimal, so it is a required column and defaults to 0 when not
        /// set.
        /// </summary>
        public decimal VERSION { get; set; }
        /// <summary>
        /// The INSERT, MODIFY and DELETE date and by columns are plain nullable columns that
        /// nothing in this class fills in.
        /// </summary>
        public DateTime? INSERTDATUM { get; set; }
        public string? INSERTBY { get; set; }
        public DateTime? MODIFYDATUM { get; set; }
        public string? MODIFYBY { get; set; }
        public DateTime? DELETEDATUM { get; set; }
        public string? DELETEBY { get; set; }
        public decimal? ADATSZERKEZETVERZIO { get; set; }
        public string? CSOPORTID { get; set; }
        public string? TIPUSID { get; set; }
        public string? KULCS { get; set; }
        public string? ADATTIPUS { get; set; }
        public string? ADATALTIPUS { get; set; }
        public DateTime? LETOLTVE { get; set; }
        public string? MOD_SOR { get; set; }
        public string? TOLT_SOR { get; set; }
        public string? TOLT_SZOV { get; set; }


        /// <summary>
        /// EF reads the generated key back into ID_EESZT_EPROFIL_ADATSZERKEZET after an insert.
        /// </summary>
        public void Configure(EntityTypeBuilder<EESZT_EPROFIL_ADATSZERKEZET> builder)
        {
           builder.Property(t => t.ID_EESZT_EPROFIL_ADATSZERKEZET).UseIdentityColumn();
        }
    }


}
