/*
 * Positional record grouping a name, birth date, jellegnev, arrival time, db count and taj.
 */
namespace Elojegyzes.Models.Lists
{
    public record FeszVizsgalatOsszesen(string nev, DateTime szuldat, string jellegnev, DateTime erkezesido, int db, string taj) 
    {
    }
}
