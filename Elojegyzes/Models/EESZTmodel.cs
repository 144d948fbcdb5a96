/*
 * Declares login data: an RSS item record, a record of stored credentials and token keyed by a
 * decimal id, and a class nesting both with an error text.
 */
namespace Elojegyzes.Models
{
    public record EesztRssRec(DateTime? PublishDate, string Link, string Title, string Summary);
    public record EesztLoginKezeloAdatok(decimal Id_kezelo, string EesztUser, string EesztPass, string EesztPassMent, string EesztToken);
    public class EESZTmodel
    {


    }
    public class EesztLoginClass
    {
        public EesztLoginclass Eesztloginclass { get; set; }
        /// <summary>
        /// Reached through the outer Eesztloginclass property; its name differs from the outer
        /// class only by letter case.
        /// </summary>
        public class EesztLoginclass
        {
            public List<EesztRssRec> Eesztrss { get; set; }
            public EesztLoginKezeloAdatok eesztLoginKezeloAdatok { get; set; }
            public string Error { get; set; }
        }

    }
    public record EesztLoginRec(string User, string Pwd, string Token);
    /// <summary>
    /// Primary-constructor values seed settable properties, so unlike EesztLoginRec these can
    /// change after construction.
    /// </summary>
    public class EesztloginJs(string User, string Pwd, string Token)
    {
        public string User { get; set; } = User;
        public string Pwd { get; set; } = Pwd;
        public string Token { get; set; } = Token;
    }

}
