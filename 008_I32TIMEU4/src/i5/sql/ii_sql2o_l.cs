/*
 * Runs SQL text against Oracle (ii_sql2o_l, through ODP.NET) or PostgreSQL (ii_sql2p_l, through
 * Npgsql) and returns each row's column values as strings. The values go either into the caller's
 * ArrayList or, as CSV lines, into a file through ii_write_l. Both classes keep one connection and
 * command open across calls, opening them lazily in sql() and dropping them in close_v(). The
 * connection is also closed and reopened on the next call when the user id or restore database
 * changes. BEGIN/COMMIT/ROLLBACK statements are intercepted and mapped onto an ADO.NET transaction
 * that transaction() ends. Every exit of sql() goes through fin(), and errors are recorded on the
 * shared ii_z_l object, with driver errors sorted into EXIST, NOT_EXIST and DUPLICATE_KEY classes.
 */
using System;
using System.Collections; //ArrayList

using System.Data;
using Oracle.DataAccess.Client;


public class ii_sql2o_l
{
  private ii_z_l sql2_z_p;      //< OUT
  private ii_z_mt_l sql2_z_mt_p;
  private string sql2_out_s; //< MID(sql2_out_s)

  /// <summary>
  /// ADO.NET関連
  /// </summary>
  private OracleConnection Connection_n;
  private OracleCommand Command_n;
  private OracleTransaction Transaction_n;
  private IDataReader DataReader_n;

  private ii_write_l sql2_write_n;

  /// <summary>
  /// Flags: sql2_sw_sql is SQL2_ON_1 while Connection_n is open and Command_n exists;
  /// sql2_sw_transaction is 1 while Transaction_n is active; sql2_sw_file selects file output for
  /// the current call; sql2_column is the next column index of the current row.
  /// </summary>
  private int sql2_sw_sql        = 0;
  private int sql2_sw_transaction= 0;
  private int sql2_column        = 0;
  private int sql2_sw_file       = 0;
  // boolean
  private int SQL2_OFF_0 = 0;
  private int SQL2_ON_1 = 1;

  private string sql2_user_id_s   = "";
  private string sql2_restore_db_s= "";
  private string sql2_connection1_s= "";
  private string sql2_connection2_s= "";

  /// <summary>
  /// Column type names whose values are read with GetDateTime and formatted by date_time_s instead
  /// of GetValue().ToString().
  /// </summary>
  private string[] dbtype_sx = {
		"date",
		"date_time",
		"timestamp",
		"timestamp with time zone",
	    "timestamptz",
		"DATE",
		"DATETIME",
		"TIMESTAMP",
		"DBTYPE_DATE",
		"DBTYPE_DBDATE",
		"DBTYPE_DBTIME",
		"DBTYPE_DBTIMESTAMP",
		"DBTYPE_FILETIME"
				};
//------------------------------------------------------------------
  private int sql2_rc;
  /// <summary>
  /// Name of the ADO.NET step in progress, set before each call that may throw, so a non-Oracle
  /// exception reports where it happened as "step:message".
  /// </summary>
  private string exception_s = "";
  /// <summary>
  /// SQL text used in traces and error reports; when login_si is set it shows "???" where
  /// sql2_z_mt_p.password_s would be inserted.
  /// </summary>
  private string sql_trace_s = "";
//------------------------------------------------------------------
  public ii_sql2o_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
	sql2_z_p = z_ni;
	sql2_z_mt_p = z_mt_ni;

	sql2_write_n = new ii_write_l(sql2_z_p);

	Connection_n = new OracleConnection();
	if (SQL2_OFF_0 != sql2_sw_sql) {
	  this.close_v(sql2_z_p.COMMIT);
	}

	sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
	// Overwrites the "Server=" string above with an Oracle descriptor for port 1521, using the
	// lowercased instance as service name; sql2_restore_db_s and sql2_connection2_s are appended
	// after it in sql().
	sql2_connection1_s = "Data Source=(DESCRIPTION = " +
		"(ADDRESS_LIST = " +
		"(ADDRESS = (PROTOCOL = TCP)(HOST = " + sql2_z_p.server_name_s + ")(PORT = 1521)))" +
		" (CONNECT_DATA = (SERVER = DEDICATED) (SERVICE_NAME = " + sql2_z_p.lower_s(sql2_z_p.instance_s) + ")));" +
		"Connect Timeout=" + sql2_z_p.timeout_connect + ";";
	sql2_sw_sql = SQL2_OFF_0;
  }
