/*
 * Maps a PUPHAX_CEGEK row with a name, an ERV_KEZD–ERV_VEGE validity pair and the shared
 * announcement and status columns, all as strings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class PUPHAX_CEGEK: IEntityTypeConfiguration<PUPHAX_CEGEK>
{
    [Key]
    public string ID { get ; set; }

    public string NEV { get ; set; }

    /// <summary>
    /// Validity bounds are strings, so EF applies no date conversion to them.
    /// </summary>
    public string ERV_KEZD { get ; set; }

    public string ERV_VEGE { get ; set; }

    public string KIHIRDETES_ID { get ; set; }

    public string BEJEGYZES_DT { get ; set; }

    public string TORLES_DT { get ; set; }

    public string MUVELETI_KOD { get ; set; }

    public string MEGISMERHETOSEG { get ; set; }

    public void Configure(EntityTypeBuilder<PUPHAX_CEGEK> builder)
    {
    }
}
