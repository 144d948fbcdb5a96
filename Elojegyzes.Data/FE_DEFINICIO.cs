using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Display text of a coded value, looked up by (table, column, value).
/// </summary>
public class FE_DEFINICIO : IEntityTypeConfiguration<FE_DEFINICIO>
{
    public string DEFTABLE { get; set; }
    public string DEFCOL { get; set; }
    public string VALUE { get; set; }
    public string MEGNEVEZES { get; set; }
    public void Configure(EntityTypeBuilder<FE_DEFINICIO> builder)
    {
        builder.HasKey(t => new { t.DEFTABLE, t.DEFCOL, t.VALUE });
    }
}
