/*
 * Maps a PUPHAX_EUJOGHOZZAR row keyed by EUPONT_ID that links KATEGORIA_ID, JOGOSULT_ID, SZAKV_ID
 * and KIINT_ID with a JIDOKORLAT value. A separate decimal ID is numbered by the server.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_EUJOGHOZZAR: IEntityTypeConfiguration<PUPHAX_EUJOGHOZZAR>
{
    /// <summary>
    /// The key is a supplied string; ID below is not part of it.
    /// </summary>
    [Key]
    public string EUPONT_ID { get ; set; }

    public string KATEGORIA_ID { get ; set; }


    public string JOGOSULT_ID { get ; set; }

    /// <summary>
    /// Held as text, so any numeric use needs conversion first.
    /// </summary>
    public string JIDOKORLAT { get ; set; }

    public string SZAKV_ID { get ; set; }

    public string KIINT_ID { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public decimal ID { get ; set; }

    public string AZONOSITO { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_EUJOGHOZZAR> builder)
    {
        // An identity on a non-key column: the server fills ID as 1, 2, 3 on insert while
        // EUPONT_ID stays caller-supplied.
        builder.Property(t => t.ID)
                .UseIdentityColumn(1, 1);
    }
}
