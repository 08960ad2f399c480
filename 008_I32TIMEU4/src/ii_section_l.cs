public partial class ii_section_l {
	/// <summary>
	/// Set once by the constructor and used by every method; the ii_read_l created there is built
	/// from the same object.
	/// </summary>
	private ii_z_l z_p;
	private ii_z_mt_l z_mt_p;

	private ii_zz_l w_cmd_s_n;
	private ii_zz_l w_s_n;
	private ii_data_l w_data_n;
	private ii_read_l read_n;

	private bool sw_e_program_b; // false=not write                  true=write
	private bool sw_p_program_b; // false=ignore(1)insert(3)lock(4)  true=error(1)insert(3)lock(4)
	private bool sw_n_program_b; // false=ignore(1,2,3)insert(6,7)   true=error(1,2,3)insert(6,7) 
	private string edit_s;
	private string w_kind_s;
	private string cmd2_s;
	private string usr_s;
	private ii_zz_l w_prog_edit_s_n;
	private ii_zz_l w_prog_edit_org_s_n;

	private int sw_error; // 0=data not error      1=error   
	private int sw_set; // 0=no set counter      1=set
	private int rc;
	private int sw;
	private string error_s;

	private string property_s;
	private string set_s;
	private ii_zz_l w1_s_n;
	private ii_zz_l w2_s_n;
	private ii_zz_l w3_s_n;
	private ii_zz_l w_type_c_n;

	private bool sw_continue_b;
	private bool sw_ok_password_b;

	private string[] opt1_sx;
	private string in_kind_s;
	private ii_data_l in_data_n;
	//                                  if current counter is 0x00        if next counter is 0x00
	private readonly int CONTINUE_IF_M1 = -1; //           continue           jump exit(error) *
	private readonly int CONTINUE_NORMAL_0 = 0; //           continue           continue         *
	private readonly int SKIP_NORMAL_1 = 1; //           skip               skip             
	private readonly int SKIP_IF_2 = 2; //           skip               temporary
	private readonly int IF_ERROR_3 = 3; //           skip               error
	//                                                                     * sw_continue_b=true

	private char edit_c = unchecked((char)0);
	private string w_name_top_s = "";
	private string opt1_s = "";
	private string opt2_s = "";
	private string opt3_s = "";
	private string opt4_s = "";
	private string opt5_s = "";
	private string opt6_s = "";
	private string opt7_s = "";

	/// <summary>
	/// Parallel lists: s_work_key_a holds key column names matched by index to the values in
	/// s_key_a, and s_work_data_a holds data column names matched by index to s_data_a. The SQL
	/// builders pair entry i of each name list with entry i of its value list.
	/// </summary>
	private System.Collections.ArrayList s_work_key_a = new System.Collections.ArrayList();
	private System.Collections.ArrayList s_work_data_a = new System.Collections.ArrayList();
	private System.Collections.ArrayList s_work_a = new System.Collections.ArrayList();
	private System.Collections.ArrayList s_key_a = new System.Collections.ArrayList();
	private System.Collections.ArrayList s_data_a = new System.Collections.ArrayList();

	private bool sw_counter_b = true;
	/// <summary>
	/// When false, program() and sql_insert_s leave the data columns out of INSERT and UPDATE and
	/// only the key columns take part.
	/// </summary>
	private bool sw_data_b = false;
	private int counter = 1;
	private int counter_len_0 = 1;
	private int counter_len_m = 1;
	private int counter_len_p = 1;
	private int counter_len_old_0 = 1;
	private int counter_len_old_m = 1;
	private int counter_len_old_p = 1;

	/// <summary>
	/// Cursor into edit_s shared by edit_e_left_b and edit_word_b; prog_edit1_b and prog_edit2_b
	/// reset it to 0 before a new edit_s is produced.
	/// </summary>
	private int edit = 0;
	private int prog_cmd = 0;
	private int sw_continue = 0;
	private int sw_if_error = 0;
	private int sw_jump_null = 0;
	private int cnt_back_null = 0;

	private readonly string[] RESERV_SX = { "_DRIVE_FREE", "_DRIVE_TYPE", "_PART", "_JOB_PART", "_JOB_PERMISSION", "_SQL_PERMISSION", "_WMI", "_CLICK", "_CODE", "_CODE39", "_DATE", "_DATE_GOOD", "_DIGIT11", "_EDIT", "_DATETIME", "_DATETIME_GOOD", "_EDIT_ERROR", "_ENVIRONMENT", "_SPACE", "_SPACE_ERASE", "_ESC", "_RETURN_SQL", "_FULL_SIZE", "_JAN", "_NEXT", "_RANDOM", "_REAL_TEST", "_RESTORE_DB", "_TRACE", "_JOB", "_JOB_CGI", "_HEAD", "_TITLE", "_PASSWORD", "_SQL_LIMIT", "_PAGE_SW", "_LOGIN_PASSWORD", "_LOGIN_ID", "_UPPER", "_LOWER", "_X", "_SET", "_TRIM", "_HAVING", "_ARG", "_FIND_CHAR", "_FIND_CHAR_NOT", "_FIND_CHAR_LAST", "_FIND_CHAR_LAST_NOT", "_FIND_COUNT", "_FIND_STRING", "_FIND_STRING_NOT", "_FIND_STRING_LAST", "_FIND_STRING_LAST_NOT", "_AND_SPACE", "_VARIABLE", "_URL_DECODE", "_URL_ENCODE", "_URL_ENCODE_DECODE", "_REGISTRY" };
	private readonly string[] RESERV2_SX = { "_SETUP", "_DB_SOFT", "_INSTANCE", "_SYSTEM", "_SYSTEM_NAME", "_SERVER_NAME", "_PASSWORD_LINK", "_PASSWORD_REAL", "_PASSWORD_TEST", "_PASSWORD64_CHECK", "_REGISTRY_WRITE", "_LANG_SYSTEM", "_PERSON" };

	private readonly string FILE_S = ":/\\";

	private char[] type_cx = new char[2]; // 0=text      1=value

	private string public_link_s = "";
	private string object_s = "";
	private string lnk_s = "";
	private string alias_s = "";
	private string add_ot_s = "";
	private string w_u_s = "";
	private string encode_s = "";

	private System.Collections.ArrayList da_o_cursor_table_a = new System.Collections.ArrayList();
	private string o_select_s = "";
	private string o_order1_s = "";
	private string o_order2_s = "";
	private string o_declare_s = "";
	private string o_into_s = "";
	private string o_sql_key1_s = "";
	private string o_sql_key2_s = "";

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

	//---------------------------------------------------------------------
	public ii_section_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {

		z_p = z_ni;
		z_mt_p = z_mt_ni;

		read_n = new ii_read_l(z_p);

		w_prog_edit_s_n = new ii_zz_l();
		w_prog_edit_org_s_n = new ii_zz_l();
		w_cmd_s_n = new ii_zz_l();
		w_s_n = new ii_zz_l();
		w1_s_n = new ii_zz_l();
		w2_s_n = new ii_zz_l();
		w3_s_n = new ii_zz_l();
		w_type_c_n = new ii_zz_l();

		// Each name list starts with one empty entry; program() treats a lone blank entry in
		// s_work_data_a as "no data columns" and returns 0 right after its SELECT in mode '0'.
		z_p.add_s(s_work_key_a, "");
		z_p.add_s(s_work_data_a, "");
	}
	//---------------------------------------------------------------------
	public bool next_operand_b() {

		ii_zz_l int_n;

		int_n = new ii_zz_l();
		// The check works on a fresh holder loaded with the current program index, so prog_n
		// itself is not handed to e_left_b.
		int_n.i = z_p.prog_n.i;
		bool rc_b = z_p.e_left_b(int_n, "{", z_p.prog_s_n.s);

		return rc_b;
	}
	//-----------------------------------------------------------------------
	public bool edit_e_left_b(string s1_si, string s2_si) {

		int i;
		string w_s;

		// Skips every character at or below ' ' (spaces and control characters) from the current
		// cursor, and fails if the text runs out first.
		for (i = edit; ; i++) {
			if (z_p.length(s2_si) <= i) {
				return false;
			}
			if (' ' < z_p.at_s_c(s2_si, i)) break;
		}

		w_s = z_p.upper_s(z_p.substring2_s(s2_si, i));

		// Case-insensitive prefix test. For example, with edit=0, s2_si="  set x" and s1_si="SET",
		// i stops at 2, "SET X" starts with "SET", and edit becomes 5. On any failure edit is left
		// unchanged.
		if (!z_p.starts_with_b(w_s, z_p.upper_s(s1_si))) {
			return false;
		}

		edit = i + z_p.length(s1_si);

		return true;
	}
	//----------------------------------------------------------------
	public string sql_insert_s(bool sw_program2_bi) {

		int i;
		string sep_s;
		string sql_s;

		sep_s = "";
		sql_s = "(";

		// Extra name and value columns from z_mt_p come first when requested, and sep_s is primed
		// so the key columns follow with a comma.
		if (sw_program2_bi) {
			sql_s = sql_s + z_mt_p.z_insert_name_s();
			sep_s = ",";
		}

		for (i = 0; i < z_p.count_s_i(s_work_key_a); i++) {
			sql_s = sql_s + sep_s + z_p.dot_string_s(z_p.at_s(s_work_key_a, i));
			sep_s = ",";
		}
		if (sw_data_b) {
			for (i = 0; i < z_p.count_s_i(s_work_data_a); i++) {
				sql_s = sql_s + sep_s + z_p.dot_string_s(z_p.at_s(s_work_data_a, i));
				sep_s = ",";
			}
		}
		sep_s = "";
		// Example: one key A with value '1', data B with value '2', sw_data_b true and no extra
		// columns gives "(" + dot_string_s(A) + "," + dot_string_s(B) + ")VALUES('1','2')".
		sql_s = sql_s + ")VALUES(";

		if (sw_program2_bi) {
			sql_s = sql_s + z_mt_p.z_insert_value_s();
			sep_s = ",";
		}

		for (i = 0; i < z_p.count_s_i(s_key_a); i++) {
			sql_s = sql_s + sep_s + z_p.at_s(s_key_a, i);
			sep_s = ",";
		}
		if (sw_data_b) {
			for (i = 0; i < z_p.count_s_i(s_data_a); i++) {
				// Data values are always prefixed with a fixed comma rather than sep_s.
				sql_s = sql_s + "," + z_p.at_s(s_data_a, i);
			}
		}

		sql_s = sql_s + ")";

		return sql_s;
	}
	//---------------------------------------------------------------
	public int program(string opt1_si, string opt2_si, string opt3_si, string opt4_si, string opt5_si) {

		z_p.t_v(z_p.SE, "program(");

		int i;
		int rc_i;
		string sep_s, w_cancel_s;
		string sql_s, tmp_s;

		// The opt5 condition is joined with " AND" when opt4 is non-empty, because a key WHERE
		// clause is then emitted first; otherwise it opens the WHERE itself. Example: opt4="" and
		// opt5="X=1" gives " WHERE" + DUMMY_S + " (X=1) ".
		w_cancel_s = !z_p.e2s_b(opt5_si, "") ? (!z_p.e2s_b(opt4_si, "") ? " AND" : " WHERE") + z_p.DUMMY_S + " (" + opt5_si + ") " : "";

		sql_s = "";
		sep_s = "";

		// Index of the counter slots in sql_cnt_ix and sql_record_cnt_ix that this method updates.
		int t = 3;

		bool sw2_b = true;
		// With cmd2_s "PROGRAM2", Z_CANCEL is neither selected nor filtered, mode '1' deletes rows
		// instead of marking them, and the z_mt_p insert and update columns are left out.
		if (z_p.e2s_b(cmd2_s, "PROGRAM2")) {
			sw2_b = false;
		}

		z_mt_p.program_p.sql_cnt_ix[t] = 0;

		//------------------------------------------------
		sql_s = "SELECT " + (z_p.at_s_c(opt1_si, 0) == '0' && (!z_p.e2s_b(z_p.trim_s(z_p.at_s(s_work_data_a, 0)), "") || z_p.count_s_i(s_work_data_a) != 1) ? sql_data_s("", ",", s_work_data_a) : (!sw2_b) ? "' '" : "Z_CANCEL") + " FROM " + opt3_si + z_mt_p.db_n.lock1_s + (!z_p.e2s_b(opt4_si, "") ? sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a) : "") + w_cancel_s + ((z_p.at_s_c(opt1_si, 0) == '0' || sw_p_program_b) && sw2_b ? (!z_p.e2s_b(opt4_si, "") || !z_p.e2s_b(opt5_si, "") ? " AND" : " WHERE") + z_p.DUMMY_S + " Z_CANCEL=' '" : "") + z_mt_p.db_n.lock2_s;

		// The SELECT just built reads the data columns in mode '0', and otherwise reads Z_CANCEL
		// (or a constant ' ' for PROGRAM2). Under PROGRAM2 the constant means the first column is
		// never blank. Key filters apply only when opt4 is non-empty. Any failure returns 1.
		if (z_mt_p.sql_n.sql_usr2(sql_s, usr_s) != 0L) {
			return 1;
		}

		// Rows found by the SELECT; every later branch decides on this count and on whether the
		// first returned column is blank.
		z_mt_p.program_p.sql_record_cnt_ix[t] = z_p.db_record_cnt;

		//------------------------------------------------
		if (z_p.at_s_c(opt1_si, 0) == '0') {
			// Mode '0' with no data names only runs the SELECT.
			if (z_p.e2s_b(z_p.trim_s(z_p.at_s(s_work_data_a, 0)), "") && z_p.count_s_i(s_work_data_a) == 1) {
				return 0;
			}
			for (i = 0; i < z_p.count_s_i(s_work_data_a); i++) {
				if (!w_set_name_b(z_p.trim_s(z_p.at_s(s_work_data_a, i)))) {
					return 9;
				}
				// Column i of the result goes to data name i, so the select list and s_work_data_a
				// share their order. With no row, each variable is set to "".
				if (w_set_data((z_p.db_record_cnt != 0 ? z_p.at_s(z_mt_p.sql_n.s_sql_a, i) : "")) != 0L) {
					return 9;
				}
			}
			return 0;
		}

		//------------------------------------------------
		if (sw_n_program_b) {
			// A first column that is not blank means the row is cancelled, so this case is "no
			// live row". There, modes '1' and '3' end quietly; when a live row exists, mode '2'
			// ends quietly.
			if (z_p.db_record_cnt == 0 || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
				if (z_p.e3c_b(z_p.at_s_c(opt1_si, 0), '1', '3')) {
					return 0;
				}
			} else if (z_p.at_s_c(opt1_si, 0) == '2') {
				return 0;
			}
		}

		//------------------------------------------------
		if (!sw_p_program_b) {
			// Unless sw_p_program_b is set, more than one matching row is an error. One live row
			// is also an error for mode '2' when sw_e_program_b is false. Example: 2 rows give
			// err_s "over (data count) \"2\"".
			if (1 < z_p.db_record_cnt || (0 < z_p.db_record_cnt && z_p.at_s_c(opt1_si, 0) == '2' && !sw_e_program_b && z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), ""))) {
				z_p.err_s = "over (data count) \"" + z_p.to_i_s(z_p.db_record_cnt) + "\"";
				return 1;
			}
		}
		//------------------------------------------------
		if (z_p.db_record_cnt == 0 || !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), "")) {
			// Modes '1' and '3' need an existing live row when sw_e_program_b is false. With it
			// set, mode '1' ends with 0, and mode '3' ends with 0 only if sw_p_program_b is also
			// set; otherwise it falls through to the INSERT.
			if (z_p.e3c_b(z_p.at_s_c(opt1_si, 0), '1', '3')) {
				if (!sw_e_program_b) {
					z_p.err_s = "bad (data count is zero) \"0\"";
					return 1;
				}
				if (z_p.at_s_c(opt1_si, 0) == '1' || (z_p.at_s_c(opt1_si, 0) == '3' && sw_p_program_b && sw_e_program_b)) {
					return 0;
				}
			}
		}
		//-------------------------------------------------
		if (z_p.at_s_c(opt1_si, 0) == '1') {
			// Mode '1' marks live rows as cancelled through z_update_s("CANCEL") and leaves rows
			// already cancelled alone; PROGRAM2 removes them with DELETE.
			if (sw2_b) {
				sql_s
				  = "UPDATE " + opt3_si + " SET "
				  + z_mt_p.z_update_s("CANCEL", "", "")
				  + sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a)
				  + w_cancel_s
				  + " AND Z_CANCEL=' '"
				  ;
			} else {
				sql_s
				  = "DELETE FROM " + opt3_si
				  + sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a)
				  + w_cancel_s
				  ;
			}
		} else {
			// No row at all in mode '2', or in mode '3' with sw_e_program_b set, inserts keys and
			// (when sw_data_b) data, plus the extra columns unless PROGRAM2.
			if (0 == z_p.db_record_cnt && (z_p.at_s_c(opt1_si, 0) == '2' || (z_p.at_s_c(opt1_si, 0) == '3' && sw_e_program_b))) {
				sql_s
				  = "INSERT INTO " + opt3_si
				  + sql_insert_s(sw2_b)
				  ;
			} else if (sw_data_b || (0 < z_p.db_record_cnt && !z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 0), ""))) {
				// An UPDATE is built when data columns are given, or when the found row is
				// cancelled so that it can be revived.
				sql_s
				  = "UPDATE " + opt3_si + " SET ";

				if (sw2_b) {
					sql_s
					  = sql_s
					  + z_mt_p.z_update_s("ADD_CHANGE_PROGRAM", "", "")
					  ;
					// Without the z_update_s part, sep_s stays "" so the first data assignment
					// follows SET directly.
					sep_s = ",";
				}

				tmp_s = sql_s;

				// The trailing "AND(col<>val OR ... OR Z_CANCEL<>' ')" limits the update to rows
				// that actually change or are cancelled. Example: data B='2', key A='1' gives "...
				// SET <z_update>," + dot(B) + "='2' WHERE " + dot(A) + "='1' AND(" + dot(B) +
				// "<>'2' OR Z_CANCEL<>' ')".
				sql_s
				  = sql_s
				  + (sw_data_b==false?"":sql_data_s(sep_s, ",", s_work_data_a, "=", s_data_a))
				  + sql_data_s(" WHERE ", " AND ", s_work_key_a, "=", s_key_a)
				  + w_cancel_s
				  + ((z_p.at_s_c(opt1_si, 0) == '3' && sw_p_program_b && sw2_b) ? " AND Z_CANCEL=' '" : "")
				  + (sw_data_b == false ? "" : sql_data_s(" AND(", " OR ", s_work_data_a, "<>", s_data_a) + (!sw2_b ? "" : " OR Z_CANCEL<>' '") + ")")
				  ;
			}
		}
		//--------------------------------------------
		if (0 != (rc_i = z_mt_p.sql_n.sql_usr2(sql_s, usr_s))) {
			return rc_i;
		}
		// The slot first set to rows found now holds the rows changed by the final statement.
		z_mt_p.program_p.sql_record_cnt_ix[t] = z_p.db_affected_cnt;
		return 0;
	}
	//-----------------------------------------------------------
	private bool prog_edit1_b(bool b_bi) {

		bool rc_b;

		rc_b = true;
		// Starts a fresh edit pass: edit_s is rebuilt and the cursor returns to its start.
		edit = 0;
		w_prog_edit_s_n.s = "";

		// Reads the program text up to "}" and expands it through z_mt_p.edit_b, lowercasing it
		// first when b_bi is true. edit_s is copied even on failure, so it may be empty.
		if (rc_b = z_p.prog_word_b(w_prog_edit_org_s_n, "}")) {
			rc_b
			  = z_mt_p.edit_b(
			  w_prog_edit_s_n
			  , (!b_bi ? w_prog_edit_org_s_n.s
				 : z_p.lower_s(w_prog_edit_org_s_n.s))
			  );
		}

		edit_s = w_prog_edit_s_n.s;
		return rc_b;
	}
	//------------------------------------------------------------
	private bool prog_edit2_b() {

		bool rc_b;

		rc_b = true;
		edit = 0;
		w_prog_edit_s_n.s = "";

		// Unlike prog_edit1_b, an opening "{" must come next; if it does not, err_s names the
		// current command held in w_cmd_s_n.
		if (!(rc_b = z_p.prog_left_b("{"))) {
			z_p.err_s = ("not found \"{\" or bad command \"" + w_cmd_s_n.s + "\"");
		} else if (rc_b = z_p.prog_word_b(w_prog_edit_org_s_n, "}")) {
			rc_b = z_mt_p.edit_b(w_prog_edit_s_n, w_prog_edit_org_s_n.s);
		}

		edit_s = w_prog_edit_s_n.s;
		return rc_b;
	}
	//-------------------------------------------------------------
	private bool split_data_b(
	  System.Collections.ArrayList s_name_ai
	  , System.Collections.ArrayList s_value_ai
	  , string s_si
	  ) {

		z_p.t_v(z_p.SE, "split_data_b(");

		int i;

		// Both output lists are cleared and then refilled from the comma-separated names, with
		// newlines removed. Values come from each name's found data, in the same order.
		z_p.clear_s_v(s_name_ai);
		z_p.clear_s_v(s_value_ai);
		z_p.split_comma_s_v(s_name_ai, z_p.replace_s_s(s_si, z_p.new_line_s(), ""));

		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			// Stops at the first unknown name with err_s set, leaving the lists holding only the
			// names and values before it.
			if (!z_mt_p.program_p.find_name_b(z_p.trim_s(z_p.at_s(s_name_ai, i)))) {
				z_p.err_s = "not found (name) \"" + z_p.at_s(s_name_ai, i) + "\"";
				return false;
			}
			z_p.add_s(s_value_ai, z_mt_p.sql_data_s(z_mt_p.program_p.da_find_name_data_p, ""));
		}

		return true;
	}
	//------------------------------------------------------
	private string sql_data_s(string sep1_si, string sep2_si, System.Collections.ArrayList s_name_ai
	  , string pat_si, System.Collections.ArrayList s_data_ai
	  ) {

		z_p.t_v(z_p.SE, "sql_data_s(1");
		int i;

		string res_s = "";
		// sep1_si goes before the first pair and sep2_si between pairs; an empty name list yields
		// "". Example: (" WHERE ", " AND ", [A,B], "=", ['1','2']) gives " WHERE " + dot(A) +
		// "='1' AND " + dot(B) + "='2'". s_data_ai needs at least as many entries as s_name_ai.
		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			res_s
			  = res_s
			  + (i != 0 ? sep2_si : sep1_si)
			  + z_p.dot_string_s(z_p.at_s(s_name_ai, i))
			  + pat_si + z_p.at_s(s_data_ai, i)
			  ;
		}
		return res_s;
	}
	//---------------------------------------------------
	private string sql_data_s(string sep1_si, string sep2_si
	  , System.Collections.ArrayList s_name_ai
	  ) {

		z_p.t_v(z_p.SE, "sql_data_s(2");
		int i;

		string res_s = "";
		// Same joining as the paired overload, but it emits names only, for select lists.
		for (i = 0; i < z_p.count_s_i(s_name_ai); i++) {
			res_s
			  = res_s
			  + (i != 0 ? sep2_si : sep1_si)
			  + z_p.dot_string_s(z_p.at_s(s_name_ai, i))
			  ;
		}
		return res_s;
	}
	//-------------------------------------------------------
	public bool edit_left_b(string s_si) {
		return edit_e_left_b(s_si, edit_s);
	}
	//------------------------------------------------------
	private bool edit_word_b(ii_zz_l s_ni, string s_si) {

		ii_zz_l int_n;
		ii_zz_l c_n;

		int_n = new ii_zz_l();
		c_n = new ii_zz_l();

		int_n.i = edit;

		// A "}" is appended to edit_s so the scan always meets a terminator. Afterwards the cursor
		// moves to where word_b stopped, and edit_c holds the character it returned.
		bool rc_b = z_p.word_b(s_ni, int_n, c_n, edit_s + "}", s_si, 1);

		edit = int_n.i;
		edit_c = c_n.c;

		return rc_b;   // }? not found
	}
	//---------------------------------------------------------
	private bool get_data_b(ii_zz_l s_ni, ii_zz_l c_ni, string s_si) {

		bool rc_b;

		rc_b = z_mt_p.program_p.get_data_b(s_ni, c_ni, s_si);

		return rc_b;
	}
	//-----------------------------------------------------------
	private bool w_set_name_b(string s_si) {

		z_p.t_v(z_p.SE, "w_set_name_b(");

		// Only the "#" and "%" branches set a prefix; every other outcome leaves it "".
		w_name_top_s = "";
		if (!z_p.e2s_b(s_si, "")) {
			// Checked in order: _COUNTER, a name known to program_p, a W work variable, then the
			// "#", "%", "!" and "@" prefixes. Anything else, including a single-character "#",
			// ends in "not found".
			if (z_p.e2s_b(s_si, "_COUNTER")) {   //--- COUNTER ---
				sw_counter_b = true;

				ii_data_l d_n;
				d_n = z_p.at_da(z_p.da_common_a, 0);

				w_data_n = d_n;
				w_kind_s = "WORK";
				z_p.t_v(z_p.SE, "w_set_name_b)1");
				return true;
			}
			if (z_mt_p.program_p.find_name_b(s_si)) {   // in data and @		s_name and $0001
				ii_data_l d_n;
				d_n = z_mt_p.program_p.da_find_name_data_p;

				w_data_n = d_n;
				w_kind_s = z_mt_p.program_p.find_name_kind_s;
				z_p.t_v(z_p.SE, "w_set_name_b)2");
				return true;
			}
			// Matches "W" or "w"; each call adds a new work entry, and the new last entry becomes
			// w_data_n.
			if (z_p.to_upper_c(z_p.at_s_c(s_si, 0)) == 'W') {            // work variable
				z_p.add_da(z_mt_p.program_p.da_work_a, new ii_data_l(s_si, z_p));
				ii_data_l d_n;
				d_n = z_p.at_da(z_mt_p.program_p.da_work_a, z_p.count_da_i(z_mt_p.program_p.da_work_a) - 1);

				if (z_p.length(s_si) > 1) {
					if ('0' <= z_p.at_s_c(s_si, 1) && '9' >= z_p.at_s_c(s_si, 1)) {          //  workNNN
						int i = 2;
						while (z_p.length(s_si) > i && ('0' <= z_p.at_s_c(s_si, i) && '9' >= z_p.at_s_c(s_si, i))) {
							i++;
						}
						// Example: "W12" stops the digit scan at i=3, so the substring from index
						// 1 with length 2 gives length2=12 and type "-".
						d_n.length2 = z_p.to_int1s_i(z_p.substring3_s(s_si, 1, i - 1));
						d_n.type1_s = "-";
					} else if (z_p.e3c_b(z_p.at_s_c(s_si, 1), 'E', 'F')) {                    //  workE
						d_n.type1_s = z_p.to_c_s(z_p.at_s_c(s_si, 1));
					} else if (z_p.at_s_c(s_si, 1) != 'C') {                                 //  workC
						d_n.type1_s = "!";
					}
				}

				w_data_n = d_n;
				w_kind_s = "WORK";
				z_p.t_v(z_p.SE, "w_set_name_b)3");
				return true;
			}
			if (z_p.length(s_si) >= 2) {
				if (z_p.starts_with_b(s_si, "#")) {                  //--- #0000  common  # ---
					// Common names are refused when program_c is 'T' and sw_cgi is 0.
					if (z_mt_p.program_c == 'T' && z_p.sw_cgi == 0) {
						z_p.err_s = "not use (data name time-job #..) \"" + s_si + "\"";
						z_p.t_v(z_p.SE, "w_set_name_b)4");
						return false;
					}
					w_data_n = z_mt_p.common_set_data_n(s_si, "");
					w_kind_s = "COMMON";
					w_name_top_s = "#";
					z_p.t_v(z_p.SE, "w_set_name_b)5");
					return true;
				}
				if (z_p.starts_with_b(s_si, "%")) {            //--- %HOME working service ---
					z_mt_p.get_name_add_b(z_p.da_sw_a, z_p.substring2_s(s_si, 1));

					w_data_n = z_mt_p.get_name_data_n;
					w_kind_s = "SW";
					w_name_top_s = "%";
					z_p.t_v(z_p.SE, "w_set_name_b)6");
					return true;
				}
				if (z_p.starts_with_b(s_si, "!")) {             //--- !0 ---
					if (z_mt_p.program_c == 'T') {
						z_p.err_s = "not use (data name time-job !..)  \"" + s_si + "\"";
						z_p.t_v(z_p.SE, "w_set_name_b)7");
						return false;
					}
					if (z_p.starts_with_b(z_mt_p.program_p.now_kind_s, "STOP")) {
						z_p.err_s = "not use (data name STOP.. !..) \"" + s_si + "\"";
						z_p.t_v(z_p.SE, "w_set_name_b)8");
						return false;
					}
					// Every accepted "!" name shares da_common_a[1] and overwrites its name_s with
					// the latest one.
					w_data_n = z_p.at_da(z_p.da_common_a, 1);
					w_data_n.name_s = s_si;

					w_kind_s = "KEEP";
					z_p.t_v(z_p.SE, "w_set_name_b)9");
					return true;
				}
				if (z_p.starts_with_b(s_si, "@")) {                   //--- @0000  edit data  @ ---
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
	//-----------------------------------------------------------------
	public int section(int prog_i) {
		// Uses "?" and the current entry da_now_ap[now_cnt] of program_p.
		return section("?", z_p.at_da(z_mt_p.program_p.da_now_ap, z_mt_p.program_p.now_cnt), prog_i);
	}
	//-----------------------------------------------------------------
	private string shift_comma_s(string si, int ii) {

		z_p.t_v(z_p.SE, "shift_comma_s(");
		int head_i;
		int tail_i;

		head_i = -1;
		tail_i = z_p.length(si) - 1;

		// Moves past ii commas and returns "" if there are fewer than ii. With ii=0, head_i
		// becomes 0 and the whole string is used.
		for (; 0 < ii; ii--) {
			if ((head_i = z_p.index3c_i(si, ',', head_i + 1)) == -1) {
				return "";
			}
		}

		head_i
		  = head_i + 1;

		// Trims spaces, CR and LF from both ends of what follows the comma. Example: "a, b ,c "
		// with ii=1 starts at index 3 and ends at index 6, returning "b ,c".
		for (; head_i < z_p.length(si); head_i++) {
			if (!z_p.e4c_b(z_p.at_s_c(si, head_i), ' ', '\n', '\r')) {
				break;
			}
		}

		for (; 0 < tail_i; tail_i--) {
			if (!z_p.e4c_b(z_p.at_s_c(si, tail_i), ' ', '\n', '\r')) {
				break;
			}
		}

		return z_p.substring3_s(si, head_i, tail_i - head_i + 1);
	}
	//-------------------------------------
	private void opt1_sx_v() {

		z_p.t_v(z_p.SE, "opt1_sx_v(");
		int tail_i;

		// Each comma piece of opt1_s is cleaned in place, so opt1_sx has one trimmed element per
		// piece, empty ones included.
		opt1_sx = z_p.split_sx(opt1_s, ',');

		for (tail_i = 0; tail_i < z_p.count_sx_i(opt1_sx); tail_i++) {
			opt1_sx[tail_i] = z_p.trim_s(z_p.replace_rn_s(opt1_sx[tail_i], ' '));
		}
	}
}
