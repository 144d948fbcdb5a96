// Stand-in for the EESZT agent: EESZT_KOMMUNIKACIO, the queue of business requests. A row with
// KULDENDO = 'I' is taken (KULDENDO 'F' while it is handled) and answered: KULDENDO 'N',
// VALASZ_DATUM, KERES_XML / VALASZ_XML (the request and the answer as the service saw them), and
// HIBA_LEIRAS = 'OK' with VALASZ = the result, or HIBA_LEIRAS and VALASZ = why it was refused
// (EESZTService.EesztProcess returns VALASZ then). Requests of type OTP need a signed-in user
// (EESZT_USER); X509 ones are the institution's. MODUL / FUGGVENY answered:
//   KAT  addEventEntry, updateEventEntry, deleteEventEntry   event catalogue entry of the visit FI_HISTORY
//   EHR  EHRAddOrUpdateDoc, deleteDocument                  the visit's document (KERES "docId|version" or empty: all of the visit's)
//   EHR  getDocumentList                                     the patient's (FI_BETEG) documents into EESZT_EHR_DOCS (KERES: break-the-glass reason code, shows confidential ones)
//   EHR  addFamilyHistory                                    the patient's family history (ECSALADIANAMNEZIS) sent
//   REC  AddPrescription (KERES = GYFEL_OEP id)             e-prescription; its id into EESZT_RECEPT
//   REC  DeletePrescription (KERES = "receptId|reason")      cancels it (not once dispensed)
//   REC  GetPrescriptionList                                 the patient's e-prescriptions into EESZT_RECEPT_LISTA
//   EGYSE prescriptionCreate (KERES = "gyse|GYFEL_GYSE id")  medical aid prescription; its id into GYFEL_GYSE.EESZT_ID
//   BEU  addReferral, deleteReferral (KERES = EESZT_BEUTALO id)  e-referral; EESZT_ID / EESZT_VERSION / ALLAPOT back
//   BEU  searchReferral                                      the patient's (FI_BETEG) e-referrals, sent from any unit, into EESZT_BEUTALO_KERESES
//   SELF puphaxUpdate                                         drug catalogue refresh (Puphax.cs)
// Driving-licence certificates (VEN) come through no request: the rows marked sendable are taken (Certificates).
using System.Globalization;
using System.Xml.Linq;

namespace Elojegyzes.EesztStandIn;

public sealed partial class Service
{
    sealed class Refused(string message) : Exception(message);

    void Requests()
    {
        foreach (var r in db.Query("SELECT * FROM eeszt_kommunikacio WHERE kuldendo = 'I' ORDER BY id_eeszt_kommunikacio"))
        {
            decimal id = r.D("id_eeszt_kommunikacio").Value;
            if (db.Exec("UPDATE eeszt_kommunikacio SET kuldendo = 'F' WHERE id_eeszt_kommunikacio = @p0 AND kuldendo = 'I'", id) != 1)
                continue;
            var request = new XElement("request", new XAttribute("modul", r.S("modul") ?? ""), new XAttribute("fuggveny", r.S("fuggveny") ?? ""),
                new XElement("user", r.S("eeszt_user")), new XElement("keres", r.S("keres")),
                new XElement("history", r.D("fi_history")), new XElement("beteg", r.D("fi_beteg")), new XElement("egyseg", r.D("fi_egyseg")));
            string status, answer;
            try
            {
                if (r.S("komm_tipus") == "OTP" && !store.SignedIn(r.S("eeszt_user"), Now))
                    throw new Refused("Nincs érvényes EESZT bejelentkezés!");
                answer = Handle(r);
                status = "OK";
            }
            catch (Refused ex)
            {
                status = answer = ex.Message;
            }
            catch (Exception ex)
            {
                status = answer = "Hiba a kérés feldolgozásában: " + ex.Message;
                Console.Error.WriteLine($"{db.Name} #{id}: {ex}");
            }
            store.Save();
            var reply = new XElement("response", new XAttribute("status", status), new XElement("valasz", answer));
            db.Exec("UPDATE eeszt_kommunikacio SET kuldendo = 'N', valasz_datum = localtimestamp, hiba_leiras = @p1, valasz = @p2, keres_xml = @p3, valasz_xml = @p4 WHERE id_eeszt_kommunikacio = @p0",
                id, status, answer, request.ToString(SaveOptions.DisableFormatting), reply.ToString(SaveOptions.DisableFormatting));
        }
    }

