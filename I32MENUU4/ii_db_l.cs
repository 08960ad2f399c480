/*
 * Holds one set of SQL dialect fragments and builds schema-qualified names from them. The instance
 * is built around a helper, db_z_p, and all list, character and string work goes through it. set_b
 * takes a one-letter dialect code. It writes shared defaults into the public string fields,
 * overwrites part of them in the branch for that letter, and then records 25 entries keyed by
 * names such as "ACOS" and "TRUNC" into five parallel lists through p_v. db_s reads the prefix
 * fields and db_sep_s that set_b left, so its output depends on set_b having run first.
 */
using System.Collections;

/// <summary>
/// Every field is public and writable except db_z_p, which is private, and CHECK_TYPE_S, which is
/// readonly, so any holder of the instance can change what set_b wrote.
/// </summary>
public class
 ii_db_l
{
 /// <summary>
 /// Helper passed to the constructor and stored without a check; p_v, db_s and set_b make all their
 /// calls through it, so it must be non-null before any of them run.
 /// </summary>
 ii_z_l
            db_z_p ;
/// <summary>
/// These three start as null, unlike the fields below. varp_s gets a value from set_b's defaults,
/// but the two m_test fields are written only inside a dialect branch, so they stay null if db_ci
/// matches no branch.
/// </summary>
public  string  m_test1_s ;
public  string  m_test2_s ;
public  string  varp_s ;
/// <summary>
/// Five parallel lists filled only by p_v, one element each per call: a key, two text fragments and
/// two integers. Index i refers to the same entry in all five lists.
/// </summary>
public  ArrayList  s_k_a = new ArrayList ( );
public  ArrayList  s_s1_a = new ArrayList ( );
public  ArrayList  s_s2_a = new ArrayList ( );
public  ArrayList  i_cnt_a = new ArrayList ( );
public  ArrayList  i_oracle_a = new ArrayList ( );
/// <summary>
/// Prefix and suffix pairs for db_s. It uses the m_ pair when at_s_c(_pmx_si, 2) is 'M' and the w_
/// pair otherwise. Within a pair it takes the real values when e2s_b(real_test_si, "REAL") is true
/// and the test values otherwise.
/// </summary>
public  string  m_real1_s = "" ;
public  string  w_real1_s = "" ;
public  string  w_test1_s = "" ;
public  string  m_real2_s = "" ;
public  string  w_real2_s = "" ;
public  string  w_test2_s = "" ;
public  string  cursor1_s = "" ;
public  string  cursor2_s = "" ;
public  string  set1_s = "" ;
public  string  set2_s = "" ;
public  string  e_s = "" ;
public  string  d_s = "" ;
/// <summary>
/// Empty by default. The 'O', 'I', 'D', 'F' and 'H' branches set it to a FROM clause naming a fixed
/// table, while 'M', 'P' and 'L' leave it empty.
/// </summary>
public  string  from_dual_s = "" ;
public  string  substr_s = "" ;
public  string  lock1_s = "" ;
public  string  now_date_s = "" ;
public  string  now0_s = "" ;
public  string  now8_s = "" ;
public  string  now17_s = "" ;
/// <summary>
/// c_s is "+" for 'M' and "," for 'L', and "||" for every other branch. Only 'L' fills cl_s and
/// cr_s, with "CONCAT(" and ")".
/// </summary>
public  string  c_s = "" ;
public  string  cl_s = "" ;
public  string  cr_s = "" ;
public  string  atan2x_s = "" ;
public  string  lock2_s = "" ;
public  string  v_s = "" ;
public  string  ec_s = "" ;
public  string  sql_yyyymm_s = "" ;
public  string  sql_date_time_s = "" ;
public  string  sql_null_s = "" ;
public  string  end_s = "" ;
public  string  sql_length_s = "" ;
public  string  len1_s = "" ;
public  string  len2_s = "" ;
public  string  lenb1_s = "" ;
public  string  lenb2_s = "" ;
public  string  link_s = "" ;
public  string  admin_s = "" ;
public  string  ix_s = "" ;
public  string  found_s = "" ;
public  string  not_found_s = "" ;
/// <summary>
/// Set by all eight branches: "N" for 'M' and 'O', empty for the rest.
/// </summary>
public  string  n_s = "" ;
public  string  grant_add_s = "" ;
public  string  sql_nchar_s = "" ;
public  string  sql_nvarchar_s = "" ;
public  string  sql_varchar_s = "" ;
public  string  repeat_s = "" ;
public  string  user_sep_s = "" ;
public  string  db_sep_s = "" ;
/// <summary>
/// A fixed comma-separated list of nine type names. Because it is readonly, set_b cannot change it.
/// </summary>
public  readonly  string  CHECK_TYPE_S = "CHAR,NCHAR,DECIMAL,INT,FLOAT,VARCHAR,NVARCHAR,DATETIME,DATE" ;
public  string  rd_data_s = "" ;
public  string  rd_index_s = "" ;
public  string  sql_char_set_s = "" ;
/// <summary>
/// Both start as commas and are not part of set_b's defaults; only the 'D' and 'F' branches change
/// them, to " FROM " and " FOR ".
/// </summary>
public  string  from_s = "," ;
public  string  for_s = "," ;
public  string  mod1_s = "" ;
public  string  mod2_s = "" ;
public  string  mod3_s = "" ;
public  string  ceil_s = "" ;
public  string  log_s = "" ;
public  string  log10x1_s = "" ;
public  string  log10x2_s = "" ;
public  string  radians1_s = "" ;
public  string  radians2_s = "" ;
public  string  stdevs_s = "" ;
public  string  stdevp_s = "" ;
public  string  vars_s = "" ;
public  string  degrees1_s = "" ;
public  string  degrees2_s = "" ;
public  string  rand_s = "" ;
public  string  cot_s = "" ;
public  string  div1_s = "" ;
public  string  div2_s = "" ;
public  string  cast_oracle1_s = "" ;
public  string  cast_oracle2_s = "" ;
public  string  rollup1_s = "" ;
public  string  rollup2_s = "" ;
public  string  cube1_s = "" ;
public  string  cube2_s = "" ;
/// <summary>
/// Both default to 1 and are not reset by set_b's defaults. 'I' sets both to 3, 'L' sets only
/// utf8_get to 3, and 'D' sets only utf8_get to 4.
/// </summary>
public  int  utf8_get = 1 ;
public  int  utf8_set = 1 ;
public  string  c_begin1_s = "" ;
public  string  c_begin2_s = "" ;
public  string  c_begin3_s = "" ;
public  string  c_begin9_s = "" ;
public  string  o_fd_s = "" ;
public  string  o_fs_s = "" ;
public  string  o_wd_s = "" ;
public  string  o_ws_s = "" ;
public  string  o_end_sw_s = "" ;
public  string  c_cursor_s = "" ;
public  string  c_start_s = "" ;
public  string  c_fetch_s = "" ;
public  string  c_loop_s = "" ;
public  string  c_stop_s = "" ;
public  string  c_end0_s = "" ;
public  string  c_end1_s = "" ;
public  string  c_end2_s = "" ;
public  string  c_end3_s = "" ;
public  string  cursor_begin1_s = "" ;
public  string  cursor_begin2_s = "" ;
public  string  cursor_begin3_s = "" ;
public  string  cursor_begin9_s = "" ;
public  string  cursor_cursor_s = "" ;
public  string  cursor_start_s = "" ;
public  string  cursor_start_new_s = "" ;
public  string  cursor_fetch_s = "" ;
public  string  cursor_loop_s = "" ;
public  string  cursor_stop_s = "" ;
public  string  cursor_end0_s = "" ;
public  string  cursor_end1_s = "" ;
public  string  cursor_end2_s = "" ;
public  string  cursor_end3_s = "" ;
public  string  func_returns_s = "" ;
public  string  func_begin_s = "" ;
public  string  func_end_s = "" ;
public  string  o_in1_s = "" ;
public  string  o_in2_s = "" ;
public  string  o_set_s = "" ;
public  string  o_e_s = "" ;
public  string  o_from_s = "" ;
public  string  o_default_s = "" ;
public  string  o_data_s = "" ;
public  string  o_data_sql_s = "" ;
public  string  o_l_s = "" ;
public  string  o_r_s = "" ;
public  string  o_then_s = "" ;
public  string  o_end_if_s = "" ;
public  string  o_new_s = "" ;
public  string  o_old_s = "" ;
public  string  o_end_s = "" ;
public  string  o_declare_s = "" ;
public  string  o_trig1_s = "" ;
public  string  o_trig2_s = "" ;
public  string  o_trig3_s = "" ;
public  string  object_begin_s = "" ;
public  string  object_end_s = "" ;
public  string  object_as_s = "" ;
public  string  object_main_s = "" ;
public  string  proc_s = "" ;
public  string  proc_l_s = "" ;
public  string  proc_r_s = "" ;
public  string  o_if_s = "" ;
public  string  find1_s = "" ;
public  string  find2_s = "" ;
public  string  find3_s = "" ;
/// <summary>
/// Starts as "TRUNC" and is not in set_b's defaults. Only the 'M' branch ("ROUND(") and the 'L'
/// branch ("TRUNCATE") assign it, so other dialects keep whatever an earlier call left, and that
/// value goes into the TRUNC entry.
/// </summary>
public  string  trunc1_s = "TRUNC" ;
public  string  trunc2_s = "" ;
public  string  day1_s = "" ;
public  string  day2_s = "" ;
public  string  day3_s = "" ;
public  string  week1_s = "" ;
public  string  week2_s = "" ;
public  string  date1_s = "" ;
public  string  date2_s = "" ;
public  string  date3_s = "" ;
public  string  date4_s = "" ;
/// <summary>
/// Only stores the helper. Every other field keeps its initializer until set_b runs.
/// </summary>
public  ii_db_l
 (
   ii_z_l
                z_ni
   )
 {
db_z_p = z_ni ;
 }

/// <summary>
/// Appends one value to each of the five lists in the same order, so the lists keep equal lengths
/// as long as entries are added only here. Strings are immutable, so each entry keeps the text a
/// field held at the call, not any later reassignment of that field.
/// </summary>
void
   p_v ( string k_i , string s1_i , string s2_i , int cnt_i , int oracle_i
 )
 {
db_z_p.add_s ( s_k_a , k_i ) ;
db_z_p.add_s ( s_s1_a , s1_i ) ;
db_z_p.add_s ( s_s2_a , s2_i ) ;
db_z_p.add_i ( i_cnt_a , cnt_i ) ;
db_z_p.add_i ( i_oracle_a , oracle_i ) ;
 }

/// <summary>
/// Builds a name from the fields set_b filled and changes no state. A tail is appended unless
/// db_z_p.length(_pmx_si) is above 3 and at_s_c gives 'X' at position 3. The tail is permission_si,
/// then "" or "__" when position 1 is '_' (empty on the m_ side), or part_si otherwise, then
/// substring3_s(inp_out_si, 0, 1) on the w_ side only. For a three-character _pmx_si with '_' at 1
/// and 'M' at 2, the tail is just permission_si.
/// </summary>
public string
 db_s ( string _pmx_si , string real_test_si , string inp_out_si , string
 permission_si , string part_si , char db_ci
   )
 {
// The left part picks the m_ or w_ pair by position 2. The middle is "D" (m_ side) or
// substring3_s(inp_out_si, 0, 1) (w_ side) when e4c_b(db_ci, 'O', 'H', 'D') is true, "M" or "W"
// for 'F', and empty otherwise. Then come db_sep_s and permission_si; permission_si is dropped for
// 'D' and lower-cased for 'L'. Example after set_b('M', "AB", …) with real, permission "ABC" and
// e4c_b false: "I_AB_R_M" + "_" + "ABC" + ".DBO." gives "I_AB_R_M_ABC.DBO.", and the tail above
// makes "I_AB_R_M_ABC.DBO.ABC".
return
 ( ( 'M' == db_z_p.at_s_c ( _pmx_si , 2 ) ) ? ( string ) ( ( db_z_p.e2s_b (
 real_test_si , "REAL" ) ? m_real1_s : m_test1_s ) + ( db_z_p.e4c_b ( db_ci
 , 'O' , 'H' , 'D' ) ? "D" : ( 'F'
 == db_ci ) ? "M" : ( "" ) ) + db_sep_s + ( ( 'D' == db_ci ) ? ( "" ) : ( (
 'L' == db_ci ) ? db_z_p.lower_s ( permission_si ) : permission_si ) ) + (
 db_z_p.e2s_b ( real_test_si , "REAL" ) ? m_real2_s : m_test2_s ) ) : (
 string ) ( ( db_z_p.e2s_b ( real_test_si , "REAL" ) ? w_real1_s : w_test1_s
 ) + ( db_z_p.e4c_b ( db_ci , 'O' , 'H' , 'D' ) ? db_z_p.substring3_s (
 inp_out_si , 0 , 1 ) : ( 'F' == db_ci ) ? "W" : ( "" ) ) + db_sep_s + ( (
 'D' == db_ci ) ? ( "" ) : ( ( 'L' == db_ci ) ? db_z_p.lower_s (
 permission_si ) : permission_si ) ) + ( db_z_p.e2s_b ( real_test_si , "REAL"
 ) ? w_real2_s : w_test2_s ) ) ) + ( ! ( 3 >= db_z_p.length ( _pmx_si ) || 'X'
 != db_z_p.at_s_c ( _pmx_si , 3 ) ) ? ( "" ) : ( permission_si + ( '_' == db_z_p
 .at_s_c ( _pmx_si , 1 ) ? 'M' == db_z_p.at_s_c ( _pmx_si , 2 ) ? ( "" ) : (
 "__" ) : part_si ) + ( 'M' == db_z_p.at_s_c ( _pmx_si , 2 ) ? ( "" ) : (
 db_z_p.substring3_s ( inp_out_si , 0 , 1 ) ) ) ) ) ;
 }

/// <summary>
/// Fills the dialect fields for db_ci: defaults first, then one branch for 'M', 'O', 'I', 'P', 'L',
/// 'D', 'F' or 'H', then the p_v entries. system_si is spliced into the name prefixes, and
/// db_soft_si is consulted only by the 'M' branch. Its only return value is 0.
/// </summary>
public int
   set_b ( char db_ci , string system_si , string db_soft_si
 )
   {
// Shared defaults. Each branch overwrites only some of them, so a value here holds for a dialect
// unless its branch says otherwise. A db_ci outside the eight letters keeps just these, and the
// prefix fields keep their earlier values.
user_sep_s = "_";
db_sep_s = "_";
from_dual_s = ( "" );
v_s = ( "V_" );
e_s = ( ";" );
d_s = ( "D" );
ix_s = ( "" );
sql_length_s = ( "LENGTH" );
len1_s = ( "LENGTH" );
lenb1_s = ( "LENGTH" );
grant_add_s = ( "" );
o_fd_s = ( "F_" );
o_fs_s = ( "F_" );
o_wd_s = ( "W_" );
o_ws_s = ( "W_" );
c_begin1_s = ( "" );
c_begin2_s = ( "" );
c_begin3_s = ( "" );
c_begin9_s = ( "" );
// The 'D' branch appends "(" to this default rather than replacing it, which gives "DECLARE
// O_CURSOR CURSOR FOR (". The matching ");" is its c_start_s.
c_cursor_s = ( "DECLARE O_CURSOR CURSOR FOR " );
c_start_s = ( ";" );
// Most branches prepend their OPEN and loop header to this default, so it must be set before the
// branch runs. For 'M' the result is " OPEN O_CURSOR; WHILE 0 = 0 BEGIN FETCH O_CURSOR INTO ".
c_fetch_s = ( "FETCH O_CURSOR INTO " );
c_loop_s = ( "" );
o_end_sw_s = ( "O_END_SW" );
c_end0_s = ( "" );
c_end1_s = ( "" );
c_end2_s = ( "" );
c_end3_s = ( "" );
cursor_begin1_s = ( "" );
cursor_begin2_s = ( "" );
cursor_begin3_s = ( "" );
// 'I' and 'L' prepend a C_END declaration to this default. For 'I' that yields " DECLARE C_END INT
// DEFAULT 0;  DECLARE ".
cursor_begin9_s = ( " DECLARE " );
cursor_cursor_s = ( ";DECLARE C_CURSOR CURSOR FOR " );
cursor_start_s = ( ";" );
cursor_fetch_s = ( " FETCH C_CURSOR INTO " );
cursor_loop_s = ( "" );
cursor_end0_s = ( "" );
cursor_end1_s = ( "" );
cursor_end2_s = ( "" );
cursor_end3_s = ( "" );
o_declare_s = ( "DECLARE " );
o_in1_s = ( " " );
o_in2_s = ( " " );
func_returns_s = ( " RETURNS " );
func_begin_s = ( "" );
func_end_s = ( "" );
o_data_s = ( " D_" );
o_data_sql_s = ( " D_" );
o_set_s = ( "SET " );
o_e_s = ( "=" );
o_from_s = ( "=" );
o_default_s = ( " DEFAULT " );
o_l_s = ( "" );
o_r_s = ( "" );
o_then_s = ( " THEN " );
o_end_if_s = ( " END IF;" );
o_new_s = ( " NEW." );
o_old_s = ( " OLD." );
o_if_s = ( " IF " );
o_trig1_s = ( " AFTER UPDATE OR INSERT OR DELETE ON " );
o_trig2_s = ( "" );
o_trig3_s = ( "" );
object_begin_s = ( " BEGIN " );
object_end_s = ( " END;END " );
object_as_s = ( "" );
o_end_s = ( " END;" );
object_main_s = ( " BEGIN " );
proc_s = ( "CALL" );
proc_l_s = ( "(" );
proc_r_s = ( ")" );
// The default gives a MOD( , ) call shape. The 'M' branch changes the three parts to "", "%" and
// "", so joining them around a and b gives a%b instead of MOD(a,b).
mod1_s = ( "MOD(" );
mod2_s = ( "," );
mod3_s = ( ")" );
ceil_s = ( "CEILING" );
log_s = ( "LOG" );
log10x1_s = ( "LOG10" );
radians1_s = ( "RADIANS" );
degrees1_s = ( "DEGREES" );
rand_s = ( "RAND()" );
cot_s = ( "COT" );
atan2x_s = ( "ATAN2" );
div1_s = ( "" );
div2_s = ( "" );
// Sample and population forms share the same default name. Branches that differ override one or
// both.
stdevs_s = ( "STDDEV" );
stdevp_s = ( "STDDEV" );
vars_s = ( "VARIANCE" );
varp_s = ( "VARIANCE" );
rollup1_s = ( "ROLLUP" );
rollup2_s = ( "" );
cube1_s = ( "CUBE" );
cube2_s = ( "" );
// Besides the name prefixes, this branch switches variables to @-prefixed forms (v_s, o_data_s,
// o_fd_s, o_end_sw_s), empties the statement terminator e_s, and uses DATALENGTH as sql_length_s.
if ( 'M' == db_ci )
 {
d_s = "@" ;
m_real1_s = ( "I_" + system_si + "_R_M" );
m_real2_s = ( ".DBO." );
m_test1_s = ( "I_" + system_si + "_T_M" );
m_test2_s = ( ".DBO." );
w_real1_s = ( "I_" + system_si + "_R_W" );
w_real2_s = ( ".DBO." );
w_test1_s = ( "I_" + system_si + "_T_W" );
w_test2_s = ( ".DBO." );
link_s = ( "." );
c_s = ( "+" );
end_s = ( "" );
ec_s = ( "," );
cursor1_s = ( "DECLARE" );
cursor2_s = ( "CURSOR FOR" );
set1_s = ( "SELECT" );
set2_s = ( "=" );
// A chained assignment, so both fields get the same GETDATE() text.
now_date_s = now0_s = ( "GETDATE()" );
now8_s = ( "CONVERT(CHAR(8),GETDATE(),112)" );
// Style 121 gives "yyyy-mm-dd hh:mi:ss.mmm" in 23 characters. Removing two dashes, two colons, the
// dot and the space leaves 17 digits, the same length as the other dialects' now17_s.
now17_s = ( "REPLACE(REPLACE(REPLACE(REPLACE(CONVERT(CHAR(23),GETDATE(),121),'-',''),':',''),'.',''),' ','')"
 );
substr_s = ( "SUBSTRING" );
lock1_s = ( "(UPDLOCK)" );
lock2_s = ( "" );
sql_yyyymm_s = ( "CONVERT(CHAR(6),GETDATE(),112)" );
sql_date_time_s = ( "DATETIME" );
sql_null_s = ( "NULL" );
sql_nchar_s = ( "NCHAR" );
sql_nvarchar_s = ( "NVARCHAR" );
sql_varchar_s = ( "VARCHAR" );
admin_s = ( "SA" );
found_s = ( "M2714" );
not_found_s = ( "M208" );
// grant_add_s keeps its empty default when starts_with_b(db_soft_si, "M2000") is true.
if ( ! db_z_p.starts_with_b ( db_soft_si , "M2000" ) ) grant_add_s =
 "VIEW DEFINITION," ;
sql_length_s = ( "DATALENGTH" );
v_s = ( "@" );
e_s = ( "" );
n_s = ( "N" );
repeat_s = ( "REPLICATE" );
o_data_s = o_data_sql_s = " @_" ;
o_fd_s = ( "@F_" );
o_fs_s = ( "@F_" );
o_wd_s = ( "@W_" );
o_ws_s = ( "@W_" );
o_end_sw_s = ( "@O_END_SW" );
o_then_s = " " ;
o_end_if_s = " " ;
// The fetch loop is split over three fields: the WHILE header before FETCH, c_loop_s setting
// @O_END_SW when @@FETCH_STATUS is nonzero, and c_stop_s breaking, closing and deallocating. Text
// placed between them runs once per fetched row.
c_fetch_s = ( " OPEN O_CURSOR; WHILE 0 = 0 BEGIN " + c_fetch_s );
c_loop_s = ( "IF @@FETCH_STATUS<>0 SET @O_END_SW=1;" );
c_stop_s = ( "IF @O_END_SW<>0 BREAK;END; CLOSE O_CURSOR; DEALLOCATE O_CURSOR;"
 );
cursor_fetch_s = ( " OPEN C_CURSOR; WHILE 0 = 0 BEGIN" + cursor_fetch_s );
cursor_loop_s = ( ";IF @@FETCH_STATUS <> 0 BREAK;" );
cursor_stop_s = ( " END; CLOSE C_CURSOR; DEALLOCATE C_CURSOR;" );
func_begin_s = ( " AS BEGIN RETURN " );
func_end_s = ( " END " );
mod1_s = ( "" );
mod2_s = ( "%" );
mod3_s = ( "" );
o_default_s = ( "=" );
o_trig1_s = ( " ON " );
o_trig2_s = ( " AFTER UPDATE,INSERT,DELETE AS " );
o_new_s = ( " @_NEW_" );
o_old_s = ( " @_OLD_" );
object_as_s = ( " AS " );
proc_s = ( "EXEC" );
proc_l_s = ( "" );
proc_r_s = ( "" );
find1_s = ( "CHARINDEX(" );
find2_s = ( "," );
find3_s = ( ")" );
date1_s = ( "CONVERT(DATE," );
date2_s = ( "" );
date3_s = ( "" );
date4_s = ( ")" );
day1_s = ( "CONVERT(CHAR(8),DATEADD(DAY," );
day2_s = ( "," );
day3_s = ( "),112)" );
week1_s = ( "DATEPART(DW," );
week2_s = ( ")" );
trunc1_s = ( "ROUND(" );
trunc2_s = ( ",1)" );
stdevs_s = ( "STDEV" );
stdevp_s = ( "STDEVP" );
vars_s = ( "VAR" );
varp_s = ( "VARP" );
len1_s = ( "LEN" );
lenb1_s = ( "DATALENGTH(RTRIM(" );
lenb2_s = ( "))" );
atan2x_s = ( "ATN2" );
 }
else
 {
// This branch uses ":=" for assignment (set2_s, o_e_s, o_from_s), "||" for concatenation, and
// plain "." between prefix and name.
if ( 'O' == db_ci )
 {
m_real1_s = ( "I_" + system_si + "_R_" );
m_real2_s = ( "." );
m_test1_s = ( "I_" + system_si + "_T_" );
m_test2_s = ( "." );
w_real1_s = ( "I_" + system_si + "_R_" );
w_real2_s = ( "." );
w_test1_s = ( "I_" + system_si + "_T_" );
w_test2_s = ( "." );
link_s = ( ".." );
c_s = ( "||" );
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = ( ":=" );
from_dual_s = ( "FROM DUAL" );
now_date_s = now0_s = ( "SYSDATE" );
now8_s = ( "TO_CHAR(SYSDATE,'YYYYMMDD')" );
// The format yields 14 digits, and appending '000' pads the result to 17 characters.
now17_s = ( "TO_CHAR(SYSDATE,'YYYYMMDDHH24MISS')||'000'" );
substr_s = ( "SUBSTR" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE" );
sql_yyyymm_s = ( "TO_CHAR(SYSDATE,'YYYYMM')" );
sql_date_time_s = ( "TIMESTAMP" );
sql_null_s = ( "NULL" );
sql_nchar_s = ( "NCHAR" );
sql_nvarchar_s = ( "NVARCHAR2" );
sql_varchar_s = ( "VARCHAR2" );
admin_s = ( "SYSTEM" );
n_s = ( "N" );
repeat_s = ( "LPAD" );
c_cursor_s = ( " CURSOR O_CURSOR IS " );
c_fetch_s = ( " OPEN O_CURSOR; LOOP " + c_fetch_s );
// The loop ends through %NOTFOUND on the cursor, which sets O_END_SW for the EXIT WHEN in
// c_stop_s.
c_loop_s = ( "IF (O_CURSOR%NOTFOUND) THEN O_END_SW:=1;END IF;" );
c_stop_s = ( "EXIT WHEN (O_END_SW<>0);END LOOP; CLOSE O_CURSOR;" );
cursor_cursor_s = ( "; CURSOR C_CURSOR IS " );
cursor_fetch_s = ( " OPEN C_CURSOR; LOOP " + cursor_fetch_s );
cursor_loop_s = ( "; EXIT WHEN C_CURSOR%NOTFOUND;" );
cursor_stop_s = ( " END LOOP; CLOSE C_CURSOR;" );
func_returns_s = " RETURN " ;
func_begin_s = ( " AS " );
func_end_s = ( " " );
o_e_s = ( ":=" );
o_from_s = ( ":=" );
o_declare_s = ( "" );
o_in2_s = ( " IN " );
o_new_s = ( " :NEW." );
o_old_s = ( " :OLD." );
o_trig2_s = ( " FOR EACH ROW " );
object_as_s = ( " AS " );
object_end_s = ( " END;END;" );
find1_s = ( "INSTR(" );
find2_s = ( "," );
find3_s = ( ")" );
date1_s = ( "TO_DATE(SUBSTR(" );
date2_s = ( "" );
date3_s = ( "" );
date4_s = ( ",1,8),'YYYYMMDD')" );
day1_s = ( "TO_CHAR(" );
day2_s = ( "+(" );
day3_s = ( "),'YYYYMMDD')" );
week1_s = ( "TO_CHAR(" );
week2_s = ( ",'D')" );
o_fd_s = ( "F." );
o_fs_s = ( "F." );
o_set_s = ( "" );
ceil_s = ( "CEIL" );
log_s = ( "LN" );
log10x1_s = ( "LOG(10," );
log10x2_s = ( ")" );
// ATAN2(0,-1) is pi, so wrapping x gives (x)*pi/180; for example, 180 becomes pi. degrees2_s
// applies the inverse factor.
radians1_s = ( "(" );
radians2_s = ( ")*ATAN2(0,-1)/180" );
degrees1_s = ( "(" );
degrees2_s = ( ")*180/ATAN2(0,-1)" );
rand_s = ( "DBMS_RANDOM.VALUE" );
cot_s = ( "1/TAN" );
// The cast wrap and the TRUNC( ) integer-division wrap are set only in this branch and 'L' (div);
// elsewhere they stay empty.
cast_oracle1_s = ( "CAST(" );
cast_oracle2_s = ( " AS NUMBER(38,15))" );
div1_s = ( "TRUNC(" );
div2_s = ( ")" );
stdevp_s = ( "STDDEV_POP" );
varp_s = ( "VAR_POP" );
lenb1_s = ( "LENGTHB" );
 }
else
 {
// This is the only branch that sets ix_s. utf8_get and utf8_set both become 3.
if ( 'I' == db_ci )
 {
ix_s = ( "ix" );
m_real1_s = ( "I_" + system_si + "_R_M" );
m_real2_s = ( "." );
m_test1_s = ( "I_" + system_si + "_T_M" );
m_test2_s = ( "." );
w_real1_s = ( "I_" + system_si + "_R_W" );
w_real2_s = ( "." );
w_test1_s = ( "I_" + system_si + "_T_W" );
w_test2_s = ( "." );
link_s = ( "" );
c_s = ( "||" );
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = "=" ;
from_dual_s = ( "FROM SYSIBM.SYSDUMMY1" );
now_date_s = ( "CURRENT DATE" );
now0_s = ( "CURRENT TIMESTAMP" );
now8_s = ( "REPLACE(CHAR(CURRENT DATE),'-','')" );
now17_s = ( "CAST(REPLACE(REPLACE(CHAR(CURRENT TIMESTAMP),'-',''),'.','') AS CHAR(17))"
 );
substr_s = ( "SUBSTR" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE WITH RS" );
// Built from now8_s, so now8_s must be assigned first. Casting the eight-digit YYYYMMDD text to
// CHAR(6) keeps YYYYMM.
sql_yyyymm_s = ( "CAST(" + now8_s + " AS CHAR(6))" );
sql_date_time_s = ( "TIMESTAMP" );
sql_null_s = ( "" );
sql_nchar_s = ( "CHAR" );
sql_nvarchar_s = ( "VARCHAR" );
sql_varchar_s = ( "VARCHAR" );
// The admin name depends on db_z_p.os_c being 'W'.
admin_s = ( 'W' == db_z_p.os_c ? (
 "db2admin" ) : ( "db2inst1" ) ) ;
n_s = ( "" );
repeat_s = ( "REPEAT" );
utf8_get = utf8_set = 3 ;
// A NOT FOUND handler sets O_END_SW, so c_loop_s is empty and c_stop_s only tests the flag to
// leave O_LOOP.
c_start_s = ( ";DECLARE EXIT HANDLER FOR NOT FOUND SET O_END_SW=1;" );
c_fetch_s = ( " OPEN O_CURSOR;O_LOOP: LOOP " + c_fetch_s );
c_loop_s = ( "" );
c_stop_s = ( "IF O_END_SW<>0 THEN LEAVE O_LOOP;END IF;END LOOP O_LOOP; CLOSE O_CURSOR;"
 );
cursor_begin9_s = ( " DECLARE C_END INT DEFAULT 0; " + cursor_begin9_s );
cursor_start_s = ( ";DECLARE EXIT HANDLER FOR NOT FOUND SET C_END=1;" );
cursor_fetch_s = ( " OPEN C_CURSOR;C_LOOP: LOOP " + cursor_fetch_s );
cursor_loop_s = ( ";IF C_END=1 THEN LEAVE C_LOOP; END IF;" );
cursor_stop_s = ( " END LOOP C_LOOP; CLOSE C_CURSOR;" );
func_begin_s = ( " LANGUAGE SQL CONTAINS SQL NO EXTERNAL ACTION DETERMINISTIC RETURN "
 );
func_end_s = ( " " );
o_trig2_s = ( " REFERENCING NEW ROW AS XNEW OLD ROW AS XOLD FOR EACH ROW MODE DB2SQL "
 );
o_new_s = ( " XNEW." );
o_old_s = ( " XOLD." );
user_sep_s = ( "" );
db_sep_s = ( "_" );
find1_s = ( "POSSTR(" );
find2_s = ( ",CAST(" );
find3_s = ( " AS VARCHAR(3000)))" );
date1_s = ( "TIMESTAMP(CAST(" );
date2_s = ( "" );
date3_s = ( "" );
date4_s = ( " AS CHAR(8))||'000000')" );
day1_s = ( "SUBSTR(REPLACE(CHAR(" );
day2_s = ( "+(" );
day3_s = ( ") DAYS),'-',''),1,8)" );
week1_s = ( "DAYOFWEEK(" );
week2_s = ( ")" );
stdevs_s = ( "STDDEV_SAMP" );
vars_s = ( "VARIANCE_SAMP" );
// The length expression wraps its argument, giving CHARACTER_LENGTH(RTRIM(x),CODEUNITS32).
len1_s = ( "CHARACTER_LENGTH(RTRIM(" );
len2_s = ( "),CODEUNITS32)" );
 }
else
 {
// Cursor code here is wrapped as a temporary function: the begin parts create a function whose
// name ends in "__()", and the end parts return 0, select it and then drop it.
if ( 'P' == db_ci )
 {
m_real1_s = ( "I_" + system_si + "_R_M" );
m_real2_s = ( "." );
m_test1_s = ( "I_" + system_si + "_T_M" );
m_test2_s = ( "." );
w_real1_s = ( "I_" + system_si + "_R_W" );
w_real2_s = ( "." );
w_test1_s = ( "I_" + system_si + "_T_W" );
w_test2_s = ( "." );
link_s = ( "..." );
c_s = ( "||" );
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = ( "=" );
now_date_s = ( "CURRENT_DATE" );
now0_s = ( "CURRENT_TIMESTAMP" );
now8_s = ( "REPLACE(CAST(CURRENT_DATE AS CHAR(8)),'-','')" );
now17_s = "REPLACE(REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS CHAR(23)),'-',''),':',''),'.',''),' ','')"
 ;
substr_s = ( "SUBSTR" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE" );
// CAST(CURRENT_DATE AS CHAR(7)) gives "YYYY-MM", and removing the dash leaves the six-character
// YYYYMM.
sql_yyyymm_s = "REPLACE(CAST(CURRENT_DATE AS CHAR(7)),'-','')" ;
sql_date_time_s = ( "TIMESTAMP" );
sql_null_s = ( "" );
sql_nchar_s = ( "CHAR" );
sql_nvarchar_s = ( "VARCHAR" );
sql_varchar_s = ( "VARCHAR" );
admin_s = ( "postgres" );
n_s = ( "" );
repeat_s = ( "REPEAT" );
c_begin1_s = ( "CREATE OR REPLACE FUNCTION " );
c_begin2_s = ( "__() RETURNS INT " );
c_cursor_s = ( "O_CURSOR CURSOR IS " );
c_fetch_s = ( " OPEN O_CURSOR; LOOP " + c_fetch_s );
c_loop_s = ( "IF NOT FOUND THEN O_END_SW:=1;END IF;" );
c_stop_s = ( "IF O_END_SW<>0 THEN EXIT;END IF;END LOOP; CLOSE O_CURSOR;" );
c_end0_s = ( " RETURN 0;" );
c_end1_s = ( " SELECT " );
c_end2_s = ( "__(); DROP FUNCTION " );
c_end3_s = ( "__();" );
cursor_begin1_s = ( "CREATE OR REPLACE FUNCTION " );
cursor_begin2_s = ( "__() RETURNS INT " );
cursor_cursor_s = ( ";C_CURSOR CURSOR IS " );
cursor_fetch_s = ( " OPEN C_CURSOR; LOOP " + cursor_fetch_s );
cursor_loop_s = ( "IF NOT FOUND THEN EXIT;END IF;" );
cursor_stop_s = ( "END LOOP; CLOSE C_CURSOR;" );
cursor_end0_s = ( " RETURN 0;" );
cursor_end1_s = ( " SELECT " );
cursor_end2_s = ( "__(); DROP FUNCTION " );
cursor_end3_s = ( "__();" );
// Function and object bodies are enclosed in the same $SENTENCE__SENTENCE$ tag, so the begin and
// end strings must stay identical in that tag.
func_begin_s = ( " AS $SENTENCE__SENTENCE$ " );
func_end_s = ( " $SENTENCE__SENTENCE$ LANGUAGE SQL;" );
o_e_s = ( ":=" );
o_from_s = ( ":=" );
o_default_s = ( ":=" );
o_declare_s = ( "" );
o_trig2_s = ( " FOR EACH ROW EXECUTE PROCEDURE " );
o_trig3_s = ( "()" );
object_as_s = ( " RETURNS INT " );
object_begin_s = ( " AS $SENTENCE__SENTENCE$ " );
object_end_s = ( " END; $SENTENCE__SENTENCE$ LANGUAGE 'plpgsql';" );
proc_s = ( "SELECT" );
find1_s = ( "POSITION(" );
find2_s = ( " IN " );
find3_s = ( ")" );
date1_s = ( "TO_DATE(CAST(" );
date2_s = ( "" );
date3_s = ( "" );
date4_s = ( " AS CHAR(8)),'YYYYMMDD')" );
day1_s = ( "TO_CHAR(" );
day2_s = "+(" ;
day3_s = ( "),'YYYYMMDD')" );
// EXTRACT(DOW …) counts Sunday as 0, so adding 1 maps the week onto 1 through 7.
week1_s = "CAST(EXTRACT(DOW FROM " ;
week2_s = ( ")+1 AS INT)" );
o_set_s = ( "" );
log_s = ( "LN" );
log10x1_s = "LOG(10," ;
log10x2_s = ( ")" );
rand_s = ( "RANDOM()" );
stdevp_s = ( "STDDEV_POP" );
varp_s = ( "VAR_POP" );
lenb1_s = ( "OCTET_LENGTH" );
 }
else
 {
// Prefixes go through lower_s here, just as db_s lower-cases permission_si for 'L', so the whole
// name comes out lower case.
if ( 'L' == db_ci )
 {
m_real1_s = ( db_z_p.lower_s ( "I_" + system_si + "_R_M" ) );
m_real2_s = ( "." );
m_test1_s = ( db_z_p.lower_s ( "I_" + system_si + "_T_M" ) );
m_test2_s = ( "." );
w_real1_s = ( db_z_p.lower_s ( "I_" + system_si + "_R_W" ) );
w_real2_s = ( "." );
w_test1_s = ( db_z_p.lower_s ( "I_" + system_si + "_T_W" ) );
w_test2_s = ( "." );
link_s = ( "..." );
cl_s = "CONCAT(" ;
c_s = "," ;
cr_s = ")" ;
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = "=" ;
now_date_s = ( "CURRENT_DATE" );
now0_s = "NOW()" ;
// REPLACE removes the dashes from the date text, and LEFT keeps eight characters, giving YYYYMMDD.
now8_s = ( "LEFT(REPLACE(CURRENT_DATE,'-',''),8)" );
now17_s = ( "LEFT(CONCAT(REPLACE(REPLACE(REPLACE(REPLACE(NOW(),'-',''),':',''),'.',''),' ',''),'000'),17)"
 );
substr_s = ( "SUBSTRING" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE" );
sql_yyyymm_s = ( "LEFT(REPLACE(CURRENT_DATE,'-',''),6)" );
sql_date_time_s = ( "DATETIME" );
sql_null_s = ( "" );
sql_nchar_s = ( "CHAR" );
sql_nvarchar_s = ( "VARCHAR" );
sql_varchar_s = ( "VARCHAR" );
admin_s = ( "I_ROOT" );
n_s = ( "" );
repeat_s = ( "REPEAT" );
utf8_get = 3 ;
// Cursor code is wrapped as a procedure that is dropped if it exists, created with a "__" name
// suffix, called and then dropped again.
c_begin1_s = ( "DROP PROCEDURE IF EXISTS " );
c_begin2_s = ( "__;CREATE PROCEDURE " );
c_begin3_s = ( "__()" );
c_start_s = ( ";DECLARE CONTINUE HANDLER FOR NOT FOUND SET O_END_SW=1;" );
c_fetch_s = ( " OPEN O_CURSOR;O_LOOP: LOOP " + c_fetch_s );
c_loop_s = ( "" );
c_stop_s = ( "IF O_END_SW<>0 THEN LEAVE O_LOOP;END IF;END LOOP; CLOSE O_CURSOR;"
 );
c_end1_s = ( ";CALL " );
c_end2_s = ( "__(); DROP PROCEDURE IF EXISTS " );
c_end3_s = ( "__;" );
cursor_end1_s = ( ";CALL " );
cursor_end2_s = ( "__(); DROP PROCEDURE IF EXISTS " );
cursor_end3_s = ( "__;" );
cursor_begin1_s = ( "DROP PROCEDURE IF EXISTS " );
cursor_begin2_s = ( "__;CREATE PROCEDURE " );
cursor_begin3_s = ( "__()" );
cursor_begin9_s = ( " DECLARE C_END INT DEFAULT 0;" + cursor_begin9_s );
// SQLSTATE '02000' is the standard no-data condition. The CONTINUE handler sets C_END, and
// cursor_loop_s tests it to leave C_LOOP.
cursor_start_s =
 ( ";DECLARE CONTINUE HANDLER FOR SQLSTATE '02000' SET C_END=1;" );
cursor_fetch_s = ( " OPEN C_CURSOR;C_LOOP: LOOP " + cursor_fetch_s );
cursor_loop_s = ( ";IF C_END=1 THEN LEAVE C_LOOP; END IF;" );
cursor_stop_s = ( " END LOOP; CLOSE C_CURSOR;" );
cursor_end1_s = ( ";CALL " );
cursor_end2_s = ( "__(); DROP PROCEDURE IF EXISTS " );
cursor_end3_s = ( "__;" );
func_begin_s = ( " RETURN (" );
func_end_s = ( ")" );
o_trig2_s = ( " FOR EACH ROW " );
find1_s = ( "INSTR(" );
find2_s = ( "," );
find3_s = ( ")" );
date1_s = ( "CONCAT(SUBSTRING(" );
date2_s = ( ",1,4),'-',SUBSTRING(" );
date3_s = ( ",5,2),'-',SUBSTRING(" );
date4_s = ( ",7,2))" );
day1_s = ( "LEFT(REPLACE(ADDDATE(" );
day2_s = ( "," );
day3_s = ( "),'-',''),8)" );
week1_s = ( "DAYOFWEEK(" );
week2_s = ( ")" );
trunc1_s = ( "TRUNCATE" );
div1_s = ( "TRUNCATE(" );
div2_s = ( ",0)" );
stdevs_s = ( "STDDEV_SAMP" );
vars_s = ( "VAR_SAMP" );
len1_s = ( "CHAR_LENGTH" );
// Grouping syntax moves to a suffix here: the function-name parts are empty and " WITH ROLLUP" and
// " WITH CUBE" follow the list.
rollup1_s = ( "" );
rollup2_s = ( " WITH ROLLUP" );
cube1_s = ( "" );
cube2_s = ( " WITH CUBE" );
 }
else
 {
// Prefixes are just "R" or "T" with no system_si, and db_sep_s is emptied below, so names from
// db_s carry no separators.
if ( 'D' == db_ci )
 {
m_real1_s = ( "R" );
m_real2_s = ( "" );
m_test1_s = ( "T" );
m_test2_s = ( "" );
w_real1_s = ( "R" );
w_real2_s = ( "" );
w_test1_s = ( "T" );
w_test2_s = ( "" );
link_s = ( "..." );
c_s = ( "||" );
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = ( "=" );
from_dual_s = ( "FROM RDB$DATABASE" );
now_date_s = ( "CURRENT_DATE" );
now0_s = ( "CURRENT_TIMESTAMP" );
now8_s = ( "LEFT(REPLACE(CURRENT_DATE,'-',''),8)" );
now17_s = ( "LEFT(REPLACE(REPLACE(REPLACE(REPLACE(CURRENT_TIMESTAMP,'-',''),':',''),'.',''),' ',''),17)"
 );
substr_s = ( "SUBSTRING" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE" );
sql_yyyymm_s = ( "LEFT(REPLACE(CURRENT_DATE,'-',''),6)" );
sql_date_time_s = ( "TIMESTAMP" );
sql_null_s = ( "" );
sql_nchar_s = ( "CHAR" );
sql_nvarchar_s = ( "VARCHAR" );
sql_varchar_s = ( "VARCHAR" );
sql_char_set_s = ( "CHARACTER SET UTF8" );
admin_s = ( "SYSDBA" );
n_s = ( "" );
repeat_s = ( "REPEAT" );
utf8_get = 4 ;
from_s = ( " FROM " );
for_s = ( " FOR " );
c_begin1_s = ( "EXECUTE BLOCK AS " );
c_cursor_s += ( "(" );
c_start_s = ( ");" );
c_fetch_s = ( " OPEN O_CURSOR; WHILE (0=0) DO  BEGIN " + c_fetch_s );
// The loop relies on ROW_COUNT being 0 after a FETCH that finds no row to set O_END_SW.
c_loop_s = ( "IF (ROW_COUNT=0) THEN O_END_SW=1;" );
c_stop_s = "IF (O_END_SW<>0) THEN LEAVE;END CLOSE O_CURSOR;" ;
cursor_begin1_s = ( "EXECUTE BLOCK AS " );
cursor_cursor_s += ( "(" );
cursor_start_s = ( ");" );
cursor_fetch_s = ( " OPEN C_CURSOR; WHILE (0=0) DO  BEGIN " + cursor_fetch_s );
cursor_loop_s = ( ";IF (ROW_COUNT = 0) THEN LEAVE;" );
cursor_stop_s = ( " END CLOSE C_CURSOR;" );
// Two data-variable forms: o_data_s keeps " D_" while o_data_sql_s gets a colon prefix, as do
// o_fs_s and o_ws_s.
o_data_sql_s = " :D_" ;
o_fd_s = ( "F_" );
o_fs_s = ( ":F_" );
o_wd_s = ( "W_" );
o_ws_s = ( ":W_" );
o_end_s = ( " END " );
o_l_s = "(" ;
o_if_s = ( " IF (" );
o_r_s = ")" ;
o_then_s = ") THEN " ;
o_end_if_s = "" ;
o_trig1_s = ( " FOR " );
o_trig2_s = ( " AFTER UPDATE OR INSERT OR DELETE AS " );
object_as_s = ( " AS " );
object_begin_s = ( " " );
object_end_s = ( " END " );
proc_s = ( "EXECUTE PROCEDURE" );
db_sep_s = ( "" );
find1_s = ( "POSITION(" );
find2_s = ( " IN " );
find3_s = ( ")" );
date1_s = ( "CAST(SUBSTRING(" );
date2_s = ( " FROM 1 FOR 4)||'-'||SUBSTRING(" );
date3_s = ( " FROM 5 FOR 2)||'-'||SUBSTRING(" );
date4_s = ( " FROM 7 FOR 2) AS DATE)" );
day1_s = ( "REPLACE(DATEADD(DAY," );
day2_s = ( "," );
day3_s = ( "),'-','')" );
// Counts days from the fixed base date in the literal, takes that modulo 7 and adds 1, giving a
// weekday number from 1 to 7.
week1_s = ( "1+MOD(DATEDIFF(DAY,CAST('0001-01-07' AS DATE)," );
week2_s = ( "),7)" );
o_set_s = ( "" );
log_s = ( "LN" );
lenb1_s = ( "CHAR_LENGTH(RTRIM(" );
lenb2_s = ( "))" );
stdevp_s = ( "STDEVP" );
vars_s = ( "VAR" );
varp_s = ( "VARP" );
 }
else
 {
// Prefixes join "I", system_si and "R" or "T" without underscores, and both separators are emptied
// below.
if ( 'F' == db_ci )
 {
m_real1_s = ( "I" + system_si + "R" );
m_real2_s = ( "." );
m_test1_s = ( "I" + system_si + "T" );
m_test2_s = ( "." );
w_real1_s = ( "I" + system_si + "R" );
w_real2_s = ( "." );
w_test1_s = ( "I" + system_si + "T" );
w_test2_s = ( "." );
link_s = ( ".." );
c_s = ( "||" );
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = "=" ;
from_dual_s = ( "FROM RDBII_SYSTEM.RDBII_ASSISTTABLE" );
now_date_s = ( "CURRENT_DATE" );
now0_s = ( "CURRENT_TIMESTAMP" );
// CAST to CHAR(10) gives "YYYY-MM-DD", and removing the dashes leaves eight characters, which
// SUBSTRING keeps from position 1.
now8_s = "SUBSTRING(REPLACE(CAST(CURRENT_DATE AS CHAR(10)),'-','') FROM 1 FOR 8)"
 ;
now17_s = "SUBSTRING(REPLACE(REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS CHAR(24)),'-',''),':',''),'.',''),' ','') FROM 1 FOR 17)"
 ;
substr_s = ( "SUBSTRING" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE" );
sql_yyyymm_s =
 "SUBSTRING(REPLACE(CAST(CURRENT_DATE AS CHAR(8)),'-','') FROM 1 FOR 6)"
 ;
sql_date_time_s = ( "TIMESTAMP" );
sql_null_s = ( "NULL" );
sql_nchar_s = ( "CHAR" );
sql_nvarchar_s = ( "VARCHAR" );
sql_varchar_s = ( "VARCHAR" );
// The admin name is read at run time from the USERNAME environment variable through
// db_z_p.environment_s.
admin_s = db_z_p.environment_s ( "USERNAME" ) ;
n_s = ( "" );
repeat_s = ( "LPAD" );
user_sep_s = ( "" );
db_sep_s = ( "" );
from_s = ( " FROM " );
for_s = ( " FOR " );
 }
else
 {
if ( 'H' == db_ci )
 {
m_real1_s = ( "I" + system_si + "R" );
m_real2_s = ( "." );
m_test1_s = ( "I" + system_si + "T" );
m_test2_s = ( "." );
w_real1_s = ( "I" + system_si + "R" );
w_real2_s = ( "." );
w_test1_s = ( "I" + system_si + "T" );
w_test2_s = ( "." );
link_s = ( ".." );
c_s = ( "||" );
end_s = ( ";" );
ec_s = ( ";" );
cursor1_s = ( "CURSOR" );
cursor2_s = ( "IS" );
set1_s = ( "" );
set2_s = "=" ;
from_dual_s = ( "FROM I*DZZZZ.ZZZZZZ_DUAL_TABLE" );
now_date_s = ( "CURRENT_DATE" );
now0_s = ( "CURRENT_TIMESTAMP" );
now8_s = ( "REPLACE(CAST(CURRENT_DATE AS CHAR(10)),'-','')" );
now17_s = ( "REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS CHAR(20)),'-',''),':',''),' ','')||'000'"
 );
substr_s = ( "SUBSTR" );
lock1_s = ( "" );
lock2_s = ( " FOR UPDATE" );
// Built from now8_s, so now8_s must be assigned first. SUBSTR keeps its first six characters,
// YYYYMM.
sql_yyyymm_s = ( "SUBSTR(" + now8_s + ",1,6)" );
sql_date_time_s = ( "TIMESTAMP" );
sql_null_s = ( "NULL" );
sql_nchar_s = ( "MCHAR" );
sql_nvarchar_s = ( "MVARCHAR" );
sql_varchar_s = ( "VARCHAR" );
admin_s = ( "root" );
n_s = ( "" );
repeat_s = ( "LPAD" );
user_sep_s = ( "" );
db_sep_s = ( "" );
// Storage clauses set only in this branch; every other dialect leaves them empty.
rd_data_s = ( " IN(RDDATA10)" );
rd_index_s = ( " IN(RDINDX10)" );
c_begin1_s = ( "CREATE PROCEDURE " );
c_begin2_s = ( "__() " );
c_fetch_s = ( " OPEN O_CURSOR;O_LOOP: WHILE 0 = 0 DO " + c_fetch_s );
c_loop_s = ( "IF SQLCODE = 100 THEN LEAVE O_LOOP; END IF;" );
// c_stop_s and cursor_stop_s are not in the defaults, and this branch leaves them alone, so they
// keep their earlier value ("" on a first call). The loop closing text sits in c_end0_s and
// cursor_end0_s instead.
c_end0_s = ( " END O_LOOP;CLOSE O_CURSOR;" );
cursor_begin1_s = ( "CREATE PROCEDURE " );
cursor_begin2_s = ( "__() " );
cursor_fetch_s = ( " OPEN C_CURSOR;C_LOOP: WHILE 0 = 0 DO " + cursor_fetch_s );
cursor_loop_s = ( ";IF SQLCODE = 100 THEN LEAVE C_LOOP; END IF;" );
cursor_end0_s = ( " END C_LOOP;CLOSE C_CURSOR;" );
func_begin_s = ( "  LANGUAGE SQL BEGIN RETURN " );
func_end_s = ( " END " );
o_in1_s = ( " IN " );
o_trig2_s = ( " REFERENCING NEW ROW AS XNEW OLD ROW AS XOLD FOR EACH ROW "
 );
o_new_s = ( " XNEW." );
o_old_s = ( " XOLD." );
 } } } } } } } }
// Runs after the branch so that each entry captures the chosen dialect's fragments; an empty
// fragment stays empty in the list. Each set_b call appends 25 entries, and nothing here clears
// the lists, so a second call leaves 50.
p_v ( "ACOS" , "" , "" , 1 , 1 ) ;
p_v ( "ASIN" , "" , "" , 1 , 1 ) ;
p_v ( "ATAN" , "" , "" , 1 , 1 ) ;
p_v ( "ATAN2" , atan2x_s , "" , 2 , 1 ) ;
p_v ( "AVG" , "" , "" , 1 , 1 ) ;
p_v ( "CEIL" , ceil_s , "" , 1 , 0 ) ;
p_v ( "COS" , "" , "" , 1 , 1 ) ;
p_v ( "COT" , cot_s , "" , 1 , 1 ) ;
p_v ( "CUBE" , cube1_s , cube2_s , 1 , 0 ) ;
p_v ( "DEGREES" , degrees1_s , degrees2_s , 1 , 1 ) ;
p_v ( "EXP" , "" , "" , 1 , 1 ) ;
p_v ( "LEN" , len1_s , len2_s , 1 , 0 ) ;
p_v ( "LENB" , lenb1_s , lenb2_s , 1 , 0 ) ;
p_v ( "LOG" , log_s , "" , 1 , 1 ) ;
p_v ( "LOG10" , log10x1_s , log10x2_s , 1 , 1 ) ;
p_v ( "RADIANS" , radians1_s , radians2_s , 1 , 1 ) ;
p_v ( "ROLLUP" , rollup1_s , rollup2_s , 1 , 0 ) ;
p_v ( "SIN" , "" , "" , 1 , 1 ) ;
p_v ( "SQRT" , "" , "" , 1 , 1 ) ;
p_v ( "STDEVS" , stdevs_s , "" , 1 , 1 ) ;
p_v ( "STDEVP" , stdevp_s , "" , 1 , 1 ) ;
p_v ( "TAN" , "" , "" , 1 , 1 ) ;
p_v ( "TRUNC" , trunc1_s , trunc2_s , 2 , 0 ) ;
p_v ( "VARS" , vars_s , "" , 1 , 1 ) ;
p_v ( "VARP" , varp_s , "" , 1 , 1 ) ;
return 0 ;
 }

}
