/*
 * Maps one table row to a .NET object for Entity Framework Core and also carries that table's
 * column mapping. The class is both the entity and its own IEntityTypeConfiguration, so one type
 * holds the data shape and the schema rules. When a DbContext applies this configuration, EF calls
 * Configure once while it builds the model. Configure makes ID_GYOGYSZ a database-generated
 * identity key and gives each string property an explicit non-Unicode char or varchar column of a
 * fixed size. Decimal and DateTime properties get no fluent settings, so they take the database
 * provider's default mappings.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
    
namespace Elojegyzes.Data.Entities;

/// <summary>
/// Instances serve two roles: rows that EF tracks, and a configurer object whose only job is to
/// have Configure called on it. A configurer instance's property values are never read by the model
/// builder.
/// </summary>
public class PUPHA_GYOGYSZ : IEntityTypeConfiguration<PUPHA_GYOGYSZ>
{
    /// <summary>
    /// The attribute is needed because EF's key convention matches a property named Id without
    /// regard to case, so it would otherwise pick ID below as the key. With the attribute,
    /// ID_GYOGYSZ is the key and ID is an ordinary column.
    /// </summary>
    [Key]
    public decimal ID_GYOGYSZ { get; set; }

    /// <summary>
    /// Being a non-nullable decimal, this column is required. A new object that never sets it is
    /// saved with 0, not NULL.
    /// </summary>
    public decimal ID { get; set; }

    /// <summary>
    /// Nullable decimals like this one map to nullable columns. Because Configure sets no precision
    /// for any decimal, each one uses the provider's default decimal type.
    /// </summary>
    public decimal? KOZHID { get; set; }

    /// <summary>
    /// Stored as char(8) (see Configure), so a shorter value comes back padded with trailing spaces
    /// to eight characters.
    /// </summary>
    public string? OEP_DAT { get; set; }

    public string? SWITCH { get; set; }

    public string? TIPUS { get; set; }

    public string? OEP_TTT { get; set; }

    public string? OEP_EAN { get; set; }

    public string? OEP_TK { get; set; }

    public string? TKTORLES { get; set; }

    /// <summary>
    /// No column type is set for the DateTime? properties, so they use the provider's default
    /// date-time type and accept NULL.
    /// </summary>
    public DateTime? TKTORLESDAT { get; set; }

    /// <summary>
    /// Mapped to a fixed-length char(200) column. Saving "ABC" reads back as "ABC" plus 197 spaces,
    /// so C# equality checks against the stored value need trimming, even though SQL comparisons
    /// ignore trailing spaces.
    /// </summary>
    public string? OEP_NEV { get; set; }

    public string? OEP_KSZ { get; set; }

    public string? OEP_ATC { get; set; }

    public string? HATOANYAG { get; set; }

    public string? ADAGMOD { get; set; }

    public decimal? ID_GYFORMA { get; set; }

    public string? GYFORMA { get; set; }

    public string? RENDELHET { get; set; }

    public decimal? EGYENID { get; set; }

    public string? POTENCIA { get; set; }

    public decimal? OHATO_MENNY { get; set; }

    public decimal? HATO_MENNY { get; set; }

    public string? HATO_EGYS { get; set; }

    public decimal? KISZ_MENNY { get; set; }

    public string? KISZ_EGYS { get; set; }

    public decimal? DDD_MENNY { get; set; }

    public string? DDD_EGYS { get; set; }

    public decimal? DDD_FAKTOR { get; set; }

    public decimal? DOT { get; set; }

    public decimal? OEP_TAR { get; set; }

    public decimal? OEP_NKAR { get; set; }

    public decimal? OEP_FAN { get; set; }

    public decimal? OEP_FAB { get; set; }

    public string? OEP_AFA { get; set; }

    public decimal? NTK { get; set; }

    public string? OEP_ITM { get; set; }

    /// <summary>
    /// OEP_JC1 through OEP_JC5 are each a string holding a single character, mapped to char(1). A
    /// value longer than one character is rejected by the database when changes are saved.
    /// </summary>
    public string? OEP_JC1 { get; set; }

    public string? OEP_JC2 { get; set; }

    public string? OEP_JC3 { get; set; }

    public string? OEP_JC4 { get; set; }

    public string? OEP_JC5 { get; set; }

    public decimal? KGYKERET { get; set; }

    public decimal? EGYSEGAR { get; set; }

    public string? NORM_TIP { get; set; }

    public decimal? NORM_SZAZ { get; set; }

    public decimal? NORM_FIXID { get; set; }

    public decimal? NORM_REFNTK { get; set; }

    public decimal? OEP_INN { get; set; }

    public decimal? OEP_INB { get; set; }

    public decimal? NORM_TERDIJ { get; set; }

    public decimal? NTK_TD { get; set; }

    public decimal? NORM_MIHAID { get; set; }

    public decimal? NORM_MIHACEL { get; set; }

    public decimal? NORM_MIHASTAT { get; set; }

    /// <summary>
    /// The EUEM_ group matches the NORM_ group above field for field: a char(16) TIP, then SZAZ,
    /// FIXID, REFNTK, two OEP_ decimals and a TERDIJ. It adds a char(128) PONTOK string.
    /// </summary>
    public string? EUEM_TIP { get; set; }

    public decimal? EUEM_SZAZ { get; set; }

    public decimal? EUEM_FIXID { get; set; }

    public decimal? EUEM_REFNTK { get; set; }

    public decimal? OEP_EUN { get; set; }

    public decimal? OEP_EUB { get; set; }

    public decimal? EUEM_TERDIJ { get; set; }

    public decimal? NTK_EETD { get; set; }

    public string? EUEM_PONTOK { get; set; }

    /// <summary>
    /// The EUKIEM_ group has the same layout as the EUEM_ group, including its own char(128) PONTOK
    /// column. A change to one group's column types may need the same change in the other.
    /// </summary>
    public string? EUKIEM_TIP { get; set; }

    public decimal? EUKIEM_SZAZ { get; set; }

    public decimal? EUKIEM_FIXID { get; set; }

    public decimal? EUKIEM_REFNTK { get; set; }

    public decimal? OEP_EU100N { get; set; }

    public decimal? OEP_EU100B { get; set; }

    public decimal? EUKIEM_TERDIJ { get; set; }

    public decimal? NTK_EKTD { get; set; }

    public string? EUKIEM_PONTOK { get; set; }

    public decimal? FORGALOMBAN { get; set; }

    public decimal? BESOROLAS { get; set; }

    public string? PATIKA { get; set; }

    public string? KIHI { get; set; }

    public string? FELME { get; set; }

    public string? EGYEDI { get; set; }

    public string? OEP_ISO { get; set; }

    /// <summary>
    /// FORGENGT_ID and FORGALMAZ_ID sit next to the FORGENGT and FORGALMAZ strings further down. No
    /// navigation property or foreign key is declared for them in this class, so EF treats them as
    /// plain columns.
    /// </summary>
    public decimal? FORGENGT_ID { get; set; }

    public decimal? FORGALMAZ_ID { get; set; }

    public string? BRANDNEV { get; set; }

    public decimal? BRAND_ID { get; set; }

    public string? KERESZTJELZES { get; set; }

    public string? REGI_NEV { get; set; }

    public string? ERV { get; set; }

    public string? MAGI { get; set; }

    public string? CSOPORT { get; set; }

    public decimal? ERTEK { get; set; }

    public decimal? VELEMENY { get; set; }

    public decimal? JAVASLATRA { get; set; }

    public decimal? JIDOKORLAT { get; set; }

    public decimal? KODSZAM { get; set; }

    public string? PERJEL { get; set; }

    public string? MAGI1 { get; set; }

    public string? MAGI2 { get; set; }

    public string? MAGI3 { get; set; }

    public decimal? FI_KEZELO { get; set; }

    public string? FORGALMAZ { get; set; }

    public string? FORGENGT { get; set; }

    public decimal? ADAG_MENNY { get; set; }

    public string? ADAG_EGYS { get; set; }

    public string? MOD_SOR { get; set; }

    public string? TOLT_SOR { get; set; }

    public string? EESZT_KULDES { get; set; }

    /// <summary>
    /// ID_OEP and PARENT_ID are plain nullable decimals. This class configures no relationship or
    /// self-reference for them, so EF performs no join or cascade through them.
    /// </summary>
    public decimal? ID_OEP { get; set; }

    public decimal? PARENT_ID { get; set; }

    /// <summary>
    /// ERV_KEZD and ERV_VEGE are independent nullable columns. Nothing here checks that one comes
    /// before the other, so any ordering rule must be enforced elsewhere.
    /// </summary>
    public DateTime? ERV_KEZD { get; set; }

    public DateTime? ERV_VEGE { get; set; }

    public string? HELYETTESITH { get; set; }

    public string? OLDALISAG { get; set; }

    public string? TOBBLGAR { get; set; }

    public decimal? KIHIRDETES_ID { get; set; }

    public DateTime? BEJEGYZES_DT { get; set; }

    public DateTime? TORLES_DT { get; set; }

    public string? MEGISMERHETOSEG { get; set; }

    public string? MUVELETI_KOD { get; set; }

    public string? TERMEKKOD { get; set; }

    public string? DOBAZON { get; set; }

    public string? OLD_ID { get; set; }


    /// <summary>
    /// EF calls this while building the model, and the result is cached for the context type, so a
    /// change here only takes effect in a new model and a matching migration. The order of the
    /// Property calls does not matter, because each call changes only its own property.
    /// </summary>
    public void Configure(EntityTypeBuilder<PUPHA_GYOGYSZ> builder)
    {
        // UseIdentityColumn comes from the SQL Server provider and marks the key as generated on
        // insert. Leave ID_GYOGYSZ at 0 on new objects: EF then leaves it out of the INSERT and
        // writes the generated value back into the object after SaveChanges.
        builder.Property(t => t.ID_GYOGYSZ).UseIdentityColumn();

                // Every string column repeats one pattern. HasColumnType sets the exact store type
                // used in migrations, while IsFixedLength, IsUnicode(false) and HasMaxLength
                // record the same facts in the model. Those settings make EF send query parameters
                // as varchar or char of that size rather than nvarchar. The length in HasMaxLength
                // must match the number in the type string.
                builder.Property(e => e.OEP_DAT)
                    .HasColumnType("char(8)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(8);

                builder.Property(e => e.SWITCH)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                // varchar, unlike the char columns around it, stores only the characters given, so
                // TIPUS values come back without padding.
                builder.Property(e => e.TIPUS)
                    .HasColumnType("varchar(10)")
                    .IsUnicode(false)
                    .HasMaxLength(10);

                builder.Property(e => e.OEP_TTT)
                    .HasColumnType("char(9)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(9);

                // A 13-character value fills char(13) exactly and reads back unchanged. Anything
                // shorter gains trailing spaces, and anything longer fails on save rather than
                // being cut short.
                builder.Property(e => e.OEP_EAN)
                    .HasColumnType("char(13)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(13);

                builder.Property(e => e.OEP_TK)
                    .HasColumnType("varchar(64)")
                    .IsUnicode(false)
                    .HasMaxLength(64);

                builder.Property(e => e.TKTORLES)
                    .HasColumnType("char(2)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(2);

                builder.Property(e => e.OEP_NEV)
                    .HasColumnType("char(200)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(200);

                builder.Property(e => e.OEP_KSZ)
                    .HasColumnType("char(60)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(60);

                builder.Property(e => e.OEP_ATC)
                    .HasColumnType("char(7)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(7);

                // HATOANYAG is char(128), but GYFORMA below is varchar(128). Both allow the same
                // length, yet only HATOANYAG pads its values on read.
                builder.Property(e => e.HATOANYAG)
                    .HasColumnType("char(128)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(128);

                builder.Property(e => e.ADAGMOD)
                    .HasColumnType("char(32)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(32);

                builder.Property(e => e.GYFORMA)
                    .HasColumnType("varchar(128)")
                    .IsUnicode(false)
                    .HasMaxLength(128);

                builder.Property(e => e.RENDELHET)
                    .HasColumnType("char(2)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(2);

                builder.Property(e => e.POTENCIA)
                    .HasColumnType("char(64)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(64);

                // HATO_EGYS, KISZ_EGYS and DDD_EGYS all share the char(50) mapping. ADAG_EGYS,
                // further down, is varchar(50) instead, so it keeps no trailing spaces.
                builder.Property(e => e.HATO_EGYS)
                    .HasColumnType("char(50)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(50);

                builder.Property(e => e.KISZ_EGYS)
                    .HasColumnType("char(50)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(50);

                builder.Property(e => e.DDD_EGYS)
                    .HasColumnType("char(50)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(50);

                // Because IsUnicode(false) makes the column non-Unicode, characters the database
                // code page cannot represent may not survive the round trip. This holds for every
                // string column in this method.
                builder.Property(e => e.OEP_AFA)
                    .HasColumnType("char(2)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(2);

                builder.Property(e => e.OEP_ITM)
                    .HasColumnType("char(3)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(3);

                builder.Property(e => e.OEP_JC1)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.OEP_JC2)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.OEP_JC3)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.OEP_JC4)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.OEP_JC5)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                // NORM_TIP, EUEM_TIP and EUKIEM_TIP each get char(16), which keeps the three
                // parallel groups in the same shape.
                builder.Property(e => e.NORM_TIP)
                    .HasColumnType("char(16)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(16);

                builder.Property(e => e.EUEM_TIP)
                    .HasColumnType("char(16)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(16);

                // EUEM_PONTOK and EUKIEM_PONTOK are both char(128). A value that fits in C# but is
                // longer than 128 characters fails at SaveChanges, not when the property is set.
                builder.Property(e => e.EUEM_PONTOK)
                    .HasColumnType("char(128)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(128);

                builder.Property(e => e.EUKIEM_TIP)
                    .HasColumnType("char(16)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(16);

                builder.Property(e => e.EUKIEM_PONTOK)
                    .HasColumnType("char(128)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(128);

                builder.Property(e => e.PATIKA)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.KIHI)
                    .HasColumnType("char(10)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(10);

                builder.Property(e => e.FELME)
                    .HasColumnType("char(10)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(10);

                builder.Property(e => e.EGYEDI)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.OEP_ISO)
                    .HasColumnType("char(15)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(15);

                // FORGENGT and FORGALMAZ use varchar(65), so their values read back exactly as
                // saved, without the padding the neighbouring char columns add.
                builder.Property(e => e.FORGENGT)
                    .HasColumnType("varchar(65)")
                    .IsUnicode(false)
                    .HasMaxLength(65);

                builder.Property(e => e.FORGALMAZ)
                    .HasColumnType("varchar(65)")
                    .IsUnicode(false)
                    .HasMaxLength(65);

                builder.Property(e => e.BRANDNEV)
                    .HasColumnType("char(64)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(64);

                builder.Property(e => e.KERESZTJELZES)
                    .HasColumnType("char(32)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(32);

                builder.Property(e => e.REGI_NEV)
                    .HasColumnType("char(30)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(30);

                // ERV, MAGI and CSOPORT continue the run of char(1) columns. An empty string saved
                // here reads back as one space.
                builder.Property(e => e.ERV)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.MAGI)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.CSOPORT)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.PERJEL)
                    .HasColumnType("char(10)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(10);

                builder.Property(e => e.MAGI1)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.MAGI2)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.MAGI3)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.ADAG_EGYS)
                    .HasColumnType("varchar(50)")
                    .IsUnicode(false)
                    .HasMaxLength(50);

                builder.Property(e => e.MOD_SOR)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.TOLT_SOR)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.EESZT_KULDES)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.HELYETTESITH)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.OLDALISAG)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                builder.Property(e => e.TOBBLGAR)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                // MEGISMERHETOSEG is varchar(20), so there is no padding, and values over 20
                // characters are rejected on save.
                builder.Property(e => e.MEGISMERHETOSEG)
                    .HasColumnType("varchar(20)")
                    .IsUnicode(false)
                    .HasMaxLength(20);

                builder.Property(e => e.MUVELETI_KOD)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                // TERMEKKOD is varchar(3): up to three characters, stored without padding.
                builder.Property(e => e.TERMEKKOD)
                    .HasColumnType("varchar(3)")
                    .IsUnicode(false)
                    .HasMaxLength(3);

                builder.Property(e => e.DOBAZON)
                    .HasColumnType("char(1)")
                    .IsFixedLength()
                    .IsUnicode(false)
                    .HasMaxLength(1);

                // OLD_ID is a varchar(20) string, while ID and ID_GYOGYSZ are decimals. Comparing
                // it with those keys needs an explicit conversion in the query.
                builder.Property(e => e.OLD_ID)
                    .HasColumnType("varchar(20)")
                    .IsUnicode(false)
                    .HasMaxLength(20);
    }
}
