/*
 * Maps rows with a required FI_VED_FELSZ_TIP decimal, optional FI_UZEM and FI_MUNKAKOR values,
 * KOTELEZO text and a pair of optional dates. Configure is empty and no relationships are
 * declared, so this model checks none of these numbers against another table.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_VEDOFELSZERELES : IEntityTypeConfiguration<FE_VEDOFELSZERELES>
    {
        [Key]
        public decimal ID_VEDOFELSZ { get; set; }
        public decimal FI_VED_FELSZ_TIP { get; set; }
        public decimal? FI_UZEM { get; set; }
        public decimal? FI_MUNKAKOR { get; set; }
        public string KOTELEZO { get; set; }
        public DateTime? idoszak_e { get; set; }
        public DateTime? idoszak_v { get; set; }
        public void Configure(EntityTypeBuilder<FE_VEDOFELSZERELES> builder)
        {
        }
    }
}
