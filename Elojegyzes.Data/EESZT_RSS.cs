/*
 * Maps rows to an EF Core entity whose int key is an identity column; the key is int rather than
 * decimal, and the remaining fields are strings and one nullable date, all mapped by convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public partial class EESZT_RSS : IEntityTypeConfiguration<EESZT_RSS>
    {
        [Key]
        public int ID_EESZT_RSS { get; set; }
        public string ID { get; set; }
        public DateTime? PUBLISHDATE { get; set; }
        public string LINK { get; set; }
        public string TITLE { get; set; }
        public string SUMMARY { get; set; }
        public string AKTIV { get; set; }
        public string SUMMARY_TEXT { get; set; }

        public void Configure(EntityTypeBuilder<EESZT_RSS> builder)
        {
            builder.Property(t => t.ID_EESZT_RSS).UseIdentityColumn();
        }
    }
}
