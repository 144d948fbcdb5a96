/*
 * Entity for menu entries per If_egyseg, with ParentId, MenuName, MenuType, MenuIcon, Action, an
 * int Sorrend and Modul.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
  public class EgysegMenuSzerk : IEntityTypeConfiguration<EgysegMenuSzerk>
  {
    /// <summary>
    /// There is no [Key] here and Configure is empty, so EF's convention picks Id as the key.
    /// Because it is an int key, its values are generated on add.
    /// </summary>
    public int Id { get; set; }
    public string? If_menu { get; set; }
    public decimal If_egyseg { get; set; }
    public string? Tipus { get; set; }
    public string? ParentId { get; set; }
    public string? MenuName { get; set; }
    public string? MenuType { get; set; }
    public string? MenuIcon { get; set; }
    public string? Action { get; set; }
    public int Sorrend { get; set; }
    public string? Modul { get; set; }
    public string? IF_PARAM { get; set; }

    public void Configure(EntityTypeBuilder<EgysegMenuSzerk> builder)
    {
    }
  }
}
