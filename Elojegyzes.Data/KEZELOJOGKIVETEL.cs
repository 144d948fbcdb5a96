using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    /// <summary>
    /// Rows are keyed only by the generated ID, so the same FI_KEZELO, FI_EGYSEG and IF_JOGPAR
    /// combination can be stored more than once.
    /// </summary>
    public class KEZELOJOGKIVETEL : IEntityTypeConfiguration<KEZELOJOGKIVETEL>
    {
        [Key]
        public int ID {  get; set; }

        /// <summary>
        /// Kezelo száma
        /// </summary>
        public decimal FI_KEZELO { get; set; }

        /// <summary>
        /// Egység száma
        /// </summary>
        public decimal FI_EGYSEG { get; set; }

        /// <summary>
        /// Módosító azonosító
        /// </summary>
        public decimal FI_MODOSITO { get; set; }

        /// <summary>
        /// Modulazonosító
        /// </summary>
        public string IF_MODUL { get; set; } = null!;

        /// <summary>
        /// Jogosultsagi parancs kulcsa
        /// </summary>
        public string IF_JOGPAR { get; set; } = null!;

        /// <summary>
        /// Modositás dátuma
        /// </summary>
        public DateTime DATUM { get; set; }

        public void Configure(EntityTypeBuilder<KEZELOJOGKIVETEL> builder)
        {
                // Seed 1, step 1; leave ID at 0 on insert so SQL Server assigns 1, 2, 3 and so on.
                builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
    }
}
