/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
using System.ComponentModel.DataAnnotations;
using System.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Elojegyzes.Models
{
    public class FVizsg
    {
        public FVizsg()
        {
        }
    }
}
