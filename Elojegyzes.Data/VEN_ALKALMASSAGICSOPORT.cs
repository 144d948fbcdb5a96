/*
 * Entity Framework Core entity with its own type configuration: a decimal identity key and three
 * text columns, KOD, MEGNEVEZES and AKTIV, all plain strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class VEN_ALKALMASSAGICSOPORT : IEntityTypeConfiguration<VEN_ALKALMASSAGICSOPORT>
{
    /// <summary>
    /// ID_VEN_ALKALMASSAGICSOPORT
    /// </summary>
    [Key]
    public decimal ID_VEN_ALKALMASSAGICSOPORT { get; set; }

    /// <summary>
    /// KOD
    /// </summary>
    public string KOD { get; set; }

    /// <summary>
    /// MEGNEVEZES
    /// </summary>
    public string MEGNEVEZES { get; set; }

    /// <summary>
    /// AKTIV
    /// </summary>
    public string AKTIV { get; set; }

    public void Configure(EntityTypeBuilder<VEN_ALKALMASSAGICSOPORT> builder)
    {
        // The database numbers rows from 1 in steps of 1, so the key is left unset when adding a
        // row.
        builder.Property(t => t.ID_VEN_ALKALMASSAGICSOPORT).UseIdentityColumn(1, 1);
    }
}
