/*
 * Immutable record carrying an id, start and end times, and three optional strings.
 */
namespace Elojegyzes.Models;

public record RendIdoRowModifyRec(decimal Id_Rendido, DateTime Kezd, DateTime Vege, string? Elomod, string? Net, string? DelIdo);
