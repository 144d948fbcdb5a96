using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// Every column except ID_BAZIS is a string. The class assigns none of them, so each holds null
/// until the caller sets it.
/// </summary>
public class BAZIS : IEntityTypeConfiguration<BAZIS>
{
    /// <summary>
    /// ID_BAZIS
    /// </summary>
    [Key]
    public decimal ID_BAZIS { get; set; }

    /// <summary>
    /// ADATBAZIS
    /// </summary>
    public string ADATBAZIS { get; set; }

    /// <summary>
    /// DBMS_
    /// </summary>
    public string DBMS_ { get; set; }

    /// <summary>
    /// DATABASE_
    /// </summary>
    public string DATABASE_ { get; set; }

    /// <summary>
    /// USERID_
    /// </summary>
    public string USERID_ { get; set; }

    /// <summary>
    /// DBPASS_
    /// </summary>
    public string DBPASS_ { get; set; }

    /// <summary>
    /// LOGID_
    /// </summary>
    public string LOGID_ { get; set; }

    /// <summary>
    /// LOGPASS_
    /// </summary>
    public string LOGPASS_ { get; set; }

    /// <summary>
    /// SERVERNAME_
    /// </summary>
    public string SERVERNAME_ { get; set; }

    /// <summary>
    /// DBPARM_
    /// </summary>
    public string DBPARM_ { get; set; }

    /// <summary>
    /// MOD_SOR
    /// </summary>
    public string MOD_SOR { get; set; }

    /// <summary>
    /// TOLT_SOR
    /// </summary>
    public string TOLT_SOR { get; set; }

    /// <summary>
    /// TOLT_SZOV
    /// </summary>
    public string TOLT_SZOV { get; set; }

    public void Configure(EntityTypeBuilder<BAZIS> builder)
    {
        // SQL Server assigns ID_BAZIS on insert, starting at 1 and stepping by 1, and EF fills it
        // in after SaveChanges. Keep it at 0 on new rows.
        builder.Property(t => t.ID_BAZIS).UseIdentityColumn(1, 1);
    }
}
