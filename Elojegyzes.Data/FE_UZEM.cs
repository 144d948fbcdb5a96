/*
 * An EF Core entity keyed by ID_UZEM, with a required FI_TELEPHELY value and optional name, code,
 * date and SAP_ORGEH columns. Only ID_UZEM is unique, so several rows may share one FI_TELEPHELY.
 * Configure adds no settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_UZEM : IEntityTypeConfiguration<FE_UZEM>
    {
        [Key]
        public decimal ID_UZEM { get; set; }
        public decimal FI_TELEPHELY { get; set; }
        public string NEV { get; set; }
        public string FI_KOD { get; set; }
        public DateTime? ervenyes_e { get; set; }
        public DateTime? ervenyes_v { get; set; }
        public decimal? SAP_ORGEH { get; set; }
        public string IDEGEN_KOD { get; set; }
        public void Configure(EntityTypeBuilder<FE_UZEM> builder)
        {
        }
    }
}
