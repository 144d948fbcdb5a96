/*
 * Provides two tag helpers, nested in the shared layout page class, that let markup render view
 * components by writing vc:uzen or vc:popup elements. When such an element is processed,
 * ProcessAsync hands the current ViewContext to the injected view component helper and builds an
 * argument dictionary from whichever title and message attributes the element carries. It then
 * invokes the view component named Uzen or Popup and replaces the element with the returned HTML.
 * The two helpers match member for member and differ only in the element they target and the
 * component name they pass.
 */
namespace Elojegyzes.Web.Pages.Shared
{
    #pragma warning restore 1591
}
namespace Elojegyzes.Web.Pages.Shared
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
#nullable restore
#line (1,2)-(1,4) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#nullable disable
#nullable restore
#line (2,2)-(2,33) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity.UI;

#line default
#line hidden
#nullable disable
#nullable restore
#line (3,2)-(3,27) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
#nullable disable
#nullable restore
#line (4,2)-(4,35) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.RazorPages;

#line default
#line hidden
#nullable disable
#nullable restore
#line (5,2)-(5,31) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Elojegyzes.Web.Pages;

#line default
#line hidden
#nullable disable
#nullable restore
#line (6,2)-(6,29) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Elojegyzes.Web.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line (7,2)-(7,28) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Elojegyzes.Data.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line (8,2)-(8,46) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using Microsoft.AspNetCore.Razor.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line (9,2)-(9,5) "C:\Users\developer\source\repos\netMatrix_source\net_Elojegyzes\Elojegyzes.Web\_ViewImports.cshtml"
using JQ;

#line default
#line hidden
#nullable disable
    #nullable restore
    internal sealed partial class Pages_Shared__Layout : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    #nullable disable
    {
        /// <summary>
        /// Matches vc:uzen elements in markup and renders the Uzen view component in their place.
        /// </summary>
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElementAttribute("vc:uzen")]
        public class __Generated__UzenViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            /// <summary>
            /// Supplied through the constructor; ProcessAsync ties it to the current view before
            /// each invocation.
            /// </summary>
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;
            public __Generated__UzenViewComponentTagHelper(
                global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                __helper = helper;
            }
            /// <summary>
            /// Not bindable from a markup attribute; the framework fills it with the view context
            /// that is rendering the element.
            /// </summary>
            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }
            /// <summary>
            /// Set from the element's title attribute; forwarded to the component only when that
            /// attribute is present.
            /// </summary>
            public string? title{ get; set; }
            public string? message{ get; set; }
            /// <summary>
            /// The helper is contextualized first because InvokeAsync works within the view context
            /// it was given; a helper that does not implement IViewContextAware skips this step
            /// through the null-conditional call.
            /// </summary>
            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                (__helper as global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware)?.Contextualize(ViewContext);
                // The dictionary keys name the component's parameters, so only attributes written
                // on the element reach it.
                var __helper_invoke_retVal = await __helper.InvokeAsync("Uzen", ProcessInvokeAsyncArgs(__context));
                // With no tag name, only the component's HTML is written and no vc:uzen wrapper
                // appears in the page.
                __output.TagName = null;
                __output.Content.SetHtmlContent(__helper_invoke_retVal);
            }
            /// <summary>
            /// Checks presence rather than value: an attribute written as title="" still adds a
            /// title key whose value is an empty string.
            /// </summary>
            private Dictionary<string, object?> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                Dictionary<string, object?> __args = new Dictionary<string, object?>();
                // Example: for <vc:uzen title="Hi"> the result holds only title = "Hi"; the
                // message key is left out rather than passed as null.
                if (__context.AllAttributes.ContainsName("title"))
                {__args["title"] = title;}
                if (__context.AllAttributes.ContainsName("message"))
                {__args["message"] = message;}
                return __args;
            }
        }
        /// <summary>
        /// Matches vc:popup elements and renders the Popup view component in their place, in the
        /// same way as the Uzen helper above.
        /// </summary>
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElementAttribute("vc:popup")]
        public class __Generated__PopupViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;
            public __Generated__PopupViewComponentTagHelper(
                global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                __helper = helper;
            }
            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }
            public string? title{ get; set; }
            public string? message{ get; set; }
            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                (__helper as global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware)?.Contextualize(ViewContext);
                // Same order as the Uzen helper: contextualize, build arguments, invoke; only the
                // component name differs.
                var __helper_invoke_retVal = await __helper.InvokeAsync("Popup", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(__helper_invoke_retVal);
            }
            private Dictionary<string, object?> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                Dictionary<string, object?> __args = new Dictionary<string, object?>();
                // As with Uzen, a missing title or message attribute leaves its key out of the
                // dictionary.
                if (__context.AllAttributes.ContainsName("title"))
                {__args["title"] = title;}
                if (__context.AllAttributes.ContainsName("message"))
                {__args["message"] = message;}
                return __args;
            }
        }
    }
}
#pragma warning restore 1591
