/*
 * Runs SQL text against a DB2 database through the ADO.NET interfaces and returns the rows as a
 * flat string list or as delimited lines written through ii_write_l. The constructor fixes the
 * server, database and connect-timeout parts of the connection string. sql() adds the credentials
 * and opens the connection once, then reuses it until close_v(), a change of user or, for db_c
 * 'I'/'D', a change of restore database. BEGIN TRAN, COMMIT and ROLLBACK texts drive transaction()
 * instead of reaching the server. Outcome codes and row counts are written to the shared sql2_z_p
 * object, and fin() ends each call that gets past the command shortcut.
 */
using System;
using System.Collections;

public class ii_sql2i_l
{
    //-------------------------------
    // 変数
    //-------------------------------
    ii_z_l    sql2_z_p;
    /// <summary>
    /// Supplies tracing, the pending restore_db_s value and the password_s text added to commands.
    /// </summary>
    ii_z_mt_l sql2_z_mt_p;
    /// <summary>
    /// Set to 1 between a successful open in sql() and the next close_v(); while it is 0, sql()
    /// opens a new connection.
    /// </summary>
    int       sql2_sw_sql          = 0;
    /// <summary>
    /// Set to 1 after a BEGIN TRAN handled in sql(); transaction() clears it, and while it is 1,
    /// repeated BEGIN TRAN texts do nothing.
    /// </summary>
    int       sql2_sw_transaction  = 0;
    /// <summary>
    /// Column cursor that survives loop passes; the Z_CANCEL scan reuses it before it is reset to 0
    /// for each row.
    /// </summary>
    int       sql2_column          = 0;
    /// <summary>
    /// Selects file output for the current call when the command starts with FILE.
    /// </summary>
    int       sql2_sw_file         = 0;

    int       SQL2_OFF_0   = 0;
    int       SQL2_ON_1    = 1;

    // 接続に関する変数
    string    sql2_user_id_s       = "";
    /// <summary>
    /// Accumulates one row's output text in file mode, emptied after each Read().
    /// </summary>
    string    sql2_out_s;
    /// <summary>
    /// Restore database text copied from sql2_z_mt_p for db_c 'I' or 'D' and inserted into the
    /// connection string at open.
    /// </summary>
    string    sql2_restore_db_s    = "";
    /// <summary>
    /// Server and database part of the connection string; the constructor's second assignment is
    /// the one sql() uses.
    /// </summary>
    string    sql2_connection1_s   = "";
    /// <summary>
    /// Connect timeout part that follows the restore text.
    /// </summary>
    string    sql2_connection2_s   = "";

    //-------------------------------
    // 変数２
    //-------------------------------
    System.Data.IDbConnection    Connection_n;
    /// <summary>
    /// One command per open connection, reused by later calls with its CommandText and Connection
    /// reassigned before each execution.
    /// </summary>
    System.Data.IDbCommand       Command_n;
    System.Data.IDbTransaction   Transaction_n;
    System.Data.IDataReader      DataReader_n;
    ii_write_l                   sql2_write_n;

    /// <summary>
    /// Type names read through GetDateTime and date_time_s instead of ToString(); only the exact
    /// name "DATE" is shortened to 8 characters.
    /// </summary>
    string[] dbtype_sx = new string[]{
              "date",
              "date_time",
              "timestamp",
              "timestamp with time zone",
              "timestamptz" // R2.45.3
            , "DATE"        // CORE71 SYMFOWARE
            , "DATETIME"    // CORE71 SYMFOWARE
            , "TIMESTAMP"   // CORE71 SYMFOWARE
            , "DBTYPE_DATE"
            , "DBTYPE_DBDATE"
            , "DBTYPE_DBTIME"
            , "DBTYPE_DBTIMESTAMP"
            , "DBTYPE_FILETIME"
        };

    // エラー情報
    int      sql2_rc      = 0;
    /// <summary>
    /// Last step name, used as the prefix of non-DB2 exception messages, such as
    /// "ExecuteReader():".
    /// </summary>
    string   exception_s  = "";
    /// <summary>
    /// Statement text for error reports: sql_si plus a bell character and add_si when login_si is
    /// non-empty, without the password_s output that the executed command carries.
    /// </summary>
    string   sql_trace_s  = "";

