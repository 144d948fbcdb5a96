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

-- dbo: SQL Server's default schema, which given SQL names in front of stored procedures
-- (EXEC dbo.SP_PUPHA_BETOLT); the stand-in procedures that are called so live in it.
CREATE SCHEMA IF NOT EXISTS dbo;

-- (No curly braces in this file: ExecuteSqlRaw reads a number in braces as a parameter place.)
-- The PUPHAX drug catalogue keeps every value as text: a number, or null when it is not one.
CREATE OR REPLACE FUNCTION dbo.puphax_szam(v text) RETURNS numeric LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN trim(v) ~ '^-?[0-9]+([.,][0-9]+)?$' THEN replace(trim(v), ',', '.')::numeric END
$$;
-- ... a date (yyyy-mm-dd, yyyy.mm.dd or yyyymmdd, time ignored), or null when it is not one.
CREATE OR REPLACE FUNCTION dbo.puphax_datum(v text) RETURNS timestamp LANGUAGE sql IMMUTABLE AS $$
    SELECT CASE WHEN trim(v) ~ '^[0-9][0-9][0-9][0-9][-.]?[0-9][0-9][-.]?[0-9][0-9]'
        THEN make_date(substr(regexp_replace(trim(v), '[-.]', '', 'g'), 1, 4)::int,
                       substr(regexp_replace(trim(v), '[-.]', '', 'g'), 5, 2)::int,
                       substr(regexp_replace(trim(v), '[-.]', '', 'g'), 7, 2)::int)::timestamp END
$$;

-- SP_PUPHA_BETOLT (AdminServiceAsync.ExecutePuphaBetoltAsync, the "load" step of Admin/PuphaDownload,
-- run after the EESZT agent has written the downloaded catalogue into the PUPHAX_* tables): loads the
-- catalogue's products (PUPHAX_TERMEK, with the brand name from PUPHAX_BRAND and the makers' names from
-- PUPHAX_CEGEK) into the program's drug list PUPHA_GYOGYSZ, matched by the catalogue id (PUPHA_GYOGYSZ.ID).
-- New products get a row (TIPUS 'G', as the program's own drugs); the columns that come from the
-- catalogue are written anew; ERV is 'I' for a product valid today and not withdrawn, else 'N', and
-- products that left the catalogue get ERV 'N'. The program's own magistral drugs (MAGI 'I', ID 0) are
-- left alone. An empty PUPHAX_TERMEK (nothing downloaded) is an error: the caller reports the failure.
CREATE OR REPLACE PROCEDURE dbo.sp_pupha_betolt()
LANGUAGE plpgsql AS $$
BEGIN
    IF NOT EXISTS (SELECT 1 FROM puphax_termek WHERE dbo.puphax_szam(id) IS NOT NULL) THEN
        RAISE EXCEPTION 'PUPHAX_TERMEK is empty: there is no downloaded catalogue to load';
    END IF;

    INSERT INTO pupha_gyogysz (id, tipus)
    SELECT DISTINCT dbo.puphax_szam(t.id), 'G' FROM puphax_termek t
    WHERE dbo.puphax_szam(t.id) IS NOT NULL
      AND NOT EXISTS (SELECT 1 FROM pupha_gyogysz g WHERE g.id = dbo.puphax_szam(t.id) AND coalesce(g.magi, 'N') <> 'I');

    UPDATE pupha_gyogysz g SET
        parent_id = dbo.puphax_szam(t.parent_id), erv_kezd = dbo.puphax_datum(t.erv_kezd), erv_vege = dbo.puphax_datum(t.erv_vege),
        termekkod = left(t.termekkod, 3), kozhid = dbo.puphax_szam(t.kozhid), oep_ttt = left(t.ttt, 9), oep_tk = left(t.tk, 64),
        tktorles = left(t.tktorles, 2), tktorlesdat = dbo.puphax_datum(t.tktorlesdat), oep_ean = left(t.eankod, 13),
        brand_id = dbo.puphax_szam(t.brand_id), brandnev = left(b.nev, 64), oep_nev = left(t.nev, 200), oep_ksz = left(t.kisznev, 60),
        oep_atc = left(t.atc, 7), oep_iso = left(t.iso, 15), hatoanyag = left(t.hatoanyag, 128), adagmod = left(t.adagmod, 32),
        gyforma = left(t.gyforma, 128), rendelhet = left(t.rendelhet, 2), egyenid = dbo.puphax_szam(t.egyen_id),
        helyettesith = left(t.helyettesith, 1), potencia = left(t.potencia, 64), ohato_menny = dbo.puphax_szam(t.ohato_menny),
        hato_menny = dbo.puphax_szam(t.hato_menny), hato_egys = left(t.hato_egys, 50), kisz_menny = dbo.puphax_szam(t.kisz_menny),
        kisz_egys = left(t.kisz_egys, 50), ddd_menny = dbo.puphax_szam(t.ddd_menny), ddd_egys = left(t.ddd_egys, 50),
        ddd_faktor = dbo.puphax_szam(t.ddd_faktor), dot = dbo.puphax_szam(t.dot), adag_menny = dbo.puphax_szam(t.adag_menny),
        adag_egys = left(t.adag_egys, 50), egyedi = left(t.egyedi, 1), oldalisag = left(t.oldalisag, 1), tobblgar = left(t.tobblgar, 1),
        patika = left(t.patika, 1), dobazon = left(t.dobazon, 1), keresztjelzes = left(t.keresztjelzes, 32),
        forgengt_id = dbo.puphax_szam(t.forgengt_id), forgengt = left(fe.nev, 65), forgalmaz_id = dbo.puphax_szam(t.forgalmaz_id),
        forgalmaz = left(fo.nev, 65), forgalomban = dbo.puphax_szam(t.forgalomban), kihirdetes_id = dbo.puphax_szam(t.kihirdetes_id),
        bejegyzes_dt = dbo.puphax_datum(t.bejegyzes_dt), torles_dt = dbo.puphax_datum(t.torles_dt),
        muveleti_kod = left(t.muveleti_kod, 1), megismerhetoseg = left(t.megismerhetoseg, 20),
        erv = CASE WHEN coalesce(dbo.puphax_datum(t.erv_kezd), '-infinity') <= localtimestamp
                    AND coalesce(dbo.puphax_datum(t.erv_vege), 'infinity') >= current_date
                    AND coalesce(dbo.puphax_datum(t.torles_dt), 'infinity') > current_date THEN 'I' ELSE 'N' END
    FROM puphax_termek t
    LEFT JOIN puphax_brand b ON b.id = t.brand_id
    LEFT JOIN puphax_cegek fo ON fo.id = t.forgalmaz_id
    LEFT JOIN puphax_cegek fe ON fe.id = t.forgengt_id
    WHERE g.id = dbo.puphax_szam(t.id) AND coalesce(g.magi, 'N') <> 'I';

    UPDATE pupha_gyogysz g SET erv = 'N'
    WHERE g.id > 0 AND coalesce(g.magi, 'N') <> 'I'
      AND NOT EXISTS (SELECT 1 FROM puphax_termek t WHERE dbo.puphax_szam(t.id) = g.id);
END
$$;
