/*
 * Mutable holder for two string properties, Ertek and Message, both null until set.
 */
#nullable disable

namespace Elojegyzes.Models;

public class GetMessageClass {
    public string Ertek { get; set; }
    public string Message { get; set; }
}
