/*
 * Runs SQL text against a Symfoware database through one lazily opened ADO.NET connection,
 * following the same flow as the Firebird class: sql() reconnects on a user or restore-suffix
 * change, handles BEGIN TRAN, COMMIT and ROLLBACK itself, and walks every result set with a
 * three-state loop that fills an ArrayList or writes lines through ii_write_l. Results and status
 * go to the shared ii_z_l object, and fin() is the common exit that closes writer and reader and
 * clears sql_limit. Provider errors are classified from error numbers rather than message phrases.
 * close_v() ends the transaction and drops the connection, so the next sql() reopens it.
 */
using System;
using System.Data;
using Fujitsu.Symfoware.Client;
using iiSQL2;
using iiSTRING;
using iiZ;
using iiZ_MT;

namespace iiSQL2
{
    public class ii_sql2f_l
    {
        /* file prefix DB : BASE DATA CLASS  */

        /* SQL CLASS : SYMFOWARE */

        int               sql2_sw_sql = 0;
        /// <summary>
        /// 1 while Transaction_n is open; transaction() resets it after the commit or rollback,
        /// whatever the outcome.
        /// </summary>
        int               sql2_sw_transaction = 0;
        /// <summary>
        /// Position within the current row; the loop converts one column per pass.
        /// </summary>
        int               sql2_column = 0;
        /// <summary>
        /// SQL2_ON_1 while a FILE command routes rows to sql2_write_n.
        /// </summary>
        int               sql2_sw_file = 0;
        int               SQL2_OFF_0 = 0;
        int               SQL2_ON_1 = 1;
        /// <summary>
        /// Compared with each call's user id; a mismatch closes and reopens the connection.
        /// </summary>
        string            sql2_user_id_s = "";
        /// <summary>
        /// Accumulates the current output line in file mode; emptied per row.
        /// </summary>
        string            sql2_out_s;
        /// <summary>
        /// Restore suffix for the current connection, appended to the database name.
        /// </summary>
        string            sql2_restore_db_s = "";
        string            sql2_connection1_s = "";
        string            sql2_connection2_s = "";
        IDbConnection     Connection_n;
        IDbCommand        Command_n;
        IDbTransaction    Transaction_n;
        IDataReader       DataReader_n;
        ii_z_l            sql2_z_p;
        ii_z_mt_l         sql2_z_mt_p;
        ii_write_l        sql2_write_n;
        /// <summary>
        /// Values of these type names are read with GetDateTime rather than converted with
        /// ToString.
        /// </summary>
        string[]          dbtype_sx = new string[]{"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
        /// <summary>
        /// Outcome of the current call; fin() returns it.
        /// </summary>
        int               sql2_rc = 0;
        /// <summary>
        /// Current step label, used as prefix when a non-Symfoware exception is caught.
        /// </summary>
        string            exception_s = "";
        string            sql_trace_s = "";

        /// <summary>
        /// Only the fixed connection-string parts are built here; the connection opens on the first
        /// sql() call.
        /// </summary>
        public ii_sql2f_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
        {
            sql2_z_p = z_ni;
            sql2_z_mt_p = z_mt_ni;
            sql2_write_n  = new ii_write_l( sql2_z_p );
            Connection_n = new SymfowareConnection();
            if ( SQL2_OFF_0 != sql2_sw_sql ) close_v( sql2_z_p.COMMIT );
      sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
            // Database name is "I_" plus system_s; sql() appends the restore suffix before
            // sql2_connection2_s. Example: system "ABC" and suffix "_R" give
            // Database=I_ABC_R;connect timeout=...;Port=26551;.
            sql2_connection1_s += "Database=I_" + sql2_z_p.system_s;
      sql2_connection2_s = ";connect timeout=" + sql2_z_p.timeout_connect + ";Port=26551;";
      sql2_sw_sql = SQL2_OFF_0;
        }

        /// <summary>
        /// Returns sql2_rc after fin(), except on the command/command2 branch, which returns those
        /// calls' result directly.
        /// </summary>
        public int sql(  System.Collections.ArrayList s_data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si,string encode_si, string login_si)
        {
            // - rc - return_value - control
            sql2_rc = 0;
            sql2_z_p.db_cancel = -1;
            sql2_z_p.db_error_s = "";
            sql2_z_p.db_i_error_s = "";
            try
            {
                // Clears only for exactly "SQL"; other non-FILE commands add to the existing list.
                if ( sql2_z_p.e2s_b( command_si, "SQL" ) ) sql2_z_p.clear_s_v( s_data_ai );
                // Reconnects when user_id_si changes or, for db_c passing e3c_b against 'I' and
                // 'D', when the pending restore suffix differs.
                if ( SQL2_OFF_0 != sql2_sw_sql && ( !sql2_z_p.e2s_b( user_id_si, sql2_user_id_s ) || ( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D' ) && !sql2_z_p.e2s_b( sql2_z_mt_p.restore_db_s, sql2_restore_db_s ) ) ) )
                {
                    close_v( sql2_z_p.COMMIT, "(CHANGE USER)" );
                }
                // The traced text replaces the password_s(login_si) part with "???", keeping
                // add_si.
                sql_trace_s = sql_si + ( sql2_z_p.e2s_b( login_si, "") ? "" : "???" + add_si );
                sql2_user_id_s = user_id_si;
                if ( sql2_z_p.e3c_b( sql2_z_p.db_c, 'I', 'D' ) )
                {
                    sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
                    // Clearing the source means the next call finds "" there, differs, and
                    // reconnects without the suffix.
                    sql2_z_mt_p.restore_db_s = "";
                }
                sql2_z_mt_p.trace_v( 0, ":sql(" + ( sql2_z_p.e2s_b( sql2_restore_db_s, "" ) ? "" : "[RESTORE_DB=" + sql2_restore_db_s + "]"  )  + sql2_user_id_s + ")" + sql_trace_s );
                //*************** R M ****************
                if ( !sql2_z_p.e2s_b( login_si, "" ) && sql2_z_p.e2c_b( sql2_z_p.db_c, 'I' ) )
                {
                    // This branch skips the database and fin(), leaving sql_limit and the reader
                    // as they were.
                    if ( 'W' == sql2_z_p.os_c ) return sql2_z_p.command( sql_si + sql2_z_mt_p.password_s( login_si ) + add_si );
                    sql2_z_p.command( sql_si );
                    return sql2_z_p.command2( add_si, sql2_z_mt_p.password_s( login_si ) );
                }
                //**************** R M ***************
                 string s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
                if ( SQL2_OFF_0 == sql2_sw_sql )
                {
                    System.Data.Common.DbConnectionStringBuilder login_n = new System.Data.Common.DbConnectionStringBuilder();
                    login_n.Add( "User ID", sql2_user_id_s );
                    login_n.Add( "Password", passwd_si );
                    // Credentials join the string only when the connection is opened; the builder
                    // quotes values that need it.
                    s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s + login_n.ConnectionString + ";";
                    exception_s = "ConnectionString";
                    Connection_n.ConnectionString = s;
                    exception_s = "Open()";
                    Connection_n.Open();
                    exception_s = "CreateComand()";
                    Command_n = Connection_n.CreateCommand();
                    Command_n.CommandTimeout = sql2_z_p.timeout_sql;
                    sql2_sw_sql = SQL2_ON_1;
                }
                if ( sql2_z_p.starts_with_b( command_si, "FILE" ) )
                {
                    sql2_sw_file = SQL2_ON_1;
                    // If open_b fails, the statement is not run.
                    if ( !sql2_write_n.open_b( file_si, add_si, encode_si ) ) return error( sql_si );
                }
                else sql2_sw_file = SQL2_OFF_0;
                // HEAD

                string   key2_s = sql2_z_p.upper_s( sql_si );
                // Examples: "BEGIN TRANSACTION" and "begin  tran" open a transaction; "BEGIN X"
                // goes on to be run as SQL.
                if ( sql2_z_p.starts_with_b( key2_s, "BEGIN " ) )
                {
                    int    cnt_i = 6;
                    while ( sql2_z_p.length( sql_si ) > cnt_i && ' ' == sql2_z_p.at_s_c( sql_si, cnt_i ) ) cnt_i++;
                    if ( sql2_z_p.starts_with_b( sql2_z_p.substring2_s( key2_s, cnt_i ), "TRAN" ) )
                        {
                            // A repeated BEGIN inside an open transaction returns success without
                            // a new transaction.
                            if ( 0 == sql2_sw_transaction )
                            {
                                sql2_z_mt_p.trace_v( 0, ":#####(BEGIN TRANSACTION)#####:" );
                                exception_s = "BeginTransaction()";
                                Transaction_n = Connection_n.BeginTransaction();
                                Command_n.Transaction = Transaction_n;
                                sql2_sw_transaction = 1;
                            }
                            return fin();
                        }
                }

                // With no open transaction this returns 0; a bare "COMMIT" without a trailing
                // space is sent to ExecuteReader instead.
                if ( sql2_z_p.starts_with_b( key2_s, "COMMIT " ) )
                {
                    if ( 0 != transaction( sql2_z_p.COMMIT, "" ) ) return error( sql_si );
                    return fin();
                }
                if ( sql2_z_p.starts_with_b( key2_s, "ROLLBACK " ) )
                {
                    if ( 0 != transaction( sql2_z_p.ROLLBACK, "" ) ) return error( sql_si );
                    return fin();
                }
                sql2_z_p.sql_old_s = sql2_z_p.sql_s;
                sql2_z_p.sql_s = sql_si;
                // The executed text carries the password_s result that the trace hides.
                Command_n.CommandText = sql_si + ( sql2_z_p.e2s_b( login_si, "") ? "" : sql2_z_mt_p.password_s( login_si ) + add_si );
                Command_n.Connection = Connection_n;
                exception_s = "ExecuteReader()";
                DataReader_n = Command_n.ExecuteReader();
                // Counters are reset only once ExecuteReader succeeds.
                sql2_z_p.db_affected_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_record_cnt = 0;
                sql2_z_p.db_error_s = "";
                sql2_z_p.db_i_error_s = "";
                {
                    const int     BEFORE_1     = 0;
                    const int     COLUMN_2     = 2;
                    const int     RECORD_3     = 1;
                    sql2_z_p.db_column_cnt = 0;
                    int      oldsw_i = 0, sw_i = BEFORE_1;
                    for ( ; ; )
                    {
                        if ( BEFORE_1 == sw_i )
                        {
                            sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
                            // All result sets must share the first set's column count, e.g. 2 and
                            // then 5 ends with "column count error (2!=5)".
                            if ( 0 == oldsw_i ) oldsw_i = sql2_z_p.db_column_cnt;
                            else if ( oldsw_i != sql2_z_p.db_column_cnt )
                            {
                                sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s( oldsw_i ) + "!=" + sql2_z_p.to_i_s( sql2_z_p.db_column_cnt ) + ")";
                                return error( sql_si );
                            }
                            exception_s = "getGetName(...)";
                            sql2_z_p.db_cancel = -1;
                            for ( int buff_i = 0; buff_i < sql2_z_p.db_column_cnt; buff_i++ )
                            {
                                // db_cancel gets the index of the last column named Z_CANCEL in
                                // any case, or stays -1.
                                if ( sql2_z_p.e2s_b( sql2_z_p.upper_s( DataReader_n.GetName( buff_i ) ), "Z_CANCEL" ) ) sql2_z_p.db_cancel = buff_i;
                            }
                            // A negative RecordsAffected adds nothing to db_affected_cnt.
                            sql2_z_p.db_affected_cnt += 0 > DataReader_n.RecordsAffected ? 0 : DataReader_n.RecordsAffected;
                        }
                        exception_s = "Read()";
                        if ( RECORD_3 >= sw_i )
                        {
                            // The limit counts rows over all result sets and applies to this call
                            // only, since fin() sets sql_limit back to 0.
                            if ( 0 != sql2_z_p.sql_limit && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt ) return fin();
                            if ( !DataReader_n.Read() )
                            {
                                exception_s = "NextResult()";
                                // A further result set restarts the metadata state; otherwise the
                                // call ends successfully.
                                if ( DataReader_n.NextResult() )
                                {
                                    sw_i = BEFORE_1;
                                    continue;
                                }
                                return fin();
                            }
                            // RECORD
                            sql2_z_p.db_record_cnt++;
                            sql2_column = 0;
                            sql2_out_s = "";
                        }
                        if ( sql2_column >= sql2_z_p.db_column_cnt )
                        {
                            // Once every column of the row has been converted, the next pass reads
                            // a new row.
                            sw_i = RECORD_3;
                        }
                        else
                        {
                            // VALUE
                            string   value_s;
                            // NULL becomes an empty string in both output modes.
                            if ( DataReader_n.IsDBNull( sql2_column ) ) value_s = "";
                            else if ( -1 != sql2_z_p.index2sx_i( dbtype_sx, DataReader_n.GetDataTypeName( sql2_column ) ) )
                            {
                                value_s = sql2_z_p.date_time_s( DataReader_n.GetDateTime( sql2_column ), 0 );
                                // An exact "DATE" type name keeps only the first 8 characters of
                                // date_time_s's output.
                                if ( sql2_z_p.e2s_b( DataReader_n.GetDataTypeName( sql2_column ), "DATE" ) ) value_s = sql2_z_p.substring3_s( value_s, 0, 8 );
                            }
                            else
                            {
                                value_s = sql2_z_p.trim_end_s( DataReader_n.GetValue( sql2_column ).ToString() );
                                if ( sql2_z_p.e2s_b( value_s, "System.Byte[]" ) )
                                {
                                    value_s = "";
                                    // Byte arrays are rendered byte by byte through to1_i_s
                                    // instead of as "System.Byte[]".
                                    byte[] b1 = (byte[])DataReader_n.GetValue( sql2_column );
                                    for (int i = 0;i <  sql2_z_p.length(b1);i++ )
                                    {
                                        value_s +=  sql2_z_p.to1_i_s(b1[i]);
                                    }
                                }
                           }
                            // VALUE-END
                            sql2_column++;
                            if ( SQL2_OFF_0 == sql2_sw_file )
                            {
                                // One list entry per value, with no row separator.
                                sql2_z_p.add_s( s_data_ai, value_s );
                                sw_i = COLUMN_2;
                            }
                            else
                            {
                        ii_zz_l   buff_r = new ii_zz_l();
                        sql2_out_s += sql2_z_p.csv_out_s( buff_r, value_s, file_si );
                        string   buff_s = buff_r.s;
                        // buff_r.s is appended between values; after the last value the whole line
                        // goes to write_b, and a write failure ends the call with an error.
                        if ( sql2_column != sql2_z_p.db_column_cnt ) sql2_out_s += buff_s;
                        else
                        {
                            if ( !sql2_write_n.write_b( sql2_out_s ) ) return error( sql_si );
                        }
                            sw_i = COLUMN_2;
                            }
                        }
                    }
                }
            }
            catch ( SymfowareException e )
            {

                // Sets the error codes from the provider's error list before the shared error
                // exit.
                sql_error( e );
                return error( sql_trace_s );
            }
            catch ( Exception e )
            {
                sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s( e );
                return error( sql_trace_s );
            }
        }

        int error_set( string sql_si )
        {
            // The code becomes the db_c character plus "?" with "ERROR" as the classification.
            sql2_z_p.db_error_s = sql2_z_p.to_c_s( sql2_z_p.db_c ) + "?";
            sql2_z_p.db_i_error_s = "ERROR";
            return error( sql_si );
        }

        int error( string sql_si )
        {
            sql2_rc = sql2_z_p.SW_ERROR_5;
           // With sw_cgi nonzero, err3_s is emptied instead of holding the statement.
           if ( 0 == sql2_z_p.sw_cgi ) sql2_z_p.err3_s = sql_si;
            else sql2_z_p.err3_s = "";
            return fin();
        }

        int fin()
        {
            // Runs on every exit that goes through fin(); reader close errors, including a reader
            // never created, are ignored.
            sql2_write_n.write_close_v();
            sql2_z_p.sql_limit = 0;
            try
            {
                DataReader_n.Close();
            }
            catch ( Exception )
            {
            }
            return sql2_rc;
        }

        /// <summary>
        /// Concatenates the message of every entry in Errors and builds db_error_s from the db_c
        /// character and the last entry's Number: 'F' and -3003 give "F-3003". That code is matched
        /// against fixed lists to set EXIST, NOT_EXIST or DUPLICATE_KEY; others stay "ERROR".
        /// </summary>
        private void sql_error(SymfowareException e_ni)
        {
            sql2_z_p.err_s = "";
            sql2_z_p.db_i_error_s = "ERROR";
            for (int i = 0; i < e_ni.Errors.Count; i++)
            {
               sql2_z_p.err_s += e_ni.Errors[i].Message;
            }
            sql2_z_p.db_error_s = sql2_z_p.db_c + e_ni.Errors[e_ni.Errors.Count - 1].Number.ToString();
            if ( sql2_z_p.e6s_b( sql2_z_p.db_error_s, "F-3003", "F-3100", "F-3505", "F-4061", "F-4675" ) ) sql2_z_p.db_i_error_s = "EXIST";
            else if ( sql2_z_p.e3s_b( sql2_z_p.db_error_s, "F-3101", "F-3600" ) ) sql2_z_p.db_i_error_s = "NOT_EXIST";
            else if ( sql2_z_p.e2s_b( sql2_z_p.db_error_s, "F-???" ) ) sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
        }

        /// <summary>
        /// Commits or rolls back only while a transaction is open; NOT_TRANSACTION returns 0 at
        /// once, and a failed commit returns SW_ERROR_5 with "transaction:" and the message in
        /// err_s.
        /// </summary>
        public int transaction( int commit_ii, string s_i )
         {
            int     rc_i = 0;
            if ( sql2_z_p.NOT_TRANSACTION == commit_ii ) return 0;
            if ( 1 == sql2_sw_transaction )
            {
                try
                {
                    if ( sql2_z_p.COMMIT == commit_ii )
                    {
                        sql2_z_mt_p.trace_v( 0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:" );
                        Transaction_n.Commit();
                    }
                    else
                    {
                        sql2_z_mt_p.trace_v( 0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:" );
                        Transaction_n.Rollback();
                    }
                }
                catch ( Exception e )
                {
                    if( sql2_z_p.COMMIT == commit_ii ){ // a failed rollback leaves nothing committed: the caller keeps its error
                        sql2_z_p.err_s = "transaction:" + sql2_z_p.message_s( e );
                        rc_i = sql2_z_p.SW_ERROR_5;
                    }
                }
                sql2_sw_transaction = 0;
            }
            return rc_i;
         }

         public void close_v( int commit_ii )
         {
             close_v( commit_ii, "" );
         }

         /// <summary>
         /// Ends the transaction, closes the connection while ignoring close errors, and clears the
         /// open flag so the next sql() reconnects.
         /// </summary>
         public void close_v( int commit_ii, string s_i )
         {
             transaction( commit_ii, s_i );
             if ( SQL2_OFF_0 != sql2_sw_sql )
             {
                 try
                 {
                     Connection_n.Close();
                 }
                 catch ( Exception )
                 {
                 }
             }
             sql2_sw_sql = SQL2_OFF_0;
      }
    }
}
