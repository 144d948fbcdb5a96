/*
 * Saves medical-aid prescriptions and specialist opinions. SaveGYSE writes one GYFEL_GYSE header
 * from the first record of the list. It then calls SaveGYSETetel to write one GYFEL_GYSE_TETEL
 * item per record, linked by the header's ID, and finally builds an EesztProcessRec and passes it
 * to ee.EesztProcess. SaveSzakvelemeny inserts a single SZAKVELEMENY row, and SetJogcim turns a
 * legal-basis code into its display label. The save methods return an empty string on success and
 * the As.Cc failure message otherwise.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class ReceptService
    {
        /// <summary>
        /// The list must not be empty: sr.First() then throws InvalidOperationException, which the
        /// general catch turns into the failure message. Every header field comes from the first
        /// record only; the other records matter only as items.
        /// </summary>
        public string SaveGYSE(List<GYSESaveRecord> sr, decimal id_kezelo)
        {
            // The constant 1 fills ADAG1, ADAG2 and ADAG_NAPONTA on the header.
            int di = 1;
            try
            {
                // FirstOrDefault gives the type's default when no HISTORY row matches Id_Esem; the
                // value is still passed on to the EESZT record and call.
                var esId = db.HISTORY
                    .Where(h => h.ID_HISTORY == sr.First().Id_Esem)
                    .Select(h => h.FI_EGYSEG)
                    .FirstOrDefault();


                var gyse = new GYFEL_GYSE();
                // Matching is on the string form of OEP_TTT, and First() throws when no product
                // has it, so an unknown code ends in the catch blocks.
                var fi_gyogyszer = db.PUPHA_GYOGYSZ
                                        .Where(p => p.OEP_TTT == sr.First().OEP_TTT.ToString())
                                        .Select(p => p.ID_GYOGYSZ)
                                        .First();
                gyse.FI_HISTORY = sr.First().Id_Esem;
                gyse.FI_KEZELO = id_kezelo;
                gyse.FI_GYOGYSZ = fi_gyogyszer;
                gyse.FI_BETEG = sr.First().Id_Beteg;
                gyse.FELIRVA = DateTime.Now;
                gyse.PRODUCTTYPE = sr.First().TermTipus;
                gyse.FI_PRESCRIPTIONCATEGORY = sr.First().VenyirasTipus;
                gyse.CSOMAGOLAS = "D";
                gyse.DBSZAM = sr.First().FelirtMennyiseg;
                gyse.JOGCIM = sr.First().Jogcim;
                gyse.HELYETTESITHETO = sr.First().Helyettesitheto;
                gyse.ADAG1 = di;
                gyse.ADAG2 = di;
                gyse.DOZIS = "";
                gyse.KOD = "";
                gyse.EXTRA_BNO = "";
                gyse.TAROLT = "I";
                gyse.ADAG_NAPONTA = di;
                // Only a positive opinion ID is stored, so 17 stays 17 while 0 or a negative value
                // becomes null.
                gyse.FI_SZAKVELEMENY = sr.First().SzakvelemenyId > 0
                                        ? sr.First().SzakvelemenyId
                                        : null;
                gyse.BNOKOD = sr.First().BnoKod;
                gyse.SZAKV_PECSET = sr.First().SzakorvPecsetszam;
                gyse.SZAKV_DATUM = sr.First().SzakvelemenyDatum;
                gyse.SZAKV_NAPLO = "";
                gyse.E_TIPUS = "N";
                gyse.ARCHIV = "N";
                gyse.TOROLT = "N";
                gyse.PATIENTSTATEMENTAVAILABLE = "N";
                db.GYFEL_GYSE.Add(gyse);
                // The key string is built before SaveChanges, so it carries whatever ID the entity
                // holds at that moment.
                As.DbLog("GYFEL_GYSE|" + gyse.ID_GYFEL_GYSE.ToString(), "INSERT", JsonConvert.SerializeObject(gyse), "SaveGYSE");
                // The header is saved on its own, before the items, so a later item failure
                // returns the failure message with the header row already stored.
                db.SaveChanges();
                // Read after SaveChanges so the items and the EESZT reference use the value the
                // save left on the entity.
                decimal gyse_id = gyse.ID_GYFEL_GYSE;
                // A null status ends in the failure message. This method's lookups run outside that
                // method's try, so an unknown OEP_TTT on any record throws into the catch blocks
                // below.
                if (SaveGYSETetel(sr, id_kezelo, gyse_id) == null)
                {
                    return As.Cc("Nem sikerült a mentés.");
                }
                // The ID is cast to int for the reference text, so a header ID of 1234 gives
                // "gyse|1234".
                var esztSzothProc = new EesztProcessRec(id_kezelo, "EGYSE", "prescriptionCreate", sr.First().Id_Esem, "gyse|" + ((int)gyse_id).ToString(), null, esId, true, sr.First().Id_Beteg);

                // Reached only after both saves succeeded; an exception here still lands in the
                // catch blocks and returns the failure message.
                ee.EesztProcess(esztSzothProc, esId!, id_kezelo);
                return "";
            }
            catch (DbUpdateException dbe)
            {
                // The inner exception's message is preferred because it usually carries the
                // database error behind a DbUpdateException.
                As.LogTableInsert("SaveGYSE", "select", dbe.InnerException?.Message ?? dbe.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception dbe)
            {
                As.LogTableInsert("SaveGYSE", "select", dbe.InnerException?.Message ?? dbe.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
        }

        /// <summary>
        /// Builds one item per record, adds them all and saves them with a single SaveChanges call.
        /// It returns "" on success and null when the save throws. An empty list adds nothing and
        /// still returns "".
        /// </summary>
        public string SaveGYSETetel(List<GYSESaveRecord> e, decimal id_kezelo, decimal id_gyse)
        {
            int dd = 1;
            var list = new List<GYFEL_GYSE_TETEL>();
            // This first instance is replaced at the top of every iteration and is never added.
            var gyse_tetel = new GYFEL_GYSE_TETEL();
            foreach (var item in e)
            {
                var fi_gyogyszer = db.PUPHA_GYOGYSZ
                                        .Where(p => p.OEP_TTT == item.OEP_TTT.ToString())
                                        .Select(p => p.ID_GYOGYSZ)
                                        .First();
                gyse_tetel = new GYFEL_GYSE_TETEL();
                gyse_tetel.LIFESPAN = item.KihordIdo.ToString();
                gyse_tetel.SIZE = item.GyseMeret;
                gyse_tetel.USAGE_TYPE = "";
                // UsageSzov wins when both flags are set: it gives code "3" and clears the
                // frequency fields. UsageGyak gives code "2" and copies the frequency into both
                // field sets. When neither flag is set, none of the usage fields are assigned.
                if(item.UsageSzov)
                {
                    gyse_tetel.USAGE_CODE = "3";
                    gyse_tetel.USAGE_FREQUENCE = "";
                    gyse_tetel.USAGE_AMOUNT = "";
                    gyse_tetel.USAGE_UNIT = "";
                    gyse_tetel.FREQUENCY = "";
                    gyse_tetel.AMOUNT = "";
                    gyse_tetel.UNIT = "";
                }
                else if(item.UsageGyak)
                {
                    gyse_tetel.USAGE_CODE = "2";
                    gyse_tetel.USAGE_FREQUENCE = item.Gyakorisag1.ToString();
                    gyse_tetel.USAGE_AMOUNT = item.Gyakorisag2.ToString();
                    gyse_tetel.USAGE_UNIT = item.GyakorisagMerteke;
                    gyse_tetel.FREQUENCY = item.Gyakorisag1.ToString();
                    gyse_tetel.AMOUNT = item.Gyakorisag2.ToString();
                    gyse_tetel.UNIT = item.GyakorisagMerteke;
                }
                gyse_tetel.SIDE = item.Oldalisag;
                gyse_tetel.BODYAREA = item.TestTajek;
                gyse_tetel.NEAKAPPROVALNUMBER = "";
                gyse_tetel.PATIENTSTATEMENTAVAILABLE = item.PatientStatement;
                gyse_tetel.COUNTERSIGNMANDATORY = item.NeakEll;
                gyse_tetel.CUSTOMMADE = item.EgyediMeret;
                gyse_tetel.SERIALNUMBER = item.SerialNumber;
                gyse_tetel.PRODUCTTYPE = item.TermTipus;
                // A null instruction is stored as "."; an empty string is kept as it is.
                gyse_tetel.FELHASZNALAS = item.FelhasznUtasitas != null ? item.FelhasznUtasitas : ".";
                gyse_tetel.UTASITAS_BETEGNEK = item.UtasitBeteg != null ? item.UtasitBeteg : ".";
                gyse_tetel.UTASITAS_KIADO = item.UtasitKiado != null ? item.UtasitKiado : ".";
                gyse_tetel.TOBBLET_LEIRASA = item.TobbletIndok;
                gyse_tetel.HELYETT_INDOK = item.NemHelyettIndok;
                gyse_tetel.FI_SZAKVELEMENY = item.SzakvelemenyId > 0
                                        ? item.SzakvelemenyId
                                        : null;
                gyse_tetel.FI_GYFEL_GYSE = id_gyse;
                gyse_tetel.CSOMAGOLAS = item.KiszerelesMennyisegEgyseg;
                gyse_tetel.DBSZAM = item.FelirtMennyiseg;
                gyse_tetel.FELIRVA = DateTime.Now;
                gyse_tetel.JOGCIM = item.Jogcim;
                gyse_tetel.HELYETTESITHETO = item.Helyettesitheto;
                gyse_tetel.ADAG1 = dd;
                gyse_tetel.ADAG2 = dd;
                gyse_tetel.ADAG_NAPONTA = dd;
                gyse_tetel.TAROLT = "I";
                gyse_tetel.BNOKOD = item.BnoKod;
                gyse_tetel.SZAKV_PECSET = item.SzakorvPecsetszam;
                gyse_tetel.SZAKV_DATUM = item.SzakvelemenyDatum;
                gyse_tetel.TOROLT = "N";
                gyse_tetel.NAPLOSZAM = item.Naploszam;
                gyse_tetel.STATECHANGEDESCRIPTION = item.AllapotValt;
                gyse_tetel.SIZECHANGEDESCRIPTION = item.MeretValt;
                // A rental duration of 0 is stored as null; any other value is stored unchanged.
                gyse_tetel.RENTALDURATION = item.KolcsIdo == 0 ? null : item.KolcsIdo;
                gyse_tetel.FI_GYOGYSZ = fi_gyogyszer;
                gyse_tetel.DOZIS = "";
                gyse_tetel.KOD = "";
                list.Add(gyse_tetel);
            }
            // AddRange runs outside the try, so only the logging and the save are guarded.
            db.GYFEL_GYSE_TETEL.AddRange(list);
            try
            {
                foreach (var tetel in list)
                {
                    As.DbLog("GYFEL_GYSE_TETEL|" + tetel.ID_GYFEL_GYSE_TETEL.ToString(), "INSERT", JsonConvert.SerializeObject(tetel), "SaveGYSETetel");
                }
                db.SaveChanges();
                return "";
            }
            catch (DbUpdateException dbe)
            {
                // Errors are logged under the "SaveGYSE" name, the same as the header save.
                As.LogTableInsert("SaveGYSE", "select", dbe.InnerException?.Message ?? dbe.Message, As.GetKezelo());
            }
            catch (Exception ex)
            {
                As.LogTableInsert("SaveGYSE", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }

            // Only reached after one of the catch blocks; SaveGYSE treats null as failure.
            return null;
        }

        /// <summary>
        /// Unknown codes are returned unchanged, so "35" becomes "KGY+Eü emelt" while "9" stays
        /// "9". A null value matches no case and comes back as null.
        /// </summary>
        public static string SetJogcim(string ertek)
        {
            switch (ertek)
            {
                case "1":
                    ertek = "Normatív";
                    break;
                case "2":
                    ertek = "HM";
                    break;
                case "3":
                    ertek = "közgyógy (KGY)";
                    break;
                case "4":
                    ertek = "Üzemi baleset";
                    break;
                case "5":
                    ertek = "Eü emelt";
                    break;
                case "6":
                    ertek = "Eü kiemelt";
                    break;
                case "7":
                    ertek = "Teljes ár";
                    break;
                case "8":
                    ertek = "Egyedi tám.";
                    break;
                case "35":
                    ertek = "KGY+Eü emelt";
                    break;
                case "36":
                    ertek = "KGY+Eü kiemelt";
                    break;
            }
            return ertek;
        }
        /// <summary>
        /// Returns "" after a successful save, or the As.Cc failure message when any lookup, parse
        /// or save throws.
        /// </summary>
        public string SaveSzakvelemeny(SzakvelMentes s, decimal kezelo, int egyseg)
        {
            try
            {
                // First() throws when no product matches DrugTTT, which ends in the failure
                // message.
                var idGyogyszer = db.PUPHA_GYOGYSZ
                                 .Where(p => p.OEP_TTT == s.DrugTTT)
                                 .Select(p => p.ID_GYOGYSZ)
                                 .First();

                // The serial number is one more than the current highest, so 41 becomes 42 (the
                // first opinion gets 1).
                var sor = (db.SZAKVELEMENY.Max(sz => (decimal?)sz.SORSZAM) ?? 0) + 1;


                var sz = new SZAKVELEMENY();
                // A Fi_Bno of 0 means the diagnosis is looked up by its code in s.Bno. First()
                // throws when that code is unknown.
                if (s.Fi_Bno == 0)
                {
                    sz.FI_BNO = db
                        ._BNO
                        .Where(w => w.BNOKOD == s.Bno)
                        .Select(s => s.ID_BNO)
                        .First();
                }
                else
                {
                    sz.FI_BNO = s.Fi_Bno;
                }


                // Only an active operator whose BELEPOKOD equals the stamp number matches. With no
                // match, FirstOrDefault yields 0 and that value is stored as FI_KEZELO.
                var kez = db.KEZELO.Where(k => k.BELEPOKOD == s.Pecset && k.AKTIVKEZELO == "I")
                                                     .Select(k => k.ID_KEZELO)
                                                     .FirstOrDefault();
                // The key is set before Add, so the key string passed to As.DbLog already contains
                // it.
                sz.ID_SZAKVELEMENY = As.GetIdOszto("SZAKVELEMENY","ID_SZAKVELEMENY");
                sz.FI_BETEG = s.BetegId;
                sz.FI_KEZELO = kez;
                sz.FI_EGYSEG = egyseg;
                sz.FI_PUPHA_GYOGYSZ = idGyogyszer;
                sz.SORSZAM = sor;
                sz.DATUM_TOL = s.Datum_Tol;
                sz.DATUM_IG = s.Datum_Ig;
                sz.DOZIS = s.Dozis;
                // decimal.Parse throws on a null or non-numeric value, and the catch turns that
                // into the failure message. It parses with the current culture's number format.
                sz.FI_EUPONTOK = decimal.Parse(s.Fi_Eupontok);
                sz.AKTIV = "I";
                // Every new opinion is saved with AKTIV "I" and TETELEK "N".
                sz.TETELEK = "N";
                sz.JOGCIM = s.Jogcim;
                sz.FI_HISTORY = s.EsemId;

                db.SZAKVELEMENY.Add(sz);
                As.DbLog("SZAKVELEMENY|" + sz.ID_SZAKVELEMENY.ToString(), "INSERT", JsonConvert.SerializeObject(sz), "SaveSzakvelemeny");
                db.SaveChanges();
            }
            catch (DbUpdateException dbe)
            {
                As.LogTableInsert("SaveSzakvelemeny", "select", dbe.InnerException?.Message ?? dbe.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception dbe)
            {
                As.LogTableInsert("SaveSzakvelemeny", "select", dbe.InnerException?.Message ?? dbe.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            // Reached only when SaveChanges returned without throwing.
            return "";
        }
    }
}
