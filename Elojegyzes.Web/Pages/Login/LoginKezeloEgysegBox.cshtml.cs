namespace Elojegyzes.Web.Pages.Login
{
    /// <summary>
    /// The same unit choice as LoginKezeloEgyseg, shown as one button per unit (9 units or fewer).
    /// </summary>
    public class LoginKezeloEgysegBoxModel : LoginKezeloEgysegModel
    {
        public LoginKezeloEgysegBoxModel(UserService us, AdminService As) : base(us, As)
        {
        }
    }
}
