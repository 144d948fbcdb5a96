/*
 * Saves edited rows of many code tables through one entry point that picks the target table from a
 * name string. A branch applies only when the name matches and the object passed is a list of that
 * table's entity. For each item the branch queries the stored row by its key. It copies the
 * editable columns onto the tracked row when one is found and otherwise adds the item as a new
 * row. A single SaveChanges then writes the whole list. Errors are logged through
 * As.LogTableInsert and become a failure message, while a call that matches no branch returns an
 * empty string.
 */
using Elojegyzes.Data.Entities;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace Elojegyzes
{
    public partial class SzotarService
    {

        #region Szótáraknál lévő Upsert-ek, amik a table paraméter alapján állapítják meg melyik táblába mentenek
        /// <summary>
        /// The branch is chosen by table and then by the runtime type of ent; T itself plays no
        /// part. A name paired with a different list type, a null ent, or a name with no branch
        /// falls through every check to the final return "". An empty list still calls SaveChanges
        /// and reports success.
        /// </summary>
        public string SaveSzotarak<T>(T ent, string table)
        {
            try
            {
                #region FE_LEGZESFUNKCIO - "upsert" = insert/update ha létezik
                // Items are matched on ID_LEGZESFUNKCIO with one database query per item, so n
                // items cost n lookups before the single save. Only KOD, MEGNEV and ARCHIV are
                // copied onto a found row, and every other column keeps its stored value.
                if (table == "FE_LEGZESFUNKCIO")
                {
                    if (ent is List<FE_LEGZESFUNKCIO> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db.FE_LEGZESFUNKCIO.FirstOrDefault(x => x.ID_LEGZESFUNKCIO == item.ID_LEGZESFUNKCIO);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_LEGZESFUNKCIO.Add(item);
                        }

                        // SaveChanges runs once after the loop, so the whole list is written
                        // together or, on an error caught below, not at all. Success here is
                        // reported as "Sikeres mentés!", unlike the "SUCCESS!" returned from the
                        // _FIZIOKERES branch onward.
                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_JOGSI_TIPUS
                if (table == "FE_JOGSI_TIPUS")
                {
                    if (ent is List<FE_JOGSI_TIPUS> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // The lookup reads the database, not the items added earlier in this
                            // loop, so a list carrying the same new ID_JTIPUS twice passes both to
                            // Add. Writing ID_JTIPUS back onto the found row changes nothing,
                            // because the row was found by that very value.
                            var exist = Db.FE_JOGSI_TIPUS.FirstOrDefault(x => x.ID_JTIPUS == item.ID_JTIPUS);
                            if (exist != null)
                            {
                                exist.ID_JTIPUS = item.ID_JTIPUS;
                                exist.KOD = item.KOD;
                                exist.NEV = item.NEV;
                                exist.ERVENYES = item.ERVENYES;
                            }
                            else Db.FE_JOGSI_TIPUS.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_SZUROVIZSGALAT
                if (table == "FE_SZUROVIZSGALAT")
                {
                    if (ent is List<FE_SZUROVIZSGALAT> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Only MEGNEV and ARCHIV are taken from a matching item. The key
                            // ID_SZURO_VIZSG is used for the lookup alone and never assigned,
                            // which has the same effect as the key self-assignments in
                            // neighbouring branches.
                            var exist = Db.FE_SZUROVIZSGALAT.FirstOrDefault(x => x.ID_SZURO_VIZSG == item.ID_SZURO_VIZSG);
                            if (exist != null)
                            {
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_SZUROVIZSGALAT.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }

                }
                #endregion

                #region FE_V_JELLEG_TIP
                if (table == "FE_V_JELLEG_TIP")
                {
                    if (ent is List<FE_V_JELLEG_TIP> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KOD rather than on a numeric id, so the code is the row's
                            // identity. An item with an edited KOD is not found and is added as a
                            // further row, and the old row stays as it was. tipus, NAP, IDEGEN_KOD
                            // and seged are copied along with NEV and ERVENYES.
                            var exist = Db.FE_V_JELLEG_TIP.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.NEV = item.NEV;
                                exist.ERVENYES = item.ERVENYES;
                                exist.tipus = item.tipus;
                                exist.NAP = item.NAP;
                                exist.IDEGEN_KOD = item.IDEGEN_KOD;
                                exist.seged = item.seged;
                            }
                            else Db.FE_V_JELLEG_TIP.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_MUNKAKOR_VEGZES_MODJA
                if (table == "FE_MUNKAKOR_VEGZES_MODJA")
                {
                    if (ent is List<FE_MUNKAKOR_VEGZES_MODJA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_VGZES_MODJA, and only NEV and ARCHIV can change. A new
                            // item is added with whatever key value it carries; nothing here
                            // assigns one.
                            var exist = Db.FE_MUNKAKOR_VEGZES_MODJA.FirstOrDefault(x => x.ID_VGZES_MODJA == item.ID_VGZES_MODJA);
                            if (exist != null)
                            {
                                exist.ID_VGZES_MODJA = item.ID_VGZES_MODJA;
                                exist.NEV = item.NEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_MUNKAKOR_VEGZES_MODJA.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_EREDMENY_KOD
                if (table == "FE_EREDMENY_KOD")
                {
                    if (ent is List<FE_EREDMENY_KOD> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KOD, like FE_V_JELLEG_TIP. OSAP_KOD is copied besides
                            // MEGNEV and ARCHIV, so an item sent with OSAP_KOD null clears it on
                            // the stored row; each copied column is overwritten with exactly what
                            // the item holds.
                            var exist = Db.FE_EREDMENY_KOD.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.OSAP_KOD = item.OSAP_KOD;
                            }
                            else Db.FE_EREDMENY_KOD.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region OLTASOK_ELLEN
                // Keyed by ID_ELLEN. The code column is the entity's lower-case kod member, copied
                // together with MEGNEV and ARCHIV.
                if (table == "OLTASOK_ELLEN")
                {
                    if (ent is List<OLTASOK_ELLEN> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db.OLTASOK_ELLEN.FirstOrDefault(x => x.ID_ELLEN == item.ID_ELLEN);
                            if (exist != null)
                            {
                                exist.ID_ELLEN = item.ID_ELLEN;
                                exist.kod = item.kod;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.OLTASOK_ELLEN.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_SZEM_KODTABLA_KOZEL
                if (table == "FE_SZEM_KODTABLA_KOZEL")
                {
                    if (ent is List<FE_SZEM_KODTABLA_KOZEL> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Besides the KOD the row was found by, ARCHIV is the only column
                            // taken from the item. A code not yet stored is added as it comes.
                            var exist = Db.FE_SZEM_KODTABLA_KOZEL.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_SZEM_KODTABLA_KOZEL.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_SZEM_KODTABLA
                if (table == "FE_SZEM_KODTABLA")
                {
                    if (ent is List<FE_SZEM_KODTABLA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Same shape as FE_SZEM_KODTABLA_KOZEL but on its own DbSet, so a code
                            // saved under one table name never touches the other table.
                            var exist = Db.FE_SZEM_KODTABLA.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_SZEM_KODTABLA.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_JOGSI_KATEGORIA
                // Matched on ID_JOGSI_KATEGORIA. TIPUS is copied with MEGNEV and ARCHIV, so each
                // item has to carry its current TIPUS, or the stored value is replaced by what the
                // item holds, null included.
                if (table == "FE_JOGSI_KATEGORIA")
                {
                    if (ent is List<FE_JOGSI_KATEGORIA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db.FE_JOGSI_KATEGORIA.FirstOrDefault(x => x.ID_JOGSI_KATEGORIA == item.ID_JOGSI_KATEGORIA);
                            if (exist != null)
                            {
                                exist.ID_JOGSI_KATEGORIA = item.ID_JOGSI_KATEGORIA;
                                exist.MEGNEV = item.MEGNEV;
                                exist.TIPUS = item.TIPUS;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_JOGSI_KATEGORIA.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_MUNKAKOR_MUNKAIDO
                // This branch and the FE_MUNKAKOR_* branches next to it share one shape: a numeric
                // id as key, NEV and ARCHIV as the editable columns, and "Sikeres mentés!" after
                // the save. Callers can treat them alike.
                if (table == "FE_MUNKAKOR_MUNKAIDO")
                {
                    if (ent is List<FE_MUNKAKOR_MUNKAIDO> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db.FE_MUNKAKOR_MUNKAIDO.FirstOrDefault(x => x.ID_MUNKAIDO == item.ID_MUNKAIDO);
                            if (exist != null)
                            {
                                exist.ID_MUNKAIDO = item.ID_MUNKAIDO;
                                exist.NEV = item.NEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_MUNKAKOR_MUNKAIDO.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_MUNKAKOR_MUSZAK
                if (table == "FE_MUNKAKOR_MUSZAK")
                {
                    if (ent is List<FE_MUNKAKOR_MUSZAK> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Looked up by ID_MUSZAK. A list of another entity type sent under
                            // this name, such as a List<FE_MUNKAKOR_FIZIKAI> passed as
                            // FE_MUNKAKOR_MUSZAK, fails the type test, skips this branch and
                            // reaches the empty return at the end.
                            var exist = Db.FE_MUNKAKOR_MUSZAK.FirstOrDefault(x => x.ID_MUSZAK == item.ID_MUSZAK);
                            if (exist != null)
                            {
                                exist.ID_MUSZAK = item.ID_MUSZAK;
                                exist.NEV = item.NEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_MUNKAKOR_MUSZAK.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_MUNKAKOR_FIZIKAI
                if (table == "FE_MUNKAKOR_FIZIKAI")
                {
                    if (ent is List<FE_MUNKAKOR_FIZIKAI> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // The row comes back tracked, so plain property assignments are all
                            // that is needed. The context compares them with the loaded values,
                            // and SaveChanges writes only the columns whose values really changed.
                            var exist = Db.FE_MUNKAKOR_FIZIKAI.FirstOrDefault(x => x.ID_FIZIKAI == item.ID_FIZIKAI);
                            if (exist != null)
                            {
                                exist.ID_FIZIKAI = item.ID_FIZIKAI;
                                exist.NEV = item.NEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_MUNKAKOR_FIZIKAI.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_MUNKAKOR_TULORA
                if (table == "FE_MUNKAKOR_TULORA")
                {
                    if (ent is List<FE_MUNKAKOR_TULORA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Looked up by ID_TULORA. Rows that are stored but absent from the
                            // list are left untouched; no branch of this method deletes anything.
                            var exist = Db.FE_MUNKAKOR_TULORA.FirstOrDefault(x => x.ID_TULORA == item.ID_TULORA);
                            if (exist != null)
                            {
                                exist.ID_TULORA = item.ID_TULORA;
                                exist.NEV = item.NEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_MUNKAKOR_TULORA.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }

                #endregion

                #region FE_MUNKAKOR_PSZICH
                if (table == "FE_MUNKAKOR_PSZICH")
                {
                    if (ent is List<FE_MUNKAKOR_PSZICH> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Looked up by ID_PSZICH. If one existing id appears twice in the
                            // list, both lookups return the same tracked row, and the later item's
                            // NEV and ARCHIV are what gets saved.
                            var exist = Db.FE_MUNKAKOR_PSZICH.FirstOrDefault(x => x.ID_PSZICH == item.ID_PSZICH);
                            if (exist != null)
                            {
                                exist.ID_PSZICH = item.ID_PSZICH;
                                exist.NEV = item.NEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_MUNKAKOR_PSZICH.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_FELETTES_TITULUS
                if (table == "FE_FELETTES_TITULUS")
                {
                    if (ent is List<FE_FELETTES_TITULUS> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_TITULUS, copying MEGNEV and ARCHIV. As in every
                            // branch, the item object itself is attached only when it is new; for
                            // an existing row its values are copied and the item stays untracked.
                            var exist = Db.FE_FELETTES_TITULUS.FirstOrDefault(x => x.ID_TITULUS == item.ID_TITULUS);
                            if (exist != null)
                            {
                                exist.ID_TITULUS = item.ID_TITULUS;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db.FE_FELETTES_TITULUS.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _FEOR
                if (table == "_FEOR")
                {
                    if (ent is List<_FEOR> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // OLD_NEV and OLD_ID are copied along with FOGLALKOZAS and ARCHIV, so
                            // an item has to carry these columns as read; any sent null clears the
                            // stored value.
                            var exist = Db._FEOR.FirstOrDefault(x => x.ID_FEOR == item.ID_FEOR);
                            if (exist != null)
                            {
                                exist.ID_FEOR = item.ID_FEOR;
                                exist.FOGLALKOZAS = item.FOGLALKOZAS;
                                exist.OLD_NEV = item.OLD_NEV;
                                exist.OLD_ID = item.OLD_ID;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db._FEOR.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region FE_KORLATOZAS_TIPUS_KAT
                if (table == "FE_KORLATOZAS_TIPUS_KAT")
                {
                    if (ent is List<FE_KORLATOZAS_TIPUS_KAT> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KAT, the only branch keyed by that column. NEV and
                            // ERVENYES change, and KAT is reassigned last with the value it was
                            // found by.
                            var exist = Db.FE_KORLATOZAS_TIPUS_KAT.FirstOrDefault(x => x.KAT == item.KAT);
                            if (exist != null)
                            {
                                exist.NEV = item.NEV;
                                exist.ERVENYES = item.ERVENYES;
                                exist.KAT = item.KAT;
                            }
                            else Db.FE_KORLATOZAS_TIPUS_KAT.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _UTIKOLTSEG
                if (table == "_UTIKOLTSEG")
                {
                    if (ent is List<_UTIKOLTSEG> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_UTIKOLSTEG, and only UTIKOLSTEGNEV is copied. This
                            // branch assigns no ARCHIV, so an existing _UTIKOLTSEG row can only be
                            // renamed here.
                            var exist = Db._UTIKOLTSEG.FirstOrDefault(x => x.ID_UTIKOLSTEG == item.ID_UTIKOLSTEG);
                            if (exist != null)
                            {
                                exist.ID_UTIKOLSTEG = item.ID_UTIKOLSTEG;
                                exist.UTIKOLSTEGNEV = item.UTIKOLSTEGNEV;
                            }
                            else Db._UTIKOLTSEG.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _BALESETJELZ
                // Matched on ID_BALESETJELZ, copying BALESETNEV and ARCHIV. Nothing here validates
                // a new item; a required column it leaves out surfaces as a DbUpdateException in
                // the handler below.
                if (table == "_BALESETJELZ")
                {
                    if (ent is List<_BALESETJELZ> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db._BALESETJELZ.FirstOrDefault(x => x.ID_BALESETJELZ == item.ID_BALESETJELZ);
                            if (exist != null)
                            {
                                exist.ID_BALESETJELZ = item.ID_BALESETJELZ;
                                exist.BALESETNEV = item.BALESETNEV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db._BALESETJELZ.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _CTKERES
                // Like _ELLJELLEG and _ELLATTIP after it, this branch handles only the id and the
                // name column. An existing row gets its name overwritten, and nothing else about
                // it changes.
                if (table == "_CTKERES")
                {
                    if (ent is List<_CTKERES> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db._CTKERES.FirstOrDefault(x => x.ID_CTKERES == item.ID_CTKERES);
                            if (exist != null)
                            {
                                exist.ID_CTKERES = item.ID_CTKERES;
                                exist.CTKERESNEV = item.CTKERESNEV;
                            }
                            else Db._CTKERES.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _ELLJELLEG
                if (table == "_ELLJELLEG")
                {
                    if (ent is List<_ELLJELLEG> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_ELLJELLEG. The whole loop runs inside the shared try,
                            // so a failing lookup on any item ends the loop and returns the
                            // failure message without saving earlier items.
                            var exist = Db._ELLJELLEG.FirstOrDefault(x => x.ID_ELLJELLEG == item.ID_ELLJELLEG);
                            if (exist != null)
                            {
                                exist.ID_ELLJELLEG = item.ID_ELLJELLEG;
                                exist.ELLJELLEGNEV = item.ELLJELLEGNEV;
                            }
                            else Db._ELLJELLEG.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _ELLATTIP
                if (table == "_ELLATTIP")
                {
                    if (ent is List<_ELLATTIP> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // This is the last branch answering "Sikeres mentés!"; from
                            // _FIZIOKERES on, success is reported as "SUCCESS!". A caller that
                            // checks for one text only recognises part of the tables.
                            var exist = Db._ELLATTIP.FirstOrDefault(x => x.ID_ELATTIP == item.ID_ELATTIP);
                            if (exist != null)
                            {
                                exist.ID_ELATTIP = item.ID_ELATTIP;
                                exist.ELLATTIPNEV = item.ELLATTIPNEV;
                            }
                            else Db._ELLATTIP.Add(item);
                        }

                        Db.SaveChanges();
                        return "Sikeres mentés!";
                    }
                }
                #endregion

                #region _FIZIOKERES
                if (table == "_FIZIOKERES")
                {
                    if (ent is List<_FIZIOKERES> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // From here on most tables also carry MOD_SOR, TOLT_SOR and TOLT_SZOV.
                            // This branch copies all three from the item, so their values are
                            // whatever the caller sends; this method sets none of them itself.
                            var exist = Db._FIZIOKERES.FirstOrDefault(x => x.ID_FIZIOKERES == item.ID_FIZIOKERES);
                            if (exist != null)
                            {
                                exist.ID_FIZIOKERES = item.ID_FIZIOKERES;
                                exist.FIZIOKERESNEV = item.FIZIOKERESNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db._FIZIOKERES.Add(item);
                        }

                        Db.SaveChanges();
                        // Success text from this branch onward is "SUCCESS!".
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _GONDTIP
                if (table == "_GONDTIP")
                {
                    if (ent is List<_GONDTIP> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_GONDTIP; GONDTIPNEV and the three MOD_/TOLT_ columns
                            // are copied.
                            var exist = Db._GONDTIP.FirstOrDefault(x => x.ID_GONDTIP == item.ID_GONDTIP);
                            if (exist != null)
                            {
                                exist.ID_GONDTIP = item.ID_GONDTIP;
                                exist.GONDTIPNEV = item.GONDTIPNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db._GONDTIP.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region GOND_KEZDOK
                if (table == "GOND_KEZDOK")
                {
                    if (ent is List<GOND_KEZDOK> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Keyed by KOD, with MEGNEV, ARCHIV and all three MOD_/TOLT_ columns
                            // copied. An edited KOD does not rename a row: the lookup misses and
                            // the item is added as a further code.
                            var exist = Db.GOND_KEZDOK.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.GOND_KEZDOK.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region GOND_VEGEOK
                if (table == "GOND_VEGEOK")
                {
                    if (ent is List<GOND_VEGEOK> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Mirrors GOND_KEZDOK on its own DbSet; each call saves only the one
                            // table named in table.
                            var exist = Db.GOND_VEGEOK.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.GOND_VEGEOK.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _JARTOVSORS
                if (table == "_JARTOVSORS")
                {
                    if (ent is List<_JARTOVSORS> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_JARTOVSORS. No change is saved until after the loop,
                            // so every lookup sees the database as it was before this call, never
                            // the rows of this batch.
                            var exist = Db._JARTOVSORS.FirstOrDefault(x => x.ID_JARTOVSORS == item.ID_JARTOVSORS);
                            if (exist != null)
                            {
                                exist.ID_JARTOVSORS = item.ID_JARTOVSORS;
                                exist.JARTOVSORSNEV = item.JARTOVSORSNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db._JARTOVSORS.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _JARTERKAT
                if (table == "_JARTERKAT")
                {
                    if (ent is List<_JARTERKAT> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Unlike _JARTOVSORS, this branch also copies ARCHIV, so an item sent
                            // with a null ARCHIV clears the stored value.
                            var exist = Db._JARTERKAT.FirstOrDefault(x => x.ID_JARTERKAT == item.ID_JARTERKAT);
                            if (exist != null)
                            {
                                exist.ID_JARTERKAT = item.ID_JARTERKAT;
                                exist.JARTERKATNEV = item.JARTERKATNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db._JARTERKAT.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _KERESOKEP
                if (table == "_KERESOKEP")
                {
                    if (ent is List<_KERESOKEP> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_KERESOKEP; KERESOKEPNEV and the MOD_/TOLT_ columns
                            // change, and no ARCHIV is assigned.
                            var exist = Db._KERESOKEP.FirstOrDefault(x => x.ID_KERESOKEP == item.ID_KERESOKEP);
                            if (exist != null)
                            {
                                exist.ID_KERESOKEP = item.ID_KERESOKEP;
                                exist.KERESOKEPNEV = item.KERESOKEPNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db._KERESOKEP.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _LABKERES
                if (table == "_LABKERES")
                {
                    if (ent is List<_LABKERES> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_LABKERES, with the same column set as _KERESOKEP and
                            // _RONTGKERES, each on its own DbSet.
                            var exist = Db._LABKERES.FirstOrDefault(x => x.ID_LABKERES == item.ID_LABKERES);
                            if (exist != null)
                            {
                                exist.ID_LABKERES = item.ID_LABKERES;
                                exist.LABKERESNEV = item.LABKERESNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db._LABKERES.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _RONTGKERES
                if (table == "_RONTGKERES")
                {
                    if (ent is List<_RONTGKERES> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_RONTGKERES. Found rows and new rows go into the same
                            // SaveChanges, so the updates and inserts of one list are written
                            // together.
                            var exist = Db._RONTGKERES.FirstOrDefault(x => x.ID_RONTGKERES == item.ID_RONTGKERES);
                            if (exist != null)
                            {
                                exist.ID_RONTGKERES = item.ID_RONTGKERES;
                                exist.RONTGKERESNEV = item.RONTGKERESNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db._RONTGKERES.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region ALKOHOL
                if (table == "ALKOHOL")
                {
                    if (ent is List<ALKOHOL> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_ALKOHOL. MEGNEV, MOD_SOR and TOLT_SOR are copied but
                            // TOLT_SZOV is not, so an update keeps the stored TOLT_SZOV, and only
                            // a new item can set it.
                            var exist = Db.ALKOHOL.FirstOrDefault(x => x.ID_ALKOHOL == item.ID_ALKOHOL);
                            if (exist != null)
                            {
                                exist.ID_ALKOHOL = item.ID_ALKOHOL;
                                exist.MEGNEV = item.MEGNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                            }
                            else Db.ALKOHOL.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region ESEM_STATUS
                if (table == "ESEM_STATUS")
                {
                    if (ent is List<ESEM_STATUS> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Keyed by KOD. For an existing code, only MEGNEV and the MOD_/TOLT_
                            // columns change.
                            var exist = Db.ESEM_STATUS.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.ESEM_STATUS.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region VIZITDIJ_JOGCIM
                if (table == "VIZITDIJ_JOGCIM")
                {
                    if (ent is List<VIZITDIJ_JOGCIM> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KOD. MEGNEV, ARCHIV and the three MOD_/TOLT_ columns are
                            // copied, the same set as VIZITDIJ_FIZMOD below.
                            var exist = Db.VIZITDIJ_JOGCIM.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.VIZITDIJ_JOGCIM.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region VIZITDIJ_FIZMOD
                if (table == "VIZITDIJ_FIZMOD")
                {
                    if (ent is List<VIZITDIJ_FIZMOD> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Same shape as VIZITDIJ_JOGCIM on its own DbSet. It returns
                            // "SUCCESS!" after saving, also when the list is empty.
                            var exist = Db.VIZITDIJ_FIZMOD.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.VIZITDIJ_FIZMOD.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region ELLATAS_HELYE
                if (table == "ELLATAS_HELYE")
                {
                    if (ent is List<ELLATAS_HELYE> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KOD. TOLT_SZOV is not copied, so an update keeps the
                            // stored value.
                            var exist = Db.ELLATAS_HELYE.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                            }
                            else Db.ELLATAS_HELYE.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region BEAV_JELLEG
                if (table == "BEAV_JELLEG")
                {
                    if (ent is List<BEAV_JELLEG> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KOD. Of the ELLATAS_* and BEAV_JELLEG branches, this is
                            // the only one that also copies TOLT_SZOV.
                            var exist = Db.BEAV_JELLEG.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.BEAV_JELLEG.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region ELLATAS_OKA
                if (table == "ELLATAS_OKA")
                {
                    if (ent is List<ELLATAS_OKA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on KOD; MEGNEV, ARCHIV, MOD_SOR and TOLT_SOR change.
                            var exist = Db.ELLATAS_OKA.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                            }
                            else Db.ELLATAS_OKA.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region ELLATAS_TIPUSA
                if (table == "ELLATAS_TIPUSA")
                {
                    if (ent is List<ELLATAS_TIPUSA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Same columns as ELLATAS_OKA, on its own DbSet.
                            var exist = Db.ELLATAS_TIPUSA.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.ARCHIV = item.ARCHIV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                            }
                            else Db.ELLATAS_TIPUSA.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _HISTMINTA
                if (table == "_HISTMINTA")
                {
                    if (ent is List<_HISTMINTA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_HISTMINTA; MINTATIPUS and MINTANEV are copied with
                            // MOD_SOR and TOLT_SOR.
                            var exist = Db._HISTMINTA.FirstOrDefault(x => x.ID_HISTMINTA == item.ID_HISTMINTA);
                            if (exist != null)
                            {
                                exist.ID_HISTMINTA = item.ID_HISTMINTA;
                                exist.MINTATIPUS = item.MINTATIPUS;
                                exist.MINTANEV = item.MINTANEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                            }
                            else Db._HISTMINTA.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _JOGPAR
                if (table == "_JOGPAR")
                {
                    if (ent is List<_JOGPAR> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // The only compound match: a row counts as the same only when both
                            // IF_MODUL and ID_JOGPAR agree. One ID_JOGPAR can therefore exist
                            // under several modules, and an item with a known ID_JOGPAR but
                            // another IF_MODUL is added as new.
                            var exist = Db._JOGPAR.FirstOrDefault(x => x.IF_MODUL == item.IF_MODUL && x.ID_JOGPAR == item.ID_JOGPAR);
                            if (exist != null)
                            {
                                exist.IF_MODUL = item.IF_MODUL;
                                exist.ID_JOGPAR = item.ID_JOGPAR;
                                exist.JOGPARNEV = item.JOGPARNEV;
                                exist.AKTIV = item.AKTIV;
                            }
                            else Db._JOGPAR.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _KEZELO_MUNKAKOR
                if (table == "_KEZELO_MUNKAKOR")
                {
                    if (ent is List<_KEZELO_MUNKAKOR> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db._KEZELO_MUNKAKOR.FirstOrDefault(x => x.ID_MUNKAKOR == item.ID_MUNKAKOR);
                            if (exist != null)
                            {
                                exist.ID_MUNKAKOR = item.ID_MUNKAKOR;
                                exist.MUNKAKOR = item.MUNKAKOR;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else Db._KEZELO_MUNKAKOR.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region _LEIRAS
                if (table == "_LEIRAS")
                {
                    if (ent is List<_LEIRAS> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // The widest update: seventeen columns besides the key, from
                            // FI_HISTMINTA to NAPLOBA, are copied. An item must carry every one of
                            // them as read, because any left null clears the stored value.
                            var exist = Db._LEIRAS.FirstOrDefault(x => x.ID_LEIRAS == item.ID_LEIRAS);
                            if (exist != null)
                            {
                                exist.ID_LEIRAS = item.ID_LEIRAS;
                                exist.FI_HISTMINTA = item.FI_HISTMINTA;
                                exist.BELSOSRSZ = item.BELSOSRSZ;
                                exist.LEIRASNEV = item.LEIRASNEV;
                                exist.FORMATUM = item.FORMATUM;
                                exist.KOTELEZO = item.KOTELEZO;
                                exist.KEPLET = item.KEPLET;
                                exist.MODOSITHATO = item.MODOSITHATO;
                                exist.LELETVARO = item.LELETVARO;
                                exist.RVARO = item.RVARO;
                                exist.AP_NAPLO = item.AP_NAPLO;
                                exist.GY_VARO = item.GY_VARO;
                                exist.AMBLAP = item.AMBLAP;
                                exist.FI_KAT = item.FI_KAT;
                                exist.OBR = item.OBR;
                                exist.OBX = item.OBX;
                                exist.TORZS_ANAM = item.TORZS_ANAM;
                                exist.NAPLOBA = item.NAPLOBA;

                            }
                            else Db._LEIRAS.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }

                #endregion

                #region _RENPAR - Rendszer paraméterek
                if (table == "_RENPAR")
                {
                    if (ent is List<_RENPAR> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // ID_RENPAR is a string key, which is why the empty check below uses
                            // IsNullOrEmpty. RENPARERTEK and RENNUMERIC are copied together, so an
                            // item needs both.
                            var exist = Db._RENPAR.FirstOrDefault(x => x.ID_RENPAR == item.ID_RENPAR);
                            if (exist != null)
                            {
                                exist.ID_RENPAR = item.ID_RENPAR;
                                exist.RENPARNEV = item.RENPARNEV;
                                exist.RENPARERTEK = item.RENPARERTEK;
                                exist.RENNUMERIC = item.RENNUMERIC;
                            }
                            else
                            {
                                if (String.IsNullOrEmpty(item.ID_RENPAR))
                                {
                                    // This message ends the loop before SaveChanges, so nothing of
                                    // this list is written in this call, not even updates made
                                    // earlier in the loop. Items found by their id never reach
                                    // this check.
                                    return "Nem lehet üres az ID mező!";
                                }
                                else Db._RENPAR.Add(item);
                            }
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region AFA - ÁFA
                if (table == "AFA")
                {
                    if (ent is List<AFA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_AFA. FI_AFATIPUS, SZAZALEK, SZLAMOZG, FSZLA, AFABEVALL
                            // and AFAOSZLOP are stored exactly as sent, and nothing here checks
                            // them.
                            var exist = Db.AFA.FirstOrDefault(x => x.ID_AFA == item.ID_AFA);
                            if (exist != null)
                            {
                                exist.ID_AFA = item.ID_AFA;
                                exist.FI_AFATIPUS = item.FI_AFATIPUS;
                                exist.SZAZALEK = item.SZAZALEK;
                                exist.SZLAMOZG = item.SZLAMOZG;
                                exist.FSZLA = item.FSZLA;
                                exist.AFABEVALL = item.AFABEVALL;
                                exist.AFAOSZLOP = item.AFAOSZLOP;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.AFA.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region BAZIS - Bázis adatok
                if (table == "BAZIS")
                {
                    if (ent is List<BAZIS> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_BAZIS. The columns from ADATBAZIS to DBPARM_ are
                            // copied verbatim with the MOD_/TOLT_ columns.
                            var exist = Db.BAZIS.FirstOrDefault(x => x.ID_BAZIS == item.ID_BAZIS);
                            if (exist != null)
                            {
                                exist.ID_BAZIS = item.ID_BAZIS;
                                exist.ADATBAZIS = item.ADATBAZIS;
                                exist.DBMS_ = item.DBMS_;
                                exist.DATABASE_ = item.DATABASE_;
                                exist.USERID_ = item.USERID_;
                                exist.DBPASS_ = item.DBPASS_;
                                exist.LOGID_ = item.LOGID_;
                                exist.LOGPASS_ = item.LOGPASS_;
                                exist.SERVERNAME_ = item.SERVERNAME_;
                                exist.DBPARM_ = item.DBPARM_;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.BAZIS.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region ELO_MOD_EGYEDI - Elő modul színek
                if (table == "ELO_MOD_EGYEDI")
                {
                    if (ent is List<ELO_MOD_EGYEDI> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_ELOMOD. RED, GREEN and BLUE are copied one by one with
                            // no range check here, so their limits rest with the caller or the
                            // column types.
                            var exist = Db.ELO_MOD_EGYEDI.FirstOrDefault(x => x.ID_ELOMOD == item.ID_ELOMOD);
                            if (exist != null)
                            {
                                exist.ID_ELOMOD = item.ID_ELOMOD;
                                exist.MEGNEVEZES = item.MEGNEVEZES;
                                exist.RED = item.RED;
                                exist.GREEN = item.GREEN;
                                exist.BLUE = item.BLUE;
                                exist.STATUS = item.STATUS;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                            }
                            else Db.ELO_MOD_EGYEDI.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region FIZMOD - Fizetési módok
                if (table == "FIZMOD")
                {
                    if (ent is List<FIZMOD> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            var exist = Db.FIZMOD.FirstOrDefault(x => x.ID_FIZMOD == item.ID_FIZMOD);
                            if (exist != null)
                            {
                                exist.ID_FIZMOD = item.ID_FIZMOD;
                                exist.FIZMODNEV = item.FIZMODNEV;
                                exist.HATARIDO = item.HATARIDO;
                                exist.KESLELTET = item.KESLELTET;
                                exist.PNZKEDV = item.PNZKEDV;
                                exist.SZLASZOV = item.SZLASZOV;
                                exist.PARTNER_FUGGO = item.PARTNER_FUGGO;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                                exist.ARCHIV = item.ARCHIV;
                            }
                            else
                            {
                                // A new FIZMOD row always gets PARTNER_FUGGO "N", whatever the
                                // item held. An existing row takes PARTNER_FUGGO from the item, so
                                // only an update can store another value.
                                item.PARTNER_FUGGO = "N";
                                Db.FIZMOD.Add(item);
                            }
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region INTEZMENY_ADATOK
                if (table == "INTEZMENY_ADATOK")
                {
                    if (ent is List<INTEZMENY_ADATOK> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_INTEZMENY_ADATOK. The columns from NEV through
                            // LDAP_AZON are copied together with the MOD_/TOLT_ ones.
                            var exist = Db.INTEZMENY_ADATOK.FirstOrDefault(x => x.ID_INTEZMENY_ADATOK == item.ID_INTEZMENY_ADATOK);
                            if (exist != null)
                            {
                                exist.ID_INTEZMENY_ADATOK = item.ID_INTEZMENY_ADATOK;
                                exist.NEV = item.NEV;
                                exist.IRSZ = item.IRSZ;
                                exist.VAROS = item.VAROS;
                                exist.CIM = item.CIM;
                                exist.POSTACIM = item.POSTACIM;
                                exist.POSTAFIOK = item.POSTAFIOK;
                                exist.TEL = item.TEL;
                                exist.FAX = item.FAX;
                                exist.IKIR_REGIO = item.IKIR_REGIO;
                                exist.IKIR_AZON = item.IKIR_AZON;
                                exist.LDAP_AZON = item.LDAP_AZON;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.INTEZMENY_ADATOK.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region INTEZMENY
                if (table == "INTEZMENY")
                {
                    if (ent is List<INTEZMENY> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_INTEZMENY. IRSZ through AJTO are held as separate
                            // columns and each is copied on its own, so an item that leaves some
                            // of them empty blanks those on the stored row.
                            var exist = Db.INTEZMENY.FirstOrDefault(x => x.ID_INTEZMENY == item.ID_INTEZMENY);
                            if (exist != null)
                            {
                                exist.ID_INTEZMENY = item.ID_INTEZMENY;
                                exist.IRSZ = item.IRSZ;
                                exist.VAROS = item.VAROS;
                                exist.KOZTERULET_NEV = item.KOZTERULET_NEV;
                                exist.KOZTERULET_JELLEGE = item.KOZTERULET_JELLEGE;
                                exist.HAZSZAM = item.HAZSZAM;
                                exist.EPULET = item.EPULET;
                                exist.SZINT = item.SZINT;
                                exist.AJTO = item.AJTO;
                                exist.ARCHIV = item.ARCHIV;
                                exist.NEV = item.NEV;
                                exist.OTH = item.OTH;
                            }
                            else Db.INTEZMENY.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region JOGCSOPORT - Jogcsoportok
                if (table == "JOGCSOPORT")
                {
                    if (ent is List<JOGCSOPORT> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_JOGCSOPORT; only MEGNEV and the MOD_/TOLT_ columns
                            // change.
                            var exist = Db.JOGCSOPORT.FirstOrDefault(x => x.ID_JOGCSOPORT == item.ID_JOGCSOPORT);
                            if (exist != null)
                            {
                                exist.ID_JOGCSOPORT = item.ID_JOGCSOPORT;
                                exist.MEGNEV = item.MEGNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.JOGCSOPORT.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region MENUTIP - menütípusok
                if (table == "MENUTIP")
                {
                    if (ent is List<MENUTIP> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Keyed by KOD like the other code lists, with MEGNEV and the
                            // MOD_/TOLT_ columns copied.
                            var exist = Db.MENUTIP.FirstOrDefault(x => x.KOD == item.KOD);
                            if (exist != null)
                            {
                                exist.KOD = item.KOD;
                                exist.MEGNEV = item.MEGNEV;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.MENUTIP.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region SULYSZAM_FELOSZTASA - Súlyszám felosztása
                if (table == "SULYSZAM_FELOSZTASA")
                {
                    if (ent is List<SULYSZAM_FELOSZTASA> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_FELOSZT. TETEL, SZAZ, SORSZ and KEPLET are stored as
                            // sent, and nothing here checks them against the table's other rows.
                            var exist = Db.SULYSZAM_FELOSZTASA.FirstOrDefault(x => x.ID_FELOSZT == item.ID_FELOSZT);
                            if (exist != null)
                            {
                                exist.ID_FELOSZT = item.ID_FELOSZT;
                                exist.TETEL = item.TETEL;
                                exist.SZAZ = item.SZAZ;
                                exist.SORSZ = item.SORSZ;
                                exist.KEPLET = item.KEPLET;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.SULYSZAM_FELOSZTASA.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region SULYSZAM_FORINT
                if (table == "SULYSZAM_FORINT")
                {
                    if (ent is List<SULYSZAM_FORINT> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_SULY_FORINT, copying FORINT, DATUM and TIPUS. A new
                            // row is added only when the item carries an id not yet stored; an
                            // existing id always overwrites that row's values.
                            var exist = Db.SULYSZAM_FORINT.FirstOrDefault(x => x.ID_SULY_FORINT == item.ID_SULY_FORINT);
                            if (exist != null)
                            {
                                exist.ID_SULY_FORINT = item.ID_SULY_FORINT;
                                exist.FORINT = item.FORINT;
                                exist.DATUM = item.DATUM;
                                exist.TIPUS = item.TIPUS;
                                exist.MOD_SOR = item.MOD_SOR;
                                exist.TOLT_SOR = item.TOLT_SOR;
                                exist.TOLT_SZOV = item.TOLT_SZOV;
                            }
                            else Db.SULYSZAM_FORINT.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion

                #region WEBKEZELO - Felhasználók
                if (table == "WEBKEZELO")
                {
                    if (ent is List<WEBKEZELO> ent1)
                    {
                        foreach (var item in ent1)
                        {
                            // Matched on ID_WEBKEZELO. Every listed column from FELHASZNALO to
                            // FI_KEZELO is copied as sent, so an update needs the full row, not
                            // only the edited fields.
                            var exist = Db.WEBKEZELO.FirstOrDefault(x => x.ID_WEBKEZELO == item.ID_WEBKEZELO);
                            if (exist != null)
                            {
                                exist.ID_WEBKEZELO = item.ID_WEBKEZELO;
                                exist.FELHASZNALO = item.FELHASZNALO;
                                exist.JELSZO = item.JELSZO;
                                exist.PECSETSZAM = item.PECSETSZAM;
                                exist.NEV = item.NEV;
                                exist.IRSZ = item.IRSZ;
                                exist.VAROS = item.VAROS;
                                exist.CIM = item.CIM;
                                exist.TEL = item.TEL;
                                exist.FAX = item.FAX;
                                exist.EMAIL = item.EMAIL;
                                exist.ARCHIV = item.ARCHIV;
                                exist.JELSZO_LEJARAT = item.JELSZO_LEJARAT;
                                exist.PRAXIS = item.PRAXIS;
                                exist.LASER = item.LASER;
                                exist.FI_HAZIORV = item.FI_HAZIORV;
                                exist.USERTYPE = item.USERTYPE;
                                exist.FI_KEZELO = item.FI_KEZELO;
                            }
                            else Db.WEBKEZELO.Add(item);
                        }

                        Db.SaveChanges();
                        return "SUCCESS!";
                    }
                }
                #endregion


            }
            catch (DbUpdateException ex)
            {
                // A failed save is logged under the label "select" and answered with the failure
                // message. The list's changes are not written, because SaveChanges did not
                // complete.
                As.LogTableInsert("SaveSzotarak", "select", (ex.InnerException != null) ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            catch (Exception ex)
            {
                // Any other error, such as a failing lookup inside a loop, is handled the same way
                // as a failed save.
                As.LogTableInsert("SaveSzotarak", "select", ex.InnerException != null ? ex.InnerException.Message : ex.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés.");
            }
            // Reached only when no branch matched both table and the runtime type of ent; "" is
            // neither a success text nor the failure message.
            return "";
        }
        #endregion
    }
}
