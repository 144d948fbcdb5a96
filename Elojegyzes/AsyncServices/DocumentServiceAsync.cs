/*
 * Stores generated printouts (PDF bytes and optionally HTML) through Entity Framework Core and
 * reads them back. SavePdfsAsync picks the target table by name: a PDF row is reused or created
 * per history id, while each TAROLT_NYOMT save adds a new row. The list queries gather non-deleted
 * TAROLT_NYOMT records linked to a history or a patient, either directly or through VIZSKER and
 * HISTORY rows, newest first. The single-record getters fetch the HTML, the PDF, or the HTML plus
 * an image by record id. AdminService supplies the current user, error logging and user-facing
 * messages.
 */
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;

namespace Elojegyzes.AsyncServices
{
    public class DocumentServiceAsync
    {
        private readonly EloDbContext db;
        private readonly AdminService As;
        public DocumentServiceAsync (EloDbContext Db, AdminService As)
        {
            db = Db;
            this.As = As;
        }

        /// <summary>
        /// Returns an empty string on success, and also when Table matches neither branch, in which
        /// case nothing is saved. On a DbUpdateException the inner exception's message, or the
        /// outer one's if there is no inner, is logged with the current user and a message value is
        /// returned. html is stored only by the TAROLT_NYOMT branch, and megnev names only that
        /// branch's record.
        /// </summary>
        public async Task<string> SavePdfsAsync(string Table, decimal TableId,  byte[] pdfBytes, string? html = null, string megnev = null)
        {
            int EV = -1;

            if (Table == "PDF")
            {
                try
                {
                    // One PDF row is kept per history: the first row with this FI_HISTORY is
                    // reused and overwritten, so a second save for the same history replaces the
                    // earlier bytes instead of adding a row.
                    Elojegyzes.Data.Entities.PDF pp = await db.PDF.Where(t => t.FI_HISTORY == TableId).FirstOrDefaultAsync();

                    if (pp == null)
                    {
                        pp = new Elojegyzes.Data.Entities.PDF
                        {
                            ID_FILE = new Guid(),
                            FI_HISTORY = TableId, 
                            PUBLIKALHATO = "N",
                            MODDATUM = DateTime.Now
                        };
                        db.PDF.Add(pp);

                    }
                    // These assignments run for both new and existing rows, so the name, current
                    // user and file bytes are refreshed on every save.
                    pp.MEGNEV = "Ambulánslap";
                    pp.FI_KEZELO = As.GetKezelo();
                    pp.FILENEV = "AmbulansLap.pdf";
                    pp.szoveg = pdfBytes; 

                    await db.SaveChangesAsync();
                    return "";
                }
                catch (DbUpdateException e)
                {
                    await As.LogTableInsertAsync("SavePdfsAsync", "save", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                    // This branch returns the result of As.Cc, whereas the TAROLT_NYOMT branch
                    // sets a popup and returns "*".
                    return As.Cc("Nem sikerült a mentés!");


                }

            }
            else if (Table == "TAROLT_NYOMT")
            {
                try
                {
                    // FI_VIZSKER gets EV, which is -1, so the row is linked only through
                    // FI_HISTORY. Without megnev, the name is the default text followed by the
                    // current local time in year.month.day hour:minute form.
                    Elojegyzes.Data.Entities.TAROLT_NYOMT tn = new Elojegyzes.Data.Entities.TAROLT_NYOMT
                    {
                        ID_FILE = Guid.NewGuid(),
                        FI_HISTORY = TableId,
                        FI_VIZSKER = EV,
                        NYTNEV = megnev ?? "Tárolt nyomtatvás " + DateTime.Now.ToString("yyyy.MM.dd HH:mm"),
                        NYT = pdfBytes,
                        HTML = html,
                        CREADATUM = DateTime.Now,
                        TOROLT = "N",
                        NEMLATHATO = "N",
                        KONVERT = "N",
                        tomoritve = "N",
                    };

                    db.TAROLT_NYOMT.Add(tn);
                    await db.SaveChangesAsync();
                    return "";
                }
                catch (DbUpdateException e)
                {
                    As.SetPop("Nem sikerült a mentés!");
                    await As.LogTableInsertAsync("SavePdfsAsync", "save", e.InnerException == null ? e.Message : e.InnerException.Message, As.GetKezelo());
                    return "*";
                }

            }

           
            return "";
        }
        public async Task<List<TaroltNyomtListRec>> GetTaroltNyomtListAsync(decimal hist)
        {
            // A record matches if its FI_HISTORY equals hist or its FI_VIZSKER belongs to a
            // VIZSKER row with that ID_HISTORY. Only rows not flagged TOROLT and having both PDF
            // and HTML are kept, ordered newest CREADATUM first.
            var lst = await db.TAROLT_NYOMT
                .Where(t =>
                (t.FI_HISTORY == hist ||
                                db.VIZSKER.Where(v => v.ID_HISTORY == hist).Select(v => v.ID_VIZSKER).Contains((decimal)t.FI_VIZSKER)) &&
                t.TOROLT == "N" &&
                t.PDF != null && t.HTML != null)
                .OrderByDescending(t => t.CREADATUM)
                .Select(t => new TaroltNyomtListRec(t.ID, t.NYTNEV, (DateTime)t.CREADATUM, t.FI_HISTORY, t.PDF != null ? true : false,hist))
                .ToListAsync();
            return lst;
        }
        public async Task<List<TaroltNyomtListRec>> GetTaroltNyomtListBetegAsync(decimal ll_beteg, decimal hist)
        {
            // Uses the same filters and order as the list above, but matches by patient through
            // VIZSKER.ID_BETEG or HISTORY.FI_BETEG. hist plays no part in filtering; it is only
            // copied into each record.
            var lst = await db.TAROLT_NYOMT
                .Where(t =>
                (db.VIZSKER.Where(v => v.ID_BETEG == ll_beteg).Select(v => v.ID_VIZSKER).Contains((decimal)t.FI_VIZSKER) ||
                                db.HISTORY.Where(v => v.FI_BETEG == ll_beteg).Select(v => v.ID_HISTORY).Contains((decimal)t.FI_HISTORY)) &&
                t.TOROLT == "N" &&
                t.PDF != null && t.HTML != null)
                .OrderByDescending(t => t.CREADATUM)
                .Select(t => new TaroltNyomtListRec(t.ID, t.NYTNEV, (DateTime)t.CREADATUM, t.FI_HISTORY, t.PDF != null ? true : false, hist))
                .ToListAsync();
            return lst;
        }
        public async Task<string> GetTaroltNyomtHtml (decimal id)
        {
            var taroltNyomt = await db.TAROLT_NYOMT.Where(t => t.ID == id).Select(t => t.HTML).FirstOrDefaultAsync();

            // A missing record and a null HTML column both give an empty string.
            return taroltNyomt ?? "";
        }
        public async Task<byte[]> GetTaroltNyomtPdf(decimal id)
        {
            var taroltNyomt = await db.TAROLT_NYOMT.Where(t => t.ID == id).Select(t => t.PDF).FirstOrDefaultAsync();

            // Null when no record has this id.
            return taroltNyomt;
        }
        public async Task<JogsiNyomtHtmlRec> GetJogsiNyomtHtml(decimal id)
        {
            // Runs three separate queries: the HTML, then the record's FI_VIZSKER, then that
            // VIZSKER row's ID_PAPIR. The KEP field for that id is read through As.readTableField
            // and returned as bytes next to the HTML, which becomes an empty string if null.
            var taroltNyomt = await db.TAROLT_NYOMT.Where(t => t.ID == id).Select(t => t.HTML).FirstOrDefaultAsync();
            var vp = await db.TAROLT_NYOMT.Where(t => t.ID == id).Select(t => t.FI_VIZSKER).FirstOrDefaultAsync();
            var id_p = await db.VIZSKER.Where(t => t.ID_VIZSKER == vp).Select(v => v.ID_PAPIR).FirstOrDefaultAsync();

            var kep = As.readTableField((decimal)id_p, "ID_PAPIR:KEP", false);

            return new JogsiNyomtHtmlRec(taroltNyomt ?? "", (byte[])kep);
        }
       

        

    }

}
