/*
 * Positional record of two strings, a key and its text, compared by value.
 */
namespace Elojegyzes.Models
{
    public record ELLJELLEGRec(string ID_ELLJELLEG, string ELLJELLEGNEV);
}
