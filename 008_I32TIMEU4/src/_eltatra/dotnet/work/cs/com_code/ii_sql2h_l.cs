/*
 * Runs SQL text against a HiRDB database over one connection kept open between calls. It returns
 * each column of each row as a flat string in the caller's list, or writes delimited lines to a
 * file through ii_write_l. sql() connects when needed, treats "BEGIN TRAN", "COMMIT " and
 * "ROLLBACK " as transaction control through transaction(), and otherwise reads results with a
 * small state machine that emits one column per loop pass. Results and errors are reported through
 * fields of the shared ii_z_l object, and close_v() finishes the transaction and closes the
 * connection.
 */
using System;

public class ii_sql2h_l {
    ii_z_l sql2_z_p;
    ii_z_mt_l sql2_z_mt_p;
    /// <summary>
    /// Row text being assembled in file mode; cleared after each Read.
    /// </summary>
    string sql2_out_s;

    System.Data.IDbConnection Connection_n;
    System.Data.IDbCommand    Command_n   ;
    System.Data.IDbTransaction Transaction_n;
    System.Data.IDataReader  DataReader_n;
    ii_write_l sql2_write_n;

    /// <summary>
    /// 1 while the connection is open; a 0 here makes sql() connect again.
    /// </summary>
    int sql2_sw_sql = 0;
    /// <summary>
    /// 1 while a transaction started by BEGIN TRAN is pending.
    /// </summary>
    int sql2_sw_transaction = 0;
    /// <summary>
    /// Column position within the current row, kept across loop passes.
    /// </summary>
    int sql2_column = 0;
    int sql2_sw_file = 0;

    int SQL2_OFF_0 = 0;
    int SQL2_ON_1 = 1;

    string sql2_user_id_s = "";
    string sql2_restore_db_s = "";
    string sql2_connection1_s = "";
    string sql2_connection2_s = "";

    /// <summary>
    /// GetDataTypeName values whose columns are read with GetDateTime.
    /// </summary>
    string[] dbtype_sx = new string[] { // dotNetの場合は呼ばれる関数が違う。(GetDataTypeName)
        "date", "date_time", "timestamp", "timestamp with time zone", "timestamptz",
        "DATE", "DATETIME", "TIMESTAMP", "DBTYPE_DATE", "DBTYPE_DBDATE", "DBTYPE_DBTIME", "DBTYPE_DBTIMESTAMP", "DBTYPE_FILETIME" } ;

    int sql2_rc = 0;
    /// <summary>
    /// Step label put in front of the message of a non-HiRDB exception.
    /// </summary>
    string exception_s = "";
    string sql_trace_s = "";

    public ii_sql2h_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        sql2_z_p = z_ni;
        sql2_z_mt_p = z_mt_ni;
        sql2_write_n = new ii_write_l(sql2_z_p);
        Connection_n = new Hitachi.HiRDB.HiRDBConnection();

