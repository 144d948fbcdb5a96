/*
 * Maps a row keyed by ID_KEPZETTSEG with no relationships declared; the empty Configure leaves all
 * mapping to conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KEPZETTSEG : IEntityTypeConfiguration<FE_KEPZETTSEG>
    {
        [Key]
        public decimal ID_KEPZETTSEG { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is stored as 0; no foreign key is modelled for it.
        /// </summary>
        public decimal FI_MUNKAVALLALO { get; set; }
        public string JELLEG { get; set; }
        public string NEV { get; set; }
        public DateTime? DATUM { get; set; }
        public void Configure(EntityTypeBuilder<FE_KEPZETTSEG> builder)
        {
        }
    
    }
}
