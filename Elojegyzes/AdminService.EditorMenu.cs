/*
 * Runs three read-only queries on the database context, each returning a list of model records.
 * They fetch description rows for one unit's template, helper rows filtered by a list of type
 * codes, and active units. Every method catches exceptions, logs the inner exception's message
 * when there is one (else the outer one) through LogTableInsert, and returns null, so callers must
 * check for null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;

using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes
{
    public partial class AdminService
    {
        public List<LeirasREc> GetEditorMenu(int egyseg, decimal kezelo)
        {
          
            try
            {
                // The join on FI_HISTMINTA keeps only description rows whose template matches that
                // of the unit with the given id; an unknown id yields an empty list, not null.
                var modositasok = from l in db._LEIRAS
                                  join e in db.EGYSEG on l.FI_HISTMINTA equals e.FI_HISTMINTA
                                  where e.ID_EGYSEG == (decimal)egyseg
                                  select new LeirasREc( l.ID_LEIRAS,
                            l.FI_HISTMINTA,
                            l.BELSOSRSZ, l.LEIRASNEV, l.FORMATUM, l.KOTELEZO, l.KEPLET, l.MODOSITHATO, l.LELETVARO,
                            l.RVARO, l.AP_NAPLO, l.GY_VARO, l.AMBLAP, l.FI_KAT, l.OBR, l.OBX, l.TORZS_ANAM,l.NAPLOBA)
                                  ;
                return modositasok.ToList();
            }

            catch (DbUpdateException ex)
            {
                LogTableInsert("GetDoksiAmblap", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return null;
            }
            catch (Exception ex)
            {
                LogTableInsert("GetDoksiAmblap", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return null;
            }

        }



        public List<RteSeged> GetRteSeged(string tip)
        {
            // Strips parentheses and apostrophes before splitting on commas, so "('A','B')"
            // becomes "A,B" and then the set {A, B}; spaces are kept, so "'A', 'B'" gives " B".
            tip = tip.Replace("(", "").Replace(")", "").Replace("'", "");
            string[] subs = tip.Split(',');
            // The set drops duplicate codes, and its Contains call is what filters TIPUS in the
            // query below.
            HashSet<string> tt = subs.ToHashSet();

            try
            {

                // Sorting by TIPUS and then KIIRAS groups the rows by type in a stable display
                // order.
                return db.RTE_SEGED.Where(t=>tt.Contains(t.TIPUS)).OrderBy(t=>t.TIPUS).ThenBy(t=>t.KIIRAS).Select(t => new RteSeged(t.KIIRAS, t.VNEV, t.MEZO, t.TESZT, t.TIPUS)).ToList();

            }
            catch (DbUpdateException ex)
            {
                LogTableInsert("GetRteSeged", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, 0);
                return null;
            }
            catch (Exception ex)
            {
                LogTableInsert("GetRteSeged", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, 0);
                return null;
            }

        }
        public List<EgysegSelectMore> GetEgysegSelectMore()
        {
            try
            {

                // Only units with AKTIVEGYSEG equal to "I" are returned, ordered by name, and JEL
                // is false on every row.
                return db.EGYSEG.Where(e => e.AKTIVEGYSEG == "I").OrderBy(e => e.EGYSEGNEV).Select(e => new { e.ID_EGYSEG, e.EGYSEGNEV, e.RENDSZERTIPUS, e.BELSOKOD, e.JELENTOKOD, JEL = false }).Select(t => new EgysegSelectMore(t.ID_EGYSEG, t.EGYSEGNEV, t.RENDSZERTIPUS, t.BELSOKOD, t.JELENTOKOD, t.JEL)).ToList() ;
              
            }

            catch (DbUpdateException ex)
            {
                // Both catches fall through to the shared return null below, logging under the
                // current GetKezelo() value.
                LogTableInsert("GetEgysegSelectMore", "select", ex.InnerException==null?ex.Message:ex.InnerException.Message, GetKezelo());
              
            }
            catch (Exception ex)
            {
                LogTableInsert("GetEgysegSelectMore", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
           
            }

            return null;
        }

    }
}
