/*
 * Two transfer types: a path and file pair, and a request.
 */
namespace Elojegyzes.Models
{
    public class PistonTorzsadatDto
    {
        public string path { get; set; }
        public string file { get; set; }
    }

    public class PistonTorzsadatRequest
    {
        /// <summary>
        /// Public fields rather than properties; both default to zero.
        /// </summary>
        public decimal idBeteg, idEsem;
        public string suly { get; set; }
        public string magassag { get; set; }
    }
}
