/*
 * Maps a code table whose primary key is the string KOD rather than a number, so the caller must
 * supply each key and EF Core does not generate it. MEGNEV, ARCHIV and the three MOD/TOLT columns
 * are plain text, and Configure adds nothing.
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
    public class VIZITDIJ_FIZMOD : IEntityTypeConfiguration<VIZITDIJ_FIZMOD>
    {
        [Key]
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<VIZITDIJ_FIZMOD> builder)
        {
           
        }
    }
}
