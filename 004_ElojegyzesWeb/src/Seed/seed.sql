-- Rows a job cannot run without, loaded once with a new schema (Program.PrepareDatabaseAsync).
-- Each insert skips a row that is already there, so the blocks of several issues can stand together.

-- ID_OSZTO counters that AdminService.GetIdOszto bumps (its Single() fails without the row).
-- Lookup tables (issue #15): the new row of FE_JOGSI_TIPUS takes its key from here.
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_JOGSI_TIPUS', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_JOGSI_TIPUS');
-- Services no page calls (issue #35): the lab-result import opens an outpatient event (HISTORY) for a
-- request without one; reception books a patient to a unit (KARTONOZO).
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'HISTORY', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'HISTORY');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'KARTONOZO', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'KARTONOZO');
-- The FESZ dictionaries of SzotarService: exposure categories and types, protective equipment types,
-- restriction types.
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_EXPOZICIO_KATEGORIA', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_EXPOZICIO_KATEGORIA');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_EXPOZICIO_TIPUS', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_EXPOZICIO_TIPUS');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_VEDOFELSZ_TIPUS', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_VEDOFELSZ_TIPUS');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_KORLATOZAS_TIPUS', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_KORLATOZAS_TIPUS');
