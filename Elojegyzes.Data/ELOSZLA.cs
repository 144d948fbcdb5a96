/*
 * Maps an ELOSZLA row with a name, a validity range, optional extra identifiers and an optional
 * KEDVEZMENY amount. Configure only makes the key database-generated.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ELOSZLA: IEntityTypeConfiguration<ELOSZLA>
{
    [Key]
    public decimal ID_ELOSZLA { get; set; }

    public string MEGNEV { get; set; }


    /// <summary>
    /// A non-nullable DateTime, so ERV_TOL is a required column; ERV_IG may stay null.
    /// </summary>
    public DateTime ERV_TOL { get; set; }

    public DateTime? ERV_IG { get; set; }

    public string? ARCHIV { get; set; }

    public decimal? FI_EGYSEG { get; set; }

    public decimal? FI_TESTID { get; set; }

    public decimal? KEDVEZMENY { get; set; }

    public string? MEGNEV_NAV { get; set; }

    public decimal? ID_ELOSZLA_NEW { get; set; }

    public decimal? FI_PAVILON { get; set; }

    public decimal? FI_ELOSZLA_CSOPORT { get; set; }

    public void Configure(EntityTypeBuilder<ELOSZLA> builder)
    {
        // EF Core does not generate decimal keys by convention, so this call is what makes SQL
        // Server assign them: the first row gets 1, the next 2. Leave ID_ELOSZLA at 0 when adding
        // so EF omits it from the INSERT.
        builder.Property(t => t.ID_ELOSZLA)
                .UseIdentityColumn(1, 1);
    }
}