    //--------------------------------------------------
    // コンストラクタ
    //--------------------------------------------------
    public ii_sql2i_l
    (
        ii_z_l    z_ni,
        ii_z_mt_l z_mt_ni
    )
    {
        sql2_z_p    = z_ni;
        sql2_z_mt_p = z_mt_ni;

        sql2_write_n = new ii_write_l(sql2_z_p);

        // The same connection object is opened and closed repeatedly; only its ConnectionString
        // changes between opens.
        Connection_n = new IBM.Data.DB2.DB2Connection();

        if (0 != sql2_sw_sql) this.close_v(sql2_z_p.COMMIT);
        sql2_connection1_s = @"Server=" + sql2_z_p.server_name_s + ";";

        // Example: server_name_s "h", an empty instance_s and system_s "S" give
        // Server=h:50000;Database=I_S. sql() appends sql2_restore_db_s with no separator, so a
        // restore value "R" makes it read Database=I_SR.
        sql2_connection1_s = 
            @"Server=" + sql2_z_p.server_name_s
            + ":" + ( sql2_z_p.e2s_b ( sql2_z_p.instance_s , "" ) ? "50000" : sql2_z_p.instance_s )
            + ";Database=I_" + sql2_z_p.system_s;

        // Follows the restore text and sets Connect Timeout from timeout_connect; the credentials
        // are added after it when sql() opens.
        sql2_connection2_s = ";Connect Timeout=" + sql2_z_p.timeout_connect + ";";

        // Starts closed so that the first sql() call connects.
        sql2_sw_sql = SQL2_OFF_0;
    }


