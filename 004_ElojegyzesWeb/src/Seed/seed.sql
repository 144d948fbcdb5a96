-- Rows a job cannot run without, loaded once with a new schema (Program.PrepareDatabaseAsync).
-- Each insert skips a row that is already there, so the blocks of several issues can stand together.

-- ID_OSZTO counters that AdminService.GetIdOszto bumps (its Single() fails without the row).
-- Lookup tables (issue #15): the new row of FE_JOGSI_TIPUS takes its key from here.
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_JOGSI_TIPUS', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_JOGSI_TIPUS');
-- Employer dictionary (issue #10, Admin/Munkaado): new employers, sites, plants, job roles, exposures,
-- protective equipment and measurements take their keys from here.
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_MUNKAADO', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_MUNKAADO');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_TELEPHELY', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_TELEPHELY');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_UZEM', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_UZEM');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_MUNKAKOR', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_MUNKAKOR');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_EXPOZICIO', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_EXPOZICIO');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_VEDOFELSZERELES', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_VEDOFELSZERELES');
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'FE_MERES', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'FE_MERES');

-- FESZ visit workspace (issue #21): a new visit's examination row (FE_VIZSGALAT) takes its key from
-- UserService.GetIdOszto("fe_vizsgalat", ...), which looks the counter up by that exact name.
INSERT INTO ID_OSZTO (TABLA, ID) SELECT 'fe_vizsgalat', 0 WHERE NOT EXISTS (SELECT 1 FROM ID_OSZTO WHERE TABLA = 'fe_vizsgalat');
