using Microsoft.EntityFrameworkCore;
using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace Elojegyzes.Data.Entities;

/// <summary>
/// PATID is matched with VIZSKER.ID_BETEG, so it is the patient id and not generated here.
/// </summary>
public class PATIENT : IEntityTypeConfiguration<PATIENT>
{
    [Key]
    public decimal PATID { get; set; }
    public string TB { get; set; }
    public string PAZON { get; set; }
    public string NEV { get; set; }
    public string ELONEV { get; set; }
    public string NEM { get; set; }
    public DateTime SZUL_DATUM { get; set; }
    public string SZUL_HELY { get; set; }
    public string LAKIRSZ { get; set; }
    public string LAKVAROS { get; set; }
    public string LAKUTCA { get; set; }
    public string LAKHAZSZAM { get; set; }
    public void Configure(EntityTypeBuilder<PATIENT> builder)
    {
    }
}
