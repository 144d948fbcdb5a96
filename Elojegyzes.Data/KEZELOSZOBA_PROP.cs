/*
 * Holds FI_KEZELOSZOBA and FI_TULAJD pairs under an ID_PROP key, mapped only by annotations and EF
 * Core conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class KEZELOSZOBA_PROP : IEntityTypeConfiguration<KEZELOSZOBA_PROP>
    {
        [Key]
        public int ID_PROP { get; set; }
        /// <summary>
        /// These are plain int columns; no navigation property ties them to other entities.
        /// </summary>
        public int FI_KEZELOSZOBA { get; set; }
        public int FI_TULAJD { get; set; }
        public void Configure(EntityTypeBuilder<KEZELOSZOBA_PROP> builder)
        {

        }
    }
}
