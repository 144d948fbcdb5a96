/*
 * Renders a modal card holding a sortable-looking data table for the current Feszkartonozo_Model,
 * and loads a table script after it. ExecuteAsync writes in a fixed order: an optional one-time
 * message read from the session key "altmessage" and shown through the Uzen view component, the
 * "_ModalHeader" partial, fifteen header cells, one row per entry of Model.l, and finally a script
 * tag for ~/js/tablesort.js. The two tag-helper blocks share the instance fields for the execution
 * context, runner, scope manager and attribute buffer, so each block must pair Begin with End
 * before the next one starts. The nested tag helper turns the vc:uzen element into a call to the
 * "Uzen" view component, passing only the attributes actually written in the markup.
 */
#pragma warning disable 1591

namespace Elojegyzes.Web.Pages.FESZ
{
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc.Rendering;

    /// <summary>
    /// Razor page class whose Model is Feszkartonozo_Model; the Identifier metadata ties it to the
    /// /Pages/FESZ/_FeszKartonozo.cshtml view path, which is how the view engine locates it when
    /// the partial is requested.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute(@"Identifier", @"/Pages/FESZ/_FeszKartonozo.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Pages_FESZ__FeszKartonozo : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::Feszkartonozo_Model>
    {
        /// <summary>
        /// Shared by every render: the src value for the script tag, stored as HtmlString so the
        /// "~/js/tablesort.js" text is written as-is and later handed to both the URL resolution
        /// and script tag helpers.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/js/tablesort.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Instance of the nested vc:uzen helper, created fresh for each message render.
        /// </summary>
        private __Generated__UzenViewComponentTagHelper __UzenViewComponentTagHelper;
        /// <summary>
        /// Current tag-helper scope; Begin at the start of each tag-helper block replaces it and
        /// End restores the enclosing one, so both blocks in ExecuteAsync reuse this one field.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs ProcessAsync on every tag helper added to the current execution context, in the
        /// order they were added.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Holds the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute; it is reused for title and then message, so each value is
        /// copied into its property before the next capture overwrites it.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created lazily on first use and then kept for the life of the page instance, so renders
        /// that never reach a tag helper do not build a scope manager.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // The two delegates let the scope manager redirect output into a buffer while
                    // tag-helper content is produced and switch back afterwards.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Resolves the leading "~" in the script src against the application base path.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        /// <summary>
        /// Writes the script element and, with AppendVersion set, adds a version query value to its
        /// src.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Renders the whole view into the page writer; the order of writes below is the order of
        /// the HTML, and the async lambdas with empty bodies give each tag helper no child content.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // A null value and an empty string both skip the message block, so clearing the key to
            // "" at the end of the block acts the same as removing it.
            if (Context.Session.GetString("altmessage") != null && Context.Session.GetString("altmessage") != "")
            {
                // Read once more and kept in text so the same value is used for the message
                // attribute below.
                var text = Context.Session.GetString("altmessage");

WriteLiteral("    ");
            // Opens a tag-helper scope for the vc:uzen element; the id string only distinguishes
            // this tag-helper site from the script one further down.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("vc:uzen", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ba0f964e292a7d3fe3232370220774c28b03244cfe51a1eba413417d58e322424645", async() => {
            }
            );
            // CreateTagHelper builds the helper through the page's activator, which supplies the
            // IViewComponentHelper its constructor needs.
            __UzenViewComponentTagHelper = CreateTagHelper<__Generated__UzenViewComponentTagHelper>();
            __tagHelperExecutionContext.Add(__UzenViewComponentTagHelper);
            // Output between this call and EndWriteTagHelperAttribute goes to a buffer instead of
            // the page, which is how a literal becomes a string attribute value.
            BeginWriteTagHelperAttribute();
WriteLiteral("Üzenet!");
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Setting the property is what reaches the view component; AddTagHelperAttribute also
            // records the attribute so ProcessInvokeAsyncArgs can see that title was written.
            __UzenViewComponentTagHelper.title = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("title", __UzenViewComponentTagHelper.title, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            BeginWriteTagHelperAttribute();
// The session text is captured exactly as stored, so message holds the same characters that were
// read from "altmessage".
WriteLiteral(text);
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            __UzenViewComponentTagHelper.message = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("message", __UzenViewComponentTagHelper.message, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs ProcessAsync of the Uzen helper, which fills the output with the view component
            // result.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The helper sets its own content, so this branch only applies when it leaves the
            // content untouched; then the empty child content is used.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the scope opened above; leaving it open would make the script block below
            // nest inside this one.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
WriteLiteral("\r\n");
                // Clears the message after it has been written once, so the next render of this
                // view skips the block unless "altmessage" is set again.
                Context.Session.SetString("altmessage", "");
            }

WriteLiteral("<div class=\"card_ _FeszKartonozo\">\r\n    <div class=\"transform\">\r\n        \r\n        ");
#nullable restore
#line 12 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
   // The partial gets the model title and an Action string naming the '#FeszKartonozoView'
   // element; the partial result is IHtmlContent and is written without further encoding.
   Write(await Html.PartialAsync("_ModalHeader", new ModalHeaderClass{Title = Model.Title, Action = "ModelRemove('#FeszKartonozoView')"}));

#line default
#line hidden
#nullable disable
// Opens the scrolling wrapper and a table whose 2200px minimum width keeps its many columns from
// being squeezed; the two leading empty headers sit above the two icon columns of each row.
WriteLiteral(@"

        <div class=""data-table-container mt-0"">
            <div class=""data-table-wrapper dt-scroll500"">
                <table class=""data-table"" id=""tulajdTable-second"" style=""min-width: 2200px;z-index:1;"">
                    <thead>
                        <tr>
                            <th scope=""col"" class=""wb-1""></th>
                            <th scope=""col"" class=""wb-1""></th>
                            <th data-column-id=""tipus"" scope=""col"" class=""text-center"">");
#nullable restore
#line 21 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                  // Each header label is the result of Sz.N with a
                                                                  // fixed key, passed through Write, which
                                                                  // HTML-encodes a plain string result; the
                                                                  // data-column-id values give every column a stable
                                                                  // name independent of the label text.
                                                                  Write(Sz.N("Típus."));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"idopont\" scope=\"col\" class=\"text-center\">");
#nullable restore
#line 22 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Sz.N("Időpont"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"taj\" scope=\"col\" class=\"text-center\">");
#nullable restore
#line 23 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                   Write(Sz.N("TAJ"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"nev\" scope=\"col\" class=\"text-left\">");
#nullable restore
#line 24 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                   Write(Sz.N("Név"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"szuldat\" scope=\"col\" class=\"text-left\">");
#nullable restore
#line 25 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                      Write(Sz.N("Szül ideje"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"vizsgtip\" scope=\"col\" class=\"text-left\">");
#nullable restore
#line 26 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                       Write(Sz.N("Vizsgálat típusa"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"kezorv\" scope=\"col\" class=\"text-left\">");
#nullable restore
#line 27 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                  Write(Sz.N("Kezelő orvos"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"megj\" scope=\"col\" class=\"text-center\">");
#nullable restore
#line 28 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                    Write(Sz.N("Megjegyzés"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"anyja\" scope=\"col\" class=\"text-center\">");
#nullable restore
#line 29 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                    Write(Sz.N("Anyja neve"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"lakcim\" scope=\"col\" class=\"text-left\">");
#nullable restore
#line 30 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                   Write(Sz.N("Lakcíme"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"sorsz\" scope=\"col\" class=\"text-center\">");
#nullable restore
#line 31 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                     Write(Sz.N("Sorszám"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                            <th data-column-id=\"kezelo\" scope=\"col\" class=\"text-center\">");
#nullable restore
#line 32 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                     Write(Sz.N("Kezelő"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n");
// Unlike the columns before it, this header cell has no data-column-id attribute.
WriteLiteral("                            <th scope=\"col\" class=\"text-center\">");
#nullable restore
#line 36 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                Write(Sz.N("Rögzítés ideje"));

#line default
#line hidden
#nullable disable
WriteLiteral("</th>\r\n                        </tr>\r\n                    </thead>\r\n                    <tbody>\r\n");
#nullable restore
#line 58 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                         // Rows are written only when a model is present and Model.l has at least
                         // one entry; otherwise the tbody is left empty.
                         if(Model !=null && Model.l.Count > 0)
                        {
                            // Declared once outside the loop, but reset at the top of every
                            // iteration so no colour carries over from the previous row.
                            string style = "";

                            for (int i = 0; i< Model.l.Count; i++)
                            {
                                // Row colour rules: white by default, a light green tint when
                                // Dolgozo is above zero, and a light blue tint when Tipus is "C".
                                // The "C" check runs last, so it wins; for example Dolgozo = 5
                                // with Tipus = "C" gives rgb(240,243,255), while Dolgozo = 5 with
                                // Tipus = "A" gives rgb(250,255,240).
                                style = "background-color:rgb(255,255,255)";
                                if (Model.l[i].Dolgozo > 0 )
                                {
                                    style = "background-color:rgb(250,255,240)";
                                }
                                if (Model.l[i].Tipus == "C")
                                {
                                    style = "background-color:rgb(240,243,255)";
                                }

#line default
#line hidden
#nullable disable
WriteLiteral("                                <tr");
// The style value is written without quotes; that holds for all three colour strings because none
// contains a space.
BeginWriteAttribute("style", " style=", 3418, "", 3430, 1);
#nullable restore
#line 75 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
// The style string is HTML-encoded as it is written, since it is passed as a non-literal value.
WriteAttributeValue("", 3425, style, 3425, 5, false);

#line default
#line hidden
#nullable disable
EndWriteAttribute();
// Hidden cells at the start of the row carry Id_beteg and egyseg in the markup without showing
// them.
WriteLiteral(">\r\n                                    <td class=\"data-table-text-14\" style=\"display:none\">");
#nullable restore
#line 76 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                    Write(Model.l[i].Id_beteg);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"display:none\">");
#nullable restore
#line 77 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                    Write(Model.l[i].egyseg);

#line default
#line hidden
#nullable disable
// First visible cell is an icon link; its title text, like every header label, comes from Sz.N and
// is encoded when written.
WriteLiteral(@"</td>
                                    <td class=""data-table-text-14"" style=""text-align: center;"" id=""feszkartonozoPaciensModositas"">
                                        <a type=""submit"">
                                            <i id=""feszkartonozoPaciensModositas1"" class=""fa-solid fa-person-circle-plus""");
BeginWriteAttribute("title", " title=\"", 3973, "\"", 4008, 1);
#nullable restore
#line 79 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
WriteAttributeValue("", 3981, Sz.N("Páciens módosítása"), 3981, 27, false);

#line default
#line hidden
#nullable disable
EndWriteAttribute();
// Second icon cell follows the same pattern with its own title key.
WriteLiteral(@"></i>
                                        </a>
                                    </td>
                                    <td class=""data-table-text-14"" style=""text-align: center;"" id=""feszkartonozoEsemenyNyitas"">
                                        <a type=""submit"">
                                            <i id=""feszkartonozoEsemenyNyitas1"" class=""fa-solid fa-book-medical""");
BeginWriteAttribute("title", " title=\"", 4405, "\"", 4440, 1);
#nullable restore
#line 83 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
WriteAttributeValue("", 4413, Sz.N("Események nyitása."), 4413, 27, false);

#line default
#line hidden
#nullable disable
EndWriteAttribute();
WriteLiteral("></i>\r\n                                        </a>\r\n                                    </td>\r\n                                    <td class=\"data-table-text-14\" style=\"text-align:center;\">");
#nullable restore
#line 86 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Model.l[i].Tipus);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"text-align:center;\">");
#nullable restore
#line 87 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         // The custom format gives year.month.day hour:minute
                                                                         // with dots; in .NET custom date formats ":" takes
                                                                         // the time separator of the current culture, while
                                                                         // the dots are literal.
                                                                         Write(string.Format("{0:yyyy.MM.dd HH:mm}", Model.l[i].Id_kartonozva));

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"  text-align:left;\">");
#nullable restore
#line 88 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Model.l[i].Taj);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14 strong600\" style=\"  text-align:left;\">");
#nullable restore
#line 89 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                                  Write(Model.l[i].Betegnev);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"text-align:center;\">");
#nullable restore
#line 90 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         // Birth date is written with the date part only.
                                                                         Write(string.Format("{0:yyyy.MM.dd}", Model.l[i].Szuldat));

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"text-align:left;\">");
#nullable restore
#line 91 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Model.l[i].Fi_fe_v_jelleg_tipkod);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\" text-align:left;\">");
#nullable restore
#line 92 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                        Write(Model.l[i].kezeloorvos);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"text-align:left;\">");
#nullable restore
#line 93 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Model.l[i].Megj);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\" text-align:left;\">");
#nullable restore
#line 94 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                        Write(Model.l[i].Anyjanev);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\" text-align:left;\">");
#nullable restore
#line 95 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                        // Varos and Cim share one cell, joined by a single
                                                                        // space that is written even when one of them is
                                                                        // empty.
                                                                        Write(Model.l[i].Varos);

#line default
#line hidden
#nullable disable
WriteLiteral(" ");
#nullable restore
#line 95 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                                       Write(Model.l[i].Cim);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"  text-align:left;\">");
#nullable restore
#line 96 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Model.l[i].Sorszam);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"text-align:left;\">");
#nullable restore
#line 97 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(Model.l[i].Kezelonev);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n");
// Datum uses the same date-and-time format as Id_kartonozva above.
WriteLiteral("                                    <td class=\"data-table-text-14\" style=\"  text-align:left;\">");
#nullable restore
#line 101 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                         Write(string.Format("{0:yyyy.MM.dd HH:mm}", Model.l[i].Datum));

#line default
#line hidden
#nullable disable
// Dolgozo is also written to a hidden cell, next to the value that already decided the row colour.
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"display:none\">");
#nullable restore
#line 102 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                    Write(Model.l[i].Dolgozo);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\" style=\"display:none\">");
#nullable restore
#line 103 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                                    Write(Model.l[i].Id_kart);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                    <td class=\"data-table-text-14\"");
// With no values, the pair emits an empty style attribute on this cell.
BeginWriteAttribute("style", " style=\"", 6641, "\"", 6649, 0);
EndWriteAttribute();
WriteLiteral(">");
#nullable restore
#line 104 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                                                           // The last cell repeats Id_beteg, this time visible,
                                                           // after the hidden copy at the start of the row.
                                                           Write(Model.l[i].Id_beteg);

#line default
#line hidden
#nullable disable
WriteLiteral("</td>\r\n                                </tr>\r\n");
#nullable restore
#line 107 "e:\MunkaKuka\VELTETIX6\Pages\FESZ\_FeszKartonozo.cshtml"
                            }
                        }

