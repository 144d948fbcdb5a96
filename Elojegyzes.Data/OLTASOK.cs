/*
 * Maps OLTASOK rows under a database-generated ID_OLTASOK. FI_BETEG is the one non-key column that
 * cannot be null, and every other column is optional. The namespace is file-scoped, which changes
 * nothing in the mapping.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class OLTASOK : IEntityTypeConfiguration<OLTASOK>
{
    [Key]
    public decimal ID_OLTASOK { get; set; }
    /// <summary>
    /// FI_BETEG is a non-nullable decimal, so an unset value is stored as 0, not NULL.
    /// </summary>
    public decimal FI_BETEG { get; set; }

    /// <summary>
    /// Ha leteben en gond, ha 0 volt nen valszeg. az FI_HATOANYAG kozott talalhato a megfelelo
    /// </summary>
    public decimal? FI_ELLEN { get; set; }

    /// <summary>
    /// FI_OLTOANYAG utan
    /// </summary>
    public decimal? FI_HATOANYAG { get; set; }
    public decimal? FI_KEZELO { get; set; }
    public decimal? FI_BEADO { get; set; }
    public decimal? FI_GYOGYSZ { get; set; }
    /// <summary>
    /// DATUM, KOV_DATUM, ELOJEGYZ_DATUM and the other DateTime? columns store NULL when unset.
    /// </summary>
    public DateTime? DATUM { get; set; }

    /// <summary>
    /// Kötelező / Ajánlott / Opcionális
    /// </summary>
    public string? MUNKAKORHOZ { get; set; }
    public string? OLTOANYAG { get; set; }
    public string? HATOANYAG { get; set; }
    public decimal? SOR { get; set; }
    public string? GYSZAM { get; set; }
    public DateTime? KOV_DATUM { get; set; }
    public DateTime? ELOJEGYZ_DATUM { get; set; }
    public string? LEIRAS { get; set; }
    public string? UTI_CEL { get; set; }
    public DateTime? UTAZAS_IDEJE { get; set; }
    public decimal? UTAZAS_HOSSZA { get; set; }
    public DateTime? MODDATUM { get; set; }
    public decimal? fe_vizsgalat { get; set; }
    public string? TALCA { get; set; }
    public string? AMPULLA_SZAMA { get; set; }
    public string? AMPULLA_RESZ { get; set; }
    public string? BEADAS { get; set; }
    public string? REAKCIO { get; set; }
    public string? COVID { get; set; }
    public string? LEZART { get; set; }
    public decimal? FI_KART { get; set; }
    /// <summary>
    /// ID_OLTASOK_II is a plain nullable column; nothing here ties it to ID_OLTASOK.
    /// </summary>
    public decimal? ID_OLTASOK_II { get; set; }
    public string? KOCKAZAT { get; set; }
    public string? REAKCIO_VOLT { get; set; }
    public string? BEADAS_MODJA { get; set; }
    public string? UTO_GONDOZAS { get; set; }
    public string? ARCHIV { get; set; }
    /// <summary>
    /// ARCHIV, TOROL_DATUM and FI_TORLO are independent nullable columns; no rule here sets them
    /// together.
    /// </summary>
    public DateTime? TOROL_DATUM { get; set; }
    public decimal? FI_TORLO { get; set; }
    public string? HELYSZIN { get; set; }
    public decimal? DB { get; set; }
    public decimal? FI_MUNKAKOR { get; set; }

    public void Configure(EntityTypeBuilder<OLTASOK> builder)
    {
        // Identity seed 1, step 1: leave ID_OLTASOK at 0 when adding, and SQL Server assigns 1, 2,
        // 3 in insert order.
        builder.Property(t => t.ID_OLTASOK).UseIdentityColumn(1, 1);
    }
}
