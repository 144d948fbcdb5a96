#pragma warning disable 1591

namespace Elojegyzes.Web.Pages.FESZ.Esemenyek
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Elojegyzes.Models;
    using Elojegyzes.Data.Services;
    using Elojegyzes.Web.Services;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/FESZ/Esemenyek/_PrevEsemenyDataView.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Pages_FESZ_Esemenyek__PrevEsemenyDataView : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Elojegyzes.Models.PrevEsemenyClass>
    #nullable disable
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("href", "~/css/prevesemenystyles.css", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("rel", new global::Microsoft.AspNetCore.Html.HtmlString("stylesheet"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.LinkTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            Write(await Html.PartialAsync("_ModalHeader", new ModalHeaderClass() { Title = "Esemény adatai", Action = "ModelRemove('#prevEsemview')" }));
            WriteLiteral(@"

<div class=""card_ partial-bodycolor _PrevEsemenyDataView"">


    <div>
        <div class=""prevEsem-modal-body"">
            <div class=""prevEsem-cards-grid"">
                <div class=""prevEsem-card"">
                    <div class=""prevEsem-card-header-zold"">
                        <div class=""prevEsem-card-title"">
                            <svg class=""prevEsem-card-icon"" fill=""currentColor"" viewBox=""0 0 20 20"">
                                <path d=""M9 2a1 1 0 000 2h2a1 1 0 100-2H9z"" />
                                <path fill-rule=""evenodd"" d=""M4 5a2 2 0 012-2 3 3 0 003 3h2a3 3 0 003-3 2 2 0 012 2v11a2 2 0 01-2 2H6a2 2 0 01-2-2V5zm3 4a1 1 0 000 2h.01a1 1 0 100-2H7zm3 0a1 1 0 000 2h3a1 1 0 100-2h-3zm-3 4a1 1 0 100 2h.01a1 1 0 100-2H7zm3 0a1 1 0 100 2h3a1 1 0 100-2h-3z"" clip-rule=""evenodd"" />
                            </svg>
");
                                var Nem = Model.betegRec?.Neme;
                                var Eletkor = 0;
                                if (Model.betegRec != null)
                                {
                                Eletkor = DateTime.Today.Year - Model.betegRec.Szuldat.Value.Year;
                                if (Model.betegRec.Szuldat.Value.Date.AddYears(Eletkor) > DateTime.Today)
                                {
                                    Eletkor--;
                                }
                                }
            WriteLiteral("                            <strong>");
            Write(Model.betegRec?.Nev);
            WriteLiteral("</strong>&nbsp;");
            Write(Eletkor);
            WriteLiteral(" ");
            Write(Sz.N("éves"));
            WriteLiteral("&nbsp;");
            Write(Nem);
            WriteLiteral("&nbsp;");
            Write(Model.betegRec?.Taj);
            WriteLiteral("\r\n");
            WriteLiteral(@"                        </div>
                        <span class=""prevEsem-card-count"">");
            Write(Model.bnoList.Count);
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div class=\"prevEsem-card-body\">\r\n");
                            if (Model.betegRec != null)
                            {
            WriteLiteral(@"                            <div class=""person-info-additional-data"">
                                <div class=""person-info-grid"">
                                    <div class=""person-info-field"">
                                        <div class=""person-info-label"">");
            Write(Sz.N("Azonosító"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Taj);
            WriteLiteral("</div>\r\n                                    </div>\r\n\r\n                                    <div class=\"person-info-field\">\r\n                                        <div class=\"person-info-label\">");
            Write(Sz.N("Születési idő"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(string.Format("{0:yyyy.MM.dd}", Model.betegRec.Szuldat));
            WriteLiteral("</div>\r\n                                    </div>\r\n\r\n                                    <div class=\"person-info-field\">\r\n                                        <div class=\"person-info-label\">");
            Write(Sz.N("Anyja neve"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Anyjanev);
            WriteLiteral("</div>\r\n                                    </div>\r\n\r\n                                    <div class=\"person-info-field\">\r\n                                        <div class=\"person-info-label\">");
            Write(Sz.N("Állampolgárság"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Allamp);
            WriteLiteral(@"</div>
                                    </div>
                                </div>

                                <div class=""person-info-divider""></div>

                                <div class=""person-info-secondary"">
                                    <div class=""person-info-field"">
                                        <div class=""person-info-label"">");
            Write(Sz.N("Születési név"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Szulnev);
            WriteLiteral("</div>\r\n                                    </div>\r\n                                    <div class=\"person-info-field\">\r\n                                        <div class=\"person-info-label\">");
            Write(Sz.N("Email"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Email);
            WriteLiteral("</div>\r\n                                    </div>\r\n                                    <div class=\"person-info-field\">\r\n                                        <div class=\"person-info-label\">");
            Write(Sz.N("Telefon"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Tel);
            WriteLiteral("</div>\r\n                                    </div>\r\n                                    <div class=\"person-info-field\">\r\n                                        <div class=\"person-info-label\">");
            Write(Sz.N("Lakcim"));
            WriteLiteral("</div>\r\n                                        <div class=\"person-info-value\">");
            Write(Model.betegRec.Irsz);
            WriteLiteral("&nbsp;");
            Write(Model.betegRec.Varos);
            WriteLiteral("&nbsp;");
            Write(Model.betegRec.Cim);
            WriteLiteral(@"</div>
                                    </div>
                                </div>
                            </div>
");
                            }
            WriteLiteral(@"                    </div>
                </div>
                <div class=""flex"">
                    <div class=""col-md-6 pl-0"">
");
            WriteLiteral(@"                        <div class=""prevEsem-card"">
                            <div class=""prevEsem-card-header"">
                                <div class=""prevEsem-card-title"">
                                    <svg class=""prevEsem-card-icon"" fill=""currentColor"" viewBox=""0 0 20 20"">
                                        <path d=""M9 2a1 1 0 000 2h2a1 1 0 100-2H9z"" />
                                        <path fill-rule=""evenodd"" d=""M4 5a2 2 0 012-2 3 3 0 003 3h2a3 3 0 003-3 2 2 0 012 2v11a2 2 0 01-2 2H6a2 2 0 01-2-2V5zm3 4a1 1 0 000 2h.01a1 1 0 100-2H7zm3 0a1 1 0 000 2h3a1 1 0 100-2h-3zm-3 4a1 1 0 100 2h.01a1 1 0 100-2H7zm3 0a1 1 0 100 2h3a1 1 0 100-2h-3z"" clip-rule=""evenodd"" />
                                    </svg>
                                    ");
            Write(Sz.N("BNO-kódok"));
            WriteLiteral("\r\n                                </div>\r\n                                <span class=\"prevEsem-card-count\">");
            Write(Model.bnoList.Count);
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"prevEsem-card-body\">\r\n");
                                 if (Model.bnoList.Count > 0)
                                {
                                    foreach (var r in Model.bnoList)
                                    {
            WriteLiteral(@"                                        <div class=""prevEsem-card-item"">
                                            <div class=""prevEsem-card-item-code"">");
            Write(r.BnoKod);
            WriteLiteral("</div>\r\n                                            <div class=\"prevEsem-card-item-text\">");
            Write(Sz.N(r.BnoNev) );
            WriteLiteral("</div>\r\n                                        </div>\r\n");
                                    }
                                }
            WriteLiteral("                            </div>\r\n                        </div>\r\n                    </div>\r\n" +
"                    <div class=\"col-md-6 pr-0\">\r\n");
            WriteLiteral(@"                        <div class=""prevEsem-card"">
                            <div class=""prevEsem-card-header"">
                                <div class=""prevEsem-card-title"">
                                    <svg class=""prevEsem-card-icon"" fill=""currentColor"" viewBox=""0 0 20 20"">
                                        <path d=""M9 2a1 1 0 000 2h2a1 1 0 100-2H9z"" />
                                        <path fill-rule=""evenodd"" d=""M4 5a2 2 0 012-2 3 3 0 003 3h2a3 3 0 003-3 2 2 0 012 2v11a2 2 0 01-2 2H6a2 2 0 01-2-2V5zm3 4a1 1 0 000 2h.01a1 1 0 100-2H7zm3 0a1 1 0 000 2h3a1 1 0 100-2h-3zm-3 4a1 1 0 100 2h.01a1 1 0 100-2H7zm3 0a1 1 0 100 2h3a1 1 0 100-2h-3z"" clip-rule=""evenodd"" />
                                    </svg>
                                    ");
            Write(Sz.N("OENO-kódok"));
            WriteLiteral("\r\n                                </div>\r\n                                <span class=\"prevEsem-card-count\">");
            Write(Model.oenoList.Count);
            WriteLiteral("</span>\r\n                            </div>\r\n                            <div class=\"prevEsem-card-body\">\r\n");
                                 if (Model.oenoList.Count > 0)
                                {
                                    foreach (var r in Model.oenoList)
                                    {
            WriteLiteral(@"                                        <div class=""prevEsem-card-item"">
                                            <div class=""prevEsem-card-item-code"">");
            Write(r.BeavKod);
            WriteLiteral(" - ");
            Write(r.BeavMenny);
            WriteLiteral("</div>\r\n                                            <div class=\"prevEsem-card-item-text\">");
            Write(Sz.N(r.BeavNev));
            WriteLiteral("</div>\r\n                                        </div>\r\n");
                                    }
                                }
            WriteLiteral(@"                            </div>
                        </div>
                    </div>
                </div>

                
");
            WriteLiteral(@"                <div class=""prevEsem-card prevEsem-card-full prevEsem-card-anamnesis"">
                    <div class=""prevEsem-card-header"">
                        <div class=""prevEsem-card-title"">
                            <svg class=""prevEsem-card-icon"" fill=""currentColor"" viewBox=""0 0 20 20"">
                                <path fill-rule=""evenodd"" d=""M18 10a8 8 0 11-16 0 8 8 0 0116 0zm-7-4a1 1 0 11-2 0 1 1 0 012 0zM9 9a1 1 0 000 2v3a1 1 0 001 1h1a1 1 0 100-2v-3a1 1 0 00-1-1H9z"" clip-rule=""evenodd"" />
                            </svg>
                            ");
            Write(Sz.N("Esemenényhez kapcsolódó dokumentumok"));
            WriteLiteral("\r\n                        </div>\r\n                        <span class=\"prevEsem-card-count\">");
            Write(Model.histDok.Where(w=>w.Szoveg!= "").Count());
            WriteLiteral("</span>\r\n                    </div>\r\n                    <div class=\"prevEsem-card-body\">\r\n");
                                if (Model.histDok.Count > 0)
                                {
                                    foreach (var r in Model.histDok)
                                    {
                                        if (r.Szoveg != "")
                                        {
            WriteLiteral(@"                                    <div class=""prevEsem-card-document"">
                                        <div class=""prevEsem-card-document-header"">
                                            <svg class=""prevEsem-card-document-icon"" fill=""currentColor"" viewBox=""0 0 20 20"">
                                                <path fill-rule=""evenodd"" d=""M4 4a2 2 0 012-2h4.586A2 2 0 0112 2.586L15.414 6A2 2 0 0116 7.414V16a2 2 0 01-2 2H6a2 2 0 01-2-2V4zm2 6a1 1 0 011-1h6a1 1 0 110 2H7a1 1 0 01-1-1zm1 3a1 1 0 100 2h6a1 1 0 100-2H7z"" clip-rule=""evenodd"" />
                                            </svg>
                                            <span class=""prevEsem-card-document-name"">");
            Write(Sz.N(r.Leiras));
            WriteLiteral("</span>\r\n                                        </div>\r\n                                        <div class=\"prevEsem-card-document-text\">\r" +
"\n                                            ");
            Write(Sz.N(r.Szoveg));
            WriteLiteral("\r\n                                        </div>\r\n                                    </div>\r\n");
                                        }
                                    }
                                }
            WriteLiteral("                    </div>\r\n                </div>\r\n");
                if (Model.recptek.Count() > 0)
                {
            WriteLiteral(@"                    <div class=""prevEsem-card "">
                        <div class=""prevEsem-card-header"">
                            <div class=""prevEsem-card-title"">
                                <svg class=""prevEsem-card-icon"" fill=""currentColor"" viewBox=""0 0 20 20"">
                                    <path fill-rule=""evenodd"" d=""M3 3a1 1 0 011-1h12a1 1 0 011 1v3a1 1 0 01-.293.707L12 11.414V15a1 1 0 01-.293.707l-2 2A1 1 0 018 17v-5.586L3.293 6.707A1 1 0 013 6V3z"" clip-rule=""evenodd"" />
                                </svg>
                                Felírt gyógyszerek
                            </div>
                            <span class=""prevEsem-card-count"">");
            Write(Model.recptek.Count);
            WriteLiteral(@"</span>
                        </div>
");
                         if (Model.recptek.Count > 0)
                         {
            WriteLiteral("                            <div class=\"prevEsem-card-body\">\r\n");
                                foreach (var r in Model.recptek)
                                {
            WriteLiteral(@"                                    <div class=""flex"">
                                        <div class=""col-md-6"">
                                            <div class=""prevEsem-card-item-code"">");
            Write(r.nev);
            WriteLiteral(" - ");
            Write(r.kisz);
            WriteLiteral(@"</div>
                                        </div>
                                        <div class=""col-md-6"">
                                            <div class=""prevEsem-card-item-text"">&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;dózis:");
            Write(r.dozis);
            WriteLiteral(" felírva: ");
            Write(r.db);
            WriteLiteral(" db  ");
            Write(string.Format("{0:yyyy.MM.dd HH:mm}",r.felirva));
            WriteLiteral(@"</div>
                                        </div>
                                    </div>
");
                                }
            WriteLiteral("                            </div>\r\n");
                        }
            WriteLiteral("                    </div>\r\n");
                }
            WriteLiteral("            </div>\r\n        </div>\r\n    </div>\r\n\r\n");
            WriteLiteral("</div>\r\n\r\n");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("link", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "0fd0b1c573c06d761196bfe1dc8f044fecbf891059ad4db7474ab8258dcfeeb234734", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.LinkTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper.Href = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper.AppendVersion = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_LinkTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SessionServices Sz { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Elojegyzes.Models.PrevEsemenyClass> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