        if (SQL2_OFF_0 != sql2_sw_sql) {
            close_v(sql2_z_p.COMMIT);
        }
        sql2_connection1_s = "Server=" + sql2_z_p.server_name_s + ";";
        // The connection string starts with "PDHOST=" plus the server name; sql2_connection2_s is
        // never set in this class, so it adds nothing.
        sql2_connection1_s = "PDHOST=" + sql2_z_p.server_name_s + ";";
        sql2_sw_sql = SQL2_OFF_0;
    }

    public int sql(System.Collections.ArrayList s_data_ai, // as VarRef
                    string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si) {
        sql2_rc = 0;
        sql2_z_p.db_cancel = -1;
        sql2_z_p.db_error_s = "";
        sql2_z_p.db_i_error_s = "";
        try {
            if (sql2_z_p.e2s_b(command_si, "SQL")) {
                sql2_z_p.clear_s_v(s_data_ai);
            }
            // A different user id or restore database forces a commit and close, so the connection
            // below is reopened with the new values.
            if (SQL2_OFF_0 != sql2_sw_sql) {
                if (!sql2_z_p.e2s_b(user_id_si, sql2_user_id_s) ||
                    sql2_z_p.e3c_b(sql2_z_p.db_c, 'I', 'D') && !sql2_z_p.e2s_b(sql2_z_mt_p.restore_db_s, sql2_restore_db_s)) {
                    close_v(sql2_z_p.COMMIT, "(CHANGE USER)");
                }
            }
            sql_trace_s = sql_si + (!sql2_z_p.e2s_b(login_si, "") ? "　＆＆　" + add_si : ""); // 2005/4/7
            sql2_user_id_s = user_id_si;
            // Taking the value and clearing it in sql2_z_mt_p means the next call compares an
            // empty value, which closes the connection if a restore database was in use.
            if (sql2_z_p.e3c_b(sql2_z_p.db_c, 'I', 'D')) { // リストアに使用 2017/1/20
                sql2_restore_db_s = sql2_z_mt_p.restore_db_s;
                sql2_z_mt_p.restore_db_s = "";
            }
            sql2_z_mt_p.trace_v(0,
                                ":sql(" +
                                (!sql2_z_p.e2s_b(sql2_restore_db_s, "") ? "[RESTORE_DB=" + sql2_restore_db_s + "]" : "") +
                                    sql2_user_id_s + ")" + sql_trace_s);

            // This path runs the statement through command/command2 of sql2_z_p with the
            // password_s text, bypassing the connection and fin().
            if (!sql2_z_p.e2s_b(login_si, "") &&
                sql2_z_p.e2c_b(sql2_z_p.db_c, 'I')) {
                if ('W' == sql2_z_p.os_c) {
                    return sql2_z_p.command(sql_si + sql2_z_mt_p.password_s(login_si) + add_si);
                } else {
                    sql2_z_p.command(sql_si);
                    return sql2_z_p.command2(add_si, sql2_z_mt_p.password_s(login_si));
                }
            }

            // restore_db_s is inserted as is after "PDHOST=db1;" for a server "db1".
            String sSQLString = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
            if (SQL2_OFF_0 == sql2_sw_sql) {
                exception_s = "ConnectionString";
                // ここで、ＩＤ・パスワード・リストアを実施するＤＢ等指定して
                Connection_n.ConnectionString = sSQLString +
                        "userid=\"" + sql2_user_id_s +
                        "\";password=\"" + passwd_si +
                        "\";";
                exception_s = "Open()";
                Connection_n.Open();
                sql2_sw_sql = SQL2_ON_1;
                exception_s = "CreateComand()";
                Command_n = Connection_n.CreateCommand();
                Command_n.CommandTimeout = sql2_z_p.timeout_sql;
            }
            // "FILE..." commands open file_si with add_si and encode_si; an open failure ends the
            // call as an error.
            if (sql2_z_p.starts_with_b(command_si, "FILE")) {
                sql2_sw_file = SQL2_ON_1;
                if (!sql2_write_n.open_b(file_si, add_si, encode_si)) {
                    return error(sql_si);
                }
            } else {
                sql2_sw_file = SQL2_OFF_0;
            }
            string upper_s = sql2_z_p.upper_s(sql_si);
            // The scan starts after "BEGIN " and skips spaces; "BEGIN TRANSACTION" starts a
            // transaction, while any other first word lets the text run as SQL.
            if (sql2_z_p.starts_with_b(upper_s, "BEGIN ")) {
                var i = 6;
                while (sql2_z_p.length(sql_si) > i) {
                    if (sql2_z_p.at_s_c(sql_si, i) != ' ') {
                        var tran_s = sql2_z_p.substring2_s(sql_si, i); // 2005/9/5
                        if (sql2_z_p.starts_with_b(sql2_z_p.upper_s(tran_s), "TRAN")) {
                            if (sql2_sw_transaction == 0) {
                                sql2_z_mt_p.trace_v(0, ":#####(BEGIN TRANSACTION)#####:");
                                exception_s = "BeginTransaction()";
                                Transaction_n = Connection_n.BeginTransaction(); ;
                                // Later statements run through Command_n, so the transaction is
                                // attached to it here.
                                Command_n.Transaction = Transaction_n;
                                sql2_sw_transaction = 1;
                            }
                            return fin();
                        }
                        break;
                    }
                    i++;
                }
            }
            // Without an open transaction, COMMIT and ROLLBACK return 0 and send nothing.
            if (sql2_z_p.starts_with_b(upper_s, "COMMIT ")) {
                if (transaction(sql2_z_p.COMMIT, "") != 0) {
                    return error(sql_si);
                }
                return fin();
            }
            if (sql2_z_p.starts_with_b(upper_s, "ROLLBACK ")) {
                if (transaction(sql2_z_p.ROLLBACK, "") != 0) {
                    return error(sql_si);
                }
                return fin();
            }
            sql2_z_p.sql_old_s = sql2_z_p.sql_s; // 異常終了時のＳＱＬ
            sql2_z_p.sql_s = sql_si; // 異常終了時のＳＱＬ
            Command_n.CommandText = sql_si + (!sql2_z_p.e2s_b(login_si, "") ? sql2_z_mt_p.password_s(login_si) + add_si : "");
            Command_n.Connection = Connection_n;
            exception_s = "ExecuteReader()";
            DataReader_n = Command_n.ExecuteReader();
            // Reset only once ExecuteReader has succeeded.
            sql2_z_p.db_record_cnt = sql2_z_p.db_column_cnt = sql2_z_p.db_affected_cnt = 0;
            sql2_z_p.db_error_s = "";
            sql2_z_p.db_i_error_s = "";
            int i_nextresult = 0; // 0:結果セットの先頭 1:レコード読み込み 2:項目の処理
            int column_1 = 0;
            while (true) {
                if (0 == i_nextresult) { // 結果セットの先頭
                    // State 0: take the field count, check it against the first result set, and
                    // locate any Z_CANCEL column.
                    sql2_z_p.db_column_cnt = DataReader_n.FieldCount;
                    if (column_1 == 0) {
                        column_1 = sql2_z_p.db_column_cnt;
                    }else if(column_1 != sql2_z_p.db_column_cnt) {
                        sql2_z_p.err_s = "column count error (" + 
                                        sql2_z_p.to_i_s(column_1) + "!=" +
                                        sql2_z_p.to_i_s(sql2_z_p.db_column_cnt) + ")";
                        return error(sql_si);
                    }

                    exception_s = "getGetName(...)";
                    sql2_z_p.db_cancel = -1;
                    for(int i=0; i<sql2_z_p.db_column_cnt; i++) {
                        if(sql2_z_p.e2s_b(sql2_z_p.upper_s(DataReader_n.GetName(i)), "Z_CANCEL")) {
                            sql2_z_p.db_cancel = i;
                        }
                    }

                    // Affected counts add up over result sets; negative values are ignored.
                    sql2_z_p.db_affected_cnt += (0 <= DataReader_n.RecordsAffected ? (int)DataReader_n.RecordsAffected : 0);
                }

                exception_s = "Read()";
                if (i_nextresult <= 1) {
                    // A non-zero sql_limit stops reading once that many rows have been read; fin()
                    // clears it after the call.
                    if (sql2_z_p.sql_limit != 0 && sql2_z_p.sql_limit <= sql2_z_p.db_record_cnt) {
                        return fin();
                    }
                    bool c = DataReader_n.Read();
                    // When the current set has no more rows, the next set restarts at state 0;
                    // with no next set, the call ends normally.
                    if (!c) {
                        exception_s = "NextResult()";
                        if (DataReader_n.NextResult() == true) {
                            i_nextresult = 0;
                            continue;
                        }
                        return fin();
                    }
                    sql2_z_p.db_record_cnt += 1;
                    sql2_column = 0;
                    sql2_out_s = "";
                }

                // All columns are done, so the next pass reads a new row.
                if (sql2_column >= sql2_z_p.db_column_cnt) {
                    i_nextresult = 1;
                    continue;
                }
                i_nextresult = 2;

                // 1レコードに対する項目毎の処理
                string column_s;
                // A database NULL becomes an empty string, the same as an empty value.
                if (DataReader_n.IsDBNull(sql2_column)) {
                    column_s = "";
                } else if(sql2_z_p.index2sx_i(dbtype_sx, DataReader_n.GetDataTypeName(sql2_column))!= -1) {
                    column_s = sql2_z_p.date_time_s(DataReader_n.GetDateTime(sql2_column), 0);
                    if(sql2_z_p.e2s_b(DataReader_n.GetDataTypeName(sql2_column), "DATE")) {
                        // For "DATE" only the first 8 characters of the formatted value remain.
                        column_s = sql2_z_p.substring3_s(column_s, 0, 8);
                    }
                } else {
                    column_s = sql2_z_p.trim_end_s(Convert.ToString(DataReader_n.GetValue(sql2_column)));
                    // Binary values show up as "System.Byte[]" from Convert.ToString and are
                    // rebuilt from their bytes with to1_i_s.
                    if (sql2_z_p.e2s_b(column_s, "System.Byte[]")) {
                        column_s = "";
                        byte[] blob_data_x = (byte[])DataReader_n.GetValue(sql2_column) ;
                        for (int i = 0; i < sql2_z_p.length(blob_data_x); i++) {
                            column_s = column_s + sql2_z_p.to1_i_s((int)blob_data_x[i]);
                        }
                    }
                }
                sql2_column = sql2_column + 1;
                // Without a file, values are appended to s_data_ai in row order, one entry per
                // column.
                if (SQL2_OFF_0 == sql2_sw_file) {
                    sql2_z_p.add_s(s_data_ai, column_s);
                    continue;
                }
                var csv_out_s_1 = new ii_zz_l();
                sql2_out_s = sql2_out_s +
                        sql2_z_p.csv_out_s(csv_out_s_1, column_s, file_si);

                string delimi_s = csv_out_s_1.s;

                // The delimiter returned in csv_out_s_1.s separates columns; the line is written
                // only after the last column.
                if (sql2_column != sql2_z_p.db_column_cnt) {
                    sql2_out_s = sql2_out_s + delimi_s;
                } else if (!sql2_write_n.write_b(sql2_out_s)) {
                    return error(sql_si);
                }
            }
        } catch( //2018/1/15追加
             Hitachi.HiRDB.HiRDBException e
            ) {
            sql_error(e);
            return error(sql_trace_s);
        } catch ( //2018/1/15追加
             Exception e
            ) {
            // e.g. "Open():" followed by the exception message.
            sql2_z_p.err_s = exception_s + ":" + sql2_z_p.message_s(e);
            return error(sql_trace_s);
        }
    }

    int error_set(string sql_si) {
        sql2_z_p.db_error_s = sql2_z_p.to_c_s(sql2_z_p.db_c) + "?"; // 共通 2004/9/30
        sql2_z_p.db_i_error_s = "ERROR";
        return error(sql_si);
    }

    /// <summary>
    /// Sets SW_ERROR_5 and puts the statement in err3_s only when sw_cgi is 0.
    /// </summary>
    int error(string sql_si) {
        sql2_rc = sql2_z_p.SW_ERROR_5;
        if (0 == sql2_z_p.sw_cgi) {
            sql2_z_p.err3_s = sql_si;
        } else {
            sql2_z_p.err3_s = "";
        }
        return fin();
    }

    /// <summary>
    /// The output file, the row limit and the reader are released on every exit that reaches here;
    /// a failing reader Close is ignored.
    /// </summary>
    int fin() {
        sql2_write_n.write_close_v();
        sql2_z_p.sql_limit = 0;
        try {
            DataReader_n.Close();
        } catch (Exception) { }
        return sql2_rc;
    }

    void sql_error(Hitachi.HiRDB.HiRDBException
            e_ni) {
        sql2_z_p.err_s = "";
        sql2_z_p.db_i_error_s = "ERROR";
        sql2_z_p.err_s = e_ni.Message;
        // db_error_s becomes db_c followed by ErrorCode: 'H' with -803 gives "H-803", which maps
        // to DUPLICATE_KEY below.
        sql2_z_p.db_error_s = "" + sql2_z_p.db_c + Convert.ToString(e_ni.ErrorCode); //  共通 2004/9/30
        // Codes not listed keep the status "ERROR".
        if (sql2_z_p.e3s_b(sql2_z_p.db_error_s, "H-601", "H-664")) {
            sql2_z_p.db_i_error_s = "EXIST";
        } else if (sql2_z_p.e4s_b(sql2_z_p.db_error_s, "H-204", "H-529", "H-656")) {
            sql2_z_p.db_i_error_s = "NOT_EXIST";
        } else if (sql2_z_p.e2s_b(sql2_z_p.db_error_s, "H-803")) {
            sql2_z_p.db_i_error_s = "DUPLICATE_KEY";
        }
    }

    /// <summary>
    /// NOT_TRANSACTION and the case with no open transaction both return 0 without doing anything.
    /// The flag is cleared whatever the outcome, and only a failed commit is reported.
    /// </summary>
    public int transaction(int commit_ii, string s_i) { // s_i: debug trace
        int    rc = 0 ;
        if (sql2_z_p.NOT_TRANSACTION == commit_ii) {
            return 0;
        }

        if (1 == sql2_sw_transaction) {
            try {
                if (sql2_z_p.COMMIT == commit_ii) {
                    sql2_z_mt_p.trace_v(0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:");
                    Transaction_n.Commit();
                } else {
                    sql2_z_mt_p.trace_v(0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
                    Transaction_n.Rollback();
                }
            } catch (Exception e) {
                if (sql2_z_p.COMMIT == commit_ii) { // a failed rollback leaves nothing committed: the caller keeps its error
                    sql2_z_p.err_s = sql2_z_p.message_s(e);
                    rc = sql2_z_p.SW_ERROR_5;
                }
            }
            sql2_sw_transaction = 0;
        }
        return rc;
    }

    public void close_v(int commit_ii) {
        close_v(commit_ii, "");
}

    /// <summary>
    /// Close errors are ignored; afterwards sql2_sw_sql is 0, so the next sql() opens a new
    /// connection.
    /// </summary>
    public void close_v(int commit_ii, string s_i) {
        transaction(commit_ii, s_i);
        if (SQL2_OFF_0 != sql2_sw_sql) {
            try {
                Connection_n.Close();
            } catch (Exception) { }
        }
        sql2_sw_sql = SQL2_OFF_0;
    }
}
