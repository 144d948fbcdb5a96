/*
 * Maps a row keyed by the string ID_PSZICH with NEV and ARCHIV; Configure is empty and the key is
 * supplied by the caller.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_MUNKAKOR_PSZICH : IEntityTypeConfiguration<FE_MUNKAKOR_PSZICH>
    {
        [Key]
        public string ID_PSZICH { get; set; }
        public string NEV { get; set; }
        public string ARCHIV { get; set; }
        public void Configure(EntityTypeBuilder<FE_MUNKAKOR_PSZICH> builder)
        {
        }
    }
}
