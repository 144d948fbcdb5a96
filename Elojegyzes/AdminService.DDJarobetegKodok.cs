/*
 * Builds option lists for drop-down controls as lists of SelectListItem. Some methods return fixed
 * code lists whose display text goes through N, while the raw code stays in Value. The rest read a
 * table through db, project each row to a two-field record, and copy the key into Value with
 * ToString and the name into Text. Every call builds a new list, and the methods share no state
 * apart from db. Some queries keep only rows with a given flag value and some sort by id; where
 * neither is done, the item order is whatever the query yields.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using System.Linq.Expressions;

namespace Elojegyzes
{    
    public partial class AdminService
    {
        /// <summary>
        /// Fixed codes for a quantity-unit picker. The posted value is one of these eight
        /// one-character strings, so any code reading the selection must match them exactly,
        /// including the digit "0" on the last entry.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_KiszMennyEgys()
        {
            return new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>
            {
                new() { Value = "S", Text = N("Scat. orig.") },
                new() { Value = "T", Text = N("Tub. orig.") },
                new() { Value = "L", Text = N("Lag. orig.") },
                new() { Value = "A", Text = N("Amp") },
                new() { Value = "M", Text = N("Magisztrális") },
                new() { Value = "P", Text = N("Tapasz") },
                new() { Value = "D", Text = N("Darab") },
                new() { Value = "0", Text = N("Tabl. orig.") }
            };
        }

        /// <summary>
        /// Values are the numeric strings "6" to "10", not a range starting at zero or one. A
        /// caller that parses the selection as an integer gets 6 to 10 back.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_GYSETermTip()
        {
            return new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>
            {
                new() { Value = "6", Text = N("GYSE/egy termék") },
                new() { Value = "7", Text = N("GYSE/több termék") },
                new() { Value = "8", Text = N("GYSE/ISO") },
                new() { Value = "9", Text = N("GYSE/javítás") },
                new() { Value = "10", Text = N("GYSE/kölcsönzés") }
            };
        }

        /// <summary>
        /// Two entries whose values are the single letters "S" and "W"; a comparison against the
        /// selection must use these exact strings.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DDMenuTip()
        {
            return new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>
            {
                new() { Value = "S", Text = N("Action") },
                new() { Value = "W", Text = N("Folder") }
            };
        }

        /// <summary>
        /// The codes differ in length: "N" is one character, while "HE" and "HA" are two. Because
        /// "HE" and "HA" share their first letter, a check on the posted value must compare the
        /// whole string.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_GYSEGyakorisag()
        {
            return new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>
            {
                new() { Value = "N", Text = N("naponta") },
                new() { Value = "HE", Text = N("hetente") },
                new() { Value = "HA", Text = N("havonta") }
            };
        }

        /// <summary>
        /// Values are lowercase words while Text is capitalized and passed through N, so the stored
        /// choice is always "portrait" or "landscape".
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_Oriont()
        {
            return new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>
            {
                new() { Value = "portrait", Text = N("Portrait") },
                new() { Value = "landscape", Text = N("Landscape") }
            };
        }

        /// <summary>
        /// Reads every ALKOHOL row with no filter and no OrderBy, so the item order is not fixed by
        /// this code.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_Alkohol()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // The projection keeps only the id and name; ToList runs the query once here, so the
            // loop below indexes an in-memory list.
            var rows = db.ALKOHOL.Select(a => new AlkoholRec(a.ID_ALKOHOL, a.MEGNEV)).ToList();
            // Each record becomes one item, with the id turned into a string for Value and the
            // name as Text; an empty table yields an empty list, not null.
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_ALKOHOL.ToString(),
                    Text = rows[i].MEGNEV
                });
            return list;
        }

        /// <summary>
        /// Same pattern as DD_Alkohol, but it drops archived rows.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_BALESETJELZ()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Only rows whose ARCHIV is exactly "N" are listed; any other value, including a
            // different letter case, leaves the row out of the picker.
            var rows = db._BALESETJELZ.Where(b => b.ARCHIV == "N").Select(b => new BALESETJELZRec(b.ID_BALESETJELZ, b.BALESETNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_BALESETJELZ.ToString(),
                    Text = rows[i].BALESETNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_ELLATTIP()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Sorted by ID_ELATTIP ascending before projection, so the items follow the numeric id
            // order, not the alphabetical order of the names.
            var rows = db._ELLATTIP.OrderBy(e => e.ID_ELATTIP).Select(e => new ELLATTIPRec(e.ID_ELATTIP, e.ELLATTIPNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_ELATTIP.ToString(),
                    Text = rows[i].ELLATTIPNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_ELLJELLEG()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Same ascending-by-id ordering as DD_ELLATTIP, here on ID_ELLJELLEG.
            var rows = db._ELLJELLEG.OrderBy(e => e.ID_ELLJELLEG).Select(e => new ELLJELLEGRec(e.ID_ELLJELLEG, e.ELLJELLEGNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_ELLJELLEG.ToString(),
                    Text = rows[i].ELLJELLEGNEV
                });
            return list;
        }

        /// <summary>
        /// Like DD_Alkohol, there is no filter or OrderBy, so every row appears in whatever order
        /// the query returns.
        /// </summary>
        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_FIZIOKERES()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            var rows = db._FIZIOKERES.Select(f => new FIZIOKERESRec(f.ID_FIZIOKERES, f.FIZIOKERESNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_FIZIOKERES.ToString(),
                    Text = rows[i].FIZIOKERESNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_CTKERES()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Ordered by ID_CTKERES so the list keeps a stable id order across calls.
            var rows = db._CTKERES.OrderBy(c => c.ID_CTKERES).Select(c => new CTKERESRec(c.ID_CTKERES, c.CTKERESNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_CTKERES.ToString(),
                    Text = rows[i].CTKERESNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_JARTOVSORS()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Ordered by ID_JARTOVSORS ascending; all rows are kept, since there is no archive
            // filter.
            var rows = db._JARTOVSORS.OrderBy(j => j.ID_JARTOVSORS).Select(j => new JARTOVSORSRec(j.ID_JARTOVSORS, j.JARTOVSORSNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_JARTOVSORS.ToString(),
                    Text = rows[i].JARTOVSORSNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_JARTERKAT()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Combines both rules: the ARCHIV == "N" filter runs first, then the remaining rows
            // are sorted by ID_JARTERKAT ascending.
            var rows = db._JARTERKAT.Where(j => j.ARCHIV == "N").OrderBy(j => j.ID_JARTERKAT).Select(j => new JARTERKATRec(j.ID_JARTERKAT, j.JARTERKATNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_JARTERKAT.ToString(),
                    Text = rows[i].JARTERKATNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_KERESOKEP()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // All rows, sorted by ID_KERESOKEP ascending.
            var rows = db._KERESOKEP.OrderBy(k => k.ID_KERESOKEP).Select(k => new KERESOKEPRec(k.ID_KERESOKEP, k.KERESOKEPNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_KERESOKEP.ToString(),
                    Text = rows[i].KERESOKEPNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_LABKERES()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // All rows, sorted by ID_LABKERES ascending.
            var rows = db._LABKERES.OrderBy(l => l.ID_LABKERES).Select(l => new LABKERESRec(l.ID_LABKERES, l.LABKERESNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_LABKERES.ToString(),
                    Text = rows[i].LABKERESNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_KorlTipKat()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Here the filter is ERVENYES == "I" rather than an ARCHIV flag, and the Value comes
            // from KAT, not from an ID column. There is no OrderBy, so the category order is not
            // fixed by this code.
            var rows = db.FE_KORLATOZAS_TIPUS_KAT.Where(k => k.ERVENYES == "I").Select(k => new KorlKatTipRec(k.KAT, k.NEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].KAT.ToString(),
                    Text = rows[i].NEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_RONTGKERES()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // All rows, sorted by ID_RONTGKERES ascending before projection.
            var rows = db._RONTGKERES.OrderBy(r => r.ID_RONTGKERES).Select(r => new RONTGKERESRec(r.ID_RONTGKERES, r.RONTGKERESNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_RONTGKERES.ToString(),
                    Text = rows[i].RONTGKERESNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_UTIKOLTSEG()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Sorted by ID_UTIKOLSTEG, and the same property supplies Value below, so the item
            // order and the posted values follow that one key.
            var rows = db._UTIKOLTSEG.OrderBy(u => u.ID_UTIKOLSTEG).Select(u => new UTIKOLTSEGRec(u.ID_UTIKOLSTEG, u.UTIKOLSTEGNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].ID_UTIKOLSTEG.ToString(),
                    Text = rows[i].UTIKOLSTEGNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_VIZITDIJ_FIZMOD()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Keeps only rows with ARCHIV == "N"; KOD, not a surrogate id, becomes the Value, so a
            // selection posts back this code.
            var rows = db.VIZITDIJ_FIZMOD.Where(v => v.ARCHIV == "N").Select(v => new VIZITDIJ_FIZMODRec(v.KOD, v.MEGNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].KOD.ToString(),
                    Text = rows[i].MEGNEV
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_FIZMOD()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Projects into GetString2Rec, whose Ertek holds ID_FIZMOD and Ertek2 holds FIZMODNEV
            // in constructor order. Value is therefore taken from Ertek and Text from Ertek2.
            var rows = db.FIZMOD.Where(v => v.ARCHIV == "N").Select(v => new GetString2Rec(v.ID_FIZMOD, v.FIZMODNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].Ertek.ToString(),
                    Text = rows[i].Ertek2
                });
            return list;
        }

        public List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem> DD_VIZITDIJ_JOGCIM()
        {
            var list = new List<Microsoft.AspNetCore.Mvc.Rendering.SelectListItem>();
            // Projects into VIZITDIJ_FIZMODRec, the same record type used by DD_VIZITDIJ_FIZMOD,
            // so KOD and MEGNEV are read back by those property names. Only rows with ARCHIV ==
            // "N" are kept, and the order is not fixed.
            var rows = db.VIZITDIJ_JOGCIM.Where(j => j.ARCHIV == "N").Select(j => new VIZITDIJ_FIZMODRec(j.KOD, j.MEGNEV)).ToList();
            for (int i = 0; i < rows.Count; i++)
                list.Add(new Microsoft.AspNetCore.Mvc.Rendering.SelectListItem()
                {
                    Value = rows[i].KOD.ToString(),
                    Text = rows[i].MEGNEV
                });
            // Returns the filled list; when every row is filtered out, the result is empty.
            return list;
        }
    }
}
