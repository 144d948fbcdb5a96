/*
 * Immutable positional record carrying an error's message, stack trace, source, path and creation
 * time.
 */
using System;

namespace Elojegyzes.Bll
{
    public record ErrorLogRec(int Id, string Message, string StackTrace, string Source, string Path, DateTime CreatedAt);
}
