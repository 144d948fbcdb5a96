/*
 * Maps a log row with an optional TASK string, a required timestamp and an optional UUID string.
 * Configure makes the decimal key an identity column, starting at 1 and increasing by 1 per
 * insert.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities.Login
{
    public class OIDC_LOG : IEntityTypeConfiguration<OIDC_LOG>
    {
        [Key]
        public decimal ID_OIDC_LOG { get; set; }
        public string? TASK { get; set; }
        public DateTime DATUM { get; set; }
        public string? UUID { get; set; }

        public void Configure(EntityTypeBuilder<OIDC_LOG> builder)
        {
            builder.Property(t => t.ID_OIDC_LOG)
                    .UseIdentityColumn(1, 1);
        }
    }
}
