/*
 * An empty class whose only member is a parameterless constructor.
 */
namespace Elojegyzes.Models
{
    public class DefaultSablonModels
    {
        public DefaultSablonModels() { }
    }
}
