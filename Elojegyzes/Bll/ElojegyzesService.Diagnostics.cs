namespace Elojegyzes.Bll
{
    public partial class ElojegyzesService
    {
        /// <summary>
        /// Deletes one dental procedure (FOG_BEAVATK id); an id with no row deletes nothing. A
        /// failure is logged, not thrown.
        /// </summary>
        public void DeleteFogBeavatkSingle(int Id)
        {
            try
            {
                Db.FOG_BEAVATK.RemoveRange(Db.FOG_BEAVATK.Where(x => x.ID_FOG_BEAVATK == Id));
                Db.SaveChanges();
            }
            catch (Exception ex)
            {
                As.LogTableInsert(nameof(DeleteFogBeavatkSingle), "delete", ex.InnerException?.Message ?? ex.Message, As.GetKezelo());
            }
        } 
    }
}
