/*
 * Maps a PDF row storing file content in szoveg together with name, MIME type, size, publication
 * flags and window, and note fields. Configure makes ID_PDF an identity column and lets the server
 * supply ID_FILE.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PDF: IEntityTypeConfiguration<PDF>
{
    [Key]
    public decimal ID_PDF { get; set; }

    public decimal? FI_HISTORY { get; set; }

    public decimal? FI_VIZSKER { get; set; }

    public string? MEGNEV { get; set; }

    public decimal? FI_KEZELO { get; set; }

    public string? FILENEV { get; set; }

    /// <summary>
    /// Required DateTime, and nothing here sets it, so callers must fill it before saving.
    /// </summary>
    public DateTime MODDATUM { get; set; }

    /// <summary>
    /// Publication state is held as nullable strings, not bools, alongside an optional start and
    /// end.
    /// </summary>
    public string? PUBLIKALHATO { get; set; }

    public DateTime? PUBLIKALAS_KEZD_DATUMA { get; set; }

    public DateTime? PUBLIKALAS_VEGE_DATUMA { get; set; }

    public string? PUBLIKALT { get; set; }

    public string? MIME_TYPE { get; set; }

    public decimal? MERET { get; set; }

    public string? MEGJEGYZES { get; set; }

    public decimal? FI_KEZELO_MEGJ { get; set; }

    public DateTime? MEGJ_DATUM { get; set; }

    /// <summary>
    /// Filled by the NEWID() default in Configure when left at its CLR default on insert.
    /// </summary>
    public Guid ID_FILE { get; set; }

    /// <summary>
    /// Holds the raw file bytes on the row itself.
    /// </summary>
    public byte[] szoveg { get; set; }

    public decimal? FI_FEKVMUT { get; set; }

    public void Configure(EntityTypeBuilder<PDF> builder)
    {
        // EF Core does not generate decimal keys by convention; this makes the server assign 1, 2,
        // 3 on insert.
        builder.Property(t => t.ID_PDF)
                .UseIdentityColumn(1, 1);

        // NEWID() is SQL Server's GUID generator, so each inserted row receives a fresh value
        // without client code.
        builder.Property(t => t.ID_FILE)
                .HasDefaultValueSql("NEWID()");
    }
}
