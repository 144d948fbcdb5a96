/*
 * Entity for _JELCSOP rows: a decimal key ID_JELCSOP with no identity requested, because Configure
 * is empty, and the string columns JELCSOPNEV, MOD_SOR and TOLT_SOR.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _JELCSOP : IEntityTypeConfiguration<_JELCSOP>
    {
        [Key]
        public decimal ID_JELCSOP { get; set; }
        public string JELCSOPNEV { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public void Configure(EntityTypeBuilder<_JELCSOP> builder)
        {
        }
    }
}
