/*
 * Collects 29 values in a single object through one constructor that copies each argument into the
 * property of the same name. All of them stay settable afterwards. Most are strings, so callers
 * convert and format values before construction. Only the numeric and date members use nullable
 * value types, which lets null stand apart from 0 or a real date.
 */
namespace Elojegyzes.Models
{
    public class RecNyomtParamClass
    {
        /// <summary>
        /// Many parameters of the same type sit next to each other, so swapping two string
        /// arguments still compiles, and named arguments make the mapping visible at call sites.
        /// </summary>
        public RecNyomtParamClass(string ls_nev,
                                  string lakcim,
                                  string szuldat,
                                  string taj,
                                  string ls_datum,
                                  string Naploszam,
                                  string ls_jog,
                                  string ls_hely,
                                  string ls_dozis,
                                  int? li_db,
                                  string magi,
                                  decimal? il_history,
                                  string ls_kgy,
                                  DateTime? ldt_kgy,
                                  string ls_allamp,
                                  string ls_euny,
                                  string ls_bizt,
                                  string lb_eu,
                                  DateTime? ldt_now,
                                  string ttt,
                                  string tobb30,
                                  string semmi23,
                                  decimal? fi_szakvelemeny,
                                  string ls_bno,
                                  string szakv_pecset,
                                  DateTime? szakv_datum,
                                  string oep_iso,
                                  string csomagolas,
                                  string ls_eu)
        {
            // The assignments mirror the parameter list one to one, and the this. prefix is needed
            // because every parameter shares its property's name.
            this.ls_nev = ls_nev;
            this.lakcim = lakcim;
            this.szuldat = szuldat;
            this.taj = taj;
            this.ls_datum = ls_datum;
            this.Naploszam = Naploszam;
            this.ls_jog = ls_jog;
            this.ls_hely = ls_hely;
            this.ls_dozis = ls_dozis;
            this.li_db = li_db;
            this.magi = magi;
            this.il_history = il_history;
            this.ls_kgy = ls_kgy;
            this.ldt_kgy = ldt_kgy;
            this.ls_allamp = ls_allamp;
            this.ls_euny = ls_euny;
            this.ls_bizt = ls_bizt;
            this.lb_eu = lb_eu;
            this.ldt_now = ldt_now;
            this.ttt = ttt;
            this.tobb30 = tobb30;
            this.semmi23 = semmi23;
            this.fi_szakvelemeny = fi_szakvelemeny;
            this.ls_bno = ls_bno;
            this.szakv_pecset = szakv_pecset;
            this.szakv_datum = szakv_datum;
            this.oep_iso = oep_iso;
            this.csomagolas = csomagolas;
            this.ls_eu = ls_eu;
        }

        public string ls_nev { get; set; }
        public string lakcim { get; set; }
        public string szuldat { get; set; }
        public string taj { get; set; }
        public string ls_datum { get; set; }
        public string Naploszam { get; set; }
        public string ls_jog { get; set; }
        public string ls_hely { get; set; }
        public string ls_dozis { get; set; }
        /// <summary>
        /// li_db, il_history, ldt_kgy, ldt_now, fi_szakvelemeny and szakv_datum are the only
        /// members that are nullable value types, and each of them can hold null.
        /// </summary>
        public int? li_db { get; set; }
        public string magi { get; set; }
        public decimal? il_history { get; set; }
        /// <summary>
        /// ls_kgy and ldt_kgy match LS_KGY and LDT_KGY in RecNyomtBeteg by type and by name apart
        /// from case. The next three strings match RecNyomtEuadatlap exactly, so values from those
        /// objects can be passed straight in.
        /// </summary>
        public string ls_kgy { get; set; }
        public DateTime? ldt_kgy { get; set; }
        public string ls_allamp { get; set; }
        public string ls_euny { get; set; }
        public string ls_bizt { get; set; }
        public string lb_eu { get; set; }
        public DateTime? ldt_now { get; set; }
        public string ttt { get; set; }
        public string tobb30 { get; set; }
        public string semmi23 { get; set; }
        public decimal? fi_szakvelemeny { get; set; }
        public string ls_bno { get; set; }
        public string szakv_pecset { get; set; }
        public DateTime? szakv_datum { get; set; }
        public string oep_iso { get; set; }
        public string csomagolas { get; set; }
        public string ls_eu { get; set; }
    }
}
