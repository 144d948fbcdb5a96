/*
 * Creates one administrator account when no user holds the Administrators role, then puts it in
 * both the Administrators and ActiveUser roles. If the options require a confirmed account, the
 * new account's email is confirmed straight away. Errors from the creation and from both role
 * assignments are gathered into a single exception.
 */
using Elojegyzes.Data.Entities;
using Microsoft.AspNetCore.Identity;

namespace Elojegyzes.Data.SeedData;
public class UserSeedService : IUserSeedService
{
    public readonly UserManager<Felhasznalo> userManager;

    public UserSeedService(
        UserManager<Felhasznalo> userManager)
    {
        this.userManager = userManager;
    }

    public async Task SeedUserAsync()
    {
        // Létezik e administrátor

        if (!(await userManager.GetUsersInRoleAsync("Administrators")).Any())
        {
            // Létrehozzuk az Admin felhasználót

            Felhasznalo felhasznalo = new Felhasznalo
            {
                UserName = "RootAdmin",
                Email = "rootadmin@mail.example",
                Nev = "RootAdmin",
                SecurityStamp = Guid.NewGuid().ToString()
            };

            // Létrehozzuk magát a felhasználót

            IdentityResult createResult = await userManager.CreateAsync(felhasznalo, "ADMIN_PASSWORD_PLACEHOLDER");

            // When sign-in requires a confirmed account, a token is generated and used at once to
            // confirm the email, so the seeded admin can log in without a mail step.
            if (userManager.Options.SignIn.RequireConfirmedAccount)
            {
                string token = await userManager
                    .GenerateEmailConfirmationTokenAsync(felhasznalo);

                await userManager.ConfirmEmailAsync(felhasznalo, token);

            }

            // Add the user to the admin role 

            IdentityResult addToRoleResult = await userManager.AddToRoleAsync(felhasznalo, "Administrators");
            // Both role calls run even when the creation failed, and all three results are checked
            // together only after this.
            IdentityResult addToRoleResultActiveUser = await userManager.AddToRoleAsync(felhasznalo, "ActiveUser");


            // Nem sikerült e hozzáadni egy felhasználóhoz egy szerepkört
            // Vagy letrehozni a felhasználót
            // Akkor adjuk  vissza a hibát

            if (!createResult.Succeeded || !addToRoleResult.Succeeded || !addToRoleResultActiveUser.Succeeded)
            {
                // The message joins every error description from the three results with commas, in
                // the order creation, Administrators, ActiveUser.
                throw new ApplicationException("Nem sikerült az admin felhasználót megcsinálni." +
                    string.Join(", ", createResult.Errors.Concat(addToRoleResult.Errors).Concat(addToRoleResultActiveUser.Errors).Select(e => e.Description)));
            }


        }
    }
}
