/*
 * Immutable positional record for one search hit: decimal id, code and name.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;

namespace Elojegyzes.Models
{
    public record BNOSearchRec(
        decimal Id_bno,
        string Bnokod,
        string Bnonev
    );
}