    //--------------------------------------------------
    // sql
    //--------------------------------------------------
    public int sql
    (
        ArrayList s_data_ai,    // 
        string    command_si,   // command -> "SQL"/"FILE"
        string    user_id_si,   // UserID
        string    passwd_si,    // パスワード
        string    sql_si,       // SQL文
        string    file_si,      // -> "" or file name
        string    add_si,       // $$xxx
        string    encode_si,    // -> "" or "UTF8" or "Shift_JIS" or "EUC-JP"
        string    login_si
    )
    {
        // Clears the outcome of the previous call: rc 0, db_cancel -1 and empty error texts.
        sql2_rc = 0;
        sql2_z_p.db_cancel    = -1;
        sql2_z_p.db_error_s   = "";
        sql2_z_p.db_i_error_s = "";
        try {

            // Commands other than "SQL" start from an emptied result list; "SQL" appends to the
            // existing contents.
            if ( false == sql2_z_p.e2s_b ( command_si , "SQL" ) ) sql2_z_p.clear_s_v ( s_data_ai ) ;
            // The connection is reused only when the user is unchanged and, for db_c 'I' or 'D',
            // the pending restore database equals the one it was opened with. Otherwise close_v()
            // commits any transaction and closes, and the step below reopens with the new values.
            if ( 0 != sql2_sw_sql 
                && ! ( sql2_z_p.e2s_b ( user_id_si , sql2_user_id_s ) 
                && ( false == sql2_z_p.e3c_b ( sql2_z_p.db_c , 'I' , 'D' ) || sql2_z_p.e2s_b ( sql2_z_mt_p.restore_db_s , sql2_restore_db_s ) ) ) ) {

                this.close_v ( sql2_z_p.COMMIT , "(CHANGE USER)" ) ;
            }

            // Prepared first so that any failure below can report the statement.
            sql_trace_s    = sql_si + ( sql2_z_p.e2s_b ( login_si , "" ) ? "" : "\a" + add_si );

            sql2_user_id_s = user_id_si;
            // Copying and then clearing the shared value makes a restore database last one call:
            // on the next call the empty shared value differs from the remembered one, so the
            // check above closes the connection and it reopens without the restore text.
            if  ( true == sql2_z_p.e3c_b ( sql2_z_p.db_c, 'I', 'D' ) ) {
                sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
                sql2_z_mt_p.restore_db_s = "";
            }
            sql2_z_mt_p.trace_v(0, ":sql(" + (  sql2_z_p.e2s_b ( sql2_restore_db_s , "" ) ? "" : "[RESTORE_DB=" + sql2_restore_db_s + "]" ) + sql2_user_id_s +")" + sql_trace_s);

            //================================================
            // コマンド
            //================================================
            if ( ! sql2_z_p.e2s_b ( login_si , "" ) && sql2_z_p.e2c_b ( sql2_z_p.db_c , 'I' ) ) {

                // On 'W' the statement, the password_s text and add_si go out as one string, and
                // that result is returned directly without opening a connection or calling fin().
                if ( 'W' == sql2_z_p.os_c ) return ( sql2_z_p.command ( sql_si + sql2_z_mt_p.password_s ( login_si ) + add_si ) );
                sql2_z_p.command ( sql_si );

                // Elsewhere sql_si runs first on its own, and the returned value comes from
                // command2 with add_si and the password_s text.
                return ( sql2_z_p.command2 ( add_si , sql2_z_mt_p.password_s ( login_si ) ) ) ;
            }


            //================================================
            // DB 接続
            //================================================

            //    connection文字列作成
            string connection =  sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s ;

            // Credentials go through DbConnectionStringBuilder, which quotes values that contain
            // separators or quotes; a null user or password becomes empty, and the final ';' ends
            // the string.
            if ( SQL2_OFF_0 == sql2_sw_sql ) {


                //connection文字列作成
                System.Data.Common.DbConnectionStringBuilder login_n = new System.Data.Common.DbConnectionStringBuilder();
                login_n.Add ( "User ID" , sql2_user_id_s ?? "" );
                login_n.Add ( "Password" , passwd_si ?? "" );
                connection = connection + login_n.ConnectionString + ";" ;

                // 接続
                exception_s = "ConnectionString";
                Connection_n.ConnectionString = connection;

                exception_s = "Open()";
                Connection_n.Open();
 
                // クエリオブジェクトの作成
                exception_s = "CreateComand()";
                Command_n = Connection_n.CreateCommand();
                // The statement timeout is set once per open, since the command object lives until
                // the connection closes.
                Command_n.CommandTimeout = sql2_z_p.timeout_sql;

                sql2_sw_sql = SQL2_ON_1;
            }


            //================================================
            // ファイル
            //================================================
            if ( sql2_z_p.starts_with_b ( command_si , "FILE" ) ) {

                // The writer opens before transaction keywords are recognised, so those calls open
                // and then close the file through fin().
                sql2_sw_file = SQL2_ON_1;
                if ( false == sql2_write_n.open_b ( file_si , add_si , encode_si ) ) return ( error ( sql_si ) ) ;

            } else sql2_sw_file = SQL2_OFF_0;


            //================================================
            // トランザクション制御
            //================================================
            string sql_s = sql2_z_p.upper_s ( sql_si );

            // The keyword needs a trailing space. The loop skips extra spaces after it, so "BEGIN
            // TRAN" and "begin transaction" both start a transaction, while any other BEGIN
            // statement is sent to the server.
            if ( sql2_z_p.starts_with_b ( sql_s , "BEGIN " ) ) {

                int wi_p;
                for  ( wi_p  = 6 ; sql2_z_p.length ( sql_si ) > wi_p && ' ' == sql2_z_p.at_s_c ( sql_si , wi_p ) ; wi_p++ ) ;

                if ( sql2_z_p.starts_with_b ( sql2_z_p.substring2_s ( sql_s , wi_p ) , "TRAN") ) {

                    // Nested BEGIN TRAN is ignored and reported as success.
                    if ( 0 == sql2_sw_transaction ) {
                        sql2_z_mt_p.trace_v(0, ":#####(BEGIN TRANSACTION)#####:");

                        exception_s = "BeginTransaction()";
                        Transaction_n = Connection_n.BeginTransaction();

                        //  クエリにトランザクションを指定
                        Command_n.Transaction = Transaction_n;

                        sql2_sw_transaction = 1;
                    }
                    return fin();
                }
            }

            // "COMMIT " needs its trailing space to be handled here; with no open transaction,
            // transaction() returns 0 and the call succeeds.
            if ( sql2_z_p.starts_with_b ( sql_s , "COMMIT " ) ) {

                if ( 0 != transaction ( sql2_z_p.COMMIT , "" ) )  return error ( sql_si );
                return fin();
            }

            // Ends the open transaction with a rollback, using the same pattern as COMMIT.
            if ( sql2_z_p.starts_with_b ( sql_s , "ROLLBACK " ) ) {

                if ( 0 != transaction ( sql2_z_p.ROLLBACK , "" ) ) return error ( sql_si );
                return fin();
            }


            
            //================================================
            // SQL表示
            //================================================
            sql2_z_p.sql_old_s = sql2_z_p.sql_s;
            // sql_old_s receives the previous statement, so the pair always describes the last two
            // executed statements, never transaction keywords.
            sql2_z_p.sql_s     = sql_si;


            //==============================================================
            // データ抽出
            //==============================================================
            // CommandTextにSQL文を指定
            Command_n.CommandText = sql_si + ( sql2_z_p.e2s_b(login_si ,"")?"":sql2_z_mt_p.password_s(login_si) + add_si );

            Command_n.Connection = Connection_n;

            // SQL実行
            exception_s = "ExecuteReader()";
            // All remaining statements go through ExecuteReader; update counts come from
            // RecordsAffected.
            DataReader_n = Command_n.ExecuteReader();

            // Reset after a successful execution only, so an ExecuteReader exception leaves the
            // counts of the previous call.
            sql2_z_p.db_affected_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_record_cnt = 0 ;
            sql2_z_p.db_error_s   = "";
            sql2_z_p.db_i_error_s = "";

            // States: ST_INIT reads result set metadata, ST_FETCH reads a row, and ST_OUTPUT emits
            // one column per pass. The first pass runs both the init and fetch steps, since 0 also
            // satisfies ST_FETCH >= state_i.
            int state_i = 0 ;
            const int ST_INIT        =  0 ; 
            const int ST_FETCH  =  1; 
            const int ST_OUTPUT        =  2; 
            sql2_z_p.db_column_cnt = 0;
            int column_cnt_i = 0;
            while ( true ) {
                if ( ST_INIT  == state_i ) {

                    sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
                    // The width of the first result set must hold for every later one, or the call
                    // fails with a message such as "column count error (4!=1)".
                    if ( 0 == column_cnt_i ) column_cnt_i = sql2_z_p.db_column_cnt ; 
                    else {
                        if ( column_cnt_i != sql2_z_p.db_column_cnt ) {
                            sql2_z_p.err_s = "column count error (" + sql2_z_p.to_i_s (column_cnt_i) + "!=" + sql2_z_p.to_i_s ( sql2_z_p.db_column_cnt) + ")";
                            return error ( sql_si );
                        }
                    }

                    exception_s = "getGetName(...)" ;
                    // Finds the last column named Z_CANCEL in any letter case, leaving -1 when
                    // none is found.
                    for ( sql2_z_p.db_cancel = -1 , sql2_column = 0 ; sql2_z_p.db_column_cnt > sql2_column ; sql2_column++ ) 
                        if ( sql2_z_p.e2s_b ( sql2_z_p.upper_s ( DataReader_n.GetName(sql2_column) ) , "Z_CANCEL" ) ) sql2_z_p.db_cancel = sql2_column ;

                    // Negative RecordsAffected values, as returned for a query, add 0; counts from
                    // all result sets accumulate.
                    sql2_z_p.db_affected_cnt += ( 0 > DataReader_n.RecordsAffected ) ? 0 : DataReader_n.RecordsAffected;

                }

                exception_s = "Read()";
                if ( ST_FETCH >= state_i ) {

                    // Checked before each Read(): a limit of 5 stops the call after the fifth row.
                    // fin() clears the limit afterwards.
                    if ( sql2_z_p.sql_limit != 0 && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt ) return fin() ;

                    // データ読込み
                    bool check_b = DataReader_n.Read();
                    if ( false == check_b ) {

                        exception_s = "NextResult()" ;
                        // Moves on to the next result set through ST_INIT; when none is left the
                        // call ends successfully.
                        if ( DataReader_n.NextResult() ) { state_i = ST_INIT ; continue ; }
                        return fin ();
                    }

                    sql2_z_p.db_record_cnt++;

                    sql2_column = 0 ;
                    sql2_out_s  = "" ;
                }

                // Once every column is emitted, the next pass fetches a new row.
                if ( sql2_column >= sql2_z_p.db_column_cnt )
                    state_i = ST_FETCH ;
                else {

                    //==============================================================
                    // フォーマット
                    //==============================================================
                    // 日付／時刻、NULL 対応
                    string s_s ;
                    // NULL is output as an empty string.
                    if ( DataReader_n.IsDBNull(sql2_column) ) s_s = "" ;
                    else {

                        if      ( -1 != sql2_z_p.index2sx_i ( dbtype_sx , DataReader_n.GetDataTypeName(sql2_column) ) ) {

                            s_s = sql2_z_p.date_time_s ( DataReader_n.GetDateTime(sql2_column) , 0 ) ;
                            if ( sql2_z_p.e2s_b ( DataReader_n.GetDataTypeName(sql2_column) , "DATE" ) ) s_s = sql2_z_p.substring3_s ( s_s , 0 , 8 ) ;
                        }
                        else {

                            // Values are trimmed at the end by trim_end_s. Binary values are
                            // detected by ToString() returning "System.Byte[]" and replaced by the
                            // to1_i_s text of each byte in order.
                            s_s = sql2_z_p.trim_end_s ( DataReader_n.GetValue(sql2_column).ToString() );
                            if ( sql2_z_p.e2s_b ( s_s , "System.Byte[]" ) ) {

                                // BLOB 対応

                                s_s = "";
                                byte[] work_bytes_x = (byte[]) DataReader_n.GetValue(sql2_column);
                                for ( int wi = 0 ; sql2_z_p.length ( work_bytes_x ) > wi ; wi++ ) s_s += sql2_z_p.to1_i_s ( work_bytes_x[wi] );
                            }
                        }
                    }
                    // Incremented before output, so sql2_column equals db_column_cnt exactly when
                    // the last column of the row is being handled.
                    sql2_column++;

                    if ( SQL2_OFF_0 == sql2_sw_file ) {

                        // Each column becomes one list entry, so the list holds db_record_cnt
                        // times db_column_cnt entries in row order.
                        sql2_z_p.add_s ( s_data_ai , s_s ) ;
                        state_i = ST_OUTPUT ;

                    } else {

                        // csv_out_s returns the column text and leaves a second text in csv_n.s,
                        // which is added between columns but not after the last; the full row then
                        // goes to write_b, and a failed write ends the call with an error.
                        ii_zz_l csv_n = new ii_zz_l();
                        sql2_out_s += sql2_z_p.csv_out_s ( csv_n , s_s , file_si );
                        String csv_out_s = csv_n.s;

                        if ( sql2_column != sql2_z_p.db_column_cnt ) sql2_out_s += csv_out_s ;
                        else {

                            if ( false== sql2_write_n.write_b ( sql2_out_s ) ) return ( error ( sql_si ) ) ;
                        }

                        state_i = ST_OUTPUT ;
                    }
                }
            }
		}
        catch ( IBM.Data.DB2.DB2Exception e_li ) {

            // DB2 errors are translated by sql_error() and reported with sql_trace_s.
            sql_error ( e_li );
            return error ( sql_trace_s ) ;

        }catch ( System.Exception e_li) {

            // Other exceptions get the name of the last step recorded in exception_s as a prefix.
            sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s ( e_li ) ;
            return error ( sql_trace_s );
        }
    }


