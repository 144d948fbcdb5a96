/*
 * Action result that turns HTML into a PDF response. Unless ViewName is "pdf", the HTML comes from
 * the content argument (view "Nyomtatvany") or from rendering a Razor view with the controller's
 * ViewData and TempData. The first cover, header and footer blocks are cut out and handed to
 * NReco's converter separately. The PDF is then optionally saved through DocumentServiceAsync and
 * written with a Content-Disposition header. With ViewName "pdf", the prebuilt pdfcontent bytes
 * are written as they are.
 */
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Threading.Tasks;
using Elojegyzes.AsyncServices;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using NReco.PdfGenerator;

namespace Elojegyzes.Web.Controllers
{
    public class ViewPdfController : IActionResult
    {
        private Controller ViewController;
        private string ViewName;
        private bool OnlySave;
        private string Table;
        private int? TableId;
        public string DownloadFilename { get; set; } = "download.pdf";
        
        /// <summary>
        /// The decimal table id is cast to int?, which drops any fraction toward zero and throws
        /// OverflowException outside the int range. A null view name is later replaced by the
        /// current action name.
        /// </summary>
        public ViewPdfController(Controller controller, string view = null, bool onlysave = false, string content = null, string tabla = null,  decimal? tableid = null, byte[] pdfcontent = null, FormsMargins margins = null, string megnev = null)
        {
            ViewController = controller;
            ViewName = view;
            OnlySave = onlysave;
            Table = tabla;
            TableId = (int?)tableid;
            this.content = content;
            this.pdfcontent = pdfcontent;
            Margins = margins;
            this.megnev = megnev;
        }

        public bool GenerateToc { get; set; }

        /// <summary>
        /// True = att auf Download
        /// </summary>
        public bool Download { get; set; }

        public bool SaveToDb { get; set; }

        public bool DontSendResponse { get; set; }


        /// <summary>
        /// Renders the named view against the controller's own context, so the model and ViewData
        /// set by the action flow into the HTML. If the view can't be found, the returned message
        /// text itself becomes the HTML that is converted.
        /// </summary>
        private async Task<string> RenderViewToStringAsync()
        {
            if (string.IsNullOrEmpty(ViewName))
            { 
                ViewName = ViewController.ControllerContext.ActionDescriptor.ActionName; 
            }
                
            using var writer = new StringWriter();
            var viewEngine = ViewController.HttpContext.RequestServices.GetService(typeof(ICompositeViewEngine)) as ICompositeViewEngine;
            var viewResult = viewEngine.FindView(ViewController.ControllerContext, ViewName, false);

            if (!viewResult.Success)
            {
                return $"View '{ViewName}' not found";
            }

            var viewContext = new ViewContext(
                ViewController.ControllerContext,
                viewResult.View,
                ViewController.ViewData,
                ViewController.TempData,
                writer,
                new HtmlHelperOptions()
            );

            await viewResult.View.RenderAsync(viewContext);
            return writer.GetStringBuilder().ToString();
        }

        FormsMargins Margins;
        private string content;
        private byte[] pdfcontent;
        private string megnev;

