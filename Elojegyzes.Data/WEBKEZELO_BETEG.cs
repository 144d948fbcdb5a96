/*
 * Maps a row pairing an FI_WEBKEZELO value with an FI_BETEG value over an optional KEZD to VEGE
 * range, with a RELATION text and an ARCHIV column. The key, ID_WEBKEZELO_BETEG, is an
 * IDENTITY(1,1) column. Because both ends and both dates are nullable, a row may lack either bound
 * of the range, so any range check must handle null explicitly.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System; // for DateTime
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class WEBKEZELO_BETEG : IEntityTypeConfiguration<WEBKEZELO_BETEG>
    {
        [Key]
        public decimal ID_WEBKEZELO_BETEG { get; set; }
        public decimal? FI_WEBKEZELO { get; set; }
        public decimal? FI_BETEG { get; set; }
        public DateTime? KEZD { get; set; }
        public DateTime? VEGE { get; set; }
        public string RELATION { get; set; }
        public string ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<WEBKEZELO_BETEG> builder)
        {
            builder.Property(t => t.ID_WEBKEZELO_BETEG).UseIdentityColumn(1, 1);
        }
    }
}
