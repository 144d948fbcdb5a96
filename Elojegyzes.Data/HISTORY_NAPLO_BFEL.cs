/*
 * Maps HISTORY_NAPLO_BFEL rows for EF Core with an identity key. FI_KEZELO is the only required
 * value column besides the key; the other FI_ columns and DATUM are nullable.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class HISTORY_NAPLO_BFEL :IEntityTypeConfiguration<HISTORY_NAPLO_BFEL>
{
[Key]
public decimal ID_HISTORY_NAPLO_BFEL { get; set; }
public decimal? FI_HISTORY { get; set; }
public decimal? FI_VIZSKER { get; set; }
public decimal FI_KEZELO { get; set; }
public decimal? FI_KEZELO_KERO { get; set; }
public DateTime? DATUM { get; set; }
public string INDOKLAS { get; set; }
public string MUVELET { get; set; }
public void Configure(EntityTypeBuilder<HISTORY_NAPLO_BFEL> builder) 
{
// Seeded at 1 and stepping by 1, so leave the key at 0 on new rows.
builder.Property(t => t.ID_HISTORY_NAPLO_BFEL).UseIdentityColumn(1 ,1);
}
}
