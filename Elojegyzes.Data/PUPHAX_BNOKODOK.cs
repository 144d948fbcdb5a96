/*
 * Maps a PUPHAX_BNOKODOK row keyed by the string ID, holding KOD, LEIRAS and the shared
 * announcement and status columns, all as text.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_BNOKODOK: IEntityTypeConfiguration<PUPHAX_BNOKODOK>
{
    /// <summary>
    /// Not generated by EF Core, so the value must come with the data being saved.
    /// </summary>
    [Key]
    public string ID { get ; set; }

    public string KOD { get ; set; }

    public string LEIRAS { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_BNOKODOK> builder)
    {
    }
}
