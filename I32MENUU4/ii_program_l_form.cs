/*
 * Drives a form-based editor over one database table. run_sql_b builds and runs the query and
 * fills the flat result array s_sql0_a, which holds sql_column_cnt_ix[0] values per record, one
 * record after another. It also sets the record, page and scroll limits that form_data_b and the
 * scroll methods later read. program_i applies a change, add or cancel to the current record
 * inside a transaction, with the STOP_BEFORE and STOP_AFTER sections run around it. Shared fields
 * such as record_start_cnt, page_now, line_now, sw_tran and sw_msg carry state between calls, so
 * run_sql_b must run before paging or scrolling.
 */
using System.Windows.Forms;
using System.Web.Security;
using System.Collections;
using System.Drawing;
using MySql.Data.MySqlClient;
using Npgsql;

/// <summary>
/// IJJPROGRAM(フォームイベント処理)
/// </summary>
public partial class ii_program_l
{
    /// <summary>
    /// テーブルの値補正
    /// </summary>
    private bool set_table_b()
    {
        // An empty alias becomes "X1". The next five adds push the base table as the first entry
        // of the parallel join and keep lists; its "other" alias stays empty.
        if (z_p.e2s_b(table_alias_s, "")) table_alias_s = "X1";
        z_p.add_s(s_join_alias_my_a, table_alias_s);
        z_p.add_s(s_join_alias_other_a, "");
        z_p.add_s(s_join_a, "FROM " + table_s + " " + table_alias_s);
        z_p.add_s(s_keep_alias_a, table_alias_s);
        z_p.add_s(s_keep_table_a, table_s);
        // Any nonzero status from the table load makes the method fail before the Z_CANCEL_WHERE
        // setting is touched.
        if (0 != z_mt_p.sql_n.set_table_da_i(da_table_a, "&" + table_alias_s, z_mt_p.edit_s(table_s),
            z_p.inp_out_s, 0)) return false;
        if (z_p.e2s_b(z_mt_p.sql_n.z_value_sx[0], "0"))
            z_mt_p.set_name_data_b(z_p.da_sw_a, "Z_CANCEL_WHERE", "-");
        return true;
    }

    /// <summary>
    /// ウィンドウの大きさを計算する。
    /// </summary>
    private void form_high_v(int i_ii)
    {
        // With $HIGH at 0 the height is sized automatically. A height that fits the desktop is
        // used as is, and the method returns with vertical scrolling left unchanged. A taller one
        // is clamped and falls through to enable scrolling. Example: desktop 40, i_ii 55 gives
        // form_y_max 40 and sw_y_scroll 1. With $HIGH nonzero the height is not touched and
        // scrolling is always switched on.
        if (0 == CONTROL_IX[C_HIGH_23]) // $HIGH
        {
            if (z_mt_p.form_y_desktop < i_ii)
            {
                form_y_max = z_mt_p.form_y_desktop;
                sw_resize_b = true;
            }
            else
            {
                form_y_max = i_ii;
                sw_resize_b = true;
                return;
            }
        }
        sw_y_scroll = 1;
    }

    /// <summary>
    /// Works like form_high_v for the width. On the scrolling path it also records the full
    /// requested width in form_right_max; when the width fits, form_right_max is left as it was.
    /// </summary>
    private void form_width_v(int i_ii)
    {
        if (0 == CONTROL_IX[C_WIDTH_22]) // $WIDTH
        {
            if (z_mt_p.form_x_desktop < i_ii)
            {
                form_x_max = z_mt_p.form_x_desktop;
                sw_resize_b = true;
            }
            else
            {
                form_x_max = i_ii;
                sw_resize_b = true;
                return;
            }
        }
        sw_x_scroll = 1;
        form_right_max = i_ii;
    }

    /// <summary>
    /// IJJPROGRAM.CSV の内容を画面へ表示する
    /// </summary>
    private void form_display_v(int begin_ii, int end_ii, int line_ii)
    {
        for (int i = 0; z_p.count_da_i(da_form_data_a) > i; i++)
            if (z_p.at_da(da_form_data_a, i).line >= begin_ii && z_p.at_da(da_form_data_a, i).line <= end_ii)
                display_v(z_p.at_da(da_form_data_a, i).data_s, line_ii + z_p.at_da(da_form_data_a, i).line,
                    z_p.at_da(da_form_data_a, i).column, z_p.form_length(z_p.at_da(da_form_data_a, i).data_s), 'N');
    }

    /// <summary>
    /// 開始
    /// </summary>
    public void begin2_v()
    {
        z_p.t_v(z_p.PR, "begin2_v(");
        line = begin_line;
        // A failing BEGIN section aborts the whole run. On success the code continues only when
        // sw_program is neither -2 (interrupt) nor a non-negative value other than the program
        // list count.
        if (0 != section("BEGIN", BEGIN_0)) z_mt_p.sw_err = z_p.SW_ABORT_9;
        else 
        {
            if (-2 == z_p.sw_program) return; // 中断
            if (!(0 > z_p.sw_program || z_p.sw_program == z_p.count_pr_i(z_mt_p.program_list_n.pr_a))) return;
            // Program kind 'M' or program "NOT" opens straight on the DATA screen. Every other
            // kind opens on the SET screen first. There, the first SET entry is drawn only when
            // set_start is 0.
            if ('M' == z_mt_p.program_c || z_p.e2s_b(program_s, "NOT"))
            {
                begin_data_v();
                data_save_v("DATA");
            }
            else {
                if (0 == set_start) display_v(0, z_p.at_da(da_set_a, 0), "SET");
                begin_set_b(1);
            }
            // An Enter key is fed to main_v unless $BEGIN_ENTER is 0 and at least one of three
            // things holds: the program is "NOT", the program list has exactly one entry, or
            // set_input_end_cnt is not -1. In those cases the key argument is 0.
            main_v(!(0 == CONTROL_IX[C_BEGIN_ENTER_4] && (z_p.e2s_b(program_s, "NOT") ||
            1 == z_p.count_pr_i(z_mt_p.program_list_n.pr_a) || -1 != set_input_end_cnt)) ? Keys.Enter : 0, false, 0); // BEGIN ENTER
        }
    }