    string Handle(Row r) => (r.S("modul"), r.S("fuggveny")) switch
    {
        ("KAT", "addEventEntry") => EventEntry(r, "add"),
        ("KAT", "updateEventEntry") => EventEntry(r, "update"),
        ("KAT", "deleteEventEntry") => EventEntry(r, "delete"),
        ("EHR", "EHRAddOrUpdateDoc") => AddDocument(r),
        ("EHR", "deleteDocument") => DeleteDocument(r),
        ("EHR", "getDocumentList") => DocumentList(r),
        ("EHR", "addFamilyHistory") => FamilyHistory(r),
        ("REC", "AddPrescription") => AddPrescription(r),
        ("REC", "DeletePrescription") => DeletePrescription(r),
        ("REC", "GetPrescriptionList") => PrescriptionList(r),
        ("EGYSE", "prescriptionCreate") => AidPrescription(r),
        ("BEU", "addReferral") => Referral(r, delete: false),
        ("BEU", "deleteReferral") => Referral(r, delete: true),
        ("BEU", "searchReferral") => SearchReferrals(r),
        ("SELF", "puphaxUpdate") => PuphaxUpdate(),
        var (m, f) => throw new Refused($"Ismeretlen EESZT kérés: {m}/{f}")
    };

    string Source => db.Name;

