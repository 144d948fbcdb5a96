/*
 * Maps an external material attached to a remark or one of its items, storing a name, creation
 * time, binary content and the operator's decimal reference.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class EszrevetelekKulsoAnyag : IEntityTypeConfiguration<EszrevetelekKulsoAnyag>
    {
        [Key]
        public int IdAnyag { get; set; }

        public decimal Fi_kezelo { get; set; }
        /// <summary>
        /// Both references are nullable int values matching the remark and item keys, so a row may
        /// point to either, both or neither.
        /// </summary>
        public int? Fi_eszrevtelek_tetel { get; set; }
        public int? Fi_eszrevtelek { get; set; }
        public string Megnevezes { get; set; }
        public DateTime CreaDatum { get; set; }
        public byte[]? Anyag { get; set; }



        public void Configure(EntityTypeBuilder<EszrevetelekKulsoAnyag> builder)
        {
            // Identity key assigned by SQL Server on insert.
            builder.Property(t => t.IdAnyag).UseIdentityColumn();
        }
    }
}
