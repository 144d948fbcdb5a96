/*
 * Describes an EF Core entity with an int identity key, a byte[] DOCUMENT column that is loaded
 * and saved with the row, and several DateTime columns. Configure applies the identity setting for
 * ID_FORMS.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class Forms : IEntityTypeConfiguration<Forms>
{
    [Key]
    public int ID_FORMS { get; set; }
    public decimal? FI_EGYSEG { get; set; }
    public decimal? FI_KEZELO { get; set; }
    public string LABEL { get; set; } = null!;
    public byte[] DOCUMENT { get; set; } = null!;
    public string ARCHIV { get; set; } = null!;
    /// <summary>
    /// Nothing in this class sets CREATEDATUM or LASTMODIFIED, so callers must fill them; as
    /// non-nullable DateTime values they otherwise default to DateTime.MinValue.
    /// </summary>
    public DateTime CREATEDATUM { get; set; }
    public DateTime LASTMODIFIED { get; set; }
    public string Fi_szoveg { get; set; } = null!;
    public int Fi_tipus { get; set; }
    public string MT { get; set; } = null!;
    public string ML { get; set; } = null!;
    public string MB { get; set; } = null!;
    public string MR { get; set; } = null!;
    public string PAPERW { get; set; } = null!;
    public string PAPERH { get; set; } = null!;
    public string LATHATO { get; set; } = null!;
    public string TECH { get; set; } = null!;
    public DateTime? ERVENYES { get; set; }
    public string VERZIO { get; set; } = null!;
    public string ORIONT { get; set; } = null!;
    public DateTime? KEZD { get; set; }
    /// <summary>
    /// FI_HEADER and FI_FOOTER are nullable ints with no relationship configured in this class.
    /// </summary>
    public int? FI_HEADER { get; set; }
    public int? FI_FOOTER { get; set; }

    public void Configure(EntityTypeBuilder<Forms> builder)
    {
        builder.Property(t => t.ID_FORMS).UseIdentityColumn();
    }
}
