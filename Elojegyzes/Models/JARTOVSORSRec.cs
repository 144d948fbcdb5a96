/*
 * Positional record of two strings, a key and its text, with init-only properties.
 */
namespace Elojegyzes.Models
{
    public record JARTOVSORSRec(string ID_JARTOVSORS, string JARTOVSORSNEV);
}