//------------------------------------------------------------------
//sql(): SQL
  public int sql(ArrayList s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si) {

	sql2_rc = 0; //< Z_OK

	// Reset per call so results from an earlier call do not remain visible: db_cancel -1 means no
	// Z_CANCEL column was found.
	sql2_z_p.db_cancel = -1;
	sql2_z_p.db_error_s = "";
	sql2_z_p.db_i_error_s = "";

	try {
	  if (sql2_z_p.e2s_b(command_si, "SQL")) {
		sql2_z_p.clear_s_v(s_data_ai);
	  }

	  // A login change invalidates the open connection: close_v commits any open transaction and
	  // clears sql2_sw_sql, so the block below reopens with the new credentials.
	  if (SQL2_OFF_0 != sql2_sw_sql) {
		//USER_ID等が変更された場合
		if (!sql2_z_p.e2s_b(user_id_si, sql2_user_id_s) ||
			(sql2_z_p.e3c_b(sql2_z_p.db_c, 'I', 'D') && !sql2_z_p.e2s_b(sql2_z_mt_p.restore_db_s, sql2_restore_db_s))) {
		  this.close_v(sql2_z_p.COMMIT, "(CHANGE USER)");
		}
	  }

	  sql_trace_s = sql_si + (!sql2_z_p.e2s_b(login_si, "") ? "???" + add_si : "");
	  sql2_user_id_s = user_id_si;
	  // restore_db_s on the shared ii_z_mt_l object is consumed here: it is copied into the
	  // connection string part and cleared, so it applies only to connections opened from now on.
	  if (sql2_z_p.e3c_b(sql2_z_p.db_c, 'I', 'D')) {
		sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
		sql2_z_mt_p.restore_db_s = "";
	  }
	  sql2_z_mt_p.trace_v(0, ":sql(" +
		  (!sql2_z_p.e2s_b(sql2_restore_db_s, "") ? "[RESTORE_DB=" + sql2_restore_db_s + "]" : "") +
		  sql2_user_id_s + ")" + sql_trace_s);

//------------------------------------------------------------------
//パスワード付きログイン、呼び出しはコマンドライン
	  if (!sql2_z_p.e2s_b(login_si, "") && sql2_z_p.e2c_b(sql2_z_p.db_c, 'I')) {
		// With a login and db_c 'I' the statement is not run through ADO.NET but as commands: on
		// os_c 'W' as one command with the password inserted between sql_si and add_si, otherwise
		// sql_si first and then add_si with the password given to command2.
		if (sql2_z_p.os_c == 'W') {
		  return(sql2_z_p.command(sql_si + sql2_z_mt_p.password_s(login_si) + add_si));
		}
		sql2_z_p.command(sql_si);
		return(sql2_z_p.command2(add_si, sql2_z_mt_p.password_s(login_si)));
	  }
//------------------------------------------------------------------

	  //Connection_n.Open() < sql2_sw_sql
	  string connection_string_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
	  // The connection is opened only once and reused by later calls until close_v resets
	  // sql2_sw_sql.
	  if (SQL2_OFF_0 == sql2_sw_sql) {

		// DbConnectionStringBuilder quotes the user id and password where needed, so characters
		// such as ';' in them cannot split the connection string.
		System.Data.Common.DbConnectionStringBuilder login_n = new System.Data.Common.DbConnectionStringBuilder();
		login_n.Add("User ID", sql2_user_id_s);
		login_n.Add("Password", passwd_si);
		connection_string_s = connection_string_s + login_n.ConnectionString + ";";

		exception_s = "ConnectionString";
		Connection_n.ConnectionString = connection_string_s;
		exception_s = "Open()";
		Connection_n.Open();
		sql2_sw_sql = SQL2_ON_1;
		exception_s = "CreateComand()";
		Command_n = Connection_n.CreateCommand();

		Command_n.CommandTimeout = sql2_z_p.timeout_sql;
		// Sets how much LONG column data ODP.NET fetches with each row, so LONG values up to 4000
		// are returned without extra round trips.
		Command_n.InitialLONGFetchSize = 4000; //< SELECT JCDATA FROM "文"
	  }

//------------------------------------------------------------------
	  //FILE:ファイルOPEN
	  if (sql2_z_p.starts_with_b(command_si, "FILE")) {
		// A FILE command opens the output file before the query runs; if it cannot be opened the
		// call fails before anything is executed.
		sql2_sw_file = SQL2_ON_1;
		if (!sql2_write_n.open_b(file_si, add_si, encode_si)) {
		  return(error(sql_si));
		}
	  } else {
		sql2_sw_file = SQL2_OFF_0;
	  }
//------------------------------------------------------------------
	  string uc_s = sql2_z_p.upper_s(sql_si);

	  // Only the "BEGIN" keyword followed by at least one space and then "TRAN" is taken as a
	  // transaction start; any other BEGIN text, such as a PL/SQL block, is executed as a
	  // statement.
	  if (sql2_z_p.starts_with_b(uc_s, "BEGIN ")) {
		int i       = 6;
		// Skips further spaces after "BEGIN ": for "BEGIN   TRANSACTION" the loop stops at i = 8,
		// where "TRAN" begins.
		for (; sql2_z_p.length(sql_si) > i; i++) {
		  if (' ' != sql2_z_p.at_s_c(sql_si, i)) {
		    break;
		  }
		}
		if (sql2_z_p.starts_with_b(sql2_z_p.substring2_s(uc_s, i), "TRAN")) { //BEGIN[^WHERE]TRANSACTION
		  // A second BEGIN while a transaction is open is ignored and not nested.
		  if (0 == sql2_sw_transaction) {
			sql2_z_mt_p.trace_v(0, ":#####(BEGIN TRANSACTION)#####:");
			exception_s = "BeginTransaction()";
		    Transaction_n = Connection_n.BeginTransaction();
			Command_n.Transaction = Transaction_n;
		    sql2_sw_transaction = 1;
		  }
		  return(fin());
		}
	  }
	  // COMMIT and ROLLBACK are matched only with a trailing space; the statement is not sent to
	  // the server but ends Transaction_n through transaction().
	  if (sql2_z_p.starts_with_b(uc_s, "COMMIT ")) { //COMMIT[^WHERE]
		if (0 != transaction(sql2_z_p.COMMIT, "")) {
		  return(error(sql_si));
		}
		return(fin());
	  }
	  if (sql2_z_p.starts_with_b(uc_s, "ROLLBACK ")) { //ROLLBACK[^WHERE]
		if (0 != transaction(sql2_z_p.ROLLBACK, "")) {
		  return(error(sql_si));
		}
		return(fin());
	  }
//------------------------------------------------------------------
	  sql2_z_p.sql_old_s = sql2_z_p.sql_s;
	  // Keeps the previous and current statement on the shared object; CommandText also gets the
	  // password and add_si when login_si is set.
	  sql2_z_p.sql_s = sql_si;
	  Command_n.CommandText = sql_si + (!sql2_z_p.e2s_b(login_si, "") ? sql2_z_mt_p.password_s(login_si) + add_si : "");
	  Command_n.Connection = Connection_n;

	  exception_s = "ExecuteReader()";
	  DataReader_n = Command_n.ExecuteReader(); //< DbDataReader DataReader_n

	  // Counters are reset after ExecuteReader succeeds, so a statement that fails here leaves
	  // db_record_cnt and the other counters of the last successful call.
	  sql2_z_p.db_record_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0;
	  sql2_z_p.db_error_s = "";
	  sql2_z_p.db_i_error_s = "";
	//データの取得
	  for (int DataReader_read = 0, DataReader_read0 = 0, DataReader_read1 = 1, DataReader_read2 = 2;;) {
		// DataReader_read drives a state machine: 0 reads column metadata for a new result set and
		// then a row, 1 reads the next row, 2 converts the next column of the current row.
		sql2_z_p.db_column_cnt = 0;
		// z_cnt lives in this inner loop and keeps its value across NextResult, so every later
		// result set must have the same column count as the first one with columns; 3 columns then
		// 2 gives "column count error (3!=2)".
		for (int z_cnt = 0;;) {
		  if (DataReader_read0 >= DataReader_read) {
			sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
			if (0 == z_cnt) {
			  z_cnt = sql2_z_p.db_column_cnt;
			} else if (z_cnt != sql2_z_p.db_column_cnt) {
			  sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s(z_cnt) + "!=" + sql2_z_p.to_i_s(sql2_z_p.db_column_cnt) + ")";
			  return(error(sql_si));
			}
			exception_s = "getGetName(...)";
			sql2_z_p.db_cancel = -1;
			for (int z_i = 0; z_i < sql2_z_p.db_column_cnt; z_i++) {
			  if (sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetName(z_i)), "Z_CANCEL")) { //""仮想ファイル
				sql2_z_p.db_cancel = z_i;
			  }
			}
			// RecordsAffected is negative for queries that change no rows, so only non-negative
			// values are summed into db_affected_cnt.
			sql2_z_p.db_affected_cnt += (0 <= DataReader_n.RecordsAffected ? DataReader_n.RecordsAffected : 0);
		  }
	    //カーソルが終ったらNEXT_RESULT
		  exception_s = "Read()";
		  if (DataReader_read1 >= DataReader_read) {
			// sql_limit caps the rows returned: with sql_limit 10 the eleventh Read is not
			// attempted and the call ends normally with db_record_cnt 10.
			if (0 != sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt) {
			  return(fin());
			}
			bool rc = DataReader_n.Read(); //< bool Read() throws
			if (!rc) {
			  exception_s = "NextResult()";
			  // When the current result set is exhausted the next one is tried and its metadata is
			  // read in state 0; only when no result set remains does the call finish.
			  if (DataReader_n.NextResult()) {
				DataReader_read = DataReader_read0;
				continue; //<for(DataReader_read
			  }
			  return(fin());
			}
			sql2_z_p.db_record_cnt++;
			sql2_column = 0;
			sql2_out_s = "";
		  }

		  // After the last column of a row the state returns to 1 to fetch the next row.
		  if (sql2_column >= sql2_z_p.db_column_cnt) {
			DataReader_read = DataReader_read1;
			continue; //<for(DataReader_read
		  }

	      if (DataReader_n.IsDBNull(sql2_column)) {
		    uc_s = "";
		  } else if (-1 != sql2_z_p.index2sx_i(dbtype_sx, DataReader_n.GetDataTypeName(sql2_column))) {
		    // The formatted date-time is cut to its first 8 characters when the type name is DATE
		    // in any case.
		    uc_s = sql2_z_p.date_time_s(DataReader_n.GetDateTime(sql2_column), 0);
		    if (sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetDataTypeName(sql2_column)), "DATE")) {  // 2千暦対応
		      uc_s = sql2_z_p.substring3_s(uc_s, 0, 8);
			}
		  } else {
		    uc_s = sql2_z_p.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
		    // ToString() on a byte[] gives its type name, so binary columns are recognised that
		    // way and rebuilt byte by byte with to1_i_s.
		    if (sql2_z_p.e2s_b(uc_s, "System.Byte[]")) {
			  uc_s = "";
			  byte[] buffer = (byte[])DataReader_n.GetValue(sql2_column);
		      for (int z_i = 0; z_i < sql2_z_p.length(buffer); z_i++) {
				uc_s += sql2_z_p.to1_i_s(buffer[z_i]);
			  }
			}
		  }
