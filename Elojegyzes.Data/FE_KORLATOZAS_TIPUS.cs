/*
 * Maps a row keyed by the decimal ID_KORL_TIPUS with four text columns, including KAT; Configure
 * is empty.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KORLATOZAS_TIPUS : IEntityTypeConfiguration<FE_KORLATOZAS_TIPUS>
    {
        [Key]
        public decimal ID_KORL_TIPUS { get; set; }
        /// <summary>
        /// Plain text here; no relationship to another row is declared.
        /// </summary>
        public string KAT { get; set; }
        public string KOD { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }
        public void Configure(EntityTypeBuilder<FE_KORLATOZAS_TIPUS> builder)
        {
            
        }
    }
}
