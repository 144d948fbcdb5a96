/*
 * Maps a code row whose string key, ID_CTKERES, the caller must supply, alongside CTKERESNEV and
 * three MOD/TOLT text columns. Unlike _BALESETJELZ it has no ARCHIV column, and Configure is
 * empty.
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
    public class _CTKERES : IEntityTypeConfiguration<_CTKERES>
    {
        [Key]
        public string ID_CTKERES { get; set; }
        public string CTKERESNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }

        public void Configure(EntityTypeBuilder<_CTKERES> builder)
        {
        }
    }
}
