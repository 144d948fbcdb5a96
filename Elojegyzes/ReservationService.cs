/*
 * Calls stored procedures through the EF Core context's database connection to support appointment
 * booking: it lists subunits and doctors, splits a doctor's free slots into morning and afternoon
 * bands, creates a reservation, queues confirmation e-mails and fetches patient documents. Most
 * reads go through ExecuteStoredProcedure or its async twin. These bind an anonymous object's
 * properties or a dictionary's entries as @-named parameters, then map result rows onto T by
 * matching column names to property names, ignoring case. SaveReservation builds its command by
 * hand because it needs output parameters; on success it calls InsertEmail and the injected
 * EmailService. The helpers and SaveReservation open the shared connection when it is closed and
 * never close it. The public list methods turn any exception into a null result.
 */
using System.Data;
using System.Net;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Configuration;
using Microsoft.Data.SqlClient;
using Elojegyzes.Bll;
using Elojegyzes.Models.Reservation;
using Elojegyzes.Data;
using Elojegyzes.Data.Entities;
using System.Data.Common;


namespace Elojegyzes
{
    /// <summary>
    /// Service that sits between callers and the booking stored procedures; it holds no state of
    /// its own beyond the injected dependencies.
    /// </summary>
    public class ReservationService
    {
        /// <summary>
        /// EF Core context whose single DbConnection is reused by every procedure call in this
        /// class, including the raw ExecuteSqlRaw in InsertEmail.
        /// </summary>
        private readonly EloDbContext db;
        private readonly IConfiguration configuration;
        /// <summary>
        /// Used only after a successful reservation, to send the stored confirmation e-mail by its
        /// database id.
        /// </summary>
        private readonly EmailService es;
        public ReservationService(EloDbContext db, IConfiguration configuration, EmailService es)
        {
            this.db = db;
            this.configuration = configuration;
            this.es = es;
        }

        /// <summary>
        /// Runs a stored procedure synchronously and maps each row of its first result set to T.
        /// When T is string or a value type, it takes the first column of each row as a scalar.
        /// Otherwise it fills writable properties whose names match column names. Exceptions from
        /// opening, executing or converting are not caught here and reach the caller.
        /// </summary>
        public List<T> ExecuteStoredProcedure<T>(string storedProcedure, object? parameters = null)
        {
            var results = new List<T>();
            // The context's own connection: not disposed here, the context still uses it (a disposed
            // connection cannot be opened again).
            var connection = db.Database.GetDbConnection();

            // When the connection object carries no connection string, the one configured on the
            // context is copied in so that Open can succeed.
            if (string.IsNullOrEmpty(connection.ConnectionString))
            {
                connection.ConnectionString = db.Database.GetConnectionString();
            }

            // A connection that is already open, for example one left open by an earlier call in
            // this class, is reused as is and not reopened.
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            using var command = connection.CreateCommand();
            // With CommandType.StoredProcedure, CommandText is only the procedure name, and
            // parameters are matched by name rather than by position.
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedure;

            // ---- paraméterezés (named params!) ----
            if (parameters is not null)
            {
                // Only an object typed as IReadOnlyDictionary<string, object?> takes this branch;
                // any other object, including another kind of dictionary, has its public
                // properties read by the branch below.
                if (parameters is IReadOnlyDictionary<string, object?> dict)
                {
                    foreach (var kv in dict)
                    {
                        var p = command.CreateParameter();
                        p.ParameterName = "@" + kv.Key;              // SP: @name
                        // A C# null is replaced by DBNull.Value so that the procedure receives SQL
                        // NULL for that parameter.
                        p.Value = kv.Value ?? DBNull.Value;
                        command.Parameters.Add(p);
                    }
                }
                else
                {
                    // Each public property becomes one parameter. For example, new { appGroup =
                    // false, seged = "" } produces @appGroup = false and @seged = "".
                    foreach (var prop in parameters.GetType().GetProperties())
                    {
                        var p = command.CreateParameter();
                        p.ParameterName = "@" + prop.Name;
                        p.Value = prop.GetValue(parameters) ?? DBNull.Value;
                        command.Parameters.Add(p);
                    }
                }
            }

            // ---- DataReader + hiúzás „kézzel” ----
            using var reader = command.ExecuteReader();
            // When the procedure returns no rows, the caller gets an empty list rather than null,
            // and no reflection work is done.
            if (!reader.HasRows) return results;

            var type = typeof(T);

            // Property-k és oszlopsorrend cache-elése (ordinal lookup csak 1x)
            var props = type.GetProperties()
                            .Where(p => p.CanWrite)
                            .ToDictionary(p => p.Name, p => p, StringComparer.OrdinalIgnoreCase);

            // Maps column name to ordinal, ignoring case. If two columns share a name, the later
            // ordinal overwrites the earlier one, so the last such column is the one read.
            var ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var colName = reader.GetName(i);
                ordinals[colName] = i;
            }

