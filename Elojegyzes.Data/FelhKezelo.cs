/*
 * Maps a pair of long references linking an FI_KEZELO value to an FI_Felhasznalo value. EF Core
 * convention makes the int Id database-generated.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FelhKezelo : IEntityTypeConfiguration<FelhKezelo>
    {
        [Key]
        public int Id { get; set; }
        public long FI_KEZELO { get; set; }
        public long FI_Felhasznalo { get; set; }

        public void Configure(EntityTypeBuilder<FelhKezelo> builder)
        {
        }
    }
}
