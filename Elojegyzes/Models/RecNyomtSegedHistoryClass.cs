/*
 * Pairs a decimal with a string, both set through the constructor and settable later.
 */
namespace Elojegyzes.Models
{
    public class RecNyomtSegedHistoryClass
    {
        public RecNyomtSegedHistoryClass(decimal Id_history,
                                         string Histttipus)
        {
            this.Id_history = Id_history;
            // The parameter is spelled Histttipus but the property is Histtipus, so named
            // arguments must use the parameter's spelling.
            Histtipus = Histttipus;
        }

        public decimal Id_history { get; set; }
        public string Histtipus { get; set; }
    }
}
