#pragma warning disable 1591

namespace Elojegyzes.Web.Pages.FESZ.Dolgozo
{
    #line default
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (5,7)-(7,14) "Pages\_ViewImports.cshtml"
using System;

#line default
#line hidden
#nullable disable
#nullable restore
#line (7,12)-(7,18) "Pages\_ViewImports.cshtml"
using Dtx;

#line default
#line hidden
#nullable disable
#line 2 "Pages/FESZ/Dolgozo/Munkavallalo.cshtml"
using Elojegyzes.Bll.Fesz;

#line default
#line hidden
#nullable disable
#line 3 "Pages/FESZ/Dolgozo/Munkavallalo.cshtml"
using Elojegyzes.Models.Fesz;

#line default
#line hidden
#nullable disable
#line 4 "Pages/FESZ/Dolgozo/Munkavallalo.cshtml"
using Elojegyzes.Models.Fesz.Dtos;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/FESZ/Dolgozo/Munkavallalo.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Pages_FESZ_Dolgozo_Munkavallalo : global::Microsoft.AspNetCore.Mvc.RazorPages.Page
    #nullable disable
    {
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:munkakorok")]
        public class __Generated__MunkakorokViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__MunkakorokViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public global::System.Collections.Generic.List<global::Elojegyzes.Models.Fesz.MunkavallaloMunkakorokViewRec> munkakor { get; set; }
            public decimal munkas { get; set; }
            public global::Elojegyzes.Models.Fesz.FeszMunkavallaloRec dolg { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("Munkakorok", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("munkakor"))
                {
                    args["munkakor"] = munkakor;
                }
                if (__context.AllAttributes.ContainsName("munkas"))
                {
                    args["munkas"] = munkas;
                }
                if (__context.AllAttributes.ContainsName("dolg"))
                {
                    args["dolg"] = dolg;
                }
                return args;
            }
        }
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:munkakor-valaszt")]
        public class __Generated__MunkakorValasztViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__MunkakorValasztViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public global::System.Collections.Generic.List<global::Elojegyzes.Models.Fesz.MunkavallaloMunkakorokViewRec> munkakor { get; set; }
            public decimal munkas { get; set; }
            public global::Elojegyzes.Models.Fesz.FeszMunkavallaloRec dolg { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("MunkakorValaszt", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("munkakor"))
                {
                    args["munkakor"] = munkakor;
                }
                if (__context.AllAttributes.ContainsName("munkas"))
                {
                    args["munkas"] = munkas;
                }
                if (__context.AllAttributes.ContainsName("dolg"))
                {
                    args["dolg"] = dolg;
                }
                return args;
            }
        }
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:beosztas-karb")]
        public class __Generated__BeosztasKarbViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__BeosztasKarbViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public global::Elojegyzes.Models.Fesz.FeszMunkavallaloRec dolgozo { get; set; }
            public global::Elojegyzes.Models.Fesz.FeszBeosztasRec beoszt { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("BeosztasKarb", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("dolgozo"))
                {
                    args["dolgozo"] = dolgozo;
                }
                if (__context.AllAttributes.ContainsName("beoszt"))
                {
                    args["beoszt"] = beoszt;
                }
                return args;
            }
        }
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:eletmod")]
        public class __Generated__EletmodViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__EletmodViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public global::Elojegyzes.Models.Fesz.FeszMunkavallaloRec dolgozo { get; set; }
            public global::System.Collections.Generic.List<global::Elojegyzes.Models.Beteg.EletmodRec> eletmodadatok { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("Eletmod", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("dolgozo"))
                {
                    args["dolgozo"] = dolgozo;
                }
                if (__context.AllAttributes.ContainsName("eletmodadatok"))
                {
                    args["eletmodadatok"] = eletmodadatok;
                }
                return args;
            }
        }
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:beteg-jellemzo")]
        public class __Generated__BetegJellemzoViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__BetegJellemzoViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public global::Elojegyzes.Models.Fesz.FeszMunkavallaloRec dolgozo { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("BetegJellemzo", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("dolgozo"))
                {
                    args["dolgozo"] = dolgozo;
                }
                return args;
            }
        }
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:kotelezo-vizsgalatok")]
        public class __Generated__KotelezoVizsgalatokViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__KotelezoVizsgalatokViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public global::Elojegyzes.Models.Fesz.FeszMunkavallaloRec dolgozo { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("KotelezoVizsgalatok", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("dolgozo"))
                {
                    args["dolgozo"] = dolgozo;
                }
                return args;
            }
        }
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:bmenu")]
        public class __Generated__BmenuViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__BmenuViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                this.__helper = helper;
            }

            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute()]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute()]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; }

            public string tipus { get; set; }

            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                if (__helper is global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware contextAwareComponent)
                {
                    contextAwareComponent.Contextualize(ViewContext);
                }

                var content = await __helper.InvokeAsync("Bmenu", ProcessInvokeAsyncArgs(__context));
                __output.TagName = null;
                __output.Content.SetHtmlContent(content);
            }

            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("tipus"))
                {
                    args["tipus"] = tipus;
                }
                return args;
            }
        }
    }
}
#pragma warning restore 1591
