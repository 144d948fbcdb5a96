/*
 * Maps the same six-column layout as VIZITDIJ_FIZMOD as a separate entity: a string KOD key with
 * MEGNEV, ARCHIV, MOD_SOR, TOLT_SOR and TOLT_SZOV. VIZSKER.FI_VIZIT_JOGCIM is also a string, but
 * no relationship between the two is configured.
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
    public class VIZITDIJ_JOGCIM : IEntityTypeConfiguration<VIZITDIJ_JOGCIM>
    {
        [Key]
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<VIZITDIJ_JOGCIM> builder)
        {
         
        }
    }
}
