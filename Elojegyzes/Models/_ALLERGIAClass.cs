/*
 * Mutable pair of a decimal ID_ALLERGIA and an ALLERGNEV string, both supplied through the
 * constructor and settable later.
 */
namespace Elojegyzes.Models
{
    public class _ALLERGIAClass
    {
        public _ALLERGIAClass(decimal ID_ALLERGIA, string ALLERGNEV)
        {
            this.ID_ALLERGIA = ID_ALLERGIA;
            this.ALLERGNEV = ALLERGNEV;
        }

        public decimal ID_ALLERGIA { get; set; }
        public string ALLERGNEV { get; set; }
    }
}
