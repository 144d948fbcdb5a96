/*
 * Same two members as AllergiaSave, but carried as strings instead of ints.
 */
using Elojegyzes.Models;
namespace Elojegyzes.Models
{
	public record AllergiaSaveH
		(string If_allergia, string If_beteg);
}
