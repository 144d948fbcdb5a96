/*
 * Wraps a single string property, Ertek, which stays null until assigned.
 */
#nullable disable

namespace Elojegyzes.Models;

public class GetStringClass {
    public string Ertek { get; set; }
}
