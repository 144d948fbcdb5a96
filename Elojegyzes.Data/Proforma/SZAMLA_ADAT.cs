/*
 * Maps a row with a decimal identity key (seed 1, step 1), one optional decimal column and six
 * string columns. Nothing beyond the key's identity is configured.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities.Proforma
{
    public class SZAMLA_ADAT : IEntityTypeConfiguration<SZAMLA_ADAT>
    {
        [Key]
        public decimal ID { get; set; }
        /// <summary>
        /// Nullable, so a row can be stored without this value.
        /// </summary>
        public decimal? FI_KEZELO { get; set; }
        public string NEV { get; set; }
        public string VAROS { get; set; }
        public string UTCA { get; set; }
        public string ADOSZAM { get; set; }
        public string SZAMLASZAM { get; set; }
        public string BANK { get; set; }

        public void Configure(EntityTypeBuilder<SZAMLA_ADAT> builder)
        {
            builder.Property(t => t.ID)
                                .UseIdentityColumn(1, 1);
        }
    }
}
