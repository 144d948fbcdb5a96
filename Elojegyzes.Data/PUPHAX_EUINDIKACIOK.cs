/*
 * Maps a PUPHAX_EUINDIKACIOK row keyed by ID that holds an EUPONT_ID, an NDX value, a LEIRAS text
 * and the shared announcement and status columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_EUINDIKACIOK: IEntityTypeConfiguration<PUPHAX_EUINDIKACIOK>
{
    [Key]
    public string ID { get ; set; }

    public string EUPONT_ID { get ; set; }

    /// <summary>
    /// Stored as a string, so ordering by NDX is by text: "10" sorts before "9".
    /// </summary>
    public string NDX { get ; set; }

    public string LEIRAS { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_EUINDIKACIOK> builder)
    {
    }
}
