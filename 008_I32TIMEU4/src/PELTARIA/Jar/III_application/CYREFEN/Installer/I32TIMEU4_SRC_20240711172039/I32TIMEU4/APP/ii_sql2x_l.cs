/*
 * Runs SQL text over one ODBC connection that stays open between calls, returning each row either
 * as strings handed to a caller list or as CSV lines written to a file. sql connects lazily,
 * reconnects when the user or restore database changes, and treats statements starting with BEGIN
 * TRAN, COMMIT or ROLLBACK as transaction control on that connection. Exits after the connection
 * step go through error or fin, which close the output file, reset the row limit and close the
 * reader. close_v ends any transaction, closes the connection and clears the flag so the next sql
 * call reconnects.
 */
using System;
using System.Collections;
using System.Data.Odbc;

#pragma warning disable 0219		// never used, this is the normal.
#pragma warning disable 0162		// can't get to.
#pragma warning disable 0168		// catch name is not used.

//=====================================================================================
// Class Name		: ii_sql2x_l
// Descritpion		:
//=====================================================================================
public class ii_sql2x_l
{
	private ii_z_l			sql2_z_p;
	private ii_z_mt_l		sql2_z_mt_p;
	/// <summary>
	/// 0 while no connection is open, 1 once Open and CreateCommand have succeeded.
	/// </summary>
	private int				sql2_sw_sql			= 0;
	private String			sql2_out_s;

	private System.Data.IDbConnection	Connection_n;
	private System.Data.IDbCommand		Command_n;
	private System.Data.IDbTransaction	Transaction_n;
	private System.Data.IDataReader		DataReader_n;

	private ii_write_l		sql2_write_n;
	/// <summary>
	/// 1 while a transaction from BEGIN TRAN is pending.
	/// </summary>
	private int				sql2_sw_transaction	= 0;
	/// <summary>
	/// Index of the next column to read in the current row; it survives loop passes so one row is
	/// converted a column per pass.
	/// </summary>
	private int				sql2_column			= 0;
	private int				sql2_sw_file		= 0;
	private int				SQL2_OFF_0			= 0;
	private int				SQL2_ON_1			= 1;
	private String			sql2_user_id_s		= "";
	private String			sql2_restore_db_s	= "";

	private String			sql2_connection1_s	= "";
	private String			sql2_connection2_s	= "";

	public  ii_sql2x_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
	{
		sql2_z_p				= z_ni;
		sql2_z_mt_p				= z_mt_ni;
		sql2_write_n			= new ii_write_l( sql2_z_p );

		Connection_n			= new System.Data.Odbc.OdbcConnection();

		if( SQL2_OFF_0 != sql2_sw_sql )	close_v( sql2_z_p.COMMIT );

		// Example: server "S1", system "DB", restore "_R" gives "Server=S1;Database=DB_R;", to
		// which sql adds user and password.
		sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
		sql2_connection1_s = sql2_connection1_s + "Database=" + sql2_z_p.system_s;
		sql2_connection2_s += ";";

		sql2_sw_sql = SQL2_OFF_0;
	}

