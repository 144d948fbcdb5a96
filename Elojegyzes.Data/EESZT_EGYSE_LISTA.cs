/*
 * Maps one list row with a decimal identity key, nullable decimal references, validity and
 * timestamp dates, and two parallel groups of text columns. Every column except the key is
 * nullable. Item rows in EESZT_EGYSE_LISTA_TETEL carry this key's value in FI_EESZT_EGYSE_LISTA.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EGYSE_LISTA: IEntityTypeConfiguration<EESZT_EGYSE_LISTA>
    {
        [Key]
        public decimal ID_EESZT_EGYSE_LISTA { get; set; }
        /// <summary>
        /// FI_BETEG and FI_KEZELO are nullable, and with no relationship configured EF does not
        /// check them against other tables.
        /// </summary>
        public decimal? FI_BETEG { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public string? STATUS { get; set; }
        /// <summary>
        /// Nothing here requires VALIDFROM to come before VALIDTO, and each of them may be null on
        /// its own.
        /// </summary>
        public DateTime? VALIDFROM { get; set; }
        public DateTime? VALIDTO { get; set; }
        public DateTime? KIALLITVA { get; set; }
        public string? PRESCRIPTIONID { get; set; }
        public string? NEAKID { get; set; }
        public string? PECSET { get; set; }
        public string? NEV { get; set; }
        public string? ORGANIZATIONID { get; set; }
        public string? ORGANIZATIONNAME { get; set; }
        public string? ORGANIZATIONUNITID { get; set; }
        public string? ORGANIZATIONUNITNAME { get; set; }
        /// <summary>
        /// The BOOK-prefixed columns mirror PECSET, NEV and the ORGANIZATION columns as a second
        /// set that can be null independently.
        /// </summary>
        public string? BOOKPECSET { get; set; }
        public string? BOOKNEV { get; set; }
        public string? BOOKORGANIZATIONID { get; set; }
        public string? BOOKORGANIZATIONNAME { get; set; }
        public string? BOOKORGANIZATIONUNITID { get; set; }
        public string? BOOKORGANIZATIONUNITNAME { get; set; }
        public DateTime? FOGLALVA { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_EGYSE_LISTA> builder)
        {
           builder.Property(t => t.ID_EESZT_EGYSE_LISTA).UseIdentityColumn();
        }
    }


}
