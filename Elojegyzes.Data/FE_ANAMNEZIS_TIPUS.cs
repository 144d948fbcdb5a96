/*
 * Maps an anamnesis type inside a category with a name, an ordering number and a validity flag.
 * The caller supplies the key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Elojegyzes.Data.Entities
{
    public class FE_ANAMNEZIS_TIPUS : IEntityTypeConfiguration<FE_ANAMNEZIS_TIPUS>
    {
        [Key]
        public decimal ID_ANAM_TIP { get; set; }
        /// <summary>
        /// Non-nullable decimal matching FE_ANAMNEZIS_KAT.ID_ANAM_KAT, so each type belongs to a
        /// category value.
        /// </summary>
        public decimal FI_ANAM_KAT { get; set; }
        public string NEV { get; set; }
        public decimal SSZ { get; set; }
        public string ERVENYES { get; set; }

        public void Configure(EntityTypeBuilder<FE_ANAMNEZIS_TIPUS> builder)
        {
        }
    }
}
