/*
 * Carries a single settable string, Kod, in a class with no other members.
 */
namespace Elojegyzes.Models
{
    public class FeszSzemRec
    {
        public string Kod { get; set; }
    }
}
