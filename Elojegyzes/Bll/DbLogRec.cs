/*
 * Immutable positional record holding an int Id, a command text, a timestamp and several string
 * values.
 */
using System;

namespace Elojegyzes.Bll
{
    public record DbLogRec(int Id, string CommandText, DateTime CreatedAt, string UserName, string Marker, string Esemeny, string LogValue, string ResultsJson);
}
