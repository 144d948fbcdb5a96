/*
 * Entity for rows with an int key plus MEGNEV and ARCHIV strings. With Configure empty, EF's
 * convention of generating int key values on add applies to ID_EGYSEG_TULAJDONSAGOK.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
  public class EGYSEG_TULAJDONSAGOK : IEntityTypeConfiguration<EGYSEG_TULAJDONSAGOK>
  {
    [Key]
    public int ID_EGYSEG_TULAJDONSAGOK { get; set; }
    public string? MEGNEV { get; set; }
    public string? ARCHIV { get; set; }

    public void Configure(EntityTypeBuilder<EGYSEG_TULAJDONSAGOK> builder)
    {
    }
  }
}
