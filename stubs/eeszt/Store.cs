// Stand-in for the EESZT agent: what the national e-health service (EESZT) holds, one store per
// database of the program, kept as a JSON file. A new store starts from seed.json (registered users,
// patients' documents and prescriptions written elsewhere, break-the-glass reasons, the drug
// catalogue); everything the program sends is added to it.
using System.Text.Json;

namespace Elojegyzes.EesztStandIn;

public sealed class EesztUser
{
    public string Password { get; set; }
    public string Name { get; set; }
    /// <summary>Base32 secret of the user's hardware token (TOTP, 30 s, 6 digits).</summary>
    public string TokenSecret { get; set; }
    /// <summary>Base32 secret of the user's mobile token.</summary>
    public string MobileSecret { get; set; }
}

public sealed class Document
{
    public string DocumentId { get; set; }
    public int Version { get; set; }
    public string Type { get; set; }
    public string Mime { get; set; } = "text/plain";
    public DateTime Time { get; set; }
    public string HospitalCode { get; set; }
    public string Hospital { get; set; }
    public string DeptCode { get; set; }
    public string Dept { get; set; }
    public string DoctorFirst { get; set; }
    public string DoctorLast { get; set; }
    public string DoctorStamp { get; set; }
    public string Diagnose { get; set; }
    public string Text { get; set; }
    /// <summary>Shown only when a break-the-glass reason is given.</summary>
    public bool Confidential { get; set; }
    public bool Deleted { get; set; }
    /// <summary>Sent by the program: database and visit (HISTORY) it came from.</summary>
    public string Source { get; set; }
    public decimal? History { get; set; }
}

public sealed class Prescription
{
    public string ReceptId { get; set; }
    public string GroupId { get; set; }
    public string Status { get; set; }
    public string Kind { get; set; } = "GYOGYSZER";
    public string Product { get; set; }
    public string ProductId { get; set; }
    public string Substance { get; set; }
    public string Atc { get; set; }
    public string Package { get; set; }
    public decimal? Quantity { get; set; }
    public string Unit { get; set; }
    public string Entitlement { get; set; }
    public DateTime Issued { get; set; }
    public DateTime? ValidFrom { get; set; }
    public DateTime? ValidTo { get; set; }
    public string DoctorFirst { get; set; }
    public string DoctorLast { get; set; }
    public string DoctorStamp { get; set; }
    public string Provider { get; set; }
    public string Dosage { get; set; }
    public string DeleteReason { get; set; }
    public DateTime? Dispensed { get; set; }
    public string DispensedProduct { get; set; }
    public decimal? DispensedQuantity { get; set; }
    public string Pharmacy { get; set; }
    public string Source { get; set; }
    /// <summary>The program's prescription row (GYFEL_OEP or GYFEL_GYSE id).</summary>
    public decimal? LocalId { get; set; }
}

public sealed class Referral
{
    public string EesztId { get; set; }
    public int Version { get; set; }
    public string Status { get; set; }
    public string Type { get; set; }
    public string Bno { get; set; }
    public string Target { get; set; }
    public string TargetCode { get; set; }
    public string TargetDeptCode { get; set; }
    public string TargetDept { get; set; }
    /// <summary>The referring doctor (name, stamp number) and institution (code, name).</summary>
    public string Doctor { get; set; }
    public string Stamp { get; set; }
    public string IssuerCode { get; set; }
    public string Issuer { get; set; }
    public DateTime Issued { get; set; }
    public DateTime? ValidTo { get; set; }
    public decimal LocalId { get; set; }
    public string Source { get; set; }
}

public sealed class Certificate
{
    public string Number { get; set; }
    public string Status { get; set; }
    public string Document { get; set; }
    public string Result { get; set; }
    public DateTime Issued { get; set; }
    public decimal LocalId { get; set; }
    public string Source { get; set; }
    /// <summary>Codes (VEN_KORLKOD.KOD) of the certificate's restrictions.</summary>
    public List<string> Restrictions { get; set; } = new();
}

public sealed class FamilyItem
{
    public string Relation { get; set; }
    public string Age { get; set; }
    public string Disease { get; set; }
    public string Bno { get; set; }
}

public sealed class Patient
{
    public string Name { get; set; }
    public List<Document> Documents { get; set; } = new();
    public List<Prescription> Prescriptions { get; set; } = new();
    public List<Referral> Referrals { get; set; } = new();
    public List<Certificate> Certificates { get; set; } = new();
    public List<FamilyItem> FamilyHistory { get; set; } = new();
    public DateTime? FamilyHistorySent { get; set; }
}

public sealed class EventEntry
{
    public string Id { get; set; }
    public int Version { get; set; }
    public bool Deleted { get; set; }
    public string Taj { get; set; }
}

public sealed class StoreData
{
    public Dictionary<string, EesztUser> Users { get; set; } = new();
    /// <summary>Signed-in users: user name → end of the SAML session.</summary>
    public Dictionary<string, DateTime> Sessions { get; set; } = new();
    /// <summary>Patients by TAJ number (digits only).</summary>
    public Dictionary<string, Patient> Patients { get; set; } = new();
    /// <summary>Break-the-glass reason codes the service accepts.</summary>
    public List<string> SosReasons { get; set; } = new();
    /// <summary>Event catalogue entries by the program's visit (HISTORY) id.</summary>
    public Dictionary<string, EventEntry> Events { get; set; } = new();
    /// <summary>The drug catalogue (PUPHAX): table → rows (column → text).</summary>
    public Dictionary<string, List<Dictionary<string, string>>> Puphax { get; set; } = new();
    public long Counter { get; set; }
}

public sealed class Store
{
    static readonly JsonSerializerOptions Json = new() { WriteIndented = true };
    readonly string path;
    public StoreData Data { get; }

    Store(string path, StoreData data) { this.path = path; Data = data; }

    public static Store Open(string path, string seedPath)
    {
        string text = File.Exists(path) ? File.ReadAllText(path) : File.ReadAllText(seedPath);
        var store = new Store(path, JsonSerializer.Deserialize<StoreData>(text, Json));
        store.Save();
        return store;
    }

    public void Save()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(Data, Json));
        File.Move(path + ".tmp", path, true);
    }

    public long Next() => ++Data.Counter;

    public static string Taj(string taj) => new string((taj ?? "").Where(char.IsDigit).ToArray());

    public Patient Patient(string taj, string name = null)
    {
        taj = Taj(taj);
        if (!Data.Patients.TryGetValue(taj, out var p))
            Data.Patients[taj] = p = new Patient { Name = name };
        return p;
    }

    public bool SignedIn(string user, DateTime now) => user != null && Data.Sessions.TryGetValue(user, out var end) && end > now;
}
