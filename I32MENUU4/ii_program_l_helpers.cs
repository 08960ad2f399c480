/*
 * Helpers for a program step of an interpreted, form-based runtime. They build SQL fragments from
 * the step's data items, check a login and its job or group rights against security tables, save
 * and restore the current section context around nested section runs, work out record, line and
 * scroll positions, evaluate a simple two-operand integer expression, and check the fixed-data
 * version numbers. The class `ii_program_list_l` keeps a stack of `ii_program_l` steps.
 * `z_mt_p.program_p` follows the top of that stack, and `set_old_data_data_b` searches the stack
 * below the top to reach a caller's data. Most methods report failure by returning false and
 * leaving text in `z_p.err_s`.
 */
using System.Collections;

public partial class ii_program_l {

    string select_s(ii_data_l i_ni) {
        string data_s;
        // The item becomes the current data item before either branch runs, so both calls see it
        // through `da_now_p`. A non-blank select expression goes through `edit_s`, and otherwise
        // the item's name is turned into an aliased column name.
        da_now_p = i_ni;
        if (!z_p.e2s_b(z_p.trim_s(i_ni.select_s), "")) {
            data_s = z_mt_p.edit_s(z_p.trim_s(i_ni.select_s));
        } else {
            data_s = z_mt_p.set_alias_column_name_s(i_ni.name_s);
        }
        return data_s;
    }
    /// <summary>
    /// Builds the column part of an INSERT or UPDATE from `o_insert_update_sx`. Each entry is a
    /// column name, optionally prefixed `W.` or `F.` in any case. The prefix picks which `db_n`
    /// string is put before the column in the value part: `o_ws_s` by default and `o_fs_s` for
    /// `F.`. Example: entries A and F.B with `_O_INSERT` give "(A,B,&lt;insert names&gt;)
    /// VALUES(&lt;ws&gt;A,&lt;fs&gt;B,&lt;insert values&gt;)". With `_O_UPDATE_ADD` they give "SET
    /// A=&lt;ws&gt;A,B=&lt;fs&gt;B,&lt;ADD update columns&gt;".
    /// </summary>
    string o_insert_update_s(string si) {
        string save_s;
        string s1_s = "";
        string s2_s = "";
        z_p.t_v(z_p.PR, "o_insert_update_s(");
        for (int i2_i = 0; i2_i < z_p.count_sx_i(o_insert_update_sx); i2_i++) {
            save_s = z_mt_p.db_n.o_ws_s;
            if (z_p.starts_with_b(z_p.upper_s(o_insert_update_sx[i2_i]), "W.")) {
                // The prefix is stripped in place, so afterwards the array holds the bare column
                // names.
                o_insert_update_sx[i2_i] = z_p.substring2_s(o_insert_update_sx[i2_i], 2);
            } else if (z_p.starts_with_b(z_p.upper_s(o_insert_update_sx[i2_i]), "F.")) {
                o_insert_update_sx[i2_i] = z_p.substring2_s(o_insert_update_sx[i2_i], 2);
                save_s = z_mt_p.db_n.o_fs_s;
            }

            // Any value starting with `_O_INSERT` uses the column list and VALUES layout. Every
            // other value uses a SET list.
            if (z_p.starts_with_b(si, "_O_INSERT")) {
                s1_s = s1_s + (!z_p.e2s_b(s1_s, "") ? "," : "(") + o_insert_update_sx[i2_i];
                s2_s = s2_s + (!z_p.e2s_b(s2_s, "") ? "," : " VALUES(") + save_s + o_insert_update_sx[i2_i];
            } else {
                s1_s = s1_s + (!z_p.e2s_b(s1_s, "") ? "," : "SET ") + o_insert_update_sx[i2_i] + "=" + save_s + o_insert_update_sx[i2_i];
            }
        }
        // Only these exact three values append the extra bookkeeping columns. A value that only
        // starts with `_O_INSERT` keeps the insert layout but gets no extra insert columns.
        if (z_p.e2s_b(si, "_O_UPDATE_ADD")) {
            s1_s = s1_s + "," + z_mt_p.z_update_s("ADD", "", "");
        } else if (z_p.e2s_b(si, "_O_UPDATE_CHANGE")) {
            s1_s = s1_s + "," + z_mt_p.z_update_s("CHANGE", "", "");
        } else if (z_p.e2s_b(si, "_O_INSERT")) {
            s1_s = s1_s + "," + z_mt_p.z_insert_name_s();
            s2_s = s2_s + "," + z_mt_p.z_insert_value_s();
        }

        z_p.t_v(z_p.PR, "o_insert_update_s)");
        // The insert form closes the column list, then appends the VALUES part and closes it. The
        // update form is returned as is.
        return s1_s + (!z_p.starts_with_b(si, "_O_INSERT") ? "" : ")" + s2_s + ")");
    }

    /// <summary>
    /// Returns false so that a caller can set the message and fail in one statement.
    /// </summary>
    bool set_data_err_b(string s_si) {
        z_p.err_s = "not found (data name) (" + s_si + ") ";

        return false;
    }
    bool set_data_err2_b(string property_s) {
        z_p.err_s = "not found (property name) (" + property_s + ") ";
        return false;
    }

