/*
 * Holds one PUPHAX_TERMEK row for EF Core; it is the widest of the PUPHAX entities, and every
 * column, ID included, is a string. Like its siblings it configures itself through an empty
 * Configure, so column types come from conventions and the [Key] attribute. PARENT_ID, EGYEN_ID,
 * BRAND_ID, FORGENGT_ID and FORGALMAZ_ID are plain strings with no navigation property, so EF Core
 * builds no relationships from them.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_TERMEK : IEntityTypeConfiguration<PUPHAX_TERMEK>
{
    /// <summary>
    /// String key with no value generation, so ID must be assigned before the entity is added.
    /// </summary>
    [Key]
    public string ID { get; set; } = default!;
    public string PARENT_ID { get; set; } = default!;
    public string ERV_KEZD { get; set; } = default!;
    public string ERV_VEGE { get; set; } = default!;
    public string TERMEKKOD { get; set; } = default!;
    public string KOZHID { get; set; } = default!;
    public string TTT { get; set; } = default!;
    public string TK { get; set; } = default!;
    public string TKTORLES { get; set; } = default!;
    public string TKTORLESDAT { get; set; } = default!;
    public string EANKOD { get; set; } = default!;
    public string BRAND_ID { get; set; } = default!;
    public string NEV { get; set; } = default!;
    public string KISZNEV { get; set; } = default!;
    public string ATC { get; set; } = default!;
    public string ISO { get; set; } = default!;
    public string HATOANYAG { get; set; } = default!;
    public string ADAGMOD { get; set; } = default!;
    public string GYFORMA { get; set; } = default!;
    public string RENDELHET { get; set; } = default!;
    public string EGYEN_ID { get; set; } = default!;
    public string HELYETTESITH { get; set; } = default!;
    public string POTENCIA { get; set; } = default!;
    public string OHATO_MENNY { get; set; } = default!;
    /// <summary>
    /// The fields from HATO_MENNY to ADAG_EGYS come in _MENNY/_EGYS pairs, and all of them are
    /// strings, so any calculation with them needs explicit conversion by the caller.
    /// </summary>
    public string HATO_MENNY { get; set; } = default!;
    public string HATO_EGYS { get; set; } = default!;
    public string KISZ_MENNY { get; set; } = default!;
    public string KISZ_EGYS { get; set; } = default!;
    public string DDD_MENNY { get; set; } = default!;
    public string DDD_EGYS { get; set; } = default!;
    public string DDD_FAKTOR { get; set; } = default!;
    public string DOT { get; set; } = default!;
    public string ADAG_MENNY { get; set; } = default!;
    public string ADAG_EGYS { get; set; } = default!;
    public string EGYEDI { get; set; } = default!;
    public string OLDALISAG { get; set; } = default!;
    public string TOBBLGAR { get; set; } = default!;
    public string PATIKA { get; set; } = default!;
    public string DOBAZON { get; set; } = default!;
    public string KERESZTJELZES { get; set; } = default!;
    public string FORGENGT_ID { get; set; } = default!;
    public string FORGALMAZ_ID { get; set; } = default!;
    public string FORGALOMBAN { get; set; } = default!;
    /// <summary>
    /// These last five columns repeat the group shared by most PUPHAX entities.
    /// </summary>
    public string KIHIRDETES_ID { get; set; } = default!;
    public string BEJEGYZES_DT { get; set; } = default!;
    public string TORLES_DT { get; set; } = default!;
    public string MUVELETI_KOD { get; set; } = default!;
    public string MEGISMERHETOSEG { get; set; } = default!;

    public void Configure(EntityTypeBuilder<PUPHAX_TERMEK> builder)
    {
    }
}
