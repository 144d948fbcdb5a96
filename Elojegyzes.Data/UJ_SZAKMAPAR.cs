/*
 * Maps a row with no [Key] attribute, so Configure supplies the key as the pair IF_SZAKMA,
 * IF_EGYSEG. Without that HasKey call, EF Core would find no key by convention (there is no Id or
 * type-named Id member) and would reject the entity type.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class UJ_SZAKMAPAR : IEntityTypeConfiguration<UJ_SZAKMAPAR>
    {
        public decimal IF_SZAKMA { get; set; }
        public decimal IF_EGYSEG { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<UJ_SZAKMAPAR> builder)
        {
            builder.HasKey(t => new { t.IF_SZAKMA, t.IF_EGYSEG });
        }
    }
}
