/*
 * Record wrapping a single decimal id, compared by value.
 */
namespace Elojegyzes.Bll;

public record HistdokumentumId
    (decimal id);
