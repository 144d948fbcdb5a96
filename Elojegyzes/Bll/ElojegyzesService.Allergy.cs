/*
 * Reads and writes a patient's allergy data, and also releases booked day slots and builds a
 * month's day list. GetAllergiaTetel joins the patient's allergy rows to allergen names.
 * AllergiaTetelSave, BetegAllergiaTetelDel and BetegAllergiaSave add, remove or store allergy rows
 * and free text. The write methods return "" on success; on failure they pass the error text to
 * As.LogTableInsert and return the string from As.N or As.Cc. GetAllergiaTetel logs and rethrows
 * instead.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Metadata;
using System.Security.Cryptography;

namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Inner join, so a BETEG_ALLERGIA row with no matching _ALLERGIA entry is left out; a
        /// patient without rows gets an empty list.
        /// </summary>
        public List<AllergiaTetel> GetAllergiaTetel(int beteg, decimal kezelo)
        {
            try
            {
                return (
                    from b in Db.BETEG_ALLERGIA
                    join a in Db._ALLERGIA on b.IF_ALLERGIA equals a.ID_ALLERGIA
                    where b.IF_BETEG == beteg
                    select new
                    {
                        If_beteg = b.IF_BETEG,
                        If_allergia = b.IF_ALLERGIA,
                        Fi_kezelo = b.FI_KEZELO,
                        Moddatum = b.MODDATUM,
                        Allergia = a.ALLERGNEV
                    }
                ).Select(t => new AllergiaTetel(t.If_beteg, t.If_allergia, t.Fi_kezelo, t.Moddatum, t.Allergia)).ToList();
            }
            catch (Exception ex)
            {
                As.LogTableInsert("GetAllergiaTetel", "SelectBETEG_ALLERGIA", ex.Message, kezelo);
                // A failed query is logged and rethrown, so it is not mistaken for a patient with no allergies.
                throw;
            }
        }

        /// <summary>
        /// Items whose If_allergia is zero or less are skipped, and pairs already stored are not
        /// added again.
        /// </summary>
        public string AllergiaTetelSave(List<AllergiaSave> result, decimal kezelo)
        {
            for (int i = 0; i < result.Count; i++)
            {
                int if_beteg = result[i].If_beteg;
                int if_allergia = result[i].If_allergia;
                if (if_allergia > 0)
                {
                    // Because each add is saved before the next item is checked, a pair listed
                    // twice is inserted once: for (5,3),(5,3) the second check counts 1 and skips
                    // it.
                    if (Db.BETEG_ALLERGIA.Count(x => x.IF_BETEG == if_beteg && x.IF_ALLERGIA == if_allergia) == 0)
                    {
                        try
                        {
                            Db.BETEG_ALLERGIA.Add(new Elojegyzes.Data.Entities.BETEG_ALLERGIA
                            {
                                IF_BETEG = if_beteg,
                                IF_ALLERGIA = if_allergia,
                                FI_KEZELO = kezelo,
                                MODDATUM = DateTime.Now
                            });
                            // Saving per item means pairs saved before a failure stay stored; the
                            // loop stops at the first failure and returns its message.
                            Db.SaveChanges();
                        }
                        catch (Exception ex)
                        {
                            As.LogTableInsert("AllergiaTetelSave", "add", ex.Message, kezelo);
                            return As.N("Nem sikerült a mentés!");
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Deletes every row of the patient and allergen pair; with no matching rows nothing is
        /// removed and "" is returned.
        /// </summary>
        public string BetegAllergiaTetelDel(int beteg, int allergia, decimal kezelo)
        {
            try
            {
                Db.BETEG_ALLERGIA.RemoveRange(Db.BETEG_ALLERGIA.Where(x => x.IF_BETEG == beteg && x.IF_ALLERGIA == allergia));
                Db.SaveChanges();
                return "";
            }
            catch (Exception ex)
            {
                // The inner exception's message is logged when there is one, otherwise the outer
                // message.
                As.LogTableInsert("BetegAllergiaTetelDel", "delete_BETEG_ALLERGIA", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                return As.N("Nem sikerült a törlés!");
            }
        }

        /// <summary>
        /// Null or empty text returns "" and changes nothing; otherwise one row per patient is
        /// created or updated.
        /// </summary>
        public string BetegAllergiaSave(int beteg, string szoveg, decimal kezelo)
        {
            if (szoveg != null)
            {
                if (szoveg != "")
                {
                    bool add = false;
                    if (Db.ALLERGIA_SZOVEG.Count(x => x.IF_BETEG == beteg) == 0)
                    {
                        add = true;
                    }
                    Elojegyzes.Data.Entities.ALLERGIA_SZOVEG record = new Elojegyzes.Data.Entities.ALLERGIA_SZOVEG();
                    if (!add)
                    {
                        // The key is passed as decimal, since Find needs a value of the key
                        // property's type.
                        record = Db.ALLERGIA_SZOVEG.Find((decimal)beteg);
                    }
                    else
                    {
                        record.IF_BETEG = beteg;
                        // CRYPT and TIPUS are set only on a new row; an existing row keeps its
                        // values.
                        record.CRYPT = "AES256";
                        record.TIPUS = "U";
                    }
                    record.SZOVEG = szoveg;
                    // The plain text and the As.EncryptDocument result are both written on every
                    // save.
                    record.SZOVEG_NEW = As.EncryptDocument(szoveg);
                    if (add)
                    {
                        Db.ALLERGIA_SZOVEG.Add(record);
                    }
                    try
                    {
                        Db.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        As.LogTableInsert("BetegAllergiaSave", "save", ex.InnerException == null ? ex.Message : ex.InnerException.Message, kezelo);
                        return As.N("Nem sikerült a mentés!");
                    }
                    return "";
                }
                else
                {
                    return "";
                }
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Releases the slots of every booking with ID_REND_FO equal to id before deleting those
        /// bookings; with no bookings it returns "" and changes nothing.
        /// </summary>
        public string FoglalasDel(int id)
        {
            List<int> idRendList = Db.BETEG_ELOJEGYZETTEK.Where(x => x.ID_REND_FO == id).Select(x => x.ID_REND).ToList();
            HashSet<int> idSet = idRendList.ToHashSet();
            if (idSet.Count > 0)
            {
                string joinSet = string.Join(",", idRendList);
                // For bookings with ID_REND 7 and 9 this builds "UPDATE RENDELESI_NAP SET SZABAD =
                // 1 WHERE ID IN (7,9)".
                string Sql = "UPDATE RENDELESI_NAP SET SZABAD = 1 WHERE ID IN (" + joinSet + ")";
                As.ExecuteSql(Sql);
                // A non-empty As.AltMessage after the update ends the method before any booking is
                // removed.
                if(As.AltMessage != "")
                {
                    return As.AltMessage;
                }
                try
                {
                    var query = Db.BETEG_ELOJEGYZETTEK.Where(x => x.ID_REND_FO == id);
                    Db.BETEG_ELOJEGYZETTEK.RemoveRange(query);
                    Db.SaveChanges();
                }
                catch (Exception ex)
                {
                    As.LogTableInsert("FoglalasDel", "BETEG_ELOJEGYZETTEK törlése", ex.InnerException == null ? ex.Message : ex.InnerException.Message, As.GetKezelo());
                    // The message is stored in As.AltMessage and also returned.
                    return As.AltMessage = As.Cc("Nem asikerült a törlés!");

                }
                return "";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Returns each day of the given date's month at midnight, first to last; a 30-day month
        /// gives 30 entries.
        /// </summary>
        public List<DateTime> GetCalendarDays(DateTime month)
        {
            var days = new List<DateTime>();
            // Building from year and month alone drops the day and time of the argument.
            var first = new DateTime(month.Year, month.Month, 1);
            var lastDay = DateTime.DaysInMonth(month.Year, month.Month);
            for (int i = 0; i < lastDay; i++)
            {
                days.Add(first.AddDays(i));
            }
            return days;
        }
    }
}
