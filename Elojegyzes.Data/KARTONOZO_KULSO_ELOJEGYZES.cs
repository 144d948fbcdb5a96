/*
 * Maps KARTONOZO_KULSO_ELOJEGYZES rows. It has an identity key, a required FI_KART decimal of the
 * same type as KARTONOZO.id_kart, and two strings.
 */
using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

public class KARTONOZO_KULSO_ELOJEGYZES :IEntityTypeConfiguration<KARTONOZO_KULSO_ELOJEGYZES>
{
[Key]
public decimal ID_KARTONOZO_KULSO_ELOJEGYZES { get; set; }
public decimal FI_KART { get; set; }
public string NET_KOD { get; set; }
public string FORRAS { get; set; }
public void Configure(EntityTypeBuilder<KARTONOZO_KULSO_ELOJEGYZES> builder) 
{
// The identity is seeded at 1 with a step of 1.
builder.Property(t => t.ID_KARTONOZO_KULSO_ELOJEGYZES).UseIdentityColumn(1 ,1);
}
}
