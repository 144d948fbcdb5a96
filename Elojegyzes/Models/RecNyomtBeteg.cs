/*
 * Declares the same ten values twice, once as a positional record and once as a mutable class
 * whose constructor copies each argument into a property of the same name. The record gives
 * init-only properties, value-based equality and deconstruction, while the class gives settable
 * properties and reference equality. Neither one has a parameterless constructor.
 */
namespace Elojegyzes.Models
{
    /// <summary>
    /// The class below takes its parameters in the same order and with the same types, so a
    /// record's values can be passed across position by position.
    /// </summary>
    public record RecNyomtBeteg(string ls_nev,
                                string ls_irsz,
                                string ls_varos,
                                string ls_cim,
                                string ls_taj,
                                DateTime? ldt_szuldat,
                                string LS_KGY,
                                DateTime? LDT_KGY,
                                string ls_tip,
                                string ls_mas);

    public class RecNyomtBetegClass
    {
        public RecNyomtBetegClass(string ls_nev,
                                  string ls_irsz,
                                  string ls_varos,
                                  string ls_cim,
                                  string ls_taj,
                                  DateTime? ldt_szuldat,
                                  string LS_KGY,
                                  DateTime? LDT_KGY,
                                  string ls_tip,
                                  string ls_mas)
        {
            // Each parameter has the same name as its property, so the this. prefix is what makes
            // the left side the property, and without it the parameter would be assigned to
            // itself.
            this.ls_nev = ls_nev;
            this.ls_irsz = ls_irsz;
            this.ls_varos = ls_varos;
            this.ls_cim = ls_cim;
            this.ls_taj = ls_taj;
            this.ldt_szuldat = ldt_szuldat;
            this.LS_KGY = LS_KGY;
            this.LDT_KGY = LDT_KGY;
            this.ls_tip = ls_tip;
            this.ls_mas = ls_mas;
        }

        public string ls_nev { get; set; }
        public string ls_irsz { get; set; }
        public string ls_varos { get; set; }
        public string ls_cim { get; set; }
        public string ls_taj { get; set; }
        public DateTime? ldt_szuldat { get; set; }
        public string LS_KGY { get; set; }
        public DateTime? LDT_KGY { get; set; }
        public string ls_tip { get; set; }
        public string ls_mas { get; set; }
    }
}
