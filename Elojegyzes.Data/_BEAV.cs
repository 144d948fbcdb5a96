/*
 * Maps a row keyed by ID_BEAV, made an IDENTITY(1,1) column in Configure, with text codes and
 * names, a required decimal NEMETPONT and an optional decimal PERC.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class _BEAV : IEntityTypeConfiguration<_BEAV>
    {
        [Key]
        public decimal ID_BEAV { get; set; }
        public string BEAVKOD { get; set; }
        public string BEAVNEV { get; set; }
        /// <summary>
        /// NEMETPONT is non-nullable, so an unset value is stored as 0. PERC is nullable, so a
        /// missing value stays null and any arithmetic on it must handle that.
        /// </summary>
        public decimal NEMETPONT { get; set; }
        public string BEAVERV { get; set; }
        public string FEKVOKOD { get; set; }
        public string JELENTHETO { get; set; }
        public string MOD_SOR { get; set; }
        public string TOLT_SOR { get; set; }
        public string TOLT_SZOV { get; set; }
        public decimal? PERC { get; set; }

        public void Configure(EntityTypeBuilder<_BEAV> builder)
        {
            builder.Property(t => t.ID_BEAV).UseIdentityColumn(1, 1);
        }
    }
}
