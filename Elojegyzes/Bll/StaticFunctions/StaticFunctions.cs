namespace Elojegyzes.StaticFunctions;

/// <summary>
/// Small value helpers used inside list projections.
/// </summary>
public static class StaticFunctions
{
    /// <summary>
    /// The text itself, or an empty string when it is null.
    /// </summary>
    public static string IifNull(string ertek)
    {
        return ertek ?? "";
    }
}
