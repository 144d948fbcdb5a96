/*
 * Maps a two-column table whose primary key is EVSZAM alone, so each EVSZAM value has at most one
 * row and one required SORSZAM, which is 0 if unset.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_SZERZODES_AZONOSITO_ID : IEntityTypeConfiguration<FE_SZERZODES_AZONOSITO_ID>
    {
        [Key]
        public decimal EVSZAM { get; set; }

        public decimal SORSZAM { get; set; }
        public void Configure(EntityTypeBuilder<FE_SZERZODES_AZONOSITO_ID> builder)
        {
        }
    }
}
