/*
 * Seeds a new history record from a default template and reads the examination row linked to a
 * history id. NewHistDefaultSablon picks a template by service type and unit, then copies its text
 * sections, BNO codes and intervention entries onto the record through As.HistdokumentumSave,
 * SaveBnoInsert and SaveOenoInsert. The record must already exist, because its Id_hist is the key
 * that every saved item is written under. The two read methods run the same query but project it
 * into different types, a record and a class. On an exception they log the method name and message
 * with the current handler and return null.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using static Elojegyzes.Models.UserModel;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Web;

namespace Elojegyzes
{
    public partial class FESZService
    {
        /// <summary>
        /// Fills the new history entry identified by retHist.Id_hist with the template's items,
        /// saving each under the handler's ID_KEZELO, and returns the same retHist it was given.
        /// </summary>
        public RetHist NewHistDefaultSablon(Models.Fesz.NewHistSaveClass adat, KezeloFullRec getkezelo, RetHist retHist)
        {

            // If several templates match the service and unit, the first returned is used, since
            // no ordering is applied. If none match, sablon takes the default value of the Id
            // type, and the item queries below filter by that value.
            var sablon = Db.DefaultSablon
                     .Where(s => s.FI_V_TIPUS == (decimal)adat.szolg &&
                                 s.FI_EGYSEG == (decimal)adat.egyseg)
                     .Select(s => s.Id)
                     .FirstOrDefault();
            var rovatSzobaMutato = new List<DefaultSablonRovatTetel>();
            // Loads the template's text sections, copying only the listed columns into new
            // objects.
            rovatSzobaMutato = Db.DefaultSablonRovatTetel.Where(r => r.FiSablon == sablon)
                                .Select(r => new DefaultSablonRovatTetel
                                {
                                    Id = r.Id,
                                    FiRovat = r.FiRovat,
                                    FI_LEIRAS = r.FI_LEIRAS,
                                    Szoveg = r.Szoveg,
                                    FiSablon = r.FiSablon
                                }).ToList();
            // An empty list skips the loop, so a template without sections still goes on to its
            // BNO and intervention items.
            if (rovatSzobaMutato != null && rovatSzobaMutato.Count() > 0)
            {
                for (int i = 0; i < rovatSzobaMutato.Count(); i++)
                {
                    // FI_LEIRAS must have a value: a null throws on .Value and stops the method,
                    // and sections saved before it stay saved. Each call writes the section's
                    // Szoveg text for the history id.
                    this.As.HistdokumentumSave(retHist.Id_hist, rovatSzobaMutato[i].FI_LEIRAS.Value, 0, rovatSzobaMutato[i].Szoveg, getkezelo.ID_KEZELO);
                }
            }
            // Loads the BNO code items of the same template.
            var bno = Db.DefaultSablonBnotETEL.Where(r => r.FiSablon == sablon).Select(r => new DefaultSablonBnotETEL
            {
                Id = r.Id,
                FI_BNO = r.FI_BNO,
                FiBno = r.FiBno,
                FiSablon = r.FiSablon
            }).ToList();
            if (bno != null && bno.Count() > 0)
            {
                for (int i = 0; i < bno.Count(); i++)
                {
                    // Each code is inserted one by one, with the same non-null requirement on
                    // FI_BNO as on FI_LEIRAS above.
                    SaveBnoInsert(retHist.Id_hist, bno[i].FI_BNO.Value, getkezelo.ID_KEZELO);
                }
            }

            // Loads the template's intervention items.
            var beavatkozás = Db.DefaultSablonOENOTetel
               .Where(r => r.FiSablon == sablon)
               .Select(r => new DefaultSablonOENOTetel
               {
                   Id = r.Id,
                   FI_BEAV = r.FI_BEAV,
                   FiBeav = r.FiBeav,
                   FiSablon = r.FiSablon
               })
               .ToList();

            if (beavatkozás != null && beavatkozás.Count() > 0)
            {
                for (int i = 0; i < beavatkozás.Count(); i++)
                {
                    // Each intervention is saved with the fixed arguments "V" and 1, and FI_BEAV
                    // must have a value.
                    SaveOenoInsert(retHist.Id_hist, beavatkozás[i].FI_BEAV.Value, getkezelo.ID_KEZELO, "V", 1);
                }
            }
            // The result is always the retHist passed in, unchanged by this method.
            return retHist;
        }
        /// <summary>
        /// Returns the examination tied to the history id as a FeszVizsgalatRec, or null when no
        /// row matches. If more than one row matches, SingleOrDefault throws, the general catch
        /// logs it, and null is returned. A caller therefore cannot tell a missing row from a
        /// failed read.
        /// </summary>
        public FeszVizsgalatRec GetFeszVizsgalat(decimal id)
        {
  
            try
            {
                // The constructor arguments are positional, so their order must match the
                // FeszVizsgalatRec constructor exactly. A new column needs adding here, in that
                // constructor and in GetFeszVizsgalatClass.
                var query = Db.FE_VIZSGALAT
                       .Where(t => t.FI_HISTORY == id)
                       .Select(t => new FeszVizsgalatRec(
                           t.ID_VIZSGALAT,
                           t.FI_UZEM,
                           t.FI_MUNKAKOR,
                           t.FI_MUNKAVALLALO,
                           t.JELLEG_KOD,
                           t.FI_KEZELO,
                           t.PANASZ,
                           t.EREDMENY,
                           t.FELTETEL,
                           t.BNO,
                           t.DIAGNOZIS,
                           t.TERAPIA,
                           t.JAVASLAT,
                           t.FI_HISTORY,
                           t.JVER1,
                           t.JVER2,
                           t.BVER1,
                           t.BVER2,
                           t.PULZUS,
                           t.TESTMAG,
                           t.SULY,
                           t.KOVETKEZO_HET,
                           t.MASOLT,
                           t.FIZET,
                           t.DATUM_E,
                           t.DATUM_V,
                           t.KOVETKEZO,
                           t.szoveg,
                           t.SZ_JOBB_NEKLUL,
                           t.SZ_BAL_NELKUL,
                           t.SZ_JOBB,
                           t.SZ_BAL,
                           t.VIZUS,
                           t.HALLAS,
                           t.VIZELET,
                           t.LENCSEVEL_JOBB,
                           t.LENCSEVEL_BAL,
                           t.LEGZESFUNKCIO,
                           t.VERCUKOR,
                           t.FI_BEOSZTAS,
                           t.SZ_JOBB_NEKLUL_TAVOL,
                           t.SZ_BAL_NELKUL_TAVOL,
                           t.SZ_JOBB_TAVOL,
                           t.SZ_BAL_TAVOL,
                           t.LENCSEVEL_JOBB_TAVOL,
                           t.LENCSEVEL_BAL_TAVOL,
                           t.JOBB_DIOPTRIA,
                           t.BAL_DIOPTRIA,
                           t.szoveg_lang,
                           t.FVC,
                           t.FEV1,
                           t.PEF,
                           t.FEV1_SZ,
                           t.jogsi_temp,
                           t.PALYAZOSZAM,
                           t.TORZSSZAM,
                           t.KULSOS
                       )
                    ).SingleOrDefault();
                return query;

            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                // The inner exception's message is preferred because it usually carries the
                // database error. The general catch below logs the same way.
                As.LogTableInsert("GetFeszVizsgalat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszVizsgalat", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // This point is reached only after one of the catches has logged an exception.
            return null;
        }
        /// <summary>
        /// Same query and result rules as GetFeszVizsgalat, but builds a FeszVizsgalatClass. The
        /// two argument lists must be kept in the same order as their constructors.
        /// </summary>
        public Elojegyzes.Models.Fesz.FeszVizsgalatClass GetFeszVizsgalatClass(decimal id)
        {
            try
            {
                var query = Db.FE_VIZSGALAT
                       .Where(t => t.FI_HISTORY == id)
                       .Select(t => new Elojegyzes.Models.Fesz.FeszVizsgalatClass(
                           t.ID_VIZSGALAT,
                           t.FI_UZEM,
                           t.FI_MUNKAKOR,
                           t.FI_MUNKAVALLALO,
                           t.JELLEG_KOD,
                           t.FI_KEZELO,
                           t.PANASZ,
                           t.EREDMENY,
                           t.FELTETEL,
                           t.BNO,
                           t.DIAGNOZIS,
                           t.TERAPIA,
                           t.JAVASLAT,
                           t.FI_HISTORY,
                           t.JVER1,
                           t.JVER2,
                           t.BVER1,
                           t.BVER2,
                           t.PULZUS,
                           t.TESTMAG,
                           t.SULY,
                           t.KOVETKEZO_HET,
                           t.MASOLT,
                           t.FIZET,
                           t.DATUM_E,
                           t.DATUM_V,
                           t.KOVETKEZO,
                           t.szoveg,
                           t.SZ_JOBB_NEKLUL,
                           t.SZ_BAL_NELKUL,
                           t.SZ_JOBB,
                           t.SZ_BAL,
                           t.VIZUS,
                           t.HALLAS,
                           t.VIZELET,
                           t.LENCSEVEL_JOBB,
                           t.LENCSEVEL_BAL,
                           t.LEGZESFUNKCIO,
                           t.VERCUKOR,
                           t.FI_BEOSZTAS,
                           t.SZ_JOBB_NEKLUL_TAVOL,
                           t.SZ_BAL_NELKUL_TAVOL,
                           t.SZ_JOBB_TAVOL,
                           t.SZ_BAL_TAVOL,
                           t.LENCSEVEL_JOBB_TAVOL,
                           t.LENCSEVEL_BAL_TAVOL,
                           t.JOBB_DIOPTRIA,
                           t.BAL_DIOPTRIA,
                           t.szoveg_lang,
                           t.FVC,
                           t.FEV1,
                           t.PEF,
                           t.FEV1_SZ,
                           t.jogsi_temp,
                           t.PALYAZOSZAM,
                           t.TORZSSZAM,
                           t.KULSOS
                       )
                    ).SingleOrDefault();
                return query;

            }
            catch (Microsoft.EntityFrameworkCore.DbUpdateException ex)
            {
                // Logged under this method's own name so its failures can be told apart from
                // GetFeszVizsgalat's in the log table.
                As.LogTableInsert("GetFeszVizsgalatClass", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetFeszVizsgalatClass", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
            // Null here always follows a logged exception; a missing row returns null earlier,
            // through SingleOrDefault.
            return null;
        }
    }
}
