/*
 * Partial ReceptService members for prescriptions. ReceptEESZTId submits a stored prescription to
 * EESZT through ee and then polls the EESZT_RECEPT table for the assigned prescription id; it
 * renders that id as a barcode SVG, keeps both values in the service's EESZTvonalkod fields and
 * passes the SVG to EESZTVonalkodIlleszt with the receipt text. LoadReceptByPrev builds a dosage
 * model from an earlier GYFEL_OEP row, with dates taken from today. SaveMagi stores a magistral
 * drug as a PUPHA_GYOGYSZ row plus a PUPHA_PLUSZ row that holds its description.
 */
namespace Elojegyzes;


using Elojegyzes.Data;
using Elojegyzes.Data.Entities;

using Elojegyzes.Models;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;

using Newtonsoft.Json;

using System.ComponentModel.DataAnnotations;
using System.Data;


public partial class ReceptService
{


    /// <summary>
    /// Returns either a Hungarian error message or the barcode SVG of the new EESZT prescription
    /// id, so the caller gets both kinds of result as a plain string.
    /// </summary>
    public string ReceptEESZTId(decimal gyfel_oep, decimal kezelo, decimal egyseg, string recept)
    {
        var rec = GetReceptEESZT(gyfel_oep);
        string eRet = "";
        if (rec != null)
        {
            // A drug may be sent only if its TIPUS starts with S or O, or starts with G and its
            // OEP_NEV begins with OXYGEN or tartályre, matched against the stored record's
            // ll_gyogysz.
            bool E_mehet = db.PUPHA_GYOGYSZ.Where(p => (p.TIPUS.Substring(0, 1) == "S" || p.TIPUS.Substring(0, 1) == "O" || (p.TIPUS.Substring(0, 1) == "G" && (EF.Functions.Like(p.OEP_NEV, "OXYGEN%") || EF.Functions.Like(p.OEP_NEV, "tartályre%")))) && p.ID_GYOGYSZ == rec.ll_gyogysz).Select(p => p.ID_GYOGYSZ).Count() != 0;
            if (!E_mehet)
                return $"Nem írható fel EESZTre!";
            // A record with a null ls_tipus is refused unless the setup value EESZT_REC_magi_mehet
            // is exactly "I".
            if (As.F_setup("EESZT_REC_magi_mehet") != "I" && rec.ls_tipus == null)
                return $"Magi-t nem írhat EESZTre!";
            EesztProcessRec ks = new EesztProcessRec(kezelo, "REC", "AddPrescription", rec.ll_history, ((int)gyfel_oep).ToString(), null, egyseg, true, rec.ll_beteg);
            string sEr = ee.EesztProcess(ks, egyseg, kezelo);
            // Waits at most 50 × 200 ms, about 10 seconds, for the id to appear in the table; the
            // value returned by EesztProcess is replaced by the first poll.
            for (int i = 0; i < 50; i++)
            {
                Thread.Sleep(200);
                // A null or empty RECEPTID means EESZT has not yet recorded the prescription, so
                // polling continues.
                sEr = db.EESZT_RECEPT.Where(e => e.FI_GYFEL_OEP == gyfel_oep).Select(e => (string?)e.RECEPTID).FirstOrDefault();
                if (sEr != null && sEr != "")
                {
                    eRet = sEr;
                    // Sets both shared fields, the raw id and its SVG, before the SVG is passed on
                    // with the recept text.
                    EESZTvonalkodnumber = eRet;
                    eRet = GenerateBarcodeSvg(eRet, "1");
                    EESZTvonalkod = eRet;
                    EESZTVonalkodIlleszt(recept, eRet);
                    break;
                }
            }
            // eRet is still empty only when no poll saw an id within the time limit.
            if (eRet == "")
                return $"A megadott határidőn belül nem sikerült az E-Recept rögzítése az EESZT-ben! Kérem ellenőrizze az E-Recept rögzítésének tényét!";
        }
        else
            return $"Nem lehet beazonosítani a recept tárolt adatait!";
        return eRet;
    }


    /// <summary>
    /// Returns null when no GYFEL_OEP row matches both the gyfel_oep id and the patient id. The
    /// issue and validity start dates are today, and the validity end is 90 days later.
    /// </summary>
    public ReceptAdagolasClass LoadReceptByPrev(decimal Id_Gyfel_Oep, decimal Id_Beteg, decimal Id_Egyseg, string TTT, Puphax_PrescriptionDrugDto selectedDrug)
    {
        bool szakvelLetrehozhato = IsPatientAdviceCreatableByTTT(selectedDrug.OEP_TTT);
        var receptData = db.GYFEL_OEP.Where(w => w.ID_GYFEL_OEP == Id_Gyfel_Oep && w.FI_BETEG == Id_Beteg).AsNoTracking().Select(s => new ReceptAdagolasClass
        {
            ValasztottGyogysz = selectedDrug,
            EsemenyId = s.FI_HISTORY,
            BetegId = Id_Beteg,
            EgysegId = Id_Egyseg,
            BnoKod = s.bnokod,
            SzakvelemenyId = Convert.ToInt32(s.FI_SZAKVELEMENY),
            KiszerelesMennyisegEgyseg = s.CSOMAGOLAS,
            FelirtMennyiseg = Convert.ToInt32(s.DBSZAM),
            Adagolas = s.DOZIS,
            Jogcim = s.JOGCIM,
            Helyettesitheto = (s.HELYETTESITHETO == "I") ? true : false,
            Napiszam = (s.ADAG1 != null) ? (int)s.ADAG1 : (int)s.ADAG_NAPONTA,
            SzakorvPecsetszam = s.SZAKV_PECSET,
            SzakvelemenyDatum = s.ERV_DATUM ?? s.SZAKV_DATUM,
            KiallitasDatum = DateTime.Today.Date,
            KivlthKezdDatum = DateTime.Today.Date,
            KivlthVegeDatum = DateTime.Today.AddDays(90).Date,
            EllatottKezd = DateTime.Today.Date,
            EllatottVege = DateTime.Today.Date,
            IgazolvanyErvDatum = null,
            IgazolvanyErvDatumVege = null,
            SzakvelLetrehozhato = szakvelLetrehozhato
        }).FirstOrDefault();
        return receptData;
    }

