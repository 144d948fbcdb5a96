/*
 * Positional records, which C# gives value equality and init-only properties, carry the six
 * optional search filters, drug selections with ids, and a button label paired with text.
 */
namespace Elojegyzes.Models
{
    public record GyKeresCriteria(
        string? Pretence,
        string? PublicMedicine,
        string? IsAvailable,
        DateTime? VersionOfPuphax,
        string? DrugFraction,
        string? ATCFraction);

    public record GyValaszt(
        string DrugTTT);

    public record GYSEGombText(
        string btnText,
        string szoveg
    );

    /// <summary>
    /// DrugId is nullable, so a selection can carry the popup flag without any id.
    /// </summary>
    public record GyInfoPop(
        string DrugTTT,
        bool popup,
     decimal? DrugId
    );

    public record GyValasztSzakv(
        string DrugTTT,
        decimal BetegId,
        decimal EsemId,
        string Adagol,
        string BNO
    );
}
