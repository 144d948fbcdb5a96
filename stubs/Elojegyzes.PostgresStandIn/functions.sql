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
-- StoredProcedure, named parameters @id_old ... @egyseg), which Npgsql sends (in the stand-in's
-- stored-procedure compatibility mode) as SELECT * FROM sp_TajcsereStart(id_old := ..., ...); the caller
-- reads the first column of the row: hiba, '' when the swap is done, else why it was refused (nothing is
-- changed then).
DROP PROCEDURE IF EXISTS sp_tajcserestart(bigint, bigint, text, text, bigint, bigint, text);
CREATE OR REPLACE FUNCTION sp_tajcserestart(id_old bigint, id_new bigint, taj_old text, taj_new text,
    kezelo bigint, egyseg bigint, OUT hiba text)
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

-- View "KORLATOZASOK" (the naming convention leaves view names as ToView gives them; entity KORLATOZASOK, read by FESZService.GetKorlatozasok for the FESZ visit
-- workspace): the restrictions of an examination (FE_KORLATOZAS) with the restriction
-- type's name and category; H_TYPE is the examination the caller filters by (FI_VIZSGALAT).
CREATE OR REPLACE VIEW "KORLATOZASOK" AS
    SELECT k.id_korlatozas, coalesce(k.fi_korl_tipus, 0) AS fi_korl_tipus, coalesce(k.fi_vizsgalat, 0) AS fi_vizsgalat,
           k.jelleg, k.szoveg, t.nev AS tipusnev, t.kat AS jellegnev, k.fi_vizsgalat AS h_type
    FROM fe_korlatozas k LEFT JOIN fe_korlatozas_tipus t ON t.id_korl_tipus = k.fi_korl_tipus;

-- View "FE_MUNKAVALLALO_MUNKAKOR" (entity FE_MUNKAVALLALO_MUNKAKOR, read by FESZServiceAsync: the worker's
-- job roles of Admin/Betegfelv's worker branch (GetFeszEsemenyekBfelAsync) and the record-card
-- lists): a worker (FE_MUNKAVALLALO) with each of his roles (FE_MUNKAKOR, linked by FI_MUNKAVALLALO as
-- MunkasAsync joins them), the role's fitness type and validity. Unit, serial number and work-start
-- date and time have no column in these tables: NULL.
CREATE OR REPLACE VIEW "FE_MUNKAVALLALO_MUNKAKOR" AS
    SELECT mv.id_munkavallalo, mk.fi_munkavallalo, mv.munkavallalo_nev, mv.pozicio, mk.eng_tipus,
           NULL::numeric AS fi_egyseg, NULL::numeric AS folyosszam, NULL::timestamp AS munkakezdo,
           NULL::interval AS munkakezdo_ido, mk.valid_betag AS validtol, mk.valid_kilepes AS validig
    FROM fe_munkakor mk JOIN fe_munkavallalo mv ON mv.id_munkavallalo = mk.fi_munkavallalo;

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

-- Online booking (ReservationService). Its list calls run as CommandType.StoredProcedure commands with
-- named parameters (names as the caller writes them, so the mixed-case ones are quoted here), which
-- Npgsql sends as SELECT * FROM name(param := ...): each is a function whose columns the caller maps to
-- its types by name. The bookable world is what the program keeps: doctors (KEZELO, AKTIVKEZELO 'I',
-- ELOJEGYZES 'I') in units (EGYSKEZEL), the examination types a doctor may be booked for
-- (KEZELO_VIZSG_TIPUS_ELOJEGYZ, length PERC of ELVEGEZHETO_VIZSGALAT_TIPUSOK) and the free slots
-- (RENDELESI_NAP, SZABAD 1) from now on that the activation of opening hours laid out (above).

