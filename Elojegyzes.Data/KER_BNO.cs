/*
 * Maps KER_BNO rows: an identity key plus two required decimals, ID_VIZSKER and ID_BNO, which are
 * plain columns here with no navigation.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KER_BNO :IEntityTypeConfiguration<KER_BNO>
{
[Key]
public decimal ID_KERBNO { get; set; }
public decimal ID_VIZSKER { get; set; }
public decimal ID_BNO { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public void Configure(EntityTypeBuilder<KER_BNO> builder) 
{
// Seed 1 and step 1.
builder.Property(t => t.ID_KERBNO).UseIdentityColumn(1 ,1);
}
}