    private void begin_data_v()
    {
        now_kind_s = "DATA"; // 画面種別
        now_cnt = data_start; // 画面開始カウント
        keyboard_start_cnt = -1; // キーボード開始カウント
        da_now_ap = da_data_a; // データ・アプレイ
        line = line_offset + (0 < line_start ? line_start - 1 : 0); // 行数
        column = column_offset; // 桁数
    }

    /// <summary>
    /// Points the current screen at the SET array, starting at entry start_ii with the cursor at
    /// 0,0. It then snapshots the SET values so data_cancel_v can restore them.
    /// </summary>
    private void begin_set_b(int start_ii)
    {
        now_kind_s = "SET"; // 画面種別
        now_cnt = start_ii; // 画面開始カウント
        keyboard_start_cnt = -1; // キーボード開始カウント
        da_now_ap = da_set_a; // データ・アプレイ
        keyboard_cnt = set_input_start; // キーボードカウント
        line = column = 0;
        data_save_v("SET");
    }

    /// <summary>
    /// テーブル処理
    /// </summary>
    /// <param name="s_si">CHANGE/ADD/CANCEL</param>
    private string update_s(string s_si)
    {
        // CANCEL builds no data list. For CHANGE, an empty list from sql_data_all_s sets sw_msg to
        // txt_ng_same and returns "". program_change detects this through sw_msg rather than
        // through the returned text.
        string s_data = "";
        if (!z_p.e2s_b(s_si, "CANCEL")) s_data = sql_data_all_s(",", ' ', 1, s_si);
        if (z_p.e2s_b(s_si, "CHANGE") && z_p.e2s_b(s_data, ""))
        {
            sw_msg = z_mt_p.txt_ng_same;
            return "";
        }
        // Result shape: "UPDATE <table_edit_s> SET <data><sep><z_update_s> WHERE <key conditions
        // joined by AND>". For CANCEL the data and the separator are both left out.
        return "UPDATE " + table_edit_s + " SET " + (z_p.e2s_b(s_si, "CANCEL") ? "" : s_data + program_name_data_sep_s)
        + z_mt_p.z_update_s(s_si, "", "") + " WHERE " + sql_data_all_s(" AND ", 'K', 1, "");
    }

