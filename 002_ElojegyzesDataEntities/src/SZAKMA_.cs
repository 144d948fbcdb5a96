using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Table SZAKMA. The class is SZAKMA_ because callers read a SZAKMA column and C# does not allow
/// a member named like its class; the DbSet is still EloDbContext.SZAKMA.
/// </summary>
public class SZAKMA_ : IEntityTypeConfiguration<SZAKMA_>
{
    [Key]
    public decimal ID_SZAKMA { get; set; }
    public string SZAKMA { get; set; }
    public string MEGNEV { get; set; }
    public string JELENTO { get; set; }
    public void Configure(EntityTypeBuilder<SZAKMA_> builder)
    {
        builder.Property(t => t.ID_SZAKMA).UseIdentityColumn(1, 1);
        builder.ToTable("SZAKMA");
    }
}
