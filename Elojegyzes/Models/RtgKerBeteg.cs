/*
 * LabKerBeteg's five fields plus SzulNev, as a positional value-equality record.
 */
namespace Elojegyzes.Models
{
    public record RtgKerBeteg(
        string BetegNev,
        string Taj,
        string Lakcim,
        DateTime SzulDat,
        string AnyjaNev,
        string SzulNev
    );
}
