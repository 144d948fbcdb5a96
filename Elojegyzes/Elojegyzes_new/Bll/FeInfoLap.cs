
/*
 * Mutable container grouping four lists, two of them holding FeInfoLapRec. No list is initialized,
 * so each stays null until assigned.
 */
namespace Elojegyzes_new.Bll;

public class FeInfoLap
{
     public List<MunkavallaloListaTorzsadatMunkakorok> Fe_ListaTorzsadatMunkakorok { get; set; }
    public List<FeInfoLapRec> Alkalmassagi {get; set; }
    public List<FeInfoLapRec> AlkalmassagiList {get; set; }
   
    public List<Elojegyzes.Models.Fesz.ExpozicoClass> Expozicio { get; set; } 

}
