/*
 * Maps a remark header with subject, binary text, type and creation and modification times.
 * EszrevetelekTetel and EszrevetelekKulsoAnyag rows refer to its integer Id.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class Eszrevetelek : IEntityTypeConfiguration<Eszrevetelek>
    {
        [Key]
        public int Id { get; set; }
        /// <summary>
        /// Three optional decimal references, each independent, so any combination may be null.
        /// </summary>
        public decimal? Fi_nyito { get; set; }
        public decimal? Fi_modosito { get; set; }
        public decimal? Fi_lezaro { get; set; }
        public string? Targy { get; set; }
        public byte[]? Szoveg { get; set; }
        public string Tipus { get; set; }
        public DateTime CreaDatum {  get; set; }
        public DateTime ModDatum { get; set; }

        public void Configure(EntityTypeBuilder<Eszrevetelek> builder)
        {
            // Id is a database identity column that child rows store after insert.
            builder.Property(t => t.Id).UseIdentityColumn();
        }
    }
}
