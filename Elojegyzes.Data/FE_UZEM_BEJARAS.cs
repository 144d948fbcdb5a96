/*
 * Maps rows holding an optional FI_UZEM value, a date and a binary SZOVEG payload, under an
 * identity key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_UZEM_BEJARAS : IEntityTypeConfiguration<FE_UZEM_BEJARAS>
    {
        [Key]
        public decimal ID_BEJARAS { get; set; }
        public decimal? FI_UZEM { get; set; }
        /// <summary>
        /// Raw bytes. This class does no encoding or decoding of the content.
        /// </summary>
        public byte[] SZOVEG { get; set; }
        public DateTime? DATUM { get; set; }
        public void Configure(EntityTypeBuilder<FE_UZEM_BEJARAS> builder)
        {
            // Identity with seed 1 and step 1 once applied. New rows should keep the key at 0 so
            // the database fills it.
            builder.Property(t => t.ID_BEJARAS).UseIdentityColumn(1, 1);
        }
    }
}
