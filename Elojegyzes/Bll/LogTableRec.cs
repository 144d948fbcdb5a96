/*
 * Immutable positional record of a dated action entry, where Kezelo is nullable and may be absent.
 */
using System;

namespace Elojegyzes.Bll
{
    public record LogTableRec(int Id, DateTime Datum, string Action, string Info, string Error, decimal? Kezelo, string Kezelonev);
}
