namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// LOGTABLE line for the signed-in staff member (session idkezelo, 0 before sign-in): the
        /// form the sign-in page calls, without the staff id. Written as the four-argument form
        /// writes it, without its lookup of a 0 in the session, which has no idkezelo before sign-in.
        /// </summary>
        public string LogTableInsert(string action, string info, string error)
        {
            db.ChangeTracker.Clear();
            return LogTableInsert(new LogInsert(action, info, error, GetKezelo()));
        }
    }
}
