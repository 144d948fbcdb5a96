/*
 * Immutable, value-compared record holding a date range, Elomod, an optional Beteg and a Net flag.
 */
using System;

namespace Elojegyzes.Bll
{
    public record RendIdoMegtekintRec(DateTime StartDate, DateTime EndDate, string Elomod, decimal? Beteg, bool Net);
}