	/// <summary>
	/// Columns whose GetDataTypeName matches an entry are read with GetDateTime and formatted by
	/// date_time_s.
	/// </summary>
	private String[] dbtype_sx = new string[] {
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

	private int				sql2_rc = 0;
	/// <summary>
	/// Names the step in progress so the generic catch can prefix its message with it.
	/// </summary>
	private String			exception_s = "";
	private String			sql_trace_s = "";

	public int sql
	(
		ArrayList	s_data_ai		,
		String		command_si		,
		String		user_id_si		,
		String		passwd_si		,
		String		sql_si			,
		String		file_si			,
		String		add_si			,
		String		encode_si		,
		String		login_si
	)
	{
		sql2_rc					= 0;
		sql2_z_p.db_cancel		= -1;
		sql2_z_p.db_error_s		= "";
		sql2_z_p.db_i_error_s	= "";

		bool b_b;
		int  i;
		try
		{
			if( sql2_z_p.e2s_b( command_si, "SQL" ) )
					sql2_z_p.clear_s_v( s_data_ai );

			// && binds tighter than ||, so an open connection is committed and closed when the
			// user changed, or when the e3c_b test on db_c holds and the pending restore database
			// differs from the one in use.
			if( SQL2_OFF_0 != sql2_sw_sql )
				if( !sql2_z_p.e2s_b( user_id_si, sql2_user_id_s )
				||   sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D' )
				&& !sql2_z_p.e2s_b( sql2_z_mt_p.restore_db_s, sql2_restore_db_s ) )
					close_v( sql2_z_p.COMMIT, "(CHANGE USER)" );
			// The login part shows as "???" so traces and catch-reported text do not carry the
			// password.
			sql_trace_s = sql_si + ( !sql2_z_p.e2s_b( login_si, "" ) ? "???" + add_si : "" );
			sql2_user_id_s = user_id_si;

			// The restore database is consumed once from the shared object but kept here, so later
			// reconnects reuse it.
			if( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D' ) )
			{
				sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
				sql2_z_mt_p.restore_db_s = "";
			}

			sql2_z_mt_p.trace_v(0,":sql("
				+ ( !sql2_z_p.e2s_b( sql2_restore_db_s, "" ) ? "[RESTORE_DB=" + sql2_restore_db_s +"]" : "" )
				+ sql2_user_id_s + ")" + sql_trace_s );

			if( !sql2_z_p.e2s_b( login_si, "" )
			&&   sql2_z_p.e2c_b( sql2_z_p.db_c, 'I' ) ) 	// informix
			{
				// This path bypasses ODBC and returns the command result directly, without fin.
				if( sql2_z_p.os_c == 'W' )
					return			sql2_z_p.command(
						  sql_si
						+ sql2_z_mt_p.password_s( login_si )
						+ add_si );

				sql2_z_p.command( sql_si );
				return sql2_z_p.command2(
						  add_si
						, sql2_z_mt_p.password_s( login_si ) );
			}

		// INSTANCIATE Connection

		String tx_s;
		String tx2_s;
			tx_s = sql2_connection1_s
				+  sql2_restore_db_s
				+  sql2_connection2_s;

			// The password passes through sql_char_s before going into the connection string.
			if( SQL2_OFF_0 == sql2_sw_sql )
			{
			    tx2_s					= tx_s;

				tx_s = tx2_s
					 + "User ID=" + sql2_user_id_s
					 + ";Password=" + sql2_z_mt_p.sql_char_s( passwd_si )
					 + ";";

				exception_s				= "ConnectionString";
										Connection_n.ConnectionString = tx_s;
				exception_s				= "Open()";
										Connection_n.Open();
				exception_s				= "CreateComand()";
										Command_n		= Connection_n.CreateCommand();
										Command_n.CommandTimeout	= sql2_z_p.timeout_sql;
				// Set only after every connect step succeeded, so a failure leaves the next call
				// retrying the connect.
				sql2_sw_sql				= SQL2_ON_1;
			}

		// FILE

			if( sql2_z_p.starts_with_b( command_si, "FILE" ) )
			{
				sql2_sw_file			= SQL2_ON_1;
				if( !sql2_write_n.open_b( file_si, add_si, encode_si ) )
							return error( sql_si );
			}
			else
			{
				sql2_sw_file			= SQL2_OFF_0;
			}

			String su_s	= sql2_z_p.upper_s( sql_si );
			// Example: "begin   transaction" skips spaces to index 8, where "TRAN" matches; a
			// second BEGIN TRAN while one is pending does nothing, and other BEGIN statements run
			// as ordinary SQL.
			if( sql2_z_p.starts_with_b( su_s, "BEGIN " ) )
			{
				i = "BEGIN ".Length;
				for( ; i < sql2_z_p.length( sql_si ); ++i )
					if( sql2_z_p.at_s_c( sql_si, i ) != ' ' ) break;
				if( sql2_z_p.starts_with_b( sql2_z_p.substring2_s( su_s, i ), "TRAN" ) )
				{
					if( 0 == sql2_sw_transaction )
					{
						sql2_z_mt_p.trace_v(0,":#####(BEGIN TRANSACTION)#####:");

						exception_s					= "BeginTransaction()";
													Transaction_n = Connection_n.BeginTransaction();
													Command_n.Transaction = Transaction_n;
						sql2_sw_transaction		= 1;
					}
					return fin();
				}
			}

			// The prefix includes the space, so a bare "COMMIT" is sent to the driver as ordinary
			// SQL.
			if( sql2_z_p.starts_with_b( su_s, "COMMIT " ) )
			{
				if( transaction(sql2_z_p.COMMIT, "") != 0 )
					return error( sql_si );
				return fin();
			}

			if( sql2_z_p.starts_with_b( su_s, "ROLLBACK " ) )
			{
				if( transaction(sql2_z_p.ROLLBACK, "") != 0 )
					return error( sql_si );
				return fin();
			}

			sql2_z_p.sql_old_s		= sql2_z_p.sql_s;
			sql2_z_p.sql_s			= sql_si;

			Command_n.CommandText	= sql_si
				+ ( !sql2_z_p.e2s_b( login_si, "" )
				 ?  sql2_z_mt_p.password_s( login_si ) + add_si
				 :  "" );
										Command_n.Connection  = Connection_n;

			exception_s				= "ExecuteReader()";
										DataReader_n = Command_n.ExecuteReader();
			sql2_z_p.db_record_cnt	= sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0;
			sql2_z_p.db_error_s		= "";
			sql2_z_p.db_i_error_s	= "";

			int m;
			byte[] y_bx;
			int  e;

			// n holds the phase reached: 0 reads metadata of a new result set, 1 reads the next
			// row, 2 converts the next column; each phase test falls through to the later ones.
			int			r = 0;			// result set
			int			j = 1;			// Read
			int			k = 2;			// data
			int			f = 0;			// column count of the first result set
			int			n = r;
			sql2_z_p.db_column_cnt = 0;
			for( ;; )
			{
				if( r >= n )
				{
					sql2_z_p.db_column_cnt	= DataReader_n.FieldCount;
					// Every later result set must have the first one's column count.
					if( f == 0 )
						 f = sql2_z_p.db_column_cnt;
					else if( f != sql2_z_p.db_column_cnt )
						{
							sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s( f ) + "!=" + sql2_z_p.to_i_s( sql2_z_p.db_column_cnt ) + ")";
							return error( sql_si );
						}

				// find Z_CANCEL COLUMN
					exception_s			= "getGetName(...)";
										// Ends as the index of the last column named Z_CANCEL in
										// any case, or -1.
										sql2_z_p.db_cancel = -1;
					for( m = 0;m < sql2_z_p.db_column_cnt; ++m )
						if( sql2_z_p.e2s_b(
							 sql2_z_p.upper_s(
							    DataReader_n.GetName( m ) ), "Z_CANCEL" ) )
									sql2_z_p.db_cancel = m;

					// Negative RecordsAffected counts as 0; counts add up across result sets.
					sql2_z_p.db_affected_cnt += 0 <= DataReader_n.RecordsAffected ?
									  DataReader_n.RecordsAffected	: 0;
				}

					exception_s	= "Read()";

				if( j >= n )
				{
			// Example: limit 10 stops before reading an eleventh row; fin resets the limit, so it
			// covers one call.
			if( 0 != sql2_z_p.sql_limit
			&& sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt )		// more than sql2_z_p.db_record_cnt
						return fin();

					b_b	= DataReader_n.Read();
					if( !b_b )
					{
						exception_s = "NextResult()";
						if( DataReader_n.NextResult() )
						{
							n = r;
							continue;
						}
						return fin();
					}

					sql2_z_p.db_record_cnt++;
					sql2_column					= 0;
					sql2_out_s					= "";
				}

			if( sql2_column >= sql2_z_p.db_column_cnt )
			{
				n = j;
				continue;
			}
					// NULL becomes an empty string; a byte array, recognised by its ToString text,
					// becomes the concatenated to1_i_s form of each byte.
					if( DataReader_n.IsDBNull( sql2_column ) )
					{
						su_s				= "";
					}
					else if( 0 <= sql2_z_p.index2sx_i( dbtype_sx, DataReader_n.GetDataTypeName( sql2_column ) ) )
					{
						su_s				= sql2_z_p.date_time_s( DataReader_n.GetDateTime( sql2_column ), 0 );
						if( sql2_z_p.e2s_b( DataReader_n.GetDataTypeName( sql2_column ), "DATE" ) ) // ORACLE
							su_s = sql2_z_p.substring3_s( su_s, 0, "YYYYMMDD".Length );
					}
					else
					{
						su_s				= sql2_z_p.trim_end_s( DataReader_n.GetValue( sql2_column ).ToString() );
						if( sql2_z_p.e2s_b( su_s, "System.Byte[]" ) )
						{
							su_s			= "";
							y_bx			= (byte[])DataReader_n.GetValue( sql2_column );
							for( e = 0; e < sql2_z_p.length( y_bx ); ++e )
								su_s		+= sql2_z_p.to1_i_s( y_bx[ e ] );
						}
					}
					sql2_column++;

					// Each column value goes to add_s separately, with no row marker.
					if( SQL2_OFF_0 == sql2_sw_file ) { sql2_z_p.add_s( s_data_ai, su_s ); n = k; continue; }

				// The text csv_out_s leaves in z_l.s follows each field but the last; after the
				// last column the whole line is written.
				ii_zz_l z_l					= new ii_zz_l();
				sql2_out_s					+= sql2_z_p.csv_out_s( z_l, su_s, file_si );
				String out_s				= z_l.s;

				if( sql2_column != sql2_z_p.db_column_cnt )
					sql2_out_s				+= out_s;
				else
							if( !sql2_write_n.write_b( sql2_out_s ) )
							return error( sql_si );
				n = k;
			}
		}
		catch( System.Data.Odbc.OdbcException e_n )
		{
			sql_error( e_n );
			return error( sql_trace_s );
		}
		catch( System.Exception e_n )
		{
			// Example result: "Open():" followed by the exception message.
			sql2_z_p.err_s	= exception_s + ":" + sql2_z_p.message_s( e_n );
			return error( sql_trace_s );
		}
	}

	private int error_set( String sql_si )
	{
		// db_error_s becomes the db_c character followed by "?".
		sql2_z_p.db_error_s		= sql2_z_p.to_c_s( sql2_z_p.db_c ) + "?";
		sql2_z_p.db_i_error_s	= "ERROR";
		return error( sql_si );
	}

	private int error( String sql_si )
	{
		// err3_s receives the statement only when sw_cgi is 0.
		sql2_rc					= sql2_z_p.SW_ERROR_5;
		if( 0 == sql2_z_p.sw_cgi )
			 sql2_z_p.err3_s	= sql_si;
		else sql2_z_p.err3_s	= "";			// for debug
		return fin();
	}

	/// <summary>
	/// Also called in list mode; closing the reader swallows exceptions, so exits before
	/// ExecuteReader do not throw here.
	/// </summary>
	private int fin()
	{
		// close
		sql2_write_n.write_close_v();

		// Z0301 LIMIT
		sql2_z_p.sql_limit		= 0;

		// Z0302 close
		try { DataReader_n.Close(); }	catch( System.Exception  e_n ) {}

		return sql2_rc;
	}

	private void sql_error( System.Data.Odbc.OdbcException e_ni )
	{
		sql2_z_p.err_s			= "";
		sql2_z_p.db_i_error_s	= "ERROR";
		sql2_z_p.err_s			= e_ni.Message;

		if( 0 < e_ni.Errors.Count )
		{
			// db_error_s is db_c followed by the native error number.
			sql2_z_p.db_error_s	= "" + sql2_z_p.db_c
								 + e_ni.Errors[0].NativeError;
		}

		// Parsing the message happens only when the native code was 0 and the message starts with
		// "ORA-".
		if( !sql2_z_p.e2s_b( "" + sql2_z_p.db_c + 0, sql2_z_p.db_error_s )
		||   !sql2_z_p.starts_with_b( e_ni.Message, "ORA-" ) ) return;

		// Example: db_c 'X' and "ORA-00942: ..." skip zeros to index 6, find ':' at 9, giving
		// "X942"; all zeros to the end leave "X0".
		int x = "ORA-".Length;
		for(;;)
		{
			if( e_ni.Message.Length <= x ) return;
			if( e_ni.Message[ x ] != '0' ) break;
			++x;
		}

		int i;
		if( (i = sql2_z_p.index3c_i( e_ni.Message, ':', x )) == -1 ) return;
		sql2_z_p.db_error_s = "" + sql2_z_p.db_c + sql2_z_p.substring3_s( e_ni.Message, x, i - x );
	}

	public int transaction
	(
		  int		commit_ii
		, String	s_i
	)
	{
		int rc	= 0;
		// No open transaction also returns 0.
		if( sql2_z_p.NOT_TRANSACTION == commit_ii )
			return 0;

		if( 1 == sql2_sw_transaction )
		{
		try
		{
			if( sql2_z_p.COMMIT == commit_ii )
			{
				sql2_z_mt_p.trace_v(0,":#####(COMMIT TRANSACTION)" + s_i + "#####:");
				Transaction_n.Commit();
			}
			else
			{
				sql2_z_mt_p.trace_v(0,":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
				Transaction_n.Rollback();
			}
		}
		catch( System.Exception e_n )
		{
			if (sql2_z_p.COMMIT == commit_ii) { // a failed rollback leaves nothing committed: the caller keeps its error
				sql2_z_p.err_s	= sql2_z_p.message_s( e_n );
				rc				= sql2_z_p.SW_ERROR_5;
			}
		}
			// Cleared even when Commit or Rollback throws, so the next BEGIN TRAN starts fresh.
			sql2_sw_transaction		= 0;
		}

		return rc;
	}

	public void close_v( int commit_ii )
	{
		close_v(commit_ii, "");
	}

	public void close_v( int commit_ii, String s_i )
	{
		// The transaction ends before the connection closes; close errors are ignored.
		transaction( commit_ii, s_i );
		if( SQL2_OFF_0 != sql2_sw_sql )
		{
		try	{ Connection_n.Close(); }	catch( System.Exception e_n ) {}
		}
		sql2_sw_sql = SQL2_OFF_0;
	}
}
