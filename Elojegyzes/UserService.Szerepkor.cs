using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using static Elojegyzes.Models.UserModel;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// The active units a staff member is attached to (EGYSKEZEL), for the role section of the
        /// staff maintenance page; jel tells whether the staff member holds a role in the unit.
        /// Empty list on failure (logged).
        /// </summary>
        public List<GetKezeloEgyseg> GetKezeloEgyseg(int kezelo)
        {
            try
            {
                return (from ek in db.EGYSKEZEL
                        join e in db.EGYSEG on ek.IF_EGYSEG equals e.ID_EGYSEG
                        join k in db.KEZELO on ek.IF_KEZELO equals k.ID_KEZELO
                        where ek.IF_KEZELO == kezelo && e.AKTIVEGYSEG == "I"
                        orderby e.EGYSEGNEV
                        select new GetKezeloEgyseg(k.ID_KEZELO, e.ID_EGYSEG, e.EGYSEGNEV, k.KEZELONEV,
                            db.KEZELOSZEREPKOROK.Any(s => s.FI_KEZELO == kezelo && s.FI_EGYSEG == e.ID_EGYSEG)))
                    .ToList();
            }
            catch (Exception e)
            {
                As.LogTableInsert("GetKezeloEgyseg", "select", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return new List<GetKezeloEgyseg>();
            }
        }

        /// <summary>
        /// Gives the role group to the staff member in each unit of the comma-separated id list
        /// (units where the staff member has it already are left as they are); the signed-in staff
        /// member is the modifier. Returns "" on success, otherwise the message.
        /// </summary>
        public string UjszerepkorToKezeloMore(decimal kezelo, decimal jogcsoport, string egysegek)
        {
            try
            {
                foreach (string id in (egysegek ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    decimal egyseg = decimal.Parse(id);
                    if (db.KEZELOSZEREPKOROK.Any(s => s.FI_KEZELO == kezelo && s.FI_JOGCSOPORT == jogcsoport && s.FI_EGYSEG == egyseg))
                        continue;
                    KEZELOSZEREPKOROK a = new()
                    {
                        FI_KEZELO = kezelo,
                        FI_JOGCSOPORT = jogcsoport,
                        FI_EGYSEG = egyseg,
                        FI_MODOSITO = As.GetKezelo(),
                        DATUM = DateTime.Now
                    };
                    db.KEZELOSZEREPKOROK.Add(a);
                    As.DbLog("KEZELOSZEREPKOROK|" + kezelo, "INSERT", JsonConvert.SerializeObject(a), "UjszerepkorToKezeloMore");
                }
                db.SaveChanges();
                return "";
            }
            catch (Exception e)
            {
                As.LogTableInsert("UjszerepkorToKezeloMore", "insert", e.InnerException?.Message ?? e.Message, As.GetKezelo());
                return As.Cc("Nem sikerült a mentés!");
            }
        }

        /// <summary>
        /// Takes the role group from the staff member in the unit (the counterpart of
        /// UjszerepkorToKezelo); id_kezelo is the signed-in staff member, for the log. Returns "" on
        /// success, otherwise the message.
        /// </summary>
        public string DelszerepkorToKezelo(decimal kezelo, decimal jogcsoport, decimal egyseg, decimal id_kezelo)
        {
            try
            {
                List<KEZELOSZEREPKOROK> lista = db.KEZELOSZEREPKOROK
                    .Where(s => s.FI_KEZELO == kezelo && s.FI_JOGCSOPORT == jogcsoport && s.FI_EGYSEG == egyseg)
                    .ToList();
                db.KEZELOSZEREPKOROK.RemoveRange(lista);
                As.DbLog("KEZELOSZEREPKOROK|" + kezelo, "DELETE", JsonConvert.SerializeObject(lista), "DelszerepkorToKezelo");
                db.SaveChanges();
                return "";
            }
            catch (Exception e)
            {
                As.LogTableInsert("DelszerepkorToKezelo", "delete", e.InnerException?.Message ?? e.Message, id_kezelo);
                return As.Cc("Nem sikerült a törlés!");
            }
        }
    }
}
