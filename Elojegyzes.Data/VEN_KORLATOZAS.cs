/*
 * Maps a row keyed by ID_VEN_KORLATOZAS, made an IDENTITY(1,1) column in Configure. FI_VEN and
 * FI_VEN_KORLKOD are required decimals and FI_VEN_KODBETUJEL is an optional one. Since no
 * relationship is configured, EF Core never loads the rows these values name.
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
    public class VEN_KORLATOZAS : IEntityTypeConfiguration<VEN_KORLATOZAS>
    {

        [Key]
        public decimal ID_VEN_KORLATOZAS { get; set; }
 
        public decimal FI_VEN { get; set; }

        public decimal FI_VEN_KORLKOD { get; set; }
   
        public decimal? FI_VEN_KODBETUJEL { get; set; }
  
        public string KODKIEGESZITES { get; set; }

        public void Configure(EntityTypeBuilder<VEN_KORLATOZAS> builder)
        {
            builder.Property(t => t.ID_VEN_KORLATOZAS).UseIdentityColumn(1, 1);
        }
    }
}
