using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KER_IDO :IEntityTypeConfiguration<KER_IDO>
{
[Key]
public decimal ID_KERIDO { get; set; }
/// <summary>
/// FI_VIZSKER, FI_EGYEDI and KERIDO are required value types, and if unset they save 0, 0 and
/// DateTime.MinValue.
/// </summary>
public decimal FI_VIZSKER { get; set; }
public decimal FI_EGYEDI { get; set; }
public DateTime KERIDO { get; set; }
public string EGYEDI { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public void Configure(EntityTypeBuilder<KER_IDO> builder) 
{
builder.Property(t => t.ID_KERIDO).UseIdentityColumn(1 ,1);
}
}

/// <summary>
/// KER_IDO rows read through a query, for the second list of a request's examinations that
/// DiagnosticService reads (VIZSKER.KER_IDOPONT_1). KER_IDO has one key to VIZSKER (FI_VIZSKER),
/// which VIZSKER.KER_IDOPONT maps, so this list holds the same rows. It adds no table.
/// </summary>
public class KER_IDO_1 : IEntityTypeConfiguration<KER_IDO_1>
{
[Key]
public decimal ID_KERIDO { get; set; }
public decimal FI_VIZSKER { get; set; }
public string EGYEDI { get; set; }
public void Configure(EntityTypeBuilder<KER_IDO_1> builder)
{
builder.ToSqlQuery("SELECT ID_KERIDO, FI_VIZSKER, EGYEDI FROM KER_IDO");
}
}
