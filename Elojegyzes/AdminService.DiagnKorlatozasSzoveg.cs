/*
 * Turns database rows into display text for a history record or a worker. Each method runs one
 * query, returns a single result as it is, and joins several results with a separator that also
 * ends the text. No rows gives an empty string. Any exception is logged with the operator from
 * GetKezelo() and the method returns null instead, so callers can tell a failure from an empty
 * result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using System.Web;
using System.Resources;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Mvc.ActionConstraints;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Identity;
using QRCoder;
using System.Net.Mail;
using Microsoft.Extensions.Configuration;
using System.Net.Http;

namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// Returns the distinct diagnoses recorded for the history record, joined by newlines.
        /// </summary>
        public string DiagnSzoveg(decimal Id_History, String tipus)
        {
            try
            {
                String diagn;
                if (tipus == "J")
                {
                    var j = (from e in db.EGYSPARAM
                             join h in db.HISTORY on e.IF_EGYSEG equals h.FI_EGYSEG
                             where h.ID_HISTORY == Id_History && e.IF_PARAM == "A1"
                             select e.Egysparam).FirstOrDefault();
                }
                else
                {
                    var b = from e in db.EGYSPARAM
                            join v in db.VIZSKER on e.IF_EGYSEG equals v.ID_EGYSEG
                            where v.ID_HISTORY == (decimal?)Id_History && e.IF_PARAM == "A1"
                            select new
                            {
                                e.Egysparam,
                                Id_Vizsker = v.ID_VIZSKER
                            };
                }
                diagn = string.Empty;
                var diag = from v in db.FE_VIZSGALAT
                           where v.FI_HISTORY == Id_History
                           select v.DIAGNOZIS;
                {
                    // Distinct removes repeated diagnoses across examinations, so two rows with
                    // the same diagnosis give one line.
                    List<string> diagns = diag.Distinct().ToList();

                    // If the only diagnosis is null, the method returns null even though nothing
                    // failed.
                    if (diagns != null && diagns.Count == 1)
                    {
                        diagn = diagns[0];
                    }
                    else if (diagns.Count > 0)
                    {
                        // Each entry gets its own trailing newline, so "A" and "B" become
                        // "A\nB\n".
                        foreach (String temp in diagns) diagn += temp + "\n";
                    }
                }
                return diagn;
            }
            catch (Exception e)
            {
                // The inner exception's message is preferred because it usually holds the database
                // error.
                LogTableInsert("DiagnSzoveg", "select", e.InnerException != null ? e.InnerException.Message : e.Message, GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// Returns the szoveg text of every examination for the history record, joined with
        /// "&lt;/br&gt;" for HTML display.
        /// </summary>
        public string KorlatozasSzoveg(decimal Id_History)
        {
            try
            {
                String korlatozas = string.Empty;
                var korl = from v in db.FE_VIZSGALAT
                           where v.FI_HISTORY == Id_History
                           select v.szoveg;

                {
                    // No Distinct is applied here, so the same text from two examinations appears
                    // twice.
                    List<string> korlatozasok = korl.ToList();


                    if (korlatozasok != null && korlatozasok.Count == 1)
                    {
                        korlatozas = korlatozasok[0];
                    }
                    else if (korlatozasok.Count > 0)
                    {
                        // Two texts "X" and "Y" give "X</br>Y</br>", with a break after the last
                        // one as well.
                        foreach (String temp in korlatozasok) korlatozas += temp + "</br>";
                    }
                }
                return korlatozas;
            }
            catch (Exception e)
            {
                LogTableInsert("KorlatozasSzoveg", "select", e.InnerException != null ? e.InnerException.Message : e.Message, GetKezelo());
            }
            return null;
        }
        /// <summary>
        /// Returns the names of a worker's qualifications, joined with "&lt;/br&gt;".
        /// </summary>
        public string KepzettsegekSzovegek(decimal Id_Munkavallalo)
        {
            try
            {
                String kepzettsegek = string.Empty;

                // Rows are sorted by JELLEG and then by newest DATUM first, so names are grouped
                // by that field with the most recent first.
                var kep = from k in db.FE_KEPZETTSEG
                          where k.FI_MUNKAVALLALO == Id_Munkavallalo
                          orderby k.JELLEG, k.DATUM descending
                          select k.NEV;
                {
                    // Distinct keeps each qualification name only once, even if the worker holds
                    // it with several dates.
                    List<string> kepzettsegekList = kep.Distinct().ToList();

                    if (kepzettsegekList != null && kepzettsegekList.Count == 1)
                    {
                        kepzettsegek = kepzettsegekList[0];
                    }
                    else if (kepzettsegekList.Count > 0)
                    {
                        foreach (String temp in kepzettsegekList)
                            kepzettsegek += temp + "</br>";
                    }
                }
                return kepzettsegek;
            }
            catch (Exception e)
            {
                // This method logs under the label "KepzettsegekSzoveg", so log searches must use
                // that label rather than the method's own name.
                LogTableInsert("KepzettsegekSzoveg", "select", e.InnerException != null ? e.InnerException.Message : e.Message, GetKezelo());
            }
            return null;
        }

    }
}