//------------------------------------------------------------------
		  sql2_column++;
//------------------------------------------------------------------
//ファイル出力
		  if (SQL2_OFF_0 == sql2_sw_file) {
			// Without file output every column value is appended to s_data_ai one after another,
			// so a caller splits rows using db_column_cnt.
			sql2_z_p.add_s(s_data_ai, uc_s);
		  } else {
		//csv_out() add_s()
			ii_zz_l z_lex = new ii_zz_l();
			// Each value goes through csv_out_s; what it leaves in z_lex.s is appended between
			// columns, and the line held in sql2_out_s is written once the last column of the row
			// is added.
			sql2_out_s += sql2_z_p.csv_out_s(z_lex, uc_s, file_si);
			string lex_s = z_lex.s;
		  
			if (sql2_column != sql2_z_p.db_column_cnt) {
			  sql2_out_s += lex_s;
			} else if (!sql2_write_n.write_b(sql2_out_s)) {
			  return(error(sql_si));
			}
		  }
//------------------------------------------------------------------
		  DataReader_read = DataReader_read2;
		  continue; //<for(DataReader_read
		} //<for
	  } //<for
	} //<try
	catch (OracleException oe) {
	  // Driver errors are classified by sql_error; the report uses sql_trace_s so the password
	  // inserted from login_si is not shown.
	  sql_error(oe);
	  return(error(sql_trace_s));
	}
	catch (Exception ex) {
	  // Any other failure is reported with the step name from exception_s.
	  sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s(ex);
	  return(error(sql_trace_s));
	}
  }
