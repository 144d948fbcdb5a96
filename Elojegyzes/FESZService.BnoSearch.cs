/*
 * Looks up BNO rows whose BNOERV flag is "I" and returns them as BNOSearchRec items ordered by
 * BNONEV. Which filter applies depends on which of the three optional strings are non-empty. On
 * any exception the message is logged through As.LogTableInsert and an empty list is returned.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Hosting;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Callers must tell two results apart: null means no search text was given, while an empty
        /// list means either no match or a caught failure.
        /// </summary>
        public List<BNOSearchRec>? GetBnoSearch(string? bnokod, string? bnonev, string? szures)
        {
            try
            {

                if (string.IsNullOrEmpty(bnokod) && string.IsNullOrEmpty(bnonev) && string.IsNullOrEmpty(szures))
                {
                    return null;
                }
                else if (!string.IsNullOrEmpty(szures))
                {
                    return Db._BNO.Where(b => b.BNOERV == "I" && b.BNONEV.Contains(szures)).OrderBy(b => b.BNONEV).Select(b => new { Id_bno = b.ID_BNO, Bnokod = b.BNOKOD, Bnonev = b.BNONEV }).Select(t => new BNOSearchRec(t.Id_bno, t.Bnokod, t.Bnonev)).ToList();
                }
                else if (string.IsNullOrEmpty(bnokod) && !string.IsNullOrEmpty(bnonev))
                {
                    // A name-only search is a prefix match, unlike szures, which matches anywhere
                    // in the name.
                    return Db._BNO.Where(b => b.BNOERV == "I" && b.BNONEV.StartsWith(bnonev) && b.BNOERV == "I").OrderBy(b => b.BNONEV).Select(b => new { Id_bno = b.ID_BNO, Bnokod = b.BNOKOD, Bnonev = b.BNONEV }).Select(t => new BNOSearchRec
                    (t.Id_bno, t.Bnokod, t.Bnonev)).ToList();
                }
                else if (!string.IsNullOrEmpty(bnokod) && string.IsNullOrEmpty(bnonev))
                {
                    return Db._BNO.Where(b => b.BNOERV == "I" && b.BNOKOD.StartsWith(bnokod) && b.BNOERV == "I").OrderBy(b => b.BNONEV).Select(b => new { Id_bno = b.ID_BNO, Bnokod = b.BNOKOD, Bnonev = b.BNONEV }).Select(t => new BNOSearchRec
                    (t.Id_bno, t.Bnokod, t.Bnonev)).ToList();
                }
                else if (!string.IsNullOrEmpty(bnokod) && !string.IsNullOrEmpty(bnonev))
                {
                    // When both the code and the name are set, both prefixes must match.
                    return Db._BNO.Where(b => b.BNOERV == "I" && b.BNOKOD.StartsWith(bnokod)
                     && b.BNONEV.StartsWith(bnonev) && b.BNOERV == "I").OrderBy(b => b.BNONEV).Select(b => new { Id_bno = b.ID_BNO, Bnokod = b.BNOKOD, Bnonev = b.BNONEV }).Select(t => new BNOSearchRec
                     (t.Id_bno, t.Bnokod, t.Bnonev)).ToList();
                }
                else
                {
                    return null;
                }
            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
              
               // The inner exception's message is preferred because it usually carries the
               // database error text. The logging call's result is discarded.
               _ = As.LogTableInsert("GetBnoSearch", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<BNOSearchRec>();
            }
            catch (Exception ex)
            {
                
                _ = As.LogTableInsert("GetBnoSearch", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                return new List<BNOSearchRec>();
            }
        }
    }
}
