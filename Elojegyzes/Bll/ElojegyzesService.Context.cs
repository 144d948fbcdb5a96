using Elojegyzes.Data;
using static Elojegyzes.Models.Model;
using Microsoft.EntityFrameworkCore;

namespace Elojegyzes.Bll
{
    /// <summary>
    /// Alkalmazásszintű műveleteket valósít meg; az adatbázis-hozzáférést az <see cref="EloDbContext"/> végzi.
    /// </summary>
    public partial class ElojegyzesService
    {
        private readonly AdminService As;
        /// <summary>
        /// Get-only, so every partial file shares one context for the service's lifetime.
        /// </summary>
        public EloDbContext Db { get; }
    }
}
