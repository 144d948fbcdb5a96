/*
 * Maps HISTORY_NAPLO rows for EF Core. ID_HIS_NAPLO is a database-generated identity key, and
 * every other value-type column is nullable.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class HISTORY_NAPLO :IEntityTypeConfiguration<HISTORY_NAPLO>
{
[Key]
public decimal ID_HIS_NAPLO { get; set; }
/// <summary>
/// This has the same decimal type as HISTORY.ID_HISTORY, but no navigation ties the two here.
/// </summary>
public decimal? FI_HISTORY { get; set; }
public decimal? FI_KIIRO_KEZELO { get; set; }
public decimal? FI_LEZARO_KEZELO { get; set; }
public DateTime? KIIRAS_DATUMA { get; set; }
public DateTime? LEZARAS_DATUMA { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public void Configure(EntityTypeBuilder<HISTORY_NAPLO> builder) 
{
// Seed 1 and increment 1, as for the other identity keys.
builder.Property(t => t.ID_HIS_NAPLO).UseIdentityColumn(1 ,1);
}
}
