/*
 * Builds SQL text from paired name and value lists and runs it through z_mt_p.sql_n.sql_usr2. It
 * also scans a command text (edit_s) with a shared cursor and resolves data names into w_data_n
 * and w_kind_s. program chooses a SELECT and then possibly an UPDATE, DELETE or INSERT, based on
 * the first character of opt1_si and the sw_*_program_b flags. The field edit is shared by
 * edit_e_left_b and edit_word_b, and prog_edit1_b or prog_edit2_b reset it to 0. Call one of those
 * two first so that edit_s and edit agree.
 */
using System.Collections;

public partial class ii_section_l {
    private ii_z_l z_p;	
    private ii_z_mt_l z_mt_p;
    private ii_zz_l w_cmd_s_n;
    private ii_zz_l w_s_n;
    private ii_data_l w_data_n;
    private ii_read_l read_n;
    private bool sw_e_program_b;
    private bool sw_p_program_b;
    private bool sw_n_program_b;
    /// <summary>
    /// Text scanned by edit_left_b and edit_word_b. It is refilled from w_prog_edit_s_n by
    /// prog_edit1_b and prog_edit2_b even when they fail, so it may then be empty.
    /// </summary>
    private string edit_s;
    private string w_kind_s;
    private string cmd2_s;
    private string usr_s;
    private char edit_c;
    private ii_zz_l w_prog_edit_s_n;
    private ii_zz_l w_prog_edit_org_s_n;
    private string w_name_top_s;
    private int sw_error;
    private int sw_set;
    private int rc;
    private int sw;
    private string error_s;
    private readonly int CONTINUE_IF_M1 = -1;
    private readonly int CONTINUE_NORMAL_0 = 0;
    private readonly int SKIP_NORMAL_1 = 1;
    private readonly int SKIP_IF_2 = 2;
    private readonly int IF_ERROR_3 = 3;
    private string property_s;
    private string set_s;
    private ii_zz_l w1_s_n;
    private ii_zz_l w2_s_n;
    private ii_zz_l w3_s_n;
    private ii_zz_l w_type_c_n;
    private bool sw_counter_b;
    private bool sw_continue_b;
    private bool sw_ok_password_b;
    private bool sw_data_b;
    private int counter;
    private int counter_len_0;
    private int counter_len_m;
    private int counter_len_p;
    private int counter_len_old_0;
    private int counter_len_old_m;
    private int counter_len_old_p;
    private string[] opt1_sx;
    private string opt1_s;
    private string opt2_s;
    private string opt3_s;
    private string opt4_s;
    private string opt5_s;
    private string opt6_s;
    private string opt7_s;
    private string in_kind_s;
    private ii_data_l in_data_n;
    /// <summary>
    /// Cursor into edit_s. It is set to 0 by the prog_edit methods and moved forward only by a
    /// successful edit_e_left_b or by edit_word_b.
    /// </summary>
    private int edit;
    private int prog_cmd;
    private int sw_continue;
    private int sw_if_error;
    private int sw_jump_null;
    private int cnt_back_null;
    private readonly string[] RESERV_SX = {"_DRIVE_FREE", "_DRIVE_TYPE", "_PART", "_JOB_PART", "_JOB_PERMISSION", "_SQL_PERMISSION", "_WMI",
		"_CLICK", "_CODE", "_CODE39", "_DATE", "_DATE_GOOD", "_DIGIT11", "_EDIT", "_DATETIME", "_DATETIME_GOOD", "_EDIT_ERROR", "_ENVIRONMENT", "_SPACE", "_SPACE_ERASE", "_ESC", "_RETURN_SQL",
		"_FULL_SIZE", "_JAN", "_NEXT", "_RANDOM", "_REAL_TEST", "_RESTORE_DB", "_TRACE", "_JOB", "_JOB_CGI", "_HEAD", "_TITLE", "_PASSWORD", "_SQL_LIMIT", "_PAGE_SW",
		"_LOGIN_PASSWORD", "_LOGIN_ID", "_UPPER", "_LOWER", "_X", "_SET", "_TRIM", "_HAVING", "_ARG", "_FIND_CHAR", "_FIND_CHAR_NOT", "_FIND_CHAR_LAST", "_FIND_CHAR_LAST_NOT",
		"_FIND_COUNT", "_FIND_STRING", "_FIND_STRING_NOT", "_FIND_STRING_LAST", "_FIND_STRING_LAST_NOT", "_AND_SPACE", "_VARIABLE", "_URL_DECODE", "_URL_ENCODE", "_URL_ENCODE_DECODE", "_REGISTRY" };
    private readonly string[] RESERV2_SX = {"_SETUP", "_DB_SOFT", "_INSTANCE", "_SYSTEM", "_SYSTEM_NAME", "_SERVER_NAME", "_PASSWORD_LINK", "_PASSWORD_REAL", "_PASSWORD_TEST", "_PASSWORD64_CHECK", "_REGISTRY_WRITE", "_LANG_SYSTEM", "_PERSON" };
	private string object_s = "";		
	private string lnk_s = "";		
	private string alias_s;
	private string add_ot_s;
    private readonly string FILE_S = ":/\\";
    private string encode_s;
    /// <summary>
    /// z_p and z_mt_p are kept for every later helper call. All counters start at 1 and all
    /// switches start at 0 or false.
    /// </summary>
    public ii_section_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_p = z_ni; z_mt_p = z_mt_ni;
		w_cmd_s_n = new ii_zz_l();
		w_s_n = new ii_zz_l();  
		w1_s_n = new ii_zz_l();
		w2_s_n = new ii_zz_l();
		w3_s_n = new ii_zz_l();
		w_prog_edit_s_n = new ii_zz_l();
		w_prog_edit_org_s_n = new ii_zz_l();
		w_type_c_n = new ii_zz_l();
		sw_continue_b = false;
		counter = 1; counter_len_0 = counter_len_p = counter_len_m = counter_len_old_0 = counter_len_old_p = counter_len_old_m = 1;
		sw_ok_password_b = false;
		opt1_s = opt2_s = opt3_s = opt4_s = opt5_s = opt6_s = opt7_s = "";
		encode_s = "";
		sw_data_b = false;
		edit_c = '\0';
		read_n = new ii_read_l(z_p);
		sw_counter_b = true;
		edit = prog_cmd = sw_continue = sw_if_error = sw_jump_null = 0;
		cnt_back_null = sw_error = sw_set = rc = sw = 0;
		sw_e_program_b = sw_p_program_b = sw_n_program_b = false;
		w_name_top_s = "";
		alias_s = "";
		add_ot_s = "";
		// Field initializers run before this body, so the lists exist here. Each key and data name
		// list starts with one blank entry, which program treats as "no data columns" when it is
		// the only one.
		z_p.add_s(s_work_key_a, "");
		z_p.add_s(s_work_data_a, "");
    }
    private char[] type_cx = new char[2];
	private string public_link_s = "";
	private string w_u_s = "";

    public bool next_operand_b() {
        // The scan works on a copy of z_p.prog_n.i. Whatever e_left_b does to zz_s is never
        // written back, so the program position is not consumed.
        ii_zz_l zz_s = new ii_zz_l();
        zz_s.i = z_p.prog_n.i;
        bool rc_b = z_p.e_left_b(zz_s, "{", z_p.prog_s_n.s);
        return rc_b;
    }
    /// <summary>
    /// Skips characters at or below space, starting from edit, then makes a case-insensitive prefix
    /// test on the rest. Example: edit=0, s2="  set x", s1="SET" gives i=2, "SET X" matches, and
    /// edit becomes 5. On any failure edit is left unchanged.
    /// </summary>
    public bool edit_e_left_b(string s1_si, string s2_si) {
        int i = edit;
        while (true) {
            if (z_p.length(s2_si) <= i) return false;
            if (' ' < z_p.at_s_c(s2_si, i)) break;
            i++;
        }
        string str_s = z_p.upper_s(z_p.substring2_s(s2_si, i));
        if (!z_p.starts_with_b(str_s, z_p.upper_s(s1_si))) return false;
        edit = i + z_p.length(s1_si);
        return true;
    }
    /// <summary>
    /// Parallel lists paired by index: s_work_key_a holds key column names for the values in
    /// s_key_a, and s_work_data_a holds data column names for the values in s_data_a. Each pair
    /// must keep the same order and length.
    /// </summary>
    private ArrayList s_work_key_a = new ArrayList();
    private ArrayList s_work_data_a = new ArrayList();
    private ArrayList s_work_a = new ArrayList();
    private ArrayList s_key_a = new ArrayList();
    private ArrayList s_data_a = new ArrayList();
    private ArrayList da_o_cursor_table_a = new ArrayList();
    private string o_select_s = "";
    private string o_order1_s = "";
    private string o_order2_s = "";
    private string o_declare_s = "";
    private string o_into_s = "";
    /// <summary>
    /// Produces "(names)VALUES(values)" with names passed through dot_string_s. When sw_program2_bi
    /// is true, the z_insert name and value come first and the separator is primed with a comma.
    /// For example, keys A,B with values 1,2, no data and a false flag give "(A,B)VALUES(1,2)",
    /// with the names as dot_string_s renders them.
    /// </summary>
    public string sql_insert_s(bool sw_program2_bi) {
        string sql_s = "";
        int i;
        string dot_comma_s = "(";
        if (sw_program2_bi) {
            dot_comma_s = dot_comma_s + z_mt_p.z_insert_name_s();
            sql_s = ",";
        }
        for (i = 0; i<z_p.count_s_i(s_work_key_a); i++) {
            dot_comma_s = dot_comma_s + sql_s + z_p.dot_string_s(z_p.at_s(s_work_key_a, i));
            sql_s = ",";
        }
        if (sw_data_b) {
            for (i = 0; i < z_p.count_s_i(s_work_data_a); i++) {
                dot_comma_s = dot_comma_s + sql_s + z_p.dot_string_s(z_p.at_s(s_work_data_a, i));
                sql_s = ",";
            }
        }
        // The separator is reset so the VALUES list starts without a leading comma unless the
        // insert value was added.
        sql_s = "";
        dot_comma_s = dot_comma_s + ")VALUES(";
        if (sw_program2_bi) {
            dot_comma_s = dot_comma_s + z_mt_p.z_insert_value_s();
            sql_s = ",";
        }
        for (i = 0; i < z_p.count_s_i(s_key_a); i++) {
            dot_comma_s = dot_comma_s + sql_s + z_p.at_s(s_key_a, i);
            sql_s = ",";
        }
        if (sw_data_b) {
            for (i = 0; i < z_p.count_s_i(s_data_a); i++) {
                dot_comma_s = dot_comma_s + "," + z_p.at_s(s_data_a, i);
            }
        }
        dot_comma_s = dot_comma_s + ")";
        return dot_comma_s;
    }

    private string o_sql_key1_s = "";
    private string o_sql_key2_s = "";
    /// <summary>
    /// Slot 3 of the program counters holds this call's counts. opt5_si adds an extra condition. It
    /// is joined with AND when the same opt4_si test adds the key clause, and with WHERE otherwise,
    /// so the condition opens with WHERE once.
    /// </summary>
    public int program(string opt1_si, string opt2_si, string opt3_si, string opt4_si, string opt5_si) {
		z_p.t_v(z_p.SE, "program(");
		string where_s = !z_p.e2s_b(opt5_si, "") ? (z_p.e2s_b(opt4_si, "") ? " WHERE":" AND")+z_p.DUMMY_S+" ("+opt5_si+") " : "";
		string sql_s = "", comma_s = "";
		int sql_i = 3;
		bool sw_b = true;
        // sw_b is false for PROGRAM2. In that case a delete is a real DELETE, the insert has no
        // z_insert column, and no Z_CANCEL column or filter is used.
        if (z_p.e2s_b(cmd2_s, "PROGRAM2")) sw_b = false;
		z_mt_p.program_p.sql_cnt_ix[sql_i] = 0;
        // In mode '0' with real data names, the data columns are selected. Otherwise only Z_CANCEL
        // (or a blank literal for PROGRAM2) is read, so s_sql_a[0] is the cancel flag. Z_CANCEL='
        // ' is appended only when sw_b is true and either mode is '0' or sw_p_program_b is set.
        string sql_all_s = "SELECT "
        + ('0' == z_p.at_s_c(opt1_si, 0) && (!z_p.e2s_b(z_p.trim_s(z_p.at_s(s_work_data_a, 0)), "") || 1 != z_p.count_s_i(s_work_data_a)) ? sql_data_s("", ",", s_work_data_a) : sw_b ? "Z_CANCEL" : "' '")
        + " FROM " + opt3_si + z_mt_p.db_n.lock1_s + (z_p.e2s_b(opt4_si, "") ? "" : sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a)) + where_s +
        (!('0' != z_p.at_s_c(opt1_si, 0) && !sw_p_program_b || !sw_b) ? 
        (!(!z_p.e2s_b(opt4_si, "") || !z_p.e2s_b(opt5_si, "")) ? " WHERE":" AND")+z_p.DUMMY_S+" Z_CANCEL=' '":"")+z_mt_p.db_n.lock2_s;
        // Any nonzero result from the query is reported as 1.
        if (0 != z_mt_p.sql_n.sql_usr2(sql_all_s, usr_s)) return 1;
        z_mt_p.program_p.sql_record_cnt_ix[sql_i] = z_p.db_record_cnt;
        // Mode '0' only reads. A lone blank data name means the query served just to fill the
        // record count. Otherwise each name i takes column i of the first row, or "" when no row
        // came back. A name or set failure returns 9.
        if ('0' == z_p.at_s_c(opt1_si, 0)) {//SELECT?
			if (z_p.e2s_b(z_p.trim_s(z_p.at_s(s_work_data_a, 0)), "") && 1 == z_p.count_s_i(s_work_data_a)) {
				return 0;
			} else {
                for (int i = 0; i < z_p.count_s_i(s_work_data_a); i++) {
					if (!w_set_name_b(z_p.trim_s(z_p.at_s(s_work_data_a, i)))) return 9;
                    if (0 != w_set_data(0 == z_p.db_record_cnt ? "" : z_p.at_s(z_mt_p.sql_n.s_sql_a, i))) return 9;
                }
			}
			return 0;
		} else {
			// For NEW runs, seen from s_sql_a[0]: when there is no row or the flag is non-blank,
			// the modes e3c_b accepts for '1' and '3' stop with 0. When a live row exists, mode
			// '2' stops with 0.
			if (sw_n_program_b) {//NEW?
                if (0 == z_p.db_record_cnt || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
                    if (z_p.e3c_b(z_p.at_s_c(opt1_si, 0), '1', '3')) return 0;
                } else {
                    if ('2' == z_p.at_s_c(opt1_si, 0)) return 0;
                }
            }
            // Without sw_p_program_b, more than one row is an error. So is a single row in mode
            // '2' whose first column is blank, unless sw_e_program_b is set. For example, 2 rows
            // give the error text with "2".
            if (!(sw_p_program_b || 1 >= z_p.db_record_cnt && (!(0 < z_p.db_record_cnt && '2' == z_p.at_s_c(opt1_si, 0) && !sw_e_program_b) || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")))) {
				z_p.err_s = "over (data count) \""+z_p.to_i_s(z_p.db_record_cnt)+"\"";
                return 1;
			}
			// When no live row exists for the '1'/'3' modes, it is an error unless sw_e_program_b
			// is set. With that flag, '1', or '3' together with sw_p_program_b, ends quietly with
			// 0.
			if ((z_p.db_record_cnt == 0 || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) && z_p.e3c_b(z_p.at_s_c(opt1_si, 0), '1', '3')) {
                if (!sw_e_program_b) {
                    z_p.err_s = "bad (data count is zero) \"0\"";
                    return 1;
                }
                if ('1' == z_p.at_s_c(opt1_si, 0) || ('3' == z_p.at_s_c(opt1_si, 0) && sw_p_program_b && sw_e_program_b)) return 0;
			}
			// Mode '1' marks live rows as cancelled through z_update_s("CANCEL"), or physically
			// deletes them for PROGRAM2.
			if ('1' == z_p.at_s_c(opt1_si, 0)) {
                if (sw_b) {
                    sql_s = "UPDATE " + opt3_si + " SET "+z_mt_p.z_update_s("CANCEL", "", "")+sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a) + where_s + " AND Z_CANCEL=' '";
                } else {
                    sql_s = "DELETE FROM " + opt3_si + (sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a)) + where_s;
				}
			} else {
				// An INSERT happens only when the SELECT found no row, in mode '2', or in mode '3'
				// with sw_e_program_b.
				if (0 == z_p.db_record_cnt && ('2' == z_p.at_s_c(opt1_si, 0) || ('3' == z_p.at_s_c(opt1_si, 0) && sw_e_program_b ))) {
					sql_s = "INSERT INTO " + opt3_si + sql_insert_s(sw_b);
				} else {
					if (sw_data_b || (0 < z_p.db_record_cnt && !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), ""))) { //no data=no update
						sql_s = "UPDATE " + opt3_si + " SET ";
						if (sw_b) {
							sql_s=sql_s+z_mt_p.z_update_s("ADD_CHANGE_PROGRAM", "", "");
							comma_s = ",";
						}
						// The trailing AND(... OR ...) limits the UPDATE to rows where some column
						// differs. For example, data A=1 yields "AND(A<>1 OR Z_CANCEL<>' ')" with
						// A rendered by dot_string_s, so a row with a non-blank Z_CANCEL still
						// matches.
						sql_s = sql_s + (sw_data_b ? sql_data_s(comma_s, ",", s_work_data_a, "=", s_data_a):"")
						+sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a)+where_s+(!('3'!=z_p.at_s_c(opt1_si, 0)||!sw_p_program_b||!sw_b)?" AND Z_CANCEL=' '":"")
						+(sw_data_b ? sql_data_s(" AND(", " OR ", s_work_data_a, "<>", s_data_a) + (sw_b?" OR Z_CANCEL<>' '":"") +")":"");
					}
				}
			}
			// This local rc hides the field rc, so the field keeps its value.
			int rc = z_mt_p.sql_n.sql_usr2(sql_s, usr_s);
			// On success, slot 3 is switched from the SELECT row count to the affected row count
			// of this statement.
			if (0 == rc) z_mt_p.program_p.sql_record_cnt_ix[sql_i] = z_p.db_affected_cnt;
			return rc;
		}
	}

    /// <summary>
    /// Reads the program word up to "}" into w_prog_edit_org_s_n, lowercasing it when b_bi is true,
    /// and passes it to z_mt_p.edit_b. The result becomes edit_s with the cursor back at 0.
    /// </summary>
    private bool prog_edit1_b(bool b_bi) {
        bool b = true;
        edit = 0;
        w_prog_edit_s_n.s = "";
        if (b = z_p.prog_word_b(w_prog_edit_org_s_n, "}")) b = z_mt_p.edit_b(w_prog_edit_s_n, b_bi ? z_p.lower_s(w_prog_edit_org_s_n.s):w_prog_edit_org_s_n.s);
        			edit_s = w_prog_edit_s_n.s;
        return b;
    }
    /// <summary>
    /// Same as prog_edit1_b, but a "{" must come first. Otherwise err_s names the command in
    /// w_cmd_s_n and false is returned.
    /// </summary>
    private bool prog_edit2_b() {
        bool ib_b = true;
        edit = 0;
        w_prog_edit_s_n.s = "";
        if (!(ib_b = z_p.prog_left_b("{"))) z_p.err_s = "not found \"{\" or bad command \"" + w_cmd_s_n.s + "\"";
        else if (ib_b = z_p.prog_word_b(w_prog_edit_org_s_n, "}")) ib_b = z_mt_p.edit_b(w_prog_edit_s_n, w_prog_edit_org_s_n.s);
				edit_s = w_prog_edit_s_n.s;
        return ib_b;
    }
	/// <summary>
	/// Splits the comma list after removing line breaks. Each trimmed name must be known to
	/// program_p, and its SQL value is added to s_value_ai at the same index. The first unknown
	/// name stops the loop, leaving the lists partly filled.
	/// </summary>
	private bool split_data_b(ArrayList s_name_ai, ArrayList s_value_ai, string s_si) {
		z_p.t_v(z_p.SE, "split_data_b(");
		z_p.clear_s_v(s_name_ai);
		z_p.clear_s_v(s_value_ai);
		z_p.split_comma_s_v(s_name_ai, z_p.replace_s_s(s_si, z_p.new_line_s(), ""));
		for (int i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			if (!z_mt_p.program_p.find_name_b(z_p.trim_s(z_p.at_s(s_name_ai, i)))) {
				z_p.err_s = "not found (name) \"" + z_p.at_s(s_name_ai, i) + "\"";
				return false;
			}
			z_p.add_s(s_value_ai, z_mt_p.sql_data_s(z_mt_p.program_p.da_find_name_data_p, ""));
		}
		return true;
	}
	/// <summary>
	/// Joins name, pat_si and value pairs. For example, (" WHERE ", " AND ", [A,B], "=", [1,2])
	/// gives " WHERE A=1 AND B=2", with the names rendered by dot_string_s. An empty name list
	/// gives "". s_data_ai needs at least as many entries as s_name_ai.
	/// </summary>
	private string sql_data_s(string sep1_si, string sep2_si, ArrayList s_name_ai, string pat_si, ArrayList s_data_ai) {
		z_p.t_v(z_p.SE, "sql_data_s(1");
		int i;
		string sep_s = "";
		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			sep_s = sep_s + (0 == i ? sep1_si : sep2_si) + z_p.dot_string_s(z_p.at_s(s_name_ai, i)) + pat_si + z_p.at_s(s_data_ai, i);
		}
		return sep_s;
	}
	/// <summary>
	/// Joins names only. With ("", ",") it gives a column list such as "A,B".
	/// </summary>
	private string sql_data_s(string sep1_si, string sep2_si, ArrayList s_name_ai) {
		z_p.t_v(z_p.SE, "sql_data_s(2");
		int i;
		string sep_s = "";
		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			sep_s = sep_s + (0 == i ? sep1_si : sep2_si) + z_p.dot_string_s(z_p.at_s(s_name_ai, i));
		}
		return sep_s;
	}

	public bool edit_left_b(string s_si) { return edit_e_left_b(s_si, edit_s); }
    private bool edit_word_b(ii_zz_l s_ni, string s_si) {
        ii_zz_l i_n = new ii_zz_l(), c_n = new ii_zz_l();
        i_n.i = edit;
        // Appending "}" gives the word scan a closing mark even at the end of edit_s. The cursor
        // and the stop character are copied back afterwards.
        bool b = z_p.word_b(s_ni, i_n, c_n, edit_s+"}", s_si, 1);
        edit = i_n.i; edit_c = c_n.c;
        return b;
    }
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l c_ni, string s_si) {
        bool b = z_mt_p.program_p.get_data_b(s_ni, c_ni, s_si);
        return b;
    }
	/// <summary>
	/// Resolution order matters. First "_COUNTER", then known names, then W names, then #, %, ! and
	/// @ prefixes. w_name_top_s is cleared first and set only for # and %. Empty names, unmatched
	/// names and single-character names other than W end in "not found".
	/// </summary>
	private bool w_set_name_b(string s_si) {
		z_p.t_v(z_p.SE, "w_set_name_b(");
		w_name_top_s = "";
		if (!z_p.e2s_b(s_si, "")) {
			if (z_p.e2s_b(s_si, "_COUNTER")) {
				sw_counter_b = true;
				w_data_n = z_p.at_da(z_p.da_common_a, 0);
				w_kind_s = "WORK";
				z_p.t_v(z_p.SE, "w_set_name_b)1");
				return true;
			} else if (z_mt_p.program_p.find_name_b(s_si)) {
				w_data_n = z_mt_p.program_p.da_find_name_data_p;
				w_kind_s = z_mt_p.program_p.find_name_kind_s;
				z_p.t_v(z_p.SE, "w_set_name_b)2");
				return true;
			} else if ('W' == z_p.to_upper_c(z_p.at_s_c(s_si, 0))) { //WORK?
				// Every call with an unknown W name appends a new work entry, so repeated calls
				// add more entries.
				z_p.add_da(z_mt_p.program_p.da_work_a, new ii_data_l(s_si, z_p));
				w_data_n = z_p.at_da(z_mt_p.program_p.da_work_a, z_p.count_da_i(z_mt_p.program_p.da_work_a) - 1);
				if (1 < z_p.length(s_si)) {
                    // Digits after W set length2 and type "-". For "W12X" the scan stops at index
                    // 3 and substring3_s(s,1,2) gives "12". A second character accepted by e3c_b
                    // for E and F becomes the type. Any other second character except C gives type
                    // "!".
                    if ('0' <= z_p.at_s_c(s_si, 1) && '9' >= z_p.at_s_c(s_si, 1)) {
                        int i = 2;
                        while (z_p.length(s_si) > i && '0' <= z_p.at_s_c(s_si, i) && '9' >= z_p.at_s_c(s_si, i)) { i++; }
                        w_data_n.length2 = z_p.to_int1s_i(z_p.substring3_s(s_si, 1, i - 1));
                        w_data_n.type1_s = "-";
                    } else if (z_p.e3c_b(z_p.at_s_c(s_si, 1), 'E', 'F')) w_data_n.type1_s = z_p.to_c_s(z_p.at_s_c(s_si, 1));
                    else if ('C' != z_p.at_s_c(s_si, 1)) w_data_n.type1_s = "!";
                }
				w_kind_s = "WORK";
				z_p.t_v(z_p.SE, "w_set_name_b)3");
				return true;
			} else if (1 < z_p.length(s_si)) {
				if (z_p.starts_with_b(s_si, "#")) { //#?
					// For program kind 'T', # names are refused when z_p.sw_cgi is 0.
					if ('T' == z_mt_p.program_c) {
						if (0 == z_p.sw_cgi) {
							z_p.err_s = "not use (data name time-job #..) \"" + s_si + "\"";
							z_p.t_v(z_p.SE, "w_set_name_b)4");
							return false;
						}
					}
					w_data_n = z_mt_p.common_set_data_n(s_si, "");
					w_kind_s = "COMMON";
					w_name_top_s = "#";
					z_p.t_v(z_p.SE, "w_set_name_b)5");
					return true;
				} else if (z_p.starts_with_b(s_si, "%")) { //%?
					z_mt_p.get_name_add_b(z_p.da_sw_a, z_p.substring2_s(s_si, 1));
					w_data_n = z_mt_p.get_name_data_n;
					w_kind_s = "SW";
					w_name_top_s = "%";
					z_p.t_v(z_p.SE, "w_set_name_b)6");
					return true;
				} else if (z_p.starts_with_b(s_si, "!")) { //!?
					if ('T' == z_mt_p.program_c) {
						z_p.err_s = "not use (data name time-job !..)  \"" + s_si + "\"";
						z_p.t_v(z_p.SE, "w_set_name_b)7");
						return false;
					}
					if (z_p.starts_with_b(z_mt_p.program_p.now_kind_s, "STOP")) {
						z_p.err_s = "not use (data name STOP.. !..) \"" + s_si + "\"";
						z_p.t_v(z_p.SE, "w_set_name_b)8");
						return false;
					}
					// ! names reuse common entry 1 and rename it, so only one such name is held at
					// a time. They are refused for kind 'T' or when now_kind_s starts with "STOP".
					w_data_n = z_p.at_da(z_p.da_common_a, 1);
					w_data_n.name_s = s_si;
					w_kind_s = "KEEP";
					z_p.t_v(z_p.SE, "w_set_name_b)9");
					return true;
				} else if (z_p.starts_with_b(s_si, "@")) {
					z_p.err_s = "not set (data name @..) \"" + s_si + "\"";
					z_p.t_v(z_p.SE, "w_set_name_b)10");
					return false;
				}
			}
		}
        z_p.err_s = "not found (data name) \"" + s_si + "\"";
        z_p.t_v(z_p.SE, "w_set_name_b)11");
        return false;
    }
    public int section(int prog_i) {
        // Runs with "?" as the first argument and the program's current entry da_now_ap[now_cnt].
        return section("?", z_p.at_da(z_mt_p.program_p.da_now_ap, z_mt_p.program_p.now_cnt), prog_i);
    }
    /// <summary>
    /// Returns the text after comma number ii, trimmed of space, CR and LF at both ends, or "" when
    /// there are fewer commas. For example, "a, b ,c" with ii=1 finds the comma at 1, skips to
    /// index 3, keeps j at 6, and returns "b ,c". With ii=0 the whole text is trimmed.
    /// </summary>
    private string shift_comma_s(string si, int ii) {
        z_p.t_v(z_p.SE, "shift_comma_s(");
        int i = -1;
        int j = z_p.length(si) - 1;
        for (; 0 < ii; ii--) {
            if (-1 == (i = z_p.index3c_i(si, ',', i + 1))) return "";
        }
        i++;
        while (i < z_p.length(si) && z_p.e4c_b(z_p.at_s_c(si, i), ' ', '\n', '\r')) i++;
        while (0 < j && z_p.e4c_b(z_p.at_s_c(si, j), ' ', '\n', '\r')) j--;
        return z_p.substring3_s(si, i, j - i + 1);
    }
    private void opt1_sx_v() {
        z_p.t_v(z_p.SE, "opt1_sx_v(");
        // Splits opt1_s on commas. In each piece CR and LF become spaces before trimming.
        opt1_sx = z_p.split_sx(opt1_s, ',');
        for (int i = 0; i < z_p.count_sx_i(opt1_sx); i++) opt1_sx[i] = z_p.trim_s(z_p.replace_rn_s(opt1_sx[i], ' '));
    }

    private readonly int SKIP_LOOP_1 = 1;
    private readonly int LOOP_2 = 2;
    private readonly int COUNTER_SET_3 = 3;
    private readonly int COUNTER_NOT_SET_4 = 4;
    private readonly int IF_NOT_CHECK_5 = 5;
    private readonly int SERVER_PROG_6 = 6;
    private readonly int SQL_NEXT_8 = 8;
    private readonly int CHECK_RC_10 = 10;
    private readonly int ERROR_OPT1_NULL_11 = 11;
    private readonly int ERROR_OPT2_NULL_12 = 12;
    private readonly int ERROR_OPT3_NULL_13 = 13;
    private readonly int ERROR_OPT4_NULL_14 = 14;
    private readonly int ERROR_OPT5_NULL_15 = 15;
    private readonly int CONTINUE_17 = 17;
    private readonly int ABORT_SET_18 = 18;
    private readonly int ABORT_PROGRAM_19 = 19;
    private readonly int ABORT_CMD_20 = 20;
    private readonly int ABORT_TABLE_SPACE_21 = 21;
    private readonly int ABORT_OBJECT_SPACE_22 = 22;
    private readonly int ABORT_MENU_23 = 23;
    private readonly int ABORT_24 = 24;
    private readonly int ABORT2_25 = 25;
    private readonly int ERR_26 = 26;
    private readonly int ERR_ERR_27 = 27;
    private readonly int RETURN1_28 = 28;
    private readonly int RETURN0_29 = 29;
    private readonly int RETURN_RETURN_30 = 30;
}
