/*
 * Two mutable classes hold the same nine menu-item values, and MenuszerkJelClass adds a bool jel.
 * Each constructor copies its arguments one-to-one into same-named properties. These are classes,
 * not records, so two instances with equal values are still unequal under Equals. Their properties
 * stay settable after construction.
 */
namespace Elojegyzes.Bll
{
    public class MenuszerkClass
    {
        /// <summary>
        /// The parameters share the property names, so the this. prefix makes each assignment reach
        /// the property. Without it, the parameter would be assigned to itself, leaving strings
        /// null and Sorrend 0.
        /// </summary>
        public MenuszerkClass(string Id, string ParentId, string MenuName, string MenuType, string MenuIcon, string Action, int Sorrend, string Tipus, string Modul)
        {
            this.Id = Id;
            this.ParentId = ParentId;
            this.MenuName = MenuName;
            this.MenuType = MenuType;
            this.MenuIcon = MenuIcon;
            this.Action = Action;
            this.Sorrend = Sorrend;
            this.Tipus = Tipus;
            this.Modul = Modul;
        }

        public string Id { get; set; }
        public string ParentId { get; set; }
        public string MenuName { get; set; }
        public string MenuType { get; set; }
        public string MenuIcon { get; set; }
        public string Action { get; set; }
        /// <summary>
        /// Sorrend is the only non-string field, so comparing or sorting by it is numeric (2 comes
        /// before 10), unlike the string Id.
        /// </summary>
        public int Sorrend { get; set; }
        public string Tipus { get; set; }
        public string Modul { get; set; }
    }

    public class MenuszerkJelClass
    {
        /// <summary>
        /// Copies every argument the same way as the MenuszerkClass constructor and adds jel. No
        /// value is checked or defaulted, so null strings pass straight through.
        /// </summary>
        public MenuszerkJelClass(string Id, string ParentId, string MenuName, string MenuType, string MenuIcon, string Action, int Sorrend, string Tipus, string Modul, bool jel)
        {
            this.Id = Id;
            this.ParentId = ParentId;
            this.MenuName = MenuName;
            this.MenuType = MenuType;
            this.MenuIcon = MenuIcon;
            this.Action = Action;
            this.Sorrend = Sorrend;
            this.Tipus = Tipus;
            this.Modul = Modul;
            this.jel = jel;
        }

        public string Id { get; set; }
        public string ParentId { get; set; }
        public string MenuName { get; set; }
        public string MenuType { get; set; }
        public string MenuIcon { get; set; }
        public string Action { get; set; }
        public int Sorrend { get; set; }
        public string Tipus { get; set; }
        public string Modul { get; set; }
        public bool jel { get; set; }
    }

}
