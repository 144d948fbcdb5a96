/*
 * Declares plain data carriers nested in the partial class Model, with no behavior beyond storing
 * values. Positional records give immutable values compared by content, while the classes pair a
 * constructor that takes every field with settable properties compared by reference. Several types
 * hold the same fields in both forms, so moving data between them means copying each field by
 * hand.
 */
using System;

//Minden átadandó osztályt ide!!!
namespace Elojegyzes.Models
{
    public partial class Model
    {
        /// <summary>
        /// The constructor does nothing, and each data type below is nested, so it can be built
        /// without a Model instance.
        /// </summary>
        public Model()
        {

        }
        /// <summary>
        /// Has the same five fields as EgysegClass, but two records with equal values compare equal
        /// and their properties are init-only.
        /// </summary>
        public record EgysegRecord
        (
            decimal ID_EGYSEG,
            string EGYEGNEV,
            string BELSOKOD,
            string AKTIVEGYSEG,
            string JELENTOKOD
        );
        public class SetMenuszerkClass
        {
            /// <summary>
            /// Every value must be given here; there is no parameterless constructor, though the
            /// properties can be changed afterwards.
            /// </summary>
            public SetMenuszerkClass(string Id, string ParentId, string MenuName, string MenuType, string MenuIcon, string Action, int Sorrend)
            {
                this.Id = Id;
                this.ParentId = ParentId;
                this.MenuName = MenuName;
                this.MenuType = MenuType;
                this.MenuIcon = MenuIcon;
                this.Action = Action;
                this.Sorrend = Sorrend;
            }

            public string Id { get; set; }
            public string ParentId { get; set; }
            public string MenuName { get; set; }
            public string MenuType { get; set; }
            public string MenuIcon { get; set; }
            public string Action { get; set; }
            public int Sorrend { get; set; }
        }
        public class EgysegClass
        {
            /// <summary>
            /// Keeps the argument order of EgysegRecord, so converting one to the other is a
            /// straight field-by-field copy.
            /// </summary>
            public EgysegClass(decimal ID_EGYSEG, string EGYEGNEV, string BELSOKOD, string AKTIVEGYSEG, string JELENTOKOD)
            {
                this.ID_EGYSEG = ID_EGYSEG;
                this.EGYEGNEV = EGYEGNEV;
                this.BELSOKOD = BELSOKOD;
                this.AKTIVEGYSEG = AKTIVEGYSEG;
                this.JELENTOKOD = JELENTOKOD;
            }

            public decimal ID_EGYSEG { get; set; }
            public string EGYEGNEV { get; set; }
            public string BELSOKOD { get; set; }
            public string AKTIVEGYSEG { get; set; }
            public string JELENTOKOD { get; set; }
        }



        /// <summary>
        /// The times are non-nullable DateTime, so an absent time has to be passed as some value.
        /// id_beteg is decimal here but Id_Beteg in BetegListaRec is int, so copying between them
        /// needs an explicit conversion.
        /// </summary>
        public record Proba_Esem
        (
            decimal id_beteg,
            decimal id_history,
            string betegnev,
            DateTime szuldat,
            DateTime erkezsido,
            DateTime tavozasido,
            string Taj
        );
        /// <summary>
        /// Evszam, Honap and Nap arrive as separate strings rather than a DateTime, so any check or
        /// parse happens wherever they are used.
        /// </summary>
        public record BetegSzuresRec
        (
            string Taj,
            string Betegnev,
            string Evszam,
            string Honap,
            string Nap,
            string Email,
            string Tel
        );

        public record BelepesRec
        (
            string Belepokod,
            string Jelszo
        );

        public class BelepesClass
        {
            public BelepesClass(decimal Id_kezelo, string Belepokod, string Kezelonev)
            {
                this.Id_kezelo = Id_kezelo;
                this.Belepokod = Belepokod;
                this.Kezelonev = Kezelonev;
            }

            public decimal Id_kezelo { get; set; }
            public string Belepokod { get; set; }
            public string Kezelonev { get; set; }
        }

        public class BelepesChooseClass
        {
            /// <summary>
            /// Same fields as BelepesClass plus jel; it does not derive from BelepesClass, so
            /// neither type converts to the other.
            /// </summary>
            public BelepesChooseClass(decimal Id_kezelo, string Belepokod, string Kezelonev, bool jel)
            {
                this.Id_kezelo = Id_kezelo;
                this.Belepokod = Belepokod;
                this.Kezelonev = Kezelonev;
                this.jel = jel;
            }

            public decimal Id_kezelo { get; set; }
            public string Belepokod { get; set; }
            public string Kezelonev { get; set; }
            public bool jel { get; set; }
        }
        public partial record BetegListaRec
        (
            string Taj,
            string Betegnev,
            DateTime Szuldat,
            string AnyjaNev,
            string SzulNev,
            string Lakcim,
            string BetegNeme,
            string Tel,
            string Email,
            int Id_Beteg
        );

    }
    }
