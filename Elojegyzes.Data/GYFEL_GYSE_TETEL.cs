/*
 * Maps an EF Core entity whose columns largely repeat those of GYFEL_GYSE and add others such as
 * FELHASZNALAS, FAULTDESCRIPTION and RENTALDURATION. It holds FI_GYFEL_GYSE, a nullable decimal of
 * the same type as the GYFEL_GYSE key, but no navigation or relationship is configured, so this
 * class alone gives EF Core no link between the two. Configure only makes ID_GYFEL_GYSE_TETEL an
 * identity column, and conventions decide the rest.
 */
using Elojegyzes.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Data.Entities;

public class GYFEL_GYSE_TETEL : IEntityTypeConfiguration<GYFEL_GYSE_TETEL>
{
    [Key]
    public decimal ID_GYFEL_GYSE_TETEL { get; set; }
    public decimal? FI_SZAKVELEMENY { get; set; }
    /// <summary>
    /// Nullable, so a row may have no value here, and this mapping adds no check against
    /// GYFEL_GYSE.
    /// </summary>
    public decimal? FI_GYFEL_GYSE { get; set; }
    public string CSOMAGOLAS { get; set; } = null!;
    /// <summary>
    /// DBSZAM and FELIRVA are the only non-nullable value columns besides the key, so they are
    /// required and default to 0 and DateTime.MinValue when not set.
    /// </summary>
    public decimal DBSZAM { get; set; }
    public string DOZIS { get; set; } = null!;
    public DateTime FELIRVA { get; set; }
    public string JOGCIM { get; set; } = null!;
    public string HELYETTESITHETO { get; set; } = null!;
    public string KOD { get; set; } = null!;
    public string TAROLT { get; set; } = null!;
    public decimal? ADAG1 { get; set; }
    public decimal? ADAG2 { get; set; }
    public string BNOKOD { get; set; } = null!;
    public string SZAKV_PECSET { get; set; } = null!;
    public DateTime? SZAKV_DATUM { get; set; }
    public string MOJ_ANTSZ { get; set; } = null!;
    public string TOROLT { get; set; } = null!;
    public string FI_CSOPORT { get; set; } = null!;
    public DateTime? MEDDIG_SZEDI { get; set; }
    public string NAPLOSZAM { get; set; } = null!;
    /// <summary>
    /// This class has FELMENTVE but no KIHI, AFAKULCS, TECH, E_TIPUS or ARCHIV, unlike GYFEL_GYSE,
    /// so the two cannot be copied member for member.
    /// </summary>
    public string FELMENTVE { get; set; } = null!;
    public decimal? NAPOKSZAMA { get; set; }
    public string SZAKJAV_SORSZAM { get; set; } = null!;
    public DateTime? KIVALTHATO { get; set; }
    public string KOZGY_SZAM { get; set; } = null!;
    public DateTime? ERV_DATUM { get; set; }
    public DateTime? SZAKV_DATUM_VEGE { get; set; }
    public string IDEGEN { get; set; } = null!;
    public DateTime? SZAKV_LEJARAT_IDEGEN { get; set; }
    public string SZAKV_NAPLO { get; set; } = null!;
    public string EXTRA_BNO { get; set; } = null!;
    public string MEGJEGYZES { get; set; } = null!;
    public string UTASITAS { get; set; } = null!;
    public decimal? ADAG_NAPONTA { get; set; }
    public string LIFESPAN { get; set; } = null!;
    public string SIZE { get; set; } = null!;
    public string USAGE_TYPE { get; set; } = null!;
    public string USAGE_FREQUENCE { get; set; } = null!;
    public string USAGE_AMOUNT { get; set; } = null!;
    public string USAGE_UNIT { get; set; } = null!;
    public string USAGEDESCRIPTION { get; set; } = null!;
    public string SIDE { get; set; } = null!;
    public string BODYAREA { get; set; } = null!;
    public string NEAKAPPROVALNUMBER { get; set; } = null!;
    public DateTime? VALIDFROM { get; set; }
    public DateTime? VALIDTO { get; set; }
    public string PATIENTSTATEMENTAVAILABLE { get; set; } = null!;
    public string EHR_ID { get; set; } = null!;
    public string DESCRIPTION { get; set; } = null!;
    public string PRESCRIPTIONTYPE { get; set; } = null!;
    public string COUNTERSIGNMANDATORY { get; set; } = null!;
    public string COUNTERSIGN_NEAKAPPROVALNUMBER { get; set; } = null!;
    public DateTime? COUNTERSIGN_VALIDFROM { get; set; }
    public DateTime? COUNTERSIGN_VALIDTO { get; set; }
    public string CUSTOMMADE { get; set; } = null!;
    public string SERIALNUMBER { get; set; } = null!;
    public string WORKSHEETNUMBER { get; set; } = null!;
    public string PRODUCTTYPE { get; set; } = null!;
    public string FELHASZNALAS { get; set; } = null!;
    public string UTASITAS_BETEGNEK { get; set; } = null!;
    public string UTASITAS_KIADO { get; set; } = null!;
    public string TOBBLET_LEIRASA { get; set; } = null!;
    public string HELYETT_INDOK { get; set; } = null!;
    public decimal? FI_GYOGYSZ { get; set; }
    public string FAULTDESCRIPTION { get; set; } = null!;
    /// <summary>
    /// RENTALDURATION is a nullable decimal, so a missing value stays null rather than becoming 0.
    /// </summary>
    public decimal? RENTALDURATION { get; set; }
    /// <summary>
    /// USAGE_CODE, FREQUENCY, AMOUNT and UNIT are separate columns from USAGE_TYPE,
    /// USAGE_FREQUENCE, USAGE_AMOUNT and USAGE_UNIT above, and nothing in this class keeps the two
    /// sets in step.
    /// </summary>
    public string USAGE_CODE { get; set; } = null!;
    public string FREQUENCY { get; set; } = null!;
    public string AMOUNT { get; set; } = null!;
    public string UNIT { get; set; } = null!;
    public string STATECHANGEDESCRIPTION { get; set; } = null!;
    public string SIZECHANGEDESCRIPTION { get; set; } = null!;

    public void Configure(EntityTypeBuilder<GYFEL_GYSE_TETEL> builder)
    {
        // Leave ID_GYFEL_GYSE_TETEL at its default 0 when adding; a non-zero value makes EF Core
        // include it in the INSERT instead of letting the database generate it.
        builder.Property(t => t.ID_GYFEL_GYSE_TETEL).UseIdentityColumn();
    }
}
