/*
 * Maps MenuSzerk rows by EF Core convention alone: there is no [Key], so the property named Id
 * becomes the key, and Configure is empty.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Reflection.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities
{
    public class MenuSzerk : IEntityTypeConfiguration<MenuSzerk>
    {
        public string Id { get; set; } 
        /// <summary>
        /// This is the only nullable string; every other string property is declared non-nullable
        /// and maps as required.
        /// </summary>
        public string? ParentId { get; set; }
        public string MenuName { get; set; }
        public string MenuType { get; set; }
        public string MenuIcon { get; set; }
        public string Action { get; set; }
        public int Sorrend { get; set; }
        public string Tipus { get; set; }
        public string Modul { get; set; }

        public void Configure(EntityTypeBuilder<MenuSzerk> builder)
        {
        }
    }
}
