namespace Elojegyzes.Models
{
    /// <summary>
    /// Value-equal record, so identical Megnevezes and RovNev pairs collapse under Distinct.
    /// </summary>
    public partial record LabKerVizsg(
        string Megnevezes,
        string RovNev
    );
}
