/*
 * Maps an EF Core entity whose int key Id is generated by the database. FI_CSOPVEZ and FI_DOLGOZO
 * are required value types.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities
{
    public class FE_BEOSZTOTTAK : IEntityTypeConfiguration<FE_BEOSZTOTTAK>
    {
        [Key]
        public int Id { get; set; }

        public int FI_CSOPVEZ { get; set; }

        public decimal FI_DOLGOZO { get; set; }

        public void Configure(EntityTypeBuilder<FE_BEOSZTOTTAK> builder)
        {
            // Inserts leave Id at its default 0, and the database assigns the value.
            builder.Property(t => t.Id).UseIdentityColumn();
        }
    }
}