-- sp_NET_SubunitInitList (RevervableSubunitList): the active units (Id, Name) that have free slots ahead,
-- their own or their bookable doctors'. appGroup and seged (false and '' from the caller) are taken only.
CREATE OR REPLACE FUNCTION sp_net_subunitinitlist("appGroup" boolean, seged text) RETURNS TABLE (id numeric, name text)
LANGUAGE sql STABLE AS $$
    SELECT e.id_egyseg, e.egysegnev FROM egyseg e
    WHERE e.aktivegyseg = 'I' AND EXISTS (
        SELECT 1 FROM rendelesi_nap n WHERE n.szabad = 1 AND n.kezd >= localtimestamp
          AND (n.egysegid = e.id_egyseg
               OR n.egysegid IS NULL AND EXISTS (SELECT 1 FROM egyskezel ek JOIN kezelo k ON k.id_kezelo = ek.if_kezelo
                                                 WHERE ek.if_egyseg = e.id_egyseg AND k.id_kezelo = n.dolgozoid
                                                   AND k.aktivkezelo = 'I' AND k.elojegyzes = 'I')))
    ORDER BY e.egysegnev
$$;

-- sp_NET_DoctorInitList (RevervableDoctorsList): the bookable doctors (Id, Name) with free slots ahead.
CREATE OR REPLACE FUNCTION sp_net_doctorinitlist("appGroup" boolean, seged text) RETURNS TABLE (id numeric, name text)
LANGUAGE sql STABLE AS $$
    SELECT k.id_kezelo, k.kezelonev FROM kezelo k
    WHERE k.aktivkezelo = 'I' AND k.elojegyzes = 'I'
      AND EXISTS (SELECT 1 FROM rendelesi_nap n WHERE n.dolgozoid = k.id_kezelo AND n.egysegid IS NULL
                    AND n.szabad = 1 AND n.kezd >= localtimestamp)
    ORDER BY k.kezelonev
$$;

-- sp_NET_Setup (GetDoctorOpenTimes): the value of the SETUP row param (C_ERTEK, else T_ERTEK, else
-- N_ERTEK), no row when there is none.
CREATE OR REPLACE FUNCTION sp_net_setup(param text) RETURNS TABLE (ertek text)
LANGUAGE sql STABLE AS $$
    SELECT coalesce(s.c_ertek, s.t_ertek, s.n_ertek::text) FROM setup s WHERE s.id = param
$$;

-- Minutes a booking of examination type vizsg lasts: the length asked, else the type's PERC, else 0.
CREATE OR REPLACE FUNCTION sp_net_hossz(kert numeric, vizsg numeric) RETURNS interval
LANGUAGE sql STABLE AS $$
    SELECT make_interval(mins => coalesce(nullif(kert, 0),
        (SELECT v.perc FROM elvegezheto_vizsgalat_tipusok v WHERE v.id_v_tipus = vizsg), 0)::integer)
$$;

-- May the doctor be booked for the examination type (0: any) in the unit (0: any)?
CREATE OR REPLACE FUNCTION sp_net_foglalhato(orvos numeric, vizsg numeric, egyseg numeric) RETURNS boolean
LANGUAGE sql STABLE AS $$
    SELECT EXISTS (SELECT 1 FROM kezelo k WHERE k.id_kezelo = orvos AND k.aktivkezelo = 'I' AND k.elojegyzes = 'I')
       AND (coalesce(vizsg, 0) = 0 OR EXISTS (SELECT 1 FROM kezelo_vizsg_tipus_elojegyz kv
                                               WHERE kv.fi_kezelo = orvos AND kv.fi_v_tipus = vizsg))
       AND (coalesce(egyseg, 0) = 0 OR EXISTS (SELECT 1 FROM egyskezel ek WHERE ek.if_kezelo = orvos AND ek.if_egyseg = egyseg))
$$;

