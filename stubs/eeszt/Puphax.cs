// Stand-in for the EESZT agent: SELF / puphaxUpdate, the refresh of the national drug catalogue
// (PUPHAX) that Admin/PuphaDownload queues. Each table of the catalogue in the store is written
// anew into the program's PUPHAX_* table, and for each one a TOR / getNyilvantartas row is logged
// (KERES "PUPHAX|<table>|<rows>", VALASZ "OK", as AdminServiceAsync.PuphaRefreshAsync reads them);
// the request's VALASZ "OK" tells the page that the download is complete. Loading the tables into
// the program's drug list is the program's own step (dbo.SP_PUPHA_BETOLT).
namespace Elojegyzes.EesztStandIn;

public sealed partial class Service
{
    string PuphaxUpdate()
    {
        if (store.Data.Puphax.Count == 0) throw new Refused("A PUPHAX törzs nem érhető el!");
        foreach (var (table, rows) in store.Data.Puphax)
        {
            string name = table.ToLowerInvariant();
            if (!name.StartsWith("puphax_")) throw new Refused("Nem PUPHAX tábla: " + table);
            db.Exec($"DELETE FROM {name}");
            foreach (var row in rows)
                db.Insert(name, row.ToDictionary(kv => kv.Key, kv => (object)kv.Value));
            db.Insert("eeszt_kommunikacio", new Dictionary<string, object>
            {
                ["fi_kezelo"] = 1m, ["kuldendo"] = "N", ["komm_tipus"] = "X509", ["modul"] = "TOR", ["fuggveny"] = "getNyilvantartas",
                ["eeszt_user"] = "X509", ["keres"] = $"PUPHAX|{table.ToUpperInvariant()}|{rows.Count}", ["keres_datum"] = Now,
                ["valasz"] = "OK", ["valasz_datum"] = Now, ["hiba_leiras"] = "OK",
            });
        }
        return "OK";
    }
}
