using Elojegyzes.Data.Entities;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Data.SeedData;

public class JogparSeedService
{

    private readonly EloDbContext _context;

    public JogparSeedService(EloDbContext context)
    {
        _context = context;
    }

    public async Task EnsureJogparsExistAsync()
    {
        try
        {
            foreach (_JOGPAR jogpar in JogparSeedData.RequiredJogpats)
            {
                // A record counts as present only when both IF_MODUL and ID_JOGPAR match a row
                // already in the database.
                // The list holds some pairs twice: one added in this run counts as present too.
                bool exists = _context.Set<_JOGPAR>().Local.Any(j => j.IF_MODUL == jogpar.IF_MODUL && j.ID_JOGPAR == jogpar.ID_JOGPAR)
                    || await _context.Set<_JOGPAR>()
                    .AnyAsync(j => j.IF_MODUL == jogpar.IF_MODUL && j.ID_JOGPAR == jogpar.ID_JOGPAR);
                if (!exists)
                {
                    _context.Set<_JOGPAR>().Add(jogpar);
                }
            }
            // All additions are saved in this one call, so if it throws, the catch swallows the
            // error and none of this run's new records are stored.
            await _context.SaveChangesAsync();
        }
        catch (Exception)
        {
            // Második futtatásnál, ha ezek meg vannak adva emiatt sikertelen lesz a program
        }
    }


}
