/*
 * Maps a row that can carry content as raw bytes (NYT_, NYT, PDF), as text (HTML, LEIRAS_TEXT) and
 * as a file reference (ID_FILE, FILENEV, file_tipus). Configure only makes the ID key a
 * database-generated IDENTITY(1,1) column, so every other column follows its property type and EF
 * Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System; // for DateTime
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class TAROLT_NYOMT : IEntityTypeConfiguration<TAROLT_NYOMT>
    {

        [Key]
        public decimal ID { get; set; }
        public string NYTNEV { get; set; }
        /// <summary>
        /// NYT_ and NYT are two separate byte-array columns that differ only by the trailing
        /// underscore, so make sure you read or write the one you mean.
        /// </summary>
        public byte[] NYT_ { get; set; }
        public Decimal? FI_HISTORY { get; set; }
        public Decimal? FI_VIZSKER { get; set; }
        public string TOROLT { get; set; }
        public string NEMLATHATO { get; set; }
        public string KONVERT { get; set; }
        public string speci { get; set; }
        public string tomoritve { get; set; }
        public string file_tipus { get; set; }
        public string FILENEV { get; set; }
        public string jel { get; set; }
        public string LEIRAS_TEXT { get; set; }
        public Guid? ID_FILE { get; set; }
        public byte[] NYT { get; set; }
        public int? FI_WORKFLOW { get; set; }
        public string ALAIRAS { get; set; }
        public byte[] PDF { get; set; }
        public Decimal? FI_BETEG { get; set; }
        public DateTime? CREADATUM { get; set; }
        public string HTML { get; set; }

        public void Configure(EntityTypeBuilder<TAROLT_NYOMT> builder)
        {
            builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
      
    }
}