    /// <summary>
    /// Looks at the program text at `z_p.prog_n.i`. It returns 0 unless the next `i_ii` characters
    /// all exist and none of them is `=`. After those characters, spaces are skipped. A `+` or `-`
    /// then gives 1 or 2 and moves the position past the sign, and any other character or the end
    /// of text gives 0.
    /// </summary>
    int sw_check_b(int i_ii, string s1_si, string s2_si) {
        int i2_i;
        for (i2_i = 0; i2_i < i_ii; i2_i++) {
            if (z_p.length(z_p.prog_s_n.s) <= z_p.prog_n.i + i2_i) {
                return 0;
            } else if (z_p.at_s_c(z_p.prog_s_n.s, z_p.prog_n.i + i2_i) == '=') {
                return 0;
            }
        }
        char c_ci;
        for (i2_i = 0; z_p.prog_n.i + i_ii + i2_i < z_p.length(z_p.prog_s_n.s); i2_i++) {
            if (z_p.e2c_b(z_p.at_s_c(z_p.prog_s_n.s, z_p.prog_n.i + i_ii + i2_i), ' ')) {
            }
            else if (z_p.e3c_b(c_ci = z_p.at_s_c(z_p.prog_s_n.s, z_p.prog_n.i + i_ii + i2_i), '+', '-')) {
                // The codes swap with the branch. When `s1_si` (or a non-empty `s2_si`) matches
                // `prog_left_b`, `+` gives 2 and `-` gives 1, and the position moves past the sign
                // without adding `i_ii`. Otherwise `+` gives 1 and `-` gives 2, and the jump
                // includes `i_ii`. Example with `i_ii` = 1 on "A +": the sign is at offset 1 past
                // the token, so the position moves by 2 in the first branch or by 3 in the second.
                if (z_p.prog_left_b(s1_si) || (!z_p.e2s_b(s2_si, "") && z_p.prog_left_b(s2_si))) {
                    z_p.prog_n.i = z_p.prog_n.i + 1 + i2_i;
                    return c_ci != '+' ? 1 : 2;
                } else {
                    z_p.prog_n.i = z_p.prog_n.i + 1 + i2_i + i_ii;
                    return c_ci != '-' ? 1 : 2;
                }
            } else {
                break;
            }
        }
        return 0;
    }
    /// <summary>
    /// Finds a data item by name in the programs below the current one, from the nearest caller
    /// down to the first. The found item is left for `set_data_data_b`, which fills the fields
    /// cleared here.
    /// </summary>
    bool set_old_data_data_b(string name_si) {
        string s_s;
        int i2_i;

        da_set_data_data_p = null;

        set_data_data_s = "";
        set_data_type_c = ' ';

        if (z_p.length(name_si) > 0) {
            // With a single program on the stack there is no caller to search.
            if (z_p.count_pr_i(z_mt_p.program_list_n.pr_a) == 1) {
                return false;
            }
            for (i2_i = z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 2; 0 <= i2_i; i2_i--) {
                // A name of the form `&.X` is rewritten for each level with that level's table
                // alias. Example: alias T1 turns `&.X` into `&T1.X`.
                s_s = !z_p.starts_with_b(name_si, "&.") ? name_si : "&" + z_p.at_pr(z_mt_p.program_list_n.pr_a, i2_i).table_alias_s + z_p.substring2_s(name_si, 1);
                // At each level the search order is data items, set items, work items, then table
                // items. The first match wins.
                if (set_data_data_b(s_s, z_p.at_pr(z_mt_p.program_list_n.pr_a, i2_i).da_data_a)) {
                    return true;
                } else if (set_data_data_b(s_s, z_p.at_pr(z_mt_p.program_list_n.pr_a, i2_i).da_set_a)) {
                    return true;
                } else if (set_data_data_b(s_s, z_p.at_pr(z_mt_p.program_list_n.pr_a, i2_i).da_work_a)) {
                    return true;
                } else if (set_data_data_b(s_s, z_p.at_pr(z_mt_p.program_list_n.pr_a, i2_i).da_table_a)) {
                    return true;
                }
            }
            return false;
        } else {
            return false;
        }
    }
    public bool now_kind_b() {
        return z_p.e5s_b(now_kind_s, "DATA", "SET", "PASSWORD", "START");
    }
    public void display_msg_v(string s_si) {
        msg_data_n.data_s = s_si;
        display_msg_v(-1);
    }
    /// <summary>
    /// `sw_ii` picks the message. 0 clears it, and -1 keeps the text already stored. Any other
    /// value shows the current item's edited message when no error is flagged, or the error text in
    /// colour R when one is. Text from -1 or the message path is shown in colour L, and empty text
    /// in colour N. Nothing is shown while a PASSWORD step is active.
    /// </summary>
    public void display_msg_v(int sw_ii) {
        if (z_p.e2s_b(now_kind_s, "PASSWORD")) {
            return;
        }
        ii_zz_l zza_n = new ii_zz_l();
        if (sw_ii == 0) {
            msg_data_n.org_Brush_n = z_p.Brush_n('N');
            msg_data_n.data_s = "";
        } else if (sw_ii == -1) {
            msg_data_n.org_Brush_n = z_p.Brush_n(!z_p.e2s_b(msg_data_n.data_s, "") ? 'L' : 'N');
        } else if (z_p.SW_OFF_0 == z_mt_p.sw_err) {
            z_mt_p.edit_b(zza_n, da_now_p.message_s);
            msg_data_n.data_s = zza_n.s;
            msg_data_n.org_Brush_n = z_p.Brush_n(!z_p.e2s_b(msg_data_n.data_s, "") ? 'L' : 'N');
        } else {
            msg_data_n.org_Brush_n = z_p.Brush_n('R');
            msg_data_n.data_s = z_p.err_s;
            // A stored database error is traced before the general error, so the trace keeps both
            // texts.
            if (!z_p.e2s_b(z_p.db_error_s, "")) {
                z_mt_p.trace_v(1, "*?(DB_ERROR)?*" + z_p.db_error_s);
            }
            z_mt_p.trace_v(1, "*?(ERROR)?*" + z_p.err_s);
        }
        display_v(0, msg_data_n, 2, 4);
    }
    /// <summary>
    /// Returns "SELECT &lt;columns&gt; FROM &lt;edited table&gt; WHERE &lt;key conditions&gt;",
    /// with the key items joined by AND. Only `lock_ii` = 1 adds the two lock fragments of the
    /// database. The edited table name is also kept in `table_edit_s` for later use.
    /// </summary>
    string get_sql_select_s(string s_si, int lock_ii) {
        ii_zz_l zza_n = new ii_zz_l();
        z_mt_p.edit_b(zza_n, table_s);
        table_edit_s = zza_n.s;

        return "SELECT "
            + s_si
            + " FROM "
            + table_edit_s
            + (lock_ii != 1 ? "" : z_mt_p.db_n.lock1_s)
            + " WHERE"
            + sql_data_all_s(" AND ", 'K', 1, "")
            + (lock_ii != 1 ? "" : z_mt_p.db_n.lock2_s);
    }
    /// <summary>
    /// `sep_s_ni` is a shared separator holder. Its current text is put in front of this condition
    /// and then replaced by `sep_si`, so the first emitted condition starts with a space and later
    /// ones with the separator.
    /// </summary>
    string sql_data_s(ii_zz_l sep_s_ni, ii_data_l data_ni, string sep_si, int name_ii, string chg_si) {
        string s_s;

        s_s = sep_s_ni.s;
        // When `CHANGE` is used in an INPUT program, an item whose value equals its saved value is
        // left out. Because it returns early, that item also leaves the separator unchanged.
        if (z_p.e2s_b(chg_si, "CHANGE") && z_p.e2s_b(program_s, "INPUT")) {
            if (z_p.e2s_b(data_ni.data_s, data_ni.data_save_s)) {
                return "";
            } else if (data_ni.compare_save_b(data_ni.data_s)) {
                return "";
            }
        }
        sep_s_ni.s = sep_si;
        // `IS` is used only for an item of type E with an empty value. Every other item uses `=`.
        // `name_ii` = 1 adds the dotted name and operator in front of the value.
        string b = !z_p.e2s_b(data_ni.type1_s, "E") || !z_p.e2s_b(data_ni.data_s, "") ? "=" : " IS ";
        return s_s + (name_ii != 1 ? "" : z_p.dot_string_s(data_ni.name_s) + b) + z_mt_p.sql_data_s(data_ni, "");
    }
    /// <summary>
    /// Joins the conditions for every data item whose first mark equals `mark_ci`, skipping index 0
    /// of each list. For mark K, the set items marked K come first. Example with key items A and B
    /// and " AND ": " A=&lt;a&gt; AND B=&lt;b&gt;".
    /// </summary>
    public string sql_data_all_s(string sep_si, char mark_ci, int name_ii, string chg_si) {
        int i2_i;
        string s_s = "";
        ii_zz_l sep_s_n = new ii_zz_l();
        sep_s_n.s = " ";

        if (mark_ci == 'K') {
            for (i2_i = 1; z_p.count_da_i(da_set_a) > i2_i; i2_i++) {
                if (z_p.at_da(da_set_a, i2_i).mark1_c == 'K') {
                    s_s = s_s + sql_data_s(sep_s_n, z_p.at_da(da_set_a, i2_i), sep_si, name_ii, chg_si);
                }
            }
        }
        for (i2_i = 1; z_p.count_da_i(da_data_a) > i2_i; i2_i++) {
            if (mark_ci == z_p.at_da(da_data_a, i2_i).mark1_c) {
                s_s = s_s + sql_data_s(sep_s_n, z_p.at_da(da_data_a, i2_i), sep_si, name_ii, chg_si);
            }
        }
        return s_s;
    }


