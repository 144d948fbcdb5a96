/*
 * Entity for EGYSEG rows: a decimal identity key ID_EGYSEG, one required EGYSEGNEV string and a
 * long list of nullable string and decimal columns. Configure adds only the identity setting, and
 * every other column maps by EF convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EGYSEG : IEntityTypeConfiguration<EGYSEG>
  {
    [Key]
    public decimal ID_EGYSEG { get; set; }
    /// <summary>
    /// Unlike FI_PAVILON and most other FI_ columns this one is a string, as are FI_JELLEG,
    /// FI_KONZI_KERES_TIPUS and FI_CSOP. Filters or joins on them compare text, not numbers.
    /// </summary>
    public string? FI_EGYSEGTIP { get; set; }
    public decimal? FI_PAVILON { get; set; }
    public decimal? FI_HISTMINTA { get; set; }
    public decimal? ID_TAPPENZ { get; set; }
    public string? BELSOKOD { get; set; }
    /// <summary>
    /// Unlike the other string columns it has no ?, so when nullable reference types are enabled EF
    /// treats it as required.
    /// </summary>
    public string EGYSEGNEV { get; set; }
    public string? AKTIVEGYSEG { get; set; }
    public string? RENDSZERTIPUS { get; set; }
    public string? JELENTHETO { get; set; }
    public string? MENU_TIP { get; set; }
    public string? JELENTOKOD { get; set; }
    public decimal? NAPLOSZAM { get; set; }
    public string? KOTET { get; set; }
    public string? OTIP { get; set; }
    public decimal? FI_JELENTKOD { get; set; }
    public string? JELZES { get; set; }
    public string? DISZPECSER { get; set; }
    public decimal? AGYSZAM { get; set; }
    public decimal? FI_SZAKMA { get; set; }
    public decimal? FI_AP_HISTORY { get; set; }
    public decimal? FI_AP_HISTMINTA { get; set; }
    public decimal? FI_AP_HISTMINTA2 { get; set; }
    public string? SP_TIP { get; set; }
    public string? LEHET_KONZI { get; set; }
    public string? TOBB { get; set; }
    public string? FI_JELLEG { get; set; }
    /// <summary>
    /// When EF creates the schema, its SQL Server provider gives decimal properties with no
    /// configured precision the type decimal(18,2). That holds here and for every other decimal
    /// column in this class.
    /// </summary>
    public decimal? SULYSZAM_SZORZO { get; set; }
    public string? UGYELETI { get; set; }
    public string? UGY_KEZD { get; set; }
    public string? UGY_VEG { get; set; }
    public string? ALAP_JELENTO { get; set; }
    public string? MAGAN_RENDELO { get; set; }
    public string? AJTO_SZAM { get; set; }
    public string? KIJELZO_IPCIM { get; set; }
    public string? LDAP_NEV { get; set; }
    public string? SZLATIP { get; set; }
    public string? EGYNAPOS { get; set; }
    public string? ALLELTARKOD { get; set; }
    public string? IDEGEN { get; set; }
    public string? SZARNY { get; set; }
    public string? SZARNY_TILTAS { get; set; }
    public decimal? OLD_ID { get; set; }
    public string? JAROLEGYUJTES_ALAPJA { get; set; }
    public string? FI_KONZI_KERES_TIPUS { get; set; }
    public string? AJTOKIJELZO_IP { get; set; }
    public string? KOLTSEGHELY { get; set; }
    public string? NEW_TIP { get; set; }
    public string? IDEGEN_OLD { get; set; }
    public string? OBR { get; set; }
    public string? OBX { get; set; }
    public string? FI_CSOP { get; set; }
    public string? EGYSEGNEV_EN { get; set; }
    public string? SZOC_ALAP { get; set; }
    public string? NET_KOD { get; set; }
    public string? MUTETES { get; set; }
    public decimal? IF_EESZTEGYSEG { get; set; }
    /// <summary>Source type of a diagnostic unit (DiagnosticService.KorabbiVizskers lists a patient's requests by it).</summary>
    public string? SOURCET { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG> builder)
    {
      builder.Property(t => t.ID_EGYSEG).UseIdentityColumn(1, 1);
    }

  }
}
