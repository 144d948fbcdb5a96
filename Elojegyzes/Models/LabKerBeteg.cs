/*
 * Positional record with five fields; two instances are equal when all five match.
 */
namespace Elojegyzes.Models
{
    public record LabKerBeteg(
        string BetegNev,
        string Taj,
        string Lakcim,
        DateTime SzulDat,
        string AnyjaNev
    );
}
