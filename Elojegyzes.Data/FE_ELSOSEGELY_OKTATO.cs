/*
 * Maps an EF Core entity keyed by the decimal ID_FE_ELSOSEGELY_OKTATO. Beside the key it has only
 * nullable columns, three strings and the date SZUL_DATUM, mapped purely through attributes and
 * conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_ELSOSEGELY_OKTATO : IEntityTypeConfiguration<FE_ELSOSEGELY_OKTATO>
    {
        [Key]
        public decimal ID_FE_ELSOSEGELY_OKTATO { get; set; }

        public string? NEV { get; set; }

        public string? ENGEDELYSZAM { get; set; }

        public string? ERVENYES { get; set; }

        public DateTime? SZUL_DATUM { get; set; }

        public void Configure(EntityTypeBuilder<FE_ELSOSEGELY_OKTATO> builder)
        {
        }
    }
}
