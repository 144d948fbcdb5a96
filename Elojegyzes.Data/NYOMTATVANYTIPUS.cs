/*
 * Maps rows keyed by the required SZOVEG string, with an optional TIPUS and a required SZURES.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class NYOMTATVANYTIPUS : IEntityTypeConfiguration<NYOMTATVANYTIPUS>
    {
        [Key]
        public string SZOVEG { get; set; } = null!;
        public string? TIPUS { get; set; }
        public string SZURES { get; set; } = null!;
        /// <summary>
        /// ID is neither the key nor configured as identity, so it is an ordinary column that the
        /// caller sets.
        /// </summary>
        public int ID { get; set; }

        public void Configure(EntityTypeBuilder<NYOMTATVANYTIPUS> builder)
        {
        }
    }
}