#line default
#line hidden
#nullable disable
// Closes the table and the card containers before the script is added, so the table exists in the
// page before the script tag that follows it.
WriteLiteral("                    </tbody>\r\n\r\n                </table>\r\n\r\n\r\n            </div>\r\n\r\n        </div>\r\n\r\n    </div>\r\n</div>\r\n");
            // Second tag-helper scope, for the script element; both helpers below run against this
            // one context.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "ba0f964e292a7d3fe3232370220774c28b03244cfe51a1eba413417d58e3224224383", async() => {
            }
            );
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.ScriptTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper);
            // The src taken from the shared static attribute is given to the script helper and
            // also recorded as an attribute so the URL helper can resolve "~".
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.Src = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // With AppendVersion on, the src gets a version value derived from the file content,
            // so a changed tablesort.js is fetched again instead of reused from cache.
            __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion = true;
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-append-version", __Microsoft_AspNetCore_Mvc_TagHelpers_ScriptTagHelper.AppendVersion, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Ends the script scope, so no tag-helper scope is left open when rendering finishes.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
WriteLiteral("\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected properties are assigned by the page activator before ExecuteAsync runs; the
        /// default! initialisers only hold until then.
        /// </summary>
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
        /// <summary>
        /// Typed to Feszkartonozo_Model so helper calls such as PartialAsync work with this page's
        /// model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<global::Feszkartonozo_Model> Html { get; private set; } = default!;

        /// <summary>
        /// Matches every vc:uzen element and renders it as the "Uzen" view component, with its
        /// title and message attributes as arguments.
        /// </summary>
        [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlTargetElement("vc:uzen")]
        public class __Generated__UzenViewComponentTagHelper : global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelper
        {
            /// <summary>
            /// Supplied through the constructor and kept for every ProcessAsync call of this
            /// instance.
            /// </summary>
            private readonly global::Microsoft.AspNetCore.Mvc.IViewComponentHelper __helper;

            public __Generated__UzenViewComponentTagHelper(global::Microsoft.AspNetCore.Mvc.IViewComponentHelper helper)
            {
                __helper = helper;
            }

            /// <summary>
            /// Filled with the current ViewContext when the helper is activated; not bound from any
            /// HTML attribute.
            /// </summary>
            [global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeNotBoundAttribute]
            [global::Microsoft.AspNetCore.Mvc.ViewFeatures.ViewContextAttribute]
            public global::Microsoft.AspNetCore.Mvc.Rendering.ViewContext ViewContext { get; set; } = default!;
            public string title { get; set; }
            public string message { get; set; }

            /// <summary>
            /// Contextualize gives the view component helper the current ViewContext before the
            /// call; InvokeAsync then runs "Uzen" with the gathered arguments, and TagName = null
            /// drops the vc:uzen element itself so only the component's HTML reaches the page.
            /// </summary>
            public override async global::System.Threading.Tasks.Task ProcessAsync(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperOutput __output)
            {
                (__helper as global::Microsoft.AspNetCore.Mvc.ViewFeatures.IViewContextAware)?.Contextualize(ViewContext);
                var __result = await __helper.InvokeAsync("Uzen", ProcessInvokeAsyncArgs(__context));
                global::Microsoft.AspNetCore.Html.IHtmlContent __content;
                __content = __result;
                __output.TagName = null;
                __output.Content.SetHtmlContent(__content);
            }

            /// <summary>
            /// Builds the argument dictionary from attributes that appear in the markup; an
            /// attribute that was not written is left out rather than passed as null, so with both
            /// written here the dictionary holds title "Üzenet!" and message set to the session
            /// text.
            /// </summary>
            private global::System.Collections.Generic.Dictionary<string, object> ProcessInvokeAsyncArgs(global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperContext __context)
            {
                var args = new global::System.Collections.Generic.Dictionary<string, object>();
                if (__context.AllAttributes.ContainsName("title"))
                {
                    args["title"] = title;
                }
                if (__context.AllAttributes.ContainsName("message"))
                {
                    args["message"] = message;
                }
                return args;
            }
        }
    }
}
#pragma warning restore 1591
