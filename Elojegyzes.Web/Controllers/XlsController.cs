/*
 * Builds Excel workbooks in memory with ClosedXML and returns them as .xlsx downloads from three
 * anti-forgery-protected POST endpoints. Two of them read an XlsRequestModel from the JSON body
 * and pass its id array and date range to the injected KimutatasService. They then write a styled
 * header row and one row per record with alternate rows shaded; they differ in the query used and
 * in the two extra columns of the FESZ variant. The third takes no input, reads its rows through
 * ks.ps and writes them without shading. Workbook and stream are disposed when each method
 * returns.
 */
using Microsoft.AspNetCore.Mvc;

namespace Elojegyzes.Web.Controllers;

/// <summary>
/// JSON body for the two referral exports. A missing ErtekIa1 is rejected with 400. The dates are
/// passed on unchanged and also appear in the file name; an absent date stays default(DateTime).
/// </summary>
public class XlsRequestModel
{
    public int[] ErtekIa1 { get; set; }
    public DateTime ErtekDt1Kezd { get; set; }
    public DateTime ErtekDt2Vege { get; set; }
}

[ApiController]
[Route("api/[controller]")]
public class XlsController : ControllerBase
{
    private readonly KimutatasService ks;

    public XlsController(KimutatasService kimutatasService)
    {
        this.ks = kimutatasService;
    }
    
