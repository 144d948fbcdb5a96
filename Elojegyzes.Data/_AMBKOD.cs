/*
 * Maps a row keyed by ID_AMBKOD, made a SQL Server IDENTITY(1,1) column in Configure. Its FI_
 * members are string codes rather than numeric foreign keys and are not tied to any related
 * entity. EGYSEG here is a plain decimal column, not the EGYSEG navigation that VIZSKER uses.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class _AMBKOD : IEntityTypeConfiguration<_AMBKOD>
    {
        [Key]
        public decimal ID_AMBKOD { get; set; }
        public string FI_BALESETJELZ { get; set; }
        public string FI_FIZIOKERES { get; set; }
        public string FI_CTKERES { get; set; }
        public string FI_KERESOKEP { get; set; }
        public string FI_UTIKOLTSEG { get; set; }
        public string FI_RONTGKERES { get; set; }
        public string FI_LABKERES { get; set; }
        public string FI_JARTOVSORS { get; set; }
        public string FI_JARTERKAT { get; set; }
        public string FI_ELATTIP { get; set; }
        public string FI_ELLJELLEG { get; set; }
        /// <summary>
        /// EGYSEG, RECEPTSZAM, SESZKSZAM and FURDOSZAM are non-nullable decimals, so each column is
        /// required and a value left unset is saved as 0.
        /// </summary>
        public decimal EGYSEG { get; set; }
        public decimal RECEPTSZAM { get; set; }
        public decimal SESZKSZAM { get; set; }
        public decimal FURDOSZAM { get; set; }
        public string BIZALMAS { get; set; }
        public string FI_KOD { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_AMBKOD> builder)
        {
            builder.Property(t => t.ID_AMBKOD).UseIdentityColumn(1, 1);
        }
    }
}
