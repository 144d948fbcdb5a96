using LinqToDB.Mapping;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data;

/// <summary>
/// A worker's row in FE_DOLGOZO (EF entity Entities.FE_DOLGOZO), as AppDataConnection reads and
/// deletes it: Id is ID_DOLGOZO (the Iid cookie of FESZ/Dolgozo/Munkavallalo), FI_MUNKAVALLALO the
/// worker record (FE_MUNKAVALLALO) it belongs to.
/// </summary>
[Table("fe_dolgozo")]
public class FeszDolgozo
{
    [Column("id_dolgozo"), LinqToDB.Mapping.PrimaryKey]
    public int Id { get; set; }

    [Column("fi_munkavallalo")]
    public decimal? FI_MUNKAVALLALO { get; set; }
}

/// <summary>
/// The worker's extra-data row (table FE_DOLGOZO_MISC, at most one per FE_DOLGOZO row through
/// Dolgozoiid): the sheet's sender flag, surveyor, stand number and institute. EF creates the table
/// with the schema (this class is also its entity configuration); AppDataConnection reads, inserts
/// and updates it. Id is numbered by the database.
/// </summary>
[Table("fe_dolgozo_misc")]
public class FeszDolgozoMisc : IEntityTypeConfiguration<FeszDolgozoMisc>
{
    [Column("id"), LinqToDB.Mapping.PrimaryKey, Identity]
    public int Id { get; set; }

    [Column("dolgozoiid")]
    public int Dolgozoiid { get; set; }

    [Column("felado")]
    public string Felado { get; set; }

    [Column("felmeroit")]
    public int? Felmeroit { get; set; }

    [Column("standszam")]
    public int? Standszam { get; set; }

    [Column("intezet")]
    public string Intezet { get; set; }

    public void Configure(EntityTypeBuilder<FeszDolgozoMisc> builder)
    {
        builder.ToTable("FE_DOLGOZO_MISC");
        builder.HasKey(t => t.Id);
        builder.Property(t => t.Id).UseIdentityColumn();
    }
}
