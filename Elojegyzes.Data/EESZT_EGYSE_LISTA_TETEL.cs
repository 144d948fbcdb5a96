/*
 * Maps an item row that points by decimal value at a list row and holds four optional text
 * columns; the key is database-generated.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class EESZT_EGYSE_LISTA_TETEL: IEntityTypeConfiguration<EESZT_EGYSE_LISTA_TETEL>
    {
        [Key]
        public decimal ID_EESZT_EGYSE_LISTA_TETEL { get; set; }
        /// <summary>
        /// This field is non-nullable and has the type of ID_EESZT_EGYSE_LISTA. No relationship is
        /// declared, so EF does not check that the parent row exists, and an unset value is saved
        /// as 0.
        /// </summary>
        public decimal FI_EESZT_EGYSE_LISTA { get; set; }
        public string? PRODNAME { get; set; }
        public string? PRODGROUP { get; set; }
        public string? PRODTTT { get; set; }
        public string? PRODISO { get; set; }


        public void Configure(EntityTypeBuilder<EESZT_EGYSE_LISTA_TETEL> builder)
        {
           builder.Property(t => t.ID_EESZT_EGYSE_LISTA_TETEL).UseIdentityColumn();
        }
    }


}
