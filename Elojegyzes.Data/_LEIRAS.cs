/*
 * Entity for _LEIRAS rows: a decimal key generated by a SQL Server identity, the required decimals
 * FI_HISTMINTA and BELSOSRSZ, and a run of string columns. Configure only sets the identity on
 * ID_LEIRAS.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class _LEIRAS : IEntityTypeConfiguration<_LEIRAS>
    {
        [Key]
        public decimal ID_LEIRAS { get; set; }
        public decimal FI_HISTMINTA { get; set; }
        /// <summary>
        /// Non-nullable, so BELSOSRSZ is saved as 0 when it is left unset.
        /// </summary>
        public decimal BELSOSRSZ { get; set; }
        public string LEIRASNEV { get; set; }
        public string FORMATUM { get; set; }
        public string KOTELEZO { get; set; }
        public string KEPLET { get; set; }
        public string MODOSITHATO { get; set; }
        public string LELETVARO { get; set; }
        public string RVARO { get; set; }
        public string AP_NAPLO { get; set; }
        public string GY_VARO { get; set; }
        public string AMBLAP { get; set; }
        public string OBR { get; set; }
        public string OBX { get; set; }
        public string TORZS_ANAM { get; set; }
        public string NAPLOBA { get; set; }
        /// <summary>
        /// FI_KAT is typed as a string, not as a decimal like FI_HISTMINTA.
        /// </summary>
        public string FI_KAT { get; set; }
        public void Configure(EntityTypeBuilder<_LEIRAS> builder)
        {
            builder.Property(t => t.ID_LEIRAS).UseIdentityColumn(1, 1);
        }
    }
}
