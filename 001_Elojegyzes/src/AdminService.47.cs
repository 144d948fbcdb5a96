namespace Elojegyzes
{
    public partial class AdminService
    {
        /// <summary>
        /// LOGTABLE line for the signed-in staff member (session idkezelo, 0 before sign-in): the
        /// form the sign-in page calls, without the staff id.
        /// </summary>
        public string LogTableInsert(string action, string info, string error)
        {
            return LogTableInsert(action, info, error, GetKezelo());
        }
    }
}