    [HttpPost("KulsoBeutFESZ_XLS")]
    [ValidateAntiForgeryToken]
    public IActionResult KulsoBeutFESZ_XLS([FromBody] XlsRequestModel request)
    {
        try
        {
            // A null body and a null id array both end here; an empty array passes through to the
            // query.
            if (request?.ErtekIa1 == null)
                return BadRequest("Input data is missing.");
            
            // Adatok lekérdezése
            var data = ks.KulsoBeutListFESZ(request.ErtekIa1, request.ErtekDt1Kezd, request.ErtekDt2Vege);
            
            // Excel fájl létrehozása
            using var workbook = new ClosedXML.Excel.XLWorkbook();
            var worksheet = workbook.Worksheets.Add("Beutalások");

            // Fejléc
            worksheet.Cell(1, 1).Value = "Típus";
            worksheet.Cell(1, 2).Value = "Egység neve";
            worksheet.Cell(1, 3).Value = "Egység belsőkódja";
            worksheet.Cell(1, 4).Value = "Név";
            worksheet.Cell(1, 5).Value = "Jelleg";
            worksheet.Cell(1, 6).Value = "Vizsgálat neve";
            worksheet.Cell(1, 7).Value = "Kérés dátuma";
            worksheet.Cell(1, 8).Value = "Beteg neve";
            worksheet.Cell(1, 9).Value = "Törzsszám";
            worksheet.Cell(1, 10).Value = "Pályázószám";
            worksheet.Cell(1, 11).Value = "Naplószám";
            worksheet.Cell(1, 12).Value = "ID";


            // Formázás
            var headerRow = worksheet.Range(1, 1, 1, 12);
            // The styles apply to the twelve-column header block as one range, so the medium
            // border frames the whole block rather than each cell.
            headerRow.Style.Font.Bold = true;
            headerRow.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightGreen;
            headerRow.Style.Border.OutsideBorder = ClosedXML.Excel.XLBorderStyleValues.Medium;
            headerRow.Style.Alignment.Horizontal = ClosedXML.Excel.XLAlignmentHorizontalValues.Left;

            // Adatok
            for (int i = 0; i < data.Count; i++)
            {
                // Row 1 holds the headers, so record i goes to row i + 2.
                var row = i + 2;
                var b = data[i];
                worksheet.Cell(row, 1).Value = b.Tipus;
                worksheet.Cell(row, 2).Value = b.EgysegNev;
                worksheet.Cell(row, 3).Value = b.EgysegKod;
                worksheet.Cell(row, 4).Value = b.VizsgTipNev;
                worksheet.Cell(row, 5).Value = b.Jelleg;
                worksheet.Cell(row, 6).Value = b.EgyediNev;
                worksheet.Cell(row, 7).Value = b.KerDat;
                worksheet.Cell(row, 8).Value = b.BetegNev;
                worksheet.Cell(row, 9).Value = b.Torzsszam;
                worksheet.Cell(row, 10).Value = b.Palyazoszam;
                // Dots and commas are stripped from Naploszam, so "12.345,6" becomes "123456". A
                // null Naploszam throws, and the catch turns that into a 400.
                worksheet.Cell(row, 11).Value = b.Naploszam.Replace(",", "").Replace(".", "");
                worksheet.Cell(row, 12).Value = b.VizskerId;

                // Dátum formázás
                worksheet.Cell(row, 7).Style.NumberFormat.Format = "yyyy.MM.dd HH:mm";

                // Bold betegnév
                worksheet.Cell(row, 8).Style.Font.Bold = true;

                // Páros-páratlan sorok háttérszíne
                if (i % 2 == 1)
                {
                    // Only odd i is shaded: i = 1 colours row 3 and i = 3 colours row 5, so the
                    // first data row stays plain.
                    worksheet.Range(row, 1, row, 12).Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightGray;
                }
            }

            // Autofit az oszlopokra
            worksheet.Columns().AdjustToContents(); 
            
            // SaveAs writes the whole workbook into the memory stream, and ToArray copies the
            // bytes out before both are disposed.
            using var stream = new MemoryStream();
            workbook.SaveAs(stream);
            var content = stream.ToArray();

            // The name holds both dates as yyyy-MM-dd, giving
            // KulsoBeutListaFESZ_<start>-<end>.xlsx.
            var fileName = $"KulsoBeutListaFESZ_{request.ErtekDt1Kezd:yyyy-MM-dd}-{request.ErtekDt2Vege:yyyy-MM-dd}.xlsx";
            return File(content, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
        }
        catch (Exception ex)
        {
            // Any failure after validation, including one in the query, returns 400 with the
            // exception's message as text.
            return BadRequest("Error generating Excel file: " + ex.Message);
        }
    }

    /// <summary>
    /// Same flow as the FESZ export but using KulsoBeutList and ten columns. Név and Jelleg are
    /// absent, so the date moves to column 5 and the shading spans ten columns.
    /// </summary>
    [HttpPost("KulsoBeut_XLS")]
    [ValidateAntiForgeryToken]
    public IActionResult KulsoBeut_XLS([FromBody] XlsRequestModel request)
    {
        try
        {
            if (request?.ErtekIa1 == null)
                return BadRequest("Input data is missing.");

            // Adatok lekérdezése
            var data = ks.KulsoBeutList(request.ErtekIa1, request.ErtekDt1Kezd, request.ErtekDt2Vege);

            // Excel fájl létrehozása
            using var workbook = new ClosedXML.Excel.XLWorkbook();
            var worksheet = workbook.Worksheets.Add("Beutalások");

            // 👉 Fejléc
            worksheet.Cell(1, 1).Value = "Típus";
            worksheet.Cell(1, 2).Value = "Egység neve";
            worksheet.Cell(1, 3).Value = "Egység belsőkódja";
            worksheet.Cell(1, 4).Value = "Vizsgálat neve";
            worksheet.Cell(1, 5).Value = "Kérés dátuma";
            worksheet.Cell(1, 6).Value = "Beteg neve";
            worksheet.Cell(1, 7).Value = "Törzsszám";
            worksheet.Cell(1, 8).Value = "Pályázószám";
            worksheet.Cell(1, 9).Value = "Naplószám";
            worksheet.Cell(1, 10).Value = "ID";

            // Formázás
            var headerRow = worksheet.Range(1, 1, 1, worksheet.Cells().Count());
            // Cells() counted the cells used so far, which are the ten header cells, so the styled
            // range spans columns 1 to 10.
            headerRow.Style.Font.Bold = true;
            headerRow.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightGreen;
            headerRow.Style.Border.OutsideBorder = ClosedXML.Excel.XLBorderStyleValues.Medium;
            headerRow.Style.Alignment.Horizontal = ClosedXML.Excel.XLAlignmentHorizontalValues.Left;

            // Adatok
            for (int i = 0; i < data.Count; i++)
            {
                var row = i + 2;
                var b = data[i];
                worksheet.Cell(row, 1).Value = b.Tipus;
                worksheet.Cell(row, 2).Value = b.EgysegNev;
                worksheet.Cell(row, 3).Value = b.EgysegKod;
                worksheet.Cell(row, 4).Value = b.EgyediNev;
                worksheet.Cell(row, 5).Value = b.KerDat;
                worksheet.Cell(row, 6).Value = b.BetegNev;
                worksheet.Cell(row, 7).Value = b.Torzsszam;
                worksheet.Cell(row, 8).Value = b.Palyazoszam;
                worksheet.Cell(row, 9).Value = b.Naploszam.Replace(",", "").Replace(".", "");
                worksheet.Cell(row, 10).Value = b.VizskerId;

                // Dátum formázás
                worksheet.Cell(row, 5).Style.NumberFormat.Format = "yyyy.MM.dd HH:mm";

                // ✅ Páros-páratlan sorok háttérszíne
                if (i % 2 == 1)
                {
                    worksheet.Range(row, 1, row, 10).Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightGray;
                }
            }

            // Oszlopok szélessége automatikus
            worksheet.Columns().AdjustToContents();

            // Fájl export
            using var stream = new MemoryStream();
            workbook.SaveAs(stream);
            var content = stream.ToArray();

            var fileName = $"KulsoBeutLista_{request.ErtekDt1Kezd:yyyy-MM-dd}-{request.ErtekDt2Vege:yyyy-MM-dd}.xlsx";
            return File(content, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
        }
        catch (Exception ex)
        {
            return BadRequest("Error generating Excel file: " + ex.Message);
        }
    }

    /// <summary>
    /// Exports each row returned by ks.ps.EloszlaDataForExport to one sheet, with headers in row 1
    /// and data from row 2, unshaded.
    /// </summary>
    [HttpPost("EloszlaExport")]
    [ValidateAntiForgeryToken]
    public IActionResult EloszlaExport()
    {
        try
        {
            // Adatok lekérdezése
            var data = ks.ps.EloszlaDataForExport();

            // Excel fájl létrehozása
            using var workbook = new ClosedXML.Excel.XLWorkbook();
            var worksheet = workbook.Worksheets.Add("Számlasablonok megadása BEOLV");

            // 👉 Fejléc
            worksheet.Cell(1, 1).Value = "Sablon megnevezése";
            worksheet.Cell(1, 2).Value = "Érényesség kezdete";
            worksheet.Cell(1, 3).Value = "Sablon tételének megnevezése";
            worksheet.Cell(1, 4).Value = "Sablon tételének NAV számlára kerülő megnevezése";
            worksheet.Cell(1, 5).Value = "Összeg";
            worksheet.Cell(1, 6).Value = "Áfa";
            worksheet.Cell(1, 7).Value = "Kontír";
            worksheet.Cell(1, 8).Value = "Fsz";
            worksheet.Cell(1, 9).Value = "ID";
            worksheet.Cell(1, 10).Value = "Sorszám";

            // Formázás
            var headerRow = worksheet.Range(1, 1, 1, worksheet.Cells().Count());
            // As in KulsoBeut_XLS, the counted used cells are the ten headers, so the styling
            // covers columns 1 to 10.
            headerRow.Style.Font.Bold = true;
            headerRow.Style.Fill.BackgroundColor = ClosedXML.Excel.XLColor.LightGreen;
            headerRow.Style.Border.OutsideBorder = ClosedXML.Excel.XLBorderStyleValues.Medium;
            headerRow.Style.Alignment.Horizontal = ClosedXML.Excel.XLAlignmentHorizontalValues.Left;

            // Adatok
            for (int i = 0; i < data.Count; i++)
            {
                var row = i + 2;
                var b = data[i];
                worksheet.Cell(row, 1).Value = b.Eloszla_Megnev;
                // Erv_Tol is nullable and read through .Value, so each record needs a date; it is
                // written as text in yyyy.MM.dd form.
                worksheet.Cell(row, 2).Value = b.Erv_Tol.Value.ToString("yyyy.MM.dd");
                worksheet.Cell(row, 3).Value = b.EloszlaTetel_Megnev;
                worksheet.Cell(row, 4).Value = b.EloszlaTetel_Megnev_Nav;
                worksheet.Cell(row, 5).Value = b.Osszeg;
                worksheet.Cell(row, 6).Value = b.Fi_Afa;
                worksheet.Cell(row, 7).Value = b.Kontir;
                worksheet.Cell(row, 8).Value = b.Fszla;
                worksheet.Cell(row, 9).Value = b.If_Eloszla;
                worksheet.Cell(row, 10).Value = b.Id_Bsrsz;

                // Dátum formázás
                worksheet.Cell(row, 2).Style.NumberFormat.Format = "yyyy.MM.dd HH:mm";
            }

            // Oszlopok szélessége automatikus
            worksheet.Columns().AdjustToContents();
            
            using var stream = new MemoryStream();
            workbook.SaveAs(stream);
            var content = stream.ToArray();
            // Only today's date goes into the name, as Arlista_Beolvasasra_<yyyy-MM-dd>-ig.xlsx,
            // taken from the server's local clock.
            var fileName = $"Arlista_Beolvasasra_{DateTime.Now:yyyy-MM-dd}-ig.xlsx";
            return File(content, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", fileName);
        }
        catch (Exception)
        {
            // Unlike the other two exports, errors here are rethrown unchanged instead of becoming
            // a 400.
            throw;
        }
    }
}
