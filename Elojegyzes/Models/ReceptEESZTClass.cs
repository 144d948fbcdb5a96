/*
 * Holds three decimal and three string values, each copied from the constructor argument of the
 * same name and settable afterwards. The decimals are non-nullable, so they can never be null.
 */
namespace Elojegyzes.Models
{
    public class ReceptEESZTClass
    {
        /// <summary>
        /// ll_gyogysz and ll_beteg are both decimals and sit next to each other, so passing them in
        /// swapped order still compiles.
        /// </summary>
        public ReceptEESZTClass(decimal ll_history,
                                string ls_tipus,
                                string ls_patika,
                                string ls_eeszt_kuldes,
                                decimal ll_gyogysz,
                                decimal ll_beteg)
        {
            this.ll_history = ll_history;
            this.ls_tipus = ls_tipus;
            this.ls_patika = ls_patika;
            this.ls_eeszt_kuldes = ls_eeszt_kuldes;
            this.ll_gyogysz = ll_gyogysz;
            this.ll_beteg = ll_beteg;
        }

        public decimal ll_history { get; set; }
        public string ls_tipus { get; set; }
        public string ls_patika { get; set; }
        public string ls_eeszt_kuldes { get; set; }
        public decimal ll_gyogysz { get; set; }
        public decimal ll_beteg { get; set; }
    }
}
