/*
 * Maps a PUPHAX_BNOHOZZAR row keyed by EUPONT_ID in which every column is a string; Configure adds
 * no mapping.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_BNOHOZZAR: IEntityTypeConfiguration<PUPHAX_BNOHOZZAR>
{
    /// <summary>
    /// A string key is never generated by EF Core, so each row must carry its own EUPONT_ID.
    /// </summary>
    [Key]
    public string EUPONT_ID { get ; set; }

    public string BNO_ID { get ; set; }

    public string GENKEY { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    /// <summary>
    /// Date-like values are kept as strings and are not converted on read or write.
    /// </summary>
    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_BNOHOZZAR> builder)
    {
    }
}
