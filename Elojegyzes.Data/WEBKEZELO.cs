/*
 * Entity for WEBKEZELO rows: a decimal key filled by a SQL Server identity, string account and
 * contact columns, and optional date and decimal columns. Configure only sets up the identity on
 * ID_WEBKEZELO.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class WEBKEZELO : IEntityTypeConfiguration<WEBKEZELO>
    {
        [Key]
        public decimal ID_WEBKEZELO { get; set; }
        public string FELHASZNALO { get; set; }
        public string JELSZO { get; set; }
        public string PECSETSZAM { get; set; }
        public string NEV { get; set; }
        public string IRSZ { get; set; }
        public string VAROS { get; set; }
        public string CIM { get; set; }
        public string TEL { get; set; }
        public string FAX { get; set; }
        public string EMAIL { get; set; }
        public string ARCHIV { get; set; }
        /// <summary>
        /// Nullable, so a row may carry no JELSZO_LEJARAT at all, and any code that compares it
        /// with a date must handle null.
        /// </summary>
        public Nullable<DateTime> JELSZO_LEJARAT { get; set; }
        public string PRAXIS { get; set; }
        public string LASER { get; set; }
        /// <summary>
        /// FI_HAZIORV and FI_KEZELO are nullable decimals, and no navigation or foreign key is
        /// declared for them here.
        /// </summary>
        public Nullable<decimal> FI_HAZIORV { get; set; }
        public string USERTYPE { get; set; }
        public Nullable<decimal> FI_KEZELO { get; set; }
        public string SEC_PASSWORD { get; set; }
        public void Configure(EntityTypeBuilder<WEBKEZELO> builder)
        {
            builder.Property(t => t.ID_WEBKEZELO).UseIdentityColumn(1, 1);
        }
    }
}
