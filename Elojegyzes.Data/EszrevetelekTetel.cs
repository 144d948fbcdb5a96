/*
 * Maps one item of a remark thread with its type, creation time, binary text and operator
 * reference. Items refer to their Eszrevetelek row and may nest under another item.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace Elojegyzes.Data.Entities
{
    public class EszrevetelekTetel : IEntityTypeConfiguration<EszrevetelekTetel>
    {
        [Key]
        public int IdTetel { get; set; }
        /// <summary>
        /// Non-nullable int matching Eszrevetelek.Id, so every item names a header.
        /// </summary>
        public int Fi_eszrevetelek { get; set; }
        public decimal Fi_kezelo { get; set; }
        public string Tipus { get; set; }
        public DateTime CreaDatum { get; set; }
        public byte[] szoveg { get; set; }
        /// <summary>
        /// Ha gyermek sor lesz az akt. sor, ide tároljuk a gyermeksor alap szülő sor Id-ját
        /// </summary>
        public int? ParentId { get; set; }


        public void Configure(EntityTypeBuilder<EszrevetelekTetel> builder)
        {
            // IdTetel is generated by the database, so a parent item must be saved before a child
            // can store its ParentId.
            builder.Property(t => t.IdTetel).UseIdentityColumn();
        }
    }
}
