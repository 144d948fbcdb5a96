/*
 * Mutable pair of strings, Ertek1 and Ertek2, set through its only constructor.
 */
#nullable disable

namespace Elojegyzes.Models;

public class GetString2Class {
    /// <summary>
    /// With no parameterless constructor, callers must pass both values up front.
    /// </summary>
    public GetString2Class(string Ertek1, string Ertek2){
        this.Ertek1 = Ertek1;
        this.Ertek2 = Ertek2;
    }
    public string Ertek1 { get; set; }
    public string Ertek2 { get; set; }
}
