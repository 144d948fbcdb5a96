/*
 * Record holding an action name and a SearchPropFesz, compared by value.
 */
namespace Elojegyzes.Models;

public record BetegKeresBeosztClass
{

    public string SearchActionName { get; set; }
    public SearchPropFesz searchPropFesz { get; set; }
}
