/*
 * Maps HIS_PLUSZ rows for EF Core. The ID_PLUSZ key is marked only by [Key], and Configure adds
 * nothing, so no identity column is declared for it here, unlike the keys of the HISTORY tables.
 * FI_HISTORY is the only required value column besides the key.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class HIS_PLUSZ :IEntityTypeConfiguration<HIS_PLUSZ>
{
[Key]
public decimal ID_PLUSZ { get; set; }
/// <summary>
/// This is required and has the type of HISTORY.ID_HISTORY. If left unset, it is saved as 0, not
/// NULL.
/// </summary>
public decimal FI_HISTORY { get; set; }
public string TEMA { get; set; }
public DateTime? MEGERKEZETT { get; set; }
public string VONALKOD { get; set; }
public string VONALKOD2 { get; set; }
public decimal? PAT_SZERV { get; set; }
public decimal? PAT_VETELI_MOD { get; set; }
public decimal? FI_ELVALTOZAS { get; set; }
public decimal? FI_RESIDUM { get; set; }
public string TUDO_STATUSZ { get; set; }
public string TUDO_BERENDELVE { get; set; }
public decimal? FI_KEZELO1 { get; set; }
public decimal? FI_KEZELO2 { get; set; }
public string HBCS { get; set; }
public decimal? SULYSZAM { get; set; }
public decimal? MUT_SULYSZAM { get; set; }
public DateTime? MINTA_VETEL { get; set; }
public string BESOROLAS { get; set; }
public string AUDIT { get; set; }
public string MOD_SOR { get; set; }
public decimal? FI_BONCMESTER { get; set; }
public DateTime? BONCOLAS_IDEJE { get; set; }
public DateTime? HALA_IDEJE { get; set; }
/// <summary>
/// The lower-case name maps to a column named csomag by convention.
/// </summary>
public decimal? csomag { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SOR_UJ { get; set; }
public string URL { get; set; }
public string BESOROLAS_VERZIO { get; set; }
public decimal? FI_GYUJTO { get; set; }
public string MEGJ { get; set; }
public string B2B { get; set; }
/// <summary>
/// Empty, so the key and columns follow the attributes and EF Core conventions alone.
/// </summary>
public void Configure(EntityTypeBuilder<HIS_PLUSZ> builder) 
{
}
}
