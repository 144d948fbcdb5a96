/*
 * Maps a PUPHAX_EUPONTOK row keyed by the string ID, with PONTSZAM, PERJELZES, FELIRAS and
 * MEGJEGYZES text plus the shared announcement and status columns.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_EUPONTOK: IEntityTypeConfiguration<PUPHAX_EUPONTOK>
{
    [Key]
    public string ID { get ; set; }

    /// <summary>
    /// Kept as a string, so numeric ordering needs parsing: as text "10" comes before "9".
    /// </summary>
    public string PONTSZAM { get ; set; }

    public string PERJELZES { get ; set; }

    public string FELIRAS { get ; set; }

    public string MEGJEGYZES { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_EUPONTOK> builder)
    {
    }
}
