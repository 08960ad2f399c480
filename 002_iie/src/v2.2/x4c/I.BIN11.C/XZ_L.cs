/*
 * Holds program-wide settings and state, such as OS kind, paths, language, login, SQL and error
 * fields, and wraps string, list, number, date, file, process and dialog operations behind short
 * named methods. The constructor sets the OS and path fields through sub_v, and path helpers such
 * as get_tmp_path_s then combine os_drive_s and dir_s with system_s, test_s and main_program_s.
 * Many helpers report failure through shared fields rather than exceptions: err_s holds the last
 * error message, e_err_s the last failed membership test, and return_b the outcome of the numeric
 * converters, so callers read them right after the call. The text-width helpers all use kind_code
 * to tell half-width and full-width characters, half-width kana, surrogate pairs and combining
 * marks apart. The prog_* helpers walk the text in prog_s_n.s with the shared cursor prog_n.
 */
using System;
using System.IO;
using System.Collections;
using System.Net.Sockets;
using System.Net.Mail;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Text;
using System.IO.Compression;
using System.Web;

public class ii_z_l {

public ii_version_l version_n;
public string version_s;
public string service_name_s;
/// <summary>
/// Used as a prefix of service_name_s and, outside TIME and SRVC mode, as a suffix of the BIN
/// folder name in get_bin_path_s.
/// </summary>
public string iv_s;
public string[] parameter_sx;
public string prog_save_s;
public string computer_s;
public string os_drive_s;
public string os_ver_s;

/// <summary>
/// Shared state of the prog_* helpers: prog_s_n.s is the text being scanned, prog_n.i the cursor
/// that each call advances, and prog_c_n.c the delimiter that word_b found last.
/// </summary>
public   ii_zz_l prog_n; public   ii_zz_l prog_s_n; public   ii_zz_l prog_c_n;
public   System.Drawing.Font Font_n; public   System.Drawing.Graphics Graphics_n;
public   System.Drawing.Font Font_now_n; public   System.Drawing.Brush Brush_now_n;
public   float            old_xx_f; public   float            old_yy_f; public   float            old_x_f; public   float            end_x_f; public   float            y_left_f; public   float            x_len_f; public   float            y_len_f;
public   float            xx_f; public   float            yy_f; public   float            left_f; public   float            right_f;
public   int              x_len; public   int              x_left; public   int              x; public   int              y;

public enum prog_e {BEGIN,AA,END,KE,ME,PR,SE,LI, LI2,KE2,ME2,PR2,SE2}
/// <summary>
/// Trace levels for t_v; t_v prints only levels that are not greater than END.
/// </summary>
public int    BEGIN =  0;
public int      END =  2;
public int       AA =  1;
public int       ME =  4;
public int      ME2 = 10;
public int       KE =  3;
public int      KE2 =  9;
public int       LI =  7;
public int      LI2 =  7;
public int       PR =  5;
public int      PR2 = 11;
public int       SE =  6;
public int      SE2 = 12;

public   int              lang_font_org = 12;
public   readonly string  DUMMY_S = "";
/// <summary>
/// Set by sub_v to 'W' when the system directory starts with a drive letter and to 'U' otherwise;
/// command2 uses it to choose cmd or sh.
/// </summary>
public   char             os_c = ' ';
public   readonly char    FRAMEWORK_C  = '4';
public   string           main_program_s = "";
/// <summary>
/// Path separator and delete command, chosen by sub_v from os_c: backslash and DEL on 'W', slash
/// and RM otherwise.
/// </summary>
public   string           dir_s = ""; public   string           rm_s = "";
/// <summary>
/// Set by the string and key membership helpers (e2s_b to e10s_b, e2k_b, e3k_b) to a message
/// listing the allowed values whenever the test fails; a successful test leaves it unchanged.
/// </summary>
public   string           e_err_s = "";
/// <summary>
/// Success flag written by to_decimal_d, to_double_o and to_int_check on every call; compare reads
/// it right after each conversion.
/// </summary>
public   bool             return_b = false;
public   int              x_font2 = 0;
public   string           lang_font_org_s = "MS Gothic";
public   string           font_s = "MS Gothic";
public System.Collections.ArrayList s_arg_a = new System.Collections.ArrayList();
public   int              sw_printer = 0;
public   bool             cgi_password_b = true;
public   int              sw_cgi = 0;
public   int              sleep_count = 0;
public   string           cgi_info_s = "";
public   string           cgi_info_begin_s = "";
public   string           cgi_info_job_s = "";
public   string           cgi_info_end_s = "";

public readonly int SERVICE_PORT_NO = 65432;
public readonly int X_MAX = 80;
public readonly int Y_MAX = 25;
public readonly int COMMIT   = 0;
public readonly int ROLLBACK = 1;
public readonly int        NOT_TRANSACTION = -1;

public char head_c = 'N';
public char input_c = ' ';
public string inp_out_s = "INP";
public string receive_lang_s = "";
public string receive_system_s = "";
public string receive_job_s = "";
public string receive_person_s = "";
public string receive_computer_name_s = "";
public string receive_s = "";
public string receive_sw_s = "0";
public System.Collections.ArrayList da_security_a = new System.Collections.ArrayList();
public bool sw_click_b = false;

public   int              sw_program = -1;
public   int              sw_exe = 0;
public   int              sw_setup = 0;
public   int              sw_mouse = -1; public   int sw_job_use = 0;
public   int              sw_return_sql = 0;
public   int              scroll_x_now = 0; public   int x_now = 0; public   int scroll_y_now = 0; public   int y_now = 0;
public   int              timer = 0;
public   int              sw_beep = 0;
public   int              sw_beep_udp = 0;
public int sql_limit = 0;
public int sql_count_123 = 0;
public int split_count = 0;
public int timeout_connect = 30;
public int timeout_sql = 600;
public int form_percent = 0;

public   string           person_security_s = "";
public   string           setup_s = "";
public   string           hh_s = ""; public   string           mm_s = "";
public string menu_permission_s= "ZZZZ";
public string part_s = "ZZ";
public string lang_s = "JA";
public string lang_system_s = "";
public string real_test_s= "REAL";
public string test_s     = "REAL";
public string computer_name_s = "";
public string server_name_s = "";
public string system_s = "";
public string system_name_s = "";
public string db_i_error_s = "";
/// <summary>
/// err_s holds the message of the last failure reported by the file, process, directory, encoding
/// and numeric helpers; nothing here clears it on success.
/// </summary>
public string err_s = ""; public string err11_s = ""; public string err2_s = ""; public string err21_s = ""; public string err3_s = "";
public string scroll_s = "";
public string trace_file_s = "_TRACE.TXT";
public string trace_add_s = "OT";
public string sw_trace_s = "";
public string exe_name_s = "";
public string exe_option_s = "";
public string exe_param_s = "30/600";
public string exe_path_s = "";
public string password_s = "";
public string job_name_s = "";
public string title_s = "";
public string menu_kind_s = "INPUT";
public string password_check_s = "ng";
public string password64_check_s = "NG";
public string password_test_s = "";
public string password_real_s = "";
public string menu_security_s = "A";
public string password_link_s = "";
public string instance_s = "";
public string registry_key_s = "";
public string x_s = "";
public string set_s = "";
public string trim_trim_s = "";
public string db_error_s = "";
public string registry_s = "";
public string person_permission_s = "";
public string sql_s = ""; public string sql_old_s = "";
public string sql_program_s = "";
/// <summary>
/// Date order used by date_time_edit_s: "Y" for year-month-day, "M" for month-day-year, and any
/// other value for day-month-year.
/// </summary>
public string date_ymd_s = "Y";
public string date_sep_s = "-";
public string job_s = "ZZZZ000000";
public string job_cgi_s = "zzzz800000";
public string password_cgi_s = "";
public string person_cgi_s = "";
public string person_s = " ";
public string person_name_s = "";
public string db_soft_s = "";
public   char             db_c = ' ';
/// <summary>
/// Each CHECK2 list alternates a type code with its label, separated by commas; a leading comma
/// gives the first pair an empty code, as in ",Normal".
/// </summary>
public readonly string CHECK2_TYPE1_DECIMAL_S = "+,{Numeric}.[0-9],-,{Numeric}-.[0-9]";
public readonly string CHECK2_TYPE2_DECIMAL_S = ",Normal,C,No Comma,Z,Display 0,E,C+Z";
public readonly string CHECK2_TYPE1_NCHAR_S = "/,All,*,All+IME,!,Full All,N,Name[0-9A-Z_(Japanese)],:,File Name(Japanese),J,Japanese Only";
/// <summary>
/// Holds the code characters of CHECK2_TYPE1_NCHAR_S in the same order.
/// </summary>
public readonly string TYPE1_NCHAR_S = "/*!N:J";
public readonly string CHECK2_TYPE1_CHAR_S = ",Default(ASCII)[^`~{}]],9,[0-9],A,[0-9A-Z],B,BarCode39,C,[0-9A-Z] or -,D,Date(8),H,ASCII ALL,I,File Name,M,Name[0-9A-Z_],S,String(ASCII)[^`~{}]],T,DateTime(17),U,Upper(ASCII)[^ `~{}]],V,(ASCII)[^ ],Z,[A-Z]";
public readonly string CHECK2_TYPE1_FLOAT_S = "F,Float";
public readonly string CHECK2_TYPE1_INT_S = "+,{Numeric}[0-9],-,{Numeric}-[0-9]";
public readonly string CHECK2_TYPE1_DATETIME_S = "E,DateTime";
public readonly string CHECK2_TYPE2_NCHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}],K,Kana";
/// <summary>
/// Holds the one code that CHECK2_TYPE2_NCHAR_S adds to the codes of CHECK2_TYPE2_CHAR_S.
/// </summary>
public readonly string TYPE2_NCHAR_S = "K";
public readonly string CHECK2_TYPE2_CHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}]";

public string begin_program_s = "NOT";
public string page_sw_s = "";
public int db_record_cnt = 0; public int db_column_cnt = 0; public int db_affected_cnt = 0;
public int db_cancel = -1;

public System.Collections.ArrayList da_common_a = new System.Collections.ArrayList();
public System.Collections.ArrayList da_fix_a = new System.Collections.ArrayList();
public System.Collections.ArrayList da_sw_a = new System.Collections.ArrayList();
/// <summary>
/// s_lang_name_a and s_lang_a are parallel lists: lang_find_s looks a key up in the first and
/// returns the text at the same index of the second.
/// </summary>
public   System.Collections.ArrayList s_lang_a = new System.Collections.ArrayList(); public   System.Collections.ArrayList s_lang_name_a = new System.Collections.ArrayList(); public   System.Collections.ArrayList s_program_a = new System.Collections.ArrayList(); public   System.Collections.ArrayList s_program_name_a = new System.Collections.ArrayList(); public   System.Collections.ArrayList s_copy_etc_name_a = new System.Collections.ArrayList(); public   System.Collections.ArrayList i_copy_etc_start_a = new System.Collections.ArrayList(); public   System.Collections.ArrayList i_copy_etc_end_a = new System.Collections.ArrayList();
public   int              program_a_max = 0;
private  int              rc = 0;

