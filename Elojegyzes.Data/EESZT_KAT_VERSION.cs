/*
 * Maps one row to an EF Core entity with a database-generated key. It carries text ID and VERSION
 * values and a set of care fields whose names largely match EESZT_KAT_LETOLTOTT. It also holds
 * nullable FI_ numbers (FI_HISTORY, FI_VIZSKER, FI_EGYSEG, FI_EESZT_KOMMUNIKACIO), which no
 * relationship here connects to other entities.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Az Ellátásokhoz kapcsolódó dokumentumok a katalógusban (SL00002) lekérdezhetőek, verzió alapján szűrhetőek.
/// </summary>
public class EESZT_KAT_VERSION : IEntityTypeConfiguration<EESZT_KAT_VERSION>
{
    [Key]
    public decimal ID_EESZT_KAT_VERSION { get; set; }

    public decimal? FI_HISTORY { get; set; }

    /// <summary>
    /// DATUM is text rather than DateTime, so ordering or filtering by it compares strings, not
    /// dates.
    /// </summary>
    public string? DATUM { get; set; }

    public string? MUVELET { get; set; }

    public string? STATUS { get; set; }

    /// <summary>
    /// Because [Key] marks ID_EESZT_KAT_VERSION as the primary key, this ID is an ordinary text
    /// column, and this mapping does not make it unique.
    /// </summary>
    public string? ID { get; set; }

    public string? VERSION { get; set; }

    /// <summary>
    /// INTEGRATION_ID and INTEGRATIONID are two separate columns, so a value written to one cannot
    /// be read through the other.
    /// </summary>
    public string? INTEGRATION_ID { get; set; }

    public string? ATTENDANCE_ID { get; set; }

    public string? BEUTALO_EESZT_ID { get; set; }

    public string? BEUTALO_FUNKCIO { get; set; }

    public decimal? FI_VIZSKER { get; set; }

    public string? MOD_SOR { get; set; }

    public string? TOLT_SOR { get; set; }

    public string? TOLT_SZOV { get; set; }

    public decimal? FI_EGYSEG { get; set; }

    public string? ORGANIZATIONID { get; set; }

    public string? ORGANIZATIONNAME { get; set; }

    public string? ORGANIZATIONUNITID { get; set; }

    public string? ORGANIZATIONUNITNAME { get; set; }

    public string? INTEGRATIONID { get; set; }

    /// <summary>
    /// TAJSZÁM
    /// </summary>
    public string? TAJ { get; set; }

    /// <summary>
    /// BETEGIDTIPUS
    /// </summary>
    public string? BETEGIDTIPUS { get; set; }

    /// <summary>
    /// BETEGIDERTÉK
    /// </summary>
    public string? BETEGGIDERTEK { get; set; }

    /// <summary>
    /// ESTT
    /// </summary>
    public string? ESEMENYTIPUS { get; set; }

    public string? ELLATASID { get; set; }

    public string? ELLATOOSZTALY { get; set; }

    public string? SZAKMAKOD { get; set; }

    /// <summary>
    /// Typed as nullable DateTime here but as text in EESZT_KAT_LETOLTOTT; a null here means no
    /// date was set.
    /// </summary>
    public DateTime? ELLATASKEZDETE { get; set; }

    public DateTime? ELLATASVEGE { get; set; }

    public string? ELLATOORVOS { get; set; }

    public string? FEKVOBETEGFELVETELTIPUSA { get; set; }

    public string? FEKVOBETEGFELVETELJELLEGE { get; set; }

    public string? AMBULANSELLATASTIPUSA { get; set; }

    public string? BEUTALOOSZTALY { get; set; }

    public string? BEUTALOORVOS { get; set; }

    public string? BEUTALOESETAZONOSITO { get; set; }

    public string? EBEUTALOID { get; set; }

    public string? AMBULANSTOVABBKULDES { get; set; }

    public string? PACIENSTOVABBISORSA { get; set; }

    public string? TORZSSZAM { get; set; }

    public string? APOLASISORSZAM { get; set; }

    public string? AMBULANSNAPLOSZAM { get; set; }

    public string? APOLASTINDOLKOFODIAGNOZIS { get; set; }

    public string? UJSZULOTTTESTTOMEGE { get; set; }

    public string? KISERETOKA { get; set; }

    public string? PACIENSIRANYITOSZAMA { get; set; }

    public string? PACIENSELETKORA { get; set; }

    public string? MENTESATVEVOINTEZMENYE { get; set; }

    /// <summary>
    /// No maximum length is configured for XML_KERES or any other string in this class, so the
    /// provider's default text type applies.
    /// </summary>
    public string? XML_KERES { get; set; }

    public string? IRANYDIAGNOZIS { get; set; }

    /// <summary>
    /// This holds a number of the same type as the EESZT_KOMMUNIKACIO key, but no relationship is
    /// declared, so EF Core neither loads nor checks the matching row.
    /// </summary>
    public decimal? FI_EESZT_KOMMUNIKACIO { get; set; }

    public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<EESZT_KAT_VERSION> builder)
    {
        // Identity column starting at 1 and adding 1 per row.
        builder.Property(t => t.ID_EESZT_KAT_VERSION).UseIdentityColumn(1, 1);
    }
}
