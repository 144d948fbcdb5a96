/*
 * Two shapes of an Id, Code and Name row; the _Sajat variant adds an int Sajat, which reads 0 when
 * not set.
 */
namespace Elojegyzes.Models
{
    public class Prescription_ICDDto
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
    }

    public class Prescription_ICDDto_Sajat
    {
        public int Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }
        
        public int Sajat { get; set; }
    }
}
