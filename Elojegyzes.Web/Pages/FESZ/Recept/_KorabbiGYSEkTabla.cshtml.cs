/*
 * Renders the content of a modal for a patient's earlier records. It writes two hidden inputs
 * bound to history and beteg, then a header from the _ModalHeader partial, then either a
 * scrollable ten-column table with one row per entry of korabbiGYSEkRecs or an alert when that
 * list is null, and ends with a "new" button that is disabled when LezartEsemeny is true.
 * Everything happens in ExecuteAsync, which writes literal markup and model values straight into
 * the output in document order. The injected As and Sz supply the label text, and Html builds the
 * fields bound to the KorabbiGYSEClass model.
 */
#pragma warning disable 1591

namespace Elojegyzes.Web.Pages.FESZ.Recept
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/_ViewImports.cshtml"
using Elojegyzes;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/_ViewImports.cshtml"
using Elojegyzes.Web;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The base type RazorPage&lt;KorabbiGYSEClass&gt; makes Model strongly typed, so every Model.x
    /// below is checked against that class. The properties marked RazorInject are filled in before
    /// ExecuteAsync runs.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Pages_FESZ_Recept__KorabbiGYSEkTabla : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Elojegyzes.Models.KorabbiGYSEClass>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Builds the whole response by appending literal markup and values in source order. The
        /// only awaited step is the header partial, so moving statements changes where their output
        /// lands in the HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            string focusOn="";
            
