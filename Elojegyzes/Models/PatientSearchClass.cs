/*
 * Nests PatientSearch, which carries Recno, Tipus, Honnan, an error string and a BetegSearch_Lista
 * list. Its properties stay null or zero until assigned.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace Elojegyzes.Models
{
    public class PatientSearchClass
    {
        public PatientSearch patientSearch { get; set; }

        public class PatientSearch
        {
            public int Recno { get; set; }
            public string Tipus { get; set; }
            public string Honnan { get; set; }

            public string error { get; set; }
           public  List<BetegSearch_Lista> BetegSearch_Lista { get; set; }
        }
    }
}
