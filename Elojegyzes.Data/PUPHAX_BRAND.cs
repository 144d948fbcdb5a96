/*
 * Maps a PUPHAX_BRAND row of an ID and NEV plus the shared announcement and status columns, all
 * stored as strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_BRAND: IEntityTypeConfiguration<PUPHAX_BRAND>
{
    [Key]
    public string ID { get ; set; }

    public string NEV { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    /// <summary>
    /// Kept as text, so comparing entries by these needs parsing in the caller.
    /// </summary>
    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_BRAND> builder)
    {
    }
}
