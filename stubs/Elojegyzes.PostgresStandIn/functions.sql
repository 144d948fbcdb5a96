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