public   readonly int FOCUS_START_M2      = -2;
public   readonly int FOCUS_OFF_M1        = -1;
public   readonly int FOCUS_OFF_TO_ON_0   =  0;
public   readonly int FOCUS_ON_TO_ON_1    =  1;
public   readonly int FOCUS_MOUSE_MOVE_2  =  2;
public   readonly int SW_OFF_0 = 0;
public   readonly int SW_ON_1 = 1;
public   readonly int SW_ERROR_5 = 5;
public   readonly int SW_ABORT_9 = 9;
/// <summary>
/// Results of kind_code: combining mark, half-width, full-width, half-width kana and surrogate;
/// form_length and set_display_s turn them into display widths and mask characters.
/// </summary>
public   readonly int UNION_0 = 0;
public   readonly int HALF_1 = 1;
public   readonly int FULL_2 = 2;
public   readonly int KANA_3 = 3;
public   readonly int SURROGATE_4 = 4;
public   string           prog_word_s = "";

/// <summary>
/// Adds each command-line argument to s_arg_a in order, then runs the shared setup in sub_v.
/// </summary>
public   ii_z_l(string main_program_si, string[] arg_sxi) {
	prog_n = new ii_zz_l();
	prog_s_n = new ii_zz_l();
	prog_c_n = new ii_zz_l();
	for (int arg_i = 0; arg_i < count_sx_i(arg_sxi); arg_i++) {
		add_s(s_arg_a, arg_sxi[arg_i]);
	}
	sub_v(main_program_si);
}
/// <summary>
/// Runs the same setup but leaves s_arg_a empty.
/// </summary>
public   ii_z_l(string main_program_s) { sub_v(main_program_s); }

/// <summary>
/// Levels greater than END (2) return before printing, so only BEGIN, AA and END reach the console;
/// AA prints as "AA/text", and levels that match no branch print with an empty name, as "/text".
/// </summary>
public void t_v(int trace_i, string s_i) {
	if (END < trace_i) {
		return;
	}
	string name_s = "";
	if (AA == trace_i) {
		name_s = "AA";
	} else if (ME == trace_i) {
		name_s = "ME";
	} else if (ME2 == trace_i) {
		name_s = "ME2";
	} else if (KE == trace_i) {
		name_s = "KE";
	} else if (KE2 == trace_i) {
		name_s = "KE2";
	} else if (LI == trace_i) {
		name_s = "LI";
	} else if (LI2 == trace_i) {
		name_s = "LI2";
	} else if (PR == trace_i) {
		name_s = "PR";
	} else if (PR2 == trace_i) {
		name_s = "PR2";
	} else if (SE == trace_i) {
		name_s = "SE";
	} else if (SE2 == trace_i) {
		name_s = "SE2";
	}
	console_write_v(name_s + "/" + s_i);
}

/// <summary>
/// Fills the OS, machine and path fields; the path helpers depend on os_drive_s and dir_s, so it
/// has to run before any of them, which both constructors ensure.
/// </summary>
private void sub_v(string main_program_si) {
	version_n = new ii_version_l(this);
	main_program_s = main_program_si;
	string system_dir_s = System.Environment.SystemDirectory;
	// A system directory whose second character is ':' (for example "C:\Windows\system32") marks a
	// Windows host 'W'; any other form is treated as Unix-like 'U'.
	os_c = (2 < system_dir_s.Length && system_dir_s[1] == ':') ? 'W' : 'U';
	service_name_s = iv_s + "SRVCW4"; 
	computer_name_s = machine_name_s(); 
	server_name_s = upper_s(computer_name_s); 
	// computer_s is the upper-cased short machine name with each '-' replaced by '_', e.g. "pc-01"
	// becomes "PC_01".
	computer_s = replace_c_s(server_name_s, '-','_'); 
	if (os_c == 'W') { 
		dir_s = "\\";
		rm_s = "DEL";
		// On Windows the drive is the first two characters of the system directory, e.g. "C:";
		// other hosts use "/home" as the base of every path.
		os_drive_s = substring3_s(System.Environment.SystemDirectory, 0, 2);
	} else { 
		dir_s = "/";
		rm_s = "RM";
		os_drive_s = "/home";
	} 
	os_ver_s = System.Environment.OSVersion.ToString();
	// The executable name is the command line up to its first space, with double quotes trimmed
	// from both ends; when there is no space the whole command line is used.
	int pos_system = index2c_i(System.Environment.CommandLine, ' '); 
	if (pos_system == -1) { 
		exe_name_s = System.Environment.CommandLine.Trim('"'); 
	} else { 
		exe_name_s = substring3_s(System.Environment.CommandLine, 0, pos_system).Trim('"'); 
	} 
	exe_path_s = get_current_directory_s();
}

public void console_write_v(string si) {
	System.Console.WriteLine(si);
}
public string console_read_s() {
	return System.Console.ReadLine();
}

