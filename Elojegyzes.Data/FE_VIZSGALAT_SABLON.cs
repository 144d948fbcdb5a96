/*
 * Maps a table of optional text columns grouped under a required ID_EGYSEG value, with a
 * database-generated key. Its first twelve text columns share their names with FE_VIZSGALAT_TEXT,
 * and VIZUS, HALLAS and VIZELET also appear on FE_VIZSGALAT, but no code here copies values
 * between these types.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class FE_VIZSGALAT_SABLON : IEntityTypeConfiguration<FE_VIZSGALAT_SABLON>
    {
        [Key]
        public decimal ID_FE_V_SABLON { get; set; }
        public decimal ID_EGYSEG { get; set; }
        public string PANASZ { get; set; }
        public string BOR { get; set; }
        public string MIRIGY { get; set; }
        public string CSONT { get; set; }
        public string SZAJ { get; set; }
        public string FOGAZAT { get; set; }
        public string TUDO { get; set; }
        public string SZIV { get; set; }
        public string ERRENDSZER { get; set; }
        public string HAS { get; set; }
        public string IDEG { get; set; }
        public string KIEG { get; set; }
        public string VIZUS { get; set; }
        public string HALLAS { get; set; }
        public string VIZELET { get; set; }
        public string MEGNEV { get; set; }
        public void Configure(EntityTypeBuilder<FE_VIZSGALAT_SABLON> builder)
        {
            // Once applied, this makes the key an identity starting at 1 in steps of 1. Leave it
            // at 0 on insert and read it after SaveChanges.
            builder.Property(t => t.ID_FE_V_SABLON).UseIdentityColumn(1, 1);
        }
    }
}
