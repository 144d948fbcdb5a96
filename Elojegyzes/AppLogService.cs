using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace Elojegyzes
{
    /// <summary>
    /// Static access to the LOGTABLE log of the current request, for code that holds no AdminService
    /// of its own. It uses the request's AdminService; outside a request nothing is written.
    /// </summary>
    public static class AppLogService
    {
        private static readonly IHttpContextAccessor accessor = new HttpContextAccessor();

        public static string LogTableInsert(string action, string info, string error, decimal kezelo)
        {
            var adminService = accessor.HttpContext?.RequestServices?.GetService<AdminService>();
            return adminService == null ? "" : adminService.LogTableInsert(action, info, error, kezelo);
        }

        public static decimal GetKezelo()
        {
            return accessor.HttpContext?.Session?.GetInt32("idkezelo") ?? 0;
        }
    }
}
