/*
 * Maps a row whose decimal ID_CSOPORT becomes a SQL Server IDENTITY(1,1) column. Leave it at 0
 * when adding; after SaveChanges it holds the value the database assigned, 1 for the first row,
 * then 2, and so on.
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
    public class TEST_CSOPORT : IEntityTypeConfiguration<TEST_CSOPORT>
    {

        [Key]
        public decimal ID_CSOPORT { get; set; }
        public string MEGNEV { get; set; }
        public decimal? FI_EGYSEG { get; set; }
        public decimal? ELEVUL { get; set; }

        public void Configure(EntityTypeBuilder<TEST_CSOPORT> builder)
        {
            builder.Property(t => t.ID_CSOPORT).UseIdentityColumn(1, 1);
        }
    }
}
