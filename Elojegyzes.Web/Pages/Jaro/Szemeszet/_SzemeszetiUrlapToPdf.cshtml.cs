/*
 * Renders one SzemeszetiUrlapDto as HTML: a 1024px-wide div holding a hidden input for
 * Model.Id_urlap, then a run of small tables, one for each model field that is not null.
 * ExecuteAsync does all the work from top to bottom, so the order of the blocks in the code is the
 * order on the page. Label text comes from the injected Sz.N, values are written straight from
 * Model, and the local meret font-size string is added to the end of almost every style attribute.
 * The tag-helper fields are used only while the hidden input is produced, between one Begin call
 * and its matching End call. The injected properties must be set before ExecuteAsync runs, and
 * Model must not be null.
 */
namespace Elojegyzes.Web.Pages.Jaro.Szemeszet
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    /// <summary>
    /// A Razor page typed to SzemeszetiUrlapDto, so Model and Html work with that type. The
    /// Identifier metadata ties the class to its view path, and that path is how the view engine
    /// finds it. CreateNewOnMetadataUpdate tells a hot-reload metadata update to build a new type
    /// instead of patching this one in place. The class is sealed and internal, so other code
    /// reaches it only through view lookup.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Pages/Jaro/Szemeszet/_SzemeszetiUrlapToPdf.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Pages_Jaro_Szemeszet__SzemeszetiUrlapToPdf : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Elojegyzes.Models.SzemeszetiUrlapDto>
    {
        /// <summary>
        /// Static, so the attribute objects are built once and shared by every render. The string
        /// value "hidden" is read back and cast to string at the InputTypeName assignment, so the
        /// helper and the written attribute use the same text.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", "hidden", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The value is an HtmlString, so it is written as it is and not HTML-encoded again. It is
        /// passed to the execution context as a plain HTML attribute and is not bound to any helper
        /// property.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("szemeszet_id"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the fixed name used for the hidden input. The value is cast back to string and
        /// given to InputTagHelper.Name, and the attribute itself is also recorded on the execution
        /// context.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("name", "szemeszet_Id_urlap", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Filled in by the view activator before ExecuteAsync runs. The default! only silences the
        /// nullable warning until then. In this view, only its N method is used, and it is called
        /// with every label string before that label is written.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SessionServices Sz { get; private set; } = default!;

        /// <summary>
        /// Used once, at the asp-for binding, to turn the lambda over Model.Id_urlap into a
        /// ModelExpression that carries both the value and the metadata the input helper needs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;

        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Elojegyzes.Models.SzemeszetiUrlapDto> Html { get; private set; } = default!;

        /// <summary>
        /// Holds the context of the tag helper now being processed. Begin sets it and End gives
        /// back the outer one (none here), so it is only valid between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs every helper added to a context in order, calling each helper's ProcessAsync
        /// against the shared output. One runner instance is enough for the whole render.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created the first time it is used, so a render that reached no tag helper would never
        /// build the scope manager. The two writing-scope delegates let it capture the body content
        /// of a helper into a buffer of its own.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // A null backing field means this is the first access in this page instance. After
                // that, the same manager is returned, which keeps the Begin and End calls on one
                // stack.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Filled by CreateTagHelper on each render, so no helper state carries over between
        /// renders. It is read right after it is set, while its properties are assigned.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole fragment in one pass. The hidden input is written first, then each
        /// field block is written only if its field is not null, then the closing div. A null field
        /// leaves out its whole table, heading included, not just its value. The method awaits only
        /// the input helper, so all the other output is written synchronously into the page buffer.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            #pragma warning restore 1998
            // meret is added as the last part of nearly every style attribute below. For example,
            // "width:1024px;" followed by meret gives style="width:1024px;font-size:20px;".
            // Changing this one string changes the font size in every block that uses it.
            int a = 0; string meret = "font-size:20px;";

            WriteLiteral("\r\n<div");
            // The last argument says how many WriteAttributeValue calls follow before
            // EndWriteAttribute closes the attribute. Here it is 2: the literal width, then meret.
            BeginWriteAttribute("style", " style=\"", 167, "\"", 194, 2);
            // The true flag marks a literal part that is written as it is. The false flag on the
            // meret part marks an expression value, and that value is HTML-encoded when written.
            WriteAttributeValue("", 175, "width:1024px;", 175, 13, true);
            WriteAttributeValue("", 188, meret, 188, 6, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n    ");
            // Opens a self-closing input scope with an empty body delegate. The long string is
            // only a key for this tag-helper instance, and nothing else in the view uses it. Every
            // Begin here must be paired with the End call further down, or the scope stack is left
            // unbalanced.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("input", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.SelfClosing, "28145279e59e9f9c1d9c809915aeecec5ecfa6b832a1a59405266aae656bd9f65567", async() => {
            }
            );
            // Builds the helper through the page's activator, so any services it needs are
            // supplied, and then adds it to the context so the runner will process it.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper);
            // Setting InputTypeName makes the helper write an input of type hidden. Its value then
            // comes from the bound expression and not from any visible editor.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.InputTypeName = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // The lambda is only captured here. Model.Id_urlap is read later, when the runner runs
            // the helper, so a null Model fails at that point and not on this line.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, __model => Model.Id_urlap);
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-for", __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Because id is already in the output attributes, the attributes the helper merges in
            // leave it as szemeszet_id and do not replace it with one built from Id_urlap.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            // An explicit Name makes the written name attribute szemeszet_Id_urlap and not the
            // name that would come from the property path. The value is still the bound
            // Model.Id_urlap.
            __Microsoft_AspNetCore_Mvc_TagHelpers_InputTagHelper.Name = (string)__tagHelperAttribute_2.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_2);
            // Runs the input helper, which fills __tagHelperExecutionContext.Output with the final
            // tag name, the attributes, and the value taken from Id_urlap.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If the helper did not set content, the original body is run and copied into the
            // output. With an empty body and self-closing mode, nothing visible is added.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished input element to the page at this point, after the opening div,
            // so it sits inside the 1024px container.
            Write(__tagHelperExecutionContext.Output);
            // Pops the scope opened by Begin and sets the field to the outer context. With no
            // outer helper, that leaves nothing usable in it.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n");

            // Produces a two-row table: a bold heading cell, then a value cell capped at 800px. It
            // is left out completely when AltAnamnezis is null. An empty, non-null value still
            // writes the heading with an empty cell under it.
            if (Model.AltAnamnezis != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                // Five parts make one style value. Parts with a prefix of one space get that space
                // in front, so this becomes style="font-weight: 700; margin-right:
                // 0.25rem;font-size:20px;".
                BeginWriteAttribute("style", " style=\"", 396, "\"", 450, 5);
                WriteAttributeValue("", 404, "font-weight:", 404, 12, true);
                WriteAttributeValue(" ", 416, "700;", 417, 5, true);
                WriteAttributeValue(" ", 421, "margin-right:", 422, 14, true);
                WriteAttributeValue(" ", 435, "0.25rem;", 436, 9, true);
                WriteAttributeValue("", 444, meret, 444, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                // The heading text is whatever Sz.N returns for this string. Write HTML-encodes
                // it, unless it is already HTML content.
                Write(Sz.N("Általános anamnézis"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 543, "\"", 573, 2);
                WriteAttributeValue("", 551, "max-width:800px;", 551, 16, true);
                WriteAttributeValue("", 567, meret, 567, 6, false);
                EndWriteAttribute();
                WriteLiteral(" \">");
                // Write HTML-encodes the field value, so markup characters typed into the form
                // show up as text in the cell.
                Write(Model.AltAnamnezis);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Same heading-and-value layout as the block above, but for SzemeszetiAnamnezis. The
            // two blocks are independent, so either, both or neither may appear.
            if (Model.SzemeszetiAnamnezis != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 753, "\"", 807, 5);
                WriteAttributeValue("", 761, "font-weight:", 761, 12, true);
                WriteAttributeValue(" ", 773, "700;", 774, 5, true);
                WriteAttributeValue(" ", 778, "margin-right:", 779, 14, true);
                WriteAttributeValue(" ", 792, "0.25rem;", 793, 9, true);
                WriteAttributeValue("", 801, meret, 801, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Szemészeti anamnézis"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 901, "\"", 931, 2);
                WriteAttributeValue("", 909, "max-width:800px;", 909, 16, true);
                WriteAttributeValue("", 925, meret, 925, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.SzemeszetiAnamnezis);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Starts a one-row table for Sut_od. The row opens with a right-aligned label cell
            // 150px wide and a value cell, and then adds optional cell pairs for Dsph and Dcyl. So
            // the row has 2, 4 or 6 cells, depending on which of those two are not null.
            if (Model.Sut_od != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                // Adds text-align:right and width:150px to the bold label style. Every per-side
                // row below uses the same label style, so their values line up in one column.
                BeginWriteAttribute("style", " style=\"", 1103, "\"", 1186, 5);
                WriteAttributeValue("", 1111, "font-weight:", 1111, 12, true);
                WriteAttributeValue(" ", 1123, "700;text-align:right;", 1124, 22, true);
                WriteAttributeValue(" ", 1145, "margin-right:", 1146, 14, true);
                WriteAttributeValue(" ", 1159, "0.25rem;width:150px;", 1160, 21, true);
                WriteAttributeValue("", 1180, meret, 1180, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Süt:o.d. "));
                WriteLiteral("</td>\r\n                <td");
                // A single value part. meret is never null, so the style attribute is always
                // written here.
                BeginWriteAttribute("style", " style=\"", 1232, "\"", 1246, 1);
                WriteAttributeValue("", 1240, meret, 1240, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Sut_od);
                WriteLiteral("</td>\r\n");
                // Checked only inside the Sut_od block. If Sut_od is null, Sut_od_Dsph is never
                // shown, even when it holds a value.
                if (Model.Sut_od_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 1361, "\"", 1415, 5);
                    WriteAttributeValue("", 1369, "font-weight:", 1369, 12, true);
                    WriteAttributeValue(" ", 1381, "700;", 1382, 5, true);
                    WriteAttributeValue(" ", 1386, "margin-right:", 1387, 14, true);
                    WriteAttributeValue(" ", 1400, "0.25rem;", 1401, 9, true);
                    WriteAttributeValue("", 1409, meret, 1409, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    // The label for the Dsph cell also goes through Sz.N. Whatever it returns goes
                    // into its own bold cell, ahead of the value cell.
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 1463, "\"", 1477, 1);
                    WriteAttributeValue("", 1471, meret, 1471, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Sut_od_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                // Writes only a line break between the optional cell pairs. It has no effect on
                // the table layout.
                WriteLiteral("\r\n");
                // Does not depend on the Dsph check, so a row can show the Dcyl pair right after
                // the value cell, with no Dsph pair in between.
                if (Model.Sut_od_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 1618, "\"", 1672, 5);
                    WriteAttributeValue("", 1626, "font-weight:", 1626, 12, true);
                    WriteAttributeValue(" ", 1638, "700;", 1639, 5, true);
                    WriteAttributeValue(" ", 1643, "margin-right:", 1644, 14, true);
                    WriteAttributeValue(" ", 1657, "0.25rem;", 1658, 9, true);
                    WriteAttributeValue("", 1666, meret, 1666, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 1720, "\"", 1734, 1);
                    WriteAttributeValue("", 1728, meret, 1728, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Sut_od_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                // Closes the row and table opened at the start of this block. This always runs
                // once the block has started, whichever optional pairs were written.
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // The Sut_os row uses the same layout as Sut_od: a label and value, then Sut_os_Dsph
            // and Sut_os_Dcyl pairs, each shown only when Sut_os is not null.
            if (Model.Sut_os != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 1917, "\"", 2000, 5);
                WriteAttributeValue("", 1925, "font-weight:", 1925, 12, true);
                WriteAttributeValue(" ", 1937, "700;text-align:right;", 1938, 22, true);
                WriteAttributeValue(" ", 1959, "margin-right:", 1960, 14, true);
                WriteAttributeValue(" ", 1973, "0.25rem;width:150px;", 1974, 21, true);
                WriteAttributeValue("", 1994, meret, 1994, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Süt:o.s. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 2046, "\"", 2060, 1);
                WriteAttributeValue("", 2054, meret, 2054, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Sut_os);
                WriteLiteral("</td>\r\n");
                // As on the other side, this Dsph pair is reachable only inside the Sut_os block.
                if (Model.Sut_os_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 2175, "\"", 2229, 5);
                    WriteAttributeValue("", 2183, "font-weight:", 2183, 12, true);
                    WriteAttributeValue(" ", 2195, "700;", 2196, 5, true);
                    WriteAttributeValue(" ", 2200, "margin-right:", 2201, 14, true);
                    WriteAttributeValue(" ", 2214, "0.25rem;", 2215, 9, true);
                    WriteAttributeValue("", 2223, meret, 2223, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 2277, "\"", 2291, 1);
                    WriteAttributeValue("", 2285, meret, 2285, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Sut_os_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Dcyl pair for Sut_os adds two more cells to the same row when Sut_os_Dcyl is
                // not null.
                if (Model.Sut_os_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 2432, "\"", 2486, 5);
                    WriteAttributeValue("", 2440, "font-weight:", 2440, 12, true);
                    WriteAttributeValue(" ", 2452, "700;", 2453, 5, true);
                    WriteAttributeValue(" ", 2457, "margin-right:", 2458, 14, true);
                    WriteAttributeValue(" ", 2471, "0.25rem;", 2472, 9, true);
                    WriteAttributeValue("", 2480, meret, 2480, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 2534, "\"", 2548, 1);
                    WriteAttributeValue("", 2542, meret, 2542, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Sut_os_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // A heading row and a value row for Sut_Add, the same layout as the anamnesis blocks.
            if (Model.Sut_Add != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 2732, "\"", 2786, 5);
                WriteAttributeValue("", 2740, "font-weight:", 2740, 12, true);
                WriteAttributeValue(" ", 2752, "700;", 2753, 5, true);
                WriteAttributeValue(" ", 2757, "margin-right:", 2758, 14, true);
                WriteAttributeValue(" ", 2771, "0.25rem;", 2772, 9, true);
                WriteAttributeValue("", 2780, meret, 2780, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("ADD"));
                // This value cell has a fixed inline style with no meret, so unlike the other
                // value cells it does not take the 20px font size.
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td style=\"max-width:800px;\">");
                Write(Model.Sut_Add);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Suk_od, using the label style and the optional Dsph and Dcyl pairs
            // shown for Sut_od. Its optional fields count only when Suk_od itself is not null.
            if (Model.Suk_od != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 3047, "\"", 3130, 5);
                WriteAttributeValue("", 3055, "font-weight:", 3055, 12, true);
                WriteAttributeValue(" ", 3067, "700;text-align:right;", 3068, 22, true);
                WriteAttributeValue(" ", 3089, "margin-right:", 3090, 14, true);
                WriteAttributeValue(" ", 3103, "0.25rem;width:150px;", 3104, 21, true);
                WriteAttributeValue("", 3124, meret, 3124, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Sük:o.d. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 3176, "\"", 3190, 1);
                WriteAttributeValue("", 3184, meret, 3184, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Suk_od);
                WriteLiteral("</td>\r\n");
                // The Suk_od_Dsph pair, written in the same row after the value cell.
                if (Model.Suk_od_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 3305, "\"", 3359, 5);
                    WriteAttributeValue("", 3313, "font-weight:", 3313, 12, true);
                    WriteAttributeValue(" ", 3325, "700;", 3326, 5, true);
                    WriteAttributeValue(" ", 3330, "margin-right:", 3331, 14, true);
                    WriteAttributeValue(" ", 3344, "0.25rem;", 3345, 9, true);
                    WriteAttributeValue("", 3353, meret, 3353, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 3407, "\"", 3421, 1);
                    WriteAttributeValue("", 3415, meret, 3415, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Suk_od_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // Suk_od_Dcyl is added after any Dsph pair, so cell order is always label, value,
                // Dsph pair, Dcyl pair.
                if (Model.Suk_od_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 3562, "\"", 3616, 5);
                    WriteAttributeValue("", 3570, "font-weight:", 3570, 12, true);
                    WriteAttributeValue(" ", 3582, "700;", 3583, 5, true);
                    WriteAttributeValue(" ", 3587, "margin-right:", 3588, 14, true);
                    WriteAttributeValue(" ", 3601, "0.25rem;", 3602, 9, true);
                    WriteAttributeValue("", 3610, meret, 3610, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 3664, "\"", 3678, 1);
                    WriteAttributeValue("", 3672, meret, 3672, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Suk_od_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Suk_os. It is checked separately from Suk_od, so either side can
            // appear without the other.
            if (Model.Suk_os != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 3861, "\"", 3944, 5);
                WriteAttributeValue("", 3869, "font-weight:", 3869, 12, true);
                WriteAttributeValue(" ", 3881, "700;text-align:right;", 3882, 22, true);
                WriteAttributeValue(" ", 3903, "margin-right:", 3904, 14, true);
                WriteAttributeValue(" ", 3917, "0.25rem;width:150px;", 3918, 21, true);
                WriteAttributeValue("", 3938, meret, 3938, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Sük:o.s. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 3990, "\"", 4004, 1);
                WriteAttributeValue("", 3998, meret, 3998, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Suk_os);
                WriteLiteral("</td>\r\n");
                // Shown only when both Suk_os and Suk_os_Dsph are not null.
                if (Model.Suk_os_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 4120, "\"", 4174, 5);
                    WriteAttributeValue("", 4128, "font-weight:", 4128, 12, true);
                    WriteAttributeValue(" ", 4140, "700;", 4141, 5, true);
                    WriteAttributeValue(" ", 4145, "margin-right:", 4146, 14, true);
                    WriteAttributeValue(" ", 4159, "0.25rem;", 4160, 9, true);
                    WriteAttributeValue("", 4168, meret, 4168, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 4222, "\"", 4236, 1);
                    WriteAttributeValue("", 4230, meret, 4230, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Suk_os_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // Shown only when both Suk_os and Suk_os_Dcyl are not null.
                if (Model.Suk_os_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 4377, "\"", 4431, 5);
                    WriteAttributeValue("", 4385, "font-weight:", 4385, 12, true);
                    WriteAttributeValue(" ", 4397, "700;", 4398, 5, true);
                    WriteAttributeValue(" ", 4402, "margin-right:", 4403, 14, true);
                    WriteAttributeValue(" ", 4416, "0.25rem;", 4417, 9, true);
                    WriteAttributeValue("", 4425, meret, 4425, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 4479, "\"", 4493, 1);
                    WriteAttributeValue("", 4487, meret, 4487, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Suk_os_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Ar_od, with the same right-aligned 150px label cell and optional
            // pairs as the rows before it.
            if (Model.Ar_od != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 4675, "\"", 4758, 5);
                WriteAttributeValue("", 4683, "font-weight:", 4683, 12, true);
                WriteAttributeValue(" ", 4695, "700;text-align:right;", 4696, 22, true);
                WriteAttributeValue(" ", 4717, "margin-right:", 4718, 14, true);
                WriteAttributeValue(" ", 4731, "0.25rem;width:150px;", 4732, 21, true);
                WriteAttributeValue("", 4752, meret, 4752, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("AR.:o.d. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 4804, "\"", 4818, 1);
                WriteAttributeValue("", 4812, meret, 4812, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Ar_od);
                WriteLiteral("</td>\r\n");
                // The Ar_od_Dsph pair, nested in the Ar_od check.
                if (Model.Ar_od_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 4931, "\"", 4985, 5);
                    WriteAttributeValue("", 4939, "font-weight:", 4939, 12, true);
                    WriteAttributeValue(" ", 4951, "700;", 4952, 5, true);
                    WriteAttributeValue(" ", 4956, "margin-right:", 4957, 14, true);
                    WriteAttributeValue(" ", 4970, "0.25rem;", 4971, 9, true);
                    WriteAttributeValue("", 4979, meret, 4979, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 5033, "\"", 5047, 1);
                    WriteAttributeValue("", 5041, meret, 5041, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Ar_od_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Ar_od_Dcyl pair. For example, with Ar_od and Ar_od_Dcyl set and Ar_od_Dsph
                // null, the row has four cells: label, value, Dcyl label, Dcyl value.
                if (Model.Ar_od_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 5186, "\"", 5240, 5);
                    WriteAttributeValue("", 5194, "font-weight:", 5194, 12, true);
                    WriteAttributeValue(" ", 5206, "700;", 5207, 5, true);
                    WriteAttributeValue(" ", 5211, "margin-right:", 5212, 14, true);
                    WriteAttributeValue(" ", 5225, "0.25rem;", 5226, 9, true);
                    WriteAttributeValue("", 5234, meret, 5234, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 5288, "\"", 5302, 1);
                    WriteAttributeValue("", 5296, meret, 5296, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Ar_od_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Ar_os, written only when Ar_os is not null.
            if (Model.Ar_os != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 5483, "\"", 5566, 5);
                WriteAttributeValue("", 5491, "font-weight:", 5491, 12, true);
                WriteAttributeValue(" ", 5503, "700;text-align:right;", 5504, 22, true);
                WriteAttributeValue(" ", 5525, "margin-right:", 5526, 14, true);
                WriteAttributeValue(" ", 5539, "0.25rem;width:150px;", 5540, 21, true);
                WriteAttributeValue("", 5560, meret, 5560, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("AR.:o.s. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 5612, "\"", 5626, 1);
                WriteAttributeValue("", 5620, meret, 5620, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Ar_os);
                WriteLiteral("</td>\r\n");
                // The Ar_os_Dsph pair, nested in the Ar_os check.
                if (Model.Ar_os_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 5739, "\"", 5793, 5);
                    WriteAttributeValue("", 5747, "font-weight:", 5747, 12, true);
                    WriteAttributeValue(" ", 5759, "700;", 5760, 5, true);
                    WriteAttributeValue(" ", 5764, "margin-right:", 5765, 14, true);
                    WriteAttributeValue(" ", 5778, "0.25rem;", 5779, 9, true);
                    WriteAttributeValue("", 5787, meret, 5787, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 5841, "\"", 5855, 1);
                    WriteAttributeValue("", 5849, meret, 5849, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Ar_os_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Ar_os_Dcyl pair, nested in the Ar_os check.
                if (Model.Ar_os_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 5994, "\"", 6048, 5);
                    WriteAttributeValue("", 6002, "font-weight:", 6002, 12, true);
                    WriteAttributeValue(" ", 6014, "700;", 6015, 5, true);
                    WriteAttributeValue(" ", 6019, "margin-right:", 6020, 14, true);
                    WriteAttributeValue(" ", 6033, "0.25rem;", 6034, 9, true);
                    WriteAttributeValue("", 6042, meret, 6042, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 6096, "\"", 6110, 1);
                    WriteAttributeValue("", 6104, meret, 6104, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Ar_os_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Latas_od. Unlike the rows before it, once this table closes it can
            // be followed by a second table holding Latas_od_text, and both are controlled by the
            // Latas_od check.
            if (Model.Latas_od != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 6294, "\"", 6377, 5);
                WriteAttributeValue("", 6302, "font-weight:", 6302, 12, true);
                WriteAttributeValue(" ", 6314, "700;text-align:right;", 6315, 22, true);
                WriteAttributeValue(" ", 6336, "margin-right:", 6337, 14, true);
                WriteAttributeValue(" ", 6350, "0.25rem;width:150px;", 6351, 21, true);
                WriteAttributeValue("", 6371, meret, 6371, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Látása:o.d. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 6426, "\"", 6440, 1);
                WriteAttributeValue("", 6434, meret, 6434, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Latas_od);
                WriteLiteral("</td>\r\n");
                // The Latas_od_Dsph pair, in the same row as Latas_od.
                if (Model.Latas_od_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 6559, "\"", 6613, 5);
                    WriteAttributeValue("", 6567, "font-weight:", 6567, 12, true);
                    WriteAttributeValue(" ", 6579, "700;", 6580, 5, true);
                    WriteAttributeValue(" ", 6584, "margin-right:", 6585, 14, true);
                    WriteAttributeValue(" ", 6598, "0.25rem;", 6599, 9, true);
                    WriteAttributeValue("", 6607, meret, 6607, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 6661, "\"", 6675, 1);
                    WriteAttributeValue("", 6669, meret, 6669, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Latas_od_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Latas_od_Dcyl pair, in the same row as Latas_od.
                if (Model.Latas_od_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 6820, "\"", 6874, 5);
                    WriteAttributeValue("", 6828, "font-weight:", 6828, 12, true);
                    WriteAttributeValue(" ", 6840, "700;", 6841, 5, true);
                    WriteAttributeValue(" ", 6845, "margin-right:", 6846, 14, true);
                    WriteAttributeValue(" ", 6859, "0.25rem;", 6860, 9, true);
                    WriteAttributeValue("", 6868, meret, 6868, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 6922, "\"", 6936, 1);
                    WriteAttributeValue("", 6930, meret, 6930, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Latas_od_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
                // Latas_od_text is checked only when Latas_od is not null. Its own table starts
                // with a 150px cell, so the text begins under the value column and not under the
                // label.
                if (Model.Latas_od_text != null)
                {
                    WriteLiteral("            <table>\r\n                <tr>\r\n                    <td style=\"width:150px;\">\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 7188, "\"", 7218, 2);
                    WriteAttributeValue("", 7196, "max-width:800px;", 7196, 16, true);
                    WriteAttributeValue("", 7212, meret, 7212, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    // Written HTML-encoded into a cell capped at 800px, so long text wraps within
                    // that width.
                    Write(Model.Latas_od_text);
                    WriteLiteral("</td>\r\n                </tr>\r\n            </table>\r\n");
                }
            }
            // Per-side row for Latas_os, followed by an optional Latas_os_text table, like the
            // Latas_od block above.
            if (Model.Latas_os != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 7405, "\"", 7488, 5);
                WriteAttributeValue("", 7413, "font-weight:", 7413, 12, true);
                WriteAttributeValue(" ", 7425, "700;text-align:right;", 7426, 22, true);
                WriteAttributeValue(" ", 7447, "margin-right:", 7448, 14, true);
                WriteAttributeValue(" ", 7461, "0.25rem;width:150px;", 7462, 21, true);
                WriteAttributeValue("", 7482, meret, 7482, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Látása:o.s. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 7537, "\"", 7551, 1);
                WriteAttributeValue("", 7545, meret, 7545, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Latas_os);
                WriteLiteral("</td>\r\n");
                // The Latas_os_Dsph pair, nested in the Latas_os check.
                if (Model.Latas_os_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 7670, "\"", 7724, 5);
                    WriteAttributeValue("", 7678, "font-weight:", 7678, 12, true);
                    WriteAttributeValue(" ", 7690, "700;", 7691, 5, true);
                    WriteAttributeValue(" ", 7695, "margin-right:", 7696, 14, true);
                    WriteAttributeValue(" ", 7709, "0.25rem;", 7710, 9, true);
                    WriteAttributeValue("", 7718, meret, 7718, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 7772, "\"", 7786, 1);
                    WriteAttributeValue("", 7780, meret, 7780, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Latas_os_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Latas_os_Dcyl pair, nested in the Latas_os check.
                if (Model.Latas_os_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 7931, "\"", 7985, 5);
                    WriteAttributeValue("", 7939, "font-weight:", 7939, 12, true);
                    WriteAttributeValue(" ", 7951, "700;", 7952, 5, true);
                    WriteAttributeValue(" ", 7956, "margin-right:", 7957, 14, true);
                    WriteAttributeValue(" ", 7970, "0.25rem;", 7971, 9, true);
                    WriteAttributeValue("", 7979, meret, 7979, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 8033, "\"", 8047, 1);
                    WriteAttributeValue("", 8041, meret, 8041, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Latas_os_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
                // Checked only when Latas_os is not null. The first cell here is written with its
                // closing tag and gives the 150px indent in front of the text.
                if (Model.Latas_os_text != null)
                {
                    WriteLiteral("            <table>\r\n                <tr>\r\n                    <td style=\"width:150px;\"></td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 8304, "\"", 8334, 2);
                    WriteAttributeValue("", 8312, "max-width:800px;", 8312, 16, true);
                    WriteAttributeValue("", 8328, meret, 8328, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Latas_os_text);
                    WriteLiteral("</td>\r\n                </tr>\r\n            </table>\r\n");
                }
            }

            WriteLiteral("\r\n");
            // A heading row and a value row for Empty_Box, with the heading text taken from
            // Sz.N("Észrevétel"). It is placed after both Latas blocks.
            if (Model.Empty_Box != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 8524, "\"", 8578, 5);
                WriteAttributeValue("", 8532, "font-weight:", 8532, 12, true);
                WriteAttributeValue(" ", 8544, "700;", 8545, 5, true);
                WriteAttributeValue(" ", 8549, "margin-right:", 8550, 14, true);
                WriteAttributeValue(" ", 8563, "0.25rem;", 8564, 9, true);
                WriteAttributeValue("", 8572, meret, 8572, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Észrevétel"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 8652, "\"", 8682, 2);
                WriteAttributeValue("", 8660, "max-width:800px;", 8660, 16, true);
                WriteAttributeValue("", 8676, meret, 8676, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Empty_Box);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Tkorrekcio_od. Its label string is longer than most, but the label
            // cell is still fixed at 150px, so the label wraps inside that width and does not move
            // the value column.
            if (Model.Tkorrekcio_od != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 8851, "\"", 8934, 5);
                WriteAttributeValue("", 8859, "font-weight:", 8859, 12, true);
                WriteAttributeValue(" ", 8871, "700;text-align:right;", 8872, 22, true);
                WriteAttributeValue(" ", 8893, "margin-right:", 8894, 14, true);
                WriteAttributeValue(" ", 8907, "0.25rem;width:150px;", 8908, 21, true);
                WriteAttributeValue("", 8928, meret, 8928, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("T. korrekció:o.d. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 8989, "\"", 9003, 1);
                WriteAttributeValue("", 8997, meret, 8997, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Tkorrekcio_od);
                WriteLiteral("</td>\r\n");
                // The Tkorrekcio_od_Dsph pair, nested in the Tkorrekcio_od check.
                if (Model.Tkorrekcio_od_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 9132, "\"", 9186, 5);
                    WriteAttributeValue("", 9140, "font-weight:", 9140, 12, true);
                    WriteAttributeValue(" ", 9152, "700;", 9153, 5, true);
                    WriteAttributeValue(" ", 9157, "margin-right:", 9158, 14, true);
                    WriteAttributeValue(" ", 9171, "0.25rem;", 9172, 9, true);
                    WriteAttributeValue("", 9180, meret, 9180, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 9234, "\"", 9248, 1);
                    WriteAttributeValue("", 9242, meret, 9242, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Tkorrekcio_od_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Tkorrekcio_od_Dcyl pair, nested in the Tkorrekcio_od check.
                if (Model.Tkorrekcio_od_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 9403, "\"", 9457, 5);
                    WriteAttributeValue("", 9411, "font-weight:", 9411, 12, true);
                    WriteAttributeValue(" ", 9423, "700;", 9424, 5, true);
                    WriteAttributeValue(" ", 9428, "margin-right:", 9429, 14, true);
                    WriteAttributeValue(" ", 9442, "0.25rem;", 9443, 9, true);
                    WriteAttributeValue("", 9451, meret, 9451, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 9505, "\"", 9519, 1);
                    WriteAttributeValue("", 9513, meret, 9513, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Tkorrekcio_od_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Tkorrekcio_os. It does not depend on the od block above.
            if (Model.Tkorrekcio_os != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 9716, "\"", 9799, 5);
                WriteAttributeValue("", 9724, "font-weight:", 9724, 12, true);
                WriteAttributeValue(" ", 9736, "700;text-align:right;", 9737, 22, true);
                WriteAttributeValue(" ", 9758, "margin-right:", 9759, 14, true);
                WriteAttributeValue(" ", 9772, "0.25rem;width:150px;", 9773, 21, true);
                WriteAttributeValue("", 9793, meret, 9793, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("T. korrekció:o.s. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 9854, "\"", 9868, 1);
                WriteAttributeValue("", 9862, meret, 9862, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Tkorrekcio_os);
                WriteLiteral("</td>\r\n");
                // The Tkorrekcio_os_Dsph pair, nested in the Tkorrekcio_os check.
                if (Model.Tkorrekcio_os_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 9997, "\"", 10051, 5);
                    WriteAttributeValue("", 10005, "font-weight:", 10005, 12, true);
                    WriteAttributeValue(" ", 10017, "700;", 10018, 5, true);
                    WriteAttributeValue(" ", 10022, "margin-right:", 10023, 14, true);
                    WriteAttributeValue(" ", 10036, "0.25rem;", 10037, 9, true);
                    WriteAttributeValue("", 10045, meret, 10045, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 10099, "\"", 10113, 1);
                    WriteAttributeValue("", 10107, meret, 10107, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Tkorrekcio_os_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Tkorrekcio_os_Dcyl pair, nested in the Tkorrekcio_os check.
                if (Model.Tkorrekcio_os_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 10268, "\"", 10322, 5);
                    WriteAttributeValue("", 10276, "font-weight:", 10276, 12, true);
                    WriteAttributeValue(" ", 10288, "700;", 10289, 5, true);
                    WriteAttributeValue(" ", 10293, "margin-right:", 10294, 14, true);
                    WriteAttributeValue(" ", 10307, "0.25rem;", 10308, 9, true);
                    WriteAttributeValue("", 10316, meret, 10316, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 10370, "\"", 10384, 1);
                    WriteAttributeValue("", 10378, meret, 10378, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Tkorrekcio_os_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // A heading row and a value row for Tkorrekcio_Add. Unlike the Sut_Add block, its
            // value cell style includes meret, so this value is written at 20px.
            if (Model.Tkorrekcio_Add != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 10582, "\"", 10636, 5);
                WriteAttributeValue("", 10590, "font-weight:", 10590, 12, true);
                WriteAttributeValue(" ", 10602, "700;", 10603, 5, true);
                WriteAttributeValue(" ", 10607, "margin-right:", 10608, 14, true);
                WriteAttributeValue(" ", 10621, "0.25rem;", 10622, 9, true);
                WriteAttributeValue("", 10630, meret, 10630, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("ADD"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 10713, "\"", 10743, 2);
                WriteAttributeValue("", 10721, "max-width:800px;", 10721, 16, true);
                WriteAttributeValue("", 10737, meret, 10737, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Tkorrekcio_Add);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Kkorrekcio_od, with the same cell layout as the T. korrekció rows.
            if (Model.Kkorrekcio_od != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 10917, "\"", 11000, 5);
                WriteAttributeValue("", 10925, "font-weight:", 10925, 12, true);
                WriteAttributeValue(" ", 10937, "700;text-align:right;", 10938, 22, true);
                WriteAttributeValue(" ", 10959, "margin-right:", 10960, 14, true);
                WriteAttributeValue(" ", 10973, "0.25rem;width:150px;", 10974, 21, true);
                WriteAttributeValue("", 10994, meret, 10994, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("K. korrekció:o.d. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 11055, "\"", 11069, 1);
                WriteAttributeValue("", 11063, meret, 11063, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Kkorrekcio_od);
                WriteLiteral("</td>\r\n");
                // The Kkorrekcio_od_Dsph pair, nested in the Kkorrekcio_od check.
                if (Model.Kkorrekcio_od_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 11198, "\"", 11252, 5);
                    WriteAttributeValue("", 11206, "font-weight:", 11206, 12, true);
                    WriteAttributeValue(" ", 11218, "700;", 11219, 5, true);
                    WriteAttributeValue(" ", 11223, "margin-right:", 11224, 14, true);
                    WriteAttributeValue(" ", 11237, "0.25rem;", 11238, 9, true);
                    WriteAttributeValue("", 11246, meret, 11246, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 11300, "\"", 11314, 1);
                    WriteAttributeValue("", 11308, meret, 11308, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Kkorrekcio_od_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Kkorrekcio_od_Dcyl pair, nested in the Kkorrekcio_od check.
                if (Model.Kkorrekcio_od_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 11469, "\"", 11523, 5);
                    WriteAttributeValue("", 11477, "font-weight:", 11477, 12, true);
                    WriteAttributeValue(" ", 11489, "700;", 11490, 5, true);
                    WriteAttributeValue(" ", 11494, "margin-right:", 11495, 14, true);
                    WriteAttributeValue(" ", 11508, "0.25rem;", 11509, 9, true);
                    WriteAttributeValue("", 11517, meret, 11517, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 11571, "\"", 11585, 1);
                    WriteAttributeValue("", 11579, meret, 11579, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Kkorrekcio_od_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }
            // Per-side row for Kkorrekcio_os, written only when Kkorrekcio_os is not null.
            if (Model.Kkorrekcio_os != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 11782, "\"", 11865, 5);
                WriteAttributeValue("", 11790, "font-weight:", 11790, 12, true);
                WriteAttributeValue(" ", 11802, "700;text-align:right;", 11803, 22, true);
                WriteAttributeValue(" ", 11824, "margin-right:", 11825, 14, true);
                WriteAttributeValue(" ", 11838, "0.25rem;width:150px;", 11839, 21, true);
                WriteAttributeValue("", 11859, meret, 11859, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("K. korrekció:o.s. "));
                WriteLiteral("</td>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 11920, "\"", 11934, 1);
                WriteAttributeValue("", 11928, meret, 11928, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Kkorrekcio_os);
                WriteLiteral("</td>\r\n");
                // The Kkorrekcio_os_Dsph pair, nested in the Kkorrekcio_os check.
                if (Model.Kkorrekcio_os_Dsph != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 12063, "\"", 12117, 5);
                    WriteAttributeValue("", 12071, "font-weight:", 12071, 12, true);
                    WriteAttributeValue(" ", 12083, "700;", 12084, 5, true);
                    WriteAttributeValue(" ", 12088, "margin-right:", 12089, 14, true);
                    WriteAttributeValue(" ", 12102, "0.25rem;", 12103, 9, true);
                    WriteAttributeValue("", 12111, meret, 12111, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(""));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 12165, "\"", 12179, 1);
                    WriteAttributeValue("", 12173, meret, 12173, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Kkorrekcio_os_Dsph);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("\r\n");
                // The Kkorrekcio_os_Dcyl pair, nested in the Kkorrekcio_os check.
                if (Model.Kkorrekcio_os_Dcyl != null)
                {
                    WriteLiteral("                    <td");
                    BeginWriteAttribute("style", " style=\"", 12334, "\"", 12388, 5);
                    WriteAttributeValue("", 12342, "font-weight:", 12342, 12, true);
                    WriteAttributeValue(" ", 12354, "700;", 12355, 5, true);
                    WriteAttributeValue(" ", 12359, "margin-right:", 12360, 14, true);
                    WriteAttributeValue(" ", 12373, "0.25rem;", 12374, 9, true);
                    WriteAttributeValue("", 12382, meret, 12382, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Sz.N(" Dcyl: "));
                    WriteLiteral("</td>\r\n                    <td");
                    BeginWriteAttribute("style", " style=\"", 12436, "\"", 12450, 1);
                    WriteAttributeValue("", 12444, meret, 12444, 6, false);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    Write(Model.Kkorrekcio_os_Dcyl);
                    WriteLiteral("</td>\r\n");
                }
                WriteLiteral("            </tr>\r\n        </table>\r\n");
            }

            WriteLiteral("\r\n\r\n");
            // Kkorrekcio_PD is shown as its own heading-and-value table, not as a cell in the K.
            // korrekció rows. It appears even when both Kkorrekcio_od and Kkorrekcio_os are null.
            if (Model.Kkorrekcio_PD != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 12651, "\"", 12705, 5);
                WriteAttributeValue("", 12659, "font-weight:", 12659, 12, true);
                WriteAttributeValue(" ", 12671, "700;", 12672, 5, true);
                WriteAttributeValue(" ", 12676, "margin-right:", 12677, 14, true);
                WriteAttributeValue(" ", 12690, "0.25rem;", 12691, 9, true);
                WriteAttributeValue("", 12699, meret, 12699, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("PD"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 12781, "\"", 12811, 2);
                WriteAttributeValue("", 12789, "max-width:800px;", 12789, 16, true);
                WriteAttributeValue("", 12805, meret, 12805, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Kkorrekcio_PD);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // A heading row and a value row for Reslampa, with the heading taken from
            // Sz.N("Réslámpa").
            if (Model.Reslampa != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 12979, "\"", 13033, 5);
                WriteAttributeValue("", 12987, "font-weight:", 12987, 12, true);
                WriteAttributeValue(" ", 12999, "700;", 13000, 5, true);
                WriteAttributeValue(" ", 13004, "margin-right:", 13005, 14, true);
                WriteAttributeValue(" ", 13018, "0.25rem;", 13019, 9, true);
                WriteAttributeValue("", 13027, meret, 13027, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Réslámpa"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 13115, "\"", 13145, 2);
                WriteAttributeValue("", 13123, "max-width:800px;", 13123, 16, true);
                WriteAttributeValue("", 13139, meret, 13139, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Reslampa);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Shows the Szenfenek property under the heading Sz.N("Szemfenék"). The property name
            // and the label text differ, so searching for one will not find the other.
            if (Model.Szenfenek != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 13309, "\"", 13363, 5);
                WriteAttributeValue("", 13317, "font-weight:", 13317, 12, true);
                WriteAttributeValue(" ", 13329, "700;", 13330, 5, true);
                WriteAttributeValue(" ", 13334, "margin-right:", 13335, 14, true);
                WriteAttributeValue(" ", 13348, "0.25rem;", 13349, 9, true);
                WriteAttributeValue("", 13357, meret, 13357, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Szemfenék"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 13446, "\"", 13476, 2);
                WriteAttributeValue("", 13454, "max-width:800px;", 13454, 16, true);
                WriteAttributeValue("", 13470, meret, 13470, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Szenfenek);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // A heading row and a value row for Szinlatas. Like every block here, it is written
            // only when its field is not null.
            if (Model.Szinlatas != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 13641, "\"", 13695, 5);
                WriteAttributeValue("", 13649, "font-weight:", 13649, 12, true);
                WriteAttributeValue(" ", 13661, "700;", 13662, 5, true);
                WriteAttributeValue(" ", 13666, "margin-right:", 13667, 14, true);
                WriteAttributeValue(" ", 13680, "0.25rem;", 13681, 9, true);
                WriteAttributeValue("", 13689, meret, 13689, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Színlátás"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 13778, "\"", 13808, 2);
                WriteAttributeValue("", 13786, "max-width:800px;", 13786, 16, true);
                WriteAttributeValue("", 13802, meret, 13802, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Szinlatas);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }
            // Velemeny is the last optional block, so when it is present it is always at the
            // bottom of the container.
            if (Model.Velemeny != null)
            {
                WriteLiteral("        <table>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 13972, "\"", 14026, 5);
                WriteAttributeValue("", 13980, "font-weight:", 13980, 12, true);
                WriteAttributeValue(" ", 13992, "700;", 13993, 5, true);
                WriteAttributeValue(" ", 13997, "margin-right:", 13998, 14, true);
                WriteAttributeValue(" ", 14011, "0.25rem;", 14012, 9, true);
                WriteAttributeValue("", 14020, meret, 14020, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Sz.N("Vélemény"));
                WriteLiteral("</td>\r\n            </tr>\r\n            <tr>\r\n                <td");
                BeginWriteAttribute("style", " style=\"", 14108, "\"", 14138, 2);
                WriteAttributeValue("", 14116, "max-width:800px;", 14116, 16, true);
                WriteAttributeValue("", 14132, meret, 14132, 6, false);
                EndWriteAttribute();
                WriteLiteral(">");
                Write(Model.Velemeny);
                WriteLiteral("</td>\r\n            </tr>\r\n        </table>\r\n");
            }

            // Closes the 1024px div opened at the start. It is always written, so the container is
            // closed whichever blocks appeared.
            WriteLiteral("\r\n\r\n\r\n\r\n</div>\r\n");
        }
    }
}