            // Only the first result set is read; any further result sets from the procedure are
            // never consumed.
            while (reader.Read())
            {
                // Ha T nem objektum (pl. int/string), próbáljuk meg skalárként:
                if (type == typeof(string) || type.IsValueType)
                {
                    // Scalar mode reads column 0 of every row and ignores all other columns.
                    object? raw = reader.IsDBNull(0) ? null : reader.GetValue(0);
                    if (raw is null)
                    {
                        // null -> default(T)
                        results.Add(default!); // rendben, akkor lesz default T (value type esetén 'default')
                    }
                    else
                    {
                        // A nullable target such as int? is converted to its underlying int. For
                        // example, a decimal 5 from the database becomes int 5, and a string
                        // "14:00" stays a string when T is string.
                        var targetType = Nullable.GetUnderlyingType(type) ?? type;
                        var converted = Convert.ChangeType(raw, targetType);
                        results.Add((T)converted!);
                    }
                    continue;
                }

                // Objektum mapping
                var item = Activator.CreateInstance<T>();

                // Activator.CreateInstance<T> needs a public parameterless constructor. Each
                // writable property that has a matching column is then set; properties with no
                // column keep their constructor value, and columns with no property are ignored.
                foreach (var prop in props.Values)
                {
                    // The property-name lookup is case-insensitive, so a column called KEZD fills
                    // a property called Kezd.
                    if (!ordinals.TryGetValue(prop.Name, out var ordinal)) continue;

                    // A SQL NULL skips conversion and sets the property to null. A non-nullable
                    // value-type property receives its default value from SetValue.
                    var notNull = !reader.IsDBNull(ordinal);
                    if (notNull)
                    {
                        var raw = reader.GetValue(ordinal);

                        // Típusbarát konverzió: Nullable<T> és egyéb esetek
                        var propType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                        // Gyakori esetek pl. decimal, DateTime, int, bool, string...
                        object? value = raw is null ? null : Convert.ChangeType(raw, propType);
                        // Convert.ChangeType throws when the column value cannot be converted to
                        // the property type, and that exception ends the whole call.
                        prop.SetValue(item, value);
                    }
                    else
                    {
                        // DBNull -> null / default
                        prop.SetValue(item, null);
                    }
                }

                // Rows are added in the order the procedure returns them; no sorting happens here.
                results.Add(item);
            }

            return results;
        }

        /// <summary>
        /// Async counterpart of ExecuteStoredProcedure with identical parameter binding and mapping
        /// rules. It awaits opening, executing, reading and the null checks, while each value is
        /// still fetched with the synchronous GetValue.
        /// </summary>
        public async Task<List<T>> ExecuteStoredProcedureAsync<T>(string storedProcedure, object? parameters = null)
        {
            var results = new List<T>();

            // Kapcsolat kinyerése
            var connection = db.Database.GetDbConnection(); // EF Core DbConnection

            if (string.IsNullOrEmpty(connection.ConnectionString))
            {
                connection.ConnectionString = db.Database.GetConnectionString();
            }

            if (connection.State != ConnectionState.Open)
            {
                // OpenAsync runs only when the shared connection is not already open, the same as
                // in the synchronous version.
                await connection.OpenAsync();
            }

            // Parancs
            using var command = connection.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedure;

            // Paraméterezés (nevesített! use @paraméterNév a SP-ben)
            if (parameters is not null)
            {
                // GetPatientDocuments passes a Dictionary<string, object?>, which lands in this
                // branch; each key is prefixed with @ to form the parameter name.
                if (parameters is IReadOnlyDictionary<string, object?> dict)
                {
                    foreach (var kv in dict)
                    {
                        var p = command.CreateParameter();
                        p.ParameterName = "@" + kv.Key;
                        p.Value = kv.Value ?? DBNull.Value;
                        command.Parameters.Add(p);
                    }
                }
                else
                {
                    foreach (var prop in parameters.GetType().GetProperties())
                    {
                        var p = command.CreateParameter();
                        p.ParameterName = "@" + prop.Name;
                        p.Value = prop.GetValue(parameters) ?? DBNull.Value;
                        command.Parameters.Add(p);
                    }
                }
            }

            // Execute
            using var reader = await command.ExecuteReaderAsync();
            // An empty result set returns an empty list, not null.
            if (!reader.HasRows) return results;

            var type = typeof(T);
            var props = type.GetProperties()
                            .Where(p => p.CanWrite)
                            .ToDictionary(p => p.Name, p => p, StringComparer.OrdinalIgnoreCase);

            // The column lookup is built once per call, ignoring case; with duplicate names the
            // last column wins.
            var ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < reader.FieldCount; i++)
                ordinals[reader.GetName(i)] = i;

