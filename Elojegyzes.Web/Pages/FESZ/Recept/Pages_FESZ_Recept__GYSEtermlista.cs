/*
 * Renders an HTML table of GYSESaveRecord entries. Header labels come from Sz.N, and each record
 * becomes a row showing OEP_NEV, FelirtMennyiseg, BnoKod and Oldalisag, plus a select button that
 * carries the whole record as JSON in its data-item attribute. ExecuteAsync writes static markup
 * and encoded values to the page output strictly in call order, so the order of the calls is the
 * order of the HTML. The injected properties at the end are filled in before ExecuteAsync runs,
 * and Sz is the one it reads.
 */
#pragma warning disable 1591

namespace Elojegyzes.Web.Pages.FESZ.Recept
{
    #line default
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
using System
;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The Identifier value is the view path this class is registered under, so moving or renaming
    /// the view changes how it is looked up.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/FESZ/Recept/_GYSEtermlista.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Pages_FESZ_Recept__GYSEtermlista : Microsoft.AspNetCore.Mvc.Razor.RazorPage<System.Collections.Generic.List<Elojegyzes.Models.GYSESaveRecord>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing is awaited here, which is why warning 1998 is switched off around it. Each Write
        /// or WriteLiteral call appends to the output immediately.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // WriteLiteral emits text without encoding, so these fragments must already be valid
            // HTML that the later calls continue.
            WriteLiteral(@"
<div class=""data-table-container mt-0 _GYSEtermlista"">
    <div class=""data-table-wrapper"">
        <table class=""data-table"" id=""recordTable"">
            <thead>
                <tr>
                    <th class=""string"">");
#nullable restore
#line 15 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                  // Write HTML-encodes what Sz.N returns for this key, so the
                                  // header text cannot add markup.
                                  Write(Sz.N("Név"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                    <th class=\"string\">");
#nullable restore
#line 16 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                  Write(Sz.N("Mennyiség"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                    <th class=\"string\">");
#nullable restore
#line 17 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                  Write(Sz.N("BNO kód"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                    <th class=\"string\">");
#nullable restore
#line 18 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                  Write(Sz.N("Oldaliság"));

#line default
#line hidden
#nullable disable
            // This empty fifth header sits above the button cell of each row, keeping four data
            // columns plus one action column aligned with the body.
            WriteLiteral("</th>\r\n                    <th class=\"action-1\"></th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n");
#nullable restore
#line 23 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                // Rows follow list order; each record yields exactly one tr with five cells.
                foreach (Elojegyzes.Models.GYSESaveRecord item in Model)
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <tr>\r\n                        <td class=\"string\">");
#nullable restore
#line 26 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                      // Write skips null values, so a record with a null property
                                      // renders an empty cell rather than failing. Any other value
                                      // is HTML-encoded.
                                      Write(item.OEP_NEV);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                        <td class=\"string\">");
#nullable restore
#line 27 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                      // A non-string quantity is written via its string form,
                                      // still encoded.
                                      Write(item.FelirtMennyiseg);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                        <td class=\"string\">");
#nullable restore
#line 28 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                      Write(item.BnoKod);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                        <td class=\"string\">");
#nullable restore
#line 29 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                      Write(item.Oldalisag);

#line default
#line hidden
#nullable disable
            // The data-item attribute is opened here and left unclosed. The following Write fills
            // its value, and the next WriteLiteral supplies the closing quote.
            WriteLiteral(@"</td>
                        <td class=""action-1"">
                            <button type=""button"" class=""app-btn app-btn-select-icon selectTermBack"" data-item=""");
#nullable restore
#line 31 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                                                                                                   // Write HTML-encodes the JSON, so its double quotes
                                                                                                   // become &quot; and cannot end the data-item
                                                                                                   // attribute early; the browser decodes them when the
                                                                                                   // attribute is read. Every property of
                                                                                                   // GYSESaveRecord is serialized, so any field added
                                                                                                   // to the record also ends up in the page.
                                                                                                   Write(Newtonsoft.Json.JsonConvert.SerializeObject(item));

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                                <i");
            // The icon's class attribute is built in three steps: prefix, one value, then the
            // closing quote. Its numeric arguments are position bookkeeping and do not appear in
            // the HTML.
            BeginWriteAttribute("class", " class=\"", 1315, "\"", 1353, 1);
            // The final false marks the value as a literal, so it is written as is rather than
            // encoded.
            WriteAttributeValue("", 1323, "fas fa-plus fa-fw", 1323, 30, false);
            EndWriteAttribute();
            // The tooltip text is fixed markup and is not passed through Sz.N like the headers.
            WriteLiteral(" data-toggle=\"tooltip\" title=\"Kiválaszt\"></i>\r\n                            </button>\r\n                        </td>\r\n                    </tr>\r\n");
#nullable restore
#line 35 "D:\_Repository\_GIT\Elojegyzes\Elojegyzes_Web\Pages\FESZ\Recept\_GYSEtermlista.cshtml"
                }

#line default
#line hidden
#nullable disable
            // These closing tags are written once after the loop, whatever the row count, so the
            // table stays well formed for an empty list.
            WriteLiteral("            </tbody>\r\n        </table>\r\n    </div>\r\n</div>\r\n\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Sz must be resolvable from the service container when the view is activated, because the
        /// header cells call it on every render.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SessionServices Sz { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<System.Collections.Generic.List<Elojegyzes.Models.GYSESaveRecord>> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