    //--------------------------------------------------
    // error
    //--------------------------------------------------
    int error_set ( string sql_si )
    {

        // Generic error: db_c followed by "?" in db_error_s, "ERROR" in db_i_error_s, then
        // error().
        sql2_z_p.db_error_s   = sql2_z_p.to_c_s ( sql2_z_p.db_c ) + "?";
        sql2_z_p.db_i_error_s = "ERROR";
        return error ( sql_si );
    }

    int error ( string sql_si )
    {
        // This code becomes the return value through fin(); err3_s receives the statement only
        // when sw_cgi is 0.
        sql2_rc = sql2_z_p.SW_ERROR_5;

        if ( 0 == sql2_z_p.sw_cgi ) sql2_z_p.err3_s = sql_si;
        else                        sql2_z_p.err3_s = "";

        return fin();
    }


    //--------------------------------------------------
    // fin
    //--------------------------------------------------
    int fin()
    {
        // Runs at the end of each call past the command shortcut. It closes the writer, resets
        // sql_limit and closes the reader, ignoring a Close() failure such as a null reader, so
        // the code in sql2_rc is returned.
        sql2_write_n.write_close_v();

        sql2_z_p.sql_limit = 0;
        try{
            DataReader_n.Close();
        }catch (System.Exception) {
        }

        return sql2_rc;
    }


