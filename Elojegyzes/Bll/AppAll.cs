namespace Elojegyzes.Bll;

/// <summary>
/// Holds the shapes that the admin tool pages share (DbCompare takes them in with <c>using static</c>).
/// </summary>
public class AppAll
{
    /// <summary>
    /// A lookup table (szótár) missing from the compared database: DbCompare's MissingSzotarak, sent
    /// as a JSON file by OnGetDownloadMissingSzotarak. Nothing fills that list yet, so no member is read.
    /// </summary>
    public class SzotarLista
    {
    }
}
