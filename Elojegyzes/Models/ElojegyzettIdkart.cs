/*
 * Immutable record of two nullable decimals, so either member may be absent.
 */
using Elojegyzes.Models;
namespace Elojegyzes.Models
{
    public record ElojegyzettIdkart
    (decimal? Fi_elojegyzett, decimal? Id_kart);
}
