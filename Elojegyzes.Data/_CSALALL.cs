/*
 * Entity for _CSALALL rows: a decimal key ID_CSALALL and two string columns. Configure adds
 * nothing, so the mapping rests on the [Key] attribute and on EF Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _CSALALL : IEntityTypeConfiguration<_CSALALL>
    {
        [Key]
        public decimal ID_CSALALL { get; set; }
        public string KOD { get; set; }
        public string CSALALLNEV { get; set; }
        public void Configure(EntityTypeBuilder<_CSALALL> builder)
        {
        }
    }
}
