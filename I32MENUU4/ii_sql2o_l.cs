/*
 * Runs SQL against Oracle through ODP.NET on one connection that is opened on first use and kept
 * across calls. Each result cell comes back either as a string added to the caller's ArrayList or
 * as part of a CSV line written through ii_write_l. sql() first reopens the connection if the user
 * or restore database has changed. It intercepts BEGIN TRAN, COMMIT and ROLLBACK to drive a single
 * OracleTransaction; any other statement runs through a reader that is walked cell by cell. Counts
 * and error codes are left in fields of the shared ii_z_l object, every exit of sql() passes
 * through fin(), and close_v() settles any transaction before closing.
 */
using System;
using System.Data;
using System.Collections;
using Oracle.DataAccess.Client;

// *** ODP.NET *** //

public class ii_sql2o_l
{
private ii_z_l sql2_z_p;
private ii_z_mt_l sql2_z_mt_p;
/// <summary>
/// Non-zero while Connection_n is open and Command_n exists; sql() opens only when it is off, and
/// close_v() turns it off.
/// </summary>
private int sql2_sw_sql =0;
private OracleConnection Connection_n;
private OracleCommand Command_n;
private OracleTransaction Transaction_n;
/// <summary>
/// 1 while Transaction_n is open and attached to Command_n; transaction() clears it after any
/// commit or rollback attempt.
/// </summary>
private int sql2_sw_transaction =0;
/// <summary>
/// Index of the next column to convert in the current row; it is a field because the row loop
/// handles one column per pass.
/// </summary>
private int sql2_column =0;
private int sql2_sw_file =0;
private ii_write_l sql2_write_n;
/// <summary>
/// CSV line being built for the current row in file mode, written once its last column is added.
/// </summary>
private string sql2_out_s;
private IDataReader DataReader_n;

private const int SQL2_OFF_0= 0;
private const int SQL2_ON_1= 1;

private string sql2_user_id_s = "";
private string sql2_restore_db_s = "";
private string sql2_connection1_s = "";
private string sql2_connection2_s = "";

/// <summary>
/// Type names whose values are read with GetDateTime and formatted by date_time_s instead of
/// ToString.
/// </summary>
private string[] dbtype_sx = {"date","date_time","timestamp",
  "timestamp with time zone","timestamptz",
  "DATE","DATETIME","TIMESTAMP",
  "DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};

private int sql2_rc = 0;
/// <summary>
/// Name of the provider call in progress, put before the message of a non-Oracle exception so the
/// failing step is reported.
/// </summary>
private string exception_s = "";
/// <summary>
/// SQL text for traces and error reports, with "???" where the password_s text would be joined in.
/// </summary>
private string sql_trace_s = "";

// *** ODP.NET *** constructor *** //
// * A:O *** //
public ii_sql2o_l(ii_z_l z_ni,
                  ii_z_mt_l z_mt_ni)
{
sql2_z_p = z_ni;
sql2_z_mt_p = z_mt_ni;
sql2_write_n = new ii_write_l(sql2_z_p);
Connection_n = new OracleConnection();
if(SQL2_OFF_0 != sql2_sw_sql)
 close_v(sql2_z_p.COMMIT);
sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
// TCP descriptor for server_name_s on port 1521 with the lowercased instance_s as service name;
// sql() appends sql2_restore_db_s, sql2_connection2_s and the credentials.
sql2_connection1_s = "Data Source=(DESCRIPTION = (ADDRESS_LIST = (ADDRESS = (PROTOCOL = TCP)(HOST = "
 + sql2_z_p.server_name_s + ")(PORT = 1521))) (CONNECT_DATA = (SERVER = DEDICATED) (SERVICE_NAME = "
 + sql2_z_p.lower_s(sql2_z_p.instance_s)
 + ")));Connect Timeout=" + sql2_z_p.timeout_connect + ";";
sql2_sw_sql = SQL2_OFF_0;
}

// * --- sql --- *** //
public int sql(ArrayList s_data_ai, string command_si,
               string user_id_si, string passwd_si, 
               string sql_si, string file_si, string add_si, string encode_si, string login_si)
{
bool b;
string s,ss1;
int dtp_cnt,i,n,previous,first,current,next;
sql2_rc = 0;
sql2_z_p.db_cancel = -1;
sql2_z_p.db_error_s = ""; sql2_z_p.db_i_error_s = "";
byte[] b4_x;

try {
// *** changing user_id check *** //
if(sql2_z_p.e2s_b(command_si,"SQL"))
 sql2_z_p.clear_s_v(s_data_ai);
// Closes, committing any open transaction, when a connection is open and the user differs or, for
// db_c 'I' or 'D', the restore database differs; the connect block below then reopens.
if(!(SQL2_OFF_0== sql2_sw_sql
 || sql2_z_p.e2s_b(user_id_si,sql2_user_id_s)
    && (!sql2_z_p.e3c_b(sql2_z_p.db_c,'I','D')
        || sql2_z_p.e2s_b(sql2_z_mt_p.restore_db_s,sql2_restore_db_s))))
 {
  this.close_v(sql2_z_p.COMMIT,"(CHANGE USER)");
 }
sql_trace_s = sql_si + (sql2_z_p.e2s_b(login_si,"")? "" : ("???" + add_si));
sql2_user_id_s = user_id_si;
if(sql2_z_p.e3c_b(sql2_z_p.db_c,'I','D'))
 {
  // Takes the restore database from the shared object and clears it there, so a later call that
  // does not set it again compares "" and reconnects without it.
  sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
  sql2_z_mt_p.restore_db_s = "";
 }
sql2_z_mt_p.trace_v(0,":sql(" 
 + (sql2_z_p.e2s_b(sql2_restore_db_s,"")? "" : ("[RESTORE_DB=" + sql2_restore_db_s + "]"))
 + sql2_user_id_s + ")" + sql_trace_s);

// With a login value and db_c 'I', nothing is sent to Oracle: the command helpers run one joined
// line when os_c is 'W', otherwise sql_si and then add_si with the password_s text passed
// separately.
if(!sql2_z_p.e2s_b(login_si,"") && sql2_z_p.e2c_b(sql2_z_p.db_c,'I'))
 {
  if('W' == sql2_z_p.os_c)
   return sql2_z_p.command(sql_si + sql2_z_mt_p.password_s(login_si) + add_si);
  sql2_z_p.command(sql_si);
  return sql2_z_p.command2(add_si, sql2_z_mt_p.password_s(login_si)); }

//*** connection to DBMS *** //
s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
if(SQL2_OFF_0 == sql2_sw_sql)
 {
 // DbConnectionStringBuilder renders User ID and Password with any quoting the values need, so a
 // ';' inside a password cannot split the connection string.
 System.Data.Common.DbConnectionStringBuilder login_n = new System.Data.Common.DbConnectionStringBuilder();
 login_n.Add("User ID", sql2_user_id_s);
 login_n.Add("Password", passwd_si);
 s += login_n.ConnectionString + ";";
 exception_s = "ConnectionString";
 Connection_n.ConnectionString = s;
 exception_s = "Open()";
 Connection_n.Open();
 exception_s = "CreateComand()";
 Command_n = Connection_n.CreateCommand();
 Command_n.CommandTimeout = sql2_z_p.timeout_sql;
 // Sets how much LONG column data ODP.NET fetches with each row.
 Command_n.InitialLONGFetchSize=4000;
 sql2_sw_sql = SQL2_ON_1;
 }

// A command_si starting with "FILE" sends rows to file_si as CSV; if the writer cannot open, the
// call ends with an error.
if(sql2_z_p.starts_with_b(command_si,"FILE"))
 {
 sql2_sw_file = SQL2_ON_1;
 if(!sql2_write_n.open_b(file_si,add_si,encode_si))
  return error(sql_si);
 }
else
 sql2_sw_file = SQL2_OFF_0;

//*** for transaction *** //
s = sql2_z_p.upper_s(sql_si);
if(sql2_z_p.starts_with_b(s,"BEGIN "))
 {
  // Skips spaces after "BEGIN ", so "begin   tran" gives i = 8 and "TRAN" matches; other BEGIN
  // statements fall through and run as SQL.
  for(i=6; i<sql2_z_p.length(sql_si) && ' ' == sql2_z_p.at_s_c(sql_si,i); i++);
  if(sql2_z_p.starts_with_b(sql2_z_p.substring2_s(s,i),"TRAN"))
   {
   // A second BEGIN TRAN while one is open is accepted without starting another transaction.
   if(0== sql2_sw_transaction)
    {
    sql2_z_mt_p.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
    exception_s = "BeginTransaction()";
    Transaction_n = Connection_n.BeginTransaction();
    Command_n.Transaction =Transaction_n;
    sql2_sw_transaction = 1;
    }
   return fin();
  }
 }
// Only the keyword followed by a space is caught here, and a bare "COMMIT" runs as plain SQL; a
// failed commit is returned as an error.
if(sql2_z_p.starts_with_b(s,"COMMIT "))
 {
 if(0!= transaction(sql2_z_p.COMMIT, "")) return error(sql_si);
 return fin();
 }
if(sql2_z_p.starts_with_b(s,"ROLLBACK "))
 {
 if(0!= transaction(sql2_z_p.ROLLBACK, "")) return error(sql_si);
 return fin();
 }

//*** an execution of sql *** //
sql2_z_p.sql_old_s = sql2_z_p.sql_s; sql2_z_p.sql_s = sql_si;

// The text sent includes password_s(login_si) and add_si when a login value is given, while traces
// use sql_trace_s.
Command_n.CommandText = (sql_si + (sql2_z_p.e2s_b(login_si,"")? "" : 
  (sql2_z_mt_p.password_s(login_si) + add_si)));
Command_n.Connection = Connection_n;
exception_s = "ExecuteReader()";
DataReader_n = Command_n.ExecuteReader();
sql2_z_p.db_affected_cnt = sql2_z_p.db_column_cnt= sql2_z_p.db_record_cnt= 0; sql2_z_p.db_error_s = ""; sql2_z_p.db_i_error_s = "";

// State machine: previous <= first reads the result set header, previous <= current reads a row,
// and previous = next converts one more column. With 2 columns and 1 row, the header and Read run
// at 0, columns 0 and 1 set previous to 2, reaching the column count sets it to 1, and the failed
// Read then lets NextResult choose between another header pass and fin().
previous= 0;
first= 0;
current= 1;
next= 2;
sql2_z_p.db_column_cnt = 0;
dtp_cnt=0;
while(true){
  if(previous <= first)
  {
 sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
 // The first result set fixes the column count; a later set with a different count stops with an
 // error, so rows of different widths never mix.
 if(0== dtp_cnt) dtp_cnt = sql2_z_p.db_column_cnt;
 else if(dtp_cnt!= sql2_z_p.db_column_cnt)
  {
  sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s(dtp_cnt) + "!=" + sql2_z_p.to_i_s(sql2_z_p.db_column_cnt) + ")";
  return error(sql_si);
  }
 exception_s = "getGetName(...)";
 sql2_z_p.db_cancel = -1;
 // db_cancel ends as the index of the last column named Z_CANCEL in any letter case, or -1.
 for(i=0; i<sql2_z_p.db_column_cnt; i++)
  if(sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetName(i)),"Z_CANCEL"))
   sql2_z_p.db_cancel = i;
 // Negative RecordsAffected values count as 0 so they cannot lower the total.
 sql2_z_p.db_affected_cnt += (0> DataReader_n.RecordsAffected? 0: DataReader_n.RecordsAffected);
 }

 exception_s = "Read()";
 if(previous <= current)
  {
  // A non-zero sql_limit stops once that many rows are read across all result sets; fin() resets
  // it, so a limit covers one call.
  if(0!= sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt)
   return fin();
  b = DataReader_n.Read();
  if(!b)
   {
   exception_s = "NextResult()";
   if(DataReader_n.NextResult())
    {previous=first; continue;
    }else
    return fin();
   }
  sql2_z_p.db_record_cnt++;
  //* --- For F-data column start at 0 --- *//
  sql2_column = 0;
  sql2_out_s = "";
  }

 if(sql2_column == sql2_z_p.db_column_cnt)
  previous=current;
 else{
  // NULL becomes an empty string, the same as an empty value.
  if(DataReader_n.IsDBNull(sql2_column)) 
   s= "";
  else
  {
  if(0<= sql2_z_p.index2sx_i(dbtype_sx,DataReader_n.GetDataTypeName(sql2_column)))
   {
    s = sql2_z_p.date_time_s(DataReader_n.GetDateTime(sql2_column),0);
    // Only a type named DATE keeps just the first 8 characters of the date_time_s text.
    if(sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetDataTypeName(sql2_column)),"DATE")) s = sql2_z_p.substring3_s(s,0,8);
   }
  else
   {
    // * char, int, dec etc,
    s = sql2_z_p.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
    // ToString() on a byte[] yields its type name, so that text marks binary data, rebuilt as the
    // concatenation of to1_i_s of each byte.
    if(sql2_z_p.e2s_b(s,"System.Byte[]"))
     {
      s = "";
      b4_x = (byte[])DataReader_n.GetValue(sql2_column);
      for(i=0; i< sql2_z_p.length(b4_x); i++) s += sql2_z_p.to1_i_s(b4_x[i]);
     }
   }
  }
  sql2_column++;
  if(SQL2_OFF_0 == sql2_sw_file)
   {
    sql2_z_p.add_s(s_data_ai,s);
    previous = next;
   }else
   {
    ii_zz_l _z_o;
    _z_o = new ii_zz_l();
    // csv_out_s returns the field text and leaves in _z_o.s what follows it; that is added after
    // every column but the last, and the full line goes to write_b.
    sql2_out_s += sql2_z_p.csv_out_s(_z_o, s, file_si);
    ss1=_z_o.s;
    if(sql2_column < sql2_z_p.db_column_cnt)
        sql2_out_s += ss1;
    else if(!sql2_write_n.write_b(sql2_out_s))
     return error(sql_si);
    previous= next;
   }
 }
 }

} catch(OracleException e_n) {
  // Oracle errors get codes from sql_error; other exceptions report the step in exception_s.
  sql_error(e_n); return error(sql_trace_s);
}catch(Exception exp_e) {
  sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s(exp_e);
  return error(sql_trace_s);
 }
}
// * --- sql (End) --- *** //