    //--------------------------------------------------
    // sql_error
    //--------------------------------------------------
    void sql_error ( IBM.Data.DB2.DB2Exception e_ni )
    {
        sql2_z_p.err_s = "";

        sql2_z_p.db_i_error_s = "ERROR";
        sql2_z_p.err_s        = e_ni.Message;
        
        // The code text is db_c followed by the first error's NativeError; 'I' and -803 give
        // "I-803", which maps to DUPLICATE_KEY. With no Errors entries, db_error_s stays empty
        // from the start of sql(), and only "ERROR" is set.
        if ( 0 < e_ni.Errors.Count ) sql2_z_p.db_error_s = sql2_z_p.db_c + e_ni.Errors[0].NativeError.ToString();
        
        if      ( sql2_z_p.e3s_b ( sql2_z_p.db_error_s , "I-454" , "I-601" ) ) sql2_z_p.db_i_error_s = "EXIST";
        else if ( sql2_z_p.e2s_b ( sql2_z_p.db_error_s , "I-204" ) ) sql2_z_p.db_i_error_s = "NOT_EXIST";
        else if ( sql2_z_p.e2s_b ( sql2_z_p.db_error_s , "I-803" ) ) sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
    }


    //--------------------------------------------------
    // transaction
    //--------------------------------------------------
    public int transaction ( int commit_ii , string s_i )
    {
        // Returns 0 for NOT_TRANSACTION and when no transaction is open; otherwise it commits or
        // rolls back the transaction started in sql().
        int  rc_i = 0 ;

        if ( sql2_z_p.NOT_TRANSACTION == commit_ii ) return 0 ;

        if ( 1 == sql2_sw_transaction ) {

            try {

                if ( sql2_z_p.COMMIT == commit_ii ) {

                    sql2_z_mt_p.trace_v(0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:");
                    Transaction_n.Commit();

                } else {

                    sql2_z_mt_p.trace_v(0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
                    Transaction_n.Rollback();
                }
            }catch (System.Exception e_li) {
                if ( sql2_z_p.COMMIT == commit_ii ) { // a failed rollback leaves nothing committed: the caller keeps its error
                    // err_s receives the exception message alone, without a step name.
                    sql2_z_p.err_s = sql2_z_p.message_s ( e_li ) ;
                    rc_i = sql2_z_p.SW_ERROR_5;
                }
            }

            // Cleared even after a failed Commit() or Rollback(), so a later BEGIN TRAN opens a
            // new transaction.
            sql2_sw_transaction = 0 ;
        }
        return rc_i ;
    }

    //--------------------------------------------------
    // close
    //--------------------------------------------------
    public  void close_v ( int commit_ii )
    {
        // Closes without a trace suffix.
        this.close_v ( commit_ii , "" ) ;
    }


    //--------------------------------------------------
    // close_v
    //--------------------------------------------------
    public  void close_v ( int commit_ii , string s_i )
    {
        // Ending the transaction first lets COMMIT or ROLLBACK reach the server before the
        // connection closes. Close errors are ignored, and the flag is reset in every case so the
        // next sql() reconnects.
        transaction ( commit_ii , s_i ) ;

        if ( SQL2_OFF_0 == sql2_sw_sql ) { }
        else                             {

            try {

                Connection_n.Close();

            }catch (System.Exception) {
            }
        }

        sql2_sw_sql  = SQL2_OFF_0;
    }
}
