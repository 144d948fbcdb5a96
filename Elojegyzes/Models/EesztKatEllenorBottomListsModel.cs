/*
 * Bundles three typed row lists into one model that is passed around as a unit.
 */
using System;
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    public record EesztKatEllenorJobbListRec(DateTime? Datum, string DokumentType, string Nev, string EesztDocId, decimal? Version, string EesztKatId, string Szoveg, decimal? Fi_History, decimal? Fi_Vizsker, DateTime? Torolve, string EgysegNev, decimal? Id_Egyseg);

    /// <summary>
    /// Unlike the right-hand rows, every value here, date and version included, is a plain string.
    /// </summary>
    public record EesztKatEllenorBalListRec(string Datum, string Muvelet, string Status, string Id, string Version, string AttendanceId);

    /// <summary>
    /// No list is initialized, so each property stays null until assigned.
    /// </summary>
    public class KatEllenorBottomListsModel
    {
        public List<EesztKatEllenorKozepsoListRec> KozepsoLista { get; set; }
        public List<EesztKatEllenorJobbListRec> JobbOldaliLista { get; set; }
        public List<EesztKatEllenorBalListRec> BalOldaliLista { get; set; }
    }
}
