/*
 * Entity for EESZT_TOKEN rows holding FI_KEZELO, EESZT_USER, EESZT_PASS and OTP, a KERES_DATUM and
 * an optional VALASZ_DATUM, and SAML_OK and HIBA text. Configure makes the decimal key a database
 * identity.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_TOKEN : IEntityTypeConfiguration<EESZT_TOKEN>
  {
        [Key]
    public decimal ID_EESZT_TOKEN { get; set; }
    public decimal FI_KEZELO { get; set; }
    public string? EESZT_USER { get; set; }
    public string? EESZT_PASS { get; set; }
    public string? OTP { get; set; }
    public DateTime KERES_DATUM { get; set; }
    /// <summary>
    /// Nullable, unlike KERES_DATUM, so a row can be saved before this value exists.
    /// </summary>
    public DateTime? VALASZ_DATUM { get; set; }
    public string? SAML_OK { get; set; }
    public string? HIBA { get; set; }

    public void Configure(EntityTypeBuilder<EESZT_TOKEN> builder)
    {
            builder.Property(t => t.ID_EESZT_TOKEN).UseIdentityColumn();
    }
  }
}
