/*
 * Mutable settings object for a modal dialog header: title and ids, action, centering, spinner and
 * an optional left icon with its action.
 */
namespace Elojegyzes.Bll;

public class ModalHeaderClass
{
    public string Title { get; set; }
    public string TitleId { get; set; }

    public string Action { get; set; }
    public bool Centered { get; set; }
    public string Spinner { get; set; }
    public string? AdditionalTitle { get; set; }

    /// <summary>
    /// The explicit null initializer matches the default; non-nullable strings without an
    /// initializer also start as null.
    /// </summary>
    public string? ViewName { get; set; } = null;

    public string HeaderNameForDragging { get; set; }
    
    public string? LeftIcon { get; set; }
    public string? LeftAction { get; set; }
}
