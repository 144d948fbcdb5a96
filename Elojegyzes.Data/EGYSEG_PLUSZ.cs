/*
 * Entity with one row per IF_EGYSEG value, holding a long set of optional text columns such as
 * TELEFON1, EMAIL, IRSZ, CIM and the EESZT_INT and JTR groups, plus two optional dates. Configure
 * is empty, so the key comes from the [Key] annotation.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_PLUSZ : IEntityTypeConfiguration<EGYSEG_PLUSZ>
  {
    /// <summary>
    /// As the sole key, each IF_EGYSEG value can have only one row here, so new values for an
    /// existing IF_EGYSEG go into that row rather than a second one.
    /// </summary>
    [Key]
    public decimal IF_EGYSEG { get; set; }
    public string? TELEFON1 { get; set; }
    public string? TELEFON2 { get; set; }
    public string? FAX { get; set; }
    public string? EMAIL { get; set; }
    public string? OSZT_VEZ { get; set; }
    public string? TITULUS { get; set; }
    public string? ENGEDELY { get; set; }
    public string? KOMM_EMAIL { get; set; }
    public string? FO_NYOMt { get; set; }
    public string? SBO { get; set; }
    public string? SBO_ROVNEV { get; set; }
    public string? MOD_SOR { get; set; }
    public string? TOLT_SOR { get; set; }
    public string? NET_ID { get; set; }
    public string? NET_NEV { get; set; }
    public string? LEIRAS_HU { get; set; }
    public string? LEIRAS_EN { get; set; }
    public string? EESZT_INTKOD { get; set; }
    public string? EESZT_INTNEV { get; set; }
    public string? EESZT_INTCIM { get; set; }
    public string? EESZT_INTTEL { get; set; }
    public string? STANDARD_EMAIL { get; set; }
    public string? IRSZ { get; set; }
    public string? TELEPULES { get; set; }
    public string? CIM { get; set; }
    /// <summary>
    /// JTRID_ and JTRNEV_ columns come in pairs for TELEPHELY, ELLATASIEGYSEG and RENDELES. Each
    /// pair is two separate nullable strings.
    /// </summary>
    public string? JTRID_TELEPHELY { get; set; }
    public string? JTRNEV_TELEPHELY { get; set; }
    public string? JTRID_ELLATASIEGYSEG { get; set; }
    public string? JTRNEV_ELLATASIEGYSEG { get; set; }
    public string? JTRID_RENDELES { get; set; }
    public string? JTRNEV_RENDELES { get; set; }
    public string? JTR_TIPUS { get; set; }
    public string? JTR_KUBATURA_HISID { get; set; }
    public string? JTR_EESZTID_RENDELES { get; set; }
    public string? EESZT_SZOLGALTATAS { get; set; }
    public string? EHR_TIPUS { get; set; }
    public string? JTR_KUBATURA_NEV { get; set; }
    public string? EPU_AKTIV { get; set; }
    public string? EPU_EESZTID { get; set; }
    /// <summary>
    /// EPU_KEZD and EPU_VEGE are the only date columns and both are nullable, so either can be
    /// missing. The model places no order on them.
    /// </summary>
    public DateTime? EPU_KEZD { get; set; }
    public DateTime? EPU_VEGE { get; set; }
    public string? IGENYBEVETEL_FELTETEL { get; set; }
    public string? ELVEGZES_MODJA { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_PLUSZ> builder)
    {
    }
  }
}
