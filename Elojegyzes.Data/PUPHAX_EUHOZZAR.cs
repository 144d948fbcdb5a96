/*
 * Maps a PUPHAX_EUHOZZAR row keyed by KATEGTAM_ID that also holds EUPONT_ID, AZONOSITO and the
 * shared announcement and status columns as text.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_EUHOZZAR: IEntityTypeConfiguration<PUPHAX_EUHOZZAR>
{
    /// <summary>
    /// The string key is not value-generated, so KATEGTAM_ID must be set before insert.
    /// </summary>
    [Key]
    public string KATEGTAM_ID { get; set; }

    public string EUPONT_ID { get; set; }

    public string KIHIRDETES_ID { get; set; }

    public string BEJEGYZES_DT { get; set; }

    public string TORLES_DT { get; set; }

    public string MUVELETI_KOD { get; set; }

    public string MEGISMERHETOSEG { get; set; }

    public string AZONOSITO { get; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_EUHOZZAR> builder)
    {
    }
}
