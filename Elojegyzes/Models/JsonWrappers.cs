namespace Elojegyzes.Models;

// Small wrappers that page handlers hand to JsonResult, so every answer reaches the browser as an
// object ({"value": ...}) rather than a bare string or number. Each handler family has its own name.

/// <summary>General result of a page handler (message or data).</summary>
public record HandlerResult<T>(T Value);

/// <summary>Success flag with a message (uploads, PDF save).</summary>
public record SuccessResult<T1, T2>(T1 Success, T2 Message);

/// <summary>Result of a prescription handler.</summary>
public record PrescriptionResult<T>(T Value);

/// <summary>Result of a stored procedure call.</summary>
public record StoredProcedureResult<T>(T Value);

/// <summary>List result of the user maintenance page (rights of a role).</summary>
public record RoleRightsResult<T>(T Value);

/// <summary>Password check result of the user maintenance page ("1", "0", "X").</summary>
public record PasswordCheckResult<T>(T Value);

/// <summary>Key handed to the user maintenance page.</summary>
public record KeyResult<T>(T Value);

/// <summary>Role maintenance result of the user-to-operator page.</summary>
public record RoleMaintenanceResult<T>(T Value);

/// <summary>Result of a visit check.</summary>
public record VisitCheckResult<T>(T Value);

/// <summary>Result of a visit state query or save.</summary>
public record VisitStateResult<T>(T Value);

/// <summary>Unit system type of a visit.</summary>
public record UnitSystemTypeResult<T>(T Value);

/// <summary>Unit system type of a visit with the visit's type.</summary>
public record UnitSystemTypeResult<T1, T2>(T1 Value, T2 Value2);