/// <summary>
/// Returns 0 for a null string, because the exception from reading Length is caught.
/// </summary>
public int length(string si) {
	try {
		return si.Length;
	} catch (System.Exception) {
		return 0;
	}
}
public int at_s_i(string si, int ii) {
	return to_c_i(at_s_c(si, ii));
}
/// <summary>
/// A negative index is clamped to 0 and an index past the end yields a space, so callers can read
/// ahead without a bounds check; a null string still throws.
/// </summary>
public char at_s_c(string si, int ii) {
	if (0 > ii) {
		ii = 0;
	}
	if (si.Length < ii + 1) {
		return ' ';
	}
	return si[ii];
}
public int to_c_i(char c_i) {
	return c_i;
}
public string to_c_s(char c_i) {
	return c_i.ToString();
}
public string to_i_s(int i_i) {
	return i_i.ToString();
}
public string to_cx_s(char[] cx_i, int i_i) {
	return substring3_s(new string(cx_i), 0, i_i);
}
/// <summary>
/// Clamps a negative start to 0 and returns "" when start is at or past the end, instead of
/// throwing as Substring would.
/// </summary>
public string substring2_s(string si, int start) {
	if (0 > start) {
		start = 0;
	}
	if (si.Length < start + 1) {
		return "";
	}
	return si.Substring(start);
}
/// <summary>
/// Clamps start and length so the call never throws for a non-null string: ("abc", 1, 5) gives
/// "bc", ("abc", 5, 1) gives "", and a negative length gives "".
/// </summary>
public string substring3_s(string si, int start, int length) {
	if (0 > start) {
		start = 0;
	}
	if (0 > length) {
		length = 0;
	}
	if (si.Length < start + 1) {
		return "";
	}
	if (si.Length < start + length) {
		length = si.Length - start;
	}
	return si.Substring(start, length);
}
public string trim_s(string si) {
	return si.Trim();
}
public string trim_start_s(string si) {
	return si.TrimStart();
}
public string trim_end_s(string si) {
	return si.TrimEnd();
}
public string pad_start_s(string si, int ii) {
	return pad_start_s(si, ii, ' ');
}
public string pad_start_s(string si, int ii, char ci) {
	return si.PadLeft(ii, ci);
}
public string pad_end_s(string si, int ii) {
	return pad_end_s(si, ii, ' ');
}
public string pad_end_s(string si, int ii, char ci) {
	return si.PadRight(ii, ci);
}
public string lower_s(string si) {
	return si.ToLower();
}
public string upper_s(string si) {
	return si.ToUpper();
}
public System.Collections.ArrayList to_sa_sa(System.Collections.ArrayList s_ai) {
	return new System.Collections.ArrayList(s_ai);
}
public System.Collections.ArrayList to_ca_ca(System.Collections.ArrayList c_ai) {
	return new System.Collections.ArrayList(c_ai);
}
public string to1_i_s(int ii) {
	return System.Convert.ToString(ii);
}
/// <summary>
/// Pads with leading zeros to length_ii digits, e.g. (5, 2) gives "05"; longer numbers are not cut.
/// </summary>
public string to2_i_s(int ii, int length_ii) {
	return ii.ToString("D" + length_ii);
}
public string to_o_s(double oi) {
	return oi.ToString();
}
public string to_d_s(decimal di) {
	return di.ToString();
}
public string replace_c_s(string si, char before_ci, char after_ci) {
	return si.Replace(before_ci, after_ci);
}
public string replace_s_s(string si, string before_si, string after_si) {
	return si.Replace(before_si, after_si);
}
/// <summary>
/// If the encoding name is unknown or encoding fails, the input is returned unchanged rather than
/// an error being reported.
/// </summary>
public string url_encode_s(string si, string encode_si) {
	try {
		return System.Web.HttpUtility.UrlEncode(si, System.Text.Encoding.GetEncoding(encode_si));
	} catch (System.Exception) {
		return si;
	}
}
/// <summary>
/// Upper-cases the name, then maps "/", "", and the UTF-8, EUC-JP and Shift_JIS spellings to
/// standard names; any other name is returned upper-cased. The e*s_b calls also set e_err_s when
/// they miss.
/// </summary>
public string encode_s(string encode_si) {
	encode_si = upper_s(encode_si);
	if (e2s_b(encode_si, "/")) {
		return "utf-8";
	}
	if (e5s_b(encode_si, "", "UTF_8", "UTF-8", "UTF8")) {
		return "utf-8";
	}
	if (e4s_b(encode_si, "EUC_JP", "EUC-JP", "EUCJP")) {
		return "euc-jp";
	}
	if (e4s_b(encode_si, "SHIFT_JIS", "SHIFT-JIS", "SJIS")) {
		return "shift_jis";
	}
	return encode_si;
}
public string url_decode_s(string si, string encode_si) {
	try {
		return System.Web.HttpUtility.UrlDecode(si, System.Text.Encoding.GetEncoding(encode_si));
	} catch (System.Exception) {
		return si;
	}
}
/// <summary>
/// Strips the values from a comma list of name=value pairs and keeps the names and commas:
/// "a=1,b='x,y'" gives "a,b". After '=' a comma ends the value only outside single quotes, and text
/// after a final '=' is dropped.
/// </summary>
public string name_only_s(string si) {
	string result_s = "";
	int pos = 0;
	int start = 0;
	int quote_sw = 0;
	for (; pos < length(si); pos++) {
		if (at_s_c(si, pos) == '\'') {
			if (quote_sw == 1) {
				quote_sw = 2;
			} else if (quote_sw == 2) {
				quote_sw = 1;
			}
		} else if (quote_sw == 0 && e2c_b(at_s_c(si, pos), '=')) {
			result_s += substring3_s(si, start, pos - start);
			quote_sw = 1;
		} else if (quote_sw == 1 && e2c_b(at_s_c(si, pos), ',')) {
			quote_sw = 0;
			start = pos;
		}
	}
	if (quote_sw == 0) {
		result_s += substring3_s(si, start, pos - start);
	}
	return result_s;
}
/// <summary>
/// Clears the list, then adds each piece, empty pieces included, so "a,,b" gives three items; the
/// piece count is also written to the console.
/// </summary>
public void split_s_v(System.Collections.ArrayList s_out_ai, string si, char split_ci) {
	clear_s_v(s_out_ai);
	string[] w_sx = si.Split(new char[] { split_ci }, System.StringSplitOptions.None);
	for (int item_i = 0; item_i < count_sx_i(w_sx); item_i++) {
		add_s(s_out_ai, w_sx[item_i]);
	}
	console_write_v("count_sx_i(w_sx)=" + count_sx_i(w_sx));
}
public string[] split_sx(string si, char split_ci) {
	return si.Split(new char[] { split_ci }, System.StringSplitOptions.None);
}
public int index2s_i(string si, string find_si) {
	return index3s_i(si, find_si, 0);
}
public int index3s_i(string si, string find_si, int start) {
	return si.IndexOf(find_si, start);
}
public int index2c_i(string si, char find_ci) {
	return index3c_i(si, find_ci, 0);
}
public int index3c_i(string si, char find_ci, int start) {
	return si.IndexOf(find_ci, start);
}
public int index2sx_i(string[] sxi, string find_si) {
	return index3sx_i(sxi, find_si, 0);
}
public int index3sx_i(string[] sxi, string find_si, int start) {
	return System.Array.IndexOf<string>(sxi, find_si, start);
}
public int index2as_i(System.Collections.ArrayList s_ai, string find_si) {
	return index3as_i(s_ai, find_si, 0);
}
public int index3as_i(System.Collections.ArrayList s_ai, string find_si, int start) {
	return s_ai.IndexOf(find_si, start);
}
public int index2ac_i(System.Collections.ArrayList c_ai, char find_ci) {
	return index3ac_i(c_ai, find_ci, 0);
}
public int index3ac_i(System.Collections.ArrayList c_ai, char find_ci, int start) {
	return c_ai.IndexOf(find_ci, start);
}
public int last_index2s_i(string si, string find_si) {
	return si.LastIndexOf(find_si);
}
public int last_index3s_i(string si, string find_si, int start) {
	return si.LastIndexOf(find_si, start);
}
public int last_index2c_i(string si, char find_ci) {
	return si.LastIndexOf(find_ci);
}
public int last_index3c_i(string si, char find_ci, int start) {
	return si.LastIndexOf(find_ci, start);
}
public int index2sc_i(string si, string find_si) {
	return index3sc_i(si, find_si, 0);
}
/// <summary>
/// Finds the first position at or after start_i whose character is any character of find_si, not
/// the string find_si itself: ("ab,c", ",\"") gives 2; -1 when none occurs.
/// </summary>
public int index3sc_i(string si, string find_si, int start_i) {
	for (int pos = start_i; pos < length(si); pos++) {
		for (int find_i = 0; find_i < length(find_si); find_i++) {
			if (at_s_c(si, pos) == at_s_c(find_si, find_i)) {
				return pos;
			}
		}
	}
	return -1;
}
public bool ends_with_b(string si, string ends_si) {
	return si.EndsWith(ends_si);
}
public bool starts_with_b(string si, string starts_si) {
	return si.StartsWith(starts_si);
}
public int to_int1s_i(string si) {
	try {
		return System.Convert.ToInt32(si);
	} catch (System.Exception) {
		return 0;
	}
}
/// <summary>
/// The second argument is the number base passed to Convert.ToInt32, e.g. ("ff", 16) gives 255; an
/// invalid base or text gives 0.
/// </summary>
public int to_int2s_i(string si, int ii) {
	try {
		return System.Convert.ToInt32(si, ii);
	} catch (System.Exception) {
		return 0;
	}
}
public int to_int_c_i(char ci) {
	return to_int1s_i(ci.ToString());
}
public char to_upper_c(char ci) {
	return char.ToUpper(ci);
}
public char to_lower_c(char ci) {
	return char.ToLower(ci);
}
public bool is_upper_b(char ci) {
	return char.IsUpper(ci);
}
public bool is_lower_b(char ci) {
	return char.IsLower(ci);
}
public bool is_digit_b(char ci) {
	return char.IsDigit(ci);
}
public bool is_letter_b(char ci) {
	return char.IsLetter(ci);
}
public int count_sx_i(string[] sxi) {
	return sxi.Length;
}
/// <summary>
/// All the typed count_* variants return the same ArrayList Count; only their names differ.
/// </summary>
public int count_b_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_c_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_da_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_i_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_f_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_pa_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_pr_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_p_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_re_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_s_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_wr_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count_xm_i(System.Collections.ArrayList ai) {
	return count(ai);
}
public int count(System.Collections.ArrayList s_ai) {
	return s_ai.Count;
}
public int max_value() {
	return int.MaxValue;
}
/// <summary>
/// The typed add_* helpers append the value and return the element just stored, read back through
/// add_n, so a call can add and use a value in one expression.
/// </summary>
public byte add_b(System.Collections.ArrayList a_i, byte n_i) {
	return (byte)add_n(a_i, n_i);
}
public char add_c(System.Collections.ArrayList a_i, char n_i) {
	return (char)add_n(a_i, n_i);
}
public float add_f(System.Collections.ArrayList a_i, float n_i) {
	return (float)add_n(a_i, n_i);
}
public int add_i(System.Collections.ArrayList a_i, int n_i) {
	return (int)add_n(a_i, n_i);
}
public ii_print_l add_p(System.Collections.ArrayList a_i, ii_print_l n_i) {
	return (ii_print_l)add_n(a_i, n_i);
}
public System.Drawing.Pen add_pe(System.Collections.ArrayList a_i, System.Drawing.Pen n_i) {
	return (System.Drawing.Pen)add_n(a_i, n_i);
}
public string add_s(System.Collections.ArrayList a_i, string n_i) {
	return (string)add_n(a_i, n_i);
}
public ii_read_l add_re(System.Collections.ArrayList a_i, ii_read_l n_i) {
	return (ii_read_l)add_n(a_i, n_i);
}
public ii_write_l add_wr(System.Collections.ArrayList a_i, ii_write_l n_i) {
	return (ii_write_l)add_n(a_i, n_i);
}
private object add_n(System.Collections.ArrayList ai, object ni) {
	ai.Add(ni);
	return ai[ai.Count - 1];
}
public void add_v(System.Collections.ArrayList ai, object ni) {
	ai.Add(ni);
}
public void clear_b_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_c_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_f_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_i_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_pe_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_re_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_s_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_wr_v(System.Collections.ArrayList a_i) {
	clear_v(a_i);
}
public void clear_v(System.Collections.ArrayList s_ai) {
	s_ai.Clear();
}
public void remove_b_v(System.Collections.ArrayList a_i, int i_i) {
	remove_v(a_i, i_i);
}
public void remove_c_v(System.Collections.ArrayList a_i, int i_i) {
	remove_v(a_i, i_i);
}
public void remove_i_v(System.Collections.ArrayList a_i, int i_i) {
	remove_v(a_i, i_i);
}
public void remove_re_v(System.Collections.ArrayList a_i, int i_i) {
	remove_v(a_i, i_i);
}
public void remove_s_v(System.Collections.ArrayList a_i, int i_i) {
	remove_v(a_i, i_i);
}
public void remove_wr_v(System.Collections.ArrayList a_i, int i_i) {
	remove_v(a_i, i_i);
}
private void remove_v(System.Collections.ArrayList s_ai, int ii) {
	s_ai.RemoveAt(ii);
}
/// <summary>
/// end_ii is passed to RemoveRange as the number of elements to remove, not as an end index.
/// </summary>
public void remove_range_c_v(System.Collections.ArrayList s_ai, int start_ii, int end_ii) {
	s_ai.RemoveRange(start_ii, end_ii);
}
public void insert_c_v(System.Collections.ArrayList a_i, int i_i, char n_i) {
	insert_v(a_i, i_i, n_i);
}
public void insert_s_v(System.Collections.ArrayList a_i, int i_i, string n_i) {
	insert_v(a_i, i_i, n_i);
}
private void insert_v(System.Collections.ArrayList s_ai, int ii, object ni) {
	s_ai.Insert(ii, ni);
}
public byte at_b(System.Collections.ArrayList ai, int ii) {
	return (byte)get_n(ai, ii);
}
public System.Drawing.Brush at_br(System.Collections.ArrayList ai, int ii) {
	return (System.Drawing.Brush)get_n(ai, ii);
}
public char at_c(System.Collections.ArrayList ai, int ii) {
	return (char)get_n(ai, ii);
}
public int at_i(System.Collections.ArrayList ai, int ii) {
	return (int)get_n(ai, ii);
}
public float at_f(System.Collections.ArrayList ai, int ii) {
	return (float)get_n(ai, ii);
}
public System.Drawing.Pen at_pe(System.Collections.ArrayList ai, int ii) {
	return (System.Drawing.Pen)get_n(ai, ii);
}
public ii_read_l at_re(System.Collections.ArrayList ai, int ii) {
	return (ii_read_l)get_n(ai, ii);
}
public ii_write_l at_wr(System.Collections.ArrayList ai, int ii) {
	return (ii_write_l)get_n(ai, ii);
}
public string at_s(System.Collections.ArrayList ai, int ii) {
	return (string)get_n(ai, ii);
}
public ii_print_l at_p(System.Collections.ArrayList ai, int ii) {
	return (ii_print_l)get_n(ai, ii);
}
/// <summary>
/// An index at or past Count yields "" instead of an exception; at_s passes that through as an
/// empty string, while the other typed readers cast the result to their own type.
/// </summary>
public object get_n(System.Collections.ArrayList ai, int ii) {
	if (ai.Count > ii) {
		return ai[ii];
	}
	return "";
}
public void set_c_v(System.Collections.ArrayList a_i, int i_i, char n_i) {
	set_v(a_i, i_i, n_i);
}
public void set_i_v(System.Collections.ArrayList a_i, int i_i, int n_i) {
	set_v(a_i, i_i, n_i);
}
public void set_s_v(System.Collections.ArrayList a_i, int i_i, string n_i) {
	set_v(a_i, i_i, n_i);
}
private void set_v(System.Collections.ArrayList ai, int ii, object ni) {
	ai[ii] = ni;
}
public int length(byte[] b_yxi) {
	return b_yxi.Length;
}
public bool is_surrogate_b(char ci) {
	return char.IsSurrogate(ci);
}

public bool e2k_b(System.Windows.Forms.Keys s_ni, System.Windows.Forms.Keys x1_ni) {
	if (s_ni == x1_ni) {
		return true;
	}
	e_err_s = "\"" + s_ni + "\" not in('" + x1_ni + "')";
	return false;
}
public bool e3k_b(System.Windows.Forms.Keys s_ni, System.Windows.Forms.Keys x1_ni, System.Windows.Forms.Keys x2_ni) {
	if (s_ni == x1_ni || s_ni == x2_ni) {
		return true;
	}
	e_err_s = "\"" + s_ni + "\" not in('" + x1_ni + "','" + x2_ni + "')";
	return false;
}
/// <summary>
/// The string membership tests compare with == (ordinal and case-sensitive) and record a "not in"
/// message in e_err_s on a miss, e.g. e3s_b("X", "A", "B") sets "\"X\" not in('A','B')".
/// </summary>
public bool e2s_b(string s_si, string x1_si) {
	if (s_si == x1_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "')";
	return false;
}
public bool e3s_b(string s_si, string x1_si, string x2_si) {
	if (s_si == x1_si || s_si == x2_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "')";
	return false;
}
public bool e4s_b(string s_si, string x1_si, string x2_si, string x3_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "')";
	return false;
}
public bool e5s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "')";
	return false;
}
public bool e6s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "')";
	return false;
}
public bool e7s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "')";
	return false;
}
public bool e8s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si, string x7_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si || s_si == x7_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "','" + x7_si + "')";
	return false;
}
public bool e9s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si, string x7_si, string x8_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si || s_si == x7_si || s_si == x8_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "','" + x7_si + "','" + x8_si + "')";
	return false;
}
public bool e10s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si, string x7_si, string x8_si, string x9_si) {
	if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si || s_si == x7_si || s_si == x8_si || s_si == x9_si) {
		return true;
	}
	e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "','" + x7_si + "','" + x8_si + "','" + x9_si + "')";
	return false;
}
/// <summary>
/// The char and int membership tests only compare and never touch e_err_s.
/// </summary>
public bool e2c_b(char c_ci, char x1_ci) {
	return c_ci == x1_ci;
}
public bool e3c_b(char c_ci, char x1_ci, char x2_ci) {
	return c_ci == x1_ci || c_ci == x2_ci;
}
public bool e4c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci;
}
public bool e5c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci;
}
public bool e6c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci;
}
public bool e7c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci;
}
public bool e8c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci, char x7_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci || c_ci == x7_ci;
}
public bool e9c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci, char x7_ci, char x8_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci || c_ci == x7_ci || c_ci == x8_ci;
}
public bool e10c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci, char x7_ci, char x8_ci, char x9_ci) {
	return c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci || c_ci == x7_ci || c_ci == x8_ci || c_ci == x9_ci;
}
public bool e2i_b(int i, int ix1) {
	return i == ix1;
}
public bool e3i_b(int i, int ix1, int ix2) {
	return i == ix1 || i == ix2;
}
public bool e4i_b(int i, int ix1, int ix2, int ix3) {
	return i == ix1 || i == ix2 || i == ix3;
}
public bool e5i_b(int i, int ix1, int ix2, int ix3, int ix4) {
	return i == ix1 || i == ix2 || i == ix3 || i == ix4;
}
public bool e6i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5) {
	return i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5;
}
public bool e7i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6) {
	return i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6;
}
public bool e8i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6, int ix7) {
	return i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6 || i == ix7;
}
public bool e9i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6, int ix7, int ix8) {
	return i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6 || i == ix7 || i == ix8;
}
public bool e10i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6, int ix7, int ix8, int ix9) {
	return i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6 || i == ix7 || i == ix8 || i == ix9;
}

