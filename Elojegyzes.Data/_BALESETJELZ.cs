/*
 * Maps a code row whose primary key, ID_BALESETJELZ, is a string, so the caller must supply it.
 * _AMBKOD.FI_BALESETJELZ is also a string, but no relationship between the two is configured, and
 * the empty Configure leaves the mapping to the attribute and conventions.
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
    public class _BALESETJELZ : IEntityTypeConfiguration<_BALESETJELZ>
    {
        [Key]
        public string ID_BALESETJELZ { get; set; }
        public string BALESETNEV { get; set; }
        public string ARCHIV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_BALESETJELZ> builder)
        {
            
            
        }
    }
}
