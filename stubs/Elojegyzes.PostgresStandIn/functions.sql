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

-- The booking calendar's slots (RENDELESI_NAP, entity Rendelesi_Nap) are made by the SQL Server
-- database itself when opening hours are activated: the code only writes RendelesAktivalas rows and
-- switches their VALTAS in a second save, once the row has its key (ElojegyzesService.RendidoOrvosAktivalas:
-- 'X' -> 'M' after linking the activated RendelesiIdo rows; RendOrvEgyediSave: 'S' -> 'E' for a one-off
-- change of one day). The trigger below stands in for that work.
-- A slot: KEZD..VEGE, SZABAD 1 free (a booking sets 0 on its first slot, -1 on the rest), FOGLALT 0,
-- NAP the day of the week (0 Sunday), IDOPONT 'hh:mm-hh:mm', STARTDATUM..STOPDATUM the day's opening
-- hours it belongs to, FI_KEZELOSZOBA the room; a doctor's slots have DOLGOZOID = the doctor and no
-- EGYSEGID, a unit's have EGYSEGID = the unit and DOLGOZOID 0. Slot length: the doctor's KEZELO.IDOTARTAM
-- minutes, else (and for units) 5 minutes, the step in which the code counts booking lengths
-- (SetBetegElo: Perc / 5). Only slots from now on are made or dropped; booked slots are never dropped.

-- Free slots of one day's opening hours start..stop of a doctor (dolgozo) or a unit (egyseg, dolgozo 0):
-- every slot wholly inside, from now on, that no slot of the same owner overlaps already.
CREATE OR REPLACE FUNCTION rendelesi_nap_slotok(dolgozo integer, egyseg integer, start timestamp, stop timestamp, szoba integer)
RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    hossz interval := make_interval(mins => coalesce((SELECT nullif(k.idotartam, 0)::integer FROM kezelo k
                                                       WHERE egyseg IS NULL AND k.id_kezelo = dolgozo), 5));
    t timestamp := start;
BEGIN
    WHILE t + hossz <= stop LOOP
        IF t >= localtimestamp AND NOT EXISTS (SELECT 1 FROM rendelesi_nap n
                WHERE n.kezd < t + hossz AND n.vege > t
                  AND (CASE WHEN egyseg IS NULL THEN n.dolgozoid = dolgozo AND n.egysegid IS NULL ELSE n.egysegid = egyseg END)) THEN
            INSERT INTO rendelesi_nap (kezd, vege, foglalt, szabad, dolgozoid, nap, idopont, startdatum, stopdatum,
                                       fi_kezeloszoba, egysegid, emailconfirmed, phonenumberconfirmed, twofactorenabled,
                                       lockoutenabled, accessfailedcount)
            VALUES (t, t + hossz, 0, 1, coalesce(dolgozo, 0), extract(dow FROM t)::integer,
                    to_char(t, 'HH24:MI') || '-' || to_char(t + hossz, 'HH24:MI'), start, stop, szoba, egyseg,
                    false, false, false, false, 0);
        END IF;
        t := t + hossz;
    END LOOP;
END
$$;

-- A one-off change (RendelesAktivalas row with VALTAS 'E'): the doctor's day KEZD_ALAP..VEGE_ALAP becomes
-- KEZD..VEGE in room FI_KEZELOSZOBA: its free slots outside the new hours go, the slots left (booked ones
-- too) take the new hours and room, the new hours get free slots where none are. KEZD not before VEGE
-- leaves only the booked slots. A day the doctor no longer has (laid out anew since) is left alone.
CREATE OR REPLACE FUNCTION rendelesi_nap_egyedi(aktivalas integer) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    r rendelesaktivalas%ROWTYPE;
BEGIN
    SELECT * INTO r FROM rendelesaktivalas WHERE id = aktivalas;
    IF r.kezd IS NULL OR r.vege IS NULL OR r.kezd_alap IS NULL OR r.vege_alap IS NULL
       OR NOT EXISTS (SELECT 1 FROM rendelesi_nap n WHERE n.dolgozoid = r.dolgozoid AND n.egysegid IS NULL
                      AND n.startdatum = r.kezd_alap AND n.stopdatum = r.vege_alap) THEN
        RETURN;
    END IF;
    DELETE FROM rendelesi_nap n WHERE n.dolgozoid = r.dolgozoid AND n.egysegid IS NULL
        AND n.startdatum = r.kezd_alap AND n.stopdatum = r.vege_alap AND n.szabad = 1
        AND n.kezd >= localtimestamp AND (n.kezd < r.kezd OR n.vege > r.vege);
    UPDATE rendelesi_nap n SET startdatum = r.kezd, stopdatum = r.vege, fi_kezeloszoba = r.fi_kezeloszoba,
                               nap = extract(dow FROM r.kezd)::integer
        WHERE n.dolgozoid = r.dolgozoid AND n.egysegid IS NULL AND n.startdatum = r.kezd_alap AND n.stopdatum = r.vege_alap;
    PERFORM rendelesi_nap_slotok(r.dolgozoid, NULL, r.kezd, r.vege, r.fi_kezeloszoba);
