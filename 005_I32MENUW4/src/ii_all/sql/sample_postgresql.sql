-- The sample system SAMPLE on PostgreSQL (product P, _DB_SOFT P15): the database i_sample with the REAL/TEST master (_m)
-- and work (_w) schemas of permission ZZZZ, their roles and the system tables. Run as the server's superuser:
--   psql -f sample_postgresql.sql
-- Role names as ii_sql_l builds them: i_sample_<r|t>_<d|i|o>_zzzz (d: system tables, i/o: the jobs' INP/OUT),
-- passwords the option file's _PASSWORD_REAL / _PASSWORD_TEST.
DROP DATABASE IF EXISTS i_sample;
DROP ROLE IF EXISTS i_sample_r_d_zzzz;
DROP ROLE IF EXISTS i_sample_r_o_zzzz;
DROP ROLE IF EXISTS i_sample_r_i_zzzz;
DROP ROLE IF EXISTS i_sample_t_d_zzzz;
DROP ROLE IF EXISTS i_sample_t_o_zzzz;
DROP ROLE IF EXISTS i_sample_t_i_zzzz;
CREATE ROLE i_sample_r_d_zzzz LOGIN PASSWORD 'SampleReal1';
CREATE ROLE i_sample_r_i_zzzz LOGIN PASSWORD 'SampleReal1';
CREATE ROLE i_sample_r_o_zzzz LOGIN PASSWORD 'SampleReal1' IN ROLE i_sample_r_i_zzzz;
CREATE ROLE i_sample_t_d_zzzz LOGIN PASSWORD 'SampleTest1';
CREATE ROLE i_sample_t_i_zzzz LOGIN PASSWORD 'SampleTest1';
CREATE ROLE i_sample_t_o_zzzz LOGIN PASSWORD 'SampleTest1' IN ROLE i_sample_t_i_zzzz;
CREATE DATABASE i_sample ENCODING 'UTF8' LC_COLLATE 'C' LC_CTYPE 'C' TEMPLATE template0;

\c i_sample
CREATE SCHEMA i_sample_r_m_zzzz AUTHORIZATION i_sample_r_d_zzzz;
CREATE SCHEMA i_sample_r_w_zzzz AUTHORIZATION i_sample_r_i_zzzz;
CREATE SCHEMA i_sample_t_m_zzzz AUTHORIZATION i_sample_t_d_zzzz;
CREATE SCHEMA i_sample_t_w_zzzz AUTHORIZATION i_sample_t_i_zzzz;
GRANT USAGE ON SCHEMA i_sample_r_m_zzzz TO i_sample_r_i_zzzz;
GRANT USAGE ON SCHEMA i_sample_t_m_zzzz TO i_sample_t_i_zzzz;

SET ROLE i_sample_r_d_zzzz;
SET search_path TO i_sample_r_m_zzzz;
\ir schema.sql
\ir sample_rows.sql
GRANT SELECT ON ALL TABLES IN SCHEMA i_sample_r_m_zzzz TO i_sample_r_i_zzzz;
GRANT UPDATE(SYSTEM_PASSWORD,SYSTEM_PASSWORD_LIMIT_DATE,SYSTEM_ERROR_COUNT) ON ZZZZZZ_I_SECURITY_TABLE TO i_sample_r_o_zzzz; -- the password change ZZZZ010121
SET ROLE i_sample_t_d_zzzz;
SET search_path TO i_sample_t_m_zzzz;
\ir schema.sql
\ir sample_rows.sql
GRANT SELECT ON ALL TABLES IN SCHEMA i_sample_t_m_zzzz TO i_sample_t_i_zzzz;
GRANT UPDATE(SYSTEM_PASSWORD,SYSTEM_PASSWORD_LIMIT_DATE,SYSTEM_ERROR_COUNT) ON ZZZZZZ_I_SECURITY_TABLE TO i_sample_t_o_zzzz; -- the password change ZZZZ010121
SET ROLE i_sample_r_d_zzzz;
SET search_path TO i_sample_r_m_zzzz;
\ir sample_time.sql
\ir sample_chart_print.sql
SET ROLE i_sample_r_i_zzzz;
SET search_path TO i_sample_r_w_zzzz;
\ir sample_work.sql
SET ROLE i_sample_t_i_zzzz;
SET search_path TO i_sample_t_w_zzzz;
\ir sample_work.sql
