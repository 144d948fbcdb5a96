/*
 * Same shape as EESZT_TOKEN but without OTP: a decimal identity key, FI_KEZELO, EESZT_USER and
 * EESZT_PASS text, a required KERES_DATUM, an optional VALASZ_DATUM, and SAML_OK and HIBA.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_USERPASS : IEntityTypeConfiguration<EESZT_USERPASS>
  {
        [Key]
    public decimal ID_EESZT_USERPASS { get; set; }
    public decimal FI_KEZELO { get; set; }
    public string? EESZT_USER { get; set; }
    public string? EESZT_PASS { get; set; }
    public DateTime KERES_DATUM { get; set; }
    public DateTime? VALASZ_DATUM { get; set; }
    public string? SAML_OK { get; set; }
    public string? HIBA { get; set; }

    public void Configure(EntityTypeBuilder<EESZT_USERPASS> builder)
    {
            // With no arguments, the seed and the step both default to 1.
            builder.Property(t => t.ID_EESZT_USERPASS).UseIdentityColumn();
    }
  }
}
