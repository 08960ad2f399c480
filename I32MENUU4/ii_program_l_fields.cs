/*
 * Holds the working state of ii_program_l as public and private counters, strings, lists, helper
 * objects and integer code constants, and sets that state to a known start in the constructor. The
 * constructor stores the two shared objects first and builds every owned helper from them. It then
 * creates the working lists, seven control entries and one data and one set entry, blanks the
 * string fields and copies the menu permission into the three permission strings. _pmx_s
 * normalises a name, a real/test word and an input/output word before passing them with a
 * permission and part to db_n.db_s, and _pmx_wp_s calls it with the job's current settings.
 * repeat_set_b reads a comma-separated repeat maximum and start count from the program text,
 * writing into sx, repeat_set_max and repeat_set_cnt.
 */
using System.IO.Compression;
using System.Xml.Serialization;
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Management;
using NpgsqlTypes;

public partial class ii_program_l
{
    public string set_data_data_s;
    public char set_data_type_c;
    public int find_name_i;
    public string find_name_kind_s;
    /// <summary>
    /// repeat_set_b overwrites this array with its comma-split parts, so its contents last only
    /// until the next split.
    /// </summary>
    string[] sx;
    string[] o_insert_update_sx;
    /// <summary>
    /// START_0 and PERSON_0 share the value 0, so a code from this line cannot be told apart from
    /// the other by value alone.
    /// </summary>
    public readonly int START_0 = 0, PERSON_0 = 0, PASSWORD_1 = 1;
    /// <summary>
    /// Indexes into da_etc_a: the constructor adds one entry for each value from BEGIN_0 to
    /// JUDGE_6, seven in all, so these are the only valid positions in that list.
    /// </summary>
    public readonly int BEGIN_0 = 0, STOP_BEFORE_1 = 1, STOP_AFTER_2 = 2, END_3 = 3, SQL_4 = 4, COLOR_5 = 5, JUDGE_6 = 6;
    /// <summary>
    /// Loop counters kept as fields, not locals; the constructor's loop uses i, so a method looping
    /// on i that calls another method doing the same will see i changed under it.
    /// </summary>
    int i, j;
    string section_nld_kind_s;
    string sql_select_s;
    public string find_char_s;
    public string find_char_not_s;
    public string find_char_last_s;
    public string find_char_last_not_s;
    public string find_count_s;
    public string find_repeat_s;
    public string find_string_s;
    public string find_string_not_s;
    public string find_string_last_s;
    public string find_string_last_not_s;
    public string restore_db_s;
    public string o_into_s;
    public string o_sql_s;
    public string o_where_s;
    public string continue_s;
    public string and_space_s;
    public string variable_s;
    public string program_read_data_s;
    public string[] text_sx;
    public string[] opt_org_sx;
    public string[] o_table_sx;
    public bool sw_esc_b;
    public bool sw_click_program_b;
    public bool sw_resize_b;
    public bool sw_set_input_b;
    public bool sw_set_key_input_b;
    public bool sw_security_b;
    public bool sw_text_b;
    public int rc;
    public int save_now_cnt;
    public int now_cnt;
    public int exit_cnt;
    public int click_now_cnt;
    public int keyboard_cnt;
    public int keyboard_start_cnt;
    public int sw_program_next;
    public int sw_x_scroll;
    public int scroll_x_offset;
    public int scroll_x_offset_now;
    public int scroll_y_offset;
    public int scroll_y_offset_now;
    public int scroll_cnt;
    public int data_input_end_cnt;
    public int set_input_end_cnt;
    public int set_input_start;
    public int click_set_top;
    public int click_set_bottom;
    public int click_data_top;
    public int click_data_bottom;
    public int form_max;
    public int form_x_max;
    public int form_y_max;
    public int form_right_max;
    public int line_cnt;
    public int click_line_cnt;
    public int line_max;
    public int line_default;
    public int line_start;
    public int line_occurs;
    public int line_offset;
    public int column_cnt;
    public int click_column_cnt;
    public int column_max;
    public int column_occurs;
    public int cancel;
    public int data_key_cnt;
    public int form_column_offset;
    public int column_offset;
    public int scroll_cnt_start;
    public int scroll_cnt_max;
    public int scroll_x_line_top;
    public int scroll_y_line_top;
    public int sw_y_scroll;
    public int page_now;
    public int page_max;
    public int sw_msg;
    public int skip_cnt;
    public int line_now;
    public int record_cnt;
    public int record_start_cnt;
    public int y_maximum;
    public int y_largechange;
    public int file_record_cnt;
    public int file_column_cnt;
    public int sql_limit_org;
    public int order_count;
    public int output_record_cnt;
    public int output_column_cnt;
    public int random_i;
    public int split_char_count;
    public int split_form_count;

