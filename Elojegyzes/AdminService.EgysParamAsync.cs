/*
 * Reads, deletes and replaces per-unit records through the shared db context, logging each failure
 * with the current kezelo and turning it into a result value instead of an exception. Listing
 * returns the parameter rows of one unit ordered by IF_PARAM, and an empty list on error. Deleting
 * removes one parameter row by ID, writes its JSON snapshot to the log, then saves. Saving the
 * EGYSEG_EGYUTT links replaces every link of a unit inside one transaction, so the old and the new
 * set are never mixed.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Newtonsoft.Json; // JSON szeriaizáláshoz
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Elojegyzes;
public partial class AdminService
{
    /// <summary>
    /// Callers get an empty list both when the unit has no parameters and when the query fails, so
    /// the two cases look the same.
    /// </summary>
    public async Task<List<EgysKarbParamRec>> EgyParamListAsync(decimal idEgyseg)
    {
        try
        {
            return await db.EGYSPARAM
                .Where(e => e.IF_EGYSEG == idEgyseg)
                .OrderBy(e => e.IF_PARAM)
                .Select(e => new EgysKarbParamRec(e.IF_EGYSEG, e.IF_PARAM, e.Egysparam, e.FI_KEZELO, e.MODDATUM, e.ID, e.hparam))
                .ToListAsync();
        }
        catch (DbUpdateException dbEx)
        {
            // The inner exception message is preferred because a wrapped provider error usually
            // carries the useful detail there.
            LogTableInsert("EgyParamList", "select", dbEx.InnerException?.Message ?? dbEx.Message, GetKezelo());
            return [];
        }
        catch (Exception ex)
        {
            LogTableInsert("EgyParamList", "select", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            return [];
        }
    }
    public async Task<string> EgysParamDelAsync(GetNNSRec getNNSRec)
    {
        string retVal = "";
        try
        {
            // A null Ertek1 makes this cast throw, and the general catch turns that into the "*"
            // result.
            decimal id = (decimal)getNNSRec.Ertek1!;
            EGYSPARAM? del = await db.EGYSPARAM.FirstOrDefaultAsync(t => t.ID == id);
            // An ID with no matching row is not an error: nothing changes and "" is returned.
            if (del != null) 
            { 
                db.EGYSPARAM.Remove(del);

                // Naplózás
                DbLog("EGYSPARAM|" + id, "DEL", JsonConvert.SerializeObject(del), "EgysParamDelAsync");

                // The row was serialized before the save, so the log keeps its field values even
                // after the delete.
                await this.db.SaveChangesAsync();
            }
        }
        catch (DbUpdateException dbEx)
        {
            SetPopmessage(Cc("Nem sikerült a törlés."));
            LogTableInsert("EgysParamDelAsync", "delete", dbEx.InnerException?.Message ?? dbEx.Message, GetKezelo());
            // Failure is reported as "*" with a popup message, while success leaves "".
            retVal = Cc("*");
        }
        catch (Exception ex)
        {
            SetPopmessage(Cc("Nem sikerült a törlés."));
            LogTableInsert("EgysParamDelAsync", "delete", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            retVal = Cc("*");
        }
        return retVal;
    }
    public async Task<string> EgysegEgyuttSave(decimal Fi_Egyseg, int[]? Fi_Egyseg_Egyutt)
    {
        string retVal = "";
        // Removal and insertion share this transaction, and the catches roll it back, so a failed
        // insert does not leave the unit with its links deleted.
        await using IDbContextTransaction? transaction = await db.Database.BeginTransactionAsync();
        try
        {
            // Először töröljük a meglévő kapcsolatokat az adott egységre
            var meglevo = await db.EGYSEG_EGYUTT
                .Where(t => t.FI_EGYSEG == Fi_Egyseg)
                .ToListAsync();
            
            // Example: existing links {3,5} and input [5,7] remove both old rows and insert 5 and
            // 7, while a null or empty array leaves the unit with no links.
            if (meglevo.Count > 0)
            {
                db.EGYSEG_EGYUTT.RemoveRange(meglevo);
            }
            
            // Majd hozzáadjuk az új kapcsolatokat, ha vannak
            if (Fi_Egyseg_Egyutt != null && Fi_Egyseg_Egyutt.Length > 0)
            {
                // Repeated values in the array produce repeated rows, because nothing removes
                // duplicates.
                var ujKapcsolatok = Fi_Egyseg_Egyutt.Select(fiEgyseg => new EGYSEG_EGYUTT
                {
                    FI_EGYSEG = Fi_Egyseg,
                    FI_EGYSEG_EGYUTT = fiEgyseg
                }).ToList();

                await db.EGYSEG_EGYUTT.AddRangeAsync(ujKapcsolatok);
            }

            // Naplózás
            DbLog("EGYSEG_EGYUTT|" + Fi_Egyseg, "SAVE", JsonConvert.SerializeObject(Fi_Egyseg_Egyutt), "EgysegEgyuttSave");

            // Mentés
            await db.SaveChangesAsync();

            // Tranzakció véglegesítése
            await transaction.CommitAsync();

            retVal = "";
        }
        catch (DbUpdateException dbEx)
        {
            // Hiba esetén visszavonjuk az összes módosítást
            await transaction.RollbackAsync();
            LogTableInsert("EgysegEgyuttSave", "save", dbEx.InnerException?.Message ?? dbEx.Message, GetKezelo());
            // Unlike the delete method, no popup is set here, and the message itself is the
            // result.
            retVal = Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            // Hiba esetén visszavonjuk az összes módosítást
            await transaction.RollbackAsync();
            LogTableInsert("EgysegEgyuttSave", "save", ex.InnerException?.Message ?? ex.Message, GetKezelo());
            retVal = Cc("Nem sikerült a mentés.");
        }
        return retVal;
    }

}