// *** error *** //
private int error_set(string sql_si)
{
// Marks an unclassified error as db_c followed by "?" before the common error path.
sql2_z_p.db_error_s = sql2_z_p.to_c_s(sql2_z_p.db_c) + "?";
sql2_z_p.db_i_error_s = "ERROR";
return error(sql_si);
}

// *** error *** //
private int error(string sql_si)
{
// Sets the code fin() returns; the failing SQL is kept in err3_s only when sw_cgi is 0.
sql2_rc = sql2_z_p.SW_ERROR_5;
if(0== sql2_z_p.sw_cgi)  sql2_z_p.err3_s = sql_si; else sql2_z_p.err3_s = "";
return fin();
}

// *** end *** //
private int fin(){
// Common exit: closes the writer and reader and clears sql_limit; a Close failure, including when
// no reader exists yet, is ignored.
sql2_write_n.write_close_v();
sql2_z_p.sql_limit = 0;
try{DataReader_n.Close();
}catch(Exception) {} // already closed, abended etc. ignore
return sql2_rc;
}

// *** sql_error *** //
private void sql_error(OracleException e_ni)
{
 sql2_z_p.err_s = "";
 sql2_z_p.db_i_error_s = "ERROR";
 sql2_z_p.err_s = e_ni.Message;
 // Default when the message cannot be parsed: db_c followed by "0".
 sql2_z_p.db_error_s = sql2_z_p.db_c + "0";
 int start, end;
 if(!sql2_z_p.starts_with_b(e_ni.Message,"ORA-")) return;
 // Skips zeros after "ORA-", then collects digits: "ORA-00942: ..." gives start 6 and end 9, so
 // with db_c 'O' db_error_s is "O942", a NOT_EXIST code. A message that ends during either scan
 // keeps the default.
 start = 4;
 while(true) {
   if(e_ni.Message.Length <= start) return;
   if('0' != e_ni.Message[start]) break;
   start++;
 }

 end = start;
 while(true) {
   if(e_ni.Message.Length <= end) return;
   if('0' > e_ni.Message[end] || '9' < e_ni.Message[end]) break;
   end++;
 }

 sql2_z_p.db_error_s = sql2_z_p.db_c + sql2_z_p.substring3_s(e_ni.Message,start,(end- start));
 // Known codes map to EXIST, NOT_EXIST or DUPLICATE_KEY; others stay ERROR.
 if(sql2_z_p.e4s_b(sql2_z_p.db_error_s,"O955","O1543","O1920")) sql2_z_p.db_i_error_s = "EXIST";
  else if(sql2_z_p.e8s_b(sql2_z_p.db_error_s,"O942","O959","O1418","O1918","O2443","O4043","O4080")) sql2_z_p.db_i_error_s = "NOT_EXIST";
  else if(sql2_z_p.e2s_b(sql2_z_p.db_error_s,"O1")) sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
}

