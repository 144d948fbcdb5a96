/*
 * Wrapper exposing one nested betegAllergia object with three strings and a list of AllergiaTetel
 * items.
 */
using System.Collections.Generic;

namespace Elojegyzes.Models
{
    public class BetegAllergia
    {
        /// <summary>
        /// Null until assigned, because neither class has a constructor that creates it.
        /// </summary>
        public betegAllergia BetegAllerg { get; set; }

        public class betegAllergia
        {
            public string Szoveg { get; set; }
            public string Betegnev { get; set; }
            public List<AllergiaTetel> Tetel { get; set; }
            public string Ures { get; set; }
        }
    }
}
