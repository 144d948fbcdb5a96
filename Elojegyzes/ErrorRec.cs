/// <summary>
/// Immutable record pairing an integer id with an optional text value and optional timestamp.
/// </summary>
public record ErrorRec(int Id, string? Value,DateTimeOffset?  Created);
