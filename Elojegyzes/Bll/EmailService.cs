/*
 * Sends queued email rows from the database over SMTP, one message per row, and writes the outcome
 * back onto the row. GetSettings copies the bound MailSettings into slot 0 of static arrays, which
 * MailSend and MailSendAsync then read, so GetSettings must run before either; the MailSendFor*
 * entry points do this. An id of 0 selects every row whose Kuldes is "I", and any other id selects
 * that one row. Each row becomes a MailMessage with To and CC addresses, and attachments written
 * to disk and reattached from there. The message is sent, and the row's Kuldes, Hiba and SendDatum
 * are updated through Db.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Holds no per-send state in fields; every send reads the shared static settings arrays and
    /// the injected context.
    /// </summary>
    public class EmailService
    {
        readonly EloDbContext Db;
        public readonly AdminService As;
        /// <summary>
        /// Taken from the options once in the constructor; later changes to the bound options are
        /// not seen by this instance.
        /// </summary>
        readonly MailSettings _smtpConfig;

        public EmailService(IOptions<MailSettings> smtpConfig, EloDbContext db, AdminService As)
        {
            _smtpConfig = smtpConfig.Value;
            Db = db;
            this.As = As;
        }

        /// <summary>
        /// These arrays are static, so all instances share them and each GetSettings call replaces
        /// them. Only index 0 is filled in the shown code.
        /// </summary>
        public static string[] ConnectionStrings01 { get; set; }
        public static string[] Mail { get; set; }
        public static string[] DisplayName { get; set; }
        public static string[] Password { get; set; }
        public static string[] Host { get; set; }
        public static string[] Port { get; set; }

        /// <summary>
        /// Allocates fresh three-slot arrays on every call and fills only slot 0. The port is
        /// stored as text and parsed back with int.Parse when the SMTP client is built.
        /// </summary>
        public void GetSettings()
        {
            Mail = new string[3];
            DisplayName = new string[3];
            Password = new string[3];
            Host = new string[3];
            Port = new string[3];

            Mail[0] = _smtpConfig.Mail;
            DisplayName[0] = _smtpConfig.DisplayName;
            Password[0] = _smtpConfig.Password;
            Host[0] = _smtpConfig.Host;
            Port[0] = _smtpConfig.Port.ToString();
        }
        /// <summary>
        /// Passes 0, which GetEmail treats as "all rows with Kuldes I" rather than as a row id.
        /// </summary>
        public void MailSendFor()
        {
            GetSettings();
            {
                MailSend(0);
            }
        }
        /// <summary>
        /// The decimal-to-int cast truncates, so 12.7 sends row 12. A value outside the int range
        /// throws OverflowException. An Id of 0 falls into the queue mode and sends every "I" row.
        /// </summary>
        public void MailSendForId(decimal Id)
        {
            GetSettings();
            {
                MailSend((int)Id);
            }
        }
        /// <summary>
        /// The parameter is a row id or 0, passed straight to GetEmail. Reading Mail[0] etc. fails
        /// with NullReferenceException if GetSettings has not run yet.
        /// </summary>
        public void MailSend(int db)
        {

            MailAddress From;
            SetEmail setemail = new SetEmail(Mail[0], DisplayName[0], Password[0], Host[0], Port[0]);
            List<GetEmail> getemail = new List<GetEmail>();
            getemail = GetEmail(db);
            getemail.Count.ToString();
            for (int i = 0; i < getemail.Count; i++)
            {
                From = new MailAddress(setemail.Mail, setemail.DisplayName);
                MailAddress to, to2, to3;
                MailMessage message = new MailMessage();
                int fi_email;
                List<GetCc> cc = new List<GetCc>();
                List<GetAttach> attach = new List<GetAttach>();
                fi_email = getemail[i].Id;
                cc = GetEmailCc(fi_email, db);
                attach = GetAttacs(fi_email, db);
                string file;
                string title = "";
                Attachment data;
                SmtpClient client;

                if (getemail[i].Email.Contains(";"))
                {
                    string[] s = getemail[i].Email.Split(";", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    for (int j = 0; j < s.Length; j++)
                    {
                        if (message.To.Count == 0)
                        {
                            // Replacing the message here is only done while To is empty, so no CC
                            // added earlier can be lost.
                            if (MailAddress.TryCreate(s[j], out to))
                                message = new MailMessage(From, to);
                        }
                        else
                        {
                            if (MailAddress.TryCreate(s[j], out to2))
                                message.CC.Add(to2);
                        }
                    }
                }
                else
                {
                    // A single address that is not a valid address makes the MailAddress
                    // constructor throw outside any try, which ends MailSend and leaves the
                    // remaining rows unsent.
                    to = new MailAddress(getemail[i].Email);
                    message = new MailMessage(From, to);
                }

                // GetEmail already maps null to "", so in practice only the empty-string test
                // decides here.
                if (getemail[i].AlapEmail != null && getemail[i].AlapEmail != "")
                {
                    to3 = new MailAddress(getemail[i].AlapEmail);
                    message.CC.Add(to3);
                }
                if (getemail[i].DevEmail != null && getemail[i].DevEmail != "")
                {
                    to3 = new MailAddress(getemail[i].DevEmail);
                    message.CC.Add(to3);
                }
                // CC rows with a null CcEmail are skipped. An empty or malformed CcEmail would
                // still throw from MailAddress.
                for (int j = 0; j < cc.Count; j++)
                {
                    if (cc[j].CcEmail != null)
                    {
                        to3 = new MailAddress(cc[j].CcEmail);
                        message.CC.Add(to3);
                    }
                }
                title = getemail[i].Subject;
                // MailMessage rejects a subject containing line breaks, so CRLF pairs are removed
                // before it is set. A null Subject becomes an empty subject.
                title = title?.Replace("\r\n", "") ?? "";
                message.Subject = title;
                // The body is sent as HTML. A null Body leaves the message body at its default.
                message.IsBodyHtml = true;
                if (getemail[i].Body != null)
                {
                    message.Body = getemail[i].Body;
                }

                if (attach.Count > 0)
                {
                    for (int j = 0; j < attach.Count; j++)
                    {
                        // An attachment path containing "\1.pdf" gets a fresh GUID file name, so
                        // several such attachments in one message or across rows do not overwrite
                        // each other's temp file. Any other path keeps only the text after its
                        // last backslash, e.g. "x\\y\\report.docx" becomes report.docx in the temp
                        // folder.
                        if (attach[j].Attach_file.IndexOf("\\1.pdf") > -1)
                        {
                            file = @"C:\temp\" + Guid.NewGuid().ToString("N") + ".pdf";
                        }
                        else
                        {
                            file = @"C:\temp\" + attach[j].Attach_file.Substring(attach[j].Attach_file.LastIndexOf("\\") + 1);
                        }

                        // Bytes are written only when Szoveg is present. With null Szoveg,
                        // whatever file already exists under that temp name is attached, and
                        // otherwise the attachment is skipped.
                        if (attach[j].Szoveg != null)
                        {
                            Stream stream = new MemoryStream(attach[j].Szoveg);
                            File.WriteAllBytes(file, attach[j].Szoveg);
                        }

                        if (File.Exists(file))
                        {
                            // The attachment reads from the file on disk, so the file must still
                            // exist when the message is sent. Disposing the message at the end of
                            // the iteration releases it.
                            data = new Attachment(file, MediaTypeNames.Application.Octet);
                            ContentDisposition disposition = data.ContentDisposition;
                            disposition.CreationDate = File.GetCreationTime(file);
                            disposition.ModificationDate = File.GetLastWriteTime(file);
                            disposition.ReadDate = File.GetLastAccessTime(file);
                            message.Attachments.Add(data);
                        }
                    }
                }

                // A new client is built for every row with TLS enabled, using the same account for
                // login and sender address.
                client = new SmtpClient(setemail.Host);
                client.Credentials = new NetworkCredential(setemail.Mail, setemail.Password);
                client.EnableSsl = true;
                client.Port = int.Parse(Port[0]);
                // Both using declarations dispose at the end of this loop iteration, including
                // when the catch below takes the continue path.
                using var clientScope = client;
                using var messageScope = message;
                // Blocks 1.5 seconds before every send, so a queue of 20 rows takes at least 30
                // seconds before any SMTP time.
                Thread.Sleep(1500);
                try
                {
                    client.Send(message);
                }
                catch (SmtpFailedRecipientsException ex)
                {
                    // The retried flag allows at most one resend per failure, triggered by the
                    // first recipient reported as busy or unavailable. Other failed recipients are
                    // only written to the console.
                    bool retried = false;
                    for (int i2 = 0; i2 < ex.InnerExceptions.Length; i2++)
                    {
                        SmtpStatusCode statusCode = ex.InnerExceptions[i2].StatusCode;
                        if (!retried && (statusCode == SmtpStatusCode.MailboxBusy || statusCode == SmtpStatusCode.MailboxUnavailable))
                        {
                            retried = true;
                            Console.WriteLine("Delivery failed - retrying in 5 seconds.");
                            Thread.Sleep(5000);
                            try
                            {
                                client.Send(message);
                            }
                            catch (Exception retryEx)
                            {
                                As.LogTableInsert("Email küldés", "küldés", retryEx.InnerException == null ? retryEx.Message : retryEx.InnerException.Message, 0);
                            }
                        }
                        else
                        {
                            Console.WriteLine("Failed to deliver message to {0}", ex.InnerExceptions[i2].FailedRecipient);
                        }
                    }
                    // Whatever the retry did, the row is marked "x" with the full exception text.
                    // The continue then skips the "N" update below.
                    try
                    {
                        int id = getemail[i].Id;
                        Email tablerow = Db.Email.FirstOrDefault(e => e.Id == id);
                        if (tablerow != null)
                        {
                            tablerow.Kuldes = "x"; //megkísérelve
                            tablerow.Hiba = ex.ToString();
                            tablerow.SendDatum = DateTime.Now;
                            As.DbLog("Email|" + As.GetKezelo(), "SAVE", JsonConvert.SerializeObject(tablerow), "MailSend");
                            Db.SaveChanges();
                        }

                    }
                    catch (Exception ex2)
                    {
                        As.LogTableInsert("Email küldés", "küldés", ex2.InnerException == null ? ex2.Message : ex2.InnerException.Message, 0);
                        // If the status update itself fails, the loop stops. Later rows are
                        // neither sent nor updated, and keep their current Kuldes.
                        break;
                    }
                    continue;
                }
                catch (Exception exc)
                {
                    As.LogTableInsert("Email küldés", "küldés3", exc.InnerException == null ? exc.Message : exc.InnerException.Message, 0);
                }
                try
                {
                    // The row is loaded again by Id because GetEmail returned projected GetEmail
                    // objects, not tracked entities that SaveChanges could persist.
                    int id = getemail[i].Id;
                    Email tablerow = Db.Email.FirstOrDefault(e => e.Id == id);
                    if (tablerow != null)
                    {
                        tablerow.Kuldes = "N"; //Megkísérelt. Lehetséges h nem sikerül, a hibát logtáblázat tárolja
                        tablerow.SendDatum = DateTime.Now;
                        As.DbLog("Email|" + As.GetKezelo(), "SAVE", JsonConvert.SerializeObject(tablerow), "MailSend");
                        Db.SaveChanges();

                    }

                }
                catch (Exception ex2)
                {
                    As.LogTableInsert("Email küldés", "küldés2", ex2.InnerException == null ? ex2.Message : ex2.InnerException.Message, 0);
                    break;
                }
            }
        }
        /// <summary>
        /// With id 0 only rows whose Kuldes is "I" are returned. With any other id the row is
        /// returned whatever its Kuldes, so a row already marked "N" or "x" is sent again. No match
        /// gives an empty list and MailSend does nothing. Null addresses and names become "", and a
        /// null SendDatum becomes the current time.
        /// </summary>
        public List<GetEmail> GetEmail(int id)
        {
            if (id == 0)
            {
                return Db.Email.Where(ee => ee.Kuldes == "I").
                Select(ee => new GetEmail(
                     ee.Id,
                     ee.EmailCim,
                     ee.Ceg,
                     ee.FromEmail,
                     ee.Subject,
                     ee.Body,
                     ee.AlapEmail == null ? "" : ee.AlapEmail,
                     ee.AlapName == null ? "" : ee.AlapName,
                     ee.DevelopEmail == null ? "" : ee.DevelopEmail,
                     ee.DevelopName == null ? "" : ee.DevelopName,
                     ee.SendDatum == null ? DateTime.Now : ee.SendDatum,
                     ee.Kuldes)).
                ToList();
            }
            else
            {
                return Db.Email.Where(ee => ee.Id == id).
                      Select(ee => new GetEmail(
                     ee.Id,
                     ee.EmailCim,
                     ee.Ceg,
                     ee.FromEmail,
                     ee.Subject,
                     ee.Body,
                     ee.AlapEmail == null ? "" : ee.AlapEmail,
                     ee.AlapName == null ? "" : ee.AlapName,
                     ee.DevelopEmail == null ? "" : ee.DevelopEmail,
                     ee.DevelopName == null ? "" : ee.DevelopName,
                     ee.SendDatum == null ? DateTime.Now : ee.SendDatum,
                     ee.Kuldes)).
                ToList();

            }
        }
        /// <summary>
        /// Returns every attachment row whose FI_email equals the given email id. The query filters
        /// on id alone.
        /// </summary>
        public List<GetAttach> GetAttacs(int id, int db)
        {
            return Db.EmailAttach.Where(ea => ea.FI_email == id).Select(ea => new GetAttach(
              ea.IdAttach,
              ea.FI_email,
              ea.Attach_File,
              ea.Szoveg)).ToList();
        }
        /// <summary>
        /// Returns every CC row whose FI_email equals the given email id. Rows with a null CcEmail
        /// are still included and are filtered by the caller.
        /// </summary>
        public List<GetCc> GetEmailCc(int id, int db)
        {
            return Db.EmailCc.Where(ec => ec.FI_email == id).Select(ec => new GetCc(
             ec.IdCc,
             ec.FI_email,
             ec.CcEmail,
             ec.CcNev)).ToList();
        }


        #region "Async"

        /// <summary>
        /// Same truncating cast as MailSendForId. GetSettings must run first because MailSendAsync
        /// reads the static arrays.
        /// </summary>
        public async Task MailSendForIdAsync(decimal Id, CancellationToken cancellationToken = default)
        {
            GetSettings();
            await MailSendAsync((int)Id, cancellationToken);
        }

        public async Task MailSendForAsync( CancellationToken cancellationToken = default)
        {
            GetSettings();
            await MailSendAsync(0, cancellationToken);
        }

        /// <summary>
        /// Unlike MailSend, there is no recipient retry here, and a failed status update does not
        /// stop the loop. A send failure other than SmtpFailedRecipientsException only logs, so the
        /// row keeps its old Kuldes; an "I" row is therefore picked up again by the next queue run.
        /// </summary>
        public async Task MailSendAsync(int db, CancellationToken cancellationToken = default)
        {
            SetEmail setemail = new(Mail[0], DisplayName[0], Password[0], Host[0], Port[0]);
            List<GetEmail> getemail = await GetEmailAsync(db, cancellationToken);

            for (int i = 0; i < getemail.Count; i++)
            {
                // Cancellation is checked once per row. A cancelled SendMailAsync is caught by the
                // general catch below and logged, and the next iteration then throws here.
                cancellationToken.ThrowIfCancellationRequested();

                MailAddress From = new(setemail.Mail, setemail.DisplayName);
                MailMessage message = new();

                int fi_email = getemail[i].Id;
                List<GetCc> cc = await GetEmailCcAsync(fi_email, db, cancellationToken);
                List<GetAttach> attach = await GetAttacsAsync(fi_email, db, cancellationToken);

                if (getemail[i].Email.Contains(";"))
                {
                    string[] s = getemail[i].Email.Split(";", StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    for (int j = 0; j < s.Length; j++)
                    {
                        // Same rule as the sync path: skip unparseable entries, use the first
                        // valid one as To and the rest as CC.
                        if (!MailAddress.TryCreate(s[j], out var addr)) continue;
                        if (message.To.Count == 0) message = new MailMessage(From, addr);
                        else message.CC.Add(addr);
                    }
                }
                else
                {
                    message = new MailMessage(From, new MailAddress(getemail[i].Email));
                }

                // A malformed AlapEmail, DevEmail or CC address throws here outside the try,
                // ending the whole run.
                if (!string.IsNullOrEmpty(getemail[i].AlapEmail))
                    message.CC.Add(new MailAddress(getemail[i].AlapEmail));
                if (!string.IsNullOrEmpty(getemail[i].DevEmail))
                    message.CC.Add(new MailAddress(getemail[i].DevEmail));

                foreach (var c in cc.Where(c => c.CcEmail != null))
                    message.CC.Add(new MailAddress(c.CcEmail));

                message.Subject = getemail[i].Subject?.Replace("\r\n", "") ?? "";
                message.IsBodyHtml = true;
                message.Body = getemail[i].Body;

                foreach (var att in attach)
                {
                    // Temp file naming matches MailSend: a GUID name for "\1.pdf" paths, the bare
                    // file name for everything else.
                    string file = att.Attach_file.IndexOf("\\1.pdf") > -1
                        ? $@"C:\temp\{Guid.NewGuid():N}.pdf"
                        : @"C:\temp\" + att.Attach_file.Substring(att.Attach_file.LastIndexOf("\\") + 1);

                    if (att.Szoveg != null)
                        await File.WriteAllBytesAsync(file, att.Szoveg, cancellationToken);

                    if (File.Exists(file))
                    {
                        var data = new Attachment(file, MediaTypeNames.Application.Octet);
                        data.ContentDisposition.CreationDate = File.GetCreationTime(file);
                        data.ContentDisposition.ModificationDate = File.GetLastWriteTime(file);
                        data.ContentDisposition.ReadDate = File.GetLastAccessTime(file);
                        message.Attachments.Add(data);
                    }
                }

                // SmtpClient using
                using var client = new SmtpClient(setemail.Host)
                {
                    Credentials = new NetworkCredential(setemail.Mail, setemail.Password),
                    EnableSsl = true,
                    Port = int.Parse(EmailService.Port[0])
                };
                using var messageScope = message;

                // Cancellation during this 1.5 second wait throws out of MailSendAsync, since the
                // delay is outside the try.
                await Task.Delay(1500, cancellationToken);

                try
                {
                    await client.SendMailAsync(message, cancellationToken);
                    // In this path "N" is written only after the send has completed. Passing null
                    // error clears any earlier Hiba text.
                    await UpdateEmailStatusAsync(getemail[i].Id, "N", null, cancellationToken); // sikeres
                }
                catch (SmtpFailedRecipientsException smtpEx)
                {
                    // Recipient failures mark the row "x" with the exception text, and the loop
                    // moves on to the next row.
                    await UpdateEmailStatusAsync(getemail[i].Id, "x", smtpEx.ToString(), cancellationToken);
                }
                catch (Exception ex)
                {
                    // log kivételt, de ne álljon le a többi email küldése
                    As.LogTableInsert("Email küldés", "küldés3", ex.InnerException?.Message ?? ex.Message, 0);
                }
            }
        }

        /// <summary>
        /// FindAsync looks the row up by primary key, using an already tracked instance if the
        /// context has one. Every exception, including cancellation, is logged and swallowed, so
        /// callers always continue.
        /// </summary>
        private async Task UpdateEmailStatusAsync(int emailId, string status, string error, CancellationToken cancellationToken)
        {
            try
            {
                var tablerow = await Db.Email.FindAsync(new object[] { emailId }, cancellationToken);
                if (tablerow != null)
                {
                    tablerow.Kuldes = status;
                    tablerow.Hiba = error;
                    tablerow.SendDatum = DateTime.Now;
                    As.DbLog("Email|" + As.GetKezelo(), "SAVE", JsonConvert.SerializeObject(tablerow), nameof(UpdateEmailStatusAsync));
                    await Db.SaveChangesAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                As.LogTableInsert("Email küldés", "küldés2", ex.InnerException?.Message ?? ex.Message, 0);
            }
        }

        #region Segédfüggvények async

        /// <summary>
        /// A single query covers both modes: id 0 selects Kuldes "I" rows, and any other value
        /// selects that row only. The null mapping is the same as GetEmail.
        /// </summary>
        public async Task<List<GetEmail>> GetEmailAsync(int id, CancellationToken cancellationToken = default)
        {
            return await Db.Email
                .Where(ee => id == 0 ? ee.Kuldes == "I" : ee.Id == id)
                .Select(ee => new GetEmail(
                    ee.Id, ee.EmailCim, ee.Ceg, ee.FromEmail, ee.Subject, ee.Body,
                    ee.AlapEmail ?? "", ee.AlapName ?? "",
                    ee.DevelopEmail ?? "", ee.DevelopName ?? "",
                    ee.SendDatum ?? DateTime.Now, ee.Kuldes))
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Async form of GetAttacs, filtering only on the email id.
        /// </summary>
        public async Task<List<GetAttach>> GetAttacsAsync(int id, int db, CancellationToken cancellationToken = default)
        {
            return await Db.EmailAttach
                .Where(ea => ea.FI_email == id)
                .Select(ea => new GetAttach(
                    ea.IdAttach,
                    ea.FI_email,
                    ea.Attach_File,
                    ea.Szoveg))
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// Async form of GetEmailCc. Null CcEmail rows are returned and skipped by MailSendAsync.
        /// </summary>
        public async Task<List<GetCc>> GetEmailCcAsync(int id, int db, CancellationToken cancellationToken = default)
        {
            return await Db.EmailCc
                .Where(ec => ec.FI_email == id)
                .Select(ec => new GetCc(
                    ec.IdCc,
                    ec.FI_email,
                    ec.CcEmail,
                    ec.CcNev))
                .ToListAsync(cancellationToken);
        }

        #endregion
        #endregion
    }
}