            // Rows are mapped one at a time as they are read, so a conversion error midway throws
            // away the rows already built.
            while (await reader.ReadAsync())
            {
                // Ha T nem objektum (pl. int/string/bool):
                if (type == typeof(string) || type.IsValueType)
                {
                    // Scalar mode uses column 0 only, exactly as in the synchronous method.
                    object? raw = await reader.IsDBNullAsync(0) ? null : reader.GetValue(0);
                    if (raw is null)
                    {
                        results.Add(default!); // value type → default(T)
                    }
                    else
                    {
                        var targetType = Nullable.GetUnderlyingType(type) ?? type;
                        var converted = Convert.ChangeType(raw, targetType);
                        results.Add((T)converted!);
                    }
                    continue;
                }

                // Requires a public parameterless constructor on T.
                var item = Activator.CreateInstance<T>();

                foreach (var prop in props.Values)
                {
                    if (!ordinals.TryGetValue(prop.Name, out var ordinal)) continue;

                    // A NULL column sets the property to null, which leaves a value-type property
                    // at its default value.
                    if (!await reader.IsDBNullAsync(ordinal))
                    {
                        var raw = reader.GetValue(ordinal);
                        var targetType = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;
                        var converted = raw is null ? null : Convert.ChangeType(raw, targetType);
                        prop.SetValue(item, converted);
                    }
                    else
                    {
                        prop.SetValue(item, null);
                    }
                }

                // Items keep the row order returned by the procedure.
                results.Add(item);
            }