    /// <summary>
    /// 画面→テーブル
    /// </summary>
    /// <param name="sw_ii">表示判定(1=表示のみ)</param>
    private int program_change(int sw_ii)
    {
        // Before an INPUT change, each data field marked ' ' in mark1_c is compared in order with
        // s_sql_a from index 1. Here j advances only for those marked fields. The first field
        // whose compare_save_b returns false stops the change with txt_ng_data and result 1.
        if (z_p.e2s_b(program_s, "INPUT") && 0 == sw_ii)
        {
            for (int i = 1, j = 1; z_p.count_da_i(da_data_a) > i; i++)
                if (' ' == z_p.at_da(da_data_a, i).mark1_c)
                    if (!z_p.at_da(da_data_a, i).compare_save_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, j++)))
                    {
                        sw_msg = z_mt_p.txt_ng_data;
                        return 1; // 修正データなし
                    }
        }
        // -1 serves as a sentinel: update_s only sets sw_msg when CHANGE has nothing to write.
        sw_msg = -1;
        string s_update = update_s("CHANGE");
        int i_sql = 0;
        // When update_s reported no changes, a real run (sw_ii 0) returns 1. In display-only mode
        // i_sql stays 0, so the check message is replaced by txt_ok_3 and the result is 0.
        if (-1 != sw_msg)
        {
            if (0 == sw_ii) return 1;
        }
        else i_sql = z_mt_p.sql_n.sql_usr2(s_update, z_p.inp_out_s);
        sw_msg = 0 == i_sql ? z_mt_p.txt_ok_3 : z_mt_p.txt_ng_xxxx;
        return i_sql;
    }

    // 削除

    private int program_cancel()
    {
        // Cancellation is done as an UPDATE, not a DELETE. Its SET part holds only what z_update_s
        // produces for "CANCEL", and its WHERE part comes from the key fields.
        int i_sql = z_mt_p.sql_n.sql_usr2(update_s("CANCEL"), z_p.inp_out_s);
        sw_msg = 0 == i_sql ? z_mt_p.txt_ok_1 : z_mt_p.txt_ng_xxxx;
        return i_sql;
    }

    // 追加

    private int program_add_v()
    {
        string s_sql;
        // db_record_cnt comes from the Z_CANCEL select that program_i runs just before this call.
        // When no row was found, the record is inserted with key columns, data columns and the
        // z_insert columns. When a row exists, it is updated with "ADD".
        if (0 == z_p.db_record_cnt)
            s_sql = "INSERT INTO " + table_edit_s + "(" + program_name_key_s + program_name_data_sep_s
            + program_name_data_s + "," + z_mt_p.z_insert_name_s() + ")VALUES(" + sql_data_all_s(",", 'K', 0, "")
            + program_name_data_sep_s + sql_data_all_s(",", ' ', 0, "") + ","
            + z_mt_p.z_insert_value_s() + ")";
        else s_sql = update_s("ADD");
        int i_sql = z_mt_p.sql_n.sql_usr2(s_sql, z_p.inp_out_s);
        sw_msg = 0 == i_sql ? z_mt_p.txt_ok_2 : z_mt_p.txt_ng_xxxx;
        return i_sql;
    }
    /// <summary>
    /// プログラム処理
    /// </summary>
    /// <param name="sw_ii">表示判定(1=表示のみ)</param>
    /// <param name="real_test_si">real/test</param>
    /// <returns>処理結果(0=実行時<>0=異常)</returns>
    private int program_i(int sw_ii, string real_test_si)
    {
        int i_program;
        // Entry 0 of da_data_a holds the operation code: "3" change, "2" add, "1" cancel. The code
        // may be downgraded below, but the success message later reads the original entry.
        string s_now_sql_data = z_p.at_da(da_data_a, 0).data_s;
        z_p.err_s = "";
        z_p.real_test_s = real_test_si;
        // i_ok works as a stage level. Each block below runs only while i_ok is at or under its
        // threshold, so raising i_ok skips the later stages. ERR_MSG_6 and ERR_7 lead to the
        // rollback path at the end.
        int i_ok = 0;
        // A positive modori_prog resumes a pending run at the STOP_BEFORE or the STOP_AFTER
        // section. This path starts no new transaction.
        if (0 < modori_prog)
            i_ok = z_p.starts_with_b(modori_now_kind_s, "STOP_BEFORE") ? MODORI_STOP_BEFORE_1 : MODORI_STOP_AFTER_4;
        if (0 == i_ok)
        {
            // When the STOP_BEFORE section has neither part set, it is skipped and no transaction
            // is opened yet. Otherwise a transaction is opened before the section runs.
            if (z_p.e2s_b(z_p.at_da(da_etc_a, STOP_BEFORE_1).section1_s, "") && z_p.e2s_b(z_p.at_da(da_etc_a, STOP_BEFORE_1).section2_s, "")) i_ok = STOP_BEFORE_SKIP_2;
            else if (0 != z_mt_p.sql_n.sql_usr2("BEGIN TRANSACTION", z_p.inp_out_s)) i_ok = ERR_7;
            else sw_tran = 1;
        }
        if (MODORI_STOP_BEFORE_1 >= i_ok)
        {
            if (0 != section("STOP_BEFORE", STOP_BEFORE_1)) // 停止前セクション
            {
                sw_msg = z_mt_p.txt_ng_xxxx;
                i_ok = ERR_7;
            }
            else {
                if (-2 == z_p.sw_program) return 0; // 中断
                // Sections can change real_test_s, so it is reset to the caller's value after the
                // section.
                z_p.real_test_s = real_test_si; // 停止前セクション中に TIME/LABEL/CHANGE されたリアルテスト対策
            }
        }
        if (STOP_BEFORE_SKIP_2 >= i_ok)
        {
            // The loop body runs once. Each break leaves the table work early with i_ok saying
            // why.
            while (true)
            {
                // Table work happens only with a table name, a key column list and $PROGRAM at 0.
                // Otherwise STOP skips straight to the message and STOP_AFTER stage.
                if (!(!z_p.e2s_b(table_s, "") && !z_p.e2s_b(program_name_key_s, "") && 0 == CONTROL_IX[C_PROGRAM_10]))
                { // $SSQLP-自動判定
                    i_ok = STOP;
                    break;
                }
                // Each of these three controls, when nonzero, blocks one operation code.
                // C_1_PROGRAM_26 blocks "1", C_2_PROGRAM_27 blocks "2" and C_3_PROGRAM_28 blocks
                // "3".
                if (CONTROL_IX[C_1_PROGRAM_26] != 0 && z_p.e2s_b(s_now_sql_data, "1")) // $PROGRAM-(-|CANCEL)
                {
                    i_ok = STOP;
                    break;
                }
                if (CONTROL_IX[C_2_PROGRAM_27] != 0 && z_p.e2s_b(s_now_sql_data, "2")) // $1_PROGRAM+(CANCEL-)
                {
                    i_ok = STOP;
                    break;
                }
                if (CONTROL_IX[C_3_PROGRAM_28] != 0 && z_p.e2s_b(s_now_sql_data, "3")) // $2_PROGRAM+(CHANGE-)
                {
                    i_ok = STOP;
                    break;
                }
                if (z_p.e4s_b(s_now_sql_data, "3", "2", "1"))
                    z_mt_p.trace_v(0, "*==(PROGRAM(" + s_now_sql_data + ")[" + z_p.real_test_s + "])==*");
                // A transaction is opened here if STOP_BEFORE was skipped.
                if (0 == sw_tran)
                {
                    if (0 != z_mt_p.sql_n.sql_usr2("BEGIN TRANSACTION", z_p.inp_out_s))
                    {
                        i_ok = ERR_7;
                        break;
                    }
                }
                sw_tran = 1;
                // Selects Z_CANCEL for the current key, plus the data columns for a change, so
                // index 0 of s_sql_a is the Z_CANCEL value. A failed select stops a real run;
                // display-only mode goes on.
                if (0 != z_mt_p.sql_n.sql_usr2(get_sql_select_s("Z_CANCEL" + (z_p.e2s_b(s_now_sql_data, "3")
                && !z_p.e2s_b(program_name_data_s, "") ? "," + program_name_data_s : ""), 1), z_p.inp_out_s))
                {
                    if (0 == sw_ii)
                    {
                        i_ok = ERR_7;
                        break;
                    }
                }

                if (z_p.e2s_b(s_now_sql_data, "2")) // 追加
                {
                    // An add is refused with txt_ng_find when a row exists and its Z_CANCEL value
                    // is empty.
                    if (z_p.db_record_cnt != 0 && 0 < z_p.count_s_i(z_mt_p.sql_n.s_sql_a) && z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), ""))
                    {
                        if (0 == sw_ii)
                        {
                            sw_msg = z_mt_p.txt_ng_find;
                            i_ok = ERR_MSG_6;
                            break;
                        }
                    }
                }
                else if (z_p.e3i_b(0, z_p.db_record_cnt, z_p.count_s_i(z_mt_p.sql_n.s_sql_a))) // メッセージ
                {
                    if (0 == sw_ii)
                    {
                        sw_msg = z_mt_p.txt_ng_none;
                        i_ok = ERR_MSG_6;
                        break;
                    }
                    if (z_p.e2s_b(s_now_sql_data, "1")) // 削除
                    {
                        i_ok = STOP;
                        break;
                    }
                    s_now_sql_data = z_p.e2s_b(s_now_sql_data, "3") ? "2" : ""; // -
                }
                else if (!z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), ""))
                {
                    if (0 == sw_ii)
                    {
                        sw_msg = z_mt_p.txt_ng_1;
                        i_ok = ERR_MSG_6;
                        break;
                    }
                    if (z_p.e2s_b(s_now_sql_data, "1")) // 削除
                    {
                        i_ok = STOP;
                        break;
                    }
                    s_now_sql_data = z_p.e2s_b(s_now_sql_data, "3") ? "2" : ""; // -
                }
                // An empty code leaves i_program at 0, so the STOP_AFTER stage still runs.
                if (z_p.e2s_b(s_now_sql_data, "3")) i_program = program_change(sw_ii); // 変更
                else if (z_p.e2s_b(s_now_sql_data, "1")) i_program = program_cancel(); // 削除
                else if (z_p.e2s_b(s_now_sql_data, "2")) i_program = program_add_v(); // 追加
                else i_program = 0;
                if (0 != i_program)
                {
                    i_ok = ERR_MSG_6;
                }
                break;
            }
        }
        // MESSAGE
        if (STOP >= i_ok)
        {
            // The success message follows the original code in da_data_a entry 0. A code outside
            // "0" to "3" leaves sw_msg as it is.
            if (z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "2")) sw_msg = z_mt_p.txt_ok_2;
            else if (z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "3")) sw_msg = z_mt_p.txt_ok_3;
            else if (z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "1")) sw_msg = z_mt_p.txt_ok_1;
            else if (z_p.e2s_b(z_p.at_da(da_data_a, 0).data_s, "0")) sw_msg = z_mt_p.txt_ok_0;
            // An empty STOP_AFTER section is skipped. Otherwise a transaction is opened if none is
            // active, so the section's work is covered too.
            if (z_p.e2s_b(z_p.at_da(da_etc_a, STOP_AFTER_2).section1_s, "") && z_p.e2s_b(z_p.at_da(da_etc_a, STOP_AFTER_2).section2_s, "")) i_ok = STOP_AFTER_SKIP;
            else if (0 == sw_tran && 0 != z_mt_p.sql_n.sql_usr2("BEGIN TRANSACTION", z_p.inp_out_s)) i_ok = ERR_7;
            else sw_tran = 1;
        }
        // This stage also covers a resumed run whose i_ok was set to MODORI_STOP_AFTER_4.
        if (MODORI_STOP_AFTER_4 >= i_ok)
        {
            if (0 != section("STOP_AFTER", STOP_AFTER_2)) // 停止後セクション
            {
                sw_msg = z_mt_p.txt_ng_xxxx;
                i_ok = ERR_7;
            }
            else {
                if (-2 == z_p.sw_program) return 0; // 中断
                z_p.real_test_s = real_test_si; // 停止後セクション中に TIME/LABEL/CHANGE されたリアルテスト対策
            }
        }
        if (STOP_AFTER_SKIP >= i_ok)
        {
            // A failed commit sets ERR_7, so control falls through to the rollback below instead
            // of returning 0.
            if (1 == sw_tran)
            {
                if (0 != z_mt_p.sql_n.sql_usr2("COMMIT TRANSACTION", z_p.inp_out_s))
                {
                    sw_msg = z_mt_p.txt_ng_xxxx;
                    i_ok = ERR_7;
                }
                else sw_tran = 0;
            }
            if (ERR_7 != i_ok)
            {
                data_to_sql0_v();
                return 0; // 正常
            }
        }
        if (ERR_MSG_6 >= i_ok)
        {
            // An error text already in err_s is kept. Otherwise the language entry for sw_msg is
            // used, minus its first character. ERR_7 is above the threshold and gets no text here.
            if (z_p.e2s_b(z_p.err_s, "")) z_p.err_s = z_p.substring2_s(z_p.at_s(z_p.s_lang_a, sw_msg), 1);
        }
        if (1 == sw_tran)
        {
            z_mt_p.sql_n.sql_usr2("ROLLBACK TRANSACTION", z_p.inp_out_s);
            sw_tran = 0;
        }
        data_to_sql0_v();
        return 1; // 処理なし
    }
    /// <summary>
    /// 処理後の画面の値をSQLデータへ転送する。
    /// </summary>
    private void data_to_sql0_v()
    {
        // Writes the edited screen values back into s_sql0_a so the list shows them without a new
        // query. Record r, field j goes to index (r-1)*cols + j - 1. Example: record 3 with 4
        // columns fills indices 8 to 11. The copy stops early if da_data_a has fewer fields.
        z_p.t_v(z_p.PR, "data_to_sql0_v(");
        if (z_p.e2s_b(program_s, "INPUT"))
        {
            for (int i = (record_cnt - 1) * sql_column_cnt_ix[0], j = 1; sql_column_cnt_ix[0] >= j && z_p.count_da_i(da_data_a) > j; j++, i++)
                z_p.set_s_v(s_sql0_a, i, z_p.at_da(da_data_a, j).data_s);
        }
    }

    /// <summary>
    /// IJJFORM.CSV 読み込み時の SQL 実行
    /// </summary>
    private bool run_sql_b()
    {
        z_p.t_v(z_p.PR, "run_sql_b(");
        int i_sql;
        int n = 0;
        int sw_end = 0;
        string s_sql = "";
        ii_zz_l sql_ni = new ii_zz_l();
        // SQLの連結行頭の文字列
        where_and_s = "WHERE";
        order_by_s = "ORDER BY ";
        group_by_s = "GROUP BY ";
        // The stored limit applies to this query only and is then cleared to 0.
        z_p.sql_limit = sql_limit_org;
        sql_limit_org = 0;
        z_p.err2_s = "SQL=";
        z_p.err21_s = "";
        z_mt_p.trace_v(0, "*=(" + z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) + ",SQL=)=*");
        // SQL文づくり
        while (true)
        {
            // edit_b expands sql_s into sql_ni.s; a failure marks an error and stops before any
            // query runs.
            if (!z_mt_p.edit_b(sql_ni, sql_s))
            {
                z_mt_p.sw_err = z_p.SW_ERROR_5;
                return false;
            }
            // Joins the expanded lines while collapsing runs of line breaks to one, so "A\n\n\nB"
            // becomes "A\nB". Leading blank lines collapse to a single break. When only breaks
            // remain at the end, copying stops after the last kept line.
            while (true)
            {
                i_sql = z_p.index3s_i(sql_ni.s, z_p.new_line_s(), n);
                if (-1 != i_sql)
                {
                    s_sql += z_p.substring3_s(sql_ni.s, n, i_sql - n + z_p.length(z_p.new_line_s()));
                    while (true)
                    {
                        i_sql += z_p.length(z_p.new_line_s());
                        if (i_sql >= z_p.length(sql_ni.s))
                        {
                            sw_end = 1;
                            break;
                        }
                        if (!z_p.starts_with_b(z_p.substring2_s(sql_ni.s, i_sql), z_p.new_line_s()))
                            break;
                    }
                    if (1 == sw_end) break;
                    n = i_sql;
                }
                else {
                    s_sql += z_p.substring2_s(sql_ni.s, n);
                    break;
                }
            }
            break;
        }
        sql_cnt_ix[0] = 0;

        // With output_record_cnt at 0, the query runs and fills s_sql0_a. Otherwise the preset
        // counts are used without a query, and db_cancel -1 switches off the cancel-column check
        // in form_data_b.
        if (0 == output_record_cnt)
        {
            display_time_v();
            display_msg_v(z_p.at_s(z_p.s_lang_a, z_mt_p.txt_run));
            if (z_p.e2i_b(CONTROL_IX[C_RESTORE_DB_29], 1)) // $RESTORE_DB
            {
                z_mt_p.restore_db_s = restore_db_s;
            }
            if (0 != z_mt_p.sql_n.sql_sel(s_sql0_a, sel_s, sel_test_s, s_sql))
            {
                // $ERROR-SQL at 0 turns a failed query into an abort; any other value makes it a
                // plain error.
                if (0 == CONTROL_IX[C_ERROR_SQL_6]) z_mt_p.sw_err = z_p.SW_ABORT_9; // X.$ERROR-SQL
                else z_mt_p.sw_err = z_p.SW_ERROR_5;
            }
        }
        else
        {
            z_p.db_record_cnt = output_record_cnt;
            z_p.db_column_cnt = output_column_cnt;
            z_p.db_affected_cnt = 0;
            z_p.db_cancel = -1;
        }
        display_msg_v("");
        // This checks the shared error switch, so any error set during the query or the messages
        // above stops the load.
        if (z_p.SW_OFF_0 != z_mt_p.sw_err) return false;

        sql_record_cnt_ix[0] = z_p.db_record_cnt;
        sql_column_cnt_ix[0] = z_p.db_column_cnt;
        z_p.sql_count_123 = z_p.db_affected_cnt;

        // 初期化
        page_now = 1;
        line_now = 1;
        // Pages are records divided by form_max, rounded up. record_limit adds the empty rows left
        // on the last page, or one whole page when the count divides evenly. Example: 23 records
        // with form_max 10 give page_max 3 and record_limit 30. With 20 records record_limit is
        // also 30.
        page_max = z_p.db_record_cnt / form_max;
        z_p.clear_i_v(i_msg_a);
        z_p.add_i(i_msg_a, 0);
        cancel = z_p.db_cancel;
        record_cnt = record_start_cnt = 1;
        if (0 != z_p.db_record_cnt % form_max) page_max++;
        record_max = z_p.db_record_cnt;
        record_limit = record_down_limit = record_max;
        i_sql = form_max - record_max % form_max;
        record_limit += i_sql;
        column_cnt = line_cnt = 1;
        // An INPUT form with C_2 and $MAX both 0 gets one more page of blank rows for new records.
        // Three pages' worth of empty values per column are appended to s_sql0_a, so those rows
        // have slots. Example: form_max 10 and 4 columns append 120 empty strings.
        if (z_p.e2s_b(program_s, "INPUT") && 0 == CONTROL_IX[C_2]
            && 0 == CONTROL_IX[C_MAX_9]) // $MAX
        {
            record_limit += form_max;
            record_down_limit = record_limit;
            page_max++;
            if (1 > i_sql)
            {
                record_limit++;
                page_max++;
            }
            n = form_max * sql_column_cnt_ix[0] * 3;
            for (i_sql = 0; n > i_sql; i_sql++) z_p.add_s(s_sql0_a, "");
        }
        if (!form_data_b(1)) return false;
        if (z_p.e2s_b(page_s, "")) page_s = "PAGE";
        // One scroll step moves a whole page when there are two or more pages. Example: page_max 3
        // and form_max 10 give step 10 and maximum 29.
        y_largechange = 2 > page_max ? 1 : form_max;
        y_maximum = (1 > page_max ? 1 : page_max) * y_largechange - 1;
        z_mt_p.menu_p.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
        return true;
    }

    public void scroll_x_page_down_v() // 下スクロール：1頁
    {
        // Forward moves go through scroll_x_check_b so the view cannot pass the right edge.
        // Backward moves only need scroll_x_v's clamp at 0.
        scroll_x_check_b(scroll_x_offset + form_x_max + 1);
    }
    public void scroll_x_page_up_v() // 上スクロール：1頁
    {
        scroll_x_v(scroll_x_offset - form_x_max - 1);
    }
    public void scroll_x_line_down_v() // 下クロール：1行
    {
        scroll_x_check_b(scroll_x_offset + 1);
    }
    public void scroll_x_line_up_v() // 上スクロール：1行
    {
        scroll_x_v(scroll_x_offset - 1);
    }

    /// <summary>
    ///  スクロール：Xチェック
    /// </summary>
    /// <param name="i_ii">スクロール位置</param>
    public void scroll_x_check_b(int i_ii)
    {
        z_p.t_v(z_p.PR, "scroll_x_check_b(");
        // Scrolls forward only while the right edge of the view plus one is within the scrollbar
        // maximum. The target is capped so the last column ends at the right edge. Example: max
        // 120, width 80 and offset 30 cap any target at 40.
        if (scroll_x_offset + form_x_max + 1 <= z_mt_p.menu_p.x_scroll_n.get_max())
        {
            int x_limit = z_mt_p.menu_p.x_scroll_n.get_max() - form_x_max;
            scroll_x_v(i_ii < x_limit ? i_ii : x_limit);
        }
    }
    /// <summary>
    /// スクロール：X
    /// </summary>
    /// <param name="i_ii">スクロール位置</param>
    public void scroll_x_v(int i_ii)
    {
        z_p.t_v(z_p.PR, "scroll_x_v( sw_x_scroll=" + z_p.to_i_s(sw_x_scroll) + "/" + z_p.to_i_s(i_ii));
        // With horizontal scrolling off nothing moves. A target outside 0..max is clamped, and the
        // view repaints only when the offset changes.
        if (0 == sw_x_scroll) return;
        if (0 > i_ii) i_ii = 0;
        else if (z_mt_p.menu_p.x_scroll_n.get_max() < i_ii) i_ii = z_mt_p.menu_p.x_scroll_n.get_max();
        if (i_ii != scroll_x_offset)
        {
            z_mt_p.menu_p.x_scroll_n.set_value_v(scroll_x_offset = i_ii);
            paint_list_n.on_paint_v();
        }
    }

    // スクロール：Y
    public void scroll_y_page_down_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt + form_max, sw_ii);
    }
    public void scroll_y_page_up_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt - form_max, sw_ii);
    }
    public void scroll_y_line_down_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt + 1, sw_ii);
    }
    public void scroll_y_line_up_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt - 1, sw_ii);
    }

    public void scroll_y_v(int i_ii, int sw_ii)
    {
        z_p.t_v(z_p.PR, "scroll_y_v(");
        int yyy_i;
        // i_ii is the 1-based record to show on the top row. yyy_i is its 0-based value, capped at
        // max - large + 1. Example: max 29 and large 10 allow at most 20, so record 21 is the
        // highest top row.
        if (0 == sw_y_scroll || 0 == z_mt_p.menu_p.y_scroll_n.get_max()) return; // スクロール：不要
        if (1 > i_ii) i_ii = 1;
        yyy_i = i_ii - 1;
        if (0 > yyy_i) yyy_i = 0;
        else if (yyy_i > z_mt_p.menu_p.y_scroll_n.get_max() - z_mt_p.menu_p.y_scroll_n.get_large() + 1)
            yyy_i = z_mt_p.menu_p.y_scroll_n.get_max() - z_mt_p.menu_p.y_scroll_n.get_large() + 1;
        if (record_start_cnt == yyy_i + 1) return; // 現在表示中の先頭項目
        // Mode 2 on the START screen first feeds Keys.Left to main_v before the top row moves.
        if (2 == sw_ii && z_p.e2s_b(now_kind_s, "START")) // START
        {
            main_v(Keys.Left, false, 1);
        }
        record_start_cnt = yyy_i + 1;
        // With sw_y_scroll 1, only the scrollbar and the menu repaint are updated; the form data
        // is not reloaded here.
        if (1 == sw_y_scroll) // 外部コントロール
        {
            z_mt_p.menu_p.y_scroll_n.set_value_v(scroll_y_offset = yyy_i);
            z_mt_p.ixmenu_p.repaint_v();
            return;
        }
        // A nonzero mode also moves the cursor to the new top record.
        if (0 != sw_ii)
        { //一覧最終行ポジション調整
            record_cnt = record_start_cnt;
            column_cnt = line_cnt = 1;
        }
        sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
        if (1 >= form_max) page_now = record_start_cnt;
        else page_now = record_start_cnt / form_max + 1;
        line_now = record_start_cnt - form_max * (page_now - 1);
        if (0 != sw_ii)
        { //一覧最終行ポジション調整
            record_cnt = record_start_cnt;
            column_cnt = line_cnt = 1;
        }
        sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
        if (1 >= form_max) page_now = record_start_cnt;
        else page_now = record_start_cnt / form_max + 1;
        line_now = record_start_cnt - form_max * (page_now - 1);
        // Redraws the rows from the recomputed sql_cnt_ix[0] offset, then updates the page display
        // and the scrollbar value.
        form_data_b(1);
        display_page_v();
        z_mt_p.menu_p.y_scroll_n.set_value_v(yyy_i);
    }

    /// <summary>
    /// 画面データ設定
    /// </summary>
    /// <param name="sw_ii">判定(1=SQL結果設定)</param>
    /// <returns>1=ok/0=ng</returns>
    public bool form_data_b(int sw_ii)
    {
        z_p.t_v(z_p.PR, "form_data_b(");
        int column_t;
        int n, m, i_sql;
        // j is the index in s_sql0_a of the first value of the first visible record. It advances
        // by one record's column count per row drawn.
        int j = sql_cnt_ix[0]; // SQL結果ｶｳﾝﾀ
        int record_n = form_max * (page_now - 1) + line_now;
        int msg_ix = -1;
        // The current screen, cursor and array are saved here and restored at the end, because
        // drawing moves line and column and running SQL sections changes now_kind_s.
        string save_now_kind_s = now_kind_s;
        int save_now_cnt = now_cnt;
        int save_line = line;
        int save_column = column;
        da_save_now_ap = da_now_ap;
        z_p.page_sw_s = "";
        // Fills a grid of column_occurs by line_occurs cells, one record per cell, column by
        // column.
        for (column_t = column = 0; column_occurs > column_t; column_t++)
        {
            // 明細数繰り返し
            n = 0;
            line = line_start;
            for (; line_occurs > n; n++)
            {
                if (z_p.e2s_b(program_s, "INPUT"))
                {
                    // The INPUT status text comes from the first case that applies. sw_ii 0 shows
                    // nothing. A status already cached in i_msg_a for this record is reused. A
                    // non-empty cancel column gives txt_xx_1. Past record_max gives -1, and any
                    // other record gives -2. Both negative values display as blank.
                    if (0 == sw_ii) msg_ix = -1;
                    else if (z_p.count_i_i(i_msg_a) > record_n) msg_ix = z_p.at_i(i_msg_a, record_n);
                    else if (-1 != cancel && j + cancel < z_p.count_s_i(s_sql0_a) && !z_p.e2s_b(z_p.at_s(s_sql0_a, j + cancel), ""))
                        msg_ix = z_mt_p.txt_xx_1;
                    else if (record_max < record_n) msg_ix = -1;
                    else msg_ix = -2;
                    display_v(0 > msg_ix ? "" : z_p.substring2_s(z_p.at_s(z_p.s_lang_a, msg_ix), 1),
                        line + z_p.at_da(da_data_a, 0).line, 1 + column, 10, 'L');
                    // i_msg_a starts with one entry at index 0, so a record number indexes its
                    // status directly. A new status is only appended, never overwritten.
                    if (z_p.count_i_i(i_msg_a) <= record_n) z_p.add_i(i_msg_a, msg_ix);
                    display_v("", line + z_p.at_da(da_data_a, 0).line, column + 12, 1, 'W'); // Space
                }
                if (z_p.e2s_b(program_s, "OUTPUT") && 0 != CONTROL_IX[C_0]) // $0
                    display_v("", line + z_p.at_da(da_data_a, 0).line, column + 1, 1, 'W'); // Space
                for (m = 1; z_p.count_da_i(da_data_a) > m; m++)
                {
                    da_work_data_p = z_p.at_da(da_data_a, m);
                    // A field shows its stored value only when results are being shown, the field
                    // lies within the column count, the array holds the value, and the row is a
                    // real record or has a status. Otherwise the field is cleared.
                    if (0 != sw_ii // 通常表示
                    && sql_column_cnt_ix[0] >= m // 論理数
                    && z_p.count_s_i(s_sql0_a) >= j + m // 配列
                    && (record_max >= record_n || 0 <= msg_ix) // 処理済み＋最初の空行
                    )
                    {
                        da_work_data_p.data_s = z_p.at_s(s_sql0_a, j + m - 1); // 物理数
                        i_sql = 1;
                    }
                    else {
                        da_work_data_p.data_s = "";
                        i_sql = 0;
                    }
                    // Fields marked 'N' in mark2_c, or with zero maximum length, are filled but
                    // not drawn.
                    if ('N' != da_work_data_p.mark2_c && 0 != da_work_data_p.length0) // 最大文字数
                        display_v(i_sql, da_work_data_p, line, column);
                }
                // The SQL section and the row colouring run once per real record, never for the
                // blank rows past record_max. A failure in either returns false at once.
                if (0 != sw_ii && record_max >= record_n) // 通常表示 AND 最終行以降へは、SQL は実行しない
                {
                    if (0 != section("SQL", SQL_4)) return false;
                    now_kind_s = "SQL";
                    if (0 != section_color()) return false; // 行毎の色を設定する
                }
                j += sql_column_cnt_ix[0];
                record_n++;
                line += line_offset;
            }
            column += column_offset;
        }
        now_kind_s = save_now_kind_s;
        now_cnt = save_now_cnt;
        da_now_ap = da_save_now_ap;
        line = save_line;
        column = save_column;
        return true;
    }

    /// <summary>
    /// SQL文の各条件値を空白削減方式で設定する(データ)
    /// </summary>
    /// <param name="s_ni">sql data</param>
    /// <returns>1=正常/0=異常</returns>
    private bool data_set_b(ii_zz_l s_ni)
    {
        // Overload that skips the space handling (mode 0).
        return data_set_b(s_ni, 0);
    }
    private bool data_set_b(ii_zz_l s_ni, int sw_ii)
    {
        z_p.t_v(z_p.PR, "data_set_b(");
        // The first edit_b result is not checked; only the second expansion below can fail the
        // call.
        z_p.prog_word_b(s_ni, "\t");
        z_mt_p.edit_b(s_ni, s_ni.s);
        if (0 != sw_ii)
        {
            // Mode 2 trims before space_cut_s; every nonzero mode applies space_cut_s.
            if (2 == sw_ii) s_ni.s = z_p.trim_s(s_ni.s);
            s_ni.s = z_mt_p.space_cut_s(s_ni.s);
        }
        if (z_p.e2s_b(s_ni.s, "")) return true;
        if (!z_mt_p.edit_b(s_ni, s_ni.s)) return false;
        if (z_p.e2s_b(s_ni.s, "")) return true; // spaceのみ
        // A value starting with '$' is resolved through get_data_b with a scratch holder before
        // the final uppercasing.
        if ('$' == z_p.at_s_c(s_ni.s, 0))
        { // CHARCOD
            ii_zz_l work_bi0 = new ii_zz_l();
            if (!get_data_b(s_ni, work_bi0, s_ni.s)) return false;
        }
        s_ni.s = z_p.upper_s(s_ni.s);
        return true;
    }

    /// <summary>
    /// 画面の値を保存する
    /// </summary>
    /// <param name="s_si">画面・配列</param>
    public void data_save_v(string s_si)
    {
        z_p.t_v(z_p.PR, "data_save_v(");
        // "SET" saves the SET array; any other value saves the data array.
        ArrayList da_save_a = z_p.e2s_b(s_si, "SET") ? da_set_a : da_data_a; // 上書き時のみ
        int i;
        if (z_p.e2s_b(s_si, "DATA")) // data
        {
            // For "DATA" every brush is first reset to a copy of its original and the section
            // colours are applied again, so the snapshot holds fresh colours.
            for (i = 0; z_p.count_da_i(da_data_a) > i; i++)
                z_p.at_da(da_save_a, i).Brush_n = (Brush)z_p.at_da(da_save_a, i).org_Brush_n.Clone();
            section_color();
        }
        for (i = 0; z_p.count_da_i(da_save_a) > i; i++)
        {
            z_p.at_da(da_save_a, i).data_save_s = z_p.at_da(da_save_a, i).data_s;
            // Brushes are stored as clones so later colour changes to Brush_n cannot alter the
            // snapshot.
            z_p.at_da(da_save_a, i).save_Brush_n = (Brush)z_p.at_da(da_save_a, i).Brush_n.Clone();
        }
    }
    public void data_cancel_v(string s_si)
    {
        z_p.t_v(z_p.PR, "data_cancel_v(");
        ArrayList da_save_a = z_p.e2s_b(s_si, "SET") ? da_set_a : da_data_a; // 上書き時のみ
        // Restores from entry 1, leaving entry 0 (the operation code on the data screen) as it is.
        // Each entry is redrawn, then the section colours are applied again. The values come from
        // the last data_save_v call.
        for (int i = 1; z_p.count_da_i(da_save_a) > i; i++)
        {
            z_p.at_da(da_save_a, i).data_s = z_p.at_da(da_save_a, i).data_save_s;
            z_p.at_da(da_save_a, i).Brush_n = (Brush)z_p.at_da(da_save_a, i).save_Brush_n.Clone();
            display_v(2, z_p.at_da(da_save_a, i), now_kind_s);
        }
        section_color();
    }

    /// <summary>
    /// 終了
    /// </summary>
    public bool end_b()
    {
        z_p.t_v(z_p.PR, "end_b(");
        // A failing END section returns false. In setup mode with no error, the result is whether
        // the option file was written.
        if (0 != section("END", END_3)) return false;
        if (1 == z_p.sw_setup && z_p.SW_OFF_0 == z_mt_p.sw_err) return z_mt_p.option_write_b(); // the setup mode: its option file
        return true;
    }
}