// *** commit,rollback *** //
public int transaction(int commit_ii, string s_i)
{
int rc = 0;
// NOT_TRANSACTION does nothing, and with no open transaction the result is 0.
if(sql2_z_p.NOT_TRANSACTION == commit_ii) return rc;
if(1== sql2_sw_transaction)
 {
 try{
   //*** nothing to do for the database that connected only for reading from the database *** //
   if(sql2_z_p.COMMIT == commit_ii)
   {sql2_z_mt_p.trace_v(0,":#####(COMMIT TRANSACTION)" + s_i + "#####:");
    Transaction_n.Commit();
  }
   else
   {sql2_z_mt_p.trace_v(0,":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
    Transaction_n.Rollback();}
 }catch(Exception e_n) {if(sql2_z_p.COMMIT == commit_ii) {rc = sql2_z_p.SW_ERROR_5; sql2_z_p.err_s = sql2_z_p.message_s(e_n);}} // a failed commit to the caller; a failed rollback leaves nothing committed
   // Cleared even after a failure, so the next BEGIN TRAN opens a new transaction.
   sql2_sw_transaction = 0;
 }
return rc;
}

// *** close *** //
public void close_v(int commit_ii){
close_v(commit_ii,"");}

public void close_v(int commit_ii, string s_i)
{
// Settles any open transaction with commit_ii first; clearing sql2_sw_sql makes the next sql()
// reconnect.
transaction(commit_ii, s_i);
if(SQL2_OFF_0 != sql2_sw_sql)
 {
 try{Connection_n.Close();
 }catch(Exception) {} // when it was closed, ignore
}
sql2_sw_sql = SQL2_OFF_0;
}
}
