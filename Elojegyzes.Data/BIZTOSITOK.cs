using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class BIZTOSITOK : IEntityTypeConfiguration<BIZTOSITOK>
{
    /// <summary>
    /// ID_BIZTOSITOK
    /// </summary>
    [Key]
    public decimal ID_BIZTOSITOK { get; set; }

    /// <summary>
    /// MEGNEV
    /// </summary>
    public string MEGNEV { get; set; }

    /// <summary>
    /// ARCHIV
    /// </summary>
    public string ARCHIV { get; set; }

    /// <summary>
    /// MOD_SOR
    /// </summary>
    public string MOD_SOR { get; set; }

    /// <summary>
    /// TOLT_SOR
    /// </summary>
    public string TOLT_SOR { get; set; }

    /// <summary>
    /// TOLT_SZOV
    /// </summary>
    public string TOLT_SZOV { get; set; }


    public void Configure(EntityTypeBuilder<BIZTOSITOK> builder)
    {
        // SQL Server assigns ID_BIZTOSITOK as whole numbers from 1. A new instance keeps 0 until
        // SaveChanges writes the generated value back.
        builder.Property(t => t.ID_BIZTOSITOK).UseIdentityColumn(1, 1);
    }
}
