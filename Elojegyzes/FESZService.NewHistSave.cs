using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;

namespace Elojegyzes
{
    public partial class FESZService
    {

        //Maga létrehozása
        public RetHist NewHistSave(NewHistSaveClass adat, UserModel.KezeloFullRec getkezelo)
        {
            // Checks rights and the unit's date limits, then writes the records. The result holds
            // "OK" and a history id, or a message for display.
            RetHist ret = new RetHist();
            List<UserModel.EgysParamRec> egyspar = new List<UserModel.EgysParamRec>();
            string bq = "";
            string az = "";
            int k = 0;
            int l = 0;
            int n = 0;
            try
            {
                //A kiválasztott egység azonosítója alapján lekérjük az egység paramétereit.
                egyspar = As.GetEgysparam(adat.egyseg);
                //A kezelő orvos (Bejelentkezett felhasználó) jogosultságának lekérése.  ”N” érték esetén megjelenítési üzenet: “A kiválasztott egységre nincs joga beteget felvenni !”.  
                if (!(As.GetJogok("H2", false)))
                {
                    ret.Message = Cc("A kiválasztott egységre nincs joga beteget felvenni !");
                    return ret;
                }
                //A kiválasztott egység azonosítója, a kiválasztott dolgozó (kezelőorvos) felhasználónevének alapján lekérjük a kezelő jogosultságát (A kiválasztott felhasználó jogosultsága az egységen).
                if  (As.GetEgysKezelJog(adat.egyseg, adat.kezelo, "H3") == "")
                {
                    ret.Message = Cc("A kiválasztott személy nem kezelőorvos az egységen !");
                    return ret;
                }
               


                //Beállítjuk a rögzítési esemény dátuma ne lehessen nagyobb, mint a jelenlegi dátumon, (mínusz)H1 nap.
                //Ha a  Rögz. Esemény dátuma   nagyobb mint rögzítés dátuma + H1
                //Megjelenítési üzenet: “Az egységen maximum H1 napot lehet visszaírni az esemény felvételekor !”
                bq = As.GetEgysparValue(egyspar, "H1");
                az = As.GetEgysparValue(egyspar, "H0");
                if (bq != "")
                {
                    // int.Parse throws on a non-numeric H1 or H0. The exception lands in the
                    // generic catch below, and the caller gets "Hiba!".
                    k = int.Parse(bq);
                }
                if (az != "")
                {
                    l = int.Parse(az);
                } else
                {
                    // Without an H0 parameter the limit becomes -222, so dates up to 222 whole
                    // days in the past pass.
                    l = -222;
                }
                // TimeSpan.Days truncates toward zero, so n counts whole days from now to the
                // event date and is positive for a future date. An event 2 days 20 hours ahead
                // gives 2, and one 20 hours back gives 0. Any date within a day of now therefore
                // passes both limits.
                n = (adat.datum - DateTime.Now).Days;
                // A missing H1 leaves k at 0, so any date a full day or more ahead is rejected.
                if ( n > k)
                {
                    ret.Message = Cc("Az egységen maximum ") + k.ToString().Replace(",",".") + Cc(" napot lehet visszaírni az esemény felvételekor !");
                    return ret;
                }
               

            } //try

            catch (DbUpdateException mx)
            {
                As.LogTableInsert("GetDDKezelo", "select", mx.InnerException?.Message ?? mx.Message, As.GetKezelo());
                ret.Message = Cc("Hiba!");
                return ret;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetDDKezelo", "select", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                ret.Message = Cc("Hiba!");
                return ret;
            }
            // This check sits after the try because n and l are set inside it. A negative n is
            // rejected when its size in whole days exceeds the size of l.
            if (n<0)
            {
                if (n*-1 > Math.Abs(l))
                {
                    ret.Message = Cc("Az egységen maximum ") + Math.Abs(l).ToString().Replace(",", ".") + Cc(" napot lehet előreírni az esemény felvételekor !");
                    return ret;
                }
                
            }


            string[] vizstipk;
            //Ha nem 0 akkor HISTORY sor létrehozása az esemény adatokkal, egyéb esetben JAROBETEG sor létrehozása.
            if (adat.munkaado > 0)
            {
                // Each comma-separated examination type gets its own HISTORY, JAROBETEG and
                // FE_VIZSGALAT set. An empty vizsgalat still yields one pass with an empty type,
                // and a null one throws outside any catch.
                vizstipk = Array.ConvertAll(adat.vizsgalat.Split(new[] { "," }, StringSplitOptions.None), s => s);
                using var tran = Db.Database.BeginTransaction();
                for (int i = 0; i < vizstipk.Length; i++)
                {
                    ret.Message = "";
                    ret.Id_hist = 0;
                    //Mentés történik a "HISTORY” táblába
                    ret = NewHistSaveDatabase(adat, getkezelo, vizstipk[i]);
                    // All passes share one transaction, which is committed only when the last
                    // result is "OK". A failed HISTORY or JAROBETEG save ends the loop, and only
                    // the last pass's result reaches the caller.
                    if (ret.Message != "OK") { break; }
                    //Felvitel kerül a JAROBETEG táblába.
                    ret = NewHistJaroSaveDatabase(adat, getkezelo, ret);
                    if (ret.Message != "OK") { break; }

                    if (ret.Message == "OK")
                    {
                        //Ha minden sikerrel lezajlott a Fesz Vizsgálat rekordot is létrehozzuk.     
                        ret = NewHistFeszVizsgalatSaveDatabase(adat, getkezelo, ret);
                        if (adat.idkart > 0)
                        {
                            //A kapcsolódó kartonozasok tipusa e módosulás idejére “T”.
                            try
                            {
                                // This selection uses the day of the card entry itself, not the
                                // event date. NewHistJaroSaveDatabase has already marked this
                                // patient's entries in the unit for the event date. If no entry
                                // has this id, res is null, and the resulting exception is only
                                // logged.
                                var res = Db.KARTONOZO.Where(k => k.id_kart == (decimal)adat.idkart).Select(k =>
                                               new
                                               {
                                                   k.ID_KARTONOZVA,
                                                   k.IF_BETEG,
                                                   k.IF_EGYSEG,

                                               }).FirstOrDefault();
                                DateTime napEleje = res.ID_KARTONOZVA.Date;
                                // The window ends at 23:59:00 inclusive, so stamps within the
                                // day's last minute are not selected.
                                DateTime napVege = napEleje.Date.AddHours(23).AddMinutes(59);
                                List<KARTONOZO> kartn = Db.KARTONOZO.Where(j => (j.ID_KARTONOZVA >= napEleje) && (j.ID_KARTONOZVA <= napVege)
                                                    && (j.IF_BETEG == res.IF_BETEG) && (j.IF_EGYSEG == res.IF_EGYSEG)).ToList();
                                foreach (KARTONOZO edb in kartn)
                                {
                                    edb.TIPUS = "T";
                                    edb.felvett = "N";
                                }
                                if (kartn.Count > 0)
                                {
                                    As.DbLog("KARTONOZO" + "|" + adat.idkart.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(kartn), "NewHistSave-kartonzozo-tipus");
                                    Db.SaveChanges();
                                }
                            }
                            catch (DbUpdateException mx)
                            {
                                // Card-marking failures are only logged, and ret keeps the outcome
                                // of the saves before it.
                                As.LogTableInsert("NewHistSave", "savekartonozo", mx.InnerException?.Message ?? mx.Message, As.GetKezelo());
                            }
                            catch (Exception ex)
                            {
                                As.LogTableInsert("NewHistSave", "savekartonozo", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                            }
                        }

                        // This runs whatever the FE_VIZSGALAT save returned; only the JAROBETEG
                        // result is checked above.
                        if(adat.szolg > 0)
                        {
                            ret = NewHistDefaultSablon(adat, getkezelo, ret);
                        }
                    }
                }
                if (ret.Message == "OK") { tran.Commit(); }

            } //if (adat.munkaado > 0)

            else
            {
                //Mentés a "HISTORY” táblába.
                using var tran = Db.Database.BeginTransaction();
                ret.Message = "";
                ret.Id_hist = 0;
                ret = NewHistSaveDatabase(adat, getkezelo, "");
                if (ret.Message == "OK")
                {
                    //Felvitel kerül a “JAROBETEG” táblába. Ha minden sikerrel lezajlott
                    ret = NewHistJaroSaveDatabase(adat, getkezelo, ret);
                    if (ret.Message == "OK")
                    {
                        if (adat.idkart > 0)
                        {
                            //A kapcsolódó kartonozasok tipusa e módosulás idejére “T”.
                            try
                            {
                                // This touches only the entry with this key.
                                // NewHistJaroSaveDatabase has already marked the patient's entries
                                // for the event date.
                                KARTONOZO karton = Db.KARTONOZO.Find((decimal)adat.idkart);
                                if (karton != null)
                                {
                                    karton.TIPUS = "T";
                                    karton.felvett = "N";
                                    As.DbLog("KARTONOZO" + "|" + adat.idkart.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(karton), "NewHistSave-kartonzozo-tipus");
                                    Db.SaveChanges();
                                }
                            }
                            catch (DbUpdateException mx)
                            {
                                As.LogTableInsert("NewHistSave", "savekartonozo",mx.InnerException?.Message ?? mx.Message, As.GetKezelo());
                            }
                            catch (Exception ex)
                            {
                                As.LogTableInsert("NewHistSave", "savekartonozo", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                            }
                        }
                       
                        if (adat.szolg > 0)
                        {
                            ret = NewHistDefaultSablon(adat, getkezelo, ret);
                        }
                        tran.Commit();
                        return ret;
                    }

                }
            }
            return ret;
        }

        //Jaró betegig rekord hozzáadása
        public RetHist NewHistJaroSaveDatabase(NewHistSaveClass adat, UserModel.KezeloFullRec getkezelo, RetHist ret)
        {
            // Builds the outpatient row keyed by the history id taken from ret. The passed ret is
            // left unchanged, and a new result is returned.
            EgysKarbAmbkRec kodok = As.EgysegKarbAmbKodok(adat.egyseg);
            RetHist rej = new RetHist();
            decimal kod = ret.Id_hist;

            JAROBETEG jar = new JAROBETEG();
            if (kodok != null)
            {
                jar.FI_JARTERKAT = kodok.Fi_Jarterkat;
                jar.FI_ELLJELLEG = kodok.Fi_Elljelleg;
                jar.FI_BALESETJELZ = kodok.Fi_BalesetJ;
                jar.FI_JARTOVSORS = kodok.Fi_Jartovsors;
                jar.FI_FIZIOKERES = kodok.Fi_Fiziokeres;
                jar.FI_CTKERES = kodok.Fi_Ctkeres;
                jar.FI_KERESOKEP = kodok.Fi_Keresokep;
                jar.FI_UTIKOLSTEG = kodok.Fi_Utikoltseg;
                jar.FI_RONTGKERES = kodok.Fi_Rontgenkeres;
                jar.FI_LABKERES = kodok.Fi_Labkeres;
                jar.FI_ELATTIP = kodok.Fi_Elatipp;
                jar.RECEPTSZAM = kodok.Receptszam;
                jar.SESZKSZAM = kodok.Seszkszam;
                jar.FURDOSZAM = kodok.Furdoszam;
                jar.FI_KOD = kodok.Fi_Kod;
            }
            jar.IF_JAROBETEG = kod; //ret.Id_hist
            jar.FI_KEZELO = getkezelo.ID_KEZELO;
            jar.MODDATUM = DateTime.Now;
            // This is set after the unit codes are copied, so "4" always overrides Fi_Jarterkat.
            jar.FI_JARTERKAT = "4";
            if (adat.munkaado > 0)
            {
                // Employer visits take a journal number from the "E" series and others from "J".
                // decimal.Parse runs before the try, so a non-numeric number throws to the caller,
                // and NewHistSave makes this call outside its own try.
                string x = us.GetNaploszam(adat.egyseg, adat.datum, "E", getkezelo.ID_KEZELO);
                jar.NAPLOSZAM = decimal.Parse(x);
            }
            else
            {
                string x = us.GetNaploszam(adat.egyseg, adat.datum, "J", getkezelo.ID_KEZELO);
                jar.NAPLOSZAM = decimal.Parse(x);
            }
            Db.JAROBETEG.Add(jar);
            try
            {
                As.DbLog("JAROBETEG" + "|" + ret.Id_hist.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(jar), "JaroSaveDatabase");
                Db.SaveChanges();
                rej.Id_hist = kod;
                rej.Message = "OK"; 
                //Ha minden sikerrel lezajlott 
                
                //A kapcsolódó kartonozasok tipusa e módosulás idejére “T”.
                   DateTime nap1 = adat.datum.Date;
                   DateTime nap2 = adat.datum.Date.AddHours(23).AddMinutes(59);
                   // The card marking shares the try with the JAROBETEG save. A failure here
                   // returns "Nem sikerült a mentés." although the JAROBETEG row is already
                   // saved; NewHistSave then rolls it back.
                   List<KARTONOZO> kartn = Db.KARTONOZO.Where(k => (k.IF_BETEG == (decimal)adat.beteg) && (k.IF_EGYSEG == (decimal)adat.egyseg)
                                       && (k.ID_KARTONOZVA >= nap1) && (k.ID_KARTONOZVA <= nap2)).ToList();
                if (kartn.Count() > 0)
                {
                    foreach (KARTONOZO edb in kartn)
                    {
                        edb.TIPUS = "T";
                        edb.felvett = "N";
                    }
                    As.DbLog("KARTONOZO" + "|" + ret.Id_hist.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(kartn), "JaroSaveDatabase-kartonzozo-tipus");
                    Db.SaveChanges();
                }
                return rej;

            }
            catch (DbUpdateException mx)
            {
                As.LogTableInsert("NewHistJaroSaveDatabase", "save", mx.InnerException?.Message ?? mx.Message, As.GetKezelo());
                rej.Message = Cc("Nem sikerült a mentés.");
                return rej;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("NewHistJaroSaveDatabase", "save", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                rej.Message = Cc("Nem sikerült a mentés.");
                return rej;
            }


        }

        //FE vizsgalat rekord létrehozása
        public RetHist NewHistFeszVizsgalatSaveDatabase(NewHistSaveClass adat, UserModel.KezeloFullRec getkezelo, RetHist ret)
        {
            // Sets Message on the RetHist passed in and returns that same object, so its Id_hist
            // carries through.
            FE_VIZSGALAT feV = new FE_VIZSGALAT();
            // The key is assigned from the id allocator before the insert, which lets the log
            // entry carry it.
            feV.ID_VIZSGALAT =  us.GetIdOszto("fe_vizsgalat", "id_vizsgalat");
            feV.FI_MUNKAVALLALO = adat.dolgozo; //Formról jön, a munkavállalók combo (dolgozó) kiválasztott elemének azonosítója. 
            feV.FI_KEZELO = getkezelo.ID_KEZELO; //A bejelentkezett felhasználó azonosítója.
            feV.FI_HISTORY = ret.Id_hist; // A HISTORY táblában létrejövő rekord sikeres létrehozása esetén a history.id_history “HISTORY” id-ja.
            feV.DATUM_E = adat.datum; //Formon bevitt dátum, ez a HISTORY tábla ERKEZESIDO mezőjébe is kerül.
            feV.FI_BEOSZTAS = adat.beosztas; //Formon kiválasztott beosztás azonosítója.
            // Parsed outside the try, so a null or non-numeric munkakor throws to the caller.
            feV.FI_MUNKAKOR = decimal.Parse(adat.munkakor); //Formon kiválasztott munkakör azonosítója.
            feV.FI_UZEM = adat.uzem; //Formon kiválasztott üzem azonosítója.
            feV.jogsi_temp = "N"; //Fix érték.
            feV.KULSOS = "N"; //Fix érték.
            Db.FE_VIZSGALAT.Add(feV);
            try
            {
                As.DbLog("FE_VIZSGALAT" + "|" + feV.ID_VIZSGALAT.ToString(), "save", Newtonsoft.Json.JsonConvert.SerializeObject(feV), "NewHistFeszVizsgalatSaveDatabase");
                 Db.SaveChanges();
                ret.Message = "OK";
                return ret ;

            }
            catch (DbUpdateException mx)
            {
                As.LogTableInsert("NewHistFeszVizsgalatSaveDatabase", "save", mx.InnerException?.Message ?? mx.Message, As.GetKezelo());
                ret.Message = Cc("Nem sikerült a mentés.");
                return ret;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("NewHistFeszVizsgalatSaveDatabase", "save", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                ret.Message = Cc("Nem sikerült a mentés.");
                return ret;
            }


        }

        //Hostory rekord hozzaadasa
        public RetHist NewHistSaveDatabase(NewHistSaveClass adat, UserModel.KezeloFullRec getkezelo, string vizsg)
        {

            // The history journal number always comes from the "J" series, even for employer
            // visits whose JAROBETEG row takes an "E" number.
            string q = us.GetNaploszam(adat.egyseg, adat.datum, "J", getkezelo.ID_KEZELO);

            RetHist phv = new RetHist();
            decimal r;
            HISTORY data = new HISTORY();
            data.FI_BETEG = adat.beteg;//  Formon kiválasztott beteg azonosítója
            data.FI_EGYSEG = adat.egyseg; // formon kiválasztott Egység Azonosítója
            data.FI_KEZELOORVOS = adat.kezelo; // formon kiválasztott Kezelőorvos azonosítója.
            data.FI_FELVIVO = getkezelo.ID_KEZELO; // Bejelentkezett felhasználó azonosítója.
            data.HISTTIPUS = "E"; // fix érték
            data.HISTLEZARVA = "N";

            data.FI_KEZELO = getkezelo.ID_KEZELO; //A bejelentkezett felhasználó azonosítója
            data.MODDATUM = DateTime.Now; // Rekord létrehozási dátuma.
            data.ERKEZESIDO = adat.datum; // Formon bevitt dátum.
            data.FI_MODOSITO = getkezelo.ID_KEZELO; // Bejelentkezett felhasználó azonosítója.
            data.NAPLO = q;
            if (adat.munkaado > 0) //csak ha frissen létrehozott FESZ rekord
            {
                data.FI_NOVER = adat.nover;
                data.FI_MUNKAADO = adat.munkaado; //Formon kiválasztott munkaadó azonosítója.
                data.FI_BEOSZTAS = adat.beosztas; //Formon kiválasztott beosztás azonosítója.
            }
            data.FI_FE_V_JELLEG_TIPKOD = vizsg; // Formon kiválasztott vizsgálat típusa.

            data.PUBLIKALANDO = "N"; // Fix érték.
            data.PUBLIKALT = "N"; // Fix érték.
            data.KORLAP_ATADVA = "N"; // Fix érték.
            data.LELETEZVE = "N"; // Fix érték.
            Db.HISTORY.Add(data);
            try
            {
                // Logged under id 0 because the log runs before SaveChanges; ID_HISTORY is read
                // back only after it.
                As.DbLog("HISTORY"+"|"+"0", "save",Newtonsoft.Json.JsonConvert.SerializeObject(data), "NewHistSaveDatabase");
                Db.SaveChanges();
                r = data.ID_HISTORY;
                phv.Id_hist = r;
                phv.Message = "OK";
                return phv;
            }
            catch (DbUpdateException mx)
            {
                As.LogTableInsert("NewHistSaveDatabase", "save", mx.InnerException?.Message ?? mx.Message, As.GetKezelo());
                phv.Message = Cc("Nem sikerült a mentés.");
                return phv;
            }
            catch (Exception ex)
            {
                As.LogTableInsert("NewHistSaveDatabase", "save", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
                phv.Message = Cc("Nem sikerült a mentés.");
                return phv;
            }


        }

    }
}
