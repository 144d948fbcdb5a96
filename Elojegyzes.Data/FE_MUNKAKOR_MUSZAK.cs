/*
 * Maps a row with a string primary key ID_MUSZAK and two text columns; nothing generates the key,
 * so it has to be set before the row is added.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAKOR_MUSZAK : IEntityTypeConfiguration<FE_MUNKAKOR_MUSZAK>
    {
        [Key]
        public string ID_MUSZAK { get; set; }
        public string NEV { get; set; }
        public string ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_MUNKAKOR_MUSZAK> builder)
        {
        }
    }
}
