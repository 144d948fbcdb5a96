/*
 * Reads the valid exposure types for selection and deletes a single exposure row by key, both
 * through Db. Each method catches its own exceptions, passes the innermost available message to As
 * together with the method name, and returns a fallback value instead of rethrowing.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models.Fesz;
using LinqToDB;
using LinqToDB.EntityFrameworkCore;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Newtonsoft.Json;
using QRCoder;
using System.Net.NetworkInformation;


using System.IO.Compression;
using System.Linq;
using System.Net.Mail;
using System.Net.Security;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;

namespace Elojegyzes
{
    //**********************************
    //           FESZ
    //**********************************
    public partial class FESZService
    {
        //*********************************************************
        //      Expozíció típusok lekérdezése
        //*********************************************************
       
        public List<ExpozicioTipusSelectClass> GetExpozicioTipusSelectAll()
        {
            // Any caught error falls through to the empty list at the end, so callers cannot tell
            // a failure from having no valid rows.
            try
            {
                // Only rows with ERVENYES equal to "I" are kept, and the last constructor argument
                // is always false; ToList runs the query inside the try, so query errors reach the
                // catch blocks.
                return Db.FE_EXPOZICIO_TIPUS
                    .Where(t => t.ERVENYES == "I")
                    .Select(t => new ExpozicioTipusSelectClass(t.ID_EXP_TIPUS, t.FI_EXP_KAT, t.NEV, t.SSZ, t.ERVENYES, t.KIBONTAS, t.KOD, false))
                    .ToList();
            }
            catch (DbUpdateException dbEx)
            {
                // The inner exception's message is used when one exists, otherwise the outer one.
                As.LogTableInsert("GetExpozicioTipusSelectAll", "select", dbEx.InnerException?.Message ?? dbEx.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetExpozicioTipusSelectAll", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Reached only after one of the exceptions was caught.
            return new List<ExpozicioTipusSelectClass>();
        }

        //*********************************************************
        //      Expozíció törlése
        //*********************************************************
        public async Task<string> GetExpozicioDel(decimal id)
        {
            try
            {
                var row = await Db.FE_EXPOZICIO.FindAsync(id);
                // A missing id skips deletion and falls through to "*", the same result as a
                // failure.
                if (row != null)
                {
                    Db.FE_EXPOZICIO.Remove(row);
                    // The row is serialized before SaveChangesAsync, so this call runs even when
                    // the save then throws.
                    As.DbLog("FE_EXPOZICIO|" + id.ToString(), "delete", JsonConvert.SerializeObject(row), "ExpozicioDel");
                    await Db.SaveChangesAsync();
                    // An empty string means the row was deleted.
                    return "";
                }
            }
            catch (DbUpdateException dbEx)
            {
                As.SetPop("Nem sikerült a törlés!");
                await As.LogTableInsertAsync("GetExpozicioDel", "del", dbEx.InnerException?.Message ?? dbEx.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.SetPop("Nem sikerült a törlés!");
                await As.LogTableInsertAsync("GetExpozicioDel", "del", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Returned both for an unknown id and after a caught exception.
            return "*";
        }
    }
}
