using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.Login
{
    public class OIDC_LOGIN : IEntityTypeConfiguration<OIDC_LOGIN>
    {
        [Key]
        public decimal ID_OIDC_LOGIN { get; set; }
        public string UUID { get; set; }
        public DateTime CREATEDATE { get; set; }
        /// <summary>
        /// SUCCESS is a plain string and SUCCESSDATE is nullable. CREATEDATE defaults to the time of
        /// the insert (the sign-in page inserts only UUID).
        /// </summary>
        public string SUCCESS { get; set; }
        public DateTime? SUCCESSDATE { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public string MESSAGE { get; set; }
        /// <summary>
        /// CERT and TOKEN have no length limit, so they map to nvarchar(max).
        /// </summary>
        public string CERT { get; set; }
        public string TOKEN { get; set; }

        public void Configure(EntityTypeBuilder<OIDC_LOGIN> builder)
        {
            builder.Property(t => t.ID_OIDC_LOGIN)
                                .UseIdentityColumn(1, 1);
            builder.Property(t => t.CREATEDATE).HasDefaultValueSql("CURRENT_TIMESTAMP");
        }
    }
}
