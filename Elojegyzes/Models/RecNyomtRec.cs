/*
 * Positional record of three decimal values with init-only properties and value-based equality.
 */
namespace Elojegyzes.Models
{
    public record RecNyomtRec(
        decimal beteg,
        decimal egyseg,
        decimal gyfelid
    );
}
