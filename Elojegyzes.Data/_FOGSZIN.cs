/*
 * Holds _FOGSZIN rows keyed by the string KOD, with MEGNEV and ARCHIV. No value is generated, so
 * KOD must be set before adding.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _FOGSZIN : IEntityTypeConfiguration<_FOGSZIN>
    {
        [Key]
        public string KOD { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<_FOGSZIN> builder)
        {
        }
    }
}
