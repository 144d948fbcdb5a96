/*
 * Empty model class: only a parameterless constructor, no fields or behaviour.
 */
namespace Elojegyzes.Models
{
    public class KonziliumModel
    {
        public KonziliumModel() { }
    }
}
