/*
 * Creates the Administrators and ActiveUser identity roles through RoleManager, each only when no
 * role of that name exists yet, so running it again adds nothing. UserSeedService adds its admin
 * account to both of these names.
 */
using Microsoft.AspNetCore.Identity;

namespace Elojegyzes.Data.SeedData;
public class RoleSeedService: IRoleSeedService
{
    private readonly RoleManager<IdentityRole<int>> roleManager;

    public RoleSeedService(
        RoleManager<IdentityRole<int>> roleManager)
    {
        this.roleManager = roleManager;

    }
    public async Task SeedRoleAsync()
    {
        // Admin Szerepkörök 
        if (!(await roleManager.RoleExistsAsync("Administrators")))
        {
            await roleManager.CreateAsync(new IdentityRole<int>
            {
                Name = "Administrators"
            });
        }
        // This is checked on its own, apart from Administrators, so a database that holds only one
        // of the two roles still gets the other.
        if (!(await roleManager.RoleExistsAsync("ActiveUser")))
        {
            await roleManager.CreateAsync(new IdentityRole<int>
            {
                Name = "ActiveUser"
            });
        }
    }
}
