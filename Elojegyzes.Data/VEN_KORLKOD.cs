/*
 * Maps a row keyed by ID_VEN_KORLKOD, made a SQL Server IDENTITY(1,1) column in Configure, whose
 * six other members are all strings. AKTIV and BETUJEL_ADHATO are therefore text rather than bool,
 * so any test on them compares stored text. An insert leaves the key at 0 for the database to
 * assign.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class VEN_KORLKOD : IEntityTypeConfiguration<VEN_KORLKOD>
    {

        [Key]
        public decimal ID_VEN_KORLKOD { get; set; }
   
        public string KOD { get; set; }

        public string MEGNEVEZES { get; set; }
   
        public string AKTIV { get; set; }
   
        public string BETUJEL_ADHATO { get; set; }
   
        public string KIEGESZITO_ADAT { get; set; }

        public string KIEGESZITO_ADAT_TIPUS { get; set; }

        public void Configure(EntityTypeBuilder<VEN_KORLKOD> builder)
        {
            builder.Property(t => t.ID_VEN_KORLKOD).UseIdentityColumn(1, 1);
        }
    }
}