//------------------------------------------------------------------
  private int error_set(string sql_si) {
	sql2_z_p.db_error_s = sql2_z_p.to_c_s(sql2_z_p.db_c) + "?";
	sql2_z_p.db_i_error_s = "ERROR";
	return(error(sql_si));
  }
//------------------------------------------------------------------
  private int error(string sql_si) {
	// Marks the call as failed; the SQL text goes into err3_s only when sw_cgi is 0 and is cleared
	// otherwise.
	sql2_rc = sql2_z_p.SW_ERROR_5;
	if (0 == sql2_z_p.sw_cgi) {
	  sql2_z_p.err3_s = sql_si;
	} else {
	  sql2_z_p.err3_s = "";
	}
	return(fin());
  }
//------------------------------------------------------------------
  private int fin() {
	// Runs on every exit path of sql(): closes the output file, clears sql_limit so a limit
	// applies to one call only, and returns sql2_rc.
	sql2_write_n.write_close_v();
	sql2_z_p.sql_limit = 0;

	// Exceptions from Close are ignored, including the case where no reader has been created yet.
	try {
	  DataReader_n.Close(); //".bas"共通関数化
	} catch (Exception) {
	}
	return(sql2_rc);
  }
//------------------------------------------------------------------
//sql_error():
  private void sql_error(OracleException e_ni) {

	sql2_z_p.err_s = "";
	sql2_z_p.db_i_error_s = "ERROR";
	sql2_z_p.err_s = e_ni.Message; //Message: [ORA-00955: オブジェクトがすでに存在しています。]
	sql2_z_p.db_error_s = "" + sql2_z_p.db_c + "0";

	// Expects messages like "ORA-00955: ...": z_i starts after "ORA-" and skips leading zeros; a
	// message that is only zeros leaves db_error_s as db_c + "0".
	int z_i	= 4;
	if (!sql2_z_p.starts_with_b(e_ni.Message, "ORA-")) {
	  return;
	}
	for(;;) { //for()
	  if (e_ni.Message.Length <= z_i) {
	    return;
	  }
	  if (e_ni.Message[z_i] != '0') {
	    break;
	  }
	  ++z_i;
	} //<for

	// Scans the digits that follow; for "ORA-00955:" z_i is 6 and z_i2 stops at 9, so db_error_s
	// becomes db_c + "955", e.g. "O955" when db_c is 'O'.
	int z_i2 = z_i;
	for(;;++z_i2) {
	  if (e_ni.Message.Length <= z_i2) {
	    return;
	  }
	  if ('0' > e_ni.Message[z_i2] || '9' < e_ni.Message[z_i2]) {
	    break;
	  }
	} //<for
	sql2_z_p.db_error_s = "" + sql2_z_p.db_c + sql2_z_p.substring3_s(e_ni.Message, z_i, z_i2 - z_i);
	// The code lists compared here are all prefixed with 'O', so they match only when db_c is 'O'.
	if (sql2_z_p.e4s_b(sql2_z_p.db_error_s, "O955", "O1543", "O1920")) {
	  //第5表=「既に存在している」SQLSTATE = 42710
	  sql2_z_p.db_i_error_s = "EXIST";
	  return;
	}
	if (sql2_z_p.e8s_b(sql2_z_p.db_error_s, "O942", "O959", "O1418", "O1918", "O2443", "O4043", "O4080")) {
	  //第5表=「どこまで広げてもオブジェクトが存在しない」SQLSTATE = 42704
	  sql2_z_p.db_i_error_s = "NOT_EXIST";
	  return;
	}

	// This is an exact comparison with "O1", not a prefix test, so longer codes starting with 1 do
	// not reach DUPLICATE_KEY.
	if (sql2_z_p.e2s_b(sql2_z_p.db_error_s, "O1")) {
		sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
		return;
	}
  }
