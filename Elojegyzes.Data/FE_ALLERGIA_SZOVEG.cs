/*
 * Maps one binary allergy text per worker. Because IF_MUNKAVALLALO is the key, at most one row
 * exists for each worker value.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_ALLERGIA_SZOVEG : IEntityTypeConfiguration<FE_ALLERGIA_SZOVEG>
    {
        [Key]
        public decimal IF_MUNKAVALLALO { get; set; }

        public byte[]? ALLERGIA { get; set; }

        public void Configure(EntityTypeBuilder<FE_ALLERGIA_SZOVEG> builder)
        {

        }
    }
}