/// <summary>
/// Keeps only the part of the machine name before the first dot, e.g. "host.example" gives "host".
/// </summary>
public string machine_name_s() {
	string[] name_sx = split_sx(System.Environment.MachineName, '.');
	return name_sx[0];
}
public string user_name_s() {
	return System.Environment.UserName;
}
public string get_current_directory_s() {
	return System.Environment.CurrentDirectory;
}
/// <summary>
/// Treats the text as a path when it has a drive letter (':' as second character) or starts with
/// the separator, "./" or "../" in the host's form.
/// </summary>
public bool check_path_b(string si) {
	return at_s_c(si, 1) == ':' || starts_with_b(si, dir_s) || starts_with_b(si, "." + dir_s) || starts_with_b(si, ".." + dir_s);
}
/// <summary>
/// Prefixes the temporary directory only when the name is not already a path, so "a.txt" becomes
/// for example "C:\I\TMP\a.txt" while "C:\x\a.txt" is kept as given.
/// </summary>
public string get_tmp_file_s(string si) {
	return (!check_path_b(si) ? get_tmp_path_s(dir_s) : "") + si;
}
public string get_tmp_path_s(string si) {
	return get_tmp_path_s(si, main_program_s);
}
/// <summary>
/// In TIME mode the temporary folder sits under the system folder and carries test_s, as in
/// drive\I\I.&lt;system_s&gt;\TMP_&lt;test_s&gt; followed by si; otherwise it is drive\I\TMP
/// followed by si.
/// </summary>
public string get_tmp_path_s(string si, string time_s) {
	if (e2s_b(time_s, "TIME")) {
		return os_drive_s + dir_s + "I" + dir_s + "I." + system_s + dir_s + "TMP_" + test_s + si;
	}
	return os_drive_s + dir_s + "I" + dir_s + "TMP" + si;
}
/// <summary>
/// TIME and SRVC programs use the per-system folder drive\I\I.&lt;system_s&gt;\; every other
/// program uses drive\I\.
/// </summary>
public string get_i_path_s() {
	return os_drive_s + dir_s + "I" + (e3s_b(main_program_s, "TIME", "SRVC") ? dir_s + "I." + system_s : "") + dir_s;
}
/// <summary>
/// Appends BIN to the base folder; outside TIME and SRVC mode iv_s is added to the folder name.
/// </summary>
public string get_bin_path_s() {
	return get_i_path_s() + "BIN" + (e3s_b(main_program_s, "TIME", "SRVC") ? "" : iv_s) + dir_s;
}
public string environment_s(string si) {
	try {
		return System.Environment.GetEnvironmentVariable(si);
	} catch (System.Exception) {
		return "";
	}
}
/// <summary>
/// Concatenates the first character of each drive name, e.g. drives "C:\" and "D:\" give "CD".
/// </summary>
public string drives_s() {
	string drives = "";
	foreach (System.IO.DriveInfo drive in System.IO.DriveInfo.GetDrives()) {
		drives += at_s_c(drive.Name, 0);
	}
	return drives;
}
public string new_line_s() {
	return System.Environment.NewLine;
}
public System.DateTime date_time_now_s() {
	return System.DateTime.Now;
}
/// <summary>
/// Measures the pixel width of the text in Font_n on Graphics_n; returns 0 if measuring throws.
/// </summary>
public int x_font_size(string si) {
	try {
		return System.Windows.Forms.TextRenderer.MeasureText(Graphics_n, si, Font_n).Width;
	} catch (System.Exception) {
		return 0;
	}
}
public void fill_rect_v(System.Drawing.Graphics Graphics_ni, System.Drawing.Brush Brush_ni, float x_left_fi, float y_left_fi, float x_len_fi, float y_len_fi) {
	try {
		Graphics_ni.FillRectangle(Brush_ni, x_left_fi, y_left_fi, x_len_fi, y_len_fi);
	} catch (System.Exception) {
	}
}
public void beep_v() {
	System.Media.SystemSounds.Beep.Play();
}
/// <summary>
/// Returns 0 on success, or 5 with the exception message in err_s.
/// </summary>
public int change_dir(string s_si) {
	try {
		System.IO.Directory.SetCurrentDirectory(s_si);
	} catch (System.Exception ex) {
		err_s = message_s(ex);
		return 5;
	}
	return 0;
}
/// <summary>
/// Computes the Code 39 modulo 43 check character: the text is upper-cased, each character's index
/// in the 43-character set is summed, and the sum modulo 43 selects the result. "A1" gives 10 + 1 =
/// 11, which is 'B'; any character outside the set gives "".
/// </summary>
public string code39_s(string s_si) {
	string code_s = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
	int pos;
	int sum = 0;
	for (int char_i = 0; char_i < length(s_si); char_i++) {
		pos = index2c_i(code_s, to_upper_c(at_s_c(s_si, char_i)));
		if (pos == -1) {
			return "";
		}
		sum += pos;
	}
	if (43 <= sum) {
		sum %= 43;
	}
	return to_c_s(at_s_c(code_s, sum));
}
/// <summary>
/// Inserts thousands separators into the integer part of a numeric string; "1234567.89" gives
/// "1,234,567.89", "-1234" gives "-1,234", and values of three digits or fewer are returned
/// unchanged.
/// </summary>
public string comma_s(string s_si) {
	string result_s = "";
	int pos = last_index2c_i(s_si, '.');
	if (pos == -1) {
		pos = length(s_si);
	}
	// A leading minus is left out of the digit count so it never starts a group.
	if (length(s_si) > 1 && at_s_c(s_si, 0) == '-') {
		pos--;
	}
	// group_i first tests whether more than three integer digits exist, then becomes the size of
	// the leftmost group: 7 digits give 7 % 3 = 1, so a comma follows the first digit.
	int group_i = (pos - 1) / 3;
	if (group_i > 0) {
		group_i = pos % 3;
		if (group_i == 0) {
			group_i = 3;
		}
		for (pos = 0; length(s_si) > pos; pos++) {
			result_s += at_s_c(s_si, pos);
			// Grouping stops at the last character or just before the decimal point, so no comma
			// is added after the final digit or inside the fraction.
			if (pos + 1 == length(s_si) || at_s_c(s_si, pos + 1) == '.') {
				group_i = -1;
			}
			if (group_i != -1 && at_s_c(s_si, pos) != '-') {
				group_i--;
			}
			if (group_i == 0) {
				result_s += ",";
				group_i = 3;
			}
		}
	} else {
		result_s = s_si;
	}
	return result_s;
}
public int command(string s_si) {
	return command2(s_si, "");
}
/// <summary>
/// Runs the command through the shell, cmd /c on Windows and sh -c otherwise, and waits for it to
/// finish; the result is process's 0 or 5.
/// </summary>
public int command2(string s_si, string s2_si) {
	if (os_c == 'W') {
		return process("cmd", "/c " + s_si, true);
	} else {
		return process("sh", "-c \"" + s_si + "\"", true);
	}
}
/// <summary>
/// Compares two values by type and returns 0 when the switch for the actual relation is 1,
/// otherwise 1, and 9 when a number cannot be parsed. s_ni.s receives "=", "&lt;", "&gt;" or stays
/// "?". E.g. ("10", '-', 1, 0, 0, "9") compares decimals, sets "&gt;" and returns 0.
/// </summary>
public int compare(ii_zz_l s_ni, string s1_si, char type_ci, int sw_great_ii, int sw_e_ii, int sw_less_ii, string s2_si) {
	s_ni.s = "?";
	int sign_i;
	// Both '+' and '-' parse as decimals with the '-' rule, so negative values are accepted for
	// either code; 'F' parses as double.
	if (e3c_b(type_ci, '+', '-')) {
		decimal value1_d = to_decimal_d(s1_si, '-', decimal_d(0), 1);
		if (!return_b) {
			return 9;
		}
		decimal value2_d = to_decimal_d(s2_si, '-', decimal_d(0), 1);
		if (!return_b) {
			return 9;
		}
		sign_i = value1_d == value2_d ? 0 : (value1_d < value2_d ? -1 : 1);
	} else if (type_ci == 'F') {
		double value1_o = to_double_o(s1_si, '-', 0d, 1);
		if (!return_b) {
			return 9;
		}
		double value2_o = to_double_o(s2_si, '-', 0d, 1);
		if (!return_b) {
			return 9;
		}
		sign_i = value1_o == value2_o ? 0 : (value1_o < value2_o ? -1 : 1);
	} else {
		// Other types compare ordinally after trimming trailing spaces, so "10" is less than "9"
		// and "ab " equals "ab".
		s1_si = trim_end_s(s1_si);
		s2_si = trim_end_s(s2_si);
		sign_i = e2s_b(s1_si, s2_si) ? 0 : (string.CompareOrdinal(s1_si, s2_si) < 0 ? -1 : 1);
	}
	if (sign_i == 0) {
		s_ni.s = "=";
		return sw_e_ii == 1 ? 0 : 1;
	}
	if (sign_i < 0) {
		s_ni.s = "<";
		return sw_less_ii == 1 ? 0 : 1;
	}
	s_ni.s = ">";
	return sw_great_ii == 1 ? 0 : 1;
}
/// <summary>
/// Splits one line into the list: kinds ending in "CSV" are parsed as comma-separated with double
/// quotes, any other kind is split on tabs. Each previous item in the list is cleared first.
/// </summary>
public void csv_in_v(System.Collections.ArrayList s_ai, string s_si, string kind_si) {
	clear_s_v(s_ai);
	kind_si = upper_s(kind_si);
	if (ends_with_b(kind_si, "CSV")) {
		int pos = 0;
		int start = 0;
		int quote_sw = 0;
		for (; ; ) {
			// A field ends at a comma outside double quotes or at the end of the text; a double
			// quote only toggles the quote state and is not removed at this step.
			if (length(s_si) <= pos || at_s_c(s_si, pos) == ',' && quote_sw == 0) {
				string item_s = trim_s(substring3_s(s_si, start, pos - start));
				// A field wrapped in double quotes loses them and doubled quotes collapse to one,
				// so "a,\"b,c\"," gives "a", "b,c" and a final "".
				if (1 < length(item_s) && at_s_c(item_s, 0) == '"' && at_s_c(item_s, length(item_s) - 1) == '"') {
					item_s = substring3_s(item_s, 1, length(item_s) - 2);
				}
				item_s = replace_s_s(item_s, "\"\"", "\"");
				item_s = trim_end_s(item_s);
				add_s(s_ai, item_s);
				if (length(s_si) <= pos) {
					break;
				}
				start = pos + 1;
				// A trailing comma adds a last empty item; an empty line gives one empty item.
				if (length(s_si) <= start) {
					add_s(s_ai, "");
					break;
				}
			} else if (at_s_c(s_si, pos) == '"') {
				quote_sw = quote_sw == 0 ? 1 : 0;
			}
			pos++;
		}
	} else {
		// Tab-separated fields are kept as they are apart from trailing whitespace, with no quote
		// handling.
		string[] item_sx = split_sx(s_si, '\t');
		for (int item_i = 0; item_i < count_sx_i(item_sx); item_i++) {
			add_s(s_ai, trim_end_s(item_sx[item_i]));
		}
	}
}
public string replace_rn_s(string s_si, char c_ci) {
	return replace_c_s(replace_c_s(s_si, '\r', c_ci), '\n', c_ci);
}
/// <summary>
/// Prepares one field for output and writes the separator to use after it into s_ni.s. CR and LF
/// become '?' so a field never breaks a line; a CSV field containing a comma or a double quote is
/// wrapped in quotes with its inner quotes doubled.
/// </summary>
public string csv_out_s(ii_zz_l s_ni, string s_si, string kind_si) {
	kind_si = upper_s(kind_si);
	s_si = replace_rn_s(s_si, '?');
	if (ends_with_b(kind_si, "CSV")) {
		s_ni.s = ",";
		if (index3sc_i(s_si, ",\"", 0) != -1) {
			return "\"" + replace_s_s(s_si, "\"", "\"\"") + "\"";
		}
	} else {
		s_ni.s = "\t";
	}
	return s_si;
}
/// <summary>
/// Forces the first eight characters into a valid yyyyMMdd date: non-digits and missing characters
/// read as '0', and each part is clamped in turn. E.g. "19991345" gives "19991231" and "20230229"
/// gives "20230228". With sw 1 years before 1753 become 1753.
/// </summary>
public string date_good_s(string s_si, int sw) {
	char[] date_cx = new char[8];
	int pos;
	for (pos = 0; pos < 8; pos++) {
		date_cx[pos] = '0';
	}
	for (pos = 0; 8 > pos && length(s_si) > pos; pos++) {
		if ('0' <= at_s_c(s_si, pos) && '9' >= at_s_c(s_si, pos)) {
			date_cx[pos] = at_s_c(s_si, pos);
		}
	}
	// Year 0000 becomes 0001.
	if (date_cx[0] == '0' && date_cx[1] == '0' && date_cx[2] == '0' && date_cx[3] == '0') {
		date_cx[3] = '1';
	}
	if (sw == 1) {
		// With sw 1 the year is compared digit by digit against 1753 and raised to it when lower.
		if ('1' > date_cx[0] || date_cx[0] == '1' && ('7' > date_cx[1] || date_cx[1] == '7' && ('5' > date_cx[2] || date_cx[2] == '5' && '3' > date_cx[3]))) {
			date_cx[0] = '1';
			date_cx[1] = '7';
			date_cx[2] = '5';
			date_cx[3] = '3';
		}
	}
	// A month tens digit above 1 becomes 1; in the tens-1 range a units digit above 2 becomes 2,
	// so 13 to 19 become 12, and month 00 becomes 01.
	if ('1' < date_cx[4]) {
		date_cx[4] = '1';
	}
	if (date_cx[4] == '1') {
		if ('2' < date_cx[5]) {
			date_cx[5] = '2';
		}
	} else if (date_cx[5] == '0') {
		date_cx[5] = '1';
	}
	// A day tens digit above 2 becomes 29 in February and a tens digit of 3 in other months; the
	// units digit is fixed next.
	if ('2' < date_cx[6]) {
		if (date_cx[4] == '0' && date_cx[5] == '2') {
			date_cx[6] = '2';
			date_cx[7] = '9';
		} else {
			date_cx[6] = '3';
		}
	}
	// Day 00 becomes 01, and a day above 30 becomes 30 in April, June, September and November and
	// 31 in the other months.
	if (date_cx[6] == '0') {
		if (date_cx[7] == '0') {
			date_cx[7] = '1';
		}
	} else if (date_cx[6] == '3' && '0' < date_cx[7]) {
		if (e4c_b(date_cx[5], '4', '6', '9') || date_cx[4] == '1' && date_cx[5] == '1') {
			date_cx[7] = '0';
		} else {
			date_cx[7] = '1';
		}
	}
	// February 29 drops to 28 unless the year is divisible by 400, or by 4 and not by 100.
	if (date_cx[4] == '0' && date_cx[5] == '2' && date_cx[6] == '2' && date_cx[7] == '9') {
		int year = to_int1s_i(substring3_s(new string(date_cx), 0, 4));
		if (year % 400 != 0 && (year % 100 == 0 || year % 4 != 0)) {
			date_cx[7] = '8';
		}
	}
	return to_cx_s(date_cx, 8);
}
/// <summary>
/// Validates a 17-character date-time: the first eight characters go through date_good_s with the
/// 1753 floor, and characters 8 to 16 form HHmmssfff with non-digits read as '0'. Hours above 23
/// and minute or second tens above 5 are clamped, so "20240101256099000" gives "20240101235059000".
/// </summary>
public string date_time_good_s(string s_si) {
	char[] time_cx = new char[9];
	for (int pos = 0; pos < 9; pos++) {
		time_cx[pos] = '0';
	}
	int to = 0;
	for (int from = 8; 17 > from && length(s_si) > from; from++, to++) {
		if ('0' <= at_s_c(s_si, from) && '9' >= at_s_c(s_si, from)) {
			time_cx[to] = at_s_c(s_si, from);
		}
	}
	if ('2' < time_cx[0]) {
		time_cx[0] = '2';
	}
	if (time_cx[0] == '2' && '3' < time_cx[1]) {
		time_cx[1] = '3';
	}
	if ('5' < time_cx[2]) {
		time_cx[2] = '5';
	}
	if ('5' < time_cx[4]) {
		time_cx[4] = '5';
	}
	// The single largest time 23:59:59.999 becomes .998.
	if (time_cx[0] == '2' && time_cx[1] == '3' && time_cx[2] == '5' && time_cx[3] == '9' && time_cx[4] == '5' && time_cx[5] == '9' && time_cx[6] == '9' && time_cx[7] == '9' && time_cx[8] == '9') {
		time_cx[8] = '8';
	}
	return date_good_s(s_si, 1) + to_cx_s(time_cx, 9);
}
/// <summary>
/// With i_ii 0 gives the 17-digit form yyyyMMddHHmmssfff; any other value gives "yyyy-MM-dd
/// HH:mm:ss.fff".
/// </summary>
public string date_time_s(System.DateTime DateTime_nni, int i_ii) {
	string date_sep = "";
	string space_s = "";
	string time_sep = "";
	string dot_s = "";
	if (i_ii != 0) {
		date_sep = "-";
		space_s = " ";
		time_sep = ":";
		dot_s = ".";
	}
	return DateTime_nni.Year.ToString("d4") + date_sep + DateTime_nni.Month.ToString("d2") + date_sep + DateTime_nni.Day.ToString("d2") + space_s + DateTime_nni.Hour.ToString("d2") + time_sep + DateTime_nni.Minute.ToString("d2") + time_sep + DateTime_nni.Second.ToString("d2") + dot_s + DateTime_nni.Millisecond.ToString("d3");
}
/// <summary>
/// Formats a compact yyyyMMdd[HHmm[ss[fff]]] string for display; text shorter than eight characters
/// is returned as is. sw_ii 0 adds no separators, 1 uses date_sep_s and date_ymd_s, and 2 forces
/// year first with '-'.
/// </summary>
public string date_time_edit_s(string s_si, int sw_ii) {
	string result_s = "";
	string date_sep = "";
	string space_s = "";
	string time_sep = "";
	string dot_s = "";
	if (sw_ii != 0) {
		date_sep = sw_ii == 1 ? date_sep_s : "-";
		space_s = " ";
		time_sep = ":";
		dot_s = ".";
	}
	if (8 > length(s_si)) {
		return s_si;
	}
	string year_s = substring3_s(s_si, 0, 4);
	string month_s = substring3_s(s_si, 4, 2);
	string day_s = substring3_s(s_si, 6, 2);
	// Year first for "Y" or sw_ii 2, month first for "M", day first otherwise: "20240315" with "M"
	// and '/' gives "03/15/2024".
	if (e2s_b(date_ymd_s, "Y") || sw_ii == 2) {
		result_s = year_s + date_sep + month_s + date_sep + day_s;
	} else if (e2s_b(date_ymd_s, "M")) {
		result_s = month_s + date_sep + day_s + date_sep + year_s;
	} else {
		result_s = day_s + date_sep + month_s + date_sep + year_s;
	}
	// Time parts are added only when present: hours and minutes from length 12, seconds from 14,
	// milliseconds from 17.
	if (11 < length(s_si)) {
		result_s += space_s + substring3_s(s_si, 8, 2) + time_sep + substring3_s(s_si, 10, 2);
	}
	if (13 < length(s_si)) {
		result_s += time_sep + substring3_s(s_si, 12, 2);
	}
	if (16 < length(s_si)) {
		result_s += dot_s + substring3_s(s_si, 14, 3);
	}
	return result_s;
}
/// <summary>
/// Rejects text containing "..\" or "../" and sets err_s; process uses it on both the program and
/// its arguments.
/// </summary>
public bool dot_dot_check_b(string s_si) {
	if (index2s_i(s_si, "..\\") != -1 || index2s_i(s_si, "../") != -1) {
		err_s = "bad char (..\\ or ../)";
		return false;
	}
	return true;
}
/// <summary>
/// Returns the trimmed text after the last '.'; with no dot the whole trimmed text is returned,
/// since -1 + 1 starts at 0.
/// </summary>
public string dot_string_s(string s_si) {
	return trim_s(substring2_s(s_si, last_index2c_i(s_si, '.') + 1));
}
/// <summary>
/// Counts the UTF-16 characters of the display unit starting at i_ii: 2 for a surrogate, otherwise
/// 1 plus any nonspacing marks that follow.
/// </summary>
public int draw_string_len(string s_si, int i_ii) {
	if (SURROGATE_4 == kind_code(at_s_c(s_si, i_ii))) {
		return 2;
	}
	int len = 1;
	while (i_ii + len < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, i_ii + len))) {
		len++;
	}
	return len;
}
public bool e_left_b(string find_si, string s_si) {
	return e_left_b(new ii_zz_l(), find_si, s_si);
}
/// <summary>
/// Skips spaces and control characters from index_ni.i, then tests case-insensitively whether
/// find_si starts there. On a match the index moves past the keyword; on failure it is left
/// unchanged.
/// </summary>
public bool e_left_b(ii_zz_l index_ni, string find_si, string s_si) {
	int pos = index_ni.i;
	for (; ; ) {
		if (length(s_si) <= pos) {
			return false;
		}
		if (' ' < at_s_c(s_si, pos)) {
			break;
		}
		pos++;
	}
	if (!starts_with_b(upper_s(substring2_s(s_si, pos)), upper_s(find_si))) {
		return false;
	}
	index_ni.i = pos + length(find_si);
	return true;
}
public bool find_char_b(char c_ci, string s_si) {
	return index2c_i(s_si, c_ci) != -1;
}
/// <summary>
/// Searches from i_n.i for find_si at parenthesis depth 0 and outside single quotes, so "f(a b) a
/// b" finds the second "a b". On a match the index moves past it and any whitespace that follows,
/// and that position is returned.
/// </summary>
public int find_string(ii_zz_l i_n, string s_si, string find_si) {
	int match_len;
	int depth = 0;
	int quote_sw = 0;
	for (; length(s_si) > i_n.i; i_n.i++) {
		// A quote toggles the quoted state, and every character inside quotes is skipped before
		// parentheses are counted.
		if (at_s_c(s_si, i_n.i) == '\'') {
			quote_sw = quote_sw == 0 ? 1 : 0;
		}
		if (quote_sw != 0) {
			continue;
		}
		if (at_s_c(s_si, i_n.i) == '(') {
			depth++;
		}
		if (at_s_c(s_si, i_n.i) == ')') {
			depth--;
		}
		if (depth != 0) {
			continue;
		}
		for (match_len = 0; length(find_si) > match_len; match_len++) {
			// A mismatch is tolerated when both characters are spaces or control characters, so a
			// space in find_si also matches a tab; any other difference ends the attempt.
			if (match_len + i_n.i >= length(s_si) || at_s_c(find_si, match_len) != at_s_c(s_si, match_len + i_n.i) && (' ' < at_s_c(find_si, match_len) || ' ' < at_s_c(s_si, match_len + i_n.i))) {
				break;
			}
		}
		if (length(find_si) > match_len) {
			continue;
		}
		i_n.i += match_len;
		while (length(s_si) > i_n.i && at_s_c(s_si, i_n.i) <= ' ') {
			i_n.i++;
		}
		break;
	}
	// A match that leaves nothing after it, or no match at all, gives -1.
	if (length(s_si) > i_n.i) {
		return i_n.i;
	}
	return -1;
}
/// <summary>
/// Maps kind_code to display columns: combining mark 0, half-width 1, full-width 2, half-width kana
/// 1, surrogate 2.
/// </summary>
public int form_length(char c_ci) {
	int kind = kind_code(c_ci);
	if (3 > kind) {
		return kind;
	}
	if (kind == 3) {
		return 1;
	}
	return 2;
}
/// <summary>
/// For a high or low surrogate the shared index is advanced one extra step, so the caller's own
/// increment skips the second half and the pair is counted once.
/// </summary>
public int form_length(ii_zz_l i_n, char c_ci) {
	if (is_surrogate_b(c_ci)) {
		i_n.i++;
	}
	return form_length(c_ci);
}
public int form_length(string s_si) {
	return form_length(s_si, length(s_si));
}
/// <summary>
/// Sums the display width of the first i_ii characters, e.g. "Aあ" gives 1 + 2 = 3.
/// </summary>
public int form_length(string s_si, int i_ii) {
	int total = 0;
	ii_zz_l pos_n = new ii_zz_l();
	while (i_ii > pos_n.i && length(s_si) > pos_n.i) {
		total += form_length(pos_n, at_s_c(s_si, pos_n.i));
		pos_n.i++;
	}
	return total;
}
public int form_position(string s_si, int i_ii) {
	return form_position_sub(new ii_zz_l(), s_si, i_ii);
}
/// <summary>
/// Walks the string until the accumulated display width reaches i_ii and returns the character
/// index reached, with the width written into length_ni.i. For "AあB" and width 2, 'A' gives 1 and
/// 'あ' gives 3, so index 2 is returned.
/// </summary>
public int form_position_sub(ii_zz_l length_ni, string s_si, int i_ii) {
	ii_zz_l pos_n = new ii_zz_l();
	length_ni.i = pos_n.i = 0;
	while (length(s_si) > pos_n.i && i_ii > length_ni.i) {
		int before = pos_n.i;
		length_ni.i += form_length(pos_n, at_s_c(s_si, pos_n.i));
		// When form_length did not advance the index (no surrogate), nonspacing marks after the
		// character are skipped too, so a base character and its marks move together.
		if (pos_n.i == before) {
			pos_n.i++;
			while (pos_n.i < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, pos_n.i))) {
				pos_n.i++;
			}
		} else {
			pos_n.i++;
		}
	}
	return pos_n.i;
}
/// <summary>
/// Returns 0 when the width lands exactly on a character boundary or the string runs out, and 1
/// when it falls inside a wide character: "あB" with width 1 gives 1.
/// </summary>
public int form_position_code(string s_si, int i_ii) {
	ii_zz_l length_n = new ii_zz_l();
	int pos = form_position_sub(length_n, s_si, i_ii);
	return (length_n.i == i_ii || length(s_si) == pos) ? 0 : 1;
}
/// <summary>
/// Returns "" when the key is missing; for keys starting with "MSG_" the first character of the
/// stored text is dropped.
/// </summary>
public string lang_find_s(string s_si) {
	int pos = index3as_i(s_lang_name_a, s_si, 0);
	if (pos != -1) {
		if (starts_with_b(s_si, "MSG_")) {
			return substring2_s(at_s(s_lang_a, pos), 1);
		}
		return at_s(s_lang_a, pos);
	}
	return "";
}
/// <summary>
/// Returns the value of one hexadecimal digit in either case, or -1 for any other character.
/// </summary>
public int hex(char c_ci) {
	if ('0' <= c_ci && '9' >= c_ci) {
		return to_int_c_i(c_ci);
	}
	char upper_c = to_upper_c(c_ci);
	if (e2c_b(upper_c, 'A')) {
		return 10;
	}
	if (e2c_b(upper_c, 'B')) {
		return 11;
	}
	if (e2c_b(upper_c, 'C')) {
		return 12;
	}
	if (e2c_b(upper_c, 'D')) {
		return 13;
	}
	if (e2c_b(upper_c, 'E')) {
		return 14;
	}
	if (e2c_b(upper_c, 'F')) {
		return 15;
	}
	return -1;
}
public int error_log(string msg_si) {
	return rc;
}
/// <summary>
/// Computes a modulo-11 check digit: weights run 2 to 7 from the rightmost character leftward and
/// repeat, the weighted sum is taken modulo 11, and remainders 0 and 1 give "0", others 11 -
/// remainder. E.g. "12" gives 3×1 + 2×2 = 7, so "4".
/// </summary>
public string digit11_s(string s_si) {
	// The starting weight is chosen so the last character always gets weight 2: length 3 gives 4,
	// 3, 2 and length 7 gives 2, 7, 6, 5, 4, 3, 2.
	int weight = (length(s_si) - 1) % 6 + 2;
	int sum = 0;
	for (int pos = 0; pos < length(s_si); pos++, weight--) {
		if (weight == 1) {
			weight = 7;
		}
		// Each character becomes a digit from its low four bits, so 'A' counts as 1; values above
		// 9 are masked again, so 'J' counts as 2.
		char digit_c = (char)((to_c_i(at_s_c(s_si, pos)) & 15) | 48);
		if ('9' < digit_c) {
			digit_c = (char)(to_c_i(digit_c) & 55);
		}
		sum += weight * to_int_c_i(digit_c);
	}
	sum %= 11;
	if (sum == 0 || sum == 1) {
		return "0";
	}
	return to1_i_s(11 - sum);
}
/// <summary>
/// Returns the successor of the first character only, wrapping within its range: '9' to "0", 'z' to
/// "a", 'Z' to "A"; other characters are returned unchanged and "" gives "".
/// </summary>
public string next_s(string s_si) {
	if (length(s_si) == 0) {
		return "";
	}
	char first_c = at_s_c(s_si, 0);
	if (first_c == '9') {
		return "0";
	}
	if (first_c == 'z') {
		return "a";
	}
	if (first_c == 'Z') {
		return "A";
	}
	if ('0' <= first_c && '9' > first_c || 'a' <= first_c && 'z' > first_c || 'A' <= first_c && 'Z' > first_c) {
		return to_c_s((char)(to_c_i(first_c) + 1));
	}
	return to_c_s(first_c);
}
/// <summary>
/// Normalises a numeric string by removing leading zeros, trailing fraction zeros and a bare
/// trailing dot: "-007.500" gives "-7.5", "0.5" stays "0.5", and "", "-0" and "00.00" give "0".
/// </summary>
public string numeric_revision_s(string i_s) {
	int pos = 0;
	int end = length(i_s);
	string sign_s = "";
	if (e2s_b(i_s, "")) {
		return "0";
	}
	if (at_s_c(i_s, 0) == '-') {
		pos++;
		sign_s = "-";
	}
	for (; pos < length(i_s) && at_s_c(i_s, pos) == '0'; pos++) {
	}
	int start = pos;
	// With a decimal point, end moves left over trailing zeros; reaching the dot cuts the dot as
	// well, otherwise end returns to just after the last non-zero digit.
	if (index2c_i(i_s, '.') != -1) {
		bool dot_found = false;
		end--;
		for (; end > 0 && e3c_b(at_s_c(i_s, end), '0', '.'); end--) {
			if (at_s_c(i_s, end) == '.') {
				dot_found = true;
				break;
			}
		}
		if (!dot_found) {
			end++;
		}
	}
	// A result that would start with '.' gets a leading "0"; when nothing is left between start
	// and end the result is "0" without a sign.
	return start < end ? sign_s + (at_s_c(i_s, start) == '.' ? "0" : "") + substring3_s(i_s, start, end - start) : "0";
}
/// <summary>
/// Converts printable ASCII and half-width katakana to their full-width forms; other characters,
/// including spaces, are kept as they are.
/// </summary>
public string full_size_s(string s_si) {
	string half_s = "ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ";
	// Flags aligned by index with half_s: '1' means a following voiced mark adds 1 to the
	// full-width code (ｶﾞ to ガ), and '2' also allows a following semi-voiced mark to add 2 (ﾊﾟ to
	// パ).
	string voiced_s = "00000000000000001111111111111110000022222000000000000000";
	string full_s = "ヲァィゥェォャュョッーアイウエオカキクケコサシスセ" + DUMMY_S + to_c_s('ソ') + DUMMY_S + "タチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン";
	string result_s = "";
	for (int pos = 0; pos < length(s_si); pos++) {
		char now_c = at_s_c(s_si, pos);
		char next_c = length(s_si) <= pos + 1 ? ' ' : at_s_c(s_si, pos + 1);
		// '!' to '~' move by the standard offset 0xFEE0 into the full-width block, e.g. 'A'
		// becomes 'Ａ'.
		if ('!' <= now_c && '~' >= now_c) {
			now_c = (char)(to_c_i(now_c) + 0xFEE0);
		} else if ('\uFF66' <= now_c && '\uFF9F' >= now_c) {
			int kana_i = index2c_i(half_s, now_c);
			if (kana_i != -1) {
				now_c = at_s_c(full_s, kana_i);
				// When a mark is combined, pos is advanced once more so the mark is not also
				// copied; a mark after a kana without the matching flag is kept as its own
				// character.
				if (at_s_c(voiced_s, kana_i) != '0') {
					if (next_c == '\uFF9E') {
						now_c = (char)(to_c_i(now_c) + 1);
						pos++;
					} else if (at_s_c(voiced_s, kana_i) == '2' && next_c == '\uFF9F') {
						now_c = (char)(to_c_i(now_c) + 2);
						pos++;
					}
				}
			}
		}
		result_s += now_c;
	}
	return result_s;
}
/// <summary>
/// Computes the EAN/JAN modulo-10 check digit: weights alternate 3 and 1 so that the last character
/// always gets 3, non-digits count as 0, and the result is (10 - sum mod 10) mod 10. "12" gives 1 +
/// 6 = 7, so "3"; "" gives "".
/// </summary>
public string jan_s(string s_si) {
	int len = length(s_si);
	if (1 > len) {
		return "";
	}
	int sum = 0;
	int weight = len % 2 == 1 ? 3 : 1;
	for (int pos = 0; pos < length(s_si); pos++) {
		char digit_c = at_s_c(s_si, pos);
		int digit = ('0' > digit_c || '9' < digit_c) ? 0 : to_int_c_i(digit_c);
		sum += digit * weight;
		weight = weight == 3 ? 1 : 3;
	}
	sum %= 10;
	sum = 10 - sum;
	if (sum == 10) {
		sum = 0;
	}
	return to1_i_s(sum);
}
/// <summary>
/// The order of tests matters: nonspacing marks are found first, then half-width katakana U+FF66 to
/// U+FF9F, then surrogates, then ASCII; everything else counts as full-width.
/// </summary>
public int kind_code(char c_ci) {
	if (char.GetUnicodeCategory(c_ci) == System.Globalization.UnicodeCategory.NonSpacingMark) {
		return UNION_0;
	}
	if ('\uFF66' <= c_ci && '\uFF9F' >= c_ci) {
		return KANA_3;
	}
	if (is_surrogate_b(c_ci)) {
		return SURROGATE_4;
	}
	if (127 >= c_ci) {
		return HALF_1;
	}
	return FULL_2;
}
/// <summary>
/// Starts a program with the given arguments and waits for it to exit when b_bi is true. Returns 5
/// when either string contains a parent-directory step or the start throws, with err_s set, and 0
/// otherwise.
/// </summary>
public int process(string s1_si, string s2_si, bool b_bi) {
	if (!dot_dot_check_b(s1_si)) {
		return 5;
	}
	if (!dot_dot_check_b(s2_si)) {
		return 5;
	}
	// CR and LF become spaces so the command text stays on one line.
	s1_si = replace_rn_s(s1_si, ' ');
	s2_si = replace_rn_s(s2_si, ' ');
	try {
		System.Diagnostics.Process started = System.Diagnostics.Process.Start(s1_si, s2_si);
		if (b_bi) {
			started.WaitForExit();
		}
	} catch (System.Exception ex) {
		err_s = message_s(ex);
		return 5;
	}
	return 0;
}
/// <summary>
/// Tests for a keyword at the shared cursor in prog_s_n.s, advancing prog_n past it on a match.
/// </summary>
public bool prog_left_b(string s_si) {
	return e_left_b(prog_n, s_si, prog_s_n.s);
}
/// <summary>
/// prog_word_b copies the text up to the next delimiter into s_ni.s; prog_skip_b only moves the
/// shared cursor past it.
/// </summary>
public bool prog_word_b(ii_zz_l s_ni, string s_si) {
	return word_b(s_ni, prog_n, prog_c_n, prog_s_n.s, s_si, 1);
}
public bool prog_skip_b(string s_si) {
	return word_b(new ii_zz_l(), prog_n, prog_c_n, prog_s_n.s, s_si, 0);
}
public string server_file_path_s() {
	return os_drive_s + dir_s + "I" + dir_s + "I." + system_s;
}
public string server_i_file_path_s() {
	return os_drive_s + dir_s + "I";
}
/// <summary>
/// Cuts the text to i_ii display columns, then pads it with spaces to i_ii characters.
/// </summary>
public string fix_form_length_s(string s_si, int i_ii) {
	return pad_end_s(set_form_length_s(s_si, i_ii), i_ii);
}
/// <summary>
/// Keeps whole characters while their total display width fits in i_ii: "ABあ" with 3 gives "AB". A
/// surrogate pair is never split because the cut is made at the start index of the character.
/// </summary>
public string set_form_length_s(string s_si, int i_ii) {
	int total = 0;
	ii_zz_l pos_n = new ii_zz_l();
	if (!e2s_b(s_si, "")) {
		pos_n.i = 0;
		while (pos_n.i < length(s_si)) {
			int start = pos_n.i;
			int len = form_length(pos_n, at_s_c(s_si, pos_n.i));
			if (total + len > i_ii) {
				return substring3_s(s_si, 0, start);
			}
			total += len;
			pos_n.i++;
		}
	}
	return s_si;
}
/// <summary>
/// Maps a column type name to the check code used in the CHECK2 lists: ' ' for character types, '/'
/// for national character types, '-' for DECIMAL and INT, 'F' for FLOAT and DOUBLE, 'E' for date
/// and time types. Names are matched case-sensitively and unknown ones give ' '.
/// </summary>
public string type_s(string type_si) {
	if (e4s_b(type_si, "CHAR", "VARCHAR", "VARCHAR2")) {
		return " ";
	}
	if (e6s_b(type_si, "NCHAR", "NVARCHAR", "NVARCHAR2", "MCHAR", "MVARCHAR")) {
		return "/";
	}
	if (e3s_b(type_si, "DECIMAL", "INT")) {
		return "-";
	}
	if (e3s_b(type_si, "FLOAT", "DOUBLE")) {
		return "F";
	}
	if (e4s_b(type_si, "DATETIME", "TIMESTAMP", "DATE")) {
		return "E";
	}
	return " ";
}
/// <summary>
/// Finds the next delimiter from char_si at or after index_ni.i, skipping single-quoted sections.
/// On success it stores the delimiter in char_c_ni.c, moves the index past it and, with sw_set_ii
/// 1, puts the trimmed text before it into s_ni.s: in "a, 'x,y' ,b" with "," successive calls give
/// "a", then "'x,y'".
/// </summary>
public bool word_b(ii_zz_l s_ni, ii_zz_l index_ni, ii_zz_l char_c_ni, string s_si, string char_si, int sw_set_ii) {
	int start = index_ni.i;
	while (length(s_si) > index_ni.i) {
		index_ni.i = index3sc_i(s_si, char_si + "'", index_ni.i);
		if (index_ni.i == -1) {
			break;
		}
		// A quote found first sends the search past the closing quote, so delimiters inside quotes
		// are ignored; an unclosed quote ends the search as not found.
		if (at_s_c(s_si, index_ni.i) == '\'') {
			index_ni.i++;
			if (length(s_si) <= index_ni.i) {
				break;
			}
			index_ni.i = index3c_i(s_si, '\'', index_ni.i);
			if (index_ni.i == -1) {
				break;
			}
			index_ni.i++;
			continue;
		}
		if (sw_set_ii == 1) {
			s_ni.s = trim_s(substring3_s(s_si, start, index_ni.i - start));
		}
		int found = index_ni.i;
		index_ni.i = found + 1;
		char_c_ni.c = at_s_c(s_si, found);
		return true;
	}
	// When no delimiter is found the index moves to the end, the delimiter becomes '\0', the rest
	// of the text is returned in s_ni.s, and err_s names the missing characters.
	index_ni.i = length(s_si);
	char_c_ni.c = '\0';
	if (sw_set_ii == 1) {
		s_ni.s = start >= length(s_si) ? "" : substring2_s(s_si, start);
	}
	err_s = "not found ('" + char_si + "')";
	return false;
}
public decimal decimal_d(int i_ii) {
	return i_ii;
}
/// <summary>
/// Parses a decimal with the current culture and sets return_b: "" gives 0 with success, unparsable
/// text gives d_di with failure, and type '+' also fails on negative values. err_s is written only
/// when sw_ii is 1.
/// </summary>
public decimal to_decimal_d(string s_si, char type_ci, decimal d_di, int sw_ii) {
	decimal value_d = decimal_d(0);
	if (e2s_b(s_si, "")) {
		return_b = true;
		return decimal_d(0);
	}
	try {
		value_d = System.Convert.ToDecimal(s_si);
	} catch (System.Exception) {
		if (sw_ii == 1) {
			err_s = "not numeric \"" + s_si + "\"";
		}
		return_b = false;
		return d_di;
	}
	if (type_ci == '+' && value_d < decimal_d(0)) {
		if (sw_ii == 1) {
			err_s = "not plus \"" + s_si + "\"";
		}
		return_b = false;
		return d_di;
	}
	return_b = true;
	return value_d;
}
/// <summary>
/// Same rules as to_decimal_d but for double: "" gives 0 with success, and failures return o_oi.
/// </summary>
public double to_double_o(string s_si, char type_ci, double o_oi, int sw_ii) {
	double value_o = 0d;
	if (e2s_b(s_si, "")) {
		return_b = true;
		return 0d;
	}
	try {
		value_o = System.Convert.ToDouble(s_si);
	} catch (System.Exception) {
		if (sw_ii == 1) {
			err_s = "not numeric \"" + s_si + "\"";
		}
		return_b = false;
		return o_oi;
	}
	if (type_ci == '+' && value_o < 0d) {
		if (sw_ii == 1) {
			err_s = "not plus \"" + s_si + "\"";
		}
		return_b = false;
		return o_oi;
	}
	return_b = true;
	return value_o;
}
/// <summary>
/// Parses an int and sets return_b: "" counts as 0, a parse failure returns i_ni, any type but '-'
/// rejects negatives, and type '0' also rejects zero.
/// </summary>
public int to_int_check(string s_si, char type_ci, int i_ni, int sw_ii) {
	int value_i = 0;
	if (!e2s_b(s_si, "")) {
		try {
			value_i = System.Convert.ToInt32(s_si);
		} catch (System.Exception) {
			if (sw_ii == 1) {
				err_s = "not numeric \"" + s_si + "\"";
			}
			return_b = false;
			return i_ni;
		}
	}
	// On a sign or zero failure the parsed value is returned rather than i_ni, so callers rely on
	// return_b.
	if (type_ci != '-' && 0 > value_i) {
		if (sw_ii == 1) {
			err_s = "not plus \"" + s_si + "\"";
		}
		return_b = false;
		return value_i;
	}
	if (type_ci == '0' && value_i == 0) {
		if (sw_ii == 1) {
			err_s = "bad zero \"" + s_si + "\"";
		}
		return_b = false;
		return value_i;
	}
	return_b = true;
	return value_i;
}
/// <summary>
/// Joins a list of chars into a string and trims trailing whitespace.
/// </summary>
public string to_ca_s(System.Collections.ArrayList c_ai) {
	string result_s = "";
	for (int pos = 0; pos < count_c_i(c_ai); pos++) {
		result_s += to_c_s(at_c(c_ai, pos));
	}
	return trim_end_s(result_s);
}
/// <summary>
/// Returns 5 when the file cannot be opened, otherwise the reader's result.
/// </summary>
public int read(string file_si, string encoding_si, ii_zz_l data_ni) {
	int rc_i = 0;
	ii_read_l reader = new ii_read_l(this);
	data_ni.s = "";
	if (!reader.open_b(file_si, encoding_si)) {
		rc_i = 5;
	}
	if (rc_i == 0) {
		rc_i = reader.read();
	}
	// data_ni.s takes whatever the reader holds even after a failure, and the reader is always
	// closed.
	data_ni.s = reader.read_data_s;
	reader.read_close_v();
	return rc_i;
}
/// <summary>
/// The writer is closed on every path; the result is false when either opening or writing fails.
/// </summary>
public bool write_b(string file_si, string append_si, string encoding_si, string data_si) {
	bool ok_b = true;
	ii_write_l writer = new ii_write_l(this);
	if (!writer.open_b(file_si, append_si, encoding_si)) {
		ok_b = false;
	}
	if (ok_b) {
		ok_b = writer.write_b(data_si);
	}
	writer.write_close_v();
	return ok_b;
}
/// <summary>
/// Escapes characters that shells treat specially, using '#' codes; '#' itself is encoded first as
/// "#C" so every later code is unambiguous, e.g. "a b#" gives "a#Sb#C".
/// </summary>
public string arg_set_s(string s_si) {
	return replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(s_si, "#", "#C"), "\"", "#Q"), "%", "#P"), "!", "#E"), "`", "#A"), "\\", "#Y"), "$", "#D"), " ", "#S");
}
/// <summary>
/// Reverses arg_set_s, decoding "#C" last so an original "#Q" (encoded "#CQ") comes back as "#Q"
/// rather than a quote.
/// </summary>
public string arg_get_s(string s_si) {
	return replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(replace_s_s(s_si, "#Q", "\""), "#P", "%"), "#E", "!"), "#A", "`"), "#Y", "\\"), "#D", "$"), "#S", " "), "#C", "#");
}
/// <summary>
/// Subtracts one second from an HHmmss string with borrowing: "120000" gives "115959", and "000000"
/// wraps to "235959".
/// </summary>
public string before_one_sec_s(string s_si) {
	int hour = 0;
	int minute = 0;
	int second = 0;
	try {
		second = to_int1s_i(substring3_s(s_si, 4, 2));
		if (0 < second) {
			second--;
			s_si = substring3_s(s_si, 0, 4) + to2_i_s(second, 2);
		} else {
			minute = to_int1s_i(substring3_s(s_si, 2, 2));
			if (0 < minute) {
				minute--;
				s_si = substring3_s(s_si, 0, 2) + to2_i_s(minute, 2) + "59";
			} else {
				hour = to_int1s_i(substring3_s(s_si, 0, 2));
				if (0 < hour) {
					hour--;
				} else {
					hour = 23;
				}
				s_si = to2_i_s(hour, 2) + "5959";
			}
		}
	} catch (System.Exception) {
	}
	return s_si;
}
/// <summary>
/// For type codes '*' and '#' the trimmed text is masked to keep its display width: half-width and
/// half-width kana characters become '*', full-width characters and surrogate pairs become '＊', and
/// combining marks are dropped. Other codes return the text unchanged.
/// </summary>
public string set_display_s(char type2_ci, string s_si) {
	if (type2_ci == '*' || type2_ci == '#') {
		string result_s = "";
		s_si = trim_s(s_si);
		for (int pos = 0; pos < length(s_si); pos++) {
			int kind = kind_code(at_s_c(s_si, pos));
			if (e3i_b(kind, 1, 3)) {
				result_s += "*";
			} else if (e3i_b(kind, 2, 4)) {
				result_s += "＊";
			}
			if (kind == 4) {
				pos++;
			}
		}
		return result_s;
	}
	return s_si;
}
/// <summary>
/// Counts characters with each surrogate pair counted once; the inner loop steps over nonspacing
/// marks at the current position.
/// </summary>
public int unicode_length(string s_si) {
	int count_i = 0;
	int pos = 0;
	while (pos < length(s_si)) {
		if (is_surrogate_b(at_s_c(s_si, pos))) {
			pos++;
		} else {
			while (UNION_0 == kind_code(at_s_c(s_si, pos))) {
				pos++;
			}
		}
		pos++;
		count_i++;
	}
	return count_i;
}
/// <summary>
/// Returns len_ii characters starting at the 1-based character position pos_ii, treating a
/// surrogate pair or a base character with its marks as one character; len_ii -1 returns the rest,
/// and a position past the end gives "".
/// </summary>
public string set_unicode_s(string s_si, int pos_ii, int len_ii, int sw_ii) {
	int count_i = 1;
	int pos = 0;
	for (; count_i < pos_ii && pos < length(s_si); pos++, count_i++) {
		if (is_surrogate_b(at_s_c(s_si, pos))) {
			pos++;
		}
		while (pos + 1 < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, pos + 1))) {
			pos++;
		}
	}
	if (pos >= length(s_si)) {
		return "";
	}
	if (len_ii == -1) {
		return substring2_s(s_si, pos);
	}
	int start = pos;
	int last = pos;
	int done = 0;
	while (done < len_ii && pos < length(s_si)) {
		if (is_surrogate_b(at_s_c(s_si, pos))) {
			pos += 2;
		} else {
			pos++;
			while (pos < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, pos))) {
				pos++;
			}
		}
		// With sw_ii 0 the cut also keeps the UTF-16 length within len_ii, stepping back to the
		// last character that fit: "a😀b" from position 2 with length 1 gives "" with sw_ii 0 and
		// "😀" with sw_ii 1.
		if (sw_ii == 0 && len_ii < pos - start) {
			pos = last;
			break;
		}
		done++;
		if (done == len_ii) {
			break;
		}
		last = pos;
	}
	if (pos > length(s_si)) {
		pos = length(s_si);
	}
	return substring3_s(s_si, start, pos - start);
}
/// <summary>
/// "/" selects Encoding.Default and "" selects UTF-8; an unknown name sets err_s and returns null.
/// </summary>
public System.Text.Encoding encoding_n(string s_si) {
	if (e2s_b(s_si, "/")) {
		return System.Text.Encoding.Default;
	}
	try {
		return System.Text.Encoding.GetEncoding(!e2s_b(s_si, "") ? s_si : "UTF-8");
	} catch (System.ArgumentException) {
		err_s = "bad encoding \"" + s_si + "\"";
	}
	return null;
}
/// <summary>
/// Splits on commas outside single quotes, so "a,'b,c'" gives "a" and "'b,c'"; the last piece is
/// always added, so "" gives one empty item and "a," ends with "".
/// </summary>
public void split_comma_s_v(System.Collections.ArrayList s_split_comma_a, string s_si) {
	int start = 0;
	int quote_sw = 0;
	clear_s_v(s_split_comma_a);
	for (int pos = 0; pos < length(s_si); pos++) {
		if (at_s_c(s_si, pos) == '\'') {
			quote_sw = quote_sw != 0 ? 0 : 1;
		}
		if (quote_sw == 1) {
			continue;
		}
		if (at_s_c(s_si, pos) == ',') {
			add_s(s_split_comma_a, substring3_s(s_si, start, pos - start));
			start = pos + 1;
		}
	}
	add_s(s_split_comma_a, substring2_s(s_si, start));
}
public string message_s(System.Exception e_ni) {
	return e_ni.Message;
}
public System.Drawing.Font font_n(string si, float fi) {
	return new System.Drawing.Font(si, fi);
}
/// <summary>
/// Overwrites an existing target. On failure err_s gets error_si followed by the exception message,
/// or "" when error_si is empty.
/// </summary>
public bool copy_file_b(string in_si, string out_si, string error_si) {
	bool ok_b = true;
	try {
		System.IO.File.Copy(in_si, out_si, true);
	} catch (System.Exception ex) {
		err_s = !e2s_b(error_si, "") ? error_si + " " + message_s(ex) : "";
		ok_b = false;
	}
	return ok_b;
}
public bool delete_dir_b(string si, string error_si) {
	try {
		System.IO.Directory.Delete(si, true);
		return true;
	} catch (System.Exception ex) {
		err_s = !e2s_b(error_si, "") ? error_si + " " + message_s(ex) : "";
		return false;
	}
}
public bool delete_file_b(string si, string error_si) {
	try {
		System.IO.File.Delete(si);
		return true;
	} catch (System.Exception ex) {
		err_s = !e2s_b(error_si, "") ? error_si + " " + message_s(ex) : "";
		return false;
	}
}
/// <summary>
/// Both names are relative to the temporary folder from get_tmp_path_s, not to the current
/// directory.
/// </summary>
public bool rename_file_b(string in_si, string out_si, string error_si) {
	try {
		in_si = get_tmp_path_s(dir_s) + in_si;
		out_si = get_tmp_path_s(dir_s) + out_si;
		System.IO.File.Move(in_si, out_si);
		return true;
	} catch (System.Exception ex) {
		err_s = !e2s_b(error_si, "") ? error_si + " " + message_s(ex) : "";
		return false;
	}
}
public bool make_directory_b(string si, string error_si) {
	try {
		System.IO.Directory.CreateDirectory(si);
		return true;
	} catch (System.Exception ex) {
		err_s = !e2s_b(error_si, "") ? error_si + " " + message_s(ex) : "";
		return false;
	}
}
public void sleep_v(int ii) {
	try {
		System.Threading.Thread.Sleep(ii);
	} catch (System.Exception) {
	}
}
public void set_clipboard_v(string si) {
	try {
		System.Windows.Forms.Clipboard.SetDataObject(si, true);
	} catch (System.Exception) {
	}
}
public string get_clipboard_s() {
	try {
		System.Windows.Forms.IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
		if (!data.GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText)) {
			return "";
		}
		return (string)data.GetData(System.Windows.Forms.DataFormats.UnicodeText);
	} catch (System.Exception) {
		return "";
	}
}
/// <summary>
/// Shows the error box again until OK is chosen, so Cancel never ends the loop.
/// </summary>
public void dialog_box_error_v(string message_si, string title_si) {
	while (!dialog_box_b(message_si, title_si, 1)) {
	}
}
public bool dialog_box_yes_no_b(string message_si, string title_si) {
	return dialog_box_b(message_si, title_si, 0);
}
/// <summary>
/// Error boxes show OK and Cancel, the others Yes and No; the second button is the default, so
/// pressing Enter answers Cancel or No.
/// </summary>
private bool dialog_box_b(string message_si, string title_si, int error_i) {
	System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(message_si, title_si,
		error_i != 0 ? System.Windows.Forms.MessageBoxButtons.OKCancel : System.Windows.Forms.MessageBoxButtons.YesNo,
		error_i != 0 ? System.Windows.Forms.MessageBoxIcon.Error : System.Windows.Forms.MessageBoxIcon.None,
		System.Windows.Forms.MessageBoxDefaultButton.Button2);
	return result == (error_i != 0 ? System.Windows.Forms.DialogResult.OK : System.Windows.Forms.DialogResult.Yes);
}
/// <summary>
/// Decodes UTF-8 bytes; returns "" when decoding throws, such as for a null array.
/// </summary>
public string to_yx_s(byte[] yxi) {
	try {
		return System.Text.Encoding.UTF8.GetString(yxi);
	} catch (System.Exception) {
		return "";
	}
}
public string to_utf8_s(byte[] yxi, int start_i, int length_i) {
	try {
		return System.Text.Encoding.UTF8.GetString(yxi, start_i, length_i);
	} catch (System.Exception) {
		return "";
	}
}
public byte[] to_utf8_yx(string si) {
	try {
		return System.Text.Encoding.UTF8.GetBytes(si);
	} catch (System.Exception) {
		return null;
	}
}
/// <summary>
/// Resolves the encoding name through encode_s first, so "SJIS" and "EUC-JP" spellings work;
/// returns null on failure.
/// </summary>
public byte[] to_encode_yx(string si, string encode_si) {
	try {
		return System.Text.Encoding.GetEncoding(encode_s(encode_si)).GetBytes(si);
	} catch (System.Exception) {
		return null;
	}
}

}
