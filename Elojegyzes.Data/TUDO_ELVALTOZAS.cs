/*
 * Maps a row keyed by ID_ELVALTOZAS whose five other columns are all strings. Configure adds
 * nothing, so the mapping rests on the [Key] attribute and conventions. TOLT_SOR and TOLT_SOR_UJ
 * are two separate columns.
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
    public class TUDO_ELVALTOZAS : IEntityTypeConfiguration<TUDO_ELVALTOZAS>
    {

        [Key]
        public decimal ID_ELVALTOZAS { get; set; }
        public string MEGNEVEZES { get; set; }
        public string ARCHIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SOR_UJ { get; set; }

        public void Configure(EntityTypeBuilder<TUDO_ELVALTOZAS> builder)
        {
         
        }
    }
}