#nullable restore
#line 1 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
// HiddenFor takes the input's name and value from the expression, so the name stays "history" and
// a posted form binds back to that property. The anonymous object only overrides the id, fixing it
// at Id_history_korabbireceptekhez so page script can find the field by a stable id.
Write(Html.HiddenFor(m=>m.history, new { id = "Id_history_korabbireceptekhez"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 2 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
// Same pattern as the history field: the name comes from beteg, and the id is fixed at
// Id_beteg_korabbireceptekhez.
Write(Html.HiddenFor(m=>m.beteg, new { id = "Id_beteg_korabbireceptekhez"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 4 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
// Awaited so the header markup is complete before the table is written after it. The partial gets
// its own new ModalHeaderClass rather than this page's model. Title and Action are passed through
// as plain strings, and how they are shown is decided inside _ModalHeader.
Write(await Html.PartialAsync("_ModalHeader", new ModalHeaderClass{Title="Felírt segédeszközök", Action= "ModelHide('#GYSEkview')"}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 6 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
 // Only null is tested. An empty but non-null list still renders the table with its header row and
 // an empty tbody, and the alert in the else branch appears only when the list itself is null.
 if(Model.korabbiGYSEkRecs!=null) {

#line default
#line hidden
#nullable disable
            // The wrapper's dt-scroll400 class and the table id korabbireceptektabla are the hooks
            // styles and script use to reach this table. The first header cell gets the same 250px
            // max-width as the first data cell so the column lines up.
            WriteLiteral("    <div class=\"mt-3 data-table-container _KorabbiGYSEkTabla\">\r\n        <div class=\"data-table-wrapper dt-scroll400\">\r\n            <table class=\"data-table\" id=\"korabbireceptektabla\">\r\n                <thead>\r\n                    <tr>\r\n");
            WriteLiteral("                        <th style=\"max-width:250px;\">");
#nullable restore
#line 13 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                               // The header has ten labels, each passed through
                                               // As.N before it is written. Their order must match
                                               // the ten cells written per row in the loop below
                                               // (Nev through Helyettesitheto), or columns will sit
                                               // under the wrong heading.
                                               Write(As.N("Gyógyszer neve"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 14 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Kiszerelés"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 15 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Napiszám"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 16 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Dózis"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 17 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Darab"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 18 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Csomagolás"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 19 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("BNO"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 20 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Jogcim"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 21 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Felirva"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                        <th>");
#nullable restore
#line 22 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                       Write(As.N("Helyettesítő"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</th>\r\n                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
#nullable restore
#line 26 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                     // Writes exactly one row per element, in whatever order the collection
                     // enumerates; nothing is sorted or filtered here. Each row carries the class
                     // korabbireceptektablasor, which row-level styling or script can select.
                     foreach(var k in Model.korabbiGYSEkRecs) {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <tr class=\"korabbireceptektablasor\">\r\n");
            WriteLiteral("                            <td style=\"max-width:250px;\">");
#nullable restore
#line 29 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                                    // Write HTML-encodes string values, so text in these
                                                    // fields is shown literally and not parsed as
                                                    // markup.
                                                    Write(k.Nev);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line 30 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                           Write(k.Kisz);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line 31 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                           // The third column, labelled "Napiszám", shows Adag1; this
                           // label-to-property pairing is set only by position.
                           Write(k.Adag1);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line 32 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                           Write(k.Dozis);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line 33 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                           Write(k.Dbszam);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td>");
#nullable restore
#line 34 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                           Write(k.Csomagolas);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td class=\"text-center\">");
#nullable restore
#line 35 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                               Write(k.Bno);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td class=\"text-center\">");
#nullable restore
#line 36 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                               Write(k.Jogcim);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td class=\"text-center\">");
#nullable restore
#line 37 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                               // The custom format yields a four-digit year, then
                                               // two-digit month and day, separated by literal
                                               // dots. If Felirva is a nullable type holding null,
                                               // the interpolation produces an empty string and the
                                               // cell is blank.
                                               Write($"{k.Felirva:yyyy.MM.dd}");

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                            <td class=\"text-center\">");
#nullable restore
#line 38 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                               // Last of the ten cells; it must stay in step with
                                               // the tenth header label.
                                               Write(k.Helyettesitheto);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n                        </tr>\r\n");
#nullable restore
#line 40 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                     }

#line default
#line hidden
#nullable disable
            // Closes the tbody, table and both wrapper divs opened before the loop, so these tags
            // are emitted only in the non-null branch.
            WriteLiteral("                </tbody>\r\n            </table>\r\n        </div>\r\n    </div>\r\n");
#nullable restore
#line 45 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
 }
 else {

#line default
#line hidden
#nullable disable
            // Shown instead of the table when korabbiGYSEkRecs is null. The fixed id noreceptadat
            // lets script detect that no records were rendered, and the no-hide class sits
            // alongside the alert styling.
            WriteLiteral("    <div id=\"noreceptadat\" class=\"alert alert-success no-hide text-center\">");
#nullable restore
#line 46 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                                                     // Unlike the column headers, this message and the
                                                                     // button text go through Sz.N rather than As.N.
                                                                     Write(Sz.N("Nincs korábbi recept!"));

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n");
#nullable restore
#line 47 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
 }

#line default
#line hidden
#nullable disable
            // The footer is written after either branch, so the new-record button appears whether
            // the list is null, empty or filled.
            WriteLiteral("<div class=\"justify-content-around d-flex align-items-center  mb-2 mt-2\">\r\n");
#nullable restore
#line 49 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
    // The two branches differ only in the disabled attribute. When LezartEsemeny is true the
    // button still carries onclick="NewGyse()", but browsers do not fire click events on disabled
    // buttons, so the handler cannot be triggered from it.
    if(Model.LezartEsemeny) {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <button type=\"button\" onclick=\"NewGyse()\" class=\"app-btn app-btn-new\" disabled>\r\n            <i class=\"fas fa-save fa-fw\"></i>&nbsp;");
#nullable restore
#line 51 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                              Write(Sz.N("Új recept"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </button>\r\n");
#nullable restore
#line 53 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
    }
    else {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <button type=\"button\" onclick=\"NewGyse()\" class=\"app-btn app-btn-new\">\r\n            <i class=\"fas fa-save fa-fw\"></i>&nbsp;");
#nullable restore
#line 55 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
                                              // Same label call as the disabled variant, so the
                                              // button text is identical in both states.
                                              Write(Sz.N("Új recept"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n        </button>\r\n");
#nullable restore
#line 57 "/Users/devuser/source/Alkarmazasok/API/Elojegyzes.Web/Pages/FESZ/Recept/_KorabbiGYSEkTabla.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The RazorInject properties are assigned when the page is activated, before rendering.
        /// The default! initializer only satisfies nullable analysis and supplies no usable value.
        /// As provides the column-header labels.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Elojegyzes.AdminService As { get; private set; } = default!;
        /// <summary>
        /// Sz provides the labels for the empty-list alert and the button.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Elojegyzes.SessionServices Sz { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed to KorabbiGYSEClass so the HiddenFor lambdas above resolve history and beteg
        /// against the model at compile time.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Elojegyzes.Models.KorabbiGYSEClass> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
