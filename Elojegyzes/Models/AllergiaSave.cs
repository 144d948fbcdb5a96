/*
 * Immutable positional record holding two int identifiers, If_allergia and If_beteg, compared by
 * value.
 */
using Elojegyzes.Models;
namespace Elojegyzes.Models
{
	public record AllergiaSave
		(int If_allergia, int If_beteg);
}
