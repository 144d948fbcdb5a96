namespace Elojegyzes.Models
{
    /// <summary>
    /// VedoFelsz_Tip
    /// </summary>
    public record VedoFelszTipRec(
        decimal ID_VED_FELSZ_TIP,
        string NEV)
    {
    }
}
