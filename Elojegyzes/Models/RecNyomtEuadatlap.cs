/*
 * Holds three strings, each copied from the constructor argument of the same name and still
 * settable afterwards. It has no parameterless constructor, so all three values must be passed
 * when it is created.
 */
namespace Elojegyzes.Models
{
    public class RecNyomtEuadatlap
    {
        public RecNyomtEuadatlap(string ls_allamp,
                                 string ls_euny,
                                 string ls_bizt)
        {
            this.ls_allamp = ls_allamp;
            this.ls_euny = ls_euny;
            this.ls_bizt = ls_bizt;
        }

        public string ls_allamp { get; set; }
        public string ls_euny { get; set; }
        public string ls_bizt { get; set; }
    }
}
