/*
 * Prepares the main table of a query, resolves data names and returns data values and display
 * offsets. The two-argument find_name_b is a cursor search: it starts at the shared find_name_i
 * and leaves the match in find_name_i and da_find_name_data_p. The one-argument find_name_b and
 * exit_b set that cursor before they call it. get_data_b first tries a lookup with an empty
 * prefix. It may then retry with a "$" prefix, depending on how many entries pr_a holds.
 */
using System.Collections;
public partial class  ii_program_l {
  bool set_table_b() {
    // An empty alias falls back to "X1", so the FROM clause and the keep lists always carry an
    // alias.
    if (z_p.e2s_b(table_alias_s, "")) {
      table_alias_s = "X1";
    }
    z_p.add_s(s_join_alias_my_a, table_alias_s);
    z_p.add_s(s_join_alias_other_a, "");
    z_p.add_s(s_join_a, "FROM " + table_s + " " + table_alias_s);
    z_p.add_s(s_keep_alias_a, table_alias_s);
    z_p.add_s(s_keep_table_a, table_s);
    // The alias goes in with a "&" prefix, and any nonzero return stops the setup with false.
    if (z_mt_p.sql_n.set_table_da_i(da_table_a, "&" + table_alias_s, z_mt_p.edit_s(table_s), z_p.inp_out_s, 0) != 
    0) {
      return false;
    }
    // When the first returned value equals "0", Z_CANCEL_WHERE is set to "-" in da_sw_a.
    if (z_p.e2s_b(z_mt_p.sql_n.z_value_sx[0], "0")) {
      z_mt_p.set_name_data_b(z_p.da_sw_a, "Z_CANCEL_WHERE", 
      "-");
    }
    return true;
  }
  bool data_set_b(ii_zz_l s_ni) {
       return data_set_b(s_ni,0);
  }
  /// <summary>
  /// With sw_ii 0 the text is left as is, 1 applies space_cut_s, and 2 trims first and then applies
  /// space_cut_s. Empty text returns true before edit_b runs.
  /// </summary>
  bool data_set_b(ii_zz_l s_ni, int sw_ii) {
    z_p.t_v(z_p.PR, "data_set_b(");
    z_p.prog_word_b(s_ni, "\t");
    z_mt_p.edit_b(s_ni, s_ni.s);
    if (sw_ii != 0) {
      if (sw_ii == 2) {
        s_ni.s = z_p.trim_s(s_ni.s);
      }
      s_ni.s = z_mt_p.space_cut_s(s_ni.s);
    }
    if (z_p.e2s_b(s_ni.s, "")) {
      return true;
    }
    if (!z_mt_p.edit_b(s_ni, s_ni.s)) {
      return false;
    }
    if (z_p.e2s_b(s_ni.s, "")) {
      return true;
    }
    // Text starting with '$' must resolve through get_data_b, and a failed lookup fails the whole
    // call.
    if (z_p.at_s_c(s_ni.s, 0) == '$') {
      var zz_s_n = new ii_zz_l();
      var ok_b = get_data_b(s_ni
      , zz_s_n
      , s_ni.s);
      if (!ok_b) {
        return false;
      }
    }
    // The result is upper-cased whether or not it started with '$'.
    s_ni.s = z_p.upper_s(s_ni.s);
    return true;
  }
  public bool exit_b(string s_si, string cmd_si) {
    z_p.t_v(z_p.PR, "exit_b(");
    // A match is accepted if it lies past now_cnt, or if it is at now_cnt and cmd_si is "EXIT".
    // For example, with now_cnt 3 and a match at 3, any other command gives the error.
    if (z_p.e4s_b(now_kind_s, "SET", "DATA"
    , "START")) {
      find_name_i = now_cnt;
      if (find_name_b(s_si, da_now_ap)) {
        if (find_name_i != now_cnt || z_p.e2s_b(cmd_si
        , "EXIT")) {
          exit_cnt = find_name_i;
          return true;
        }
      }
    }
    z_p.err_s = "not found (data name) " + cmd_si + "[" + s_si
    + "]";
    return false;
  }
  public bool find_name_b(string s_si) {
    z_p.t_v(z_p.PR, "find_name_b(");
    // DATA is searched from index 1 and the other lists from 0. On total failure the last search
    // leaves find_name_i at -1.
    find_name_i = 1;
    find_name_kind_s = "DATA";
    if (find_name_b(s_si, da_data_a)) {
      z_p.t_v(z_p.PR, "find_name_b)1");
      return true;
    }
    find_name_i = 0;
    find_name_kind_s = "SET";
    if (find_name_b(s_si, da_set_a)) {
      z_p.t_v(z_p.PR, "find_name_b)2");
      return true;
    }
    find_name_i = 0;
    find_name_kind_s = "WORK";
    if (find_name_b(s_si, da_work_a)) {
      z_p.t_v(z_p.PR, "find_name_b)3");
      return true;
    }
    find_name_i = 0;
    find_name_kind_s = "TABLE";
    if (find_name_b(s_si, da_table_a)) {
      z_p.t_v(z_p.PR, "find_name_b)4");
      return true;
    }
    z_p.t_v(z_p.PR, "find_name_b)5");
    return false;
  }
  public bool find_name_b(string s_si, ArrayList da_ai) {
    // The scan resumes from the caller's find_name_i instead of 0. A hit leaves find_name_i on the
    // matching index.
    s_si = z_p.upper_s(s_si);
    while (z_p.count_da_i(da_ai) > find_name_i) {
      if (z_p.e2s_b(z_p.at_da(da_ai, find_name_i).name_s
      , s_si)) {
        da_find_name_data_p = z_p.at_da(da_ai, find_name_i);
        return true;
      }
      find_name_i++;
    }
    find_name_i = -1;
    da_find_name_data_p = null;
    return false;
  }
  public int offset_x_i(int line_ii) {
    // The horizontal offset applies only to lines below click_set_bottom, and only while
    // sw_x_scroll is 1.
    if (sw_x_scroll == 1 && line_ii > click_set_bottom) {
      return scroll_x_offset;
    }
    return 0;
  }
  public int offset_y_i(int line_ii, int column_ii) {
    if (sw_y_scroll == 1 && line_ii >= scroll_y_line_top
    ) {
      return scroll_y_offset;
    }
    return 0;
  }
  public bool set_data_data_b(string name_si, ArrayList da_ai
  ) {
    z_p.t_v(z_p.PR, "set_data_data_b(");
    var i = 0;
    while (z_p.count_da_i(da_ai) > i) {
      if (z_p.e2s_b(z_p.at_da(da_ai, i).name_s, name_si
        )) {
        da_set_data_data_p = z_p.at_da(da_ai, i);
        set_data_data_s = da_set_data_data_p.data_s;
        // The type is the first character of type1_s, or a space when type1_s is empty. This
        // search starts at 0 and does not upper-case the name.
        set_data_type_c = 1 <= z_p.length(
        da_set_data_data_p.type1_s) ? z_p.at_s_c(da_set_data_data_p.type1_s, 0) : ' ';
        z_p.t_v(z_p.PR, "set_data_data_b)1");
        return true;
      }
      i++;
    }
    da_set_data_data_p = null;
    set_data_data_s = "";
    set_data_type_c = ' ';
    z_p.t_v(z_p.PR, "set_data_data_b)2");
    return false;
  }
  public string func_date_s(string si, int sw_date) {
    if (sw_date == 1) {
      return si;
    }
    // With date1 "A(", date2 "", date3 ",", date4 ")" and si "x", the result is "A(x,x)".
    return z_mt_p.db_n.date1_s + si + (!z_p.e2s_b(
    z_mt_p.db_n.date2_s, "") ? z_mt_p.db_n.date2_s + si : "") + (!z_p.e2s_b(z_mt_p.db_n.date3_s, ""
    ) ? z_mt_p.db_n.date3_s + si : "") + z_mt_p.db_n.date4_s;
  }
  /// <summary>
  /// A failed lookup and an empty value both return "".
  /// </summary>
  public string get_data_s(string s_si) {
    z_p.t_v(z_p.PR, "get_data_s(");
    var s_ni = new ii_zz_l();
    var type_c_i = new ii_zz_l();
    var ok_b = get_data_b(s_ni
    , type_c_i
    , s_si);
    var s2_s = s_ni.s;
    if (ok_b) {
      return s2_s;
    }
    return "";
  }
  public bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni
  , string s_si) {
      return get_data_b(s_ni,type_c_ni,s_si,0);
      }
  public bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni
  , string s_si, int sw_ii) {
    if (get_data_b(s_ni, type_c_ni, "", s_si, sw_ii)
    ) {
      return true;
    }
    // When program_c is 'T' or the first character is one of the listed ones, the search stops
    // after the unprefixed attempt.
    if (z_mt_p.program_c == 'T' || z_p.e8c_b(z_p.at_s_c(
    s_si, 0), '%', '_', '#', '!', '@', '^', ' ')) {
      return false;
    }
    if (z_p.at_s_c(s_si, 0) == '$') {
      // A '$' name that was not found still returns true when pr_a holds exactly one entry.
      if (z_p.count_pr_i(z_mt_p.program_list_n.pr_a) == 
      1) {
        return true;
      }
      return false;
    }
    if (1 < z_p.count_pr_i(z_mt_p.program_list_n.pr_a
    )) {
      if (get_data_b(s_ni, type_c_ni, "$", s_si, sw_ii)
      ) {
        return true;
      }
    }
    return false;
  }
}
