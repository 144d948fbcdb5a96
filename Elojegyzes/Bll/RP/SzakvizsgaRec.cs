/*
 * Positional record of two strings and the bool flag jel, compared by value.
 */
namespace Elojegyzes.BLL.RP;


public record SzakvizsgaRec( string ID_SZAKVIZSGA, string SZAKVIZSGA, bool jel );