//------------------------------------------------------------------
//transaction()
  public int transaction(int commit_ii, string s_i) {
	int z_rc = 0;
	// NOT_TRANSACTION leaves any open transaction untouched and reports success.
	if (sql2_z_p.NOT_TRANSACTION == commit_ii) return(0);

	if (1 == sql2_sw_transaction) {
	  try {
		if (sql2_z_p.COMMIT == commit_ii) {
		  sql2_z_mt_p.trace_v(0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:");
		  Transaction_n.Commit();
		} else {
		  sql2_z_mt_p.trace_v(0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
		  Transaction_n.Rollback();
		}
	  } catch (Exception ex) {
		if (sql2_z_p.COMMIT == commit_ii) { // a failed rollback leaves nothing committed: the caller keeps its error
			sql2_z_p.err_s = "transaction():" + sql2_z_p.message_s(ex);
			z_rc = sql2_z_p.SW_ERROR_5;
		}
	  }
	  // The flag is cleared even when Commit or Rollback threw, so the next BEGIN TRANSACTION
	  // starts a new transaction.
	  sql2_sw_transaction = 0;
	}
	return(z_rc);
  }
//------------------------------------------------------------------
//CLOSE
//close(): 終了
  public void close_v(int commit_ii) {
	this.close_v(commit_ii, "");
  }

  public void close_v(int commit_ii, string s_i) {
	// The transaction is ended before the connection is closed, using the commit or rollback
	// choice the caller gives.
	transaction(commit_ii, s_i);

	if (SQL2_OFF_0 != sql2_sw_sql) {
	  try {
		  Connection_n.Close();
	  } catch (Exception) {
	//.bas のcatchでどうにかしてくれると信じる
	  }
	}
	// Cleared even if Close threw, so the next sql() call builds the connection string again and
	// reopens.
	sql2_sw_sql = SQL2_OFF_0;
  }
//close
}


//****************************************************************************

public class ii_sql2p_l
{
  private ii_z_l sql2_z_p;    //< OUT
  private ii_z_mt_l sql2_z_mt_p;
  private string sql2_out_s; //< MID(sql2_out_s)

  /// <summary>
  /// ADO.NET関連
  /// </summary>
  private IDbConnection Connection_n;
  private IDbCommand Command_n;
  private IDbTransaction Transaction_n;
  private IDataReader DataReader_n;

  private ii_write_l sql2_write_n;

  private int sql2_sw_sql        = 0;
  private int sql2_sw_transaction= 0;
  private int sql2_column        = 0;
  private int sql2_sw_file       = 0;
  // boolean
  private int SQL2_OFF_0 = 0;
  private int SQL2_ON_1 = 1;

  private string sql2_user_id_s   = "";
  private string sql2_restore_db_s= "";
  private string sql2_connection1_s= "";
  private string sql2_connection2_s= "";

  private string[] dbtype_sx = {
		"date",
		"date_time",
		"timestamp",
		"timestamp with time zone",
	    "timestamptz",
		"DATE",
		"DATETIME",
		"TIMESTAMP",
		"DBTYPE_DATE",
		"DBTYPE_DBDATE",
		"DBTYPE_DBTIME",
		"DBTYPE_DBTIMESTAMP",
		"DBTYPE_FILETIME"
				};
//------------------------------------------------------------------
  private int sql2_rc;
  private string exception_s = "";
  private string sql_trace_s = "";
//------------------------------------------------------------------
  public ii_sql2p_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
	sql2_z_p = z_ni;
	sql2_z_mt_p = z_mt_ni;

	sql2_write_n = new ii_write_l(sql2_z_p);

	// Same flow as ii_sql2o_l, but the connection is an Npgsql connection held through the ADO.NET
	// interfaces.
	Connection_n = new Npgsql.NpgsqlConnection();
	if (SQL2_OFF_0 != sql2_sw_sql) {
	  this.close_v(sql2_z_p.COMMIT);
	}

	sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
	// The database name is "i_" plus the lowercased system name; sql() appends sql2_restore_db_s
	// directly after it, so a restore database extends that name.
	sql2_connection1_s = "Server=" + sql2_z_p.server_name_s +
		";Database=i_" + sql2_z_p.lower_s(sql2_z_p.system_s);
	// Comes after the database part, so the connection timeout and the login from sql() follow it
	// in the final string.
	sql2_connection2_s = ";Timeout=" + sql2_z_p.timeout_connect + ";";
	sql2_sw_sql = SQL2_OFF_0;
  }
//------------------------------------------------------------------
//sql(): SQL
  public int sql(ArrayList s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si) {

	sql2_rc = 0; //< Z_OK

	sql2_z_p.db_cancel = -1;
	sql2_z_p.db_error_s = "";
	sql2_z_p.db_i_error_s = "";

	try {
	  if (sql2_z_p.e2s_b(command_si, "SQL")) {
		sql2_z_p.clear_s_v(s_data_ai);
	  }

	  if (SQL2_OFF_0 != sql2_sw_sql) {
		//USER_ID等が変更された場合
		if (!sql2_z_p.e2s_b(user_id_si, sql2_user_id_s) ||
			(sql2_z_p.e3c_b(sql2_z_p.db_c, 'I', 'D') && !sql2_z_p.e2s_b(sql2_z_mt_p.restore_db_s, sql2_restore_db_s)) ) {
		  this.close_v(sql2_z_p.COMMIT, "(CHANGE USER)");
		}
	  }

	  sql_trace_s = sql_si + (!sql2_z_p.e2s_b(login_si, "") ? "???" + add_si : "");
	  sql2_user_id_s = user_id_si;
	  if (sql2_z_p.e3c_b(sql2_z_p.db_c, 'I', 'D')) {
		sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
		sql2_z_mt_p.restore_db_s = "";
	  }
	  sql2_z_mt_p.trace_v(0, ":sql(" +
		  (!sql2_z_p.e2s_b(sql2_restore_db_s, "") ? "[RESTORE_DB=" + sql2_restore_db_s + "]" : "") +
		  sql2_user_id_s + ")" + sql_trace_s);

//------------------------------------------------------------------
//パスワード付きログイン、呼び出しはコマンドライン
	  if (!sql2_z_p.e2s_b(login_si, "") && sql2_z_p.e2c_b(sql2_z_p.db_c, 'I')) {
		if (sql2_z_p.os_c == 'W') {
		  return(sql2_z_p.command(sql_si + sql2_z_mt_p.password_s(login_si) + add_si));
		}
		sql2_z_p.command(sql_si);
		return(sql2_z_p.command2(add_si, sql2_z_mt_p.password_s(login_si)));
	  }
//------------------------------------------------------------------

	  //Connection_n.Open() < sql2_sw_sql
	  string connection_string_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
	  if (SQL2_OFF_0 == sql2_sw_sql) {

		System.Data.Common.DbConnectionStringBuilder login_n = new System.Data.Common.DbConnectionStringBuilder();
		login_n.Add("User ID", sql2_user_id_s);
		login_n.Add("Password", passwd_si);
		connection_string_s = connection_string_s + login_n.ConnectionString + ";";

		exception_s = "ConnectionString";
		Connection_n.ConnectionString = connection_string_s;
		exception_s = "Open()";
		Connection_n.Open();
		sql2_sw_sql = SQL2_ON_1;
		exception_s = "CreateComand()";
		Command_n = Connection_n.CreateCommand();

		// Unlike the Oracle class, no LONG fetch size is set; only the command timeout is applied.
		Command_n.CommandTimeout = sql2_z_p.timeout_sql;
	  }

//------------------------------------------------------------------
	  //FILE:ファイルOPEN
	  if (sql2_z_p.starts_with_b(command_si, "FILE")) {
		sql2_sw_file = SQL2_ON_1;
		if (!sql2_write_n.open_b(file_si, add_si, encode_si)) {
		  return(error(sql_si));
		}
	  } else {
		sql2_sw_file = SQL2_OFF_0;
	  }
//------------------------------------------------------------------
	  string uc_s = sql2_z_p.upper_s(sql_si);

	  if (sql2_z_p.starts_with_b(uc_s, "BEGIN ")) {
		int i       = 6;
		for (; sql2_z_p.length(sql_si) > i; i++) {
		  if (' ' != sql2_z_p.at_s_c(sql_si, i)) {
		    break;
		  }
		}
		if (sql2_z_p.starts_with_b(sql2_z_p.substring2_s(uc_s, i), "TRAN")) { //BEGIN[^WHERE]TRANSACTION
		  if (0 == sql2_sw_transaction) {
			sql2_z_mt_p.trace_v(0, ":#####(BEGIN TRANSACTION)#####:");
			exception_s = "BeginTransaction()";
		    Transaction_n = Connection_n.BeginTransaction();
			Command_n.Transaction = Transaction_n;
		    sql2_sw_transaction = 1;
		  }
		  return(fin());
		}
	  }
	  if (sql2_z_p.starts_with_b(uc_s, "COMMIT ")) { //COMMIT[^WHERE]
		if (0 != transaction(sql2_z_p.COMMIT, "")) {
		  return(error(sql_si));
		}
		return(fin());
	  }
	  if (sql2_z_p.starts_with_b(uc_s, "ROLLBACK ")) { //ROLLBACK[^WHERE]
		if (0 != transaction(sql2_z_p.ROLLBACK, "")) {
		  return(error(sql_si));
		}
		return(fin());
	  }
//------------------------------------------------------------------
	  sql2_z_p.sql_old_s = sql2_z_p.sql_s;
	  sql2_z_p.sql_s = sql_si;
	  Command_n.CommandText = sql_si + (!sql2_z_p.e2s_b(login_si, "") ? sql2_z_mt_p.password_s(login_si) + add_si : "");
	  Command_n.Connection = Connection_n;

	  exception_s = "ExecuteReader()";
	  DataReader_n = Command_n.ExecuteReader(); //< DbDataReader DataReader_n

	  sql2_z_p.db_record_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0;
	  sql2_z_p.db_error_s = "";
	  sql2_z_p.db_i_error_s = "";
	//データの取得
	  for (int DataReader_read = 0, DataReader_read0 = 0, DataReader_read1 = 1, DataReader_read2 = 2;;) {
		sql2_z_p.db_column_cnt = 0;
		for (int z_cnt = 0;;) {
		  if (DataReader_read0 >= DataReader_read) {
			sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
			if (0 == z_cnt) {
			  z_cnt = sql2_z_p.db_column_cnt;
			} else if (z_cnt != sql2_z_p.db_column_cnt) {
			  sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s(z_cnt) + "!=" + sql2_z_p.to_i_s(sql2_z_p.db_column_cnt) + ")";
			  return(error(sql_si));
			}
			exception_s = "getGetName(...)";
			sql2_z_p.db_cancel = -1;
			for (int z_i = 0; z_i < sql2_z_p.db_column_cnt; z_i++) {
			  if (sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetName(z_i)), "Z_CANCEL")) { //""仮想ファイル
				sql2_z_p.db_cancel = z_i;
			  }
			}
			sql2_z_p.db_affected_cnt += (0 <= DataReader_n.RecordsAffected ? DataReader_n.RecordsAffected : 0);
		  }
	    //カーソルが終ったらNEXT_RESULT
		  exception_s = "Read()";
		  if (DataReader_read1 >= DataReader_read) {
			if (0 != sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt) {
			  return(fin());
			}
			bool rc = DataReader_n.Read(); //< bool Read() throws
			if (!rc) {
			  exception_s = "NextResult()";
			  if (DataReader_n.NextResult()) {
				DataReader_read = DataReader_read0;
				continue; //<for(DataReader_read
			  }
			  return(fin());
			}
			sql2_z_p.db_record_cnt++;
			sql2_column = 0;
			sql2_out_s = "";
		  }

		  if (sql2_column >= sql2_z_p.db_column_cnt) {
			DataReader_read = DataReader_read1;
			continue; //<for(DataReader_read
		  }

	      if (DataReader_n.IsDBNull(sql2_column)) {
		    uc_s = "";
		  } else if (-1 != sql2_z_p.index2sx_i(dbtype_sx, DataReader_n.GetDataTypeName(sql2_column))) {
		    uc_s = sql2_z_p.date_time_s(DataReader_n.GetDateTime(sql2_column), 0);
		    if (sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetDataTypeName(sql2_column)), "DATE")) {  // 2千暦対応
		      uc_s = sql2_z_p.substring3_s(uc_s, 0, 8);
			}
		  } else {
		    uc_s = sql2_z_p.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
		    if (sql2_z_p.e2s_b(uc_s, "System.Byte[]")) {
			  uc_s = "";
			  byte[] buffer = (byte[])DataReader_n.GetValue(sql2_column);
		      for (int z_i = 0; z_i < sql2_z_p.length(buffer); z_i++) {
				uc_s += sql2_z_p.to1_i_s(buffer[z_i]);
			  }
			}
		  }
//------------------------------------------------------------------
		  sql2_column++;
//------------------------------------------------------------------
//ファイル出力
		  if (SQL2_OFF_0 == sql2_sw_file) {
			sql2_z_p.add_s(s_data_ai, uc_s);
		  } else {
		//csv_out() add_s()
			ii_zz_l z_lex = new ii_zz_l();
			sql2_out_s += sql2_z_p.csv_out_s(z_lex, uc_s, file_si);
			string lex_s = z_lex.s;
		  
			if (sql2_column != sql2_z_p.db_column_cnt) {
			  sql2_out_s += lex_s;
			} else if (!sql2_write_n.write_b(sql2_out_s)) {
			  return(error(sql_si));
			}
		  }
//------------------------------------------------------------------
		  DataReader_read = DataReader_read2;
		  continue; //<for(DataReader_read
		} //<for
	  } //<for
	} //<try
	catch (Npgsql.NpgsqlException ne) {
	  sql_error(ne);
	  return(error(sql_trace_s));
	}
	catch (Exception ex) {
	  sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s(ex);
	  return(error(sql_trace_s));
	}
  }
