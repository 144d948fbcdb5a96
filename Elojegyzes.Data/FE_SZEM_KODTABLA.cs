/*
 * Maps a two-column row whose primary key is the text KOD, which callers must set, since nothing
 * generates it and a null key cannot be tracked.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_SZEM_KODTABLA : IEntityTypeConfiguration<FE_SZEM_KODTABLA>
    {
        [Key]
        public  string KOD { get; set; }
        public string ARCHIV { get; set; }

        public void Configure(EntityTypeBuilder<FE_SZEM_KODTABLA> builder)
        {
        }
    }
}
