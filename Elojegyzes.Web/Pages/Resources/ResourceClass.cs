namespace Elojegyzes.Web.Pages.Resources;

/// <summary>
/// Marker type of the localizer that SessionServices asks for (IStringLocalizer&lt;ResourceClass&gt;);
/// its texts come from Resources/Pages.Resources.ResourceClass.*.resx when there are any,
/// otherwise the localizer gives back the key.
/// </summary>
public class ResourceClass
{
}
