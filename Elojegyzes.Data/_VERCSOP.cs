/*
 * Maps _VERCSOP rows with only the string key ID_VERCSOP and VERCSOPNEV. Configure is empty, so
 * the key must be set before saving.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _VERCSOP : IEntityTypeConfiguration<_VERCSOP>
    {
        [Key]
        public string ID_VERCSOP { get; set; }
        public string VERCSOPNEV { get; set; }
        public void Configure(EntityTypeBuilder<_VERCSOP> builder)
        {
        }
    }
}
