/*
 * Maps JOG_LOG rows with a database-generated key. ID_JOG and ID_JOGTIPUS are strings and
 * ID_JOGOSULT is a required decimal, so despite their ID_ names, only ID_JOG_LOG is the key.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class JOG_LOG :IEntityTypeConfiguration<JOG_LOG>
{
[Key]
public decimal ID_JOG_LOG { get; set; }
public string ID_JOG { get; set; }
public string ID_JOGTIPUS { get; set; }
public decimal ID_JOGOSULT { get; set; }
public string JOGPARAMETER { get; set; }
public string TIPUS { get; set; }
public DateTime? DATUM { get; set; }
public string MOD_SOR { get; set; }
public string TOLT_SOR { get; set; }
public string TOLT_SZOV { get; set; }
public void Configure(EntityTypeBuilder<JOG_LOG> builder) 
{
// Identity 1,1, so leave ID_JOG_LOG at 0 when adding a row.
builder.Property(t => t.ID_JOG_LOG).UseIdentityColumn(1 ,1);
}
}
