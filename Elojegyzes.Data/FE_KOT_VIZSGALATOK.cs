/*
 * Maps a row keyed by ID_KOT_VIZSG, which Configure turns into a database identity column; the
 * remaining columns are plain values with no declared relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KOT_VIZSGALATOK : IEntityTypeConfiguration<FE_KOT_VIZSGALATOK>
    {
        [Key]
        public decimal ID_KOT_VIZSG { get; set; }
        public string FI_KOD { get; set; }
        public decimal? FI_MUNKAVALLALO { get; set; }
        public decimal? FI_VIZSGALAT { get; set; }
        /// <summary>
        /// Non-nullable, unlike its neighbours, so a row added without it stores 0.
        /// </summary>
        public decimal FI_KEZELO { get; set; }
        public DateTime? ELVEGZ_DATUM { get; set; }
        public DateTime? KOV_DATUM { get; set; }
        public DateTime? MODDATUM { get; set; }

        public void Configure(EntityTypeBuilder<FE_KOT_VIZSGALATOK> builder)
        {
            builder.Property(t => t.ID_KOT_VIZSG).UseIdentityColumn(1);
        }
        
    }
}
