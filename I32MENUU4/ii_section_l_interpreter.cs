using System.Collections;

// the statement interpreter: runs the statements WORD{operand}{operand}..; of a section
public partial class ii_section_l {
    private readonly string[] FLOW_SX = {"CONTINUE_IF", "CONTINUE", "SKIP", "IF", "IF_ERROR"}; // sw_continue = index - 1
    private readonly string[] REPLACE_SX = {"REPLACE_ALL", "REPLACE_ALL2", "REPLACE_PART", "REPLACE_PART2", "REPLACE_PART_ADD", "REPLACE_PART_ADD2", "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", "REPLACE_PART_CANCEL"};
    private ArrayList s_repeat_a = null;
    private string repeat_at_s = ""; // the SQL_REPEAT statement whose rows s_repeat_a holds (its place and its section)
    private int repeat_i = 0;

    public int section(string kind_si, ii_data_l data_ni, int prog_i) {
        z_p.t_v(z_p.SE, "section(");
        int k, at_i = 0;
        string[] o_sx = new string[7];
        in_kind_s = kind_si;
        in_data_n = data_ni;
        usr_s = z_p.inp_out_s;
        sw_continue = CONTINUE_NORMAL_0;
        if (z_p.e2s_b(kind_si, "CLICK")) z_p.sw_click_b = false;
        string prog_s = z_p.prog_s_n.s = z_p.e2s_b(kind_si, "CLICK") ? data_ni.click_s : z_p.e2s_b(kind_si, "INPUT") ? data_ni.input_s : data_ni.section1_s + z_p.new_line_s() + data_ni.section2_s;
        z_p.prog_n.i = prog_i;
        sw = LOOP_2;
        while (true) {
            if (sw <= SKIP_LOOP_1) { // pass over the operands of a statement not to run
                while (next_operand_b()) z_p.prog_skip_b("}");
                sw = LOOP_2;
            }
            if (sw <= LOOP_2) { // next statement word
                while (z_p.length(prog_s) > z_p.prog_n.i && (' ' >= z_p.at_s_c(prog_s, z_p.prog_n.i) || ';' == z_p.at_s_c(prog_s, z_p.prog_n.i))) z_p.prog_n.i++;
                if (z_p.length(prog_s) <= z_p.prog_n.i) {
                    sw = RETURN0_29;
                    continue;
                }
                at_i = k = z_p.prog_n.i;
                while (z_p.length(prog_s) > z_p.prog_n.i && (z_p.is_letter_b(z_p.at_s_c(prog_s, z_p.prog_n.i)) || z_p.is_digit_b(z_p.at_s_c(prog_s, z_p.prog_n.i)) || '_' == z_p.at_s_c(prog_s, z_p.prog_n.i))) z_p.prog_n.i++;
                w_cmd_s_n.s = z_p.substring3_s(prog_s, k, z_p.prog_n.i - k);
                cmd2_s = z_p.upper_s(w_cmd_s_n.s);
                prog_cmd = z_p.index2sx_i(FLOW_SX, cmd2_s) - 1; // -2 = not a flow word
                sw_counter_b = false;
                sw = IF_NOT_CHECK_5;
            }
            if (sw <= COUNTER_SET_3) { // the statement set the counter: the next counter
                if (0 == counter_now_i()) {
                    if (CONTINUE_IF_M1 == sw_continue) {
                        sw = RETURN1_28;
                        continue;
                    }
                    if (IF_ERROR_3 == sw_continue) {
                        z_p.err_s = cmd2_s + "{" + w_prog_edit_org_s_n.s + "}";
                        sw = ERR_26;
                        continue;
                    }
                } else if (CONTINUE_NORMAL_0 >= prog_cmd && -2 != prog_cmd) z_p.prog_n.i = 0; // CONTINUE..: again from the top
            }
            if (sw <= COUNTER_NOT_SET_4) {
                sw = LOOP_2;
                continue;
            }
            if (sw <= IF_NOT_CHECK_5) { // the current counter, the operands, the word
                if (-2 == prog_cmd) {
                    k = (0 == counter_now_i() && SKIP_NORMAL_1 <= sw_continue) ? SKIP_LOOP_1 : 0;
                    if (SKIP_IF_2 == sw_continue) sw_continue = CONTINUE_NORMAL_0;
                    if (SKIP_LOOP_1 == k) {
                        sw = SKIP_LOOP_1;
                        continue;
                    }
                }
                for (k = 0; 7 > k; k++) o_sx[k] = "";
                for (k = 0; 7 > k && (0 == k || next_operand_b()); k++) {
                    if (!prog_edit2_b()) {
                        sw = ABORT_24;
                        break;
                    }
                    o_sx[k] = edit_s;
                }
                if (ABORT_24 == sw) continue;
                opt1_s = o_sx[0]; opt2_s = o_sx[1]; opt3_s = o_sx[2]; opt4_s = o_sx[3]; opt5_s = o_sx[4]; opt6_s = o_sx[5]; opt7_s = o_sx[6];
                opt1_sx_v();
                edit = 0;
                rc = 0;
                sw = CHECK_RC_10;
                if (z_p.e2s_b(cmd2_s, "SET")) set_set_b(true);
                else if (-2 != prog_cmd) {
                    sw_continue = prog_cmd;
                    sw_counter_b = true;
                    set_set_b(false);
                } else if (z_p.e2s_b(cmd2_s, "RETURN")) sw = RETURN0_29;
                else if (z_p.e2s_b(cmd2_s, "COMPUTE")) rc = compute(0);
                else if (z_p.e3s_b(cmd2_s, "READ1", "READ2")) {
                    if (!need_b(1)) continue;
                    ii_read_l read_ni = z_mt_p.program_p.read_nx[z_p.ends_with_b(cmd2_s, "1") ? 0 : 1];
                    if (!z_p.e2s_b(read_ni.read_file_s, sx_s(0))) {
                        read_ni.read_close_v();
                        if (!read_ni.open_b(sx_s(0), sx_s(1))) rc = 5;
                    }
                    if (0 == rc) rc = read(read_ni);
                    if (0 == rc) z_mt_p.program_p.program_read_data_s = read_ni.read_data_s;
                    if (1 >= rc) rc = counter_i(0 == rc);
                } else if (z_p.e3s_b(cmd2_s, "WRITE1", "WRITE2")) {
                    if (!need_b(1)) continue;
                    ii_write_l write_ni = z_mt_p.program_p.write_nx[z_p.ends_with_b(cmd2_s, "1") ? 0 : 1];
                    if (!z_p.e2s_b(write_ni.write_file_s, sx_s(0))) {
                        write_ni.write_close_v();
                        if (!write_ni.open_b(sx_s(0), sx_s(1), sx_s(2))) rc = 5;
                    }
                    if (0 == rc) rc = write(write_ni);
                } else if (z_p.e2s_b(cmd2_s, "OUTPUT")) rc = output();
                else if (z_p.e2s_b(cmd2_s, "OUTPUT_CLEAR")) rc = output_clear_v();
                else if (z_p.e2s_b(cmd2_s, "INSERT")) {
                    if (!need_b(2)) continue;
                    rc = insert(opt1_s, opt2_s);
                } else if (z_p.e5s_b(cmd2_s, "SQL_SET", "SQL1", "SQL2", "SQL_REPEAT")) {
                    k = z_p.e2s_b(cmd2_s, "SQL_SET") ? 4 : z_p.e2s_b(cmd2_s, "SQL1") ? 1 : z_p.e2s_b(cmd2_s, "SQL2") ? 2 : 5;
                    if (!z_p.e2s_b(opt1_s, "") && (5 != k || null == s_repeat_a || !z_p.e2s_b(repeat_at_s, z_p.to_i_s(at_i) + prog_s))) {
                        if (0 != z_mt_p.sql_n.sql_usr2(opt1_s, usr_s)) rc = 5;
                        else {
                            z_mt_p.program_p.sql_record_cnt_ix[k] = z_p.db_record_cnt;
                            z_mt_p.program_p.sql_column_cnt_ix[k] = z_p.db_column_cnt;
                            if (5 == k) {
                                s_repeat_a = new ArrayList(z_mt_p.sql_n.s_sql_a);
                                repeat_at_s = z_p.to_i_s(at_i) + prog_s;
                                repeat_i = 0;
                            } else rc = set_names_i(z_mt_p.sql_n.s_sql_a, 0);
                        }
                    }
                    if (5 == k && 0 == rc) sw = SQL_NEXT_8;
                } else if (z_p.e2s_b(cmd2_s, "SQL_FILE")) {
                    if (!need_b(2)) continue;
                    add_ot_s = z_p.trim_s(z_p.split_sx(shift_comma_s(opt2_s, 1), ',')[0]); // the second field alone: OT or ADD
                    encode_s = shift_comma_s(opt2_s, 2);
                    if (0 != z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE", z_p.real_test_s, usr_s, "", opt1_s, z_p.split_sx(opt2_s, ',')[0], add_ot_s, encode_s, "")) rc = 5;
                    z_mt_p.program_p.file_record_cnt = z_p.db_record_cnt;
                    z_mt_p.program_p.file_column_cnt = z_p.db_column_cnt;
                } else if (z_p.e3s_b(cmd2_s, "PROGRAM", "PROGRAM2")) {
                    if (!need_b(1)) continue;
                    sw_e_program_b = -1 != z_p.index2c_i(z_p.upper_s(opt1_s), 'E');
                    sw_p_program_b = -1 != z_p.index2c_i(z_p.upper_s(opt1_s), 'P');
                    sw_n_program_b = -1 != z_p.index2c_i(z_p.upper_s(opt1_s), 'N');
                    sw_data_b = !z_p.e2s_b(opt2_s, "");
                    z_p.clear_s_v(s_work_key_a);
                    z_p.clear_s_v(s_key_a);
                    z_p.clear_s_v(s_work_data_a);
                    z_p.clear_s_v(s_data_a);
                    if (!sw_data_b) z_p.add_s(s_work_data_a, "");
                    if (sw_data_b && !split_data_b(s_work_data_a, s_data_a, opt2_s) || !z_p.e2s_b(opt4_s, "") && !split_data_b(s_work_key_a, s_key_a, opt4_s)) rc = 9;
                    else rc = program(opt1_s, opt2_s, opt3_s, opt4_s, opt5_s);
                } else if (-1 != z_p.index2sx_i(REPLACE_SX, cmd2_s)) rc = replace(opt1_s, opt2_s, opt3_s, opt4_s, opt5_s, opt6_s);
                else if (z_p.e3s_b(cmd2_s, "ICHART", "IPRINT")) ichart_iprint_v(sx_s(0), sx_s(1), sx_s(2), shift_comma_s(opt1_s, 3));
                else if (z_p.e3s_b(cmd2_s, "EXIT", "EXIT2")) {
                    if (!need_b(1)) continue;
                    if (!z_mt_p.program_p.exit_b(opt1_s, cmd2_s)) rc = 9;
                    else {
                        z_mt_p.sw_exit = z_p.e2s_b(cmd2_s, "EXIT") ? 1 : 2;
                        sw = RETURN0_29;
                    }
                } else if (z_p.e4s_b(cmd2_s, "SERVER_GET", "SERVER_PUT", "SERVER_BAT")) {
                    if (!need_b(1)) continue;
                    sw = SERVER_PROG_6;
                } else if (z_p.e3s_b(cmd2_s, "XML", "JSON")) {
                    if (!need_b(2)) continue;
                    ii_xml_json_l xm_n = new ii_xml_json_l(z_p, opt1_s, z_p.e2s_b(cmd2_s, "XML") ? 0 : 1);
                    string[] name_sx = z_p.split_sx(edit_s, ',');
                    for (k = 0; z_p.count_sx_i(name_sx) > k; k++) xm_n.xml_json_data_v(z_p.trim_s(name_sx[k]));
                    z_p.add_v(z_p.e2s_b(cmd2_s, "XML") ? z_mt_p.program_p.xm_xml_a : z_mt_p.program_p.xm_json_a, xm_n);
                    if (0 != xm_n.xml_json_run()) rc = 5;
                    else rc = set_names_i(xm_n.s_xml_json_data_a, 0);
                } else if (z_p.e2s_b(cmd2_s, "URL")) rc = new ii_url_l(z_p, z_mt_p).url(opt1_s, opt2_s, opt3_s, opt4_s, z_p.upper_s(opt5_s));
                else if (z_p.e2s_b(cmd2_s, "ZIP")) {
                    if (!need_b(1)) continue;
                    rc = new ii_zip_l(z_p).zip(opt1_s);
                } else if (z_p.e3s_b(cmd2_s, "DIR", "DIR_DIR")) {
                    if (!need_b(2)) continue;
                    ii_dir_l dir_ni = z_p.e2s_b(cmd2_s, "DIR") ? z_mt_p.program_p.dir_n : z_mt_p.program_p.dir_dir_n;
                    if (null == dir_ni) {
                        dir_ni = new ii_dir_l(z_p);
                        if (!dir_ni.open_b(opt1_s, z_p.e2s_b(cmd2_s, "DIR") ? 'F' : 'D')) rc = 5;
                    }
                    if (0 == rc && dir_ni.next_b()) {
                        ArrayList s_a = new ArrayList();
                        z_p.add_s(s_a, dir_ni.dir_file_s);
                        z_p.add_s(s_a, dir_ni.last_write_time_s);
                        if (0 == (rc = set_names_i(s_a, 0))) rc = counter_i(true);
                    } else {
                        if (0 == rc) rc = counter_i(false);
                        dir_ni = null;
                    }
                    if (z_p.e2s_b(cmd2_s, "DIR")) z_mt_p.program_p.dir_n = dir_ni;
                    else z_mt_p.program_p.dir_dir_n = dir_ni;
                } else if (z_p.e2s_b(cmd2_s, "SERIALPORT")) {
                    if (!need_b(2)) continue;
                    k = z_p.e2s_b(opt1_s, "2") ? 1 : 0;
                    if (null == z_mt_p.program_p.serialport_nx[k]) {
                        z_mt_p.program_p.serialport_nx[k] = new ii_serialport_l(z_p);
                        if (!z_mt_p.program_p.serialport_nx[k].open_b(opt2_s, opt3_s)) {
                            z_mt_p.program_p.serialport_nx[k] = null;
                            rc = 5;
                        }
                    }
                    if (0 == rc && !z_p.e2s_b(opt4_s, "") && !z_mt_p.program_p.serialport_nx[k].write_b(opt4_s)) rc = 5;
                    if (0 == rc && !z_p.e2s_b(opt5_s, "")) {
                        if (!w_set_name_b(opt5_s)) rc = 9;
                        else if (0 == (rc = z_mt_p.program_p.serialport_nx[k].read(w_data_n.length1))) rc = w_set_data(z_mt_p.program_p.serialport_nx[k].data_s);
                    }
                } else if (z_p.e2s_b(cmd2_s, "SEND")) {
                    if (!need_b(1)) continue;
                    rc = z_mt_p.socket_n.send(opt1_s, opt2_s, opt3_s);
                } else if (z_p.e2s_b(cmd2_s, "RECEIVE")) rc = z_p.e2s_b(opt1_s, "") ? z_mt_p.socket_n.receive_cancel() : z_mt_p.socket_n.receive(opt1_s, z_mt_p);
                else if (z_p.e2s_b(cmd2_s, "COPY_FILE")) {
                    if (!need_b(2)) continue;
                    rc = z_p.copy_file_b(opt1_s, opt2_s, cmd2_s) ? 0 : 5;
                } else if (z_p.e2s_b(cmd2_s, "RENAME_FILE")) {
                    if (!need_b(2)) continue;
                    rc = z_p.rename_file_b(opt1_s, opt2_s, cmd2_s) ? 0 : 5;
                } else if (z_p.e2s_b(cmd2_s, "DELETE_DIR")) {
                    if (!need_b(1)) continue;
                    rc = z_p.delete_dir_b(opt1_s, cmd2_s) ? 0 : 5;
                } else if (z_p.e2s_b(cmd2_s, "MAKE_DIRECTORY")) {
                    if (!need_b(1)) continue;
                    rc = z_p.make_directory_b(opt1_s, cmd2_s) ? 0 : 5;
                } else if (z_p.e2s_b(cmd2_s, "PROCESS")) {
                    if (!need_b(1)) continue;
                    rc = z_p.process(opt1_s, opt2_s, true);
                } else if (z_p.e2s_b(cmd2_s, "PROGRAM_NEXT")) {
                    z_p.sw_program = -2;
                    sw = RETURN_RETURN_30;
                } else sw = ABORT_CMD_20;
            }
            if (sw <= SERVER_PROG_6) {
                rc = z_mt_p.socket_n.client(cmd2_s, opt1_s, opt2_s, z_mt_p);
                sw = CHECK_RC_10;
            }
            if (sw <= SQL_NEXT_8) { // the next row of SQL_REPEAT
                if (repeat_i < z_mt_p.program_p.sql_record_cnt_ix[5]) {
                    if (0 == (rc = set_names_i(s_repeat_a, repeat_i++ * z_mt_p.program_p.sql_column_cnt_ix[5]))) rc = counter_i(true);
                } else {
                    s_repeat_a = null;
                    rc = counter_i(false);
                }
                sw = CHECK_RC_10;
            }
            if (sw <= CHECK_RC_10) {
                if (0 == rc) sw = CONTINUE_17;
                else if (9 == rc) sw = ABORT_PROGRAM_19;
                else sw = ERR_26;
            }
            if (sw <= ERROR_OPT5_NULL_15) {
                z_p.err_s = "option" + z_p.to_i_s(sw - CHECK_RC_10) + " is null (" + w_cmd_s_n.s + ")";
                sw = ABORT_24;
            }
            if (sw <= CONTINUE_17) {
                sw = sw_counter_b ? COUNTER_SET_3 : COUNTER_NOT_SET_4;
                continue;
            }
            if (sw <= ABORT_SET_18) z_p.err_s = "not use (not file-job) \"" + z_p.upper_s(w1_s_n.s) + "\"";
            if (sw <= ABORT_PROGRAM_19) sw = ABORT_24;
            if (sw <= ABORT_CMD_20) z_p.err_s = "bad (command) \"" + w_cmd_s_n.s + "\"";
            if (sw <= ABORT2_25) {
                z_mt_p.sw_err = z_p.SW_ABORT_9;
                sw = RETURN1_28;
            }
            if (sw <= ERR_26) {
                z_mt_p.sw_err = z_p.SW_ERROR_5;
                sw = RETURN1_28;
            }
            if (sw <= RETURN1_28) {
                z_p.t_v(z_p.SE, "section)1");
                return 1;
            }
            z_p.t_v(z_p.SE, "section)2");
            return 0; // RETURN0_29, RETURN_RETURN_30 (z_p.prog_n.i after the statement)
        }
    }
    private int counter_now_i() {
        return z_p.to_int1s_i(z_p.at_da(z_p.da_common_a, 0).data_s);
    }
    private int counter_i(bool b_bi) {
        w_set_name_b("_COUNTER");
        return w_set_data(b_bi ? "1" : "0");
    }
    private bool need_b(int n_ii) {
        string[] s_sx = {opt1_s, opt2_s, opt3_s};
        for (int i = 0; n_ii > i; i++) {
            if (z_p.e2s_b(s_sx[i], "")) {
                sw = ERROR_OPT1_NULL_11 + i;
                return false;
            }
        }
        return true;
    }
    private string sx_s(int i_ii) {
        return z_p.count_sx_i(opt1_sx) > i_ii ? z_p.trim_s(opt1_sx[i_ii]) : "";
    }
    private int set_names_i(ArrayList s_ai, int i_ii) {
        for (;; i_ii++) {
            if (!edit_word_b(w_s_n, ",}")) return 9;
            if (!z_p.e2s_b(w_s_n.s, "")) {
                if (!w_set_name_b(w_s_n.s)) return 9;
                if (0 != w_set_data(z_p.at_s(s_ai, i_ii))) return 9;
            }
            if ('}' == edit_c) return 0;
        }
    }
}
