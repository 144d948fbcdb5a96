/*
 * Minimal model pairing an integer id with a name string.
 */
namespace Elojegyzes.Models.Fesz
{
    public class Teszt
    {
        public int id { get; set; }
        public string name { get; set; }
    }
}
