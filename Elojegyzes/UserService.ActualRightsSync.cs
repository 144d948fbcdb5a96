using static Elojegyzes.Models.UserModel;

namespace Elojegyzes
{
    public partial class UserService
    {
        /// <summary>
        /// The rights of the operator's role group (sync form of GetJogtetelActualAsync).
        /// </summary>
        public List<GetJogtetelAct> GetJogtetelActual(int kezelo, int egyseg)
        {
            return GetJogtetelActualAsync(kezelo, egyseg).GetAwaiter().GetResult();
        }
    }
}