    /// <summary>
    /// The constructor gives the first three of these arrays six slots each, so their valid indexes
    /// are 0 to 5.
    /// </summary>
    public int[] sql_record_cnt_ix;
    public int[] sql_cnt_ix;
    public int[] sql_column_cnt_ix;
    public int[] sw_sql_ix;
    public string save_now_kind_s;
    public string now_kind_s;
    public string program_s;
    public string wmi_s;
    public string drive_free_s;
    public string drive_type_s;
    public string code_s;
    public string date_s;
    public string date_good_s;
    public string date_time_good_s;
    public string code39_s;
    public string digit11_s;
    public string jan_s;
    public string full_size_s;
    public string login_password_s;
    public string login_id_s;
    public string page_s;
    public string table_s;
    public string table_alias_s;
    public string table_edit_s;
    public string program_name_key_s;
    public string program_name_key_sep_s;
    public string program_name_data_s;
    public string program_name_data_sep_s;
    public string data_all_s;
    public string data_all_sql_s;
    public string edit_s;
    public string date_time_s;
    public string edit_error_s;
    public string having_s;
    public string environment_s;
    public string space_s;
    public string space_erase_s;
    public string next_s;
    public string where_and_s;
    public string order_by_s;
    public string group_by_s;
    public string cube_rollup_s;
    public string program_permission_s;
    public string upper_s;
    public string lower_s;
    public string o_o_s;
    public string arg_s;
    public string sql_permission_s;
    public string job_permission_s;
    public string job_permission_default_s;
    public string job_part_s;
    public string join_cmd_s;
    public string join_table_s;
    public string join_key_s;
    public string join_on_s;
    public string modori_now_kind_s;
    public string url_s;
    public string url_decode_s;
    public string url_encode_s;
    public string url_encode_decode_s;
    public ii_data_l da_set_data_data_p, da_find_name_data_p;

    /// <summary>
    /// Eleven ii_zz_l work objects created with each instance, so every ii_program_l owns its own
    /// set rather than sharing them.
    /// </summary>
    ii_zz_l w_name_name_n = new ii_zz_l(), w_name2_name_n = new ii_zz_l(),  w_name_copy_s_n = new ii_zz_l(),  w_s_n = new ii_zz_l(),  w_data_dummy_s_n = new ii_zz_l(),  w_compute_s_n = new ii_zz_l(),  w_compute_type_c_n = new ii_zz_l(), w_sya_n = new ii_zz_l(),  w_at_n = new ii_zz_l(),  w_ast_n = new ii_zz_l(),  w_amp_n = new ii_zz_l();

    /// <summary>
    /// Three names (START, PERSON, PASSWORD) followed by the seven names whose positions in
    /// da_etc_a are BEGIN_0 through JUDGE_6, in the same order.
    /// </summary>
    readonly string[] CONTROL_SX = new string[] { "START", "PERSON", "PASSWORD", "BEGIN", "STOP_BEFORE", "STOP_AFTER", "END", "SQL", "COLOR", "JUDGE" };

    /// <summary>
    /// The constructor allocates 32 slots, one for each C_ constant from C_0 to C_CUBE_31; a
    /// constant above 31 would fall outside the array.
    /// </summary>
    public int [] CONTROL_IX;
    public readonly int C_0 = 0;
    public readonly int C_1 = 1, C_2 = 2, C_3 = 3, C_BEGIN_ENTER_4 = 4, C_ERROR_5 = 5, C_ERROR_SQL_6 = 6, C_IF_ERROR_7 = 7, C_JUDGE_8 = 8, C_MAX_9 = 9, C_PROGRAM_10 = 10, C_PROGRAM_ERROR_11 = 11, C_PROGRAM_TEST_12 = 12, C_SAME_13 = 13, C_SCROLL_14 = 14, C_SMTP_15 = 15, C_SQL_DBO_16 = 16, C_SQL_D_17 = 17, C_SQL_OUT_18 = 18, C_SQL_O_19 = 19, C_SQL_LOGIN_20 = 20, C_SQL_TEST_21 = 21, C_WIDTH_22 = 22, C_HIGH_23 = 23, C_2_KEY_24 = 24, C_1_TABLE_25 = 25, C_1_PROGRAM_26 = 26, C_2_PROGRAM_27 = 27, C_3_PROGRAM_28 = 28, C_RESTORE_DB_29 = 29, C_ROLLUP_30 = 30, C_CUBE_31 = 31;

