-- The sample system's chart SALES (ICHART{SALES,...}: its definition lines T.TEXT=Sales ... CHART_TYPE=LINE ...) and
-- print definition SALES (IPRINT{SALES,...}), in the REAL master schema: sample_mariadb.sql and sample_postgresql.sql
-- load this file there.
INSERT INTO ZZZZZZ_CHART_TABLE(SYSTEM_CHART,SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,SYSTEM_CHART_KEY2,SYSTEM_CHART_DATA1) VALUES
 ('SALES',0,'T','TEXT','Sales'),('SALES',0,'X','TITLE','Month'),
 ('SALES',1,' ','CHART_TYPE','LINE'),('SALES',1,' ','LEGEND_TEXT','Shop A'),
 ('SALES',2,' ','LEGEND_TEXT','Shop B'),('SALES',2,' ','CHART_TYPE','COLUMN');
INSERT INTO ZZZZZZ_PRINT_TABLE(SYSTEM_PRINT,SYSTEM_SEQ,SYSTEM_PRINT_DATA) VALUES
 ('SALES',1,'PAGE=A4'),('SALES',2,'TEXT=20,20,Sales'),('SALES',3,'DATA=20,40,1,2');
