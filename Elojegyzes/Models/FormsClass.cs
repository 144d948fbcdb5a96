/*
 * Groups a FormsRec list with two decimal values under one nested formsclass instance.
 */
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    public class FormsClass
    {
        /// <summary>
        /// Null until assigned, like the nested list.
        /// </summary>
        public formsclass Fromclass { get; set; }
        public class formsclass
        {
            public List<FormsRec> FormsRec { get; set; }
            public decimal Beteg { get; set; }
            public decimal History { get; set; }
        }
    }
}
