namespace Elojegyzes.Models
{
    /// <summary>
    /// Equality uses Egyedi and Megnevezes together, not Egyedi alone.
    /// </summary>
    public record RtgKertVizsg
    (
       string Egyedi,
       string Megnevezes
    );

}