            return results;
        }

        /// <summary>
        /// Loads the reservable subunits using fixed parameters. It returns null on any failure, so
        /// callers can tell an error (null) apart from no data (an empty list).
        /// </summary>
        public List<SubUnitClass>? RevervableSubunitList()
        {
            try
            {
                // The anonymous object is bound as @appGroup = false and @seged = "".
                List<SubUnitClass> result = ExecuteStoredProcedure<SubUnitClass>("sp_NET_SubunitInitList", new { appGroup = false, seged = "" });
                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Loads the reservable doctors with the same fixed parameters and the same null-on-failure
        /// rule as the subunit list.
        /// </summary>
        public List<RevervableDoctorsClass>? RevervableDoctorsList()
        {
            try
            {
                List<RevervableDoctorsClass> result = ExecuteStoredProcedure<RevervableDoctorsClass>("sp_NET_DoctorInitList", new { appGroup = false, seged = "" });
                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Builds a per-day schedule of a doctor's open slots for one exam type and subunit,
        /// splitting each day into morning and afternoon at a configurable time of day. Any
        /// exception, including one thrown by either procedure call, makes the method return null.
        /// </summary>
        public List<DoctorScheduleDay>? GetDoctorOpenTimes(decimal doctorId, decimal duration, decimal examId, decimal subUnitId)
        {
            try
            {
                // 1) Délutáni sáv kezdetének beolvasása az Elojegyz_Delutani_Indulas beállításból
                var setupResult = ExecuteStoredProcedure<string>(
                    "sp_NET_Setup",
                    new { param = "Elojegyz_Delutani_Indulas" }
                );

                // Reads the first column of the setup procedure's first row, or null if no row
                // came back. A missing, empty or unparsable value falls back to 14:00 before any
                // slot is grouped.
                var raw = setupResult?.FirstOrDefault(); // pl. "14:00" vagy "14:00:00"

                // Ha nem jött vissza, legyen valamilyen ésszerű alapérték
                if (string.IsNullOrEmpty(raw) || !TimeSpan.TryParse(raw, out var splitTime))
                    splitTime = new TimeSpan(14, 0, 0); // alapértelmezés: 14:00

                // 2) Nyitva tartási idők beolvasása
                var list = ExecuteStoredProcedure<OpenTimesClass>(
                    "sp_NET_DoctorTimes",
                    new
                    {
                        doctorId = doctorId,
                        examtypeDuration = duration,
                        examtypeId = examId,
                        subunitId = subUnitId
                    }
                );


                // An empty slot list passes through the grouping below and produces an empty week,
                // not null.
                if (list == null)
                    return new List<DoctorScheduleDay>();

                // 3) Dátum szerint csoportosít, a délutáni kezdés alapján két sávba rak
                var week = list
                    .GroupBy(x => x.Kezd.Date)
                    .Select(g => new DoctorScheduleDay
                    {
                        Date = g.Key,
                        Morning = g.Where(t => t.Kezd.TimeOfDay < splitTime)
                                   .OrderBy(t => t.Kezd)
                                   .ToList(),
                        Afternoon = g.Where(t => t.Kezd.TimeOfDay >= splitTime)
                                     .OrderBy(t => t.Kezd)
                                     .ToList()
                    })
                    .OrderBy(g => g.Date)
                    .ToList();

                // The result has one entry per calendar date that has at least one slot, sorted by
                // date. For example, with a 14:00 split a slot starting at 13:45 goes to Morning
                // and one starting at 14:00 goes to Afternoon, each band sorted by start time.
                return week;
            }
            catch (Exception ex)
            {
                // Configuration and slot failures are both reported as a null result, with no
                // detail.
                return null;
            }
        }

        /// <summary>
        /// Creates a reservation through sp_NET_CreateReservation and, when the procedure reports
        /// success, stores and sends a confirmation e-mail and may queue a reminder. It returns an
        /// id or a code key, the procedure's error flag, and its message text; any exception is
        /// folded into ("", true, message).
        /// </summary>
        public (string newFoglId, bool haserror, string error) SaveReservation(ReservationSaveModel reservation, string DoctorName)
        {
            try
            {
                // Takes the first two parts of the time string. "09:30" gives 9 hours and 30
                // minutes, and "09:30:00" works the same way; a string without a colon throws and
                // ends up in the catch block.
                var times = reservation.VizsgTime.Split(":");
                var hours = int.Parse(times[0]);
                var min= int.Parse(times[1]);

                DateTime dateFrom, dateTo;

                // DateTime.Parse follows the current culture, so the date string must be in a
                // format that culture accepts.
                DateTime datum = DateTime.Parse(reservation.VizsgDate);
                datum = datum.AddHours(hours);
                dateFrom = datum.AddMinutes(min);
                // The end time is the start time plus the exam length in minutes. For example,
                // 09:30 with VizsgPerc 20 gives 09:50 on the same day.
                dateTo = dateFrom.AddMinutes(reservation.VizsgPerc);

                // The context's own connection, left to the context (InsertEmail and the mail send use it too).
                var connection = db.Database.GetDbConnection();
                {
                    // Copies the context's connection string in when the connection has none, as
                    // the mapping helpers do.
                    if (string.IsNullOrEmpty(connection.ConnectionString))
                    {
                        connection.ConnectionString = db.Database.GetConnectionString();
                    }

                    // Opens the shared connection only if it is closed; it is left open
                    // afterwards.
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    using (var command = connection.CreateCommand())
                    {
                        command.CommandType = CommandType.StoredProcedure;
                        // Each parameter name below must match the procedure's own parameter name,
                        // because binding is by name.
                        command.CommandText = "sp_NET_CreateReservation";

                        // CreateParameter turns every null model value into DBNull.Value.
                        command.Parameters.Add(CreateParameter(command, "@SpecializationId", reservation.EgyegId));
                        command.Parameters.Add(CreateParameter(command, "@ServiceId", reservation.SzolgId));
                        command.Parameters.Add(CreateParameter(command, "@ServiceName", reservation.SzolgNev));
                        command.Parameters.Add(CreateParameter(command, "@DoctorId", reservation.DokiId));
                        command.Parameters.Add(CreateParameter(command, "@DateStart", dateFrom));
                        command.Parameters.Add(CreateParameter(command, "@DateEnd", dateTo));
                        command.Parameters.Add(CreateParameter(command, "@ServiceLength", reservation.VizsgPerc));
                        command.Parameters.Add(CreateParameter(command, "@PatientFirstname", reservation.FirstName));
                        command.Parameters.Add(CreateParameter(command, "@PatientLastname", reservation.LastName));
                        command.Parameters.Add(CreateParameter(command, "@PatientPhone", reservation.Phone));
                        command.Parameters.Add(CreateParameter(command, "@PatientEmail", reservation.Email));
                        command.Parameters.Add(CreateParameter(command, "@PatientDateOfBirth", reservation.DateOfBirth));
                        command.Parameters.Add(CreateParameter(command, "@PatientGender", reservation.Gender));
                        command.Parameters.Add(CreateParameter(command, "@PatientTAJ", reservation.Taj));
                        command.Parameters.Add(CreateParameter(command, "@Comment", reservation.Comment));

                        // @haserror is an output-only bit that the procedure sets to report
                        // failure.
                        var haserrorParameter = command.CreateParameter();
                        haserrorParameter.ParameterName = "@haserror";
                        haserrorParameter.DbType = DbType.Boolean;
                        haserrorParameter.Direction = ParameterDirection.Output;
                        command.Parameters.Add(haserrorParameter);

                        var errorParameter = command.CreateParameter();
                        errorParameter.ParameterName = "@error";
                        errorParameter.DbType = DbType.String;
                        // A variable-length output parameter needs a Size, and this one caps the
                        // returned message at 250 characters.
                        errorParameter.Size = 250;
                        errorParameter.Direction = ParameterDirection.Output;
                        command.Parameters.Add(errorParameter);

                        // Stays empty when the procedure returns no row or a NULL first column.
                        string newFoglId = "";

                        // Execute the stored procedure
                        using (var reader = command.ExecuteReader())
                        {
                            // Only the first column of the first row is read, as the new
                            // reservation id.
                            if (reader.Read() && !reader.IsDBNull(0))
                            {
                                newFoglId = reader.GetValue(0).ToString();
                            }
                        }

                        // Output parameter values are read only after the reader has been
                        // disposed, because SqlClient fills them in once the result stream is
                        // closed. A NULL flag is treated as false and a NULL message as an empty
                        // string.
                        var haserror = ((haserrorParameter.Value != DBNull.Value) ? (bool)haserrorParameter.Value : false);
                        var error = (errorParameter.Value != DBNull.Value) ? (string)errorParameter.Value : "";

                        //success
                        if (!haserror && error == "Sikeres foglalás")
                        {
                            // Success requires both a false error flag and the procedure's exact
                            // success message; in that case the returned id is reset to an empty
                            // string and the message is returned as the third value.
                            newFoglId = "";
                            // HTML body whose {{...}} placeholders are replaced below with values
                            // from the reservation; it is used unchanged for both the confirmation
                            // and the reminder.
                            string emailtemplate = @"<!DOCTYPE html>
<html lang=""hu"">
<head>
    <meta charset=""UTF-8"">
    <meta name=""viewport"" content=""width=device-width, initial-scale=1.0"">
    <meta http-equiv=""Content-Type"" content=""text/html; charset=UTF-8"">
    <title>Appointment Confirmation</title>
</head>
<body style=""margin: 0; padding: 0; font-family: Arial, Helvetica, sans-serif; background-color: #f5f5f5;"">
    <table role=""presentation"" cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""background-color: #f5f5f5;"">
        <tr>
            <td style=""padding: 40px 20px;"">
                <table role=""presentation"" cellspacing=""0"" cellpadding=""0"" border=""0"" width=""600"" style=""margin: 0 auto; background-color: #ffffff;"">
                    
                    <!-- Header -->
                    <tr>
                        <td style=""background-color: #16a085; padding: 40px 30px; text-align: center;"">
                            <div style=""width: 60px; height: 60px; background-color: #ffffff; border-radius: 50%; margin: 0 auto 20px; line-height: 60px; text-align: center; font-size: 36px; color: #16a085; font-weight: bold;"">
                                &#10003;
                            </div>
                            <h1 style=""margin: 0; color: #ffffff; font-size: 28px; font-weight: 600;"">
                                Időpontfoglalás megerősítve!
                            </h1>
                            <p style=""margin: 10px 0 0; color: #e0f2f1; font-size: 14px;"">
                                Appointment Confirmed!
                            </p>
                        </td>
                    </tr>

                    <!-- Main Content -->
                    <tr>
                        <td style=""padding: 40px 30px;"">
                            <p style=""margin: 0 0 10px; color: #333333; font-size: 16px; line-height: 1.5;"">
                                Tisztelt <strong>{{PATIENT_NAME}}</strong>!
                            </p>
                            <p style=""margin: 0 0 30px; color: #666666; font-size: 15px; line-height: 1.6;"">
                                Köszönjük, hogy a LansaRen Healthcare Center szolgáltatásait választotta. Az időpontfoglalása sikeresen rögzítésre került.
                            </p>

                            <!-- Booking Details Card -->
                            <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""background-color: #f8f9fa; border-left: 4px solid #16a085;"">
                                <tr>
                                    <td style=""padding: 25px;"">
                                        <h2 style=""margin: 0 0 20px; color: #16a085; font-size: 18px; font-weight: 600;"">
                                            Foglalás részletei
                                        </h2>

                                        <!-- Patient Name -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""margin-bottom: 12px;"">
                                            <tr>
                                                <td style=""padding: 6px 0; color: #666666; font-size: 14px; vertical-align: top;"">
                                                    <strong>Páciens neve:</strong>
                                                </td>
                                                <td style=""padding: 6px 0; color: #333333; font-size: 14px; text-align: right; vertical-align: top;"">
                                                    {{PATIENT_NAME}}
                                                </td>
                                            </tr>
                                        </table>

                                        <!-- Doctor -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""margin-bottom: 12px;"">
                                            <tr>
                                                <td style=""padding: 6px 0; color: #666666; font-size: 14px; vertical-align: top;"">
                                                    <strong>Orvos:</strong>
                                                </td>
                                                <td style=""padding: 6px 0; color: #333333; font-size: 14px; text-align: right; vertical-align: top;"">
                                                    {{DOCTOR_NAME}}
                                                </td>
                                            </tr>
                                        </table>

                                        <!-- Service -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""margin-bottom: 12px;"">
                                            <tr>
                                                <td style=""padding: 6px 0; color: #666666; font-size: 14px; vertical-align: top;"">
                                                    <strong>Szolgáltatás:</strong>
                                                </td>
                                                <td style=""padding: 6px 0; color: #333333; font-size: 14px; text-align: right; vertical-align: top;"">
                                                    {{SERVICE_NAME}}
                                                </td>
                                            </tr>
                                        </table>

                                        <!-- Date -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""margin-bottom: 12px;"">
                                            <tr>
                                                <td style=""padding: 6px 0; color: #666666; font-size: 14px; vertical-align: top;"">
                                                    <strong>Dátum:</strong>
                                                </td>
                                                <td style=""padding: 6px 0; color: #333333; font-size: 14px; text-align: right; vertical-align: top;"">
                                                    {{APPOINTMENT_DATE}}
                                                </td>
                                            </tr>
                                        </table>

                                        <!-- Time -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"">
                                            <tr>
                                                <td style=""padding: 6px 0; color: #666666; font-size: 14px; vertical-align: top;"">
                                                    <strong>Időpont:</strong>
                                                </td>
                                                <td style=""padding: 6px 0; color: #333333; font-size: 14px; text-align: right; vertical-align: top;"">
                                                    {{APPOINTMENT_TIME}}
                                                </td>
                                            </tr>
                                        </table>
                                    </td>
                                </tr>
                            </table>

                            <!-- Important Information -->
                            <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""margin-top: 25px; background-color: #fff9e6; border-left: 4px solid #ffc107;"">
                                <tr>
                                    <td style=""padding: 20px;"">
                                        <h3 style=""margin: 0 0 12px; color: #f57c00; font-size: 16px; font-weight: 600;"">
                                            Fontos információk
                                        </h3>
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"">
                                            <tr>
                                                <td style=""color: #666666; font-size: 14px; line-height: 1.8; padding: 4px 0;"">
                                                    • Kérjük, érkezzen 10 perccel az időpont előtt
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""color: #666666; font-size: 14px; line-height: 1.8; padding: 4px 0;"">
                                                    • Hozza magával személyi igazolványát és TAJ kártyáját
                                                </td>
                                            </tr>
                                            <tr>
                                                <td style=""color: #666666; font-size: 14px; line-height: 1.8; padding: 4px 0;"">
                                                    • Amennyiben nem tud megjelenni, kérjük, jelezze legalább 24 órával előtte
                                                </td>
                                            </tr>
                                        </table>
                                    </td>
                                </tr>
                            </table>

                            <!-- Action Buttons -->
                            <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"" style=""margin-top: 30px;"">
                                <tr>
                                    <td align=""center"" style=""padding: 10px 0;"">
                                        <!-- Add to Calendar Button -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" style=""display: inline-block; margin: 5px;"">
                                            <tr>
                                                <td align=""center"" style=""background-color: #16a085; border-radius: 6px;"">
                                                    <a href=""{{CALENDAR_LINK}}"" style=""display: inline-block; padding: 14px 28px; color: #ffffff; text-decoration: none; font-size: 15px; font-weight: 600; font-family: Arial, Helvetica, sans-serif;"">
                                                        Naptárba teszem
                                                    </a>
                                                </td>
                                            </tr>
                                        </table>
                                        <!-- Manage Appointment Button -->
                                        <table cellspacing=""0"" cellpadding=""0"" border=""0"" style=""display: inline-block; margin: 5px;"">
                                            <tr>
                                                <td align=""center"" style=""background-color: #ffffff; border: 2px solid #16a085; border-radius: 6px;"">
                                                    <a href=""{{MANAGE_LINK}}"" style=""display: inline-block; padding: 12px 26px; color: #16a085; text-decoration: none; font-size: 15px; font-weight: 600; font-family: Arial, Helvetica, sans-serif;"">
                                                        Időpont kezelése
                                                    </a>
                                                </td>
                                            </tr>
                                        </table>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>

                    <!-- Footer -->
                    <tr>
                        <td style=""padding: 30px; background-color: #f8f9fa; border-top: 1px solid #e0e0e0;"">
                            <table cellspacing=""0"" cellpadding=""0"" border=""0"" width=""100%"">
                                <tr>
                                    <td style=""text-align: center; padding-bottom: 15px;"">
                                        <h3 style=""margin: 0 0 10px; color: #16a085; font-size: 18px; font-weight: 600;"">
                                            LansaRen Healthcare Center
                                        </h3>
                                        <p style=""margin: 0; color: #666666; font-size: 13px; line-height: 1.6;"">
                                            1234 Budapest, Példa utca 12.<br>
                                            Tel: +36 1 234 5678<br>
                                            Email: info@lansaren.example<br>
                                            Web: www.lansaren.example
                                        </p>
                                    </td>
                                </tr>
                                <tr>
                                    <td style=""text-align: center; padding-top: 15px; border-top: 1px solid #e0e0e0;"">
                                        <p style=""margin: 0; color: #999999; font-size: 12px; line-height: 1.5;"">
                                            Segítségre van szüksége? Csapatunk 24/7 rendelkezésére áll.<br>
                                            <a href=""mailto:support@lansaren.example"" style=""color: #16a085; text-decoration: none;"">Kapcsolat ügyfélszolgálat</a>
                                        </p>
                                    </td>
                                </tr>
                                <tr>
                                    <td style=""text-align: center; padding-top: 20px;"">
                                        <p style=""margin: 0; color: #999999; font-size: 11px;"">
                                            Ez egy automatikusan generált e-mail. Kérjük, ne válaszoljon erre az üzenetre.<br>
                                            &copy; {{CURRENT_YEAR}} LansaRen Healthcare Center. Minden jog fenntartva.
                                        </p>
                                    </td>
                                </tr>
                            </table>
                        </td>
                    </tr>

                </table>
            </td>
        </tr>
    </table>
</body>
</html>";

                            // Replace specific fields in the email template
                            string messageBody = emailtemplate
                                .Replace("{{PATIENT_NAME}}", WebUtility.HtmlEncode($"{reservation.FirstName} {reservation.LastName}"))
                                .Replace("{{DOCTOR_NAME}}", WebUtility.HtmlEncode(DoctorName))
                                .Replace("{{SERVICE_NAME}}", WebUtility.HtmlEncode(reservation.SzolgNev))
                                .Replace("{{APPOINTMENT_DATE}}", WebUtility.HtmlEncode(DateTime.Parse(reservation.VizsgDate).ToString("yyyy. MM. dd.")))
                                .Replace("{{APPOINTMENT_TIME}}", WebUtility.HtmlEncode(reservation.VizsgTime))
                                .Replace("{{CURRENT_YEAR}}", DateTime.Now.Year.ToString());

                            // Confirmation record, stored with the current time as its send date;
                            // it is sent straight away by id after insertion.
                            Email emai = new Email
                            {
                                EmailCim = reservation.Email,
                                Ceg = "Velviren",
                                FromEmail = "",
                                Subject = "Sikeres időpontfoglalás a(z) net.Mátrix-ban!",
                                Body = messageBody,
                                AlapEmail = "",
                                AlapName = "",
                                DevelopEmail = "",
                                DevelopName = "",
                                SendDatum = DateTime.Now,
                                Kuldes= "I"
                            };

                            // InsertEmail returns the id that the insert procedure writes to its
                            // output parameter, and MailSendForId sends that row. If either call
                            // throws, the catch block reports an error even though the reservation
                            // already exists.
                            var emailid=InsertEmail(emai);
                            es.MailSendForId(emailid);

                            //reminder email
                            if ((dateFrom.Date - DateTime.Now.Date).Days >= 2)
                            {
                                // A reminder is queued only when the appointment is at least two
                                // calendar days away, counting dates only. For an appointment two
                                // days ahead, SendDatum is midnight of the day before it. This
                                // method only stores the reminder and does not send it.
                                Email remindmail = new Email
                                {
                                    EmailCim = reservation.Email,
                                    Ceg = "Velviren",
                                    FromEmail = "",
                                    Subject = "Emlékeztető  a(z) net.Mátrix-ban felvett időpontfoglalására!",
                                    Body = messageBody,
                                    AlapEmail = "",
                                    AlapName = "",
                                    DevelopEmail = "",
                                    DevelopName = "",
                                    SendDatum=dateFrom.Date.AddDays(-1),
                                    Kuldes = "I"
                                };
                                // The reminder's id is not used, because nothing is sent at this
                                // point.
                                InsertEmail(remindmail);
                            }

                        }
                        else
                        {
                            // Two known failure messages are turned into fixed code keys for the
                            // caller; any other message is returned as the id value unchanged.
                            switch (error)
                            {
                                case "A kért időpont már betelt.":
                                    newFoglId = "selectedTimeOccupied";
                                    break;
                                case "Nem található a kért időpont.":
                                    newFoglId = "selectedTimeNotAvailable";
                                    break;
                                default:
                                    newFoglId = error;
                                    break;
                            }
                        }

                        // On success this returns ("", false, success message). On a reported
                        // failure it returns a code key or the raw message, together with the
                        // procedure's flag and message.
                        return (newFoglId, haserror, error);
                    }
                }

            }
            catch (Exception ex)
            {
                // Parse errors, database errors and e-mail errors all end up here, with an empty
                // id and the error flag set.
                return ("", true, "Exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Creates a named input parameter on the given command, replacing null with DBNull.Value.
        /// The caller still has to add it to the command's Parameters collection.
        /// </summary>
        private IDbDataParameter CreateParameter(IDbCommand command, string name, object? value)
        {
            var parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        /// <summary>
        /// Stores one e-mail row through an insert procedure and returns the new row's id. Each
        /// null string field is sent as SQL NULL.
        /// </summary>
        public int InsertEmail(Email emailEntity)
        {
            var sqlParams = new[]
            {
                new SqlParameter("@EmailCim", emailEntity.EmailCim ?? (object)DBNull.Value),
                new SqlParameter("@Ceg", emailEntity.Ceg ?? (object)DBNull.Value),
                new SqlParameter("@FromEmail", emailEntity.FromEmail ?? (object)DBNull.Value),
                new SqlParameter("@Subject", emailEntity.Subject ?? (object)DBNull.Value),
                new SqlParameter("@Body", emailEntity.Body ?? (object)DBNull.Value),
                new SqlParameter("@AlapEmail", emailEntity.AlapEmail ?? (object)DBNull.Value),
                new SqlParameter("@AlapName", emailEntity.AlapName ?? (object)DBNull.Value),
                new SqlParameter("@DevelopEmail", emailEntity.DevelopEmail ?? (object)DBNull.Value),
                new SqlParameter("@DevelopName", emailEntity.DevelopName ?? (object)DBNull.Value),
                new SqlParameter("@SendDatum", emailEntity.SendDatum), // nullable DateTime? ok
                new SqlParameter("@Kuldes", emailEntity.Kuldes ?? (object)DBNull.Value),
                new SqlParameter("@NewEmailId", System.Data.SqlDbType.Int) { Direction = System.Data.ParameterDirection.Output }
            };

            // ExecuteSqlRaw runs the EXEC on the context's connection and fills the OUTPUT
            // parameter in the same SqlParameter array.
            db.Database.ExecuteSqlRaw(
                "EXEC sp_NET_InsertReservationConfirmationEmail @EmailCim, @Ceg, @FromEmail, @Subject, @Body, @AlapEmail, @AlapName, @DevelopEmail, @DevelopName, @SendDatum, @Kuldes, @NewEmailId OUTPUT",
                sqlParams);

            // Index 11 is @NewEmailId, so reordering the array breaks this read. If the procedure
            // leaves the output as NULL, the cast throws.
            return (int)sqlParams[11].Value; // OUTPUT paraméter
        }

        /// <summary>
        /// Fetches a patient's documents, optionally limited by a start date and an end date. It
        /// returns null on any exception and an empty list when the procedure returns no rows.
        /// </summary>
        public async Task<List<PatientDocumentClass>?> GetPatientDocuments(int patientId, string userName, DateTime? fromDate, DateTime? toDate)
        {
            try
            {
                // Paraméterek összeállítása
                var parameters = new Dictionary<string, object?>
                {
                    ["username"] = userName,
                    ["patientId"] = patientId,
                    ["hasError"] = false,
                    ["error"] = ""
                };

                // The date bounds are added only when they have a value, so a missing bound is
                // left out of the call entirely rather than sent as NULL.
                if (fromDate.HasValue)
                {
                    parameters["from"] = fromDate.Value;
                }

                if (toDate.HasValue)
                {
                    parameters["to"] = toDate.Value;
                }

                // Stored procedure hívása
                List<PatientDocumentClass> result = await ExecuteStoredProcedureAsync<PatientDocumentClass>(
                    "sp_PWA_GetPatientDocuments",
                    parameters
                );

                // @hasError and @error are sent as ordinary input values; the helper creates no
                // output parameters, so nothing is read back from them.
                return result;
            }
            catch (Exception ex)
            {
                // Every failure, including a mapping or conversion error, comes back as null with
                // no detail.
                return null;
            }
        }
    }
}
