/*
 * AdminService is a per-request helper built on the HTTP session, the memory cache, configuration
 * and the EF context. It decodes encrypted values sent in URLs, checks user rights from the
 * session, puts messages into cookies or the session key "altmessage", runs raw SQL, calls a
 * stored procedure, reads and writes the registry and adds rows to LOGTABLE. The SQL helpers do
 * not throw. On failure they log through LogTableInsert and set AltMessage, and the typed GetSQL*
 * wrappers read that property right after GetSqlOne. Every log write first clears the context's
 * change tracker, which affects any unsaved work that shares this context.
 */
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using Elojegyzes.Models;
using static Elojegyzes.Models.Model;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Primitives;
using Microsoft.Win32;
using Newtonsoft.Json;
using System.Collections;
using System.Data;
using System.Data.Common;
using Microsoft.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Elojegyzes
{
	public partial class AdminService
	{
		private readonly EloDbContext db;
		private readonly IHttpContextAccessor httpContextAccessor;
		private readonly IConfiguration config;
		private readonly IServiceProvider _serviceProvider;
		private readonly IWebHostEnvironment env;
		private readonly IMemoryCache memoryCache;

		public string PopupMessage { get; set; }

		public List<SelectListItem> Language { get; set; }

		/// <summary>
		/// Holds the user-facing error of the last GetSqlList, GetSqlOne or ExecuteSql call. Each
		/// of those resets it to "" first, so "" means that call succeeded.
		/// </summary>
		public string AltMessage { get; set; } = "";
		public Dictionary<string, string> Nyelv { get; set; } = new Dictionary<string, string>();
		public Dictionary<string, string> D { get; set; } = new Dictionary<string, string>();

		public AdminService(EloDbContext db, IHttpContextAccessor httpContextAccessor, IConfiguration config, IServiceProvider serviceProvider, IWebHostEnvironment env, IMemoryCache memoryCache)
		{
			this.db = db;
			this.httpContextAccessor = httpContextAccessor;
			this.config = config;
			_serviceProvider = serviceProvider;
			this.env = env;
			this.memoryCache = memoryCache;
		}
		public List<Models.UserModel.GetJogtetelAct> Jogok { get; set; }

		/// <summary>
		/// The decryption key is kept in the memory cache under a key derived from the session id.
		/// "-" means no key is cached, and GetValue treats that as an expired exchange.
		/// </summary>
		public string GetKey()
		{
			string val;
			if (!memoryCache.TryGetValue(AesCryptoJsCompat.CacheKeyFor(httpContextAccessor.HttpContext.Session.Id), out val))
			{
				return "-";
			}
			return val;

		}
		/// <summary>
		/// Turns the URL-safe base64 text back into standard base64 before decrypting. For example,
		/// a 22-character id gives mod 2, so padLen is 2 and "==" is appended; a 24-character id
		/// gives padLen 0.
		/// </summary>
		public string GetValueUrl(string id_, string key)
		{
			id_ = id_.Replace('-', '+');
			id_ = id_.Replace('_', '/');
			int mod = id_.Length % 4;
			int padLen = (4 - mod) % 4; // 0 ha már hossza 4-es többszöröse
			if (padLen > 0)
			{
				id_ = id_ + new string('=', padLen);
			}

			string res = AesCryptoJsCompat.DecryptFromCryptoJs(id_, key, httpContextAccessor.HttpContext.Session.Id, memoryCache);
			// A "-" result from the decrypter is reported to the user as expired communication
			// time through the session's "altmessage", and the caller gets "".
			if (res == "-")
			{
				httpContextAccessor.HttpContext.Session.SetString("altmessage", Cc("Lejárt a kommunikációs idő! Próbálja újra!"));
				return "";
			}
			return res;
		}
		public decimal? GetValue(string id_ = "", string key = "")
		{
			// Any character outside letters, digits and "-", "=", "_" rejects the value silently
			// with 0 and sets no message.
			if (!id_.All(c => char.IsLetterOrDigit(c) || c == '-' || c == '=' || c == '_'))
			{
				return 0;
			}
			// The script sends the URL-safe form of the base64 text (the check above allows only it).
			id_ = id_.Replace('-', '+').Replace('_', '/');
			// The key check comes before the empty-id check, so a missing key returns 0 without
			// setting the expiry message.
			if (key == "-")
			{
				return 0;
			}
			else if (id_ == "")
			{
				httpContextAccessor.HttpContext.Session.SetString("altmessage", Cc("Lejárt a kommunikációs idő! Próbálja újra!"));
				return 0;
			}
			// The '=' padding may be left off, as AesCryptoJsCompat.EncryptToCryptoJs leaves it off.
			id_ = id_ + new string('=', (4 - id_.Length % 4) % 4);
			var res = AesCryptoJsCompat.DecryptFromCryptoJs(id_, key, httpContextAccessor.HttpContext.Session.Id, memoryCache);
			if (res == "-")
			{
				httpContextAccessor.HttpContext.Session.SetString("altmessage", Cc("Lejárt a kommunikációs idő! Próbálja újra!"));
				return 0;
			}
			// Only reached with a real decrypted text, which must be decimal text; anything else
			// makes decimal.Parse throw to the caller.
			return decimal.Parse(res);
		}

		public string Cc(string ertek)
		{
			return N(ertek);
		}

		public void SetCookie(string cookie, string value)
		{
			httpContextAccessor.HttpContext.Response.Cookies.Append(cookie, value);
		}

		/// <summary>
		/// ellenorzi, hogy a user rendelkezik-e a funkcio jogaval
		/// </summary>
		/// <param name="jog"></param>
		/// <param name="uzenet"></param>
		/// <returns>true ha van joga</returns>
		public bool GetJogok(string jog, bool uzenet = false)
		{
			// The rights list is kept in the session as JSON under "kezelojogfull". When it is
			// absent, nothing is logged and only the optional message is set.
			var cookie = httpContextAccessor.HttpContext.Session.GetString("kezelojogfull");
			
			if (cookie == null)
			{
				if (uzenet)
				{
					var msg = "Nincs joga a funkcióhoz!";
					if (config.GetValue<bool>("DetailedErrorMessages:ShowMissingPermissions", env.IsDevelopment()))
					{
						msg += $" (Hiányzó jog(ok): {string.Join(", ", jog)})";
					}
					httpContextAccessor.HttpContext.Session.SetString("altmessage", msg);
				}
				return false;
			}
			// Deserialized on every call and kept in Jogok, so the property reflects the last
			// check made.
			Jogok = JsonConvert.DeserializeObject<List<Models.UserModel.GetJogtetelAct>>(cookie);
			if (Jogok.Count(t => t.kod == jog) == 0)
			{
				// When the code is not in the list, GetJogokRoot can still grant access; only
				// after that does the miss count as denied.
				if (GetJogokRoot()) return true;
				var msg = "Nincs joga a funkcióhoz!";
				if (uzenet)
				{
					if (config.GetValue<bool>("DetailedErrorMessages:ShowMissingPermissions", env.IsDevelopment()))
					{
						msg += $" (Hiányzó jog(ok): {string.Join(", ", jog)})";
					}
					httpContextAccessor.HttpContext.Session.SetString("altmessage", msg);
				}
				// The miss is logged whether or not uzenet asked for a user message. The session
				// message has already been stored, so appending to msg here changes only the
				// logged text.
				LogTableInsert("Hiányzó jog", GetKezelo().ToString(), msg += $" (Hiányzó jog(ok): {string.Join(", ", jog)})", GetKezelo());// ITT KEZELI LE
				return false;
			}
			return true;
		}

		/// <summary>
		/// ellenorzi, hogy a user rendelkezik-e a funkcio jogaval
		/// </summary>
		/// <param name="jogok">listabol barmelyik jog eleg lesz</param>
		/// <param name="uzenet"></param>
		/// <returns>true ha van joga</returns>
		public bool GetJogok(IEnumerable<string> jogok, bool uzenet = false)
		{
			
			// Each code is checked with uzenet false, so no per-item message is shown. When the
			// rights list exists, each missing code is still logged by the single-code overload
			// before the combined entry below.
			foreach(var item in jogok)
			{ 
				if (GetJogok(item)) return true;
			}
			var msg = "Nincs joga a funkcióhoz!";
			if (uzenet)
			{
				if (config.GetValue<bool>("DetailedErrorMessages:ShowMissingPermissions", env.IsDevelopment()))
				{
					msg += $" (Hiányzó jog(ok): {string.Join(", ", jogok)})";
				}
				httpContextAccessor.HttpContext.Session.SetString("altmessage", msg);
			}
			LogTableInsert("Hiányzó jog", GetKezelo().ToString(), msg += $" (Hiányzó jog(ok): {string.Join(", ", jogok)})", GetKezelo());// ITT KEZELI LE
			return false;
		}
		/// <summary>
		/// visszaadja a user jogait
		/// </summary>
		/// <returns></returns>
		public List<Models.UserModel.GetJogtetelAct> GetJogok()
		{
			// Unlike the single-code check, a missing rights list here always sets the session
			// message and returns null rather than an empty list.
			var val = httpContextAccessor.HttpContext.Session.GetString("kezelojogfull");
			if (val == null)
			{
				var msg = "Nincs joga a funkcióhoz!";
				if (config.GetValue<bool>("DetailedErrorMessages:ShowMissingPermissions", env.IsDevelopment()))
				{
					msg += $" (Hiányzó jog(ok): {string.Join(", ", "GetJogtetelAct")})";
				}
				httpContextAccessor.HttpContext.Session.SetString("altmessage", msg);
				return null;
			}
			else
			{
				Jogok = JsonConvert.DeserializeObject<List<Models.UserModel.GetJogtetelAct>>(val);
			}
			return Jogok;
		}
		/// <summary>
		/// visszaadja a user kódját
		/// </summary>
		/// <returns></returns>
		public decimal GetKezelo()
		{
			// Returns 0 both when there is no HttpContext (outside a request) and when no user id
			// is stored in the session.
			if (httpContextAccessor.HttpContext?.Session.GetInt32("idkezelo") == null)
			{
				return 0;
			}
			return (decimal)httpContextAccessor.HttpContext.Session.GetInt32("idkezelo");
		}
		/// <summary>
		/// felugro uzenet
		/// </summary>
		/// <param name="uzenet"></param>
		public void SetPopmessage(string uzenet)
		{
			// HttpOnly is false so page scripts can read the popup text from the cookie. The text
			// is stored as given, while SetPop passes it through Cc first.
			httpContextAccessor.HttpContext.Response.Cookies.Append("popmessage", uzenet, new Microsoft.AspNetCore.Http.CookieOptions { HttpOnly = false });
		}
		public void SetPop(string uzenet)
		{
			uzenet = Cc(uzenet);
			httpContextAccessor.HttpContext.Response.Cookies.Append("popmessage", uzenet, new Microsoft.AspNetCore.Http.CookieOptions { HttpOnly = false });
		}
		public void SetMessage(string code, string uzenet)
		{
			httpContextAccessor.HttpContext.Response.Cookies.Append(code, uzenet, new Microsoft.AspNetCore.Http.CookieOptions { HttpOnly = false });
		}
		public List<T> GetSqlList<T>(string sql)
		{
			AltMessage = "";
			// The factory gets no arguments, so the whole text is sent as SQL without parameters;
			// any values must already be in the text.
			FormattableString f_sql = FormattableStringFactory.Create(sql);
			try
			{
				return db.Database.SqlQuery<T>(f_sql).ToList();

			}
			catch (Exception ex)
			{
				// The inner exception is preferred because it usually carries the database's
				// message. The caller gets null and a non-empty AltMessage.
				LogTableInsert("GetSqlList", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
				AltMessage = Cc("nem sikerült a lekérés");
			}
			return null;
		}
		public T GetSqlOne<T>(string sql)
		{
			AltMessage = "";
			FormattableString f_sql = FormattableStringFactory.Create(sql);
			try
			{
				// SingleOrDefault gives default(T) for no row, but more than one row throws, which
				// lands in the catch and sets AltMessage.
				return db.Database.SqlQuery<T>(f_sql).SingleOrDefault();
			}
			catch (Exception e)
			{
				LogTableInsert("GetSqlOne", "select", e.InnerException == null ? e.Message : e.InnerException.Message, GetKezelo());
				AltMessage = Cc("nem sikerült a lekérés");
			}
			return default(T);
		}

		public int ExecuteSql(string sql)
		{
			AltMessage = "";
			FormattableString f_sql = FormattableStringFactory.Create(sql);
			int num;
			try
			{
				num = db.Database.ExecuteSql(f_sql);
			}
			catch (Exception e)
			{
				LogTableInsert("ExecuteSql", "select", (e.InnerException == null) ? e.Message : e.InnerException.Message, GetKezelo());
				AltMessage = Cc("nem sikerült a lekérés");
				// -1 marks failure, distinct from a real affected-row count of 0 or more.
				return -1;
			}
			return num;
		}
		/// <summary>
		/// Taj csere jelentkezes
		/// </summary>
		/// <param name="tajcsereRec"></param>
		/// <returns>hiba</returns>
		public string TajStoredP(TajcsereRec tajcsereRec)
		{
			try
			{
				// The context's own connection, so it is not disposed here.
				DbConnection cn = db.Database.GetDbConnection();
				if (cn.State != ConnectionState.Open)
				{
					cn.Open();
				}
				using DbCommand cmd = cn.CreateCommand();
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.CommandText = "sp_TajcsereStart"; //TAJCSERE

				var inputToWordList = cmd.CreateParameter();
				inputToWordList.ParameterName = "@id_old";
				inputToWordList.DbType = DbType.Int64;
				inputToWordList.Value = tajcsereRec.OldId;
				cmd.Parameters.Add(inputToWordList);

				inputToWordList = cmd.CreateParameter();
				inputToWordList.ParameterName = "@id_new";
				inputToWordList.DbType = DbType.Int64;
				inputToWordList.Value = tajcsereRec.NewId;
				cmd.Parameters.Add(inputToWordList);

				inputToWordList = cmd.CreateParameter();
				inputToWordList.ParameterName = "@taj_old";
				inputToWordList.DbType = DbType.String;
				inputToWordList.Value = tajcsereRec.OldTaj;
				cmd.Parameters.Add(inputToWordList);

				inputToWordList = cmd.CreateParameter();
				inputToWordList.ParameterName = "@taj_new";
				inputToWordList.DbType = DbType.String;
				inputToWordList.Value = tajcsereRec.Newtaj;
				cmd.Parameters.Add(inputToWordList);

				inputToWordList = cmd.CreateParameter();
				inputToWordList.ParameterName = "@kezelo";
				inputToWordList.DbType = DbType.Int64;
				inputToWordList.Value = tajcsereRec.Orvos;
				cmd.Parameters.Add(inputToWordList);

				inputToWordList = cmd.CreateParameter();
				inputToWordList.ParameterName = "@egyseg";
				inputToWordList.DbType = DbType.Int64;
				inputToWordList.Value = tajcsereRec.Egyseg;
				cmd.Parameters.Add(inputToWordList);


				using (DbDataReader dbDataReader = cmd.ExecuteReader())
				{
					if (dbDataReader.HasRows)
					{
						while (dbDataReader.Read())
						{
							// The first row whose first column is not NULL decides the result. No
							// rows, or only NULL values, fall through to the generic failure text.
							// A non-string first column makes GetString throw, which is caught
							// below.
							if (!dbDataReader.IsDBNull(0))
							{
								return dbDataReader.GetString(0);
							}
						}
					}
				}
				return Cc("Nem sikerült a művelet!");
			}
			catch (DbUpdateException ex1)
			{
				LogTableInsert("TajStoredP", "select", ex1.InnerException == null ? ex1.Message : ex1.InnerException.Message, GetKezelo());
				return Cc("Nem sikerült a művelet!");
			}
			catch (Exception ex)
			{
				LogTableInsert("TajStoredP", "select", ex.InnerException == null ? ex.Message : ex.InnerException.Message, GetKezelo());
				return Cc("Nem sikerült a művelet!");
			}
		}

		public long? GetSQLLong(string sql)
		{
			IdClass _id = new IdClass() { Id = 0 };
			_id = GetSqlOne<IdClass>(sql);
			// Both a failed query and a query that returned no row give null; AltMessage tells the
			// two apart.
			if (AltMessage == "") return _id?.Id;
			return null;
		}
		public int? GetSQLInt(string sql)
		{
			IdClass _id = GetSqlOne<IdClass>(sql);
			if (AltMessage == "") return _id?.Id;
			return null;
		}
		public decimal? GetSQLDec(string sql)
		{
			GetNumberRec num = GetSqlOne<GetNumberRec>(sql);
			if (AltMessage == "") return num?.Ertek;
			return null;
		}
		public DateTime? GetSQLDateTime(string sql)
		{
			DtClass dt = GetSqlOne<DtClass>(sql);
			if (AltMessage == "") return dt?.Dt;
			return null;
		}
		public string GetSQLString(string sql)
		{
			GetStringClass str = GetSqlOne<GetStringClass>(sql);
			if (AltMessage == "") return str?.Ertek;
			return null;
		}
		public string SetRegistry(string kulcs, string ertek)
		{
			// The value named kulcs is written straight under HKCU\SOFTWARE, not under a subkey.
			Registry.CurrentUser.CreateSubKey("SOFTWARE").SetValue(kulcs, ertek);
			return ""; //ok
		}
		public string GetRegistry(string fo_kulcs, string kulcs)
		{
			// fo_kulcs is appended with no separator, so it must start with a backslash to name a
			// subkey, e.g. "\App" gives "SOFTWARE\App".
			RegistryKey subKey = Registry.CurrentUser.OpenSubKey("SOFTWARE" + fo_kulcs);
			if (subKey != null)
			{
				try
				{
					if (subKey.GetValue(kulcs) != null)
					{
						// Commas become dots so a stored "1,5" comes back as "1.5".
						string ertek = subKey.GetValue(kulcs).ToString().Replace(",", ".");
						subKey.Close();
						return ertek;
					}
					// "1" is returned for a missing subkey, a missing value, or a null-reference
					// failure, so callers cannot tell these from a stored "1".
					return "1";
				}
				catch (NullReferenceException)
				{
					return "1";
				}
			}
			return "1";
		}

		public string LogTableInsert(string action, string info, string error, decimal kezelo)
		{
			// A 0 user id is replaced with the session user, which is itself 0 outside a request.
			if (kezelo == 0) kezelo = GetKezelo();
			LogInsert lnew = new LogInsert(action, info, error, kezelo);

			// Clearing drops every pending tracked change on the shared context, such as entities
			// from a SaveChanges that just failed. The following save then writes only the log
			// row.
			db.ChangeTracker.Clear();
			return LogTableInsert(lnew);
		}

		/// <summary>
		/// Called directly, this overload does not clear the tracker, so its SaveChanges also saves
		/// any other pending changes on the context.
		/// </summary>
		public string LogTableInsert(LogInsert l)
		{
			// Log model létrehozása
			LOGTABLE log = new LOGTABLE
			{
				ACTION = l.Action,
				INFO = l.Info,
				ERROR = l.Error,
				KEZELO = l.Kezelo,
				DATUM = DateTime.Now
			};

			// Hozzáadás a DbContext-hez
			db.LOGTABLE.Add(log);

			try
			{
				// Megpróbáljuk elmenteni a változásokat az adatbázisba
				db.SaveChanges();
				return "";
			}
			catch (Exception)
			{
				// A failed log write is not rethrown; the caller gets the Cc text of
				// "logolasihiba" and the row is not stored.
				return Cc("logolasihiba");
			}
		}

		private void WriteToFileOnError(LogInsert l, Exception ex)
		{
			try
			{
				// Determine log file path from configuration or use default
				var logFilename = config?.GetValue<string>("Logging:LogFilePath", "Logs/application_{0:yyyyMMdd}.log") ?? "Logs/application_{0:yyyyMMdd}.log";
				var path = String.Format(logFilename, DateTime.Now);
				var dir = System.IO.Path.GetDirectoryName(path);
				// A path with no folder part gives an empty directory name, which is skipped, so
				// the file goes to the current working directory.
				if (!string.IsNullOrEmpty(dir) && !System.IO.Directory.Exists(dir))
				{
					System.IO.Directory.CreateDirectory(dir);
				}

				var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [ERROR] DB Insert Failed | ACTION: {l.Action} | INFO: {l.Info} | ERROR: {l.Error} | KEZELO: {l.Kezelo} | EXCEPTION: {ex.Message}{Environment.NewLine}Stack: {ex.StackTrace}{Environment.NewLine}";
				System.IO.File.AppendAllText(path, line);
			}
			catch
			{
				// ignore file logging errors
			}
		}

		private void WriteToFileIfEnabled(LogInsert l)
		{
			// Only the exact string "true" enables file logging, so "True" or a missing setting
			// leaves it off.
			if (config.GetValue<string>("WriteToFile", "") != "true") return;
			try
			{
				// Determine log file path from configuration or use default
				var logFilename = config.GetValue<string>("Logging:LogFilePath", "Logs/application_{0:yyyyMMdd}.log");
				var path = String.Format(logFilename, DateTime.Now);
				var dir = System.IO.Path.GetDirectoryName(path);
				if (!System.IO.Directory.Exists(dir))
				{
					System.IO.Directory.CreateDirectory(dir);
				}

				var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} | ACTION: {l.Action} | INFO: {l.Info} | ERROR: {l.Error} | KEZELO: {l.Kezelo}{Environment.NewLine}";
				System.IO.File.AppendAllText(path, line);
			}
			catch
			{
				// ignore file logging errors
			}
		}

		public async Task<string> LogTableInsertAsync(string action, string info, string error, decimal kezelo)
		{
			if (kezelo == 0) kezelo = GetKezelo();
			LogInsert lnew = new LogInsert(action, info, error, kezelo);
			// Same as the synchronous version: the tracker is cleared so that the log save writes
			// only this row.
			db.ChangeTracker.Clear();
			return await LogTableInsertAsync(lnew);
		}

		public async Task<string> LogTableInsertAsync(LogInsert l)
		{
			// Log model létrehozása
			LOGTABLE log = new LOGTABLE
			{
				ACTION = l.Action,
				INFO = l.Info,
				ERROR = l.Error,
				KEZELO = l.Kezelo,
				DATUM = DateTime.Now
			};

			// Hozzáadás a DbContext-hez
			await db.LOGTABLE.AddAsync(log);

			try
			{
				// Megpróbáljuk elmenteni a változásokat az adatbázisba
				await db.SaveChangesAsync();
				return "";
			}
			catch (Exception)
			{
				return Cc("logolasihiba");
			}
		}

	}
}
