using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System.Linq.Expressions;

namespace Elojegyzes.Web.Helpers;

public static class HtmlHelperExtensions
{
    /// <summary>
    /// Renders a NumericInput (Touchspin) editor for the specified model property.
    /// </summary>
    public static IHtmlContent TouchspinFor<TModel, TValue>(
        this IHtmlHelper<TModel> html,
        Expression<Func<TModel, TValue>> expression, 
        string template = "Int32", 
        int minValue = 0, 
        int maxValue = 100,
        object additionalViewData = null,
        int step = 1,
        int decimals = 0)
    {
        // Convert our params into the format object passed to the editor template
        var format = HtmlHelper.AnonymousObjectToHtmlAttributes(new { Format = new { MinValue = minValue, MaxValue = maxValue, Step = step, Decimals = decimals } });
        
        // If additionalViewData is provided, merge it
        if (additionalViewData != null)
        {
            var additionalAttr = HtmlHelper.AnonymousObjectToHtmlAttributes(additionalViewData);
            foreach (var kvp in additionalAttr)
            {
                // Keys from additionalViewData overwrite the generated ones, so passing a Format
                // key replaces the min, max, step and decimals settings.
                format[kvp.Key] = kvp.Value;
            }
        }

        // Set the TempData on the view context for the editor template
        html.ViewContext.TempData["EditorTemplateFormat"] = format;

        // Render standard EditorFor with our expected template name for Touchspin
        var result = html.EditorFor(expression, template);

        // Clean up TempData to prevent bleeding into other inputs on the same view
        html.ViewContext.TempData.Remove("EditorTemplateFormat");

        return result;
    }
}