-- sp_NET_DoctorTimes (GetDoctorOpenTimes): the starts (Kezd) of the doctor's free slots from now on from
-- which unbroken free slots (each starting where the one before ends) last the examination's length
-- (examtypeDuration minutes, else the type's PERC, else one slot); none when the doctor may not be
-- booked for the type in the unit.
CREATE OR REPLACE FUNCTION sp_net_doctortimes("doctorId" numeric, "examtypeDuration" numeric, "examtypeId" numeric, "subunitId" numeric)
RETURNS TABLE (kezd timestamp)
LANGUAGE sql STABLE AS $$
    WITH s AS (
        SELECT n.kezd, n.vege, n.szabad,
               CASE WHEN n.szabad = 1 AND lag(n.szabad) OVER w = 1 AND lag(n.vege) OVER w = n.kezd THEN 0 ELSE 1 END AS uj
        FROM rendelesi_nap n
        WHERE n.dolgozoid = "doctorId" AND n.egysegid IS NULL AND n.kezd >= localtimestamp
        WINDOW w AS (ORDER BY n.kezd)),
    r AS (SELECT s.kezd, s.vege, s.szabad, sum(s.uj) OVER (ORDER BY s.kezd) AS sor FROM s),
    f AS (SELECT r.kezd, max(r.vege) OVER (PARTITION BY r.sor) AS vege FROM r WHERE r.szabad = 1)
    SELECT f.kezd FROM f
    WHERE sp_net_foglalhato("doctorId", "examtypeId", "subunitId")
      AND f.vege >= f.kezd + sp_net_hossz("examtypeDuration", "examtypeId")
    ORDER BY f.kezd
$$;

-- sp_NET_CreateReservation (SaveReservation): books the patient with the doctor from DateStart until
-- DateEnd. The slots starting in that time must follow each other from DateStart without a gap and reach
-- DateEnd ('Nem található a kért időpont.' when they do not, or when DateStart lies behind), and must all
-- be free ('A kért időpont már betelt.' when one is taken); the doctor must be bookable for the service
-- in the unit, and the patient's names, birth date and e-mail are needed. The patient is found by TAJ (by
-- name and birth date without one) or made (BETEG, the e-mail as ELOJEGYZES_EMAIL); the booking is what the program's own booking
-- (ElojegyzesService.SetBetegElo and DailyElojegyzesSave) leaves: a BETEG_ELOJEGYZETTEK row per slot
-- (ID_REND_FO the first slot), the first slot SZABAD 0 and the others -1, and a register row (KARTONOZO,
-- key from ID_OSZTO 'KARTONOZO' when that counter exists, FORRAS 'NET', the comment in MEGJ) with its
-- KARTONOZO_KULSO_ELOJEGYZES row; TIPUS 'E' on the booking rows and 'N' (booked, not yet arrived) on the
-- register row, as that booking writes them. Answers a row: the register id, haserror and error ('Sikeres foglalás'
-- when booked), which Npgsql also gives the output parameters @haserror and @error. Concurrent bookings
-- of one doctor wait for each other (the doctor's slots are locked).
CREATE OR REPLACE FUNCTION sp_net_createreservation("SpecializationId" numeric, "ServiceId" numeric, "ServiceName" text,
    "DoctorId" numeric, "DateStart" timestamp, "DateEnd" timestamp, "ServiceLength" integer,
    "PatientFirstname" text, "PatientLastname" text, "PatientPhone" text, "PatientEmail" text,
    "PatientDateOfBirth" timestamp, "PatientGender" text, "PatientTAJ" text, "Comment" text,
    OUT foglid text, OUT haserror boolean, OUT error text)
LANGUAGE plpgsql AS $$
DECLARE
    slot record;
    veg timestamp := "DateStart";
    elso integer;
    beteg_id numeric;
    tajszam text := nullif(regexp_replace(coalesce("PatientTAJ", ''), '[^0-9]', '', 'g'), '');
    teljes_nev text := trim(coalesce("PatientLastname", '') || ' ' || coalesce("PatientFirstname", ''));
    kart numeric;
BEGIN
    haserror := true;
    IF trim(coalesce("PatientFirstname", '')) = '' OR trim(coalesce("PatientLastname", '')) = ''
       OR "PatientDateOfBirth" IS NULL OR trim(coalesce("PatientEmail", '')) = '' THEN
        error := 'Hiányzó adat: név, születési dátum és e-mail cím szükséges.';
        RETURN;
    END IF;
    IF NOT sp_net_foglalhato("DoctorId", "ServiceId", "SpecializationId") THEN
        error := 'Az orvoshoz ez a szolgáltatás nem foglalható.';
        RETURN;
    END IF;
    PERFORM 1 FROM rendelesi_nap n WHERE n.dolgozoid = "DoctorId" AND n.egysegid IS NULL
        AND n.kezd >= "DateStart" AND n.kezd < "DateEnd" ORDER BY n.id FOR UPDATE;
    FOR slot IN SELECT n.id, n.kezd, n.vege, n.szabad FROM rendelesi_nap n
                WHERE n.dolgozoid = "DoctorId" AND n.egysegid IS NULL AND n.kezd >= "DateStart" AND n.kezd < "DateEnd"
                ORDER BY n.kezd LOOP
        EXIT WHEN slot.kezd <> veg;
        IF slot.szabad <> 1 THEN
            error := 'A kért időpont már betelt.';
            RETURN;
        END IF;
        veg := slot.vege;
    END LOOP;
    IF "DateStart" < localtimestamp OR "DateEnd" <= "DateStart" OR veg < "DateEnd" THEN
        error := 'Nem található a kért időpont.';
        RETURN;
    END IF;

    SELECT b.id_beteg INTO beteg_id FROM beteg b
    WHERE CASE WHEN tajszam IS NOT NULL THEN replace(replace(b.taj, ' ', ''), '-', '') = tajszam
               ELSE b.betegnev = teljes_nev AND b.szuldat::date = "PatientDateOfBirth"::date END
    ORDER BY b.id_beteg LIMIT 1;
    IF beteg_id IS NULL THEN
        INSERT INTO beteg (betegnev, szuldat, taj, elojegyzes_email, telefon1, betegneme, fi_felvivo, fi_kezelo, moddatum)
        VALUES (teljes_nev, "PatientDateOfBirth", tajszam, "PatientEmail", "PatientPhone", "PatientGender", 0, 0, localtimestamp)
        RETURNING id_beteg INTO beteg_id;
    END IF;

    FOR slot IN SELECT n.id, n.kezd, n.vege, n.fi_kezeloszoba FROM rendelesi_nap n
                WHERE n.dolgozoid = "DoctorId" AND n.egysegid IS NULL AND n.kezd >= "DateStart" AND n.kezd < "DateEnd"
                ORDER BY n.kezd LOOP
        elso := coalesce(elso, slot.id);
        INSERT INTO beteg_elojegyzettek (id_rend, kezd, vege, fi_beteg, fi_vizsg, fi_orvos, fi_kezeloszoba, tipus, perc,
                                         id_rend_fo, seged, fi_egyseg)
        VALUES (slot.id, slot.kezd, slot.vege, beteg_id, "ServiceId", "DoctorId", slot.fi_kezeloszoba, 'E', "ServiceLength",
                elso, 0, nullif("SpecializationId", 0));
        UPDATE rendelesi_nap SET szabad = CASE WHEN slot.id = elso THEN 0 ELSE -1 END WHERE id = slot.id;
    END LOOP;

    UPDATE id_oszto SET id = greatest(id, (SELECT coalesce(max(k.id_kart), 0) FROM kartonozo k)) + 1
        WHERE tabla = 'KARTONOZO' RETURNING id INTO kart;
    kart := coalesce(kart, (SELECT coalesce(max(k.id_kart), 0) + 1 FROM kartonozo k));
    INSERT INTO kartonozo (id_kart, if_egyseg, if_beteg, id_kartonozva, fi_kezelo, megj, tipus, datum, forras, fi_rendido,
                           fi_v_tipus, net_kod)
    VALUES (kart, coalesce("SpecializationId", 0), beteg_id, "DateStart", "DoctorId", "Comment", 'N', localtimestamp, 'NET', elso,
            "ServiceId", 'NET' || kart);
    INSERT INTO kartonozo_kulso_elojegyzes (fi_kart, net_kod, forras) VALUES (kart, 'NET' || kart, 'NET');

    foglid := kart::text;
    haserror := false;
    error := 'Sikeres foglalás';
END
$$;

-- sp_NET_InsertReservationConfirmationEmail (ReservationService.InsertEmail): puts a mail into the outbox
-- (EMAIL, sent by EmailService and the daily reminder task) and answers its id. Called as
-- EXEC sp_NET_InsertReservationConfirmationEmail @EmailCim, ..., @Kuldes, @NewEmailId OUTPUT, which the
-- stand-in's TSqlBatch turns into CALL ...(@EmailCim, ..., @Kuldes, NULL): a procedure whose INOUT
-- newemailid answers in the row CALL returns.
CREATE OR REPLACE PROCEDURE sp_net_insertreservationconfirmationemail(emailcim text, ceg text, fromemail text, subject text,
    body text, alapemail text, alapname text, developemail text, developname text, senddatum timestamp, kuldes text,
    INOUT newemailid integer DEFAULT NULL)
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO email (emailcim, ceg, fromemail, subject, body, alapemail, alapname, developemail, developname, datum, senddatum, kuldes)
    VALUES (emailcim, ceg, fromemail, subject, body, alapemail, alapname, developemail, developname, localtimestamp, senddatum, kuldes)
    RETURNING id INTO newemailid;
END
$$;

-- sp_PWA_GetPatientDocuments (GetPatientDocuments, the patient portal): the documents (Id, Name, Date) of
-- the patient that the portal user (WEBKEZELO.FELHASZNALO, not archived) may see through WEBKEZELO_BETEG
-- (not archived, within KEZD..VEGE): the PDFs of the patient's visits (PDF by FI_HISTORY -> HISTORY.FI_BETEG)
-- that may be published (PUBLIKALHATO 'I') and are within their publication time, dated by MODDATUM,
-- from..to when given, newest first. hasError and error come as inputs (the caller reads nothing back).
CREATE OR REPLACE FUNCTION sp_pwa_getpatientdocuments(username text, "patientId" integer, "hasError" boolean, error text,
    "from" timestamp DEFAULT NULL, "to" timestamp DEFAULT NULL)
RETURNS TABLE (id numeric, name text, date timestamp)
LANGUAGE sql STABLE AS $$
    SELECT p.id_pdf, coalesce(p.megnev, p.filenev), p.moddatum
    FROM pdf p JOIN history h ON h.id_history = p.fi_history
    WHERE h.fi_beteg = "patientId" AND p.publikalhato = 'I'
      AND coalesce(p.publikalas_kezd_datuma, '-infinity') <= localtimestamp
      AND coalesce(p.publikalas_vege_datuma, 'infinity') >= localtimestamp
      AND ("from" IS NULL OR p.moddatum >= "from") AND ("to" IS NULL OR p.moddatum <= "to")
      AND EXISTS (SELECT 1 FROM webkezelo w JOIN webkezelo_beteg wb ON wb.fi_webkezelo = w.id_webkezelo
                  WHERE w.felhasznalo = username AND coalesce(w.archiv, 'N') <> 'I'
                    AND wb.fi_beteg = "patientId" AND coalesce(wb.archiv, 'N') <> 'I'
                    AND coalesce(wb.kezd, '-infinity') <= localtimestamp AND coalesce(wb.vege, 'infinity') >= localtimestamp)
    ORDER BY p.moddatum DESC
$$;
