/*
 * Maps one HISTORY row for Entity Framework Core, and the class also serves as its own
 * IEntityTypeConfiguration. ID_HISTORY is the key, and Configure makes the database assign its
 * value. Value-type properties without ? map to required columns: FI_BETEG, FI_EGYSEG, FI_FELVIVO,
 * FI_KEZELO, ERKEZESIDO and MODDATUM. If one of these is left unset, it is saved as 0 or
 * DateTime.MinValue rather than NULL. The nullable ones may stay null.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class HISTORY :IEntityTypeConfiguration<HISTORY>
{
public string FI_BIZTIPUS { get; set; }
[Key]
public decimal ID_HISTORY { get; set; }
public decimal FI_BETEG { get; set; }
public decimal FI_EGYSEG { get; set; }
public decimal? FI_KEZELOORVOS { get; set; }
public decimal FI_FELVIVO { get; set; }
public decimal? FI_LEZARO { get; set; }
public decimal? FI_BEKULDO { get; set; }
public string HISTTIPUS { get; set; }
public DateTime ERKEZESIDO { get; set; }
public DateTime? TAVOZASIDO { get; set; }
public string HISTLEZARVA { get; set; }
public string MEGJEGYZES { get; set; }
public decimal FI_KEZELO { get; set; }
public DateTime MODDATUM { get; set; }
public string BIZALMAS { get; set; }
public decimal? FI_BEKORV { get; set; }
public decimal? FI_HBCS { get; set; }
public decimal? FI_FO_BNO { get; set; }
public decimal? FI_HBCS_BEOLV { get; set; }
public DateTime? VARHATO_TAV { get; set; }
public decimal? FI_HBCS_GYOGYI { get; set; }
public string NAPLO { get; set; }
public decimal? FI_OJOTE { get; set; }
public decimal? FI_RTERDIJ { get; set; }
public DateTime? BEUT_KELTE { get; set; }
public DateTime? ELOJEGYZ_DATUM { get; set; }
public string SEPCI { get; set; }
public string SPECI { get; set; }
public string RTERDIJ_KODOK { get; set; }
public string LELETEZVE { get; set; }
public decimal? FI_MODOSITO { get; set; }
public decimal? OLD_ID { get; set; }
public decimal? FI_MUNKAADO { get; set; }
public string FI_FE_V_JELLEG_TIPKOD { get; set; }
public decimal? FI_BEOSZTAS { get; set; }
public string FI_SZAKMA { get; set; }
public decimal? FI_KEZELOORVOS_2 { get; set; }
public decimal? ELO_SORSZ { get; set; }
public decimal? FI_NOVER { get; set; }
public decimal? FI_LEZARO_ORVOS { get; set; }
public decimal? FI_LEZARO_NOVER { get; set; }
public string PUBLIKALANDO { get; set; }
public string PUBLIKALT { get; set; }
public string CATO { get; set; }
public string FI_SBO_FELV_JELLEG { get; set; }
public string FI_SBO_KISERO_SZEMELY { get; set; }
public string FI_SBO_BETEG_STATUSZA { get; set; }
/// <summary>
/// status and erad_kesz are lower-case, and no column names are configured, so they map to columns
/// of exactly those names by convention.
/// </summary>
public string status { get; set; }
public string erad_kesz { get; set; }
public string KORLAP_ATADVA { get; set; }
public string LELEGEZTETTVE { get; set; }
public decimal? FI_KEZELOSZOBA { get; set; }
public DateTime? MINTAVETEL_DATUM { get; set; }
public string NET_KOD { get; set; }
public string PIC_ID { get; set; }
public DateTime? ERAD_CREADATUM { get; set; }
public decimal? FI_SZEM_INTEZET { get; set; }
/// <summary>
/// EF Core calls this when the configuration is applied to the model builder. It adds only the
/// identity setting, and everything else comes from the attributes and conventions.
/// </summary>
public void Configure(EntityTypeBuilder<HISTORY> builder) 
{
// Seed 1 and increment 1: the first inserted row gets 1, the next 2, and so on. EF reads the
// generated value back into ID_HISTORY after SaveChanges, so leave it at 0 on new entities. A
// nonzero value is sent as an explicit insert value instead.
builder.Property(t => t.ID_HISTORY).UseIdentityColumn(1 ,1);
}
}
