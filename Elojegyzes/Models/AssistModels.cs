/*
 * Plain data holders with no logic. EgysegSelectMore carries six values set through its
 * constructor. Egyseg_Select_More wraps a list of those records plus a Tipus string in a nested
 * class. EgysegSelectWithNyomt repeats the same six values and adds a Szures string. Every
 * property has a public setter, so values can still change after construction.
 */
using System.Collections.Generic;
using Elojegyzes.Data.Entities;


namespace Elojegyzes.Models
{
    /// <summary>
    /// Has only an empty constructor and no members.
    /// </summary>
    public class AssistModels
    {
        public AssistModels()
        {

        }


    }

    public class EgysegSelectMore
    {
        /// <summary>
        /// Each parameter shares its property's name, so the this. prefix is what makes each
        /// assignment target the property.
        /// </summary>
        public EgysegSelectMore(decimal Id_egyseg, string Egysegnev, string Rendszertip, string Belsokod, string Jelentokod, bool Jel)
        {
            this.Id_egyseg = Id_egyseg;
            this.Egysegnev = Egysegnev;
            this.Rendszertip = Rendszertip;
            this.Belsokod = Belsokod;
            this.Jelentokod = Jelentokod;
            this.Jel = Jel;
        }

        public decimal Id_egyseg { get; set; }
        public string Egysegnev { get; set; }
        public string Rendszertip { get; set; }
        public string Belsokod { get; set; }
        public string Jelentokod { get; set; }
        public bool Jel { get; set; }

    }

    public class Egyseg_Select_More
    {
        /// <summary>
        /// No constructor creates this, so it stays null until a caller assigns it; the same holds
        /// for the list inside.
        /// </summary>
        public Egyseg_SelectMore egyseg_SelectMore { get; set; }


        public class Egyseg_SelectMore
        {
            public List<EgysegSelectMore> egysegSelectMores { get; set; }
            public string Tipus { get; set; }
        }
    }


    public class EgysegSelectWithNyomt
    {
        /// <summary>
        /// Same six assignments as EgysegSelectMore, plus Szures.
        /// </summary>
        public EgysegSelectWithNyomt(decimal Id_egyseg, string Egysegnev, string Rendszertip, string Belsokod, string Jelentokod, bool Jel, string Szures)
        {
            this.Id_egyseg = Id_egyseg;
            this.Egysegnev = Egysegnev;
            this.Rendszertip = Rendszertip;
            this.Belsokod = Belsokod;
            this.Jelentokod = Jelentokod;
            this.Jel = Jel;
            this.Szures = Szures;
        }

        public decimal Id_egyseg { get; set; }
        public string Egysegnev { get; set; }
        public string Rendszertip { get; set; }
        public string Belsokod { get; set; }
        public string Jelentokod { get; set; }
        public bool Jel { get; set; }

        public string Szures { get; set; }
    }
}
