-- Stand-in for SQL Server: PostgreSQL functions standing in for the T-SQL functions that given SQL
-- calls. Run once after the schema is created (PostgresStandInExtensions.EnsureCreatedWithFunctionsAsync);
-- every statement may run again. Unquoted names fold to lower case, so HASHBYTES finds hashbytes.
CREATE EXTENSION IF NOT EXISTS pgcrypto;

-- HASHBYTES('SHA1' | 'SHA2_256' | 'SHA2_512' | 'MD5', text): hashes the UTF-16LE bytes of the text,
-- as SQL Server does for nvarchar (characters past U+FFFF are not written as surrogate pairs).
CREATE OR REPLACE FUNCTION hashbytes(algorithm text, input text) RETURNS bytea
LANGUAGE sql IMMUTABLE STRICT AS $$
    SELECT digest(coalesce(string_agg(set_byte(set_byte('\x0000'::bytea, 0, ascii(c) % 256), 1, ascii(c) / 256), '' ORDER BY i), ''),
                  lower(replace(algorithm, 'SHA2_', 'SHA')))
    FROM regexp_split_to_table(input, '') WITH ORDINALITY AS t(c, i)
$$;

-- CONVERT(nvarchar(n), value): nvarchar(n) gives n, convert(n, value) the text of value cut to n
-- characters; a uniqueidentifier is written in upper case, as SQL Server writes it.
CREATE OR REPLACE FUNCTION nvarchar(n integer) RETURNS integer LANGUAGE sql IMMUTABLE AS 'SELECT n';
CREATE OR REPLACE FUNCTION convert(n integer, v anyelement) RETURNS text
LANGUAGE sql IMMUTABLE AS $$
    SELECT left(CASE WHEN pg_typeof(v) = 'uuid'::regtype THEN upper(v::text) ELSE v::text END, n)
$$;

-- T-SQL joins strings with +.
DO $$ BEGIN
    CREATE OPERATOR + (LEFTARG = text, RIGHTARG = text, FUNCTION = textcat);
EXCEPTION WHEN duplicate_function THEN NULL;
END $$;

-- GETDATE(): local date and time, as a timestamp without time zone (what DateTime columns are here).
CREATE OR REPLACE FUNCTION getdate() RETURNS timestamp LANGUAGE sql STABLE AS 'SELECT localtimestamp';

-- IDENT_CURRENT('TABLE'): the last value of the sequence that numbers the table's key (table_seq
-- for decimal keys, the identity sequence for integer keys), or its start value when none was taken.
CREATE OR REPLACE FUNCTION ident_current(table_name text) RETURNS numeric
LANGUAGE sql STABLE AS $$
    SELECT coalesce(last_value, start_value)::numeric FROM pg_sequences
    WHERE schemaname = current_schema() AND sequencename = lower(table_name) || '_seq'
       OR format('%I.%I', schemaname, sequencename) IN (
           SELECT pg_get_serial_sequence(lower(table_name), attname) FROM pg_attribute
           WHERE attrelid = to_regclass(lower(table_name)) AND attidentity <> '')
$$;

-- sp_TajcsereStart (AdminService.TajStoredP, the TAJ swap of FESZ/FeszMindenBeteg): swaps the TAJ
-- numbers of two patients. id_old has taj_old now and id_new has taj_new (as the page showed them,
-- spaces and dashes aside); afterwards id_old has taj_new and id_new has taj_old, written without
-- spaces as the code stores TAJ, in the patient rows (BETEG, SZEMELY by ID_BETEG, with kezelo and the
-- time as the last change) and the worker rows (FE_MUNKAVALLALO by FI_BETEG). egyseg (the caller's
-- unit) is taken but not needed here. The caller runs it as a stored procedure (CommandType
-- StoredProcedure, named parameters @id_old ... @egyseg), which Npgsql sends as
-- CALL sp_TajcsereStart(id_old := ..., ...); the caller reads the first column of the row CALL
-- returns: hiba, '' when the swap is done, else why it was refused (nothing is changed then).
CREATE OR REPLACE PROCEDURE sp_tajcserestart(id_old bigint, id_new bigint, taj_old text, taj_new text,
    kezelo bigint, egyseg bigint, INOUT hiba text DEFAULT NULL)
LANGUAGE plpgsql AS $$
DECLARE
    regi text := replace(replace(taj_old, ' ', ''), '-', '');
    uj text := replace(replace(taj_new, ' ', ''), '-', '');
    most_regi text;
    most_uj text;
BEGIN
    IF id_old = id_new THEN
        hiba := 'A két páciens ugyanaz!';
        RETURN;
    END IF;
    SELECT replace(replace(coalesce(b.taj, ''), ' ', ''), '-', '') INTO most_regi FROM (
        SELECT taj FROM beteg WHERE id_beteg = id_old UNION ALL SELECT taj FROM szemely WHERE id_beteg = id_old LIMIT 1) b;
    SELECT replace(replace(coalesce(b.taj, ''), ' ', ''), '-', '') INTO most_uj FROM (
        SELECT taj FROM beteg WHERE id_beteg = id_new UNION ALL SELECT taj FROM szemely WHERE id_beteg = id_new LIMIT 1) b;
    IF most_regi IS NULL OR most_uj IS NULL THEN
        hiba := 'Nincs ilyen páciens!';
    ELSIF most_regi IS DISTINCT FROM regi OR most_uj IS DISTINCT FROM uj THEN
        hiba := 'A TAJ szám nem egyezik a páciens TAJ számával!';
    ELSE
        UPDATE beteg SET taj = CASE id_beteg WHEN id_old THEN uj ELSE regi END, fi_kezelo = kezelo, moddatum = localtimestamp
            WHERE id_beteg IN (id_old, id_new);
        UPDATE szemely SET taj = CASE id_beteg WHEN id_old THEN uj ELSE regi END, fi_kezelo = kezelo, moddatum = localtimestamp
            WHERE id_beteg IN (id_old, id_new);
        UPDATE fe_munkavallalo SET taj = CASE fi_beteg WHEN id_old THEN uj ELSE regi END
            WHERE fi_beteg IN (id_old, id_new);
        hiba := '';
    END IF;
END
$$;
