namespace Elojegyzes.Models
{
    /// <summary>
    /// Equality uses Egyedi and Megnevezes together, not Egyedi alone.
    /// </summary>
    public partial record RtgKertVizsg
    (
       string Egyedi,
       string Megnevezes
    );

}
