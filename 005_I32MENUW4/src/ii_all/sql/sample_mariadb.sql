-- The sample system SAMPLE on MariaDB (product L, _DB_SOFT MRDB): its REAL/TEST master (_M) and work (_W) databases of
-- permission ZZZZ, their users and the system tables. Run as the server's root from this folder:
--   mariadb < sample_mariadb.sql
-- User ids as ii_sql_l builds them: I_SAMPLE_<R|T>_<D|I|O>_ZZZZ (D: system tables, I/O: the jobs' INP/OUT),
-- passwords the option file's _PASSWORD_REAL / _PASSWORD_TEST.
DROP DATABASE IF EXISTS i_sample_r_m_zzzz;
DROP DATABASE IF EXISTS i_sample_r_w_zzzz;
DROP DATABASE IF EXISTS i_sample_t_m_zzzz;
DROP DATABASE IF EXISTS i_sample_t_w_zzzz;
CREATE DATABASE i_sample_r_m_zzzz CHARACTER SET utf8mb4;
CREATE DATABASE i_sample_r_w_zzzz CHARACTER SET utf8mb4;
CREATE DATABASE i_sample_t_m_zzzz CHARACTER SET utf8mb4;
CREATE DATABASE i_sample_t_w_zzzz CHARACTER SET utf8mb4;

CREATE OR REPLACE USER 'I_SAMPLE_R_D_ZZZZ'@'%' IDENTIFIED BY 'SampleReal1';
CREATE OR REPLACE USER 'I_SAMPLE_R_I_ZZZZ'@'%' IDENTIFIED BY 'SampleReal1';
CREATE OR REPLACE USER 'I_SAMPLE_R_O_ZZZZ'@'%' IDENTIFIED BY 'SampleReal1';
CREATE OR REPLACE USER 'I_SAMPLE_T_D_ZZZZ'@'%' IDENTIFIED BY 'SampleTest1';
CREATE OR REPLACE USER 'I_SAMPLE_T_I_ZZZZ'@'%' IDENTIFIED BY 'SampleTest1';
CREATE OR REPLACE USER 'I_SAMPLE_T_O_ZZZZ'@'%' IDENTIFIED BY 'SampleTest1';
GRANT ALL ON i_sample_r_m_zzzz.* TO 'I_SAMPLE_R_D_ZZZZ'@'%';
GRANT ALL ON i_sample_t_m_zzzz.* TO 'I_SAMPLE_T_D_ZZZZ'@'%';
GRANT ALL ON i_sample_r_w_zzzz.* TO 'I_SAMPLE_R_I_ZZZZ'@'%','I_SAMPLE_R_O_ZZZZ'@'%';
GRANT ALL ON i_sample_t_w_zzzz.* TO 'I_SAMPLE_T_I_ZZZZ'@'%','I_SAMPLE_T_O_ZZZZ'@'%';
GRANT SELECT ON i_sample_r_m_zzzz.* TO 'I_SAMPLE_R_I_ZZZZ'@'%','I_SAMPLE_R_O_ZZZZ'@'%';
GRANT SELECT ON i_sample_t_m_zzzz.* TO 'I_SAMPLE_T_I_ZZZZ'@'%','I_SAMPLE_T_O_ZZZZ'@'%';
-- ii_sql2l_l connects with Database=mysql (the tables are named in full): a harmless table there lets the users in
GRANT SELECT ON mysql.time_zone_name TO 'I_SAMPLE_R_D_ZZZZ'@'%','I_SAMPLE_R_I_ZZZZ'@'%','I_SAMPLE_R_O_ZZZZ'@'%',
 'I_SAMPLE_T_D_ZZZZ'@'%','I_SAMPLE_T_I_ZZZZ'@'%','I_SAMPLE_T_O_ZZZZ'@'%';

USE i_sample_r_m_zzzz;
SOURCE schema.sql;
SOURCE sample_rows.sql;
USE i_sample_t_m_zzzz;
SOURCE schema.sql;
SOURCE sample_rows.sql;
-- the password change ZZZZ010121 (user O of its permission ZZZZ) saves the person's new password
GRANT UPDATE(SYSTEM_PASSWORD,SYSTEM_PASSWORD_LIMIT_DATE,SYSTEM_ERROR_COUNT) ON i_sample_r_m_zzzz.ZZZZZZ_I_SECURITY_TABLE TO 'I_SAMPLE_R_O_ZZZZ'@'%';
GRANT UPDATE(SYSTEM_PASSWORD,SYSTEM_PASSWORD_LIMIT_DATE,SYSTEM_ERROR_COUNT) ON i_sample_t_m_zzzz.ZZZZZZ_I_SECURITY_TABLE TO 'I_SAMPLE_T_O_ZZZZ'@'%';
USE i_sample_r_w_zzzz;
SOURCE sample_work.sql;
USE i_sample_t_w_zzzz;
SOURCE sample_work.sql;
USE i_sample_r_m_zzzz;
SOURCE sample_chart_print.sql;
USE i_sample_r_m_zzzz;
SOURCE sample_time.sql;
