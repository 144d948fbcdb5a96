/*
 * Maps the same layout as TUDO_ELVALTOZAS as a separate entity: a [Key] decimal, ID_RESIDUM, plus
 * MEGNEVEZES, ARCHIV, MOD_SOR, TOLT_SOR and TOLT_SOR_UJ. The empty Configure leaves everything to
 * the attribute and conventions.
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
    public class TUDO_RESIDUM : IEntityTypeConfiguration<TUDO_RESIDUM>
    {

        [Key]
        public decimal ID_RESIDUM { get; set; }
        public string MEGNEVEZES { get; set; }
        public string ARCHIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SOR_UJ { get; set; }

        public void Configure(EntityTypeBuilder<TUDO_RESIDUM> builder)
        {
         
        }
    }
}
