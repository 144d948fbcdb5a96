/*
 * Maps the BEAVFOG table for Entity Framework Core. The entity class carries its own mapping by
 * implementing IEntityTypeConfiguration. Its Configure makes ID_BEAVFOG a SQL Server identity
 * column that starts at 1 and steps by 1. Every other property maps by name to the column of the
 * same name. Nullable decimals and DateTime? stand for columns that may hold NULL.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Dental procedure codes (WHO code, points, limits, the codes a procedure excludes or needs),
/// written from the columns ElojegyzesService reads into BeavFogRec (select b.* from BEAVFOG) and
/// joins to FOG_BEAVATK.FI_BEAVFOG. The code only reads it; its rows come from the deployment.
/// </summary>
public class BEAVFOG : IEntityTypeConfiguration<BEAVFOG>
{
    /// <summary>
    /// The database assigns this key on insert because of the identity declared in Configure, so a
    /// new entity leaves it at its default of 0 before saving.
    /// </summary>
    [Key]
    public decimal ID_BEAVFOG { get; set; }
    public string KOD { get; set; }
    public decimal? PONT { get; set; }
    public string NEV { get; set; }
    public string JEL { get; set; }
    public decimal? MAX1 { get; set; }
    public string FOG { get; set; }
    /// <summary>
    /// KIZARO1 to KIZARO6 are fixed, separate string slots, and so are KELL1 to KELL4 below. The
    /// number of such values per row is therefore capped by the schema, not by a collection.
    /// </summary>
    public string KIZARO1 { get; set; }
    public string KIZARO2 { get; set; }
    public string KIZARO3 { get; set; }
    public string KIZARO4 { get; set; }
    public string KIZARO5 { get; set; }
    public string KIZARO6 { get; set; }
    public string KELL1 { get; set; }
    public string KELL2 { get; set; }
    public string KELL3 { get; set; }
    public string KELL4 { get; set; }
    public string BNOKELL { get; set; }
    public string LEIRAS { get; set; }
    public decimal? IK_HONAP { get; set; }
    public decimal? IK_MENNY { get; set; }
    public decimal? IK_TANEV { get; set; }
    public decimal? EVESSTAT { get; set; }
    public DateTime? ERV { get; set; }
    public string BNO { get; set; }
    public string JELOLES { get; set; }
    public string SZINT { get; set; }
    /// <summary>
    /// T01 to T29 are 29 independent string columns; nothing here maps them as a list, so code must
    /// read and write them one by one.
    /// </summary>
    public string T01 { get; set; }
    public string T02 { get; set; }
    public string T03 { get; set; }
    public string T04 { get; set; }
    public string T05 { get; set; }
    public string T06 { get; set; }
    public string T07 { get; set; }
    public string T08 { get; set; }
    public string T09 { get; set; }
    public string T10 { get; set; }
    public string T11 { get; set; }
    public string T12 { get; set; }
    public string T13 { get; set; }
    public string T14 { get; set; }
    public string T15 { get; set; }
    public string T16 { get; set; }
    public string T17 { get; set; }
    public string T18 { get; set; }
    public string T19 { get; set; }
    public string T20 { get; set; }
    public string T21 { get; set; }
    public string T22 { get; set; }
    public string T23 { get; set; }
    public string T24 { get; set; }
    public string T25 { get; set; }
    public string T26 { get; set; }
    public string T27 { get; set; }
    public string T28 { get; set; }
    public string T29 { get; set; }
    public decimal? MINIDO { get; set; }
    public string ARCHIV { get; set; }
    public string TERKAT { get; set; }

    /// <summary>
    /// Runs while EF Core builds the model, not on each query; it adds only the identity setting,
    /// and all other mapping comes from conventions and the [Key] attribute.
    /// </summary>
    public void Configure(EntityTypeBuilder<BEAVFOG> builder)
    {
        builder.Property(t => t.ID_BEAVFOG).UseIdentityColumn(1, 1);
    }
}
