namespace Elojegyzes.Models.Fesz
{
    /// <summary>
    /// The daily patient list of FESZ/FeszMindenBeteg (partial _NapiBetegLista): the visits of the
    /// day (FESZService.GetNapiBetegLista) and the day shown above them.
    /// </summary>
    public class NapiBetegClass
    {
        public List<NapiBetegRec> NapiBetegek { get; set; }
        public DateTime SearchDatum { get; set; }
    }

    /// <summary>
    /// One visit of the daily list: visit and patient ids, arrival and leaving time, the patient's
    /// TAJ, name and birth date, examination type, doctor, employer and closed flag (HISTLEZARVA).
    /// </summary>
    public record NapiBetegRec(decimal Id_history, decimal Id_beteg, DateTime Erkezesido, DateTime? Tavozasido, string Taj,
        string Betegnev, DateTime? Szuldat, string Vizsgalat, string Orvos, string Munkaado, string Lezarva);
}