    public ii_paint_list_l paint_list_n;

    public ArrayList da_set_a, da_data_a, da_work_a, da_etc_a;
    public ArrayList da_form_data_a;
    public ii_data_l da_data_p, da_now_p;
    public ArrayList da_save_now_ap, da_now_ap, da_table_a;
    ArrayList i_copy_end_a, i_copy_save_a;
    public ArrayList i_name_start_a, i_name_end_a, i_msg_a;
    public ArrayList s_form_a;

    public ArrayList s_Font_s_name_a;
    public ArrayList s_sql0_a, s_sql1_a, s_sql2_a, s_sql3_a, s_name_a, s_join_alias_my_a, s_join_alias_other_a, s_join_key_my_a, s_join_key_othor_a, s_join_a, s_keep_table_a, s_keep_alias_a;
    public ArrayList xm_xml_a, xm_json_a;

    public ii_section_l section_n;
    /// <summary>
    /// The constructor fills both reader and both writer slots; serialport_nx gets two slots but no
    /// port objects, so both are null after construction.
    /// </summary>
    public ii_read_l [] read_nx;
    public ii_write_l [] write_nx;
    public ii_serialport_l [] serialport_nx;
    public ii_dir_l dir_n,dir_dir_n;

    ii_z_l z_p;
    ii_z_mt_l z_mt_p;

    ii_data_l da_work_section_p;
    ii_data_l da_work_data_p;

    int modori_prog;
    string cmd_s, seq_s;
    public ii_data_l msg_data_n;
    int sw_data, sw_comment, sw_comment2, name_start, name2_start, repeat_start, repeat_max, repeat_cnt, repeat2_start, repeat2_max, repeat2_cnt, repeat0_start, repeat0_max, repeat0_cnt, program_cnt;
    public int column,begin_line,line,record_max;

    public string sel_s, sel_test_s;
    int sw_data_save;
    int repeat_set_max, repeat_set_cnt;
    readonly int SW_WORK_3 = 3, SW_NON_0 = 0, SW_BEGIN_END_8 = 8, SW_ETC_9 = 9;
    int sw_tran;
    int exit2_cnt;
    Keys modori_keys;
    bool sw_data_first_b;
    public ii_keyboard_l keyboard_n;

    int sw_caret_keep;
    int sw_form;
    int form_occurs_start;
    int set_start;
    int data_start;
    int program_no;
    int record_limit, record_down_limit;

