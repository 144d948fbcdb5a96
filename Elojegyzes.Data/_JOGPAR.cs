/*
 * Entity for _JOGPAR rows with two string properties, IF_MODUL and ID_JOGPAR, both marked [Key],
 * and the string columns JOGPARNEV and AKTIV. Configure adds no key setup of its own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _JOGPAR : IEntityTypeConfiguration<_JOGPAR>
    {
        [Key]
        public string IF_MODUL { get; set; }
        [Key]
        public string ID_JOGPAR { get; set; }
        public string JOGPARNEV { get; set; }
        public string AKTIV { get; set; }
        public void Configure(EntityTypeBuilder<_JOGPAR> builder)
        {
        }
    }
}
