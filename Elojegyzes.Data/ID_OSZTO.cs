/*
 * Maps ID_OSZTO as one decimal ID for each distinct TABLA string; the string key gets no generated
 * value.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class ID_OSZTO :IEntityTypeConfiguration<ID_OSZTO>
{
[Key]
public string TABLA { get; set; }
public decimal ID { get; set; }
public void Configure(EntityTypeBuilder<ID_OSZTO> builder) 
{
}
}
