/*
 * Maps an anamnesis category with a name, an ordering number and a validity flag.
 * FE_ANAMNEZIS_TIPUS rows refer to its decimal key.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_ANAMNEZIS_KAT : IEntityTypeConfiguration<FE_ANAMNEZIS_KAT>
    {
        [Key]
        public decimal ID_ANAM_KAT { get; set; }
        public string NEV { get; set; }
        public decimal SSZ { get; set; }
        public string ERVENYES { get; set; }

        public void Configure(EntityTypeBuilder<FE_ANAMNEZIS_KAT> builder)
        {
        }
    }
}