    /// <summary>
    /// Returns an empty string on success and a message from As.Cc on any failure. A positive
    /// Id_Gyogysz updates that drug; if no row is found, a new one is created under a fresh id from
    /// As.GetIdOszto.
    /// </summary>
    public string SaveMagi(MagiReceptRec s, decimal Id_kezelo)
    {
        int Lepes = 1;

        try
        {
            bool mod = (s.Id_Gyogysz != 0 && s.Id_Gyogysz > 0);
            PUPHA_GYOGYSZ? save;
            if (mod)
            {
                save = db.PUPHA_GYOGYSZ.Find(s.Id_Gyogysz);
                if (save == null)
                {
                    mod = false;
                    save = new PUPHA_GYOGYSZ() { ID_GYOGYSZ = As.GetIdOszto("PUPHA_GYOGYSZ", "ID_GYOGYSZ") };
                }
            }
            else save = new PUPHA_GYOGYSZ() { ID_GYOGYSZ = As.GetIdOszto("PUPHA_GYOGYSZ", "ID_GYOGYSZ") };
            save.TIPUS = "G";  // G = Gyógyszer, O = OXIGEN, D = Egyéb nem felirható eszköz, S = Szolgáltatás
            save.OEP_TTT = "M";
            save.OEP_NEV = s.GyogyszNev;
            save.ERV = "I";
            save.MAGI = "I";
            save.EESZT_KULDES = s.EesztKuld;
            // Lepes is never changed, so FORGALOMBAN is always 1.
            save.FORGALOMBAN = (decimal)Lepes;
            if (!mod)
            {
                save.ID = 0;
                db.PUPHA_GYOGYSZ.Add(save);
            }
            // The log key uses the incoming Id_Gyogysz, so a newly created drug is logged under 0
            // or its non-positive input.
            As.DbLog("PUPHA_GYOGYSZ|" + s.Id_Gyogysz.ToString(), "UPDATE", JsonConvert.SerializeObject(save), "SaveMagi");
            db.SaveChanges();
            // The PUPHA_PLUSZ row is looked up only when updating an existing drug; new drugs
            // always get a new row.
            var PlusSave = mod ? db.PUPHA_PLUSZ.FirstOrDefault(p => p.IF_GYOGYSZ == save.ID_GYOGYSZ) : null;
            if (PlusSave == null)
            {
                PlusSave = new PUPHA_PLUSZ();
                db.PUPHA_PLUSZ.Add(PlusSave);
            }
            PlusSave.IF_GYOGYSZ = save.ID_GYOGYSZ;
            PlusSave.FI_KEZELO = Id_kezelo;
            string S_MagiLeir = s.MagiLeiras ?? string.Empty;
            // The description is split into 250-character pieces. For example, 600 characters fill
            // MAGI1 with 0–249, MAGI2 with 250–499 and MAGI3 with 500–599; text beyond 750
            // characters is dropped.
            PlusSave.MAGI1 = S_MagiLeir.Length > 0 ? S_MagiLeir.Substring(0, Math.Min(250, S_MagiLeir.Length)) : null;
            PlusSave.MAGI2 = S_MagiLeir.Length > 250 ? S_MagiLeir.Substring(250, Math.Min(250, S_MagiLeir.Length - 250)) : null;
            PlusSave.MAGI3 = S_MagiLeir.Length > 500 ? S_MagiLeir.Substring(500, Math.Min(250, S_MagiLeir.Length - 500)) : null;
            PlusSave.MOD_SOR = "N";
            As.DbLog("PUPHA_PLUSZ|" + s.Id_Gyogysz.ToString(), "UPDATE", JsonConvert.SerializeObject(PlusSave), "SaveMagi");
            db.SaveChanges();
            As.SetPop("Sikerült a mentés!");

            return "";
        }
        catch (DbUpdateException sqlex)
        {
            // Both handlers log the inner exception's message when there is one, under the same
            // ReceptNyomtAdat label.
            As.LogTableInsert("ReceptNyomtAdat", "select", (sqlex.InnerException?.Message ?? sqlex.Message), As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }
        catch (Exception ex)
        {
            As.LogTableInsert("ReceptNyomtAdat", "select", (ex.InnerException?.Message ?? ex.Message), As.GetKezelo());
            return As.Cc("Nem sikerült a mentés.");
        }


    }

}