    /// <summary>
    /// Checks a login, then the person's right to the current job. On success it records who is
    /// logged in, resets the error count and sets `sw_security_b`. `sw_ii` = 1 skips the password
    /// check and goes straight to the rights check, using the person fields already stored. Input
    /// comes from the security data items on screen, or from the upper-cased CGI values when
    /// `sw_cgi` is non-zero.
    /// </summary>
    public bool password_b(int sw_ii) {
        string person_s;
        string password_s;
        string pwd_s = "";
        string sql_s;
        int i2_i = 0;
        // login

        if (z_p.sw_cgi == 0) {
            person_s = z_p.at_da(z_p.da_security_a, PERSON_0).data_s;
            password_s = z_p.at_da(z_p.da_security_a, PASSWORD_1).data_s;
        } else {
            person_s = z_p.upper_s(z_p.person_cgi_s);
            password_s = z_p.upper_s(z_p.password_cgi_s);
        }

        // Shared SET fragment that records the use time and computer. It is reused by the update
        // statements below.
        sql_s = "SYSTEM_USE_DATE17=" + z_mt_p.db_n.now17_s + ",SYSTEM_USE_COMPUTER=" + z_mt_p.sql_char_s(z_p.computer_s);
        if (sw_ii == 1) {
        } else {
            // Reads one security row with columns in this order: 0 password, 1 security mark, 2
            // name, 3 permission, 4 status, 5 error count. Status is the begin date when that date
            // is still ahead, the end date when it has passed, LIMIT when the password limit date
            // has passed, and a space otherwise. For database type D, the password and permission
            // are cast to text. Cancelled rows and marks other than PERSON, ADMIN or GUEST are not
            // selected.
            if (z_mt_p.sql_n.sql_dbo_zzzz1(
                "SELECT "
                + z_p.DUMMY_S
                + (z_p.db_c != 'D' ? "" : "CAST(")
                + z_p.DUMMY_S
                + "SYSTEM_PASSWORD"
                + z_p.DUMMY_S
                + (z_p.db_c != 'D' ? "" : " AS VARCHAR(16))")
                + z_p.DUMMY_S
                + ",SYSTEM_SECURITY_MARK,SYSTEM_PERSON_NAME,"
                + z_p.DUMMY_S
                + (z_p.db_c != 'D' ? "" : "CAST(")
                + z_p.DUMMY_S
                + "SYSTEM_PERMISSION"
                + z_p.DUMMY_S
                + (z_p.db_c != 'D' ? "" : " AS VARCHAR(4))")
                + z_p.DUMMY_S
                + ",CASE WHEN SYSTEM_BEGIN_DATE>"
                + z_mt_p.db_n.now8_s
                + " THEN SYSTEM_BEGIN_DATE "
                + z_p.DUMMY_S
                + " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"
                + z_mt_p.db_n.now8_s
                + " THEN SYSTEM_END_DATE"
                + z_p.DUMMY_S
                + " WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<"
                + z_mt_p.db_n.now8_s
                + z_p.DUMMY_S
                + " THEN 'LIMIT' ELSE ' ' END"
                + z_p.DUMMY_S
                + ",SYSTEM_ERROR_COUNT"
                + " FROM "
                + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                + z_p.DUMMY_S
                + "_I_SECURITY_TABLE"
                + " WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s) + z_p.DUMMY_S
                + " AND SYSTEM_SECURITY_MARK IN('PERSON','ADMIN','GUEST')"
                + " AND Z_CANCEL=' '") != 0) {
                return false;
            } else if (z_p.db_record_cnt != 1) {
                return false;
            }
            if (z_p.sw_cgi == 0) {
                // Shows the status next to the password field: "Change Password" for LIMIT,
                // otherwise "Person" and the date, in colour R when the status is not blank.
                display_v(!z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 4), "LIMIT") ? (z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 4), "") ? "" : "Person " + z_p.date_time_edit_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 4), 1)) : "Change Password", 2, 10 + (z_p.at_da(z_p.da_security_a, PASSWORD_1).column) + z_mt_p.txt_password_cnt, 17, !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 4), "") ? 'R' : 'N');

                i2_i = z_p.to_int_check(z_p.at_s(z_mt_p.sql_n.s_sql_a, 5), '+', 5, 0);
                // Five errors or an expired password start job ZZZZ010121 for this person.
                if (i2_i == 5 || z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 4), "LIMIT")) {
                    z_mt_p.process_i("ZZZZ010121", "ZZZZZZ_ARG_PERSON=" + z_p.arg_set_s(person_s), "REAL");
                }
                // The counter is shown as "n/5" and turns R at 5. More than four recorded errors
                // block the login before the password is compared.
                display_v(i2_i > 0 ? z_p.at_s(z_mt_p.sql_n.s_sql_a, 5) + "/5" : "", 2, 6 + (z_p.at_da(z_p.da_security_a, PASSWORD_1).column) + z_mt_p.txt_password_cnt, 3, i2_i >= 5 ? 'R' : 'N');
                if (i2_i > 4) {
                    return false;
                }

            } else {
                i2_i = z_p.to_int_check(z_p.at_s(z_mt_p.sql_n.s_sql_a, 5), '+', 5, 0);
                if (i2_i > 4) {
                    return false;
                }
            }

            // Any status that is not blank (a date or LIMIT) stops the login here.
            if (!z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 4), "")) {
                return false;
            }
            pwd_s = z_p.password_n.pwd_s(person_s, z_p.setup_s, password_s);
            {
                // The stored password is padded with spaces to 16 characters before it is compared
                // with the value built from person, setup and typed password.
                string save_s = z_p.at_s(z_mt_p.sql_n.s_sql_a, 0);
                while (z_p.length(save_s) < 16) {
                    save_s = save_s + " ";
                }
                if (!z_p.e2s_b(pwd_s, save_s)) {
                    // Below five errors the count in the table goes up by one. The counter on
                    // screen shows the new value, for example 2/5 becomes 3/5.
                    if (i2_i < 5) {
                        z_mt_p.sql_n.sql_dbo_zzzz1("UPDATE " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + sql_s + ",SYSTEM_ERROR_COUNT=SYSTEM_ERROR_COUNT+1 WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s));
                    }
                    if (z_p.sw_cgi == 0) {
                        i2_i = i2_i + 1;

                        display_v("" + z_p.to_i_s(i2_i) + "/5", 2, 6 + (z_p.at_da(z_p.da_security_a, PASSWORD_1).column) + z_mt_p.txt_password_cnt, 3, i2_i >= 5 ? 'R' : 'N');
                    }

                    return false;
                }
                i2_i = 0;
            }
            z_p.person_security_s = z_p.at_s(z_mt_p.sql_n.s_sql_a, 1);
            z_p.person_name_s = z_p.at_s(z_mt_p.sql_n.s_sql_a, 2);
            z_p.person_permission_s = z_p.at_s(z_mt_p.sql_n.s_sql_a, 3);
            if (!z_p.e2s_b(z_p.person_s, person_s)) {
                z_p.person_s = person_s;
            }
            if (z_p.sw_cgi == 0) {
                display_v(z_p.person_name_s, 1, 1, 16, 'N');
            }
            // Keeps the first eight characters of the current date-time as the pass date.
            z_mt_p.pass_date_s = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 8);
        }

        // Without a general right, the person needs a job row, or failing that a group row for the
        // job. A dated status on the row used blocks the login.
        if (!security_check_b()) {
            if (
                z_mt_p.sql_n.sql_dbo_zzzz1("SELECT "
                + "CASE WHEN SYSTEM_BEGIN_DATE>" + z_mt_p.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE "
                + " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"
                + z_mt_p.db_n.now8_s
                + " THEN SYSTEM_END_DATE"
                + " ELSE ' ' END"
                + " FROM "
                + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                + "_I_SECURITY_J_TABLE"
                + " WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s)
                + " AND SYSTEM_JOB="
                + z_mt_p.sql_char_s(z_p.job_s)
                + " AND Z_CANCEL=' '") != 0) {
                return false;
            } else if (1 > z_p.db_record_cnt) {

                // Group rows are sorted by the status column, and only the first row decides. Its
                // group (column 1) is the one whose use time is updated.
                if (z_mt_p.sql_n.sql_dbo_zzzz1(
                    "SELECT "
                    + "CASE WHEN SYSTEM_BEGIN_DATE>" + z_mt_p.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE "
                    + " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"
                    + z_mt_p.db_n.now8_s
                    + " THEN SYSTEM_END_DATE"
                    + " ELSE ' ' END,G2.SYSTEM_GROUP"
                    + " FROM "
                    + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                    + "_I_SECURITY_G_TABLE"
                    + " G2,"
                    + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                    + "_I_SECURITY_G_J_TABLE G3"
                    + " WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s)
                    + " AND SYSTEM_JOB="
                    + z_mt_p.sql_char_s(z_p.job_s)
                    + " AND G2.SYSTEM_GROUP=G3.SYSTEM_GROUP"
                    + " AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' '"
                    + " ORDER BY 1") != 0) {
                    return false;
                } else if (1 > z_p.db_record_cnt) {
                    return false;
                } else if (!z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
                    if (z_p.sw_cgi == 0) {
                        display_v("Group " + z_p.date_time_edit_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), 1), 2, 10 + (z_p.at_da(z_p.da_security_a, PASSWORD_1).column) + z_mt_p.txt_password_cnt, 17, 'R');
                    }
                    return false;
                }
                z_mt_p.sql_n.sql_dbo_zzzz1(
                    "UPDATE "
                    + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                    + "_I_SECURITY_G_TABLE SET "
                    + sql_s
                    + " WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s)
                    + " AND SYSTEM_GROUP="
                    + z_mt_p.sql_char_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 1)));
            } else {
                if (!z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
                    if (z_p.sw_cgi == 0) {
                        display_v("Job " + z_p.date_time_edit_s(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), 1), 2, 10 + (z_p.at_da(z_p.da_security_a, PASSWORD_1).column) + z_mt_p.txt_password_cnt, 17, 'R');
                    }
                    return false;
                }
                z_mt_p.sql_n.sql_dbo_zzzz1(
                    "UPDATE "
                    + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                    + "_I_SECURITY_J_TABLE SET "
                    + sql_s
                    + "  WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s)
                    + " AND SYSTEM_JOB="
                    + z_mt_p.sql_char_s(z_p.job_s));
            }
        }

        // Reached only on success. It writes the use fields and sets the error count back to zero.
        z_mt_p.sql_n.sql_dbo_zzzz1("UPDATE " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + sql_s + ",SYSTEM_ERROR_COUNT=0 WHERE SYSTEM_PERSON=" + z_mt_p.sql_char_s(person_s));

        paint_list_n.remove_v(2);

        sw_security_b = true;
        return true;
    }
    /// <summary>
    /// Passes an ADMIN person, or a PERSON when the menu's security mark is P, if the menu
    /// permission is ZZZZ or equals the person's permission. In TEST mode any non-GUEST also passes
    /// when either permission is ZZZZ or the two match, unless the menu is marked A and the person
    /// is not ADMIN.
    /// </summary>
    bool security_check_b() {
        if (z_p.e2s_b(z_p.person_security_s, "ADMIN")
            || (z_p.e2s_b(z_p.menu_security_s, "P") && z_p.e2s_b(z_p.person_security_s, "PERSON"))) {
            if (z_p.e3s_b(z_p.menu_permission_s, "ZZZZ", z_p.person_permission_s)) {
                return true;
            }
        }
        if (z_p.e2s_b(z_p.test_s, "TEST") && !z_p.e2s_b(z_p.person_security_s, "GUEST")) {
            if (z_p.e3s_b(z_p.person_permission_s, "ZZZZ", z_p.menu_permission_s)
                || z_p.e3s_b(z_p.menu_permission_s, "ZZZZ", z_p.person_permission_s)) {
                if (!z_p.e2s_b(z_p.menu_security_s, "A") || z_p.e2s_b(z_p.person_security_s, "ADMIN")) {
                    return true;
                }
            }
        }
        return false;
    }
    public void display_time_v() {
        // The database clock is edited and cut to 16 characters, then kept in `time_s` and shown
        // at row 1, column 62.
        z_mt_p.time_s = z_p.substring3_s(z_p.date_time_edit_s(z_mt_p.sql_n.sql_time_s(), 1), 0, 16);
        display_v(z_mt_p.time_s, 1, 62, 16, 'N');
    }
    public void set_record_cnt_first_v() {
        set_record_cnt_v(0);
    }
    public void set_record_cnt_v() {
        set_record_cnt_v(1);
    }
    /// <summary>
    /// `sw_ii` = 0 counts from the first cell of the current line and resets both counters to 1.
    /// Otherwise the position inside the form is added. Example: `form_max` 20, page 3, `line_now`
    /// 2, `line_cnt` 4, `column_cnt` 2, `line_occurs` 10 gives 40 + 2 + 3 + 10 = 55.
    /// </summary>
    void set_record_cnt_v(int sw_ii) {
        record_cnt = form_max * (page_now - 1) + line_now;
        if (sw_ii == 0) {
            line_cnt = column_cnt = 1;
        } else {
            record_cnt = record_cnt + (line_cnt - 1) + (column_cnt - 1) * line_occurs;
        }
    }

    /// <summary>
    /// Runs the COLOR section only for DATA, SQL and START steps, with tracing off. It returns 0
    /// for any other step. The step kind, `real_test_s` and the trace switch are restored
    /// afterwards, so changes made inside the section do not carry over.
    /// </summary>
    public int section_color() {
        if (!z_p.e4s_b(now_kind_s, "DATA", "SQL", "START")) {
            return 0;
        }
        string save_now_kind_s = now_kind_s;
        string save_real_test_s = z_p.real_test_s;
        string save_sw_trace_s = z_p.sw_trace_s;
        now_kind_s = "COLOR";
        z_p.sw_trace_s = "0";
        int res_i = section_n.section("COLOR", z_p.at_da(da_etc_a, COLOR_5), 0);
        now_kind_s = save_now_kind_s;
        z_p.real_test_s = save_real_test_s;
        z_p.sw_trace_s = save_sw_trace_s;
        return res_i;
    }
    /// <summary>
    /// Turns a screen position into a form position in place. It returns false when the position
    /// falls outside the scrolled area. Rows above `scroll_y_line_top` are a fixed band and are not
    /// shifted. A row that lands above the top line after the vertical offset is removed is out of
    /// view.
    /// </summary>
    public bool scroll_set_b(ii_zz_l x_ni, ii_zz_l y_ni) {
        if (sw_y_scroll == 1) {
            if (y_ni.i < scroll_y_line_top) {
                return true;
            } else {
                y_ni.i = y_ni.i - scroll_y_offset;
            }
            if (y_ni.i < scroll_y_line_top) {
                return false;
            }
        }

        // Rows at or above `click_set_bottom` are not shifted sideways. Other columns lose the
        // horizontal offset and are rejected past `form_x_max`.
        if (sw_x_scroll == 0 || y_ni.i <= click_set_bottom) {
            return true;
        } else {
            x_ni.i = x_ni.i - scroll_x_offset;
        }
        if (x_ni.i > form_x_max) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the kept value and its cancel mark for this computer and name. The rows are left in
    /// `s_sql_a` for the caller.
    /// </summary>
    public int get_keep(string name_si) {
        return z_mt_p.sql_n.sql_dbo_zzzz_real_test(
                "SELECT SYSTEM_KEEP,Z_CANCEL FROM " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE" + " WHERE SYSTEM_COMPUTER=" + z_mt_p.sql_char_s(z_p.computer_s) + " AND SYSTEM_NAME=" + z_mt_p.sql_nchar_s(name_si)
            );
    }
    public bool set_keep_b(string name_si, string data_si) {
        if (z_p.form_length(name_si) > 30) {
            z_p.err_s = "over (from length(NAME)>30) (!" + name_si + ")";
            return false;
        }
        // Both limits use `form_length`. The value message also shows the name.
        if (z_p.form_length(data_si) > 80) {
            z_p.err_s = "over (from length(VALUE)>80) (!" + name_si + ")";
            return false;
        }
        get_keep(name_si);
        // Any result other than two columns (value and cancel mark) is treated as a missing row
        // and inserted. An existing row is updated with the ADD bookkeeping when its cancel mark
        // is set, and with CHANGE otherwise.
        if (z_p.count_s_i(z_mt_p.sql_n.s_sql_a) != 2) {
            if (z_mt_p.sql_n.sql_dbo_zzzz_real_test("INSERT INTO " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s()
                + "_KEEP_TABLE(" + z_mt_p.z_insert_name_s() + ",SYSTEM_COMPUTER,SYSTEM_NAME,SYSTEM_KEEP)VALUES(" + z_mt_p.z_insert_value_s() + "," + z_mt_p.sql_char_s(z_p.computer_s) + "," + z_mt_p.sql_nchar_s(name_si) + "," + z_mt_p.sql_nchar_s(data_si)
                + ")") != 0) {

                return false;
            }
        } else if (
            z_mt_p.sql_n.sql_dbo_zzzz_real_test(
                "UPDATE " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE SET " + z_mt_p.z_update_s(!z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 1), "") ? "ADD" : "CHANGE", "", "") + ",SYSTEM_KEEP=" + z_mt_p.sql_nchar_s(data_si) + " WHERE SYSTEM_COMPUTER=" + z_mt_p.sql_char_s(z_p.computer_s) + " AND SYSTEM_NAME=" + z_mt_p.sql_nchar_s(name_si)
                + "") != 0) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Evaluates either a single data name or "name op name" with one operator from `COMP_S`, using
    /// integer arithmetic. It fails on a second operator, an unknown name, a non-numeric value,
    /// division by zero or a negative result. `compute` stays 0 unless the whole evaluation
    /// succeeds. Example: A=7, B=2 gives 3 for A/B and fails for B-A (-5).
    /// </summary>
    public bool compute_b(string s_si) {
        int i2_i;
        string[] s_sx = new string[] { "", "" };
        int first_i = 0;
        int second_i = 0;

        compute = 0;

        if ((i2_i = z_p.index3sc_i(s_si, COMP_S, 0)) != -1) {
            if (z_p.index3sc_i(z_p.substring2_s(s_si, i2_i + 1), COMP_S, 0) != -1) {
                z_p.err_s = "only one (" + COMP_S + ")";
                return false;
            }
            s_sx = z_p.split_sx(s_si, z_p.at_s_c(s_si, i2_i));
            if (!get_data_b(w_compute_s_n, w_compute_type_c_n, s_sx[0])) {
                z_p.err_s = "not found (data name) (" + s_sx[0] + ") ";
                return false;
            }
            first_i = z_p.to_int_check(z_p.trim_s(w_compute_s_n.s), '-', 0, 0);
            if (!z_p.return_b) {
                z_p.err_s = "not numeric (" + z_p.trim_s(w_compute_s_n.s) + ")";
                return false;
            }

            if (!get_data_b(w_compute_s_n, w_compute_type_c_n, s_sx[1])) {
                z_p.err_s = "not found (data name) (" + s_sx[1] + ") ";
                return false;
            }
            second_i = z_p.to_int_check(z_p.trim_s(w_compute_s_n.s), '-', 0, 0);
            if (!z_p.return_b) {
                z_p.err_s = "not numeric (" + z_p.trim_s(w_compute_s_n.s) + ")";
                return false;
            }
            if (z_p.at_s_c(s_si, i2_i) == '+') {
                first_i = first_i + second_i;
            } else if (z_p.at_s_c(s_si, i2_i) == '-') {
                first_i = first_i - second_i;
            } else if (z_p.at_s_c(s_si, i2_i) == '*') {
                first_i = first_i * second_i;
            } else if (second_i == 0) {
                z_p.err_s = "zero divide (" + s_si + ")";
                return false;
            } else {
                first_i = first_i / second_i;
            }
        } else {
            if (!get_data_b(w_compute_s_n, w_compute_type_c_n, s_si)) {
                z_p.err_s = "not found (data name) (" + s_si + ") ";
                return false;
            }

            first_i = z_p.to_int_check(z_p.trim_s(w_compute_s_n.s), '-', 0, 0);
            if (!z_p.return_b) {
                z_p.err_s = "not numeric (" + z_p.trim_s(w_compute_s_n.s) + ")";
                return false;
            }
        }

        if (0 > first_i) {
            z_p.err_s = "not plus (" + s_si + "=" + z_p.to_i_s(first_i) + ")";
            return false;
        }
        compute = first_i;
        return true;
    }
    /// <summary>
    /// Runs a section with the given kind, using `da_etc_a` as the current data list and `cnt_ii`
    /// as the count. The previous kind, list and count are restored afterwards. A kind change is
    /// traced once, with the depth of the program stack.
    /// </summary>
    public int section(string kind_si, int cnt_ii) {
        int res_i;
        z_p.t_v(z_p.PR, "section(");

        save_now_kind_s = now_kind_s;
        da_save_now_ap = da_now_ap;
        save_now_cnt = now_cnt;

        now_kind_s = kind_si;
        da_now_ap = da_etc_a;
        now_cnt = cnt_ii;

        if (!z_p.e2s_b(section_nld_kind_s, now_kind_s)) {
            z_mt_p.trace_v(0, "*=(" + z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) + "," + now_kind_s + ")=*");
            section_nld_kind_s = now_kind_s;
        }
        z_p.set_s = !z_p.e2s_b(now_kind_s, "SET") ? "" : "S";
        // Resumes at the position stored by an earlier run, then clears it. `sw_program` = -2
        // stores the current program position and kind so that the next call can resume there.
        res_i = section_n.section(modori_prog);
        modori_prog = 0;
        if (z_p.sw_program == -2) {
            modori_prog = z_p.prog_n.i;
            modori_now_kind_s = kind_si;
        }

        now_kind_s = save_now_kind_s;
        da_now_ap = da_save_now_ap;
        now_cnt = save_now_cnt;

        z_p.t_v(z_p.PR, "section)");
        return res_i;
    }
    public void set_line_column_v() {
        line = line_start + line_offset * (line_cnt - 1);
        column = column_offset * (column_cnt - 1);
    }


    /// <summary>
    /// Initialises the switches and fixed data, then checks the version values stored in the fixed
    /// data. VERSION1 must match exactly. VERSION2 may be lower but not higher than the runtime's
    /// value, and four listed jobs are exempt from that check.
    /// </summary>
    public bool read_etc_b() {
        z_p.t_v(z_p.PR2, "read_etc_b(");
        int i2_i;

        find_name_i = 0;
        i2_i = 0;
        if (!z_mt_p.init_sw_b()) {
            return false;
        }
        if (!z_mt_p.init_fix_b()) {
            return false;
        }

        if (!find_name_b("ZZZZZZ_VERSION1", z_p.da_fix_a)) {
            z_p.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
            return false;
        }
        i2_i = z_p.to_int_check(da_find_name_data_p.data_s, '+', 0, 0);
        if (!z_p.return_b) {
            z_p.err_s = "not numeric (@ZZZZZZ_VERSION1)";
            return false;
        }
        if (i2_i != z_p.version_n.VERSION1) {
            z_p.err_s = "not e (@ZZZZZZ_VERSION1(" + z_p.to_i_s(i2_i) + ") != " + z_p.to_i_s(z_p.version_n.VERSION1) + ")";
            return false;
        }

        if (!z_p.e5s_b(z_p.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137")) {
            if (!find_name_b("ZZZZZZ_VERSION2", z_p.da_fix_a)) {
                z_p.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
                return false;
            }
            i2_i = z_p.to_int_check(da_find_name_data_p.data_s, '+', 0, 0);
            if (!z_p.return_b) {
                z_p.err_s = "not numeric (@ZZZZZZ_VERSION2)";
                return false;
            }
            if (i2_i > z_p.version_n.VERSION2) {
                z_p.err_s = "over (version) (@ZZZZZZ_VERSION2(" + z_p.to_i_s(i2_i) + ") > " + z_p.to_i_s(z_p.version_n.VERSION2) + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
                return false;
            }
        }

        return true;
    }
}

/// <summary>
/// Stack of program steps. The first step is created with the list, and the newest step is always
/// mirrored in `z_mt_p.program_p`.
/// </summary>
public class ii_program_list_l {
    ii_z_l z_p;
    ii_z_mt_l z_mt_p;
    public ArrayList pr_a = new ArrayList();
    public ii_program_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_p = z_ni;
        z_mt_p = z_mt_ni;
        add_last_v();
    }
    /// <summary>
    /// Before the top step is removed, both read and write channels of `program_p` are closed,
    /// along with any serial ports. Mouse painting is reset and socket receiving is cancelled. The
    /// step below then becomes current, or null when the list is empty.
    /// </summary>
    public void del_last_v() {

        if (0 < z_p.count_pr_i(pr_a)) {
            for (int i = 0; 2 > i; i++) {
                z_mt_p.program_p.read_nx[i].read_close_v();
                z_mt_p.program_p.write_nx[i].write_close_v();
                if (z_mt_p.program_p.serialport_nx[i] != null) {
                    z_mt_p.program_p.serialport_nx[i].close_v();
                }
                z_mt_p.program_p.serialport_nx[i] = null;
            }
            z_p.remove_pr_v(pr_a, z_p.count_pr_i(pr_a) - 1);
            z_mt_p.mouse_paint_p = null;
            z_mt_p.socket_n.receive_cancel();
        }
        z_mt_p.program_p = (0 >= z_p.count_pr_i(pr_a)) ? null : z_p.at_pr(pr_a, z_p.count_pr_i(pr_a) - 1);
    }
    public void add_last_v() {
        // The new step gets the previous top step as its parent, or null for the first one. It
        // then becomes current.
        z_mt_p.program_p = z_p.add_pr(pr_a, new ii_program_l(z_p, z_mt_p, (0 >= z_p.count_pr_i(pr_a)) ? null : z_p.at_pr(pr_a, z_p.count_pr_i(pr_a) - 1)));

        z_mt_p.mouse_paint_p = null;
        z_mt_p.socket_n.receive_cancel();
    }
}
