/*
 * Maps an allergy entry linking an optional allergy reference and worker reference to two binary
 * text columns.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_ALLERGIA : IEntityTypeConfiguration<FE_ALLERGIA>
    {
        [Key]
        public decimal ID_ALLERG { get; set; }

        public decimal? FI_ALLERGIA { get; set; }

        public decimal? FI_MUNKAVALLALO { get; set; }

        /// <summary>
        /// Both binary columns are nullable, so an entry may carry either text or none.
        /// </summary>
        public byte[]? LEIRAS { get; set; }
        public byte[]? allergia { get; set; }

        public void Configure(EntityTypeBuilder<FE_ALLERGIA> builder)
        {
        }
    }
}
