/*
 * Builds the option lists that views bind to dropdowns, each as a fresh list of SelectListItem.
 * Some lists are fixed codes whose display texts pass through N. Others come from the database:
 * distinct menu values, one raw SQL query through GetSqlList, and entity queries filtered by an
 * archive or validity flag. Most lists get an item with an empty value and the N("ures_adat") text
 * inserted first, so an unset field posts an empty string. DDMenuTipus, DDMenuModul and DDegyseg
 * skip that item. Numeric ids become strings with any comma replaced by a dot, so a culture that
 * writes decimals with a comma still posts a dot.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Elojegyzes.Models;
using Elojegyzes.Models.Fesz;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;


namespace Elojegyzes;
public partial class AdminService
{
    /// <summary>
    /// Values "1" to "3" are the codes posted back. Only the texts go through N, so the codes stay
    /// the same in every language.
    /// </summary>
    public List<SelectListItem> DDfeesetfinanszirozas()
    {
        return
        [
            new() { Value = "", Text = N("ures_adat") },
            new() { Value = "1", Text = N("Szerződés szerint fizetve") },
            new() { Value = "2", Text = N("Szerződésen felül fizet") },
            new() { Value = "3", Text = N("Dolgozó fizet") },
        ];
    }

    /// <summary>
    /// No leading empty item is added, so the first distinct value is what the dropdown selects by
    /// default.
    /// </summary>
    public List<SelectListItem> DDMenuTipus()
    {
        List<SelectListItem> ddItems = [];
        // A null Tipus is mapped to "" before Distinct, so null and empty rows collapse into one
        // option whose value and text are both empty. There is no OrderBy, so the option order is
        // whatever the query returns.
        List<string> values = [.. db.MenuSzerk.Select(e => e.Tipus??"").Distinct()];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i], Text = values[i] });
        }
        return ddItems;
    }
    public List<SelectListItem> DDMenuModul()
    {
        List<SelectListItem> ddItems = [];
        // Works the same way as DDMenuTipus, using Modul: nulls become "" and duplicates collapse.
        List<string> values = [.. db.MenuSzerk.Select(e => e.Modul ?? "").Distinct()];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i], Text = values[i] });
        }
        return ddItems;
    }
    
    public List<SelectListItem> DDcsalall()
    {
        List<SelectListItem> ddItems = [];
        // Reads the rows through a raw SQL string via GetSqlList instead of the db context. The
        // selected column names must match the CsalallRec members read below.
        List<CsalallRec> values = GetSqlList<CsalallRec>("select ID_CSALALL,CSALALLNEV from _CSALALL");
        for (int i = 0; i < values.Count; i++)
        {
            // The cast to int drops any fraction before formatting, so an id of 4.0 posts as "4".
            ddItems.Add(new SelectListItem { Value = ((int)values[i].ID_CSALALL).ToString().Replace(",", "."), Text = values[i].CSALALLNEV });
        }
        // The blank item is inserted at index 0 after the loop, so it always comes first, even
        // when the query returns no rows.
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDfeJogsiCsoport()
    {
        return
        [
            new() { Value = "", Text = N("ures_adat") },
            new() { Value = "1", Text = N("1. csoport") },
            new() { Value = "2", Text = N("2. csoport") },
        ];
    }

    public List<SelectListItem> DDfeJogsiFok()
    {
        return
        [
            new() { Value = "", Text = N("ures_adat") },
            new() { Value = "1", Text = N("I. fok") },
            new() { Value = "2", Text = N("II. fok") },
        ];
    }

    /// <summary>
    /// The values here are letter codes (A, N, K) rather than numbers. Code that reads this field
    /// gets a single letter or an empty string.
    /// </summary>
    public List<SelectListItem> DDfeJogsEredmeny()
    {
        return
        [
            new() { Value = "", Text = N("ures_adat") },
            new() { Value = "A", Text = N("Alkalmas") },
            new() { Value = "N", Text = N("Nem alkalmas") },
            new() { Value = "K", Text = N("Korlátozással alkalmas") },
        ];
    }

    public List<SelectListItem> DDallergis()
    {
        List<SelectListItem> ddItems = [];
        // The projection runs inside the query, so only the id and name columns are loaded.
        List<_ALLERGIAClass> values = [.. db._ALLERGIA.Select(a => new _ALLERGIAClass(a.ID_ALLERGIA, a.ALLERGNEV))];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i].ID_ALLERGIA.ToString().Replace(",", ".").ToString(), Text = values[i].ALLERGNEV });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDFormsLabel(int egyseg)
    {
        List<SelectListItem> ddItems = [];
        // egyseg is converted to decimal so that it compares against FI_EGYSEG; for example, 12
        // becomes 12m. A unit with no forms yields just the blank item.
        List<GetIntStringRec> values = [.. db.Forms.Where(t => t.FI_EGYSEG == Convert.ToDecimal(egyseg)).Select(a => 
            new GetIntStringRec(a.ID_FORMS, a.LABEL))];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i].Ertek1.ToString().Replace(",", ".").ToString(), Text = values[i].Ertek2 });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDfeJogsiTipus()
    {
        List<SelectListItem> ddItems = [];
        // Only types with ERVENYES equal to "I" are offered. The record also carries ERVENYES and
        // KOD, but only ID_JTIPUS and NEV reach the dropdown.
        List<FeJogsiTipusRec> values = [.. db.FE_JOGSI_TIPUS.Where(t => t.ERVENYES == "I")
            .Select(t => new FeJogsiTipusRec(t.ID_JTIPUS, t.NEV, t.ERVENYES, t.KOD))];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i].ID_JTIPUS.ToString().Replace(",", ".").ToString(), Text = values[i].NEV });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDfeJogsiKategoria(string tipus)
    {
        List<SelectListItem> ddItems = [];
        // tipus must match TIPUS exactly, and only rows with ARCHIV equal to "N" pass. A null or
        // unknown tipus leaves only the blank item.
        List<FeJogsiKategoriaRec> values = [.. db.FE_JOGSI_KATEGORIA.Where(k => k.ARCHIV == "N" && k.TIPUS == tipus)
            .Select(k => new FeJogsiKategoriaRec(k.ID_JOGSI_KATEGORIA, k.MEGNEV, k.TIPUS, k.ARCHIV))];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i].ID_JOGSI_KATEGORIA.ToString().Replace(",", ".").ToString(), Text = values[i].MEGNEV });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDfeEredmeny()
    {
        List<SelectListItem> ddItems = [];
        List<FeszEredmenyKodRec> values = [.. db.FE_EREDMENY_KOD.Where(e => e.ARCHIV == "N")
            .Select(e => new FeszEredmenyKodRec( e.KOD, e.MEGNEV))];
        for (int i = 0; i < values.Count; i++)
        {
            // Kod is used through plain ToString, without the comma-to-dot replacement applied to
            // the other ids.
            ddItems.Add(new SelectListItem { Value = values[i].Kod.ToString(), Text = values[i].Megnev });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDorszag()
    {
        List<SelectListItem> ddItems = [];
        List<OrszagRec> values = [.. db._ORSZAG.Where(o => o.archiv == "N").Select(o => 
        new OrszagRec(o.ID_ORSZAG, o.ORSZAGNEV, o.RKOD, o.archiv, o.ORSZAGNEV_EN))];
        for (int i = 0; i < values.Count; i++)
        {
            // Id_orszag is already a string, so it is posted unchanged.
            ddItems.Add(new SelectListItem { Value = values[i].Id_orszag, Text = values[i].Orszagnev });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDtajtip()
    {
        List<SelectListItem> ddItems = [];
        List<TajTipRec> values = [.. db._AZ_TIP.Where(t => t.ARCHIV == "N")
            .Select(t => new TajTipRec(t.AZ_KOD, t.MEGNEVEZES, t.EESZT_NEV))];
        for (int i = 0; i < values.Count; i++)
        {
            // The key is the string AZ_KOD, not a numeric id.
            ddItems.Add(new SelectListItem { Value = values[i].Az_kod, Text = values[i].Megnevezes });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDirsz()
    {
        List<SelectListItem> ddItems = [];
        List<IrszRec> values = [.. db._IRSZ.Where(i => i.ARCHIV == "N")
            .Select(i => new IrszRec(i.ID_IRSZ, i.IRSZ, i.HELY))];
        for (int i = 0; i < values.Count; i++)
        {
            // The text joins the postal code and the place as "IRSZ - Hely", so users can tell
            // apart places that share a code.
            ddItems.Add(new SelectListItem { Value = values[i].ID_IRSZ.ToString().Replace(",", ".").ToString(), Text = values[i].IRSZ + " - " + values[i].Hely });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDMegye()
    {
        List<SelectListItem> ddItems = [];
        // No archive filter is applied here: every MEGYE row becomes an option, keyed by its
        // string KOD.
        List<MegyeRec> values = [.. db.MEGYE.Select(m => new MegyeRec(m.KOD, m.NEV))];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i].KOD, Text = values[i].NEV });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDigazolvanytipus()
    {
        List<SelectListItem> ddItems = [];
        // Only rows with ARCHIV equal to "N" are listed. The id is formatted with plain ToString.
        List<SzotarModel.PaciensIgazolvanyTipusRec> values = [.. db.PACIENS_IGAZOLVANY_TIPUS
            .Where(t => t.ARCHIV == "N")
            .Select(t => new SzotarModel.PaciensIgazolvanyTipusRec(t.ID_IGAZOLVANY_TIPUS, t.MEGNEV, t.ARCHIV))];
        for (int i = 0; i < values.Count; i++)
        {
            ddItems.Add(new SelectListItem { Value = values[i].Id_igazolvany_tipus.ToString(), Text = values[i].Megnev });
        }
        ddItems.Insert(0, new SelectListItem { Value = "", Text = N("ures_adat") });
        return ddItems;
    }

    public List<SelectListItem> DDegyseg()
    {
        // Only active units are listed, sorted by name. ToList ends the database query after it
        // loads the two columns, and the SelectListItem objects are then built in memory. No blank
        // item is added.
        return [.. db.EGYSEG.Where(e => e.AKTIVEGYSEG == "I").OrderBy(e => e.EGYSEGNEV)
            .Select(e => new { e.ID_EGYSEG, e.EGYSEGNEV }).ToList().Select(t => new SelectListItem {
                Value = t.ID_EGYSEG.ToString().Replace(",", "."),
                Text = t.EGYSEGNEV
            })];
    }

}
