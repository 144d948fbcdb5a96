/*
 * Manages the menu-structure table and per-unit text templates through the partial class's shared
 * `db` context. Menu rows are read in `Tipus`/`Sorrend` order and saved one at a time, each
 * inserted or updated by `Id`. Templates are listed per unit, read back with the stored text run
 * through `GetDoksi`, saved with the text run through `EncryptDocument`, and deleted by id. Every
 * write calls `DbLog` with the serialized entity before `SaveChanges`; a failure is recorded with
 * `LogTableInsert` and returns a message from `Cc` or `N`, while success returns an empty string.
 */
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;

namespace Elojegyzes;

public partial class AdminService
{
    public List<MenuszerkRec> GetMenuszerk()
    {
        // Each row's `db` field is a subquery counting the `EgysegMenuSzerk` rows whose `If_menu`
        // equals the menu id, and `MenuName` is trimmed on the way out.
        var list = db.MenuSzerk.OrderBy(m => m.Tipus).ThenBy(m => m.Sorrend).Select(m => new MenuszerkRec(
            Id: m.Id, ParentId: m.ParentId, MenuName: m.MenuName.Trim(), MenuType: m.MenuType, MenuIcon: m.MenuIcon, Action: m.Action, Sorrend: m.Sorrend, Tipus: m.Tipus, Modul: m.Modul,
            db: (int?)db.EgysegMenuSzerk.Where(k => k.If_menu == m.Id).Count())).ToList();
        return list;
    }

