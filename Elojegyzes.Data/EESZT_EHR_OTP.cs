/*
 * Maps a row with a decimal identity key, text columns NAME and OTP, a required creation date, an
 * optional use date, and an optional FI_KEZELO reference.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EHR_OTP : IEntityTypeConfiguration<EESZT_EHR_OTP>
    {
        [Key]
        public decimal ID_EESZT_EHR_OTP { get; set; }
        public string? NAME { get; set; }
        public string? OTP { get; set; }
        /// <summary>
        /// CREATE_DATE is non-nullable, so an unset value is saved as DateTime.MinValue; USE_DATE
        /// stays null until set.
        /// </summary>
        public DateTime CREATE_DATE { get; set; }
        public DateTime? USE_DATE { get; set; }
        public decimal? FI_KEZELO { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_EHR_OTP> builder)
        {
           builder.Property(t => t.ID_EESZT_EHR_OTP).UseIdentityColumn();
        }
    }


}
