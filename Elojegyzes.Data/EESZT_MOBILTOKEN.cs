/*
 * Maps rows to an Entity Framework Core entity whose decimal key the database generates on insert;
 * the class is also its own type configuration for the model builder.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class EESZT_MOBILTOKEN : IEntityTypeConfiguration<EESZT_MOBILTOKEN>
{
    [Key]
    public decimal ID_EESZT_MOBILTOKEN { get; set; }
    public decimal FI_KEZELO { get; set; }
    public string EESZT_USER { get; set; }
    public string MOTP { get; set; }
    /// <summary>
    /// Non-nullable, so an unset value is saved as DateTime.MinValue rather than null.
    /// </summary>
    public DateTime KERES_DATUM { get; set; }
    public DateTime? VALASZ_DATUM { get; set; }
    public string SAML_OK { get; set; }
    public string HIBA { get; set; }

    public void Configure(EntityTypeBuilder<EESZT_MOBILTOKEN> builder)
    {
        builder.Property(t => t.ID_EESZT_MOBILTOKEN)
            .UseIdentityColumn();
    }
}
