-- One side (REAL or TEST) of SAMPLE for the O, F or H stand-in (sample_postgresql_ofh.sql sets the names): the master
-- schema :m of user :d, with the system tables and the sample rows, readable by the job user :i; the work schema :w of
-- user :i with the work tables, and for O and H also :wo of user :o (the O user is in the I user's role).
CREATE SCHEMA :m AUTHORIZATION :"d";
CREATE SCHEMA :w AUTHORIZATION :"i";
GRANT USAGE ON SCHEMA :m TO :"i";
SET ROLE :"d";
SET search_path TO :m;
\ir schema.sql
\ir sample_rows.sql
GRANT SELECT ON ALL TABLES IN SCHEMA :m TO :"i";
SET ROLE :"i";
SET search_path TO :w;
\ir sample_work.sql
RESET ROLE;
\if :{?wo}
CREATE SCHEMA :wo AUTHORIZATION :"o";
SET ROLE :"o";
SET search_path TO :wo;
\ir sample_work.sql
RESET ROLE;
\endif
