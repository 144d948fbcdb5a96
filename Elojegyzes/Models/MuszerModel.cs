/*
 * Empty internal class with no members, visible only inside its assembly.
 */
namespace Elojegyzes.Models
{
    internal class MuszerModel
    {
    }
}