//------------------------------------------------------------------
  private int error_set(string sql_si) {
	sql2_z_p.db_error_s = sql2_z_p.to_c_s(sql2_z_p.db_c) + "?";
	sql2_z_p.db_i_error_s = "ERROR";
	return(error(sql_si));
  }
//------------------------------------------------------------------
  private int error(string sql_si) {
	sql2_rc = sql2_z_p.SW_ERROR_5;
	if (0 == sql2_z_p.sw_cgi) {
	  sql2_z_p.err3_s = sql_si;
	} else {
	  sql2_z_p.err3_s = "";
	}
	return(fin());
  }
//------------------------------------------------------------------
  private int fin() {
	sql2_write_n.write_close_v();
	sql2_z_p.sql_limit = 0;

	try {
	  DataReader_n.Close(); //".bas"共通関数化
	} catch (Exception) {
	}
	return(sql2_rc);
  }
//------------------------------------------------------------------
//sql_error():
  private void sql_error(Npgsql.NpgsqlException e_ni) {

	sql2_z_p.err_s = "";
	sql2_z_p.db_i_error_s = "ERROR";
	// Drops the first 7 characters of the message and keeps the rest as the error text.
	sql2_z_p.err_s = sql2_z_p.substring2_s(e_ni.Message, 7);
	// Takes the first 5 characters of the message as the code: a message starting "42P07" gives
	// "P42P07" when db_c is 'P'.
	sql2_z_p.db_error_s = "" + sql2_z_p.db_c + sql2_z_p.substring3_s(e_ni.Message, 0, 5);
	// These codes, all prefixed with 'P', are treated as "already exists"; the next group is
	// treated as "does not exist".
	if (sql2_z_p.e4s_b(sql2_z_p.db_error_s, "P42710", "P42P06", "P42P07")) {
	  //第5表=「既に存在している」SQLSTATE = 42710
	  sql2_z_p.db_i_error_s = "EXIST";
	  return;
	}
	if (sql2_z_p.e5s_b(sql2_z_p.db_error_s, "P3F000", "P42704", "P42883", "P42P01")) {
	  //第5表=「どこまで広げてもオブジェクトが存在しない」SQLSTATE = 42704
	  sql2_z_p.db_i_error_s = "NOT_EXIST";
	  return;
	}

	// Only this single code is classed as a duplicate key; any other code stays "ERROR".
	if (sql2_z_p.e2s_b(sql2_z_p.db_error_s, "P23505")) {
		sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
		return;
	}
  }
