/*
 * Maps a row with a decimal ID key set only by [Key], plus the KOD and EGYUTT strings. Configure
 * adds nothing, so no identity is declared for ID and no relationship ties KOD to any other
 * entity.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;  
using Microsoft.Data.SqlClient;
using System.ComponentModel.DataAnnotations; // for Key
using System.Linq.Expressions; 
using System.Net.Mail;
using Microsoft.EntityFrameworkCore.SqlServer;


namespace Elojegyzes.Data.Entities
{
    public class WHO_EGYUTT : IEntityTypeConfiguration<WHO_EGYUTT>
    {
        [Key]
        public decimal ID { get; set; }
        public string KOD { get; set; }
        public string EGYUTT { get; set; }
        public void Configure(EntityTypeBuilder<WHO_EGYUTT> builder)
        {
         
        }
    }
}
