/*
 * Holds one logged exception's message, stack trace, source and path with a timestamp. With no
 * attributes or configuration, EF Core conventions take Id as the key.
 */
using System;

namespace Elojegyzes.Data.Entities
{
    public class ErrorLog
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public string StackTrace { get; set; }
        public string? Source { get; set; }
        public string? Path { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