    string sql_s, foreign_s;
    /// <summary>
    /// The three SW_ codes here share no value with those on the SW_WORK_3 line, while the step
    /// codes from SECTION_1 to KEYBORD_17 are a separate numbering that reuses 1, 2 and 5.
    /// </summary>
    readonly int SW_DATA_1 = 1, SW_SET_2 = 2, SW_START_5 = 5, SECTION_1 = 1, MODORI_SECTION_2 = 2, SECTION_SKIP_3 = 3, NOT_SECTUIN_4 = 4, FIRST_5 = 5, MODORI_STOP_TEST_6 = 6, TEST_SKIP_7 = 7, MODORI_STOP_REAL_8 = 8, REAL_SKIP_9 = 9, PROGRAM_SKIP_10 = 10, CANCEL_DATA_11 = 11, INPUT_START_12 = 12, SET_CANCEL_START_13 = 13, KEYBORD_START_14 = 14, KEYBORD_NONE_15 = 15, RE_ENTER_16 = 16, KEYBORD_17 = 17;
    /// <summary>
    /// Three characters with 'M' at index 2, the position _pmx_s tests before deciding whether to
    /// add an underscore.
    /// </summary>
    readonly string PM_S = "_PM";
    /// <summary>
    /// Values repeat between the two groups on this line (MODORI_STOP_BEFORE_1 and NEXT_1 are both
    /// 1), so a stored code means something only within the group it came from.
    /// </summary>
    readonly int MODORI_STOP_BEFORE_1 = 1, STOP_BEFORE_SKIP_2 = 2, STOP = 3, MODORI_STOP_AFTER_4 = 4, STOP_AFTER_SKIP = 5, ERR_MSG_6 = 6, ERR_7 = 7, NEXT_1 = 1, SKIP_2 = 2, SET_DATA_DATA_OK_3 = 3, SET_DATA_4 = 4, SET_PLUS_NULL_5 = 5, SET_NULL_6 = 6, SET_OK_7 = 7, OK_8 = 8;
    readonly string COMP_S="__COMP";
    /// <summary>
    /// Holds the result of compute_b; repeat_set_b reads it right after each successful call.
    /// </summary>
    int compute;
    /// <summary>
    /// z_p and z_mt_p are stored first because each helper created below is built from them.
    /// </summary>
    public ii_program_l(ii_z_l z_pi, ii_z_mt_l z_mt_pi, ii_program_l program_pi)
    {
        z_p = z_pi;
        z_mt_p = z_mt_pi;
        section_n = new ii_section_l(z_p, z_mt_p);
        keyboard_n = new ii_keyboard_l(z_p, z_mt_p);
        paint_list_n = new ii_paint_list_l(z_p, z_mt_p);
        msg_data_n = new ii_data_l(z_p);
        msg_data_n.length0 = 80; // the message line (display_page_v pads to 80 columns)
        sw_msg = -1; // no message of the language file yet (main_v shows it when not -1)
        read_nx = new ii_read_l[] { new ii_read_l(z_p), new ii_read_l(z_p) };
        write_nx = new ii_write_l[] { new ii_write_l(z_p), new ii_write_l(z_p) };
        // Only the array is created here; both of its slots are null at this point.
        serialport_nx = new ii_serialport_l[2];
        CONTROL_IX = new int[32];
        sql_record_cnt_ix = new int[6]; sql_cnt_ix = new int[6]; sql_column_cnt_ix = new int[6];
        // An empty array rather than null, so reading its Length gives 0.
        o_table_sx = new string[0];
        da_set_a = new ArrayList(); da_data_a = new ArrayList(); da_work_a = new ArrayList(); da_etc_a = new ArrayList(); da_form_data_a = new ArrayList(); da_table_a = new ArrayList();
        i_copy_end_a = new ArrayList(); i_copy_save_a = new ArrayList(); i_name_start_a = new ArrayList(); i_name_end_a = new ArrayList(); i_msg_a = new ArrayList();
        s_form_a = new ArrayList(); s_sql0_a = new ArrayList(); s_name_a = new ArrayList(); s_join_a = new ArrayList(); s_keep_table_a = new ArrayList(); s_keep_alias_a = new ArrayList();
        s_join_alias_my_a = new ArrayList(); s_join_alias_other_a = new ArrayList(); s_join_key_my_a = new ArrayList(); s_join_key_othor_a = new ArrayList();
        xm_xml_a = new ArrayList(); xm_json_a = new ArrayList();
        // BEGIN,STOP_BEFORE,STOP_AFTER,END,SQL,COLOR,JUDGE / START / SET(0)
        for (i = BEGIN_0; JUDGE_6 >= i; i++) z_p.add_da(da_etc_a, new ii_data_l(z_p));
        z_p.at_da(da_etc_a, JUDGE_6).length0 = z_p.at_da(da_etc_a, JUDGE_6).length1 = 1; // the JUDGE answer (one digit)
        z_p.add_da(da_data_a, new ii_data_l(z_p));
        z_p.add_da(da_set_a, new ii_data_l(z_p));
        // Each string field named in these lines holds "" rather than null before its first use.
        set_data_data_s = find_name_kind_s = section_nld_kind_s = sql_select_s = find_char_s = find_char_not_s = find_char_last_s = find_char_last_not_s = find_count_s = "";
        find_repeat_s = find_string_s = find_string_not_s = find_string_last_s = find_string_last_not_s = restore_db_s = o_into_s = o_sql_s = o_where_s = continue_s = "";
        and_space_s = variable_s = program_read_data_s = save_now_kind_s = now_kind_s = program_s = wmi_s = drive_free_s = drive_type_s = code_s = date_s = date_good_s = "";
        date_time_good_s = code39_s = digit11_s = jan_s = full_size_s = login_password_s = login_id_s = page_s = table_s = table_alias_s = table_edit_s = "";
        program_name_key_s = program_name_key_sep_s = program_name_data_s = program_name_data_sep_s = data_all_s = data_all_sql_s = edit_s = date_time_s = edit_error_s = "";
        having_s = environment_s = space_s = space_erase_s = next_s = where_and_s = order_by_s = group_by_s = cube_rollup_s = program_permission_s = upper_s = lower_s = "";
        sql_permission_s = job_permission_s = job_permission_default_s = z_p.menu_permission_s; // the menu program's (ZZZZ); a job's PROGRAM= sets its own
        o_o_s = arg_s = job_part_s = join_cmd_s = join_table_s = join_key_s = join_on_s = "";
        modori_now_kind_s = url_s = url_decode_s = url_encode_s = url_encode_decode_s = cmd_s = seq_s = sel_s = sel_test_s = sql_s = foreign_s = "";
    }
    /// <summary>
    /// Calls _pmx_s with the name "_WP", z_p's real/test and input/output strings, and this job's
    /// permission and part strings, so its result changes whenever job_permission_s or job_part_s
    /// does.
    /// </summary>
    public string _pmx_wp_s()
    {
        return _pmx_s("_WP",z_p.real_test_s,z_p.inp_out_s,job_permission_s,job_part_s);
    }
    /// <summary>
    /// Normalises its first three arguments and passes them with permission_si, part_si and
    /// z_p.db_c to db_n.db_s, whose string it returns unchanged.
    /// </summary>
    public string _pmx_s(string s_si,string real_test_si, string inp_out_si, string permission_si, string part_si)
    {
        // A name shorter than three characters always gets a leading underscore, for example "AB"
        // becomes "_AB"; a longer one is kept as given only when its character at index 2 passes
        // e3c_b with 'M' and 'W'.
        if (z_p.length(s_si) < 3 || !z_p.e3c_b(z_p.at_s_c(s_si, 2), 'M', 'W')) s_si = "_" + s_si;
        // Any word that e2s_b does not accept for "REAL", including an empty one, is replaced with
        // "TEST".
        if(!z_p.e2s_b(real_test_si, "REAL")) real_test_si ="TEST";
        // Anything not accepted as "OUT" or "O" becomes "I"; an accepted "O" is passed on as given
        // and is not widened to "OUT".
        if (!z_p.e3s_b(inp_out_si, "OUT", "O")) inp_out_si = "I";
        return z_mt_p.db_n.db_s(s_si, real_test_si, inp_out_si, permission_si, part_si, z_p.db_c);
    }
    /// <summary>
    /// Returns false as soon as either part fails to compute; when only the second part fails,
    /// repeat_set_max already holds the first part's value.
    /// </summary>
    bool repeat_set_b()
    {
        // The return value of edit_b is not checked, so the text is split whether or not it
        // succeeds.
        z_mt_p.edit_b(z_p.prog_s_n, z_p.prog_s_n.s);
        // Only the text from position prog_n.i onward is read, then cut by space_cut_s before
        // splitting on commas.
        string s = z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
        s = z_mt_p.space_cut_s(s);
        sx = z_p.split_sx(s, ',');
        // Defaults are set before parsing, so a failed first part leaves a maximum of 0 and a
        // count of 1.
        repeat_set_max = 0;
        repeat_set_cnt = 1;
        if (!compute_b(z_p.trim_s(sx[0]))) return false;
        repeat_set_max = compute;
        // Only the first two parts are read; any parts after the second are ignored.
        if (1 < z_p.count_sx_i(sx))
        {
            if (!compute_b(z_p.trim_s(sx[1]))) return false;
            // The start count is raised to at least 1: parts computing to 10 and 3 give maximum 10
            // and count 3, while 10 and 0 or 10 and -2 give count 1, and a lone 10 keeps the
            // default count of 1.
            repeat_set_cnt = 1 > compute ? 1 : compute;
        }
        return true;

    }

}
