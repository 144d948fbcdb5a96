/*
 * Pairs a text with a value in an immutable positional record.
 */
namespace Elojegyzes.Models
{
    public record LangRecord(string text, string value);
}
