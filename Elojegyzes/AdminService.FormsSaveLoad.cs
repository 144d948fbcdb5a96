/*
 * Stores print-form templates per unit, reads a stored template back as text, reads and then
 * discards a one-time preview, lists form types, and turns Hungarian accented letters into HTML
 * numeric entities. Saving and loading both convert between string and bytes with code page 1250,
 * so text saved by SaveForms comes back in the same form from FormsSelectLoad. The name-based
 * loaders first look up a form id and then hand it to the id-based loader. Caught errors are
 * written with LogTableInsert, and a returned string that starts with "**" holds an error message,
 * not document text.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using HtmlAgilityPack;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Elojegyzes
{
    public partial class AdminService
    { 
        /// <summary>
        /// Each entry of e supplies only a unit (Id_egyseg) and a type (tipusid); every other field
        /// comes from e[0]. So one template is copied to several units. For each entry, an existing
        /// form with e[0].filenev in that unit is updated, and if there is none a new one is added.
        /// SaveChanges runs once per entry, so if a later entry fails, the earlier ones stay saved.
        /// Returns "" on success, and also for an empty list, because the loop never reads e[0].
        /// </summary>
        public string SaveForms(List<EgysegSelectForms> e, decimal kezelo)
        {
            Forms f = new Forms();
            int? id = null;

            for (int x = 0; x < e.Count; x++)
            {
                f = new Forms();   
                // A missing result and a null Id_value both lead to id 0, which means insert. Only
                // a positive id means update.
                var checkExist = GetFormsId(e[0].filenev, e[x].Id_egyseg);

                if (checkExist == null)
                {
                    id = 0;
                }
                else
                {
                    id = checkExist.Id_value;
                }
                if (id == null)
                {
                    id = 0;
                }
                if (id > 0)
                {
                    // Find returns the tracked row, so the assignments below update it in place.
                    // If the id no longer exists, the method returns a message at once, and
                    // earlier entries remain saved.
                    f = db.Forms.Find(id);
                    if (f == null)
                    {
                        return N("nem_azonosithato_a_forms");
                    }
                }
                var sz = e[0].szoveg;
                f.FI_EGYSEG = e[x].Id_egyseg;
                f.Fi_szoveg = e[0].tipusnev;
                f.FI_KEZELO = kezelo;
                f.LABEL = e[0].filenev;
                // The text is stored as code page 1250 bytes, and FormsSelectLoad decodes it with
                // the same page. Characters outside that page do not survive the round trip.
                f.DOCUMENT = Encoding.GetEncoding(1250).GetBytes(sz);
                f.ARCHIV = "N";
                f.MB = e[0].mb.ToString();
                f.ML = e[0].ml.ToString();
                f.MT = e[0].mt.ToString();
                f.MR = e[0].mr.ToString();
                f.PAPERH = e[0].paperH.ToString();
                f.PAPERW = e[0].paperW.ToString();
                f.TECH = e[0].tech;
                f.LATHATO = e[0].lathato;
                f.ORIONT = e[0].oriont;
                f.ERVENYES = e[0].ervenyes;
                f.VERZIO = e[0].verzio;
                f.LASTMODIFIED = DateTime.Now;
                // Zero and null both mean no header. For example, fi_header 0 stores null, and
                // fi_header 5 stores 5. The footer below follows the same rule.
                if ((e[0].fi_header == 0) || (e[0].fi_header == null))
                {
                    f.FI_HEADER = null;
                }
                else
                {
                    f.FI_HEADER = e[0].fi_header.Value;
                }
                if ((e[0].fi_footer == 0) || (e[0].fi_footer == null))
                {
                    f.FI_FOOTER = null;
                }
                else
                {
                    f.FI_FOOTER = e[0].fi_footer.Value;
                }
                f.Fi_tipus = e[x].tipusid;
                
                // Only new rows get CREATEDATUM and KEZD, so an update keeps the original creation
                // and start times.
                if (id == 0)
                {
                    f.CREATEDATUM = DateTime.Now;
                    f.KEZD = DateTime.Now;
                    db.Forms.Add(f);
                }
                try
                {
                    // The log is written before the save, so for a new row the logged key is
                    // "Forms|0".
                    DbLog("Forms|" + id, "SAVE", JsonConvert.SerializeObject(f), "SaveForms");
                    db.SaveChanges(); 
                }
                catch (DbUpdateException ex)
                {
                    LogTableInsert("SaveForms", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                    return Cc("Nem sikerült a mentés.");
                }                
            }
            return "";
        }
        public string FormsSelectLoad(int id)
        {
            FormsLoadByte q;

            try
            {
                // Only the DOCUMENT column is fetched. SingleOrDefault gives null when no row has
                // this id.
                q = db.Forms.Where(t => t.ID_FORMS == id).Select(t => new FormsLoadByte(t.DOCUMENT)).SingleOrDefault();
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("FormsSelectLoad", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return "**"+ Cc("Nem sikerült a mentés.");
            }
            
            if (q == null)
            {
                // A missing form gives a "**"-prefixed message, not null, so callers must check
                // the prefix.
                return "**"+ N("kivalasztott_nyomtatvany_nem_toltheto_be");
            }
            else
            {
                return Encoding.GetEncoding(1250).GetString(q.Bytes);
            }
        }
        public string FormsSelectLoad(string name, decimal egyseg)
        {
            try
            {
                LogTableInsert("FormsSelectLoad", $"{name} - {egyseg}", "", GetKezelo());
                // Only non-archived forms (ARCHIV "N") are matched. If nothing matches,
                // FirstOrDefault yields 0, and that 0 is passed on to the id-based loader.
                var k = db.Forms.Where(f => f.LABEL == name && f.FI_EGYSEG == egyseg && f.ARCHIV=="N").Select(f => f.ID_FORMS).FirstOrDefault();
                LogTableInsert("FormsSelectLoad", $"érték {k}", "", GetKezelo());
                return FormsSelectLoad(k);                   
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("FormsSelectLoad", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch(Exception e1)
            {
                LogTableInsert("FormsSelectLoad", "select", e1.InnerException?.Message ?? e1.Message, GetKezelo());
            }
            // null is returned only after an exception has been caught and logged.
            return null;
        }
        public string FormsSelectLoad(string name, decimal egyseg, DateTime ido)
        {
            try
            {             
                // Selects a form whose validity window contains ido, that is KEZD <= ido <=
                // ERVENYES. Unlike the overload above, this query does not filter on ARCHIV.
                var k = db.Forms.Where(f => f.LABEL == name && f.FI_EGYSEG == egyseg && 
                f.KEZD <= ido &&
                f.ERVENYES >= ido                
                ).Select(f => f.ID_FORMS).FirstOrDefault();
                // The popup is set, but the loader still runs with id 0 and returns its own "**"
                // message.
                if (k == 0)
                {
                    SetPopmessage(Cc("Nem lehet beazonosítani a nyomtavány törzsét!"));
                }
                return FormsSelectLoad(k);
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("FormsSelectLoad", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception e1)
            {
                LogTableInsert("FormsSelectLoad", "select", e1.InnerException?.Message ?? e1.Message, GetKezelo());
            }
            return null;
        }

        /// <summary>
        /// The preview is meant to be read once. The finally block removes the row from the context
        /// whether or not the read succeeded. This method calls no SaveChanges, so the delete
        /// reaches the database only when a later SaveChanges runs on the same context.
        /// </summary>
        public string PreviewLoad(int id)
        {
            FormsLoadByte? q;

            try
            {
                q = db._Preview.Where(t => t.ID == id).Select(t => new FormsLoadByte(t.SZOVEG)).SingleOrDefault();                
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("PreviewLoad", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
                return "**"+ Cc("kivalasztott_nyomtatvany_nem_toltheto_be");
            }
            catch(Exception ex)
            { LogTableInsert("PreviewLoad", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
              return "**"+ Cc("kivalasztott_nyomtatvany_nem_toltheto_be"); }
            finally
            {
               var p = db._Preview.Find(id);
               if (p != null)
               {
                   db._Preview.Remove(p);
               }
            }

            if (q == null)
            {
                return "**"+ Cc("kivalasztott_nyomtatvany_nem_toltheto_be");
            }
            return Encoding.GetEncoding(1250).GetString(q.Bytes);
        }

        public List<NyomtatvanyTipus> GetNyomtatvanyTipus()
        {
            try 
                {
                // Sorted by SZOVEG. The anonymous projection runs in the query, and the
                // NyomtatvanyTipus objects are built afterwards in memory.
                var ta = db.NYOMTATVANYTIPUS.OrderBy(n=>n.SZOVEG).Select(n=> new {  
                    Szoveg = n.SZOVEG,
                    Tipus = n.TIPUS,
                    Szures = n.SZURES,
                    Id = n.ID
                }).ToList();
                return ta.Select(u => new NyomtatvanyTipus(u.Szoveg, u.Tipus, u.Szures, u.Id)).ToList();
            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("GetNyomtatvanyTipus", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            }
            catch (Exception ex)
            {
                LogTableInsert("GetNyomtatvanyTipus", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());

            }
            // Reached only after a caught exception, so callers get null rather than an empty
            // list.
            return null;
            
        }

        /// <summary>
        /// Replaces each of the 18 Hungarian accented letters with its hexadecimal character
        /// reference, for example "Ő" becomes "&amp;#x150;" and "á" becomes "&amp;#xE1;". All other
        /// characters pass through unchanged. A null argument throws at the first Replace.
        /// </summary>
        public string StringToHtml(string szoveg) 
        {
                szoveg=szoveg.Replace("á", "&#xE1;");   //á
                szoveg=szoveg.Replace("Á", "&#xC1;");   //Á
                szoveg=szoveg.Replace("é", "&#xE9;");   //é
                szoveg=szoveg.Replace("É", "&#xC9;");   //É
                szoveg=szoveg.Replace("ö", "&#xF6;");   //ö
                szoveg=szoveg.Replace("Ö", "&#xD6;");   //Ö
                szoveg=szoveg.Replace("ü", "&#xFC;");   //ü
                szoveg=szoveg.Replace("Ü", "&#xDC;");   //Ü
                szoveg=szoveg.Replace("ó", "&#xF3;");   //ó
                szoveg=szoveg.Replace("Ó", "&#xD3;");   //Ó
                szoveg=szoveg.Replace("ő", "&#x151;");   //ő
                szoveg=szoveg.Replace("Ő", "&#x150;");   //Ő
                szoveg=szoveg.Replace("ú", "&#xFA;");   //ú
                szoveg=szoveg.Replace("Ú", "&#xDA;");   //Ú
                szoveg=szoveg.Replace("í", "&#xED;");   //í
                szoveg=szoveg.Replace("Í", "&#xCD;");   //Í
                szoveg=szoveg.Replace("ű", "&#x171;");   //ű
                szoveg=szoveg.Replace("Ű", "&#x170;");   //Ű
                return szoveg; 
        }

        

    }

}
