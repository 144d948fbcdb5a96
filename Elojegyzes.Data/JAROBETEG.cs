/*
 * Maps JAROBETEG rows for EF Core. The key is IF_JAROBETEG, and because Configure is empty, no
 * generated value is declared for it here. Most FI_ columns in this table are strings, not the
 * decimals used for FI_ columns elsewhere.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class JAROBETEG :IEntityTypeConfiguration<JAROBETEG>
{
/// <summary>
/// The key carries an IF_ prefix rather than ID_, and it is the only property marked [Key].
/// </summary>
[Key]
public decimal IF_JAROBETEG { get; set; }
public string FI_FIZIOKERES { get; set; }
public string FI_CTKERES { get; set; }
public string FI_KERESOKEP { get; set; }
public string FI_ELLJELLEG { get; set; }
public string FI_JARTOVSORS { get; set; }
public string FI_BALFUGG { get; set; }
public string FI_BALTIP { get; set; }
public string FI_JARTERKAT { get; set; }
public string FI_ELATTIP { get; set; }
public string FI_RONTGKERES { get; set; }
public decimal? NAPLOSZAM { get; set; }
public DateTime? VISSZRENDIDO { get; set; }
public decimal? RECEPTSZAM { get; set; }
public decimal? SESZKSZAM { get; set; }
public decimal? FURDOSZAM { get; set; }
/// <summary>
/// FI_KEZELO and MODDATUM are the only required value columns besides the key. If left unset, they
/// are saved as 0 and DateTime.MinValue.
/// </summary>
public decimal FI_KEZELO { get; set; }
public DateTime MODDATUM { get; set; }
public string FI_UTIKOLSTEG { get; set; }
public string FI_LABKERES { get; set; }
public string FI_BALESETJELZ { get; set; }
public decimal? FI_ALKOHOL { get; set; }
public string NAPZAR { get; set; }
public string FI_ESEM_STATUS { get; set; }
public decimal? FILM { get; set; }
public decimal? SCAN { get; set; }
public string ALTAT { get; set; }
public string JELLEG { get; set; }
public string FI_KOD { get; set; }
public string FI_VIZITDIJ_JOG { get; set; }
public string FI_VIZITDIJ_FIZMOD { get; set; }
public string FI_ELLATAS_HELYE { get; set; }
public string FI_ELLATAS_OKA { get; set; }
public string FI_ELLATAS_TIPUSA { get; set; }
public decimal? RTERDIJ { get; set; }
public decimal? VISSZA_SORSZAM { get; set; }
public string FI_ERKEZES_MODJA { get; set; }
public string ERKEZES { get; set; }
public decimal? FI_ELLATASI_TERULETEK { get; set; }
public string FOG_TAPPENZ { get; set; }
public DateTime? FOG_TP_DATUM { get; set; }
public decimal? FI_RTG_GEP { get; set; }
/// <summary>
/// Empty, so columns and key come only from attributes and conventions.
/// </summary>
public void Configure(EntityTypeBuilder<JAROBETEG> builder) 
{
}
}
