/*
 * Positional record pairing text fields, including mime and base64, with decimal ids.
 */
namespace Elojegyzes.Models
{
    public record KAupload(string megnev, string filenev, string mime, string base64, decimal? esem, decimal beteg, decimal kezelo, decimal egyseg);
}