//------------------------------------------------------------------
//transaction()
  public int transaction(int commit_ii, string s_i) {
	int z_rc = 0;
	if (sql2_z_p.NOT_TRANSACTION == commit_ii) return(0);

	if (1 == sql2_sw_transaction) {
	  try {
		if (sql2_z_p.COMMIT == commit_ii) {
		  sql2_z_mt_p.trace_v(0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:");
		  Transaction_n.Commit();
		} else {
		  sql2_z_mt_p.trace_v(0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
		  Transaction_n.Rollback();
		}
	  } catch (Exception ex) {
		if (sql2_z_p.COMMIT == commit_ii) { // a failed rollback leaves nothing committed: the caller keeps its error
			sql2_z_p.err_s = "transaction():" + sql2_z_p.message_s(ex);
			z_rc = sql2_z_p.SW_ERROR_5;
		}
	  }
	  // Cleared even when Commit or Rollback threw, as in the Oracle class, so a later BEGIN
	  // TRANSACTION opens a new transaction.
	  sql2_sw_transaction = 0;
	}
	return(z_rc);
  }
//------------------------------------------------------------------
//CLOSE
//close(): 終了
  public void close_v(int commit_ii) {
	this.close_v(commit_ii, "");
  }

  public void close_v(int commit_ii, string s_i) {
	transaction(commit_ii, s_i);

	if (SQL2_OFF_0 != sql2_sw_sql) {
	  try {
		  Connection_n.Close();
	  } catch (Exception) {
	//.bas のcatchでどうにかしてくれると信じる
	  }
	}
	sql2_sw_sql = SQL2_OFF_0;
  }
//close
}
