namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Has an empty body, so calling it changes no data.
        /// </summary>
        public void DeleteFogBeavatkSingle(int Id)
        {

        } 
    }
}
