namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Always returns 0 without reading any argument.
        /// </summary>
        public int FogBnoToltes(int Id, bool Alap, int beavfog, int hist)
        {
            return 0;
        }
        /// <summary>
        /// Likewise always returns 0.
        /// </summary>
        public int FogBnoTerkat(int hist, string terkat)
        {
            return 0;
        }
    }
}
