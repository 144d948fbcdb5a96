/*
 * Holds two strings and three nullable decimals, each copied from the constructor argument of the
 * same name and settable later. A null decimal stays distinct from 0.
 */
namespace Elojegyzes.Models
{
    public class RecNyomtPuphaSeged
    {
        public RecNyomtPuphaSeged(string TTT,
                                  string NincheLeiras,
                                  decimal? kiszmeny,
                                  decimal? Fab,
                                  decimal? Id_gyogysz)
        {
            this.TTT = TTT;
            this.NincheLeiras = NincheLeiras;
            this.kiszmeny = kiszmeny;
            this.Fab = Fab;
            this.Id_gyogysz = Id_gyogysz;
        }

        public string TTT { get; set; }
        public string NincheLeiras { get; set; }
        public decimal? kiszmeny { get; set; }
        public decimal? Fab { get; set; }
        public decimal? Id_gyogysz { get; set; }
    }
}
