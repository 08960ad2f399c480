-- The sample system SAMPLE for the stand-ins of Oracle (O), Symfoware (F) and HiRDB (H) (stubs/DbClients), on
-- PostgreSQL after sample_postgresql.sql, as the server's superuser:  psql -f sample_postgresql_ofh.sql
-- Users upper case as ii_sql_l builds them (O I_SAMPLE_<R|T>_<D|I|O>_ZZZZ, F and H ISAMPLE<R|T><D|I|O>ZZZZ), schemas
-- as ii_db_l.db_s names them, and the one-row tables of ii_db_l.from_dual_s. O and F in the database i_sample (O: the
-- option file's instance I_SAMPLE, F: I_<SYSTEM>), H in hirdb (the HiRDB stand-in's).
DROP DATABASE IF EXISTS hirdb;
\c i_sample
DROP SCHEMA IF EXISTS i_sample_r_d_zzzz, i_sample_r_i_zzzz, i_sample_r_o_zzzz, i_sample_t_d_zzzz, i_sample_t_i_zzzz,
 i_sample_t_o_zzzz, isamplermzzzz, isamplerwzzzz, isampletmzzzz, isampletwzzzz, rdbii_system CASCADE;
DROP TABLE IF EXISTS public.dual;
DROP ROLE IF EXISTS "I_SAMPLE_R_D_ZZZZ", "I_SAMPLE_R_O_ZZZZ", "I_SAMPLE_R_I_ZZZZ", "I_SAMPLE_T_D_ZZZZ", "I_SAMPLE_T_O_ZZZZ",
 "I_SAMPLE_T_I_ZZZZ", "ISAMPLERDZZZZ", "ISAMPLEROZZZZ", "ISAMPLERIZZZZ", "ISAMPLETDZZZZ", "ISAMPLETOZZZZ", "ISAMPLETIZZZZ";
-- each user: header, R/T, separator, D/I/O, separator, ZZZZ (the O user in the I user's role)
SELECT format('CREATE ROLE %I LOGIN PASSWORD %L', h || rt || s || k || s || 'ZZZZ', CASE rt WHEN 'R' THEN 'SampleReal1' ELSE 'SampleTest1' END)
 || CASE k WHEN 'O' THEN format(' IN ROLE %I', h || rt || s || 'I' || s || 'ZZZZ') ELSE '' END
 FROM (VALUES ('I_SAMPLE_', '_'), ('ISAMPLE', '')) AS x(h, s), (VALUES ('R'), ('T')) AS y(rt), (VALUES ('D'), ('I'), ('O')) AS z(k) ORDER BY k \gexec

-- O: FROM DUAL, F: FROM RDBII_SYSTEM.RDBII_ASSISTTABLE
CREATE TABLE public.dual(DUMMY CHAR(1));
CREATE SCHEMA rdbii_system;
CREATE TABLE rdbii_system.rdbii_assisttable(DUMMY CHAR(1));
INSERT INTO public.dual VALUES('X');
INSERT INTO rdbii_system.rdbii_assisttable VALUES('X');
GRANT USAGE ON SCHEMA rdbii_system TO PUBLIC;
GRANT SELECT ON public.dual, rdbii_system.rdbii_assisttable TO PUBLIC;
\set m i_sample_r_d_zzzz \set d I_SAMPLE_R_D_ZZZZ \set w i_sample_r_i_zzzz \set i I_SAMPLE_R_I_ZZZZ \set wo i_sample_r_o_zzzz \set o I_SAMPLE_R_O_ZZZZ
\ir sample_schemas.sql
\set m i_sample_t_d_zzzz \set d I_SAMPLE_T_D_ZZZZ \set w i_sample_t_i_zzzz \set i I_SAMPLE_T_I_ZZZZ \set wo i_sample_t_o_zzzz \set o I_SAMPLE_T_O_ZZZZ
\ir sample_schemas.sql
\unset wo
\set m isamplermzzzz \set d ISAMPLERDZZZZ \set w isamplerwzzzz \set i ISAMPLERIZZZZ
\ir sample_schemas.sql
\set m isampletmzzzz \set d ISAMPLETDZZZZ \set w isampletwzzzz \set i ISAMPLETIZZZZ
\ir sample_schemas.sql

-- H: FROM I*DZZZZ.ZZZZZZ_DUAL_TABLE, * the system and R or T
CREATE DATABASE hirdb ENCODING 'UTF8' LC_COLLATE 'C' LC_CTYPE 'C' TEMPLATE template0;
\c hirdb
\set m isamplerdzzzz \set d ISAMPLERDZZZZ \set w isamplerizzzz \set i ISAMPLERIZZZZ \set wo isamplerozzzz \set o ISAMPLEROZZZZ
\ir sample_schemas.sql
\set m isampletdzzzz \set d ISAMPLETDZZZZ \set w isampletizzzz \set i ISAMPLETIZZZZ \set wo isampletozzzz \set o ISAMPLETOZZZZ
\ir sample_schemas.sql
CREATE TABLE isamplerdzzzz.zzzzzz_dual_table(DUMMY CHAR(1));
CREATE TABLE isampletdzzzz.zzzzzz_dual_table(DUMMY CHAR(1));
INSERT INTO isamplerdzzzz.zzzzzz_dual_table VALUES('X');
INSERT INTO isampletdzzzz.zzzzzz_dual_table VALUES('X');
GRANT SELECT ON isamplerdzzzz.zzzzzz_dual_table, isampletdzzzz.zzzzzz_dual_table TO PUBLIC;
