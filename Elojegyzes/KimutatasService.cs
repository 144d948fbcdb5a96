/*
 * A partial service class whose constructor stores the database context, an AdminService, the HTTP
 * context accessor, configuration and a ProformaServices instance for its other members; Cc hands
 * its argument unchanged to As.N and returns that call's result.
 */
using Elojegyzes.Data;
using Elojegyzes.Models;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using System.Net.Http;
using System.Text.Json;

namespace Elojegyzes;

    public partial class KimutatasService
{
    private readonly EloDbContext db;
    public readonly AdminService As;
    private readonly IHttpContextAccessor httpContextAccessor;
    private readonly IConfiguration config;
    public readonly ProformaServices ps;

    public KimutatasService(EloDbContext db, AdminService As, IHttpContextAccessor httpContextAccessor, IConfiguration config, ProformaServices ps)
    {
        this.db = db;
        this.As = As;
        this.httpContextAccessor = httpContextAccessor;
        this.config = config;
        this.ps = ps;
    }

    public string? Cc(string? ertek)
    {
        return As.N(ertek);
    }
}
