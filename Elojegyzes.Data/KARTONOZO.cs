/*
 * Maps KARTONOZO rows for EF Core. The key is id_kart, which is declared midway through the class.
 * IF_EGYSEG, IF_BETEG and ID_KARTONOZVA come first in the list but are ordinary required columns.
 * Configure is empty, so no identity is declared for id_kart here.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KARTONOZO :IEntityTypeConfiguration<KARTONOZO>
{
public decimal IF_EGYSEG { get; set; }
public decimal IF_BETEG { get; set; }
/// <summary>
/// Despite its ID_ prefix, this is a required DateTime column and not part of the key. If left
/// unset, it is saved as DateTime.MinValue.
/// </summary>
public DateTime ID_KARTONOZVA { get; set; }
public decimal FI_KEZELO { get; set; }
public string MEGJ { get; set; }
public string TIPUS { get; set; }
public decimal? FI_KONZ_EGYSEG { get; set; }
public decimal? FI_BNO { get; set; }
public string AKUT { get; set; }
public decimal? FI_KONZILIUM { get; set; }
public DateTime? DATUM { get; set; }
public decimal? FI_BEKULDO { get; set; }
public decimal? FI_BEKORV { get; set; }
public DateTime? MEGREKEZETT { get; set; }
public string VONALKOD { get; set; }
public string VONALKOD2 { get; set; }
public decimal? PAT_SZERV { get; set; }
public decimal? PAT_VETELI_MOD { get; set; }
public decimal? FI_HISTORY_VISSZARENDELO { get; set; }
public decimal? FI_ELOJEGYZETT { get; set; }
public string MOD_SOR { get; set; }
/// <summary>
/// No column names are configured, so lower- and mixed-case names such as extra, csomag, idegen and
/// felvett map to columns of exactly those names by convention.
/// </summary>
public string extra { get; set; }
public decimal? csomag { get; set; }
public string idegen { get; set; }
public string TOLT_SOR { get; set; }
    /// <summary>
    /// This makes id_kart the sole primary key, which EF uses to track, update and delete rows.
    /// </summary>
    [Key]
public decimal id_kart { get; set; }
public string felvett { get; set; }
public decimal? fi_vizsker { get; set; }
public decimal? elo_sorsz { get; set; }
public decimal? FI_RENDIDO { get; set; }
public decimal? fi_rendelesi_ido_orvos { get; set; }
public string fi_net_elojegyzes { get; set; }
public string TORLES_MEGJ { get; set; }
public string hmegj { get; set; }
public string FI_SBO_FELV_JELLEG { get; set; }
public string FI_SBO_KISERO_SZEMELY { get; set; }
public decimal? FI_EESZT_KOMMUNIKACIO { get; set; }
public string ATTENDANCE_ID { get; set; }
public decimal? fi_history { get; set; }
public decimal? FI_KEZELO_TORLES { get; set; }
public DateTime? DATUM_TORLES { get; set; }
public decimal? FI_BETEG_ELOJEGYZO { get; set; }
public string FIZETVE { get; set; }
public string FIZETI { get; set; }
public string FORRAS { get; set; }
public string NET_KOD { get; set; }
public string UNION_XML { get; set; }
public decimal? FI_EESZT_BEU_KERESES { get; set; }
public string MARADT { get; set; }
public DateTime? MARADT_DATUM { get; set; }
public decimal? FIRST_KART { get; set; }
public string PWA_NEW { get; set; }
public string kuldo_naplo { get; set; }
public DateTime? beut_kelte { get; set; }
public decimal? FI_GYUJTO { get; set; }
public string B2B { get; set; }
public decimal? FI_DINAMYC_RENDIDO { get; set; }
public decimal? FI_V_TIPUS { get; set; }
/// <summary>
/// Empty, so only [Key] and conventions shape the mapping.
/// </summary>
public void Configure(EntityTypeBuilder<KARTONOZO> builder)
    {
    }
}
