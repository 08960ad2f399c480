/*
 * Runs SQL text over one ODBC connection that is opened on first use and kept open across calls,
 * and reopened when the user or pending restore database changes. sql() handles BEGIN TRAN, COMMIT
 * and ROLLBACK itself through Transaction_n and sends other statements to ExecuteReader. Each
 * column value is turned into a string and either appended to the caller's list or joined into
 * delimited lines written through ii_write_l. Results, counts and errors are reported through
 * fields of the shared ii_z_l object. After the login branch, every exit goes through error() or
 * fin(), which closes the writer and reader and clears sql_limit.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;

public class ii_sql2x_l{
private ii_z_l         sql2_z_p;
private ii_z_mt_l      sql2_z_mt_p;
private String         sql2_out_s;
private System.Data.IDbConnection   Connection_n;
private System.Data.IDbCommand      Command_n;
private System.Data.IDbTransaction  Transaction_n;
private System.Data.IDataReader     DataReader_n;
/// <summary>
/// SQL2_OFF_0 means no connection is open, so the next sql() call builds a connection string and
/// opens one.
/// </summary>
private int            sql2_sw_sql         =0 ;

/// <summary>
/// 1 while a BEGIN TRAN transaction is pending; transaction() clears it whether the commit or
/// rollback succeeds or fails.
/// </summary>
private int            sql2_sw_transaction =0 ;
/// <summary>
/// Index of the next column to convert in the current row; reset to 0 after each successful Read().
/// </summary>
private int            sql2_column =0 ;
private int            sql2_sw_file        =0 ;
	private ii_write_l    sql2_write_n;
private int            SQL2_OFF_0 =0 ;
private int            SQL2_ON_1  =1 ;
/// <summary>
/// User and restore database of the open connection, compared on each call to decide whether to
/// reconnect.
/// </summary>
private String         sql2_user_id_s ="";
private String         sql2_restore_db_s ="";
private String         sql2_connection1_s = "";
private String         sql2_connection2_s = "";
/// <summary>
/// Data type names, as reported by GetDataTypeName, whose values are read with GetDateTime and
/// formatted by date_time_s.
/// </summary>
private String[]       dbtype_sx =new[] {"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
private int            sql2_rc =0 ;
/// <summary>
/// Name of the step in progress, put in front of the message of any non-ODBC exception.
/// </summary>
private string         exception_s ="";
private string         sql_trace_s ="";
public ii_sql2x_l( ii_z_l z_ni,ii_z_mt_l z_mt_ni){
sql2_z_p                   = z_ni ;
sql2_z_mt_p                = z_mt_ni ;
sql2_write_n = new ii_write_l( sql2_z_p);

 Connection_n = new System.Data.Odbc.OdbcConnection();


if( SQL2_OFF_0 != sql2_sw_sql ) close_v( sql2_z_p.COMMIT);
	// sql() inserts sql2_restore_db_s between the two parts, so it extends the database name:
	// system_s "ABC" with restore "_R" gives "Database=ABC_R;".
	sql2_connection1_s = "Server="+ sql2_z_p.server_name_s +";";
	sql2_connection1_s += "Database="+ sql2_z_p.system_s;
    sql2_connection2_s += ";";

sql2_sw_sql                   = SQL2_OFF_0 ;
}
//         s_data_ai       command_si  user_id_si passwd_si sql_si file_si add_si encode_si login_si
public int sql(  	   ArrayList s_data_ai, String command_si
	,String user_id_si,String passwd_si          ,String sql_si,String file_si,String add_si
	,String encode_si, String login_si){        
sql2_rc              = 0 ;
sql2_z_p.db_cancel           = -1;
sql2_z_p.db_error_s          = "";
sql2_z_p.db_i_error_s        = "";

try{
String            connection_s;
String            work_s;
int               index_i;
int               state_i;
int               state_new_i;
int               state_row_end_i;
int               state_column_i;
int               column_cnt_i;
bool              read_b;
byte[]            bytes_n;
int               byte_i;
ii_zz_l           zz_n;
String            separator_s;
// Only the SQL command clears the list; other commands append to what it already holds.
if( sql2_z_p.e2s_b( command_si, "SQL")) sql2_z_p.clear_s_v(s_data_ai);
// A pending transaction is committed before the connection is closed, so that the block below
// reopens it under the new user or restore database.
if( SQL2_OFF_0 != sql2_sw_sql && (!sql2_z_p.e2s_b( user_id_si,sql2_user_id_s )
	|| (sql2_z_p.e3c_b( sql2_z_p.db_c, 'I','D') && !sql2_z_p.e2s_b( sql2_z_mt_p.restore_db_s, sql2_restore_db_s)))){
	close_v( sql2_z_p.COMMIT,"(CHANGE USER)");}

// Where the real command text will carry the password, the traced text shows "???" in its place.
sql_trace_s            = sql_si + (sql2_z_p.e2s_b( login_si,"") ? "" : "???" + add_si);
sql2_user_id_s         = user_id_si;
// The shared restore_db_s is consumed here and cleared, so it applies only to the connection
// opened next.
if( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I','D')){
sql2_restore_db_s      = sql2_z_mt_p.restore_db_s;
sql2_z_mt_p.restore_db_s        = "";}


sql2_z_mt_p.trace_v( 0,":sql(" + (sql2_z_p.e2s_b( sql2_restore_db_s,"")? "" : "[RESTORE_DB=" + sql2_restore_db_s +"]") + sql2_user_id_s + ")" + sql_trace_s);
// With login text on db_c 'I', the statement goes through command() rather than ODBC, and its
// result is returned directly without fin(). On 'W' it is a single command with the password
// spliced in; otherwise sql_si runs first and command2 gets add_si and the password.
if( !sql2_z_p.e2s_b( login_si,"") && sql2_z_p.e2c_b(sql2_z_p.db_c,'I')){
if( 'W' == sql2_z_p.os_c) return sql2_z_p.command( sql_si + sql2_z_mt_p.password_s( login_si) + add_si);
			sql2_z_p.command( sql_si);
return sql2_z_p.command2( add_si,sql2_z_mt_p.password_s( login_si));}


connection_s           = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;

// User and password are added only when a connection is opened; later calls reuse the open
// connection and ignore passwd_si.
if( SQL2_OFF_0 == sql2_sw_sql){
connection_s = connection_s + "User ID="+ sql2_user_id_s +";";
connection_s = connection_s + "Password="+ sql2_z_mt_p.sql_char_s( passwd_si)+";";
exception_s            = "ConnectionString";
Connection_n.ConnectionString=connection_s;
exception_s            = "Open()";
Connection_n.Open();
exception_s            = "CreateComand()";
Command_n              = Connection_n.CreateCommand ();
Command_n.CommandTimeout=sql2_z_p.timeout_sql;
sql2_sw_sql            = SQL2_ON_1;}

// FILE commands open the output file before anything runs; if the open fails, err_s holds the
// writer's message.
if( sql2_z_p.starts_with_b( command_si, "FILE")){
sql2_sw_file           = SQL2_ON_1;
if( !sql2_write_n.open_b( file_si,add_si,encode_si)) return error( sql_si);
}else sql2_sw_file           = SQL2_OFF_0 ;
work_s                 = sql2_z_p.upper_s( sql_si);
// Skips any number of spaces after BEGIN, so "begin   tran" matches. A second BEGIN TRAN while one
// is pending is ignored, and none of these statements is sent to the server. BEGIN without TRAN
// falls through and is executed.
if( sql2_z_p.starts_with_b( work_s, "BEGIN ")){
index_i      =6;
while(  sql2_z_p.length(sql_si) > index_i && ' ' == sql2_z_p.at_s_c( sql_si, index_i)) index_i++;
if( sql2_z_p.starts_with_b( sql2_z_p.substring2_s(work_s,index_i) , "TRAN")){
if( 0 == sql2_sw_transaction){
sql2_z_mt_p.trace_v( 0,":#####(BEGIN TRANSACTION)#####:");
exception_s            ="BeginTransaction()";
Transaction_n = Connection_n.BeginTransaction();
Command_n.Transaction = Transaction_n;
sql2_sw_transaction    =1;

}
return fin( );}
}

// The prefix includes a space, so a bare "COMMIT" with nothing after it is executed as ordinary
// SQL. With no pending transaction, transaction() returns 0 and this is a no-op.
if( sql2_z_p.starts_with_b( work_s, "COMMIT ")){
if( 0 != transaction( sql2_z_p.COMMIT,"")) return error( sql_si);
return fin( );}

if( sql2_z_p.starts_with_b( work_s, "ROLLBACK ")){
if( 0 != transaction( sql2_z_p.ROLLBACK,"")) return error( sql_si);
return fin( );}

sql2_z_p.sql_old_s                  = sql2_z_p.sql_s;
sql2_z_p.sql_s                      = sql_si;

		
Command_n.CommandText  = sql_si + (sql2_z_p.e2s_b(login_si,"") ? "" : sql2_z_mt_p.password_s( login_si) + add_si);
Command_n.Connection   = Connection_n;

exception_s            = "ExecuteReader()";
DataReader_n           = Command_n.ExecuteReader();


// A state machine drives the reader: 0 reads result-set metadata, 1 reads the next row, 2 converts
// the next column. The tests use >=, so state 0 also runs the row read and state 1 also runs the
// column step. A row of 3 columns runs the column step three times in state 2; the fourth pass
// sets state 1, and NextResult() returns to state 0.
sql2_z_p.db_affected_cnt             = sql2_z_p.db_column_cnt=sql2_z_p.db_record_cnt= 0;
sql2_z_p.db_error_s                  = "";
sql2_z_p.db_i_error_s                = "";
state_i                = 0;
state_new_i            = 0;
state_row_end_i        = 1;
state_column_i         = 2;
 sql2_z_p.db_column_cnt             = 0;
column_cnt_i           = 0;
while(true ){
if( state_new_i >= state_i){
 sql2_z_p.db_column_cnt             = DataReader_n.FieldCount ; 
// Every result set must match the first non-zero column count: 3 and then 2 gives "column count
// error (3!=2)".
if( 0 == column_cnt_i) column_cnt_i = sql2_z_p.db_column_cnt; else if( column_cnt_i != sql2_z_p.db_column_cnt) {sql2_z_p.err_s = "column count error ("+ sql2_z_p.to_i_s( column_cnt_i) + "!=" + sql2_z_p.to_i_s(sql2_z_p.db_column_cnt) +")"; return error( sql_si);}
exception_s            = "getGetName(...)";
sql2_z_p.db_cancel             = -1;
for( index_i = 0; index_i < sql2_z_p.db_column_cnt; index_i++){
// db_cancel holds the index of the last column named Z_CANCEL in any case, or -1 when there is
// none.
if( sql2_z_p.e2s_b( sql2_z_p.upper_s( DataReader_n.GetName(index_i)), "Z_CANCEL")){
sql2_z_p.db_cancel             = index_i;

}
}
// Negative RecordsAffected counts as 0; the total is summed over result sets.
sql2_z_p.db_affected_cnt += 0 > DataReader_n.RecordsAffected ? 0 : DataReader_n.RecordsAffected;
}

exception_s            = "Read()";
if( state_row_end_i >= state_i){
// A non-zero sql_limit caps the rows read. With a limit of 10, it stops before the 11th Read(),
// and fin() resets the limit so it lasts for one call.
if( sql2_z_p.sql_limit != 0 && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt) return fin();
read_b                 = DataReader_n.Read();
if( !read_b){
exception_s            = "NextResult()";
if( DataReader_n.NextResult()) {state_i = state_new_i; continue;}
return fin( );}

sql2_z_p.db_record_cnt             ++;

sql2_column            = 0;
sql2_out_s             = "";
}

if( sql2_column >= sql2_z_p.db_column_cnt){
state_i                = state_row_end_i;}else{
// NULL becomes "". For a type named DATE, only the first 8 characters of the formatted date are
// kept.
if( DataReader_n.IsDBNull( sql2_column)) work_s = ""; else
if( -1 != sql2_z_p.index2sx_i( dbtype_sx, DataReader_n.GetDataTypeName( sql2_column))){
work_s                 = sql2_z_p.date_time_s( DataReader_n.GetDateTime( sql2_column),0);
if( sql2_z_p.e2s_b( sql2_z_p.upper_s( DataReader_n.GetDataTypeName( sql2_column)),"DATE")) work_s = sql2_z_p.substring3_s( work_s,0,8);
}else{
// Trailing whitespace is trimmed. Byte arrays are found by their ToString() text and written out
// byte by byte through to1_i_s.
work_s                 = sql2_z_p.trim_end_s( DataReader_n.GetValue( sql2_column).ToString());
if( sql2_z_p.e2s_b( work_s ,"System.Byte[]")){
work_s                 = "";
bytes_n                = ((Byte[])DataReader_n.GetValue( sql2_column));
for( byte_i=0; byte_i < sql2_z_p.length( bytes_n); byte_i++){
work_s = work_s + sql2_z_p.to1_i_s( bytes_n[ byte_i]);
}}}
sql2_column            ++;
// In list mode each column is its own element, so the caller splits rows using db_column_cnt.
if( SQL2_OFF_0 == sql2_sw_file) {sql2_z_p.add_s(s_data_ai,work_s);state_i=state_column_i;}else{
// csv_out_s returns the field text and leaves the separator in zz_n.s. The line is written once
// the last column is added, and the writer appends the record end.
zz_n                   = new ii_zz_l();
sql2_out_s             = sql2_out_s + sql2_z_p.csv_out_s( zz_n, work_s, file_si);
separator_s            = zz_n.s;

if(  sql2_column==sql2_z_p.db_column_cnt){
if( !sql2_write_n.write_b( sql2_out_s)) return error( sql_si);}
else sql2_out_s             = sql2_out_s + separator_s;

state_i                = state_column_i;}
}



}
}
catch (OdbcException e_ni) { sql_error( e_ni);return error( sql_trace_s);}

catch (Exception e_ni) {sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s(e_ni);return error( sql_trace_s);}
}
private int error_set( String sql_si){
// db_error_s becomes db_c followed by "?".
sql2_z_p.db_error_s          = sql2_z_p.to_c_s( sql2_z_p.db_c)+ "?";sql2_z_p.db_i_error_s        ="ERROR"; 
return error( sql_si);}
private int error( String sql_si){
// err3_s gets the SQL text only when sw_cgi is 0.
sql2_rc                = sql2_z_p.SW_ERROR_5;
if (sql2_z_p.sw_cgi == 0) sql2_z_p.err3_s = sql_si; else sql2_z_p.err3_s = "";
return fin();}
/// <summary>
/// Closing the writer and reader here ends every call that reaches this point; reader close errors
/// are swallowed. Returns 0 unless error() set SW_ERROR_5.
/// </summary>
private int fin(){
sql2_write_n.write_close_v();
sql2_z_p.sql_limit = 0;
try{
DataReader_n.Close();}catch(Exception e_ni) {}
return sql2_rc;
}
private void sql_error( OdbcException e_ni){
int            i;
int            colon_i;
sql2_z_p.err_s               = "";
sql2_z_p.db_i_error_s        = "ERROR"; 
sql2_z_p.err_s               = e_ni.Message;
// db_error_s becomes db_c plus the native code of the first ODBC error.
if( 0 < e_ni.Errors.Count)sql2_z_p.db_error_s          = sql2_z_p.db_c + e_ni.Errors[ 0].NativeError.ToString();
// Only when that code is 0 and the message starts with "ORA-" is the code taken from the message
// text. "ORA-00942: ..." skips the zeros to index 6, finds the colon at 9, and gives db_c + "942".
if( !sql2_z_p.e2s_b( sql2_z_p.db_c + "0", sql2_z_p.db_error_s)||!sql2_z_p.starts_with_b( e_ni.Message, "ORA-")) return;
for( i = 4; e_ni.Message.Length > i; i++) if( '0' != e_ni.Message[ i]) break;
if( e_ni.Message.Length <= i) return;
if( -1 == (colon_i = sql2_z_p.index3c_i( e_ni.Message,':',i))) return;
sql2_z_p.db_error_s          = sql2_z_p.db_c + sql2_z_p.substring3_s( e_ni.Message, i,          colon_i - i);}
/// <summary>
/// NOT_TRANSACTION and the case with no pending transaction both return 0. A failed rollback is not
/// reported; only a failed commit returns SW_ERROR_5 with err_s set.
/// </summary>
public int transaction( int commit_ii, String s_i){
int      rc =0;
if( sql2_z_p.NOT_TRANSACTION == commit_ii) return rc;
if( 1 == sql2_sw_transaction){
try{
if( sql2_z_p.COMMIT == commit_ii){
sql2_z_mt_p.trace_v( 0,":#####(COMMIT TRANSACTION)" + s_i + "#####:");
Transaction_n.Commit();}
else {
sql2_z_mt_p.trace_v( 0,":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
Transaction_n.Rollback();}

}catch(Exception e_ni) { if( sql2_z_p.COMMIT == commit_ii){ sql2_z_p.err_s = "Commit():" + sql2_z_p.message_s(e_ni); rc = sql2_z_p.SW_ERROR_5; }}
sql2_sw_transaction=0;}
return rc;
}
public void close_v( int commit_ii){
close_v( commit_ii, "");
}
/// <summary>
/// Ends any pending transaction as commit_ii asks, then closes the connection, ignoring close
/// errors, so the next sql() call reconnects.
/// </summary>
public void close_v( int commit_ii, String s_i){
transaction( commit_ii, s_i);
if( SQL2_OFF_0 != sql2_sw_sql) {
try{
Connection_n.Close();}catch(Exception e_ni) {}
}
sql2_sw_sql                   = SQL2_OFF_0 ;
}
}
