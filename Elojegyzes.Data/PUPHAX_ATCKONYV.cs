/*
 * Maps a PUPHAX_ATCKONYV row keyed by the ATC string. Every other column except ID is text,
 * including BEJEGYZES_DT and TORLES_DT.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_ATCKONYV: IEntityTypeConfiguration<PUPHAX_ATCKONYV>
{
    [Key]
    public string ATC { get ; set; }

    public string MEGNEV { get ; set; }

    public string ANGOL { get ; set; }

    public string HATOANYAG { get ; set; }

    public decimal ID { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    /// <summary>
    /// Stored as text, so EF performs no date conversion and ordering compares characters.
    /// </summary>
    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_ATCKONYV> builder)
    {
        // ID is not the key, yet the server assigns it as an identity, so callers supply only ATC.
        builder.Property(t => t.ID)
                .UseIdentityColumn(1, 1);
    }
}
