/*
 * Maps a small table with a database-generated decimal key and two text columns, MEGNEV and
 * ARCHIV.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_SZUROVIZSGALAT : IEntityTypeConfiguration<FE_SZUROVIZSGALAT>
    {
        [Key]
        public decimal ID_SZURO_VIZSG { get; set; }
        public string MEGNEV { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<FE_SZUROVIZSGALAT> builder)
        {
            // When this configuration is applied, the key becomes an identity with seed 1 and step
            // 1, so inserts get 1, 2, 3 in turn. Leave the key at 0 so EF Core lets the database
            // assign it.
            builder.Property(t => t.ID_SZURO_VIZSG).UseIdentityColumn(1, 1);
        }
    }
}
