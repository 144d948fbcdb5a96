/*
 * Maps a lookup row with an integer key and two pairs of code and name text columns. The class
 * also serves as its own EF Core configuration.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class ELUKER_SUPPLYTYPES : IEntityTypeConfiguration<ELUKER_SUPPLYTYPES>
    {
        [Key]
        public int ID_ELUKER_SUPPLYTYPES { get; set; }
        public string CODE { get; set; }
        public string NAME { get; set; }
        public string KOD { get; set; }
        public string NEV { get; set; }
        public string CAN_TERRITORIAL_CARE { get; set; }
        public void Configure(EntityTypeBuilder<ELUKER_SUPPLYTYPES> builder)
        {
            // UseIdentityColumn makes SQL Server generate the key on insert, so new rows leave it
            // at 0 and read the assigned value back after saving.
            builder.Property(t => t.ID_ELUKER_SUPPLYTYPES).UseIdentityColumn();
        }
    }
}
