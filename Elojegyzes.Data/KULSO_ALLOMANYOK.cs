using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    /// <summary>
    /// Every column except ID, DATUM and ID_FILE is nullable.
    /// </summary>
    public class KULSO_ALLOMANYOK : IEntityTypeConfiguration<KULSO_ALLOMANYOK>
    {
        /// <summary>
        /// Not the key: [Key] on ID_FILE overrides the name convention that would pick ID, yet ID
        /// is still filled by the identity set in Configure.
        /// </summary>
        public decimal ID { get; set; }
        public decimal? FI_EGYSEG { get; set; }
        public decimal? FI_BETEG { get; set; }
        public decimal? FI_KEZELO { get; set; }
        public decimal? FI_HISTORY { get; set; }
        public decimal? FI_VIZSKER { get; set; }

        /// <summary>
        /// A digkép/allomány neve 
        /// </summary>
        public string? MEGNEV { get; set; }
        /// <summary>
        /// Required; an unset DATUM is saved as DateTime.MinValue, not null.
        /// </summary>
        public DateTime DATUM { get; set; }
        public string? TIPUS { get; set; }

        /// <summary>
        /// Törlést végző kezelő
        /// </summary>
        public decimal? FI_KEZELO_TOROL { get; set; }

        /// <summary>
        /// Törlés dátuma
        /// </summary>
        public DateTime? DATUM_TORLES { get; set; }
        public string? ARCHIV { get; set; }

        /// <summary>
        /// Ha kulso honlapra kiteszi publikalasra akkor a feltöltött file-ra való hivatkozás
        /// </summary>
        public string? KULSO_FILE { get; set; }

        /// <summary>
        /// I - Idegentől származó dokumentum
        /// </summary>
        public string? IDEGEN { get; set; }

        /// <summary>
        /// I - Publikalható, N - Nem publikálható
        /// </summary>
        public string? PUBLIKALHATO { get; set; }

        /// <summary>
        /// I - Publikalt, N - Nem publikalt
        /// </summary>
        public string? PUBLIKALT { get; set; }

        /// <summary>
        /// Publikálási periódus kezdete
        /// </summary>
        public DateTime? PUBLIKALAS_KEZD_DATUMA { get; set; }

        /// <summary>
        /// Publikálási periódus vége
        /// </summary>
        public DateTime? PUBLIKALAS_VEGE_DATUMA { get; set; }

        /// <summary>
        /// Az allomány tipusa, ha csatolas
        /// </summary>
        public string? MIME_TYPE { get; set; }

        /// <summary>
        /// A csatolt állomány mérete
        /// </summary>
        public decimal? MERET { get; set; }

        /// <summary>
        /// Megjegyzés a fájlhoz
        /// </summary>
        public string? MEGJEGYZES { get; set; }

        /// <summary>
        /// Megjegyzést tevő kezelő
        /// </summary>
        public decimal? FI_KEZELO_MEGJ { get; set; }

        /// <summary>
        /// Mastere esetén kapcsolat a keretrendszer egyik elemével
        /// </summary>
        public decimal? FI_KULSO_ALLOMANYOK_FEJ { get; set; }
        public DateTime? MEGJ_DATUM { get; set; }

        /// <summary>
        /// A Guid key left empty is filled by EF Core on Add with a sequential value for SQL
        /// Server, so callers need not set it.
        /// </summary>
        [Key]
        public Guid ID_FILE { get; set; }

        /// <summary>
        /// őweb webservice-en történő feltöltés esetén a fájl tartalma
        /// </summary>
        public byte[]? szoveg { get; set; }
        public string? JELZES { get; set; }
        public string? SPECI { get; set; }

        public void Configure(EntityTypeBuilder<KULSO_ALLOMANYOK> builder)
        {

            // The identity lies on a non-key column; leave ID at 0 on insert and read the database
            // value after SaveChanges.
            builder.Property(t => t.ID).UseIdentityColumn(1, 1);
        }
    }
}
