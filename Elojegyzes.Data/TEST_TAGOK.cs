/*
 * Maps a row identified only by the pair IF_CSOPORT, IF_TESTID. The fluent HasKey call makes the
 * two together the primary key, so each combination may appear only once, while either value alone
 * may repeat across rows.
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
    public class TEST_TAGOK : IEntityTypeConfiguration<TEST_TAGOK>
    {

        [Key]
        public decimal IF_CSOPORT { get; set; }
        [Key]
        public decimal IF_TESTID { get; set; }

        public void Configure(EntityTypeBuilder<TEST_TAGOK> builder)
        {
            builder.HasKey(t => new { t.IF_CSOPORT, t.IF_TESTID });
        }
    }
}
