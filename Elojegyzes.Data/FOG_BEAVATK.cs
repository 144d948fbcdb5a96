/*
 * Maps one EF Core entity and configures it itself: the properties become columns, [Key] marks
 * ID_FOG_BEAVATK as the primary key, and Configure, once applied to a model builder, makes that
 * key a database identity column.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class FOG_BEAVATK : IEntityTypeConfiguration<FOG_BEAVATK>
{
    [Key]
    public decimal ID_FOG_BEAVATK { get; set; }
    public decimal FI_HISTORY { get; set; }
    public decimal FI_BEAVFOG { get; set; }
    public string FI_FOGTERKAT { get; set; } = null!;
    public decimal? FI_BNO { get; set; }
    public decimal? MENNY { get; set; }
    public string FELSZIN { get; set; } = null!;
    public string FOGSZAM { get; set; } = null!;
    public string MEGJ { get; set; } = null!;
    public DateTime? MODDATUM { get; set; }
    public decimal? PERC { get; set; }
    public string marado { get; set; } = null!;



    public void Configure(EntityTypeBuilder<FOG_BEAVATK> builder)
    {
        // With identity generation, an added row should keep ID_FOG_BEAVATK at 0 so that the
        // database assigns the value.
        builder.Property(t => t.ID_FOG_BEAVATK).UseIdentityColumn();
    }
}
