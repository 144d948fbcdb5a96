/*
 * Declares two seeding contracts, one for roles and one for users. Each has a single asynchronous
 * method that takes no arguments and returns only a Task, so the implementations decide what data
 * to seed.
 */
namespace Elojegyzes.Data.SeedData;

public interface IRoleSeedService
{
    Task SeedRoleAsync();
}

public interface IUserSeedService
{
    Task SeedUserAsync();
}
