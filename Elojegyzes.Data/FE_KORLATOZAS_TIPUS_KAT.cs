/*
 * Maps a row whose primary key is the string KAT, so callers must set it before adding, since a
 * null key cannot be tracked by EF Core.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_KORLATOZAS_TIPUS_KAT : IEntityTypeConfiguration<FE_KORLATOZAS_TIPUS_KAT>
    {
        [Key]
        public string KAT { get; set; }
        public string NEV { get; set; }
        public string ERVENYES { get; set; }

        public void Configure(EntityTypeBuilder<FE_KORLATOZAS_TIPUS_KAT> builder)
        {

        }
    }
}
