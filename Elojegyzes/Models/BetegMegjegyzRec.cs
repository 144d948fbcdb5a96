/*
 * Immutable positional record holding a decimal If_Beteg with two strings, Megjegyz and Hmegj.
 */
using System.ComponentModel.DataAnnotations;

namespace Elojegyzes.Models
{
    public record BetegMegjegyzRec(decimal If_Beteg, string Megjegyz, string Hmegj);
}