        public async Task ExecuteResultAsync(ActionContext context)
        {
            // Later steps read Margins unconditionally, so a default set replaces null.
            if (Margins == null)
            {
                Margins = new FormsMargins
                {
                    Mb = 20,
                    Mt = 25,
                    Ml = 15,
                    Mr = 15,
                    Paperw = 210,
                    Paperh = 297
                };
            }

            // megjelenítés Response-ra
            var response = context.HttpContext.Response;

            // The comparison is exact and case-sensitive; a null ViewName also takes this path and
            // is resolved to the action name during rendering.
            if (ViewName != "pdf")   // nem adunk át Pdf-file-t
            {
                string html;
                if (ViewName == "Nyomtatvany")
                {
                    html = content!;
                }
                else
                {
                    var str = await RenderViewToStringAsync();   // a célként szolgáló html string
                    html = str;
                }

                // Each pattern takes only the first block, matched non-greedily, ignoring case and
                // spanning newlines, and cuts it out so it isn't printed in the body too. For
                // example, "<cover>A</cover><p>x</p>" leaves cover "A" and body "<p>x</p>". The
                // cover is removed first, so any header or footer tags inside it go with it.
                var mreg = System.Text.RegularExpressions.Regex.Match(html, "[<]cover[>](?<cover>.*?)[<][/]cover[>]", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                string cover = null;
                if (mreg.Success)
                {
                    cover = mreg.Groups["cover"].Value;
                    html = html.Remove(mreg.Index, mreg.Length);
                }

                var mhead = System.Text.RegularExpressions.Regex.Match(html, "[<]header[>](?<header>.*?)[<][/]header[>]", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                string header = null;
                if (mhead.Success)
                {
                    header = mhead.Groups["header"].Value;
                    html = html.Remove(mhead.Index, mhead.Length);
                }
                var mfoot = System.Text.RegularExpressions.Regex.Match(html, "[<]footer[>](?<footer>.*?)[<][/]footer[>]", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
                string footer = null;
                if (mfoot.Success)
                {
                    footer = mfoot.Groups["footer"].Value;
                    html = html.Remove(mfoot.Index, mfoot.Length);
                }

                var converter = new HtmlToPdfConverter();



                converter.Margins = new PageMargins
                {
                    Top = (float?)Margins.Mt,
                    Bottom = (float?)Margins.Mb,
                    Left = (float?)Margins.Ml,
                    Right = (float?)Margins.Mr
                };
                converter.PageWidth = (float?)Margins.Paperw;
                converter.PageHeight = (float?)Margins.Paperh;
                converter.CustomWkHtmlArgs = "--title \"\"";
                // Only null or the exact string "portrait" give portrait; any other value,
                // including "Portrait" or "landscape", gives landscape.
                if (Margins.Orientation == null)
                {
                    converter.Orientation = PageOrientation.Portrait;
                }
                else if (Margins.Orientation == "portrait")
                {
                    converter.Orientation = PageOrientation.Portrait;

                }
                else
                {
                    converter.Orientation = PageOrientation.Landscape;
                }

                if (header != null)
                    converter.PageHeaderHtml = header;
                if (footer != null)
                    converter.PageFooterHtml = footer;

                converter.GenerateToc = GenerateToc;

                if (cover == null) cover = "";

                byte[] pdfBytes = converter.GeneratePdf(html, cover);

                // Saving needs a table name, an id and a registered DocumentServiceAsync; without
                // the service the save is skipped silently. The stored HTML is the body after the
                // cover, header and footer were cut out.
                if (!string.IsNullOrEmpty(Table) && TableId.HasValue)
                {
                    var docService = context.HttpContext.RequestServices.GetService<DocumentServiceAsync>();
                    if (docService != null)
                    {
                        await docService.SavePdfsAsync(Table, TableId.Value, pdfBytes, html, megnev);
                    }
                }


                // Saving runs before this check, so a suppressed response still stores the PDF;
                // the client gets 200 with an empty body.
                if (DontSendResponse)
                {
                    context.HttpContext.Response.StatusCode = 200;
                    return;
                }

                response.ContentType = "application/pdf";
                // Download picks attachment or inline. The plain filename is "download" plus the
                // extension of DownloadFilename, while filename* carries the full name
                // percent-encoded as UTF-8. For example, "Lelet 1.pdf" gives
                // filename="download.pdf" and filename*=UTF-8''Lelet%201.pdf.
                response.Headers.Add("Content-Disposition", $"{(Download ? "attachment" : "inline")}; filename=\"{$"download" + Path.GetExtension(DownloadFilename)}\"; filename*=UTF-8''{Uri.EscapeDataString(DownloadFilename)}");
                await response.Body.WriteAsync(pdfBytes, 0, pdfBytes.Length);  // PDF megjelenítése kliens gépen

            }
            else
            {
                // The prebuilt bytes are written without a content type or disposition; pdfcontent
                // must be non-null here.
                await response.Body.WriteAsync(pdfcontent, 0, pdfcontent.Length);
            }
        }
    }
}