    /// <summary>A visit (HISTORY) with its patient, unit and doctor.</summary>
    Row Visit(decimal? history) =>
        (history is null or 0 ? null : db.One(@"SELECT h.id_history, h.fi_beteg, h.fi_egyseg, h.erkezesido, h.tavozasido, h.megjegyzes,
                b.taj, b.betegnev, e.egysegnev, e.belsokod, k.kezelonev, k.antsz
            FROM history h JOIN beteg b ON b.id_beteg = h.fi_beteg
            LEFT JOIN egyseg e ON e.id_egyseg = h.fi_egyseg
            LEFT JOIN kezelo k ON k.id_kezelo = coalesce(h.fi_kezeloorvos, h.fi_kezelo)
            WHERE h.id_history = @p0", history.Value))
        ?? throw new Refused("Nincs ilyen ellátási esemény: " + history);

    Row PatientRow(decimal? beteg) =>
        (beteg is null or 0 ? null : db.One("SELECT id_beteg, taj, betegnev FROM beteg WHERE id_beteg = @p0", beteg.Value))
        ?? throw new Refused("Nincs ilyen páciens: " + beteg);

    static string Taj(Row row) =>
        Store.Taj(row.S("taj")) is { Length: > 0 } t ? t : throw new Refused("A páciensnek nincs TAJ száma!");

    static (string First, string Last) Names(string full)
    {
        var parts = (full ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        return parts.Length switch { 0 => ("", ""), 1 => ("", parts[0]), _ => (parts[1], parts[0]) };
    }

    static string Stamp(DateTime t) => t.ToString("yyyy.MM.dd HH:mm:ss", CultureInfo.InvariantCulture);

    string EventEntry(Row r, string operation)
    {
        var v = Visit(r.D("fi_history"));
        string key = Source + ":" + v.D("id_history");
        store.Data.Events.TryGetValue(key, out var e);
        switch (operation)
        {
            case "add":
                if (e is { Deleted: false }) throw new Refused($"Az eseménynek már van eseménykatalógus bejegyzése: {e.Id}");
                e = store.Data.Events[key] = new EventEntry { Id = "EKAT" + store.Next().ToString("D8"), Version = 1, Taj = Taj(v) };
                break;
            case "update":
                if (e is null or { Deleted: true }) throw new Refused("Nincs ilyen eseménykatalógus bejegyzés!");
                e.Version++;
                break;
            default:
                if (e is null or { Deleted: true }) throw new Refused("Nincs ilyen eseménykatalógus bejegyzés!");
                e.Version++;
                e.Deleted = true;
                break;
        }
        db.Insert("eeszt_kat_version", new Dictionary<string, object>
        {
            ["fi_history"] = v.D("id_history"), ["datum"] = Stamp(Now), ["muvelet"] = operation, ["status"] = e.Deleted ? "TOROLT" : "AKTIV",
            ["id"] = e.Id, ["version"] = e.Version.ToString(), ["attendance_id"] = e.Id, ["ellatasid"] = v.S("id_history"),
            ["fi_egyseg"] = v.D("fi_egyseg"), ["organizationunitname"] = v.S("egysegnev"), ["taj"] = e.Taj, ["esemenytipus"] = "AMB",
            ["ellataskezdete"] = v.T("erkezesido"), ["ellatasvege"] = v.T("tavozasido"), ["ellatoorvos"] = v.S("kezelonev"),
            ["fi_eeszt_kommunikacio"] = r.D("id_eeszt_kommunikacio"),
        });
        return e.Id;
    }

    string AddDocument(Row r)
    {
        var v = Visit(r.D("fi_history"));
        var patient = store.Patient(Taj(v), v.S("betegnev"));
        var doc = patient.Documents.FirstOrDefault(d => d.Source == Source && d.History == v.D("id_history") && !d.Deleted);
        if (doc == null)
            patient.Documents.Add(doc = new Document { DocumentId = "EHR" + store.Next().ToString("D8"), Source = Source, History = v.D("id_history"), Type = "AMBULANS_LAP" });
        var (first, last) = Names(v.S("kezelonev"));
        doc.Version++;
        doc.Time = Now;
        doc.HospitalCode = v.S("belsokod");
        doc.Hospital = v.S("egysegnev");
        doc.DeptCode = v.S("belsokod");
        doc.Dept = v.S("egysegnev");
        doc.DoctorFirst = first;
        doc.DoctorLast = last;
        doc.DoctorStamp = v.S("antsz");
        doc.Text = v.S("megjegyzes") ?? "";
        db.Insert("eeszt_ehr_doc_version", new Dictionary<string, object>
        {
            ["fi_history"] = v.D("id_history"), ["version"] = doc.Version.ToString(), ["eeszt_docid"] = doc.DocumentId,
            ["datum"] = Now, ["dokumenttype"] = doc.Type,
        });
        return doc.DocumentId + "|" + doc.Version;
    }

    string DeleteDocument(Row r)
    {
        var v = Visit(r.D("fi_history"));
        var patient = store.Patient(Taj(v));
        string[] keres = (r.S("keres") ?? "").Split('|');
        var docs = patient.Documents.Where(d => !d.Deleted && (keres[0] != "" ? d.DocumentId == keres[0] : d.Source == Source && d.History == v.D("id_history"))).ToList();
        if (docs.Count == 0) throw new Refused("Nincs ilyen EHR dokumentum!");
        if (keres.Length > 1 && keres[1] != "" && docs.Any(d => d.Version.ToString() != keres[1]))
            throw new Refused("A dokumentumnak már újabb verziója van!");
        foreach (var d in docs)
        {
            d.Deleted = true;
            db.Insert("eeszt_ehr_doc_version", new Dictionary<string, object>
            {
                ["fi_history"] = v.D("id_history"), ["version"] = d.Version.ToString(), ["eeszt_docid"] = d.DocumentId,
                ["datum"] = Now, ["dokumenttype"] = d.Type, ["torolve"] = Now,
            });
        }
        return string.Join(",", docs.Select(d => d.DocumentId));
    }

    string DocumentList(Row r)
    {
        var p = PatientRow(r.D("fi_beteg"));
        string reason = (r.S("keres") ?? "").Trim();
        if (reason != "" && !store.Data.SosReasons.Contains(reason))
            throw new Refused("Ismeretlen sürgősségi (SOS) indoklás: " + reason);
        var patient = store.Patient(Taj(p), p.S("betegnev"));
        var docs = patient.Documents.Where(d => !d.Deleted && (!d.Confidential || reason != "")).OrderByDescending(d => d.Time).ToList();
        decimal beteg = p.D("id_beteg").Value, kezelo = r.D("fi_kezelo").Value;
        db.Exec("DELETE FROM eeszt_ehr_docs WHERE fi_beteg = @p0 AND fi_kezelo = @p1", beteg, kezelo);
        foreach (var d in docs)
            db.Insert("eeszt_ehr_docs", new Dictionary<string, object>
            {
                ["fi_beteg"] = beteg, ["fi_kezelo"] = kezelo, ["eeszt_id"] = d.DocumentId, ["eeszt_version"] = d.Version.ToString(),
                ["documentid"] = d.DocumentId, ["documenttype"] = d.Type, ["locationcode"] = d.HospitalCode, ["doctor_firstname"] = d.DoctorFirst,
                ["doctor_lastname"] = d.DoctorLast, ["doctor_stampno"] = d.DoctorStamp, ["time_stamp"] = Stamp(d.Time), ["mimetype"] = d.Mime,
                ["version"] = d.Version.ToString(), ["casetype"] = "AMB", ["hospitalcode"] = d.HospitalCode, ["hospitaldescr"] = d.Hospital,
                ["admts"] = Stamp(d.Time), ["deptcode"] = d.DeptCode, ["deptdescr"] = d.Dept, ["diagnose"] = d.Diagnose,
                ["who"] = reason == "" ? "" : "SOS:" + reason, ["document_erkezett"] = "I", ["document"] = d.Text,
            });
        return $"{docs.Count} dokumentum";
    }

    string FamilyHistory(Row r)
    {
        var p = PatientRow(r.D("fi_beteg"));
        var items = db.Query("SELECT * FROM ecsaladianamnezis WHERE if_beteg = @p0 ORDER BY id_csaladianamnezis", p.D("id_beteg").Value)
            .Select(x => new FamilyItem { Relation = x.S("eeszt_szotar_rokonsagifok"), Age = x.S("eletkor"), Disease = x.S("eeszt_szotar_betegseg_kod"), Bno = x.S("bno_kod") })
            .ToList();
        if (items.Count == 0) throw new Refused("A páciensnek nincs rögzített családi anamnézise!");
        if (items.Any(i => string.IsNullOrWhiteSpace(i.Relation)))
            throw new Refused("A családi anamnézis minden sorához kell rokonsági fok!");
        var patient = store.Patient(Taj(p), p.S("betegnev"));
        patient.FamilyHistory = items;
        patient.FamilyHistorySent = Now;
        return $"{items.Count} tétel";
    }

    string AddPrescription(Row r)
    {
        if (!decimal.TryParse(r.S("keres"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal gyfel))
            throw new Refused("Hiányzik a recept azonosítója!");
        var g = db.One(@"SELECT g.*, p.oep_nev, p.oep_ttt, p.hatoanyag, p.oep_atc, p.oep_ksz, p.kisz_egys, k.kezelonev, k.antsz, e.belsokod
            FROM gyfel_oep g LEFT JOIN pupha_gyogysz p ON p.id_gyogysz = g.fi_gyogysz
            LEFT JOIN history h ON h.id_history = g.fi_history LEFT JOIN egyseg e ON e.id_egyseg = h.fi_egyseg
            LEFT JOIN kezelo k ON k.id_kezelo = coalesce(g.fi_kezeloorvos, g.fi_kezelo) WHERE g.id_gyfel_oep = @p0", gyfel)
            ?? throw new Refused("Nincs ilyen recept: " + gyfel);
        if (g.S("torolt") == "I") throw new Refused("Törölt recept nem küldhető!");
        if (db.One("SELECT receptid FROM eeszt_recept WHERE fi_gyfel_oep = @p0 AND coalesce(receptid, '') <> ''", gyfel) is { } sent)
            throw new Refused("A recept már az EESZT-ben van: " + sent.S("receptid"));
        var p = PatientRow(g.D("fi_beteg"));
        var (first, last) = Names(g.S("kezelonev"));
        var rx = new Prescription
        {
            ReceptId = Now.ToString("yyMMdd") + (store.Next() % 1_000_000).ToString("D6"), GroupId = "CS" + store.Data.Counter.ToString("D8"),
            Status = "ROGZITETT", Product = g.S("oep_nev")?.Trim(), ProductId = g.S("oep_ttt")?.Trim(), Substance = g.S("hatoanyag")?.Trim(),
            Atc = g.S("oep_atc")?.Trim(), Package = g.S("oep_ksz")?.Trim() ?? g.S("csomagolas"), Quantity = g.D("dbszam"), Unit = g.S("kisz_egys")?.Trim() ?? "doboz",
            Entitlement = g.S("jogcim"), Issued = Now, ValidFrom = Now.Date, ValidTo = Now.Date.AddDays(90), DoctorFirst = first, DoctorLast = last,
            DoctorStamp = g.S("antsz"), Provider = g.S("belsokod") ?? Source, Dosage = g.S("dozis"), Source = Source, LocalId = gyfel,
        };
        store.Patient(Taj(p), p.S("betegnev")).Prescriptions.Add(rx);
        db.Insert("eeszt_recept", new Dictionary<string, object>
        {
            ["fi_history"] = g.D("fi_history"), ["fi_gyfel_oep"] = gyfel, ["datum"] = Stamp(Now), ["status"] = rx.Status,
            ["receptid"] = rx.ReceptId, ["receptversion"] = "1", ["csoportid"] = rx.GroupId,
        });
        return rx.ReceptId;
    }

    (Patient Patient, Prescription Rx) FindPrescription(string id)
    {
        foreach (var p in store.Data.Patients.Values)
            if (p.Prescriptions.FirstOrDefault(x => x.ReceptId == id) is { } rx)
                return (p, rx);
        throw new Refused("Nincs ilyen e-recept: " + id);
    }

    string DeletePrescription(Row r)
    {
        string[] keres = (r.S("keres") ?? "").Split('|', 2);
        var (_, rx) = FindPrescription(keres[0].Trim());
        if (rx.Status == "KIADOTT") throw new Refused("A kiváltott e-recept nem törölhető!");
        if (rx.Status == "TOROLT") throw new Refused("Az e-recept már törölve van!");
        rx.Status = "TOROLT";
        rx.DeleteReason = keres.Length > 1 ? keres[1] : "";
        db.Exec("UPDATE eeszt_recept SET status = 'TOROLT' WHERE receptid = @p0", rx.ReceptId);
        db.Exec("UPDATE eeszt_recept_lista SET receptstatus = 'TOROLT', torlesindoklas = @p1 WHERE receptid = @p0", rx.ReceptId, rx.DeleteReason);
        return rx.ReceptId;
    }

    string PrescriptionList(Row r)
    {
        var p = PatientRow(r.D("fi_beteg"));
        var patient = store.Patient(Taj(p), p.S("betegnev"));
        decimal beteg = p.D("id_beteg").Value, kezelo = r.D("fi_kezelo").Value;
        db.Exec("DELETE FROM eeszt_recept_lista WHERE fi_beteg = @p0 AND fi_kezelo = @p1", beteg, kezelo);
        foreach (var x in patient.Prescriptions.OrderByDescending(x => x.Issued))
            db.Insert("eeszt_recept_lista", new Dictionary<string, object>
            {
                ["fi_history"] = r.D("fi_history") ?? 0m, ["fi_beteg"] = beteg, ["fi_kezelo"] = kezelo, ["felirasjogcime"] = x.Entitlement,
                ["hatoanyagnev"] = x.Substance, ["atckod"] = x.Atc, ["kiszereles"] = x.Package, ["felirtmennyiseg"] = x.Quantity,
                ["mennyisegiegyseg"] = x.Unit, ["csoportid"] = x.GroupId, ["receptid"] = x.ReceptId, ["termekid"] = x.ProductId,
                ["termeknev"] = x.Product, ["termektipus"] = x.Kind, ["kiallitas_datuma"] = x.Issued, ["ervenyessegkezdete"] = x.ValidFrom,
                ["ervenyessegvege"] = x.ValidTo, ["receptstatus"] = x.Status, ["torlesindoklas"] = x.DeleteReason, ["feliroorvosfirst"] = x.DoctorFirst,
                ["feliroorvoslast"] = x.DoctorLast, ["feliroorvosstampno"] = x.DoctorStamp, ["szolgaltatoid"] = x.Provider,
                ["kiadasdatuma"] = x.Dispensed, ["kiadottmennyiseg"] = x.DispensedQuantity, ["kiadotttermeknev"] = x.DispensedProduct,
                ["kiadogyogyszertarid"] = x.Pharmacy, ["kiadasjogcime"] = x.Dispensed == null ? null : x.Entitlement,
            });
        return $"{patient.Prescriptions.Count} e-recept";
    }

    string AidPrescription(Row r)
    {
        string[] keres = (r.S("keres") ?? "").Split('|');
        if (keres.Length < 2 || keres[0] != "gyse" || !decimal.TryParse(keres[1], NumberStyles.Number, CultureInfo.InvariantCulture, out decimal gyse))
            throw new Refused("Hibás gyógyászati segédeszköz kérés: " + r.S("keres"));
        var g = db.One(@"SELECT s.*, p.oep_nev, p.oep_ttt, p.oep_iso, k.kezelonev, k.antsz FROM gyfel_gyse s
            LEFT JOIN pupha_gyogysz p ON p.id_gyogysz = s.fi_gyogysz LEFT JOIN kezelo k ON k.id_kezelo = coalesce(s.fi_kezeloorvos, s.fi_kezelo)
            WHERE s.id_gyfel_gyse = @p0", gyse) ?? throw new Refused("Nincs ilyen gyógyászati segédeszköz rendelés: " + gyse);
        if (!string.IsNullOrEmpty(g.S("eeszt_id"))) throw new Refused("A rendelés már az EESZT-ben van: " + g.S("eeszt_id"));
        var p = PatientRow(g.D("fi_beteg"));
        var (first, last) = Names(g.S("kezelonev"));
        var rx = new Prescription
        {
            ReceptId = "GY" + Now.ToString("yyMMdd") + (store.Next() % 1_000_000).ToString("D6"), Status = "ROGZITETT", Kind = "GYSE",
            Product = g.S("oep_nev")?.Trim(), ProductId = g.S("oep_ttt")?.Trim(), Atc = g.S("oep_iso")?.Trim(), Quantity = g.D("dbszam"), Unit = "db",
            Entitlement = g.S("jogcim"), Issued = Now, ValidFrom = Now.Date, ValidTo = Now.Date.AddDays(90), DoctorFirst = first, DoctorLast = last,
            DoctorStamp = g.S("antsz"), Provider = Source, Dosage = g.S("dozis"), Source = Source, LocalId = gyse,
        };
        store.Patient(Taj(p), p.S("betegnev")).Prescriptions.Add(rx);
        db.Exec("UPDATE gyfel_gyse SET eeszt_id = @p1 WHERE id_gyfel_gyse = @p0", gyse, rx.ReceptId);
        return rx.ReceptId;
    }

    string Referral(Row r, bool delete)
    {
        if (!decimal.TryParse(r.S("keres"), NumberStyles.Number, CultureInfo.InvariantCulture, out decimal id))
            throw new Refused("Hiányzik a beutaló azonosítója!");
        var b = db.One(@"SELECT b.*, k.kezelonev, k.antsz, e.belsokod, e.egysegnev FROM eeszt_beutalo b LEFT JOIN kezelo k ON k.id_kezelo = b.fi_kezelo
            LEFT JOIN history h ON h.id_history = b.fi_history LEFT JOIN egyseg e ON e.id_egyseg = h.fi_egyseg WHERE b.id_eeszt_beutalo = @p0", id)
            ?? throw new Refused("Nincs ilyen beutaló: " + id);
        var p = PatientRow(b.D("fi_beteg"));
        var patient = store.Patient(Taj(p), p.S("betegnev"));
        var referral = patient.Referrals.FirstOrDefault(x => x.Source == Source && x.LocalId == id);
        if (delete)
        {
            if (referral is null or { Status: "TOROLT" }) throw new Refused("Nincs ilyen e-beutaló az EESZT-ben!");
            if (referral.Status == "FOGLALT") throw new Refused("A lefoglalt e-beutaló nem törölhető!");
            referral.Status = "TOROLT";
            referral.Version++;
        }
        else
        {
            if (string.IsNullOrWhiteSpace(b.S("bno"))) throw new Refused("A beutalóról hiányzik a BNO kód!");
            if (referral is { Status: "TOROLT" }) throw new Refused("A törölt e-beutaló nem módosítható!");
            if (referral == null)
                patient.Referrals.Add(referral = new Referral { EesztId = "BEU" + store.Next().ToString("D8"), Source = Source, LocalId = id, Issued = Now });
            referral.Version++;
            referral.Status = "KIADOTT";
            referral.Type = b.S("beutalotipus");
            referral.Bno = b.S("bno");
            referral.Target = b.S("ellintnev");
            referral.ValidTo = b.T("ervenyesseg");
            (referral.TargetCode, referral.TargetDeptCode, referral.TargetDept) = (b.S("ellintkod"), b.S("ellegyskod"), b.S("ellegysnev"));
            (referral.Doctor, referral.Stamp, referral.IssuerCode, referral.Issuer) = (b.S("kezelonev"), b.S("antsz"), b.S("belsokod"), b.S("egysegnev"));
        }
        db.Exec("UPDATE eeszt_beutalo SET eeszt_id = @p1, eeszt_version = @p2, beutaloazonosito = @p1, allapot = @p3 WHERE id_eeszt_beutalo = @p0",
            id, referral.EesztId, referral.Version.ToString(), referral.Status);
        return referral.EesztId;
    }

    string SearchReferrals(Row r)
    {
        var p = PatientRow(r.D("fi_beteg"));
        var patient = store.Patient(Taj(p), p.S("betegnev"));
        decimal beteg = p.D("id_beteg").Value;
        db.Exec("DELETE FROM eeszt_beutalo_kereses WHERE fi_beteg = @p0", beteg);
        foreach (var x in patient.Referrals)
            db.Insert("eeszt_beutalo_kereses", new Dictionary<string, object>
            {
                ["fi_beteg"] = beteg, ["fi_kezelo"] = r.D("fi_kezelo"), ["fi_history"] = r.D("fi_history"), ["taj"] = Taj(p), ["betegnev"] = p.S("betegnev"),
                ["beutaloazonosito"] = x.EesztId, ["eeszt_id"] = x.EesztId, ["eeszt_version"] = x.Version.ToString(), ["allapot"] = x.Status,
                ["beutalotipus"] = x.Type, ["bno"] = x.Bno, ["kiallitas"] = x.Issued, ["ervenyesseg"] = x.ValidTo, ["ellintkod"] = x.TargetCode,
                ["ellintnev"] = x.Target, ["ellegyskod"] = x.TargetDeptCode, ["ellegysnev"] = x.TargetDept, ["orvosnev"] = x.Doctor,
                ["pecsetszam"] = x.Stamp, ["beuintkod"] = x.IssuerCode, ["beuintnev"] = x.Issuer,
            });
        return $"{patient.Referrals.Count} beutaló";
    }

    /// <summary>
    /// VEN, the driving-licence medical certificates (not a request of the queue: FESZService.SaveEesztJogsi marks
    /// every saved row KULDHETO 'I', sendable). A row is taken (KULDHETO 'F'), checked from its own values and its
    /// VEN_KORLATOZAS rows, kept in the store (sent again: updated under the same EESZT id) and answered: KULDHETO 'N',
    /// ERKEZTETESAZONOSITO, IGAZOLASSTATUSZ ROGZITETT with EESZT_ID, or "ELUTASITVA: " and why.
    /// </summary>
    void Certificates()
    {
        foreach (var v in db.Query(@"SELECT v.*, e.megnevezes AS eredmeny FROM ven v
            LEFT JOIN ven_vizsgalateredmenye e ON e.id_ven_vizsgalateredmenye = v.fi_ven_vizsgalateredmenye WHERE v.kuldheto = 'I' ORDER BY v.id_ven"))
        {
            decimal id = v.D("id_ven").Value;
            if (db.Exec("UPDATE ven SET kuldheto = 'F' WHERE id_ven = @p0 AND kuldheto = 'I'", id) != 1)
                continue;
            string eesztId = v.S("eeszt_id"), status = "ROGZITETT";
            try { eesztId = Certificate(v, id); }
            catch (Refused ex) { status = "ELUTASITVA: " + ex.Message; }
            catch (Exception ex)
            {
                status = "Hiba a kérés feldolgozásában: " + ex.Message;
                Console.Error.WriteLine($"{db.Name} VEN {id}: {ex}");
            }
            string receipt = "ERK" + store.Next().ToString("D8");
            store.Save();
            db.Exec("UPDATE ven SET kuldheto = 'N', eeszt_id = @p1, erkeztetesazonosito = @p2, igazolasstatusz = @p3 WHERE id_ven = @p0", id, eesztId, receipt, status);
        }
    }

    string Certificate(Row v, decimal id)
    {
        if (v.D("fi_ven_vizsgalateredmenye") == null) throw new Refused("Az igazolásról hiányzik a vizsgálat eredménye!");
        var codes = db.Query(@"SELECT r.fi_ven_korlkod, k.kod, k.aktiv FROM ven_korlatozas r LEFT JOIN ven_korlkod k ON k.id_ven_korlkod = r.fi_ven_korlkod
            WHERE r.fi_ven = @p0 ORDER BY k.kod", id);
        if (codes.FirstOrDefault(k => k.S("aktiv") != "I") is { } bad)
            throw new Refused("Érvénytelen korlátozás kód: " + (bad.S("kod") ?? bad.S("fi_ven_korlkod")));
        var p = PatientRow(v.D("fi_beteg"));
        var patient = store.Patient(Taj(p), p.S("betegnev"));
        var cert = patient.Certificates.FirstOrDefault(c => c.Source == Source && c.LocalId == id);
        if (cert == null)
            patient.Certificates.Add(cert = new Certificate { Number = "VEN" + store.Next().ToString("D8"), Status = "ROGZITETT", Issued = Now, LocalId = id, Source = Source });
        cert.Document = v.S("okmanyszama");
        cert.Result = v.S("eredmeny");
        cert.Restrictions = codes.Select(k => k.S("kod")).ToList();
        return cert.Number;
    }
}
