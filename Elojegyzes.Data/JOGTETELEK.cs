/*
 * Maps JOGTETELEK rows with an identity key. FI_JOGCSOPORT has the same decimal type as
 * JOGCSOPORT.ID_JOGCSOPORT, but it is nullable and has no navigation, so a row need not point at
 * one.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class JOGTETELEK :IEntityTypeConfiguration<JOGTETELEK>
{
[Key]
public decimal ID_JOGTETELEK { get; set; }
public decimal? FI_JOGCSOPORT { get; set; }
public string FI_MODUL { get; set; }
public string FI_JOGPAR { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public decimal? EGYSEGMODUL { get; set; }
public string MODULNEV { get; set; }
public string JOGKOD { get; set; }
public void Configure(EntityTypeBuilder<JOGTETELEK> builder) 
{
// The identity uses a seed and step of 1.
builder.Property(t => t.ID_JOGTETELEK).UseIdentityColumn(1 ,1);
}
}
