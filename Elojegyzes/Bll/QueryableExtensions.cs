using LinqToDB.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;

namespace Elojegyzes.Bll;

/// <summary>
/// List materialisers used by FESZService.NNSTech.
/// </summary>
public static class QueryableExtensions
{
    /// <summary>
    /// ToListAsync when the query's provider is asynchronous (an EF Core query), plain ToList
    /// otherwise (e.g. a query over an in-memory list), so it never throws for a synchronous source.
    /// </summary>
    public static async Task<List<T>> ToListAsyncSafe<T>(this IQueryable<T> source)
    {
        if (source.Provider is IAsyncQueryProvider)
            return await source.ToListAsync();
        return source.ToList();
    }

    /// <summary>
    /// Runs the query through linq2db (ToListAsyncLinqToDB) over the same EF Core context.
    /// </summary>
    public static Task<List<T>> ToListAsyncL<T>(this IQueryable<T> source)
    {
        return source.ToListAsyncLinqToDB();
    }
}
