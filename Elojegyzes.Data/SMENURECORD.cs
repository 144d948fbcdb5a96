using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Menu tree: PARENT holds the parent row's UNID, VOLN the order within a level.
/// </summary>
public class SMENURECORD : IEntityTypeConfiguration<SMENURECORD>
{
    [Key]
    public string UNID { get; set; }
    public string PARENT { get; set; }
    public decimal? FI_EGYSEG { get; set; }
    public string LEIRAS { get; set; }
    public string LINK_ { get; set; }
    public decimal? VOLN { get; set; }
    public void Configure(EntityTypeBuilder<SMENURECORD> builder)
    {
    }
}
