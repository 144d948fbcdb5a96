/*
 * Positional record with a decimal IF_KEZELO and three strings: INFO, IMG_URL and DETAIL_URL.
 */
namespace Elojegyzes.BLL.RP;

public record KezeloWebextRec(decimal IF_KEZELO, string INFO, string IMG_URL, string DETAIL_URL);
