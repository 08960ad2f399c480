/*
 * Runs SQL text against SQL Server through System.Data.SqlClient, returning values in the caller's
 * list or writing them as delimited lines through ii_write_l. The connection is opened on the
 * first sql() call and reused until the user or restore database changes or close_v() is called.
 * sql() handles BEGIN TRAN, COMMIT and ROLLBACK itself and sends other text to ExecuteReader,
 * walking every result set column by column. Server errors are turned into category codes in
 * sql_error(). Every exit except the external-command login path ends in fin().
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

public class ii_sql2m_l
{
	/// <summary>
	/// Shared context read for settings, db_c and sql_limit, and written with counts, the cancel
	/// column and error strings.
	/// </summary>
	private ii_z_l					sql2_z_p;
	private ii_z_mt_l				sql2_z_mt_p;
	/// <summary>
	/// Accumulates one output line in file mode until the row's last column is reached.
	/// </summary>
	private string					sql2_out_s;

	private IDbConnection			Connection_n;
    private IDbCommand				Command_n;
    private IDbTransaction			Transaction_n;
    private IDataReader				DataReader_n;
    private ii_write_l				sql2_write_n;

	/// <summary>
	/// Set to 1 while the connection is open; 0 makes the next sql() open it with the caller's
	/// credentials.
	/// </summary>
	private int						sql2_sw_sql					= 0;
	/// <summary>
	/// Set to 1 only between a handled BEGIN TRAN and the following commit or rollback.
	/// </summary>
	private int						sql2_sw_transaction			= 0;
    /// <summary>
    /// Current column of the row being read, kept across the loop's per-column passes.
    /// </summary>
    private int						sql2_column					= 0;
	private int						sql2_sw_file				= 0;

	private int						SQL2_OFF_0					= 0;
	private int						SQL2_ON_1					= 1;
	/// <summary>
	/// User the open connection was made with, compared on each call to decide on reconnecting.
	/// </summary>
	private string					sql2_user_id_s				= "";
	private string					sql2_restore_db_s			= "";
	private string					sql2_connection1_s			= "";
	private string					sql2_connection2_s			= "";
	/// <summary>
	/// Date type names; in this class a match also needs the column's field type to be DateTime
	/// before GetDateTime is used.
	/// </summary>
	private string[]				dbtype_sx					=
																{ "date", "date_time", "timestamp", "timestamp with time zone", "timestamptz",
																  "DATE", "DATETIME", "TIMESTAMP",
																  "DBTYPE_DATE", "DBTYPE_DBDATE", "DBTYPE_DBTIME", "DBTYPE_DBTIMESTAMP", "DBTYPE_FILETIME" };
    private int						sql2_rc						= 0;
    /// <summary>
    /// Step label prefixed to non-SqlException messages, so a failure in Open() reads "Open():...".
    /// </summary>
    private string					exception_s					= "";
	/// <summary>
	/// Statement as traced, with ??? where a login password would go.
	/// </summary>
	private string					sql_trace_s					= "";

	/// <summary>
	/// Opening is deferred to sql(), which supplies user and password.
	/// </summary>
	public ii_sql2m_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
	{
		sql2_z_p	= z_ni;
		sql2_z_mt_p	= z_mt_ni;
		sql2_write_n= new ii_write_l( sql2_z_p );
		Connection_n= new System.Data.SqlClient.SqlConnection();
		if( SQL2_OFF_0 != sql2_sw_sql ) close_v( sql2_z_p.COMMIT );

		// Data Source is the server, followed by \instance when instance_s is not empty, e.g.
		// host\inst.
		sql2_connection1_s		= "Data Source=" + sql2_z_p.server_name_s + (
			!sql2_z_p.e2s_b( sql2_z_p.instance_s, "" ) ? "\\" + sql2_z_p.instance_s : "" ) + ";Connect Timeout=" + sql2_z_p.timeout_connect + ";";
		sql2_sw_sql				= SQL2_OFF_0;
	}

	//==================
	// ＳＱＬ実行
	//==================
	public int sql( ArrayList s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si )
	{
		// Clears status from any earlier call before work begins.
		sql2_rc									= 0;
		sql2_z_p.db_cancel						= ( -1 );
		sql2_z_p.db_error_s						= "";
		sql2_z_p.db_i_error_s					= "";

		try{
			if( sql2_z_p.e2s_b( command_si, "SQL" ) ) sql2_z_p.clear_s_v( s_data_ai );
			if( SQL2_OFF_0 != sql2_sw_sql ){
				if( !sql2_z_p.e2s_b( user_id_si, sql2_user_id_s ) || ( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D' ) && !sql2_z_p.e2s_b( sql2_z_mt_p.restore_db_s, sql2_restore_db_s ) ) ){
					close_v( sql2_z_p.COMMIT, "(CHANGE USER)" );
				}
			}

			sql_trace_s												= sql_si + ( !sql2_z_p.e2s_b( login_si, "" ) ? "???" + add_si : "" );
			sql2_user_id_s											= user_id_si;
			// The restore database is taken once from sql2_z_mt_p and cleared there, so a later
			// call that does not set it reconnects without it.
			if( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D' ) ){ sql2_restore_db_s = sql2_z_mt_p.restore_db_s; sql2_z_mt_p.restore_db_s = ""; }
			sql2_z_mt_p.trace_v( 0, ":sql(" + ( !sql2_z_p.e2s_b( sql2_restore_db_s, "" ) ? "[RESTORE_DB=" + sql2_restore_db_s + "]" : "" ) + sql2_user_id_s + ")" + sql_trace_s );

			// A login with db_c 'I' goes to an external command and its return value bypasses
			// fin().
			if( !sql2_z_p.e2s_b( login_si, "" ) && sql2_z_p.e2c_b( sql2_z_p.db_c, 'I' ) ){
				if( 'W' == sql2_z_p.os_c ) return sql2_z_p.command( sql_si + sql2_z_mt_p.password_s( login_si ) + add_si );
				sql2_z_p.command( sql_si );
				return sql2_z_p.command2( add_si, sql2_z_mt_p.password_s( login_si ) );
			}

			string					connection_s	= sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
			if( SQL2_OFF_0 == sql2_sw_sql ){
				// The password passes through sql_char_s before being placed in the connection
				// string.
				connection_s						+= "User ID=" + user_id_si + ";Password=" + sql2_z_mt_p.sql_char_s( passwd_si ) + ";";
				exception_s							= "ConnectionString";
				Connection_n.ConnectionString		= connection_s;
				exception_s							= "Open()";
				Connection_n.Open();
				exception_s							= "CreateComand()";
				Command_n							= Connection_n.CreateCommand();
				Command_n.CommandTimeout			= sql2_z_p.timeout_sql;
				sql2_sw_sql							= SQL2_ON_1;
			}

			// FILE commands write to file_si; an open failure returns SW_ERROR_5.
			if( sql2_z_p.starts_with_b( command_si, "FILE" ) ){
				sql2_sw_file						= SQL2_ON_1;
				if( !sql2_write_n.open_b( file_si, add_si, encode_si ) ) return error( sql_si );
			}else{
				sql2_sw_file						= SQL2_OFF_0;
			}

			string					sql2_s			= sql2_z_p.upper_s( sql_si );
			if( sql2_z_p.starts_with_b( sql2_s, "BEGIN " ) ){
				int									i;
				// Trace: for "BEGIN   TRAN" spaces at 6 and 7 are skipped, i becomes 8 and TRAN
				// matches.
				for( i = 6 ; sql2_z_p.length( sql_si ) > i ; i++ ) if( ' ' != sql2_z_p.at_s_c( sql_si, i ) ) break;
				if( sql2_z_p.starts_with_b( sql2_z_p.substring2_s( sql2_s, i ), "TRAN" ) ){
					if( 0 == sql2_sw_transaction ){
						sql2_z_mt_p.trace_v( 0, ":#####(BEGIN TRANSACTION)#####:" );
						exception_s					= "BeginTransaction()";
						Transaction_n				= Connection_n.BeginTransaction();
						Command_n.Transaction		= Transaction_n;
						sql2_sw_transaction			= 1;
					}

					// The transaction is started locally and nothing is sent to the server.
					return fin();
				}
			}

			// The keyword must be followed by a space; a failed commit returns the error code
			// after fin().
			if( sql2_z_p.starts_with_b( sql2_s, "COMMIT " ) ){ if( 0 != transaction( sql2_z_p.COMMIT,   "" ) ) return error( sql_si );	return fin(); }
			if( sql2_z_p.starts_with_b( sql2_s, "ROLLBACK " ) ){ if( 0 != transaction( sql2_z_p.ROLLBACK, "" ) ) return error( sql_si );	return fin(); }

			sql2_z_p.sql_old_s							= sql2_z_p.sql_s;
			sql2_z_p.sql_s								= sql_si;
			// For a non-'I' login the password is inserted between sql_si and add_si in the
			// command text.
			Command_n.CommandText						= sql_si + ( !sql2_z_p.e2s_b( login_si, "" ) ? sql2_z_mt_p.password_s( login_si ) + add_si : "" );
			Command_n.Connection						= Connection_n;
			exception_s									= "ExecuteReader()";
			DataReader_n								= Command_n.ExecuteReader();
			sql2_z_p.db_record_cnt						= sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0;
			sql2_z_p.db_error_s							= "";
			sql2_z_p.db_i_error_s						= "";

			// rcの値が 0:正常終了, ! 0:Z_SW_* （エラー終了）
			int										sql_index_i	= 0;
			int										columms_i	= 0;
			sql2_z_p.db_column_cnt					= 0;
			// sql_index_i: 0 reads a result set's columns, 1 fetches a row, 2 reads the next
			// column; values enter the list in row order.
			while( true ){
				if( 0 >= sql_index_i ){
					sql2_z_p.db_column_cnt		= ((IDataRecord)DataReader_n).FieldCount;
					// The first result set with columns sets the width; another width later
					// returns an error such as "column count error (3!=2)".
					if( 0 == columms_i ) columms_i = sql2_z_p.db_column_cnt;
					else if( columms_i != sql2_z_p.db_column_cnt ){
						sql2_z_p.err_s			= "column count error (" + sql2_z_p.to_i_s( columms_i ) + "!=" + sql2_z_p.to_i_s( sql2_z_p.db_column_cnt ) + ")";
						return error( sql_si );
					}

					exception_s					= "getGetName(...)";
					sql2_z_p.db_cancel			= ( -1 );
					// db_cancel ends as the last column named Z_CANCEL in any letter case, or -1.
					for( int i = 0 ; i < sql2_z_p.db_column_cnt ; i++ ) if( sql2_z_p.e2s_b( sql2_z_p.upper_s( ((IDataRecord)DataReader_n).GetName( i ) ), "Z_CANCEL" ) ) sql2_z_p.db_cancel = i;
					// Negative RecordsAffected, as returned for a SELECT, adds nothing.
					sql2_z_p.db_affected_cnt	+= 0 <= ((IDataReader)DataReader_n).RecordsAffected ? ((IDataReader)DataReader_n).RecordsAffected : 0;
				}

				exception_s						= "Read()";
				if( 1 >= sql_index_i ){
					// With a non-zero limit, reading stops once that many rows have been counted.
					if( 0 != sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt ){
						return fin();
					}
					bool flag_b				= ((IDataReader)DataReader_n).Read();
					if( false == flag_b ){
						exception_s				= "NextResult()";
						// Another result set restarts at step 0 with its own columns.
						if( ( (IDataReader)DataReader_n ).NextResult() ){ sql_index_i = 0; continue; }
						return fin();
					}

					sql2_z_p.db_record_cnt++;
					sql2_column				= 0;
					sql2_out_s				= "";
				}

				// The row is done, so the next pass fetches another.
				if( sql2_column >= sql2_z_p.db_column_cnt ){ sql_index_i = 1; continue; }

				string						value_s;
				if( ((IDataRecord)DataReader_n).IsDBNull( sql2_column ) ){
					value_s					= "";
				}else	if( -1 != sql2_z_p.index2sx_i( dbtype_sx ,((IDataRecord)DataReader_n).GetDataTypeName( sql2_column ) ) && typeof( DateTime ) == ((IDataRecord)DataReader_n).GetFieldType( sql2_column ) ){
					value_s					= sql2_z_p.date_time_s( ((IDataRecord)DataReader_n).GetDateTime( sql2_column ), 0 );
					// The type name is upper-cased, so date and DATE both keep only the first 8
					// characters.
					if( sql2_z_p.e2s_b( sql2_z_p.upper_s( ((IDataRecord)DataReader_n).GetDataTypeName( sql2_column ) ), "DATE" ) ) value_s = sql2_z_p.substring3_s( value_s, 0, 8 );
				}else{
					value_s					= sql2_z_p.trim_end_s( ((IDataRecord)DataReader_n).GetValue( sql2_column ).ToString() );
					// A value whose ToString is the array type name is re-read as bytes and joined
					// with to1_i_s.
					if( sql2_z_p.e2s_b( value_s, "System.Byte[]" ) ){
						value_s				= "";
						byte[]					vs	= (byte[])((IDataRecord)DataReader_n).GetValue( sql2_column );
						for( int i = 0 ; i < sql2_z_p.length( vs ) ; i++ ) value_s += sql2_z_p.to1_i_s( vs[ i ] ); 
					}
				}
				sql2_column++;

				if( SQL2_OFF_0 == sql2_sw_file ){
					sql2_z_p.add_s( s_data_ai, value_s );
					sql_index_i				= 2;
					continue;
				}

				string						file_s;
				ii_zz_l						zz_p	= new ii_zz_l();
				// The separator text csv_out_s leaves in zz_p.s is added between columns only.
				sql2_out_s					+= sql2_z_p.csv_out_s( zz_p, value_s, file_si );
				file_s						= zz_p.s;
				if( sql2_column != sql2_z_p.db_column_cnt ){
					sql2_out_s				+= file_s;
					sql_index_i				= 2;
					continue;
				}
				// Each completed row is written as one line; a failed write ends the call.
				if( !sql2_write_n.write_b( sql2_out_s ) ) return error( sql_si );

				sql_index_i					= 2;
				continue;
			}
		}catch( SqlException e ){
			// SQL Server errors are classified; the masked trace text goes to the error path.
			sql_error( e );
			return error( sql_trace_s );
		}catch( Exception e ){
			sql2_z_p.err_s						= exception_s + ":" + sql2_z_p.message_s( e );
			return error( sql_trace_s );
		}
	}

	//============
	// error_set( )
	//============
	private int error_set( string sql_si )
	{
		// Marks a generic failure and takes the error path.
		sql2_z_p.db_error_s			= sql2_z_p.to_c_s( sql2_z_p.db_c ) + "?"; 
		sql2_z_p.db_i_error_s		= "ERROR";
		return error( sql_si );
	}

	//============
	// error( )
	//============
	private int error( string sql_si )
	{
		sql2_rc										= sql2_z_p.SW_ERROR_5;
		// The failing SQL is stored only when sw_cgi is 0; otherwise err3_s is blanked.
		if( 0 == sql2_z_p.sw_cgi ) sql2_z_p.err3_s	= sql_si;
		else sql2_z_p.err3_s						= "";
		return fin();
	}

	//============
	// fin
	//============
	private int fin()
	{
		// Closes the writer, clears the one-call limit and closes the reader, ignoring a reader
		// that is null or already closed.
		sql2_write_n.write_close_v();
		sql2_z_p.sql_limit			= 0;
		try{
			DataReader_n.Close();
		}catch( Exception ){
		}
		return sql2_rc;
	}

	//============
	// DBネイティブエラー処理
	//============
    private void sql_error( SqlException e_ni )
    {
		sql2_z_p.err_s						= "";
        sql2_z_p.db_i_error_s				= "ERROR";

		int									i;
		// Every server error is joined as (line)message, e.g. "(1)msgA(3)msgB".
		for( i = 0 ; i < e_ni.Errors.Count ; i++ ) sql2_z_p.err_s += "(" + e_ni.Errors[ i ].LineNumber + ")" + e_ni.Errors[ i ].Message;

        // The code comes from the last error in the collection, prefixed with db_c: with 'M' and
        // 2627 it gives M2627, which maps to DUPLICATE_KEY.
        sql2_z_p.db_error_s					= "" + sql2_z_p.db_c + e_ni.Errors[ i - 1 ].Number.ToString();
        if(	sql2_z_p.e7s_b( sql2_z_p.db_error_s, "M2714", "M1801", "M15023", "M15025", "M15026", "M15061" ) ){	// M15023, M15025, M15026, M15061はすでに存在
	        sql2_z_p.db_i_error_s			= "EXIST";
        }else	if(	sql2_z_p.e4s_b( sql2_z_p.db_error_s, "M208", "M3701", "M3727" )
                 || sql2_z_p.e8s_b( sql2_z_p.db_error_s,
					"M15001", "M15007", "M15008", "M15009", "M15010", "M15012", "M15015" ) ){	// M15001, M15007, M15008, M15009, M15010, M15012, M15015は指定が存在しない
	        sql2_z_p.db_i_error_s			= "NOT_EXIST";
        }else	if( sql2_z_p.e3s_b( sql2_z_p.db_error_s, "M2627", "M3621" ) 
       )
        {
	        sql2_z_p.db_i_error_s			= "DUPLICATE_KEY";
        }
    }

	//============
	// トランザクション
	//============
	public int transaction( int commit_ii, string s_i )
	{
		int									rc_i	= 0;
		// NOT_TRANSACTION leaves any transaction open and returns 0.
		if( sql2_z_p.NOT_TRANSACTION == commit_ii ) return rc_i;

		// Without an open transaction this returns 0 and nothing is sent.
		if( 1 == sql2_sw_transaction ){
			try{
				if( sql2_z_p.COMMIT == commit_ii ){
					sql2_z_mt_p.trace_v( 0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:" );
					Transaction_n.Commit();
				}else{
					sql2_z_mt_p.trace_v( 0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:" );
					Transaction_n.Rollback();
				}
			}catch( Exception e ){
				if( sql2_z_p.COMMIT == commit_ii ){ // a failed rollback leaves nothing committed: the caller keeps its error
					// A failed commit is reported with the prefix Transaction: and SW_ERROR_5.
					sql2_z_p.err_s						= "Transaction:" + sql2_z_p.message_s( e );
					rc_i								= sql2_z_p.SW_ERROR_5;
				}
			}
			// The flag is cleared after any attempt, successful or not.
			sql2_sw_transaction						= 0;
		}
		return rc_i;
	}

	//============
	// close
	//============
	public void close_v( int commit_ii )
	{
		close_v( commit_ii, "" );
	}
	public void close_v( int commit_ii, string s_i )
	{
		// The transaction is ended before the connection is closed.
		transaction( commit_ii, s_i );

		if( SQL2_OFF_0 != sql2_sw_sql ){
			try{
				Connection_n.Close();
			}catch( Exception ){
			}
		}
		
		// Set to closed regardless of Close errors, so the next call reconnects.
		sql2_sw_sql					= SQL2_OFF_0;
	}
}