END
$$;

-- An activation (VALTAS 'X' -> 'M'): the owner's activated opening hours (RendelesiIdo rows with AKTIV 'M',
-- not archived) are laid out anew from today. Rows saved together form a period: they share KEZD (the
-- Monday it starts), HET (how many weeks it runs, at least 1), PAROS (0 every week, 1 even, 2 odd ISO
-- weeks) and may end at VEGE. On a day the period with the latest KEZD up to that day is in force; its
-- rows of that weekday give the day's hours METTOL..MEDDIG (times of day) in room FI_KEZELOSZOBA.
-- A row ending before it starts gives no slots. The owner's free slots from now on go first; booked slots
-- stay, and the doctor's one-off changes from today on are made again afterwards.
CREATE OR REPLACE FUNCTION rendelesi_nap_general(dolgozo integer, egyseg integer) RETURNS void LANGUAGE plpgsql AS $$
DECLARE
    sor record;
    egyedi integer;
BEGIN
    DELETE FROM rendelesi_nap n WHERE n.szabad = 1 AND n.kezd >= localtimestamp
        AND (CASE WHEN egyseg IS NULL THEN n.dolgozoid = dolgozo AND n.egysegid IS NULL ELSE n.egysegid = egyseg END);
    FOR sor IN
        WITH idok AS (
            SELECT i.* FROM rendelesiido i
            WHERE i.aktiv = 'M' AND coalesce(i.archiv, 'N') <> 'I'
              AND (CASE WHEN egyseg IS NULL THEN i.fi_kezelo = dolgozo ELSE i.fi_egyseg = egyseg END)),
        napok AS (
            SELECT d::date AS nap FROM generate_series(current_date::timestamp,
                (SELECT max(coalesce(vege, kezd + make_interval(weeks => greatest(het, 1)) - interval '1 day')) FROM idok),
                interval '1 day') AS d),
        ervenyes AS (
            SELECT n.nap, (SELECT max(i.kezd) FROM idok i WHERE i.kezd::date <= n.nap) AS kezd FROM napok n)
        SELECT e.nap + i.mettol::time AS start, e.nap + i.meddig::time AS stop, i.fi_kezeloszoba
        FROM ervenyes e JOIN idok i ON i.kezd = e.kezd
        WHERE i.nap = extract(dow FROM e.nap)
          AND e.nap < i.kezd::date + 7 * greatest(i.het, 1)
          AND (i.vege IS NULL OR e.nap <= i.vege::date)
          AND (coalesce(i.paros, 0) = 0 OR extract(week FROM e.nap)::integer % 2 = CASE i.paros WHEN 1 THEN 0 ELSE 1 END)
        ORDER BY 1
    LOOP
        PERFORM rendelesi_nap_slotok(CASE WHEN egyseg IS NULL THEN dolgozo ELSE 0 END, egyseg, sor.start, sor.stop, sor.fi_kezeloszoba);
    END LOOP;
    IF egyseg IS NULL THEN
        FOR egyedi IN SELECT a.id FROM rendelesaktivalas a
                      WHERE a.dolgozoid = dolgozo AND a.valtas = 'E' AND a.kezd_alap >= current_date ORDER BY a.id LOOP
            PERFORM rendelesi_nap_egyedi(egyedi);
        END LOOP;
    END IF;
END
$$;

CREATE OR REPLACE FUNCTION rendelesaktivalas_valtas() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
    IF OLD.valtas = 'X' AND NEW.valtas = 'M' THEN
        PERFORM rendelesi_nap_general(CASE WHEN NEW.egysegid = 0 THEN NEW.dolgozoid END, nullif(NEW.egysegid, 0));
    ELSIF OLD.valtas = 'S' AND NEW.valtas = 'E' THEN
        PERFORM rendelesi_nap_egyedi(NEW.id);
    END IF;
    RETURN NEW;
END
$$;
CREATE OR REPLACE TRIGGER rendelesaktivalas_valtas AFTER UPDATE OF valtas ON rendelesaktivalas
    FOR EACH ROW EXECUTE FUNCTION rendelesaktivalas_valtas();