    /// <summary>
    /// Each record is looked up by `Id` and updated, or created with that same `Id` if `Find`
    /// returns null, then committed on its own. A failure on one record returns at once, and
    /// earlier records in the list stay saved. An empty list returns "".
    /// </summary>
    public string SaveMenuszerk(List<MenuszerkRec> m)
    {
        MenuSzerk save = new MenuSzerk();
        bool newrec = false;
        for(int i = 0; i < m.Count; i++)
        {
            newrec = false;
            save = db.MenuSzerk.Find(m[i].Id);
            if (save == null)
            {
                save = new MenuSzerk();
                newrec = true;
            }
            save.Id = m[i].Id;
            save.ParentId = m[i].ParentId;
            save.MenuName = m[i].MenuName;
            save.MenuType = m[i].MenuType;
            save.MenuIcon = m[i].MenuIcon;
            save.Action = m[i].Action;
            save.Sorrend = m[i].Sorrend;
            save.Tipus = m[i].Tipus;
            save.Modul = m[i].Modul;
            if (newrec) db.MenuSzerk.Add(save);

            try
            {
                // The log call comes before the commit, so it runs even for a record whose save
                // then fails.
                DbLog("Menuszerk|" + m[i].ToString(), "SAVE", JsonConvert.SerializeObject(save), "SaveMenuszerk");
                db.SaveChanges();
                save = null;
            }
            catch (Exception ex)
            {
                LogTableInsert("SaveMenuszerk", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        return "";
    }

    /// <summary>
    /// Values are single-letter status codes, and the list order is the dropdown order.
    /// </summary>
    public List<SelectListItem> DD_EszrevetelTip()
    {
        List<SelectListItem> list = new List<SelectListItem>();
        list.Add(new SelectListItem() { Value = "N", Text = "Nyitás" });
        list.Add(new SelectListItem() { Value = "F", Text = "Fejlesztés alatt" });
        list.Add(new SelectListItem() { Value = "T", Text = "Tesztelhető" });
        list.Add(new SelectListItem() { Value = "V", Text = "Tesztelhető a következő verzióban" });
        list.Add(new SelectListItem() { Value = "U", Text = "Újra javít" });
        list.Add(new SelectListItem() { Value = "K", Text = "Kész" });
        return list;
    }
    
    #region Szövegsablonok
    public List<SzovegSablonRec> SzovegSablonList(decimal Fi_Egyseg)
    {
        try
        {
            // Only name, unit and type are projected; the template text is not loaded here. On any
            // exception the error is logged and null is returned, so callers see null rather than
            // an empty list.
            var list = db._SZOVEG.Where(s => s.FI_EGYSEG == Fi_Egyseg).OrderBy(s => s.MEGNEV).Select(s => new
            {
                Id_szoveg = s.ID_SZOVEG, Fi_Egyseg = s.FI_EGYSEG, Megnev = s.MEGNEV, S_Tipus = s.S_TIPUS
            }).Select(t => new SzovegSablonRec(
                Id_Szoveg: t.Id_szoveg, Fi_Egyseg: t.Fi_Egyseg, Megnev: t.Megnev, S_Tipus: t.S_Tipus
            )).ToList();
            return list;
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert("SzovegSablonList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
        }
        catch (Exception ex)
        {
            LogTableInsert("SzovegSablonList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
        }
        return null;
    }

    public SzovegSablonSingleRec GetSzovegSablon(decimal Id_szoveg, string S_tip)
    {
        try
        {
            // A row must match both the id and the type. If none does, `el` is null, the access
            // below throws, and the general catch logs it and returns null.
            var el = db._SZOVEG.Where(s => s.ID_SZOVEG == Id_szoveg && s.S_TIPUS == S_tip).Select(s => new
            {
                Id_Szoveg = s.ID_SZOVEG, Fi_Egyseg = s.FI_EGYSEG, Megnev = s.MEGNEV, S_Tipus = s.S_TIPUS, Crypt = s.CRYPT, Szoveg_New = s.SZOVEG_NEW
            }).FirstOrDefault();
            // The stored text and its `Crypt` marker are passed to `GetDoksi`, and its result
            // replaces the raw text in the returned record.
            string doksi = GetDoksi(el.Szoveg_New, el.Crypt);
            return new SzovegSablonSingleRec(
                Id_Szoveg: el.Id_Szoveg, Fi_Egyseg: el.Fi_Egyseg, Szoveg_New: doksi, S_Tipus: el.S_Tipus, Crypt: el.Crypt
            );
        }
        catch (DbUpdateException ex)
        {
            LogTableInsert("GetSzovegSablon", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
        }
        catch (Exception ex)
        {
            LogTableInsert("GetSzovegSablon", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
        }
        return null;
    }

    /// <summary>
    /// `ErtekN1` carries the template id, with null becoming 0, which makes `Find` create a new
    /// record unless a row with key 0 exists. `Ertek1` is the name, `Ertek2` the type and `Ertek3`
    /// the text.
    /// </summary>
    public string SaveSzovegSablon(GetSSSDDDRec sz, decimal Fi_Egyseg)
    {
        _SZOVEG save = new _SZOVEG();
        decimal Id_szoveg = 0;
        if (sz.ErtekN1 != null) Id_szoveg = (decimal)sz.ErtekN1;
        string doksi = sz.Ertek3;
        save = db._SZOVEG.Find(Id_szoveg);
        if (save == null)
        {
            save = new _SZOVEG();
            save.FI_EGYSEG = Fi_Egyseg;
            save.MEGNEV = sz.Ertek1;
            save.S_TIPUS = sz.Ertek2;
            save.CRYPT = "AES256";
            save.TIPUS = "U";
            // A new record gets encrypted text only when text was given, while the update branch
            // below always calls `EncryptDocument`.
            if (doksi != null) save.SZOVEG_NEW = EncryptDocument(sz.Ertek3);
            db._SZOVEG.Add(save);
        }
        else
        {
            save.FI_EGYSEG = Fi_Egyseg;
            save.MEGNEV = sz.Ertek1;
            save.S_TIPUS = sz.Ertek2;
            save.CRYPT = "AES256";
            save.TIPUS = "U";
            save.SZOVEG_NEW = EncryptDocument(sz.Ertek3);
        }

        // Only `DbUpdateException` is caught here; other exceptions from `DbLog` or `SaveChanges`
        // reach the caller.
        try
        {
            DbLog("_Szoveg|" + Id_szoveg.ToString(), "SAVE", JsonConvert.SerializeObject(save), "SaveSzovegSablon");
            db.SaveChanges();
            return "";
        }
        catch (DbUpdateException e)
        {
            LogTableInsert("SaveSzovegSablon", "save", e.InnerException == null ? e.Message : e.InnerException.Message, GetKezelo());
            return Cc("Nem sikerült a mentés.");
        }
    }

    public string DeleteSzovegSablon(decimal Id_Szoveg)
    {
        // A missing id returns the `N` message without touching the database.
        var rec = db._SZOVEG.Find(Id_Szoveg);
        if (rec != null)
        {
            db._SZOVEG.Remove(rec);
            try
            {
                // The removed entity is serialized for the log before `SaveChanges` deletes it.
                DbLog("_SZOVEG|" + Id_Szoveg.ToString(), "DEL", JsonConvert.SerializeObject(rec), "DeleteSzovegSablon");
                db.SaveChanges();
            }
            catch (Exception ex)
            {
                LogTableInsert("DeleteSzovegSablon", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
                return Cc("Nem sikerült a mentés.");
            }
        }
        else
        {
            return N("Nem található a sablon!");
        }
        return "";
    }
    #endregion
}
