/*
 * Holds one shared state object plus a large set of string, list, date, number, path, process and
 * dialog helpers, with Windows-style or Unix-style settings chosen at construction. Construction
 * reads the system directory, machine name and command line to fill in separators, drive, host
 * names and the executable path, and the path builders later combine these with system_s, test_s,
 * iv_s and main_program_s. Many helpers report through shared fields instead of exceptions: err_s
 * gets the last error text, e_err_s the last failed membership check, and return_b the verdict of
 * the latest numeric conversion, so callers must read them right after the call that sets them.
 * The prog_n, prog_s_n and prog_c_n holders form one parse cursor that the prog_ methods advance
 * through a single text. The width helpers classify each character so that full-width characters
 * and surrogate pairs take two columns and combining marks take none.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Threading;
using System.Globalization;
using System.Net.Sockets;
using System.Text;
using System.Web;
/// <summary>
/// Every helper is an instance method, so callers need a constructed instance even for the pure
/// string functions; the platform fields those helpers read are filled in by sub_v.
/// </summary>
public class ii_z_l {
    /// <summary>
    /// Both are created in sub_v and receive this instance before main_program_s and the platform
    /// fields are assigned.
    /// </summary>
    public ii_version_l version_n;
    public ii_password_l password_n;
    /// <summary>
    /// Unqualified names such as END or AA inside the methods of this class refer to the int fields
    /// of the same names declared below, not to these enum members.
    /// </summary>
    public enum prog_e {
        BEGIN,
        AA,
        END,
        KE,
        LI,
        ME,
        PR,
        SE,
        KE2,
        LI2,
        ME2,
        PR2,
        SE2
    }
    public string version_s;
    public string service_name_s;
    /// <summary>
    /// Used when sub_v builds service_name_s and when get_bin_path_s names the BIN folder for
    /// programs other than TIME and SRVC.
    /// </summary>
    public string iv_s;
    public string[] parameter_sx;
    public string prog_save_s;
    public string computer_s;
    public string os_drive_s;
    public string os_ver_s;
    /// <summary>
    /// prog_n.i is the parse position, prog_s_n.s the text being parsed and prog_c_n.c the last
    /// delimiter found; prog_left_b, prog_word_b and prog_skip_b all read and move this shared
    /// cursor. Only the two-argument constructor creates these holders.
    /// </summary>
    public ii_zz_l prog_n;
    public ii_zz_l prog_s_n;
    public ii_zz_l prog_c_n;
    /// <summary>
    /// Writes one trace line to the console in the form tag/text. Any trace_i above END (2) returns
    /// with no output; 1 prints the tag AA and 0 or 2 print an empty tag, so t_v(1, "x") writes
    /// "AA/x" and t_v(0, "x") writes "/x".
    /// </summary>
    public void t_v ( int trace_i,  string s_i ) {
        string work_s;
        if ( END < trace_i) {
            return;
        }
        work_s = "";
        if ( AA == trace_i) {
            work_s = "AA";
        } else {
        if ( ME == trace_i) {
            work_s = "ME";
        } else {
        if ( ME2 == trace_i) {
            work_s = "ME2";
        } else {
        if ( KE == trace_i) {
            work_s = "KE";
        } else {
        if ( KE2 == trace_i) {
            work_s = "KE2";
        } else {
        if ( LI == trace_i) {
            work_s = "LI";
        } else {
        if ( LI2 == trace_i) {
            work_s = "LI2";
        } else {
        if ( PR == trace_i) {
            work_s = "PR";
        } else {
        if ( PR2 == trace_i) {
            work_s = "PR2";
        } else {
        if ( SE == trace_i) {
            work_s = "SE";
        } else {
        if ( SE2 == trace_i) {
            work_s = "SE2";
        }}}}}}}}}}}
        console_write_v( work_s + "/" + s_i );
    }
    /// <summary>
    /// These int fields, not the prog_e members, are what t_v compares trace_i against.
    /// </summary>
    public int BEGIN = 0;
    public int END = 2;
    public int AA = 1;
    public int ME = 5;
    public int ME2 = 10;
    public int KE = 3;
    public int KE2 = 8;
    public int LI = 4;
    public int LI2 = 4;
    public int PR = 6;
    public int PR2 = 11;
    public int SE = 7;
    public int SE2 = 12;
    public readonly string DUMMY_S = "";
    /// <summary>
    /// Set once in sub_v to 'W' when the system directory has a drive colon at index 1 and to 'U'
    /// otherwise; it then selects the path separator, the delete command and the shell used by
    /// command2.
    /// </summary>
    public char os_c = ' ';
    public readonly char FRAMEWORK_C = '4';
    public string main_program_s = "";
    public string dir_s = "";
    public string rm_s = "";
    /// <summary>
    /// Written by each e?s_b and e?k_b check that fails, with a message listing the expected
    /// values; a check that succeeds leaves the previous text in place.
    /// </summary>
    public string e_err_s = "";
    /// <summary>
    /// Verdict of the latest to_decimal_d, to_double_o or to_int_check call. compare reads it
    /// straight after each conversion, because any later conversion overwrites it.
    /// </summary>
    public bool return_b = false;
    public int lang_font_org = 12;
    public int x_font2 = 0;
    public string lang_font_org_s = "MS Gothic";
    public string font_s = "MS Gothic";
    /// <summary>
    /// Filled with the command-line arguments by the two-argument constructor; the one-argument
    /// constructor leaves it empty.
    /// </summary>
    public System.Collections.ArrayList s_arg_a = new System.Collections.ArrayList();
    public int sw_printer = 0;
    public bool cgi_password_b = true;
    public int sw_cgi = 0;
    public int sleep_count = 0;
    public string cgi_info_s = "";
    public string cgi_info_begin_s = "";
    public string cgi_info_job_s = "";
    public string cgi_info_end_s = "";
    public readonly int SERVICE_PORT_NO = 65432;
    public readonly int X_MAX = 80;
    public readonly int Y_MAX = 25;
    public readonly int COMMIT = 0;
    public readonly int ROLLBACK = 1;
    public readonly int NOT_TRANSACTION = -1;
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
    public int sw_program = -1;
    public int sw_exe = 0;
    public int sw_setup = 0;
    public int sw_mouse = -1;
    public int sw_job_use = 0;
    public int sw_return_sql = 0;
    public int scroll_x_now = 0;
    public int x_now = 0;
    public int scroll_y_now = 0;
    public int y_now = 0;
    public int timer = 0;
    public int sw_beep = 0;
    public int sw_beep_udp = 0;
    public int sql_limit = 0;
    public int sql_count_123 = 0;
    public int split_count = 0;
    public int timeout_connect = 30;
    public int timeout_sql = 600;
    public int form_percent = 0;
    public string person_security_s = "";
    public string setup_s = "";
    public string hh_s = "";
    public string mm_s = "";
    public string menu_permission_s = "ZZZZ";
    public string part_s = "ZZ";
    public string lang_s = "JA";
    public string lang_system_s = "";
    public string real_test_s = "REAL";
    public string test_s = "REAL";
    public string computer_name_s = "";
    public string server_name_s = "";
    public string system_s = "";
    public string system_name_s = "";
    public string db_i_error_s = "";
    /// <summary>
    /// Last error text set by the file, directory, process, encoding, conversion and parsing
    /// helpers in this class; they only overwrite it and never reset it.
    /// </summary>
    public string err_s = "";
    public string err11_s = "";
    public string err2_s = "";
    public string err21_s = "";
    public string err3_s = "";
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
    public string sql_s = "";
    public string sql_old_s = "";
    public string sql_program_s = "";
    /// <summary>
    /// Date order used by date_time_edit_s: "Y" gives year-month-day, "M" gives month-day-year, and
    /// any other value gives day-month-year.
    /// </summary>
    public string date_ymd_s = "Y";
    /// <summary>
    /// Separator that date_time_edit_s puts between date parts when its switch is 1.
    /// </summary>
    public string date_sep_s = "-";
    public string job_s = "ZZZZ000000";
    public string job_cgi_s = "zzzz800000";
    public string password_cgi_s = "";
    public string person_cgi_s = "";
    public string person_s = " ";
    public string person_name_s = "";
    public string db_soft_s = "";
    public char db_c = ' ';
    /// <summary>
    /// Each CHECK2 string is a comma-separated list read two entries at a time as code and label; a
    /// code may be empty, as in the leading ",Normal" pair.
    /// </summary>
    public readonly string CHECK2_TYPE1_DECIMAL_S = "+,{Numeric}.[0-9],-,{Numeric}-.[0-9]";
    public readonly string CHECK2_TYPE2_DECIMAL_S = ",Normal,C,No Comma,Z,Display 0,E,C+Z";
    public readonly string CHECK2_TYPE1_NCHAR_S = "/,All,*,All+IME,!,Full All,N,Name[0-9A-Z_(Japanese)],:,File Name(Japanese),J,Japanese Only";
    /// <summary>
    /// Holds the codes of CHECK2_TYPE1_NCHAR_S, in the same order, as one string.
    /// </summary>
    public readonly string TYPE1_NCHAR_S = "/*!N:J";
    public readonly string CHECK2_TYPE1_CHAR_S = ",Default(ASCII)[^`~{}]],9,[0-9],A,[0-9A-Z],B,BarCode39,C,[0-9A-Z] or -,D,Date(8),H,ASCII ALL,I,File Name,M,Name[0-9A-Z_],S,String(ASCII)[^`~{}]],T,DateTime(17),U,Upper(ASCII)[^ `~{}]],V,(ASCII)[^ ],Z,[A-Z]";
    public readonly string CHECK2_TYPE1_FLOAT_S = "F,Float";
    public readonly string CHECK2_TYPE1_INT_S = "+,{Numeric}[0-9],-,{Numeric}-[0-9]";
    public readonly string CHECK2_TYPE1_DATETIME_S = "E,DateTime";
    public readonly string CHECK2_TYPE2_NCHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}],K,Kana";
    /// <summary>
    /// The one code that appears in CHECK2_TYPE2_NCHAR_S but not in CHECK2_TYPE2_CHAR_S.
    /// </summary>
    public readonly string TYPE2_NCHAR_S = "K";
    public readonly string CHECK2_TYPE2_CHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}]";
    public string begin_program_s = "NOT";
    public string page_sw_s = "";
    public int db_record_cnt = 0;
    public int db_column_cnt = 0;
    public int db_affected_cnt = 0;
    public int db_cancel = -1;
    public System.Collections.ArrayList da_common_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList da_fix_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList da_sw_a = new System.Collections.ArrayList();
    /// <summary>
    /// Parallel to s_lang_name_a: lang_find_s finds a key there and returns the entry at the same
    /// index here, so both lists have to be kept in step.
    /// </summary>
    public System.Collections.ArrayList s_lang_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList s_lang_name_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList s_program_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList s_program_name_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList s_copy_etc_name_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList i_copy_etc_start_a = new System.Collections.ArrayList();
    public System.Collections.ArrayList i_copy_etc_end_a = new System.Collections.ArrayList();
    public int program_a_max = 0;
    private int rc = 0;
    public readonly int FOCUS_START_M2 = -2;
    public readonly int FOCUS_OFF_M1 = -1;
    public readonly int FOCUS_OFF_TO_ON_0 = 0;
    public readonly int FOCUS_ON_TO_ON_1 = 1;
    public readonly int FOCUS_MOUSE_MOVE_2 = 2;
    public readonly int SW_OFF_0 = 0;
    public readonly int SW_ON_1 = 1;
    public readonly int SW_ERROR_5 = 5;
    public readonly int SW_ABORT_9 = 9;
    /// <summary>
    /// Character kinds returned by kind_code and used by the width helpers: 0 combining mark, 1
    /// ASCII, 2 other wide character, 3 half-width katakana, 4 surrogate half.
    /// </summary>
    public readonly int UNION_0 = 0;
    public readonly int HALF_1 = 1;
    public readonly int FULL_2 = 2;
    public readonly int KANA_3 = 3;
    public readonly int SURROGATE_4 = 4;
    public string prog_word_s = "";
    /// <summary>
    /// Copies every command-line argument into s_arg_a before the common setup, and is the only
    /// constructor that creates the three prog_ cursor holders.
    /// </summary>
    public ii_z_l ( string main_program_si,  string[] arg_sxi ) {
        prog_n = new ii_zz_l();
        prog_s_n = new ii_zz_l();
        prog_c_n = new ii_zz_l();
        for (int i=0;i<count_sx_i(arg_sxi);i++) {
            add_s(s_arg_a, arg_sxi[i] );
        }
        sub_v( main_program_si );
    }
    /// <summary>
    /// Runs only the common setup, so s_arg_a stays empty and prog_n, prog_s_n and prog_c_n must be
    /// assigned before any prog_ method is used.
    /// </summary>
    public ii_z_l ( string main_program_si ) {
        sub_v( main_program_si );
    }
    /// <summary>
    /// Common setup for both constructors; the order matters because later steps read os_c and
    /// server_name_s set by earlier ones.
    /// </summary>
    private void sub_v ( string main_program_si ) {
        password_n = new ii_password_l( ( ii_z_l )this );
        version_n = new ii_version_l( ( ii_z_l )this );
        main_program_s = main_program_si;
        string system_dir_s = System.Environment.SystemDirectory;
        // A drive-style path such as C:\Windows\system32 has ':' at index 1 and selects Windows
        // settings; any other form selects the Unix-style ones.
        if ( 2 < length( system_dir_s )  &&  ':' == at_s_c( system_dir_s, 1 ) ) {
            os_c = 'W';
        } else {
            os_c = 'U';
        }
        // Built from iv_s as it stands during construction, so changing iv_s afterwards does not
        // update service_name_s.
        service_name_s = iv_s + "SRVCW4";
        // The machine name is cut at its first dot, upper-cased, then given '_' for '-': a host
        // named web-01.local gives computer_name_s "web-01", server_name_s "WEB-01" and computer_s
        // "WEB_01".
        computer_name_s = machine_name_s();
        server_name_s = upper_s( computer_name_s );
        computer_s = replace_c_s( server_name_s, '-', '_' );
        if ( 'W' == os_c ){
            dir_s = "\\";
            rm_s = "DEL";
            // The first two characters of the system directory, e.g. "C:" from
            // C:\Windows\system32.
            os_drive_s = substring3_s( System.Environment.SystemDirectory, 0, 2 );
        } else {
            dir_s = "/";
            rm_s = "RM";
            os_drive_s = "/home";
        }
        os_ver_s = System.Environment.OSVersion.ToString();
        // The executable name is the command line up to its first space, with double quotes
        // trimmed from both ends; with no space the whole command line is taken.
        int space_i = index2c_i( System.Environment.CommandLine, ' ' );
        if ( -1 == space_i ) {
            exe_name_s = System.Environment.CommandLine.Trim( new Char[] {(char)34} );
        } else {
            exe_name_s = substring3_s( System.Environment.CommandLine, 0, space_i ).Trim( new Char[] {(char)34} );
        }
        exe_path_s = get_current_directory_s();
    }
    public void console_write_v ( string si ) {
        Console.WriteLine( si );
    }
    public string console_read_s () {
        return Console.ReadLine();
    }
    /// <summary>
    /// Returns 0 for a null string instead of throwing, so the scanning loops in this class treat
    /// null text as empty.
    /// </summary>
    public int length ( string si ) {
        try {
            return si.Length;
        } catch ( Exception ) {
            return 0;
        }
    }
    public int at_s_i ( string si,  int ii ) {
        return to_c_i( at_s_c( si, ii ) );
    }
    /// <summary>
    /// Clamps a negative index to 0 and returns a space for an index past the end, so lookahead
    /// such as at_s_c(s, i + 1) never throws; a null string still throws.
    /// </summary>
    public char at_s_c ( string si,  int ii ) {
        if ( 0 > ii ) {
            ii = 0;
        }
        if ( si.Length < ( ii + 1 ) ) {
            return ' ';
        }
        return si.Substring( ii, 1 )[0];
    }
    public int to_c_i ( char c_i ) {
        return ( int )c_i;
    }
    public string to_c_s ( char c_i ) {
        return c_i.ToString();
    }
    public string to_i_s ( int i_i ) {
        return i_i.ToString();
    }
    /// <summary>
    /// Turns the first i_i chars of the array into a string; a larger i_i is clamped to the array
    /// length by substring3_s.
    /// </summary>
    public string to_cx_s ( char[] cx_i,  int i_i ) {
        string s_o = "";
        s_o = substring3_s( new String( cx_i ), 0, i_i );
        return s_o;
    }
    /// <summary>
    /// A negative start is treated as 0 and a start at or past the end gives "", e.g.
    /// substring2_s("abc", 3) is "".
    /// </summary>
    public string substring2_s ( string si,  int start ) {
        if ( 0 > start ) {
            start = 0;
        }
        if ( si.Length < ( start + 1 ) ) {
            return "";
        }
        return si.Substring( start );
    }
    /// <summary>
    /// Clamps both arguments instead of throwing: ("abc", 1, 5) gives "bc", ("abc", -2, 1) gives
    /// "a" and ("abc", 5, 1) gives "".
    /// </summary>
    public string substring3_s ( string si,  int start,  int length ) {
        if ( 0 > start ) {
            start = 0;
        }
        if ( 0 > length ) {
            length = 0;
        }
        if ( si.Length < ( start + 1 ) ) {
            return "";
        }
        if ( si.Length < ( start + length ) ) {
            length = si.Length - start;
        }
        return si.Substring( start, length );
    }
    public string trim_s ( string si ) {
        return si.Trim();
    }
    public string trim_start_s ( string si ) {
        return si.TrimStart();
    }
    public string trim_end_s ( string si ) {
        return si.TrimEnd();
    }
    public string pad_start_s ( string si,  int ii ) {
        return pad_start_s( si, ii,  ' ' );
    }
    public string pad_start_s ( string si,  int ii,  char ci ) {
        return si.PadLeft( ii, ci );
    }
    public string pad_end_s ( string si,  int ii ) {
        return pad_end_s( si, ii,  ' ' );
    }
    public string pad_end_s ( string si,  int ii,  char ci ) {
        return si.PadRight( ii, ci );
    }
    public string lower_s ( string si ) {
        return si.ToLower();
    }
    public string upper_s ( string si ) {
        return si.ToUpper();
    }
    /// <summary>
    /// Both return a shallow copy: a new list holding the same element objects.
    /// </summary>
    public System.Collections.ArrayList to_sa_sa ( System.Collections.ArrayList s_ai ) {
        return new System.Collections.ArrayList( s_ai );
    }
    public System.Collections.ArrayList to_ca_ca ( System.Collections.ArrayList c_ai ) {
        return new System.Collections.ArrayList( c_ai );
    }
    public string to1_i_s ( int ii ) {
        return System.Convert.ToString( ii );
    }
    /// <summary>
    /// Zero-pads to at least length_ii digits: to2_i_s(7, 2) is "07", while to2_i_s(123, 2) stays
    /// "123".
    /// </summary>
    public string to2_i_s ( int ii,  int length_ii ) {
        return ( ii ).ToString("D"+length_ii);
    }
    public string to_o_s ( double oi ) {
        return oi.ToString();
    }
    public string to_d_s ( decimal di ) {
        return di.ToString();
    }
    public string replace_c_s ( string si,  char before_ci,  char after_ci ) {
        return si.Replace( before_ci, after_ci );
    }
    public string replace_s_s ( string si,  string before_si,  string after_si ) {
        return si.Replace( before_si, after_si );
    }
    /// <summary>
    /// An unknown encoding name makes GetEncoding throw, and the text is then returned unencoded.
    /// </summary>
    public string url_encode_s ( string si,  string encode_si ) {
        try {
            return HttpUtility.UrlEncode( si, Encoding.GetEncoding( encode_si ) );
        } catch ( Exception ) {
            return si;
        }
    }
    /// <summary>
    /// Maps encoding codes to .NET encoding names after upper-casing: "/" and the Shift-JIS
    /// spellings give shift_jis, an empty code or a UTF-8 spelling gives utf-8, the EUC-JP
    /// spellings give euc-jp, and anything else comes back upper-cased. Each test that misses
    /// writes e_err_s.
    /// </summary>
    public string encode_s ( string encode_si ) {
        encode_si = upper_s( encode_si );
        if ( e2s_b( encode_si, "/" ) ) {
            return "shift_jis";
        } else if ( e5s_b( encode_si, "", "UTF_8", "UTF-8", "UTF8" ) ) {
            return "utf-8";
        } else if ( e4s_b( encode_si, "EUC_JP", "EUC-JP", "EUCJP" ) ) {
            return "euc-jp";
        } else if ( e4s_b( encode_si, "SHIFT_JIS", "SHIFT-JIS", "SJIS" ) ) {
            return "shift_jis";
        }
        return encode_si;
    }
    public string url_decode_s ( string si,  string encode_si ) {
        try {
            return HttpUtility.UrlDecode( si, Encoding.GetEncoding( encode_si ) );
        } catch ( Exception ) {
            return si;
        }
    }
    /// <summary>
    /// Removes the values from a name=value list and keeps the names with their commas. State 0 is
    /// outside a value, 1 inside a value and 2 inside a single-quoted part of a value, where commas
    /// do not end it. E.g. "A=1,B='x,y'" gives "A,B": the comma after 1 starts the next copied
    /// segment, so it is carried in front of B.
    /// </summary>
    public string name_only_s ( string si ) {
        string NAME_o = "";
        int index_i = 0;
        int start_i = 0;
        int state_i = 0;
        while ( index_i < length( si ) ) {
            if ( '\'' == at_s_c( si, index_i ) ) {
                if ( 1 == state_i ) {
                    state_i = 2;
                } else if ( 2 == state_i ) {
                    state_i = 1;
                }
            } else if ( 0 == state_i  &&  '=' == to_c_i( at_s_c( si, index_i ) ) ) {
                NAME_o = NAME_o + substring3_s( si, start_i, index_i - start_i );
                state_i = 1;
            } else if ( 1 == state_i  &&  ',' == to_c_i( at_s_c( si, index_i ) ) ) {
                state_i = 0;
                start_i = index_i;
            }
            index_i++;
        }
        // A trailing segment that has no '=' is copied as it stands, so text with no '=' at all
        // comes back unchanged.
        if ( 0 == state_i ) {
            NAME_o = NAME_o + substring3_s( si, start_i, index_i - start_i );
        }
        return NAME_o;
    }
    /// <summary>
    /// Replaces the list contents with the pieces of si split on split_ci and prints the piece
    /// count to the console; empty pieces are kept, so "a,,b" gives three items.
    /// </summary>
    public void split_s_v ( System.Collections.ArrayList s_out_ai,  string si, char split_ci ) {
        clear_s_v( s_out_ai );
        string[] w_sx = si.Split( split_ci );
        for ( int w_i = 0; w_i < count_sx_i( w_sx ); w_i++ ) {
            add_s( s_out_ai, w_sx[ w_i ] );
        }
        console_write_v( "count_sx_i(w_sx)=" + count_sx_i( w_sx ) );
    }
    public string[] split_sx ( string si,  char split_ci ) {
        return si.Split( split_ci );
    }
    public int index2s_i ( string si,  string find_si ) {
        return index3s_i( si, find_si, 0 );
    }
    public int index3s_i ( string si,  string find_si,  int start ) {
        return si.IndexOf( find_si, start );
    }
    public int index2c_i ( string si,  char find_ci ) {
        return index3c_i( si, find_ci, 0 );
    }
    public int index3c_i ( string si,  char find_ci,  int start ) {
        return si.IndexOf( find_ci, start );
    }
    public int index2sx_i ( string[] sxi,  string find_si ) {
        return index3sx_i( sxi, find_si, 0 );
    }
    public int index3sx_i ( string[] sxi,  string find_si,  int start ) {
        return System.Array.IndexOf( sxi, find_si, start );
    }
    public int index2as_i ( System.Collections.ArrayList s_ai,  string find_si ) {
        return index3as_i( s_ai, find_si, 0 );
    }
    public int index3as_i ( System.Collections.ArrayList s_ai,  string find_si,  int start ) {
        return s_ai.IndexOf( find_si, start );
    }
    public int index2ac_i ( System.Collections.ArrayList c_ai,  char find_ci ) {
        return index3ac_i( c_ai, find_ci, 0 );
    }
    public int index3ac_i ( System.Collections.ArrayList c_ai,  char find_ci,  int start ) {
        return c_ai.IndexOf( find_ci, start );
    }
    public int last_index2s_i ( string si,  string find_si ) {
        return si.LastIndexOf( find_si );
    }
    public int last_index3s_i ( string si,  string find_si,  int start ) {
        return si.LastIndexOf( find_si, start );
    }
    public int last_index2c_i ( string si,  char find_ci ) {
        return si.LastIndexOf( find_ci );
    }
    public int last_index3c_i ( string si,  char find_ci,  int start ) {
        return si.LastIndexOf( find_ci, start );
    }
    public int index2sc_i ( string si,  string find_si ) {
        return index3sc_i( si, find_si, 0 );
    }
    /// <summary>
    /// Treats find_si as a set of characters, not a substring: it returns the first index at or
    /// after start_i whose character is any of them, e.g. ("a=b,c", ",=", 0) gives 1. No hit, or an
    /// empty find_si, gives -1.
    /// </summary>
    public int index3sc_i ( string si,  string find_si,  int start_i ) {
        int index_i;
        int find_i;
        for ( index_i = start_i; index_i < length( si ); index_i++ ) {
            for ( find_i = 0; find_i < length( find_si ); find_i++ ) {
                if ( at_s_c( si, index_i ) == at_s_c( find_si, find_i ) ) {
                    return index_i;
                }
            }
        }
        return -1;
    }
    public bool ends_with_b ( string si,  string ends_si ) {
        return si.EndsWith( ends_si );
    }
    public bool starts_with_b ( string si,  string starts_si ) {
        return si.StartsWith( starts_si );
    }
    /// <summary>
    /// Text that does not parse or does not fit an int gives 0; to_int_check is the variant that
    /// tells a failure apart from a real 0.
    /// </summary>
    public int to_int1s_i ( string si ) {
        try {
            return System.Convert.ToInt32( si );
        } catch ( Exception ) {
            return 0;
        }
    }
    /// <summary>
    /// ii is the base passed to Convert.ToInt32, e.g. ("ff", 16) gives 255; any failure gives 0.
    /// </summary>
    public int to_int2s_i ( string si,  int ii ) {
        try {
            return System.Convert.ToInt32( si, ii );
        } catch ( Exception ) {
            return 0;
        }
    }
    /// <summary>
    /// Digit value of one character, e.g. '7' gives 7; a non-digit gives 0.
    /// </summary>
    public int to_int_c_i ( char ci ) {
        return to_int1s_i( ci.ToString() );
    }
    public char to_upper_c ( char ci ) {
        return Char.ToUpper( ci );
    }
    public char to_lower_c ( char ci ) {
        return Char.ToLower( ci );
    }
    public bool is_upper_b ( char ci ) {
        return  Char.IsUpper( ci );
    }
    public bool is_lower_b ( char ci ) {
        return  Char.IsLower( ci );
    }
    public bool is_digit_b ( char ci ) {
        return  Char.IsDigit( ci );
    }
    public bool is_letter_b ( char ci ) {
        return  Char.IsLetter( ci );
    }
    public int count_sx_i ( string[] sxi ) {
        return sxi.Length;
    }
    /// <summary>
    /// Every typed count_ wrapper returns the list's Count; the suffix only names the element type
    /// the caller keeps in it.
    /// </summary>
    public int count_b_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_c_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_da_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_i_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_f_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_pa_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_pr_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_p_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_re_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_s_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_wr_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count_xm_i ( System.Collections.ArrayList ai ) {
        return count( ai );
    }
    public int count ( System.Collections.ArrayList s_ai ) {
        return s_ai.Count;
    }
    public int max_value () {
        return Int32.MaxValue;
    }
    /// <summary>
    /// Each typed add_ wrapper appends through add_n and returns the stored element cast back to
    /// its type, so the call can sit inside an expression.
    /// </summary>
    public byte add_b ( System.Collections.ArrayList a_i,  byte n_i ) {
        return ( byte )add_n( a_i, ( object )n_i );
    }
    public char add_c ( System.Collections.ArrayList a_i,  char n_i ) {
        return ( char )add_n( a_i, ( object )n_i );
    }
    public float add_f ( System.Collections.ArrayList a_i,  float n_i ) {
        return ( float )add_n( a_i, ( object )n_i );
    }
    public int add_i ( System.Collections.ArrayList a_i,  int n_i ) {
        return ( int )add_n( a_i, ( object )n_i );
    }
    public System.Drawing.Pen add_pe ( System.Collections.ArrayList a_i,  System.Drawing.Pen n_i ) {
        return ( System.Drawing.Pen)add_n( a_i, ( object )n_i );
    }
    public string add_s ( System.Collections.ArrayList a_i,  string n_i ) {
        return ( string )add_n( a_i, ( object )n_i );
    }
    public ii_read_l add_re ( System.Collections.ArrayList a_i,  ii_read_l n_i ) {
        return ( ii_read_l )add_n( a_i, ( object )n_i );
    }
    public ii_write_l add_wr ( System.Collections.ArrayList a_i,  ii_write_l n_i ) {
        return ( ii_write_l )add_n( a_i, ( object )n_i );
    }
    /// <summary>
    /// Returns the element just appended, read back from the last slot.
    /// </summary>
    private object add_n( System.Collections.ArrayList ai,  object ni ) {
        ai.Add( ni );
        return ( object )ai[ ai.Count - 1 ];
    }
    private void add_v( System.Collections.ArrayList ai,  object ni ) {
        ai.Add( ni );
    }
    /// <summary>
    /// The typed clear_ wrappers all empty the list in place; the list object itself is kept.
    /// </summary>
    public void clear_b_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_c_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_f_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_i_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_pe_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_re_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_s_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    public void clear_wr_v ( System.Collections.ArrayList a_i ) {
        clear_v( a_i );
    }
    private void clear_v( System.Collections.ArrayList s_ai ) {
        s_ai.Clear();
    }
    /// <summary>
    /// The typed remove_ wrappers delete by position; an index outside the list throws from
    /// ArrayList.RemoveAt.
    /// </summary>
    public void remove_b_v ( System.Collections.ArrayList a_i,  int i_i ) {
        remove_v( a_i, i_i );
    }
    public void remove_c_v ( System.Collections.ArrayList a_i,  int i_i ) {
        remove_v( a_i, i_i );
    }
    public void remove_i_v ( System.Collections.ArrayList a_i,  int i_i ) {
        remove_v( a_i, i_i );
    }
    public void remove_re_v ( System.Collections.ArrayList a_i,  int i_i ) {
        remove_v( a_i, i_i );
    }
    public void remove_s_v ( System.Collections.ArrayList a_i,  int i_i ) {
        remove_v( a_i, i_i );
    }
    public void remove_wr_v ( System.Collections.ArrayList a_i,  int i_i ) {
        remove_v( a_i, i_i );
    }
    private void remove_v( System.Collections.ArrayList s_ai,  int ii ) {
        s_ai.RemoveAt( ii );
    }
    /// <summary>
    /// The second argument reaches RemoveRange as a count, not an end index: (list, 2, 3) removes
    /// items 2, 3 and 4.
    /// </summary>
    public void remove_range_c_v( System.Collections.ArrayList s_ai,  int start_ii,  int end_ii ) {
        s_ai.RemoveRange( start_ii, end_ii );
    }
    public void insert_c_v ( System.Collections.ArrayList a_i,  int i_i,  char n_i ) {
        insert_v( a_i, i_i, ( object )n_i );
    }
    public void insert_s_v ( System.Collections.ArrayList a_i,  int i_i,  string n_i ) {
        insert_v( a_i, i_i, ( object )n_i );
    }
    private void insert_v( System.Collections.ArrayList s_ai,  int ii,  object ni ) {
        s_ai.Insert( ii, ni );
    }
    /// <summary>
    /// The typed at_ getters cast the object from get_n; since get_n gives "" for an index past the
    /// end, only at_s gets a usable value there and the other casts throw.
    /// </summary>
    public byte at_b ( System.Collections.ArrayList ai,  int ii ) {
        return ( byte )get_n( ai, ii );
    }
    public System.Drawing.Brush at_br ( System.Collections.ArrayList ai,  int ii ) {
        return ( System.Drawing.Brush )get_n( ai, ii );
    }
    public char at_c ( System.Collections.ArrayList ai,  int ii ) {
        return ( char )get_n( ai, ii );
    }
    public int at_i ( System.Collections.ArrayList ai,  int ii ) {
        return ( int )get_n( ai, ii );
    }
    public float at_f ( System.Collections.ArrayList ai,  int ii ) {
        return ( float )get_n( ai, ii );
    }
    public System.Drawing.Pen at_pe ( System.Collections.ArrayList ai,  int ii ) {
        return ( System.Drawing.Pen)get_n( ai, ii );
    }
    public ii_read_l at_re ( System.Collections.ArrayList ai,  int ii ) {
        return ( ii_read_l )get_n( ai, ii );
    }
    public ii_write_l at_wr ( System.Collections.ArrayList ai,  int ii ) {
        return ( ii_write_l )get_n( ai, ii );
    }
    public string at_s ( System.Collections.ArrayList ai,  int ii ) {
        return ( string )get_n( ai, ii );
    }
    /// <summary>
    /// An index at or past Count yields "" instead of an exception; a negative index still reaches
    /// the indexer and throws.
    /// </summary>
    private object get_n( System.Collections.ArrayList ai,  int ii ) {
        if ( ai.Count > ii ) {
            return ( object )ai[ ii ];
        }
        return ( object )"";
    }
    /// <summary>
    /// The set_ wrappers overwrite an existing slot and never grow the list, so the index must be
    /// below Count.
    /// </summary>
    public void set_c_v ( System.Collections.ArrayList a_i,  int i_i,  char n_i ) {
        set_v( a_i, i_i,  ( object )n_i );
    }
    public void set_i_v ( System.Collections.ArrayList a_i,  int i_i,  int n_i ) {
        set_v( a_i, i_i,  ( object )n_i );
    }
    public void set_s_v ( System.Collections.ArrayList a_i,  int i_i,  string n_i ) {
        set_v( a_i, i_i,  ( object )n_i );
    }
    private void set_v( System.Collections.ArrayList ai,  int ii,  object ni ) {
        ai[ ii ] = ni;
    }
    public int length ( byte[] b_yxi ) {
        return b_yxi.Length;
    }
    public bool is_surrogate_b ( char ci ) {
        return Char.IsSurrogate( ci );
    }
    /// <summary>
    /// The e?k_b and e?s_b checks return true when the first value equals any listed value; on a
    /// miss they also write e_err_s, e.g. e3s_b("X", "A", "B") leaves "X" not in('A','B') there.
    /// </summary>
    public bool e2k_b ( Keys s_ni,  Keys x1_ni ) {
        if ( s_ni == x1_ni ) {
            return true;
        }
        e_err_s = "\"" + ( Keys )s_ni + "\" not in('"
                       + ( Keys )x1_ni
                       + "')";
        return false;
    }
    public bool e3k_b ( Keys s_ni,  Keys x1_ni,  Keys x2_ni ) {
        if ( s_ni == x1_ni  ||  s_ni == x2_ni ) {
            return true;
        }
        e_err_s = "\"" + ( Keys )s_ni + "\" not in('"
                       + ( Keys )x1_ni + "','"
                       + ( Keys )x2_ni
                       + "')";
        return false;
    }
    /// <summary>
    /// Plain ordinal equality, used across this class as an ordinary comparison, so even routine
    /// tests such as e2s_b(time_s, "TIME") overwrite e_err_s whenever they are false.
    /// </summary>
    public bool e2s_b ( string s_si,  string x1_si ) {
        if ( s_si == x1_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si
                       + "')";
        return false;
    }
    public bool e3s_b ( string s_si,  string x1_si,  string x2_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si
                       + "')";
        return false;
    }
    public bool e4s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si
                       + "')";
        return false;
    }
    public bool e5s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si,  string x4_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si  ||  s_si == x4_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si + "','"
                       + ( string )x4_si
                       + "')";
        return false;
    }
    public bool e6s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si,  string x4_si,  string x5_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si  ||
             s_si == x4_si  ||  s_si == x5_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si + "','"
                       + ( string )x4_si + "','"
                       + ( string )x5_si
                       + "')";
        return false;
    }
    public bool e7s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si,  string x4_si,  string x5_si,  string x6_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si  ||
             s_si == x4_si  ||  s_si == x5_si  ||  s_si == x6_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si + "','"
                       + ( string )x4_si + "','"
                       + ( string )x5_si + "','"
                       + ( string )x6_si
                       + "')";
        return false;
    }
    public bool e8s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si,  string x4_si,  string x5_si,  string x6_si,  string x7_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si  ||
             s_si == x4_si  ||  s_si == x5_si  ||  s_si == x6_si  ||
             s_si == x7_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si + "','"
                       + ( string )x4_si + "','"
                       + ( string )x5_si + "','"
                       + ( string )x6_si + "','"
                       + ( string )x7_si
                       + "')";
        return false;
    }
    public bool e9s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si,  string x4_si,  string x5_si,  string x6_si,  string x7_si,  string x8_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si  ||
             s_si == x4_si  ||  s_si == x5_si  ||  s_si == x6_si  ||
             s_si == x7_si  ||  s_si == x8_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si + "','"
                       + ( string )x4_si + "','"
                       + ( string )x5_si + "','"
                       + ( string )x6_si + "','"
                       + ( string )x7_si + "','"
                       + ( string )x8_si
                       + "')";
        return false;
    }
    public bool e10s_b ( string s_si,  string x1_si,  string x2_si,  string x3_si,  string x4_si,  string x5_si,  string x6_si,  string x7_si,  string x8_si,  string x9_si ) {
        if ( s_si == x1_si  ||  s_si == x2_si  ||  s_si == x3_si  ||
             s_si == x4_si  ||  s_si == x5_si  ||  s_si == x6_si  ||
             s_si == x7_si  ||  s_si == x8_si  ||  s_si == x9_si ) {
            return true;
        }
        e_err_s = "\"" + ( string )s_si + "\" not in('"
                       + ( string )x1_si + "','"
                       + ( string )x2_si + "','"
                       + ( string )x3_si + "','"
                       + ( string )x4_si + "','"
                       + ( string )x5_si + "','"
                       + ( string )x6_si + "','"
                       + ( string )x7_si + "','"
                       + ( string )x8_si + "','"
                       + ( string )x9_si
                       + "')";
        return false;
    }
    /// <summary>
    /// The char and int membership checks only return the result; unlike the string and Keys forms
    /// they never touch e_err_s.
    /// </summary>
    public bool e2c_b ( char c_ci,  char x1_ci ) {
        if ( c_ci == x1_ci ) {
            return true;
        }
        return false;
    }
    public bool e3c_b ( char c_ci,  char x1_ci,  char x2_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci ) {
            return true;
        }
        return false;
    }
    public bool e4c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci ) {
            return true;
        }
        return false;
    }
    public bool e5c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci,  char x4_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci  ||
             c_ci == x4_ci ) {
            return true;
        }
        return false;
    }
    public bool e6c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci,  char x4_ci,  char x5_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci  ||
             c_ci == x4_ci  ||  c_ci == x5_ci ) {
            return true;
        }
        return false;
    }
    public bool e7c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci,  char x4_ci,  char x5_ci,  char x6_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci  ||
             c_ci == x4_ci  ||  c_ci == x5_ci  ||  c_ci == x6_ci ) {
            return true;
        }
        return false;
    }
    public bool e8c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci,  char x4_ci,  char x5_ci,  char x6_ci,  char x7_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci  ||
             c_ci == x4_ci  ||  c_ci == x5_ci  ||  c_ci == x6_ci  ||
             c_ci == x7_ci ) {
            return true;
        }
        return false;
    }
    public bool e9c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci,  char x4_ci,  char x5_ci,  char x6_ci,  char x7_ci,  char x8_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci  ||
             c_ci == x4_ci  ||  c_ci == x5_ci  ||  c_ci == x6_ci  ||
             c_ci == x7_ci  ||  c_ci == x8_ci ) {
            return true;
        }
        return false;
    }
    public bool e10c_b ( char c_ci,  char x1_ci,  char x2_ci,  char x3_ci,  char x4_ci,  char x5_ci,  char x6_ci,  char x7_ci,  char x8_ci,  char x9_ci ) {
        if ( c_ci == x1_ci  ||  c_ci == x2_ci  ||  c_ci == x3_ci  ||
             c_ci == x4_ci  ||  c_ci == x5_ci  ||  c_ci == x6_ci  ||
             c_ci == x7_ci  ||  c_ci == x8_ci  ||  c_ci == x9_ci ) {
            return true;
        }
        return false;
    }
    public bool e2i_b ( int i,  int ix1 ) {
        if ( i == ix1 ) {
            return true;
        }
        return false;
    }
    public bool e3i_b ( int i,  int ix1,  int ix2 ) {
        if ( i == ix1  ||  i == ix2 ) {
            return true;
        }
        return false;
    }
    public bool e4i_b ( int i,  int ix1,  int ix2,  int ix3 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3 ) {
            return true;
        }
        return false;
    }
    public bool e5i_b ( int i,  int ix1,  int ix2,  int ix3,  int ix4 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3  ||
             i == ix4 ) {
            return true;
        }
        return false;
    }
    public bool e6i_b ( int i,  int ix1,  int ix2,  int ix3,  int ix4,  int ix5 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3  ||
             i == ix4  ||  i == ix5 ) {
            return true;
        }
        return false;
    }
    public bool e7i_b ( int i,  int ix1,  int ix2,  int ix3,  int ix4,  int ix5,  int ix6 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3  ||
             i == ix4  ||  i == ix5  ||  i == ix6 ) {
            return true;
        }
        return false;
    }
    public bool e8i_b ( int i,  int ix1,  int ix2,  int ix3,  int ix4,  int ix5,  int ix6,  int ix7 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3  ||
             i == ix4  ||  i == ix5  ||  i == ix6  ||
             i == ix7 ) {
            return true;
        }
        return false;
    }
    public bool e9i_b ( int i,  int ix1,  int ix2,  int ix3,  int ix4,  int ix5,  int ix6,  int ix7,  int ix8 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3  ||
             i == ix4  ||  i == ix5  ||  i == ix6  ||
             i == ix7  ||  i == ix8 ) {
            return true;
        }
        return false;
    }
    public bool e10i_b ( int i,  int ix1,  int ix2,  int ix3,  int ix4,  int ix5,  int ix6,  int ix7,  int ix8,  int ix9 ) {
        if ( i == ix1  ||  i == ix2  ||  i == ix3  ||
             i == ix4  ||  i == ix5  ||  i == ix6  ||
             i == ix7  ||  i == ix8  ||  i == ix9 ) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Keeps only the part before the first dot, so a fully qualified name is reduced to its host
    /// part.
    /// </summary>
    public string machine_name_s() {
        string machine_name_s = "";
        machine_name_s = System.Environment.MachineName;
        string[] w_sx = split_sx( machine_name_s, '.' );
        return w_sx[0];
    }
    public string user_name_s() {
        return System.Environment.UserName;
    }
    public string get_current_directory_s() {
        return System.Environment.CurrentDirectory;
    }
    /// <summary>
    /// A path counts as already located when its second character is ':' or it starts with the
    /// separator, "." plus separator or ".." plus separator; on Windows "C:\x", "\x", ".\x" and
    /// "..\x" pass and "x.txt" does not. Text shorter than two characters reads a space as its
    /// second character, so only the prefix tests can pass.
    /// </summary>
    public bool check_path_b( string si ) {
        char second_c, colon_c;
        second_c = at_s_c( si, 1 );
        colon_c = ':';
        if ( colon_c != second_c
            && dir_s != substring3_s( si, 0, 1 )
            && ( "." + dir_s) != substring3_s( si, 0, 2 )
            && ( ".." + dir_s) != substring3_s( si, 0, 3 ) ) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Prefixes a bare file name with the temporary folder and leaves a located path as it is; with
    /// os_drive_s "C:" and main_program_s not "TIME", "a.txt" becomes "C:\I\TMP\a.txt".
    /// </summary>
    public string get_tmp_file_s( string si ) {
        string PATH_s = "";
        if ( false == check_path_b( si ) ) {
            PATH_s = get_tmp_path_s( dir_s );
        }
        return PATH_s + si;
    }
    /// <summary>
    /// Uses main_program_s as the layout switch, so the temporary folder depends on which program
    /// built this instance.
    /// </summary>
    public string get_tmp_path_s( string si ) {
        return get_tmp_path_s( si, main_program_s );
    }
    /// <summary>
    /// With time_s "TIME" the result is drive, I, I.system_s, then TMP_ followed by test_s and si;
    /// otherwise drive, I, then TMP followed by si. Callers pass dir_s as si to get a folder ending
    /// in a separator, e.g. "C:\I\I.S\TMP_REAL\" when system_s is "S" and test_s is "REAL".
    /// </summary>
    public string get_tmp_path_s( string si,  string time_s ) {
        if ( true == e2s_b( time_s,  "TIME" ) ) {
            return os_drive_s + dir_s + "I" + dir_s + "I."
                + system_s + dir_s + "TMP_" + test_s + si;
        }
        return os_drive_s + dir_s + "I" + dir_s + "TMP" + si;
    }
    /// <summary>
    /// Gives drive\I\ for most programs and drive\I\I.system_s\ when main_program_s is "TIME" or
    /// "SRVC"; the result always ends with a separator.
    /// </summary>
    public string get_i_path_s() {
        return  os_drive_s + dir_s + "I"
            + ( true == e3s_b( main_program_s, "TIME", "SRVC" )
                ? ( dir_s + "I." + system_s )
                : "" )
            + dir_s;
    }
    /// <summary>
    /// Appends BIN to get_i_path_s, followed by iv_s only for programs other than TIME and SRVC,
    /// then a separator.
    /// </summary>
    public string get_bin_path_s() {
        return get_i_path_s()
               + "BIN" + ( true == e3s_b( main_program_s,  "TIME", "SRVC" )
                           ? ""
                           : ( iv_s ) )
               + dir_s;
    }
    /// <summary>
    /// A missing variable already comes back as null from GetEnvironmentVariable; only a thrown
    /// exception is turned into "".
    /// </summary>
    public string environment_s( string si ) {
        try {
            return System.Environment.GetEnvironmentVariable( si );
        } catch ( Exception ) {
            return "";
        }
    }
    /// <summary>
    /// Concatenates the first character of every drive name, e.g. "CD" when the drives are C:\ and
    /// D:\.
    /// </summary>
    public string drives_s () {
        string xm_o = "";
        foreach ( System.IO.DriveInfo di in System.IO.DriveInfo.GetDrives() ) {
            xm_o = xm_o + at_s_c( di.Name, 0 );
        }
        return xm_o;
    }
    public string new_line_s () {
        return System.Environment.NewLine;
    }
    public System.DateTime date_time_now_s () {
        return System.DateTime.Now;
    }
    public void beep_v () {
        System.Media.SystemSounds.Beep.Play();
    }
    /// <summary>
    /// Returns 0 on success and 5 with err_s set when the directory cannot be entered, the same 0/5
    /// convention process uses.
    /// </summary>
    public int change_dir ( string s_si ) {
        try {
            System.IO.Directory.SetCurrentDirectory( s_si );
        } catch ( Exception e_ni ) {
            err_s = message_s( e_ni );
            return 5;
        }
        return 0;
    }
    /// <summary>
    /// Code 39 modulo-43 check character: each character is upper-cased, its index in the
    /// 43-character table is added up, and the sum mod 43 picks the result. E.g. "ab" sums 10 + 11
    /// = 21 and returns "L"; any character outside the table makes the result "", and empty input
    /// returns "0".
    /// </summary>
    public string code39_s( string s_si ) {
        string BarCode39_s =
            "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        int num_i;
        int index_i = 0;
        int Code39_i = 0;
        for ( index_i = 0; index_i < length( s_si ); index_i++ ) {
            if ( -1 == ( num_i
                         = index2c_i( BarCode39_s,
                                      to_upper_c( at_s_c( s_si, index_i ) ) ) ) ) {
                return "";
            }
            Code39_i += num_i;
        }
        if ( 43 <= Code39_i ) {
            Code39_i %= 43;
        }
        return to_c_s( at_s_c( BarCode39_s, Code39_i ) );
    }
    /// <summary>
    /// Inserts thousands commas into the integer part and leaves a leading '-' and any fraction
    /// alone. index_i starts as the count of integer digits without the sign, sk_i becomes the
    /// number of digits before the first comma, and a comma follows each time that countdown hits
    /// 0; e.g. "-1234567.89" becomes "-1,234,567.89".
    /// </summary>
    public string comma_s( string s_si ) {
        string o_s = "";
        string t_s = "";
        int index_i = last_index2c_i( s_si, '.' );
        int sk_i;
        if ( -1 == index_i ) {
            index_i = length( s_si );
        }
        if ( 1 < length( s_si )  &&  '-' == at_s_c( s_si, 0 ) ) {
            index_i--;
        }
        // Integer parts of three digits or fewer give sk_i 0 and are returned unchanged.
        sk_i = ( index_i - 1 ) / 3;
        if ( 0 < sk_i ) {
            sk_i = index_i % 3;
            if ( 0 == sk_i ) {
                sk_i = 3;
            }
            t_s = s_si;
            o_s = "";
            index_i = 0;
            while ( length( t_s ) > index_i ) {
                o_s = o_s + at_s_c( t_s, index_i );
                if ( ( index_i + 1 ) == length( t_s )
                    ||'.' == at_s_c( t_s, index_i + 1 ) ) {
                    // Setting sk_i to -1 at the last integer digit stops the countdown, so no
                    // comma is added at the end or inside the fraction.
                    sk_i = -1;
                }
                if ( -1 != sk_i  &&  '-' != at_s_c( t_s, index_i ) ) {
                    sk_i--;
                }
                if ( 0 == sk_i ) {
                    o_s = o_s + ",";
                    sk_i = 3;
                }
                index_i++;
            }
        } else {
            o_s = s_si;
        }
        return o_s;
    }
    /// <summary>
    /// Runs a command line through cmd /c on Windows or sh -c elsewhere and waits for it; the
    /// result is process's 0/5 launch status, not the command's exit code, and text containing ..\
    /// or ../ is refused with 5.
    /// </summary>
    public int command ( string s_si ) {
        return command2( s_si, "" );
    }
    public int command2 ( string s_si,  string s2_si ) {
        if ( 'W' == os_c ) {
            return process( "cmd",  "/c " + s_si, true );
        } else {
            return process( "sh",  "-c \"" + s_si + "\"", true );
        }
    }
    /// <summary>
    /// Compares by type and reports whether the relation is allowed: '+' and '-' compare as
    /// decimals, 'F' as doubles, anything else as ordinal strings. s_ni.s receives "=", "&lt;" or
    /// "&gt;", and the result is 0 when the switch for that relation is 1 and 1 otherwise; a value
    /// that does not parse leaves "?" and returns 9 with err_s set. E.g. (r, "10", '-', 0, 1, 0,
    /// "9") sets "&gt;" and returns 1 because sw_great_ii is 0.
    /// </summary>
    public int compare ( ii_zz_l s_ni,  string s1_si,  char type_ci,  int sw_great_ii,  int sw_e_ii,  int sw_less_ii,  string s2_si ) {
        s_ni.s = "?";
        decimal d1_di, d2_di;
        double o_o, o2_o;
        if ( true == e3c_b( type_ci, '+', '-' ) ) {
            // Both values are parsed with the '-' rule even for type '+', so negatives are
            // accepted here, and an empty string counts as 0.
            d1_di = to_decimal_d( s1_si, '-', decimal_d( 0 ), 1 );
            if ( false == return_b ) {
                return 9;
            }
            d2_di = to_decimal_d( s2_si, '-', decimal_d( 0 ), 1 );
            if ( false == return_b ) {
                return 9;
            }
            if ( d1_di == d2_di ) {
                s_ni.s = "=";
                if ( 1 == sw_e_ii ) {
                    return 0;
                }
                return 1;
            } else if ( d1_di < d2_di ) {
                s_ni.s = "<";
                if ( 1 == sw_less_ii ) {
                    return 0;
                }
                return 1;
            } else {
                s_ni.s = ">";
                if ( 1 == sw_great_ii ) {
                    return 0;
                }
                return 1;
            }
        } else if ( 'F' == type_ci ) {
            o_o = to_double_o( s1_si, '-', 0.0, 1 );
            if ( false == return_b ) {
                return 9;
            }
            o2_o = to_double_o( s2_si, '-', 0.0, 1 );
            if ( false == return_b ) {
                return 9;
            }
            if ( o_o == o2_o ) {
                s_ni.s = "=";
                if ( 1 == sw_e_ii ) {
                    return 0;
                }
                return 1;
            } else if ( o_o < o2_o ) {
                s_ni.s = "<";
                if ( 1 == sw_less_ii ) {
                    return 0;
                }
                return 1;
            } else {
                s_ni.s = ">";
                if ( 1 == sw_great_ii ) {
                    return 0;
                }
                return 1;
            }
        } else {
            // Trailing blanks are ignored, so "AB " equals "AB"; leading blanks still count.
            s1_si = trim_end_s( s1_si );
            s2_si = trim_end_s( s2_si );
            if ( true == e2s_b( s1_si, s2_si ) ) {
                s_ni.s = "=";
                if ( 1 == sw_e_ii ) {
                    return 0;
                }
                return 1;
            } else if ( 0 > String.CompareOrdinal( s1_si, s2_si ) ) {
                s_ni.s = "<";
                if ( 1 == sw_less_ii ) {
                    return 0;
                }
                return 1;
            } else {
                s_ni.s = ">";
                if ( 1 == sw_great_ii ) {
                    return 0;
                }
                return 1;
            }
        }
    }
    /// <summary>
    /// Splits one line into fields, replacing the list contents. When kind_si ends with CSV in any
    /// case, commas inside double quotes do not split, each field is trimmed, one pair of enclosing
    /// quotes is removed and doubled quotes collapse to one, so a,"b,c", gives "a", "b,c" and "".
    /// Any other kind splits on tabs and only trims each field's end.
    /// </summary>
    public void csv_in_v( System.Collections.ArrayList s_ai,  string s_si,  string kind_si ) {
        int index_i, start_i;
        int B_IN_i = 0;
        clear_s_v( s_ai );
        kind_si = upper_s( kind_si );
        if ( true == ends_with_b( kind_si, "CSV" ) ) {
            string cc_s;
            for ( start_i = index_i = 0; ; index_i++ ) {
                // The end of the string acts as a final separator, so an empty line still yields
                // one empty field.
                if ( length( s_si ) <= index_i  ||  ( ',' == at_s_c( s_si, index_i )  &&  0 == B_IN_i ) ) {
                    cc_s = trim_s( substring3_s( s_si, start_i, index_i - start_i ) );
                    if ( ( 1 < length( cc_s ) ) && ( '"' == at_s_c( cc_s, 0 ) ) && ( '"' == at_s_c( cc_s, length( cc_s ) - 1 ) ) ) {
                        cc_s = substring3_s( cc_s, 1, length( cc_s ) - 2 );
                    }
                    cc_s = replace_s_s( cc_s, "\"\"", "\"" );
                    cc_s = trim_end_s( cc_s );
                    add_s( s_ai, cc_s );
                    if ( length( s_si ) <= index_i ) {
                        break;
                    }
                    start_i = index_i + 1;
                    // A comma as the very last character would end the loop with no field after
                    // it, so the empty last field is added here.
                    if ( ( length( s_si ) <= start_i ) ) {
                        add_s( s_ai, "" );
                        break;
                    }
                } else if ( '"' == at_s_c( s_si, index_i ) ) {
                    if ( 0 == B_IN_i ) {
                        B_IN_i = 1;
                    } else {
                        B_IN_i = 0;
                    }
                }
            }
        } else {
            string[] xs = split_sx( s_si, '\t' );
            for ( int XX_i = 0; XX_i < count_sx_i( xs ); XX_i++ ) {
                add_s( s_ai, trim_end_s( xs[ XX_i ] ) );
            }
        }
    }
    /// <summary>
    /// Turns every CR and every LF into c_ci, keeping the value on one line.
    /// </summary>
    public string replace_rn_s( string s_si, char c_ci ) {
        return replace_c_s( replace_c_s( s_si,  '\r', c_ci ), '\n', c_ci );
    }
    /// <summary>
    /// Prepares one value for output and puts the separator to write after it in s_ni.s: a comma
    /// for CSV kinds, a tab otherwise. Line breaks become '?'. In CSV mode a value containing a
    /// comma or a double quote is wrapped in quotes with inner quotes doubled, so a"b becomes
    /// "a""b"; tab output is never quoted.
    /// </summary>
    public string csv_out_s( ii_zz_l s_ni,  string s_si,  string kind_si ) {
        kind_si = upper_s( kind_si );
        s_si = replace_rn_s( s_si, '?' );
        if ( true == ends_with_b( kind_si, "CSV" ) ) {
            s_ni.s = ",";
            if ( -1 != index3sc_i( s_si, ",\"", 0 ) ) {
                return "\"" + replace_s_s( s_si, "\"", "\"\"" ) + "\"";
            }
        } else {
            s_ni.s = "\t";
        }
        return s_si;
    }
    /// <summary>
    /// Forces the first eight characters into a valid yyyymmdd date digit by digit; a non-digit
    /// leaves '0' in its slot. Months are clamped to 01-12 and days to the month's range, e.g.
    /// "20241345" becomes "20241231" and "20230231" becomes "20230228".
    /// </summary>
    public string date_good_s( string s_si,  int sw ) {
        char[] yymmdd_c = new char[ 8 ];
        int index_i;
        int jj_i;
        for ( index_i = 0; 8 > index_i; index_i++ ) {
            yymmdd_c[ index_i ] = '0';
        }
        for ( index_i = 0; 8 > index_i  &&  length( s_si ) > index_i; index_i++ ) {
            if ( '0' <= at_s_c( s_si, index_i )  &&  '9' >= at_s_c( s_si, index_i ) ) {
                yymmdd_c[ index_i ] = at_s_c( s_si, index_i );
            } else {
                continue;
            }
        }
        if ( '0' == yymmdd_c[ 0 ]  &&
                '0' == yymmdd_c[ 1 ]  &&
                '0' == yymmdd_c[ 2 ]  &&
                '0' == yymmdd_c[ 3 ] ) {
            // An all-zero year becomes 0001.
            yymmdd_c[ 3 ] = '1';
        }
        if ( 1 == sw ) {
            // With sw 1, as date_time_good_s passes, any year before 1753 is raised to 1753.
            if ( '1' > yymmdd_c[ 0 ]
                    ||  ( '1' == yymmdd_c[ 0 ] && '7' > yymmdd_c[ 1 ] )
                    ||  ( '1' == yymmdd_c[ 0 ] && '7' == yymmdd_c[ 1 ] && '5' > yymmdd_c[ 2 ] )
                    ||  ( '1' == yymmdd_c[ 0 ] && '7' == yymmdd_c[ 1 ] && '5' == yymmdd_c[ 2 ] && '3' > yymmdd_c[ 3 ] ) ) {
                yymmdd_c[ 0 ] = '1';
                yymmdd_c[ 1 ] = '7';
                yymmdd_c[ 2 ] = '5';
                yymmdd_c[ 3 ] = '3';
            }
        }
        if ( '1' < yymmdd_c[ 4 ] ) {
            yymmdd_c[ 4 ] = '1';
        }
        // Month: a tens digit above 1 becomes 1, 1x is capped at 12, and 00 becomes 01.
        if ( '1' == yymmdd_c[ 4 ] ) {
            if ( '2' < yymmdd_c[ 5 ] ) {
                yymmdd_c[ 5 ] = '2';
            }
        } else if ( '0' == yymmdd_c[ 5 ] ) {
            yymmdd_c[ 5 ] = '1';
        }
        // A day tens digit above 2 gives 29 in February and 3x in other months; 3x is then settled
        // below.
        if ( '2' < yymmdd_c[ 6 ] ) {
            if ( ( '0' == yymmdd_c[ 4 ] ) && ( '2' == yymmdd_c[ 5 ] ) ) {
                yymmdd_c[ 6 ] = '2';
                yymmdd_c[ 7 ] = '9';
            } else {
                yymmdd_c[ 6 ] = '3';
            }
        }
        if ( '0' == yymmdd_c[ 6 ] ) {
            if ( '0' == yymmdd_c[ 7 ] ) {
                yymmdd_c[ 7 ] = '1';
            }
        } else if ( ( '3' == yymmdd_c[ 6 ] ) && ( '0' < yymmdd_c[ 7 ] ) ) {
            if ( ( '4' == yymmdd_c[ 5 ] ) || ( '6' == yymmdd_c[ 5 ] ) || ( '9' == yymmdd_c[ 5 ] )
                    || ( ( '1' == yymmdd_c[ 4 ] ) && ( '1' == yymmdd_c[ 5 ] ) ) ) {
                yymmdd_c[ 7 ] = '0';
            } else {
                yymmdd_c[ 7 ] = '1';
            }
        }
        // Leap rule for 29 February: a year divisible by 400 keeps it, otherwise a century year or
        // a year not divisible by 4 drops it to 28, so 1900 gives 28 and 2000 keeps 29.
        if ( ( '0' == yymmdd_c[ 4 ] )  &&
                ( '2' == yymmdd_c[ 5 ] )  &&
                ( '2' == yymmdd_c[ 6 ] )  &&
                ( '9' == yymmdd_c[ 7 ] ) ) {
            jj_i = to_int1s_i( substring3_s(  new string( yymmdd_c ),  0,  4 ) );
            if ( 0 != ( jj_i % 400 ) ) {
                if ( ( 0 == ( jj_i % 100 ) ) || ( 0 != ( jj_i % 4 ) ) ) {
                    yymmdd_c[ 7 ] = '8';
                }
            }
        }
        return to_cx_s( yymmdd_c, 8 );
    }
    /// <summary>
    /// Builds a 17-character yyyymmddHHMMSSfff value: the date comes from date_good_s with the 1753
    /// floor, and characters 8 to 16 give the time, with non-digits left as '0'. Hours are capped
    /// at 23 and the minute and second tens at 5, so "20240101256099123" becomes
    /// "20240101235059123".
    /// </summary>
    public string date_time_good_s( string s_si ) {
        int index_i, hh_index_i;
        char[] hh_c = new char[ 9 ];
        for ( index_i = 0; 9 > index_i; index_i++ ) {
            hh_c[ index_i ] = '0';
        }
        for ( hh_index_i = 0, index_i = 8; 17 > index_i  &&  length( s_si ) > index_i; index_i++, hh_index_i++ ) {
            if ( '0' <= at_s_c( s_si, index_i )  &&  '9' >= at_s_c( s_si, index_i ) ) {
                hh_c[ hh_index_i ] = at_s_c( s_si, index_i );
            }
        }
        if ( '2' < hh_c[ 0 ] ) {
            hh_c[ 0 ] = '2';
        }
        if ( '2' == hh_c[ 0 ]  &&  '3' < hh_c[ 1 ] ) {
            hh_c[ 1 ] = '3';
        }
        if ( '5' < hh_c[ 2 ] ) {
            hh_c[ 2 ] = '5';
        }
        if ( '5' < hh_c[ 4 ] ) {
            hh_c[ 4 ] = '5';
        }
        // The single time 23:59:59.999 is lowered to .998.
        if ( '2' == hh_c[ 0 ]  &&
                '3' == hh_c[ 1 ]  &&
                '5' == hh_c[ 2 ]  &&
                '9' == hh_c[ 3 ]  &&
                '5' == hh_c[ 4 ]  &&
                '9' == hh_c[ 5 ]  &&
                '9' == hh_c[ 6 ]  &&
                '9' == hh_c[ 7 ]  &&
                '9' == hh_c[ 8 ] ) {
            hh_c[ 8 ] = '8';
        }
        return date_good_s( s_si, 1 ) + to_cx_s( hh_c, 9 );
    }
    /// <summary>
    /// Formats as packed digits yyyyMMddHHmmssfff when i_ii is 0, or as yyyy-MM-dd HH:mm:ss.fff
    /// otherwise.
    /// </summary>
    public string date_time_s( System.DateTime DateTime_nni,  int i_ii ) {
        string s_o = "";
        string s_s = "";
        string t_s = "";
        string ttt_s = "";
        string tttt_s = "";
        if ( 0 != i_ii ) {
            s_s = "-";
            t_s = " ";
            ttt_s = ":";
            tttt_s = ".";
        }
        return DateTime_nni.Year.ToString( "d4" ) + s_s
               + DateTime_nni.Month.ToString( "d2" ) + s_s
               + DateTime_nni.Day.ToString( "d2" ) + t_s
               + DateTime_nni.Hour.ToString( "d2" ) + ttt_s
               + DateTime_nni.Minute.ToString( "d2" ) + ttt_s
               + DateTime_nni.Second.ToString( "d2" ) + tttt_s
               + DateTime_nni.Millisecond.ToString( "d3" );
    }
    /// <summary>
    /// Reformats a packed date or date-time for display. sw_ii 0 adds no separators, 1 puts
    /// date_sep_s between date parts, and 2 uses '-' and always year first; otherwise date_ymd_s
    /// picks the order. More than 11 characters adds HH:MM, more than 13 adds :SS and more than 16
    /// adds .fff, so "20240131123456789" with sw_ii 1, "-" and "Y" gives "2024-01-31 12:34:56.789".
    /// Input shorter than 8 comes back unchanged.
    /// </summary>
    public string date_time_edit_s( string s_si,  int sw_ii ) {
        string xx_s = "";
        string s_s = "";
        string t_s = "";
        string ttt_s = "";
        string tttt_s = "";
        if ( 0 != sw_ii ) {
            s_s = 1 == sw_ii
                  ? date_sep_s
                  : "-";
            t_s = " ";
            ttt_s = ":";
            tttt_s = ".";
        }
        if ( 8 > length( s_si ) ) {
            return s_si;
        }
        if ( true == e2s_b( date_ymd_s, "Y" )  ||  2 == sw_ii ) {
            xx_s = to_c_s( at_s_c( s_si, 0 ) )
                   + to_c_s( at_s_c( s_si, 1 ) )
                   + to_c_s( at_s_c( s_si, 2 ) ) + to_c_s( at_s_c( s_si, 3 ) ) + s_s
                   + to_c_s( at_s_c( s_si, 4 ) ) + to_c_s( at_s_c( s_si, 5 ) ) + s_s
                   + to_c_s( at_s_c( s_si, 6 ) ) + to_c_s( at_s_c( s_si, 7 ) );
        } else if ( true == e2s_b( date_ymd_s, "M" ) ) {
            xx_s = to_c_s( at_s_c( s_si, 4 ) ) + to_c_s( at_s_c( s_si, 5 ) ) + s_s
                   + to_c_s( at_s_c( s_si, 6 ) ) + to_c_s( at_s_c( s_si, 7 ) ) + s_s
                   + to_c_s( at_s_c( s_si, 0 ) )
                   + to_c_s( at_s_c( s_si, 1 ) )
                   + to_c_s( at_s_c( s_si, 2 ) ) + to_c_s( at_s_c( s_si, 3 ) );
        } else {
            xx_s = to_c_s( at_s_c( s_si, 6 ) ) + to_c_s( at_s_c( s_si, 7 ) ) + s_s
                   + to_c_s( at_s_c( s_si, 4 ) ) + to_c_s( at_s_c( s_si, 5 ) ) + s_s
                   + to_c_s( at_s_c( s_si, 0 ) )
                   + to_c_s( at_s_c( s_si, 1 ) )
                   + to_c_s( at_s_c( s_si, 2 ) ) + to_c_s( at_s_c( s_si, 3 ) );
        }
        if ( 11 < length( s_si ) ) {
            xx_s = xx_s + t_s
                   + to_c_s( at_s_c( s_si, 8 ) ) + to_c_s( at_s_c( s_si, 9 ) ) + ttt_s
                   + to_c_s( at_s_c( s_si, 10 ) ) + to_c_s( at_s_c( s_si, 11 ) );
        }
        if ( 13 < length( s_si ) ) {
            xx_s = xx_s + ttt_s + to_c_s( at_s_c( s_si, 12 ) ) + to_c_s( at_s_c( s_si, 13 ) );
        }
        if ( 16 < length( s_si ) ) {
            xx_s = xx_s + tttt_s + to_c_s( at_s_c( s_si, 14 ) ) + to_c_s( at_s_c( s_si, 15 ) )
                   + to_c_s( at_s_c( s_si, 16 ) );
        }
        return xx_s;
    }
    /// <summary>
    /// Refuses any text containing ..\ or ../ and records the reason in err_s; process applies it
    /// to both the program name and its arguments.
    /// </summary>
    public bool dot_dot_check_b ( string s_si ) {
        if ( -1 != index2s_i( s_si,  "..\\" )  ||
                -1 != index2s_i( s_si,  "../" ) ) {
            err_s = "bad char (..\\ or ../)";
            return false;
        }
        return true;
    }
    /// <summary>
    /// Trimmed text after the last '.', e.g. "a.b.txt" gives "txt"; with no dot the whole trimmed
    /// string is returned.
    /// </summary>
    public string dot_string_s ( string s_si ) {
        return trim_s( substring2_s( s_si, last_index2c_i( s_si, '.' ) + 1 ) );
    }
    /// <summary>
    /// Number of UTF-16 chars in the character at i_ii: 2 for a surrogate, otherwise 1 plus the
    /// nonspacing marks that follow, e.g. 'e' followed by U+0301 gives 2.
    /// </summary>
    public int draw_string_len ( string s_si,  int i_ii ) {
        int len_i;
        if ( SURROGATE_4 == kind_code( at_s_c( s_si, i_ii ) ) ) {
            return 2;
        }
        for ( len_i = 1; i_ii + len_i < length( s_si )  &&
                UNION_0 == kind_code( at_s_c( s_si, i_ii + len_i ) ); len_i++ ) {
        }
        return len_i;
    }
    /// <summary>
    /// Starts at index 0 with a throwaway cursor, so only the true or false answer survives.
    /// </summary>
    public bool e_left_b ( string find_si,  string s_si ) {
        ii_zz_l index_ni = new ii_zz_l();
        bool orc_o = e_left_b( index_ni, find_si, s_si );
        return orc_o;
    }
    /// <summary>
    /// Skips blanks and control characters from index_ni.i, then tests case-insensitively whether
    /// the rest begins with find_si. On a match index_ni.i moves just past it, without skipping
    /// blanks after it; on a miss the index is unchanged. E.g. from 0 in "  select x" with "SELECT"
    /// it returns true and sets the index to 8.
    /// </summary>
    public bool e_left_b ( ii_zz_l index_ni,  string find_si,  string s_si ) {
        int index_i = index_ni.i;
        while ( true == true ) {
            if ( length( s_si ) <= index_i ) {
                return false;
            }
            if ( ' ' < at_s_c( s_si, index_i ) ) {
                break;
            }
            index_i++;
        }
        if ( false == starts_with_b(  upper_s(
                                          substring2_s( s_si, index_i ) ), upper_s( find_si ) ) ) {
            return false;
        }
        index_ni.i = index_i + length( find_si );
        return true;
    }
    public bool find_char_b ( char c_ci,  string s_si ) {
        if ( -1 == index2c_i( s_si, c_ci ) ) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Searches from i_n.i for find_si, skipping text inside single quotes and matching only at
    /// parenthesis depth 0; two differing characters still match when both are blanks or control
    /// characters. On a match i_n.i moves past it and any blanks after it and that index is
    /// returned; otherwise i_n.i ends at the length and -1 is returned.
    /// </summary>
    public int find_string ( ii_zz_l i_n,  string s_si,  string find_si ) {
        int index_i;
        int kk_i = 0;
        int quote_i = 0;
        while ( true ) {
            if ( length( s_si ) <= i_n.i ) {
                break;
            }
            if ( '\'' == at_s_c( s_si, i_n.i ) ) {
                if ( 0 == quote_i ) {
                    quote_i = 1;
                } else {
                    quote_i = 0;
                }
            }
            if ( 0 == quote_i ) {
                if ( '(' == at_s_c( s_si, i_n.i ) ) {
                    kk_i++;
                }
                if ( ')' == at_s_c( s_si, i_n.i ) ) {
                    kk_i--;
                }
                // Depth 0 only: in "a(b,c) ,d" a search for "," from 0 passes over the comma at 3
                // and matches at 7, returning 8.
                if ( 0 == kk_i ) {
                    for ( index_i = 0; length( find_si ) > index_i  &&  length( s_si ) > ( index_i + i_n.i ); index_i++ ) {
                        if ( at_s_c( find_si, index_i ) != at_s_c( s_si, ( index_i + i_n.i ) )  &&
                                ( ' ' < at_s_c( find_si, index_i )  ||  ' ' < at_s_c( s_si, ( index_i + i_n.i ) ) ) ) {
                            break;
                        }
                    }
                    if ( length( find_si ) <= index_i ) {
                        i_n.i = i_n.i + index_i;
                        while ( true ) {
                            if ( length( s_si ) <= i_n.i ) {
                                break;
                            }
                            if ( ' ' < at_s_c( s_si, i_n.i ) ) {
                                break;
                            }
                            i_n.i++;
                        }
                        break;
                    }
                }
            }
            i_n.i++;
        }
        if ( length( s_si ) > i_n.i ) {
            return i_n.i;
        } else {
            return -1;
        }
    }
    /// <summary>
    /// Display width of one char: 0 for a combining mark, 1 for ASCII and half-width katakana, 2
    /// for other characters and for each surrogate half.
    /// </summary>
    public int form_length ( char c_ci ) {
        int kind_i = kind_code( c_ci );
        if ( 3 <= kind_i ) {
            if ( 3 == kind_i ) {
                return 1;
            }
            return 2;
        }
        return kind_i;
    }
    /// <summary>
    /// Also steps the caller's index over the second half of a surrogate pair, so once the caller's
    /// loop increments, the pair has been counted once with width 2.
    /// </summary>
    public int form_length ( ii_zz_l i_n,  char c_ci ) {
        if ( true == is_surrogate_b( c_ci ) ) {
            i_n.i++;
        }
        return form_length( c_ci );
    }
    public int form_length ( string s_si ) {
        return form_length( s_si, length( s_si ) );
    }
    /// <summary>
    /// Display width of the first i_ii chars, e.g. ("Aあ", 2) gives 3.
    /// </summary>
    public int form_length ( string s_si,  int i_ii ) {
        int len_i = 0;
        for ( ii_zz_l i_n = new ii_zz_l(); i_ii > i_n.i  &&  length( s_si ) > i_n.i; i_n.i++ ) {
            len_i = len_i + form_length( i_n, at_s_c( s_si, i_n.i ) );
        }
        return len_i;
    }
    public int form_position ( string s_si,  int i_ii ) {
        ii_zz_l length_ni = new ii_zz_l();
        int position_o = form_position_sub( length_ni, s_si, i_ii );
        return position_o;
    }
    /// <summary>
    /// Walks until the accumulated width reaches i_ii and returns the char index there, leaving the
    /// width actually reached in length_ni.i; nonspacing marks after a character move with it. E.g.
    /// "あいA" with 3 stops at index 2 with width 4, because the second wide character overshoots.
    /// </summary>
    public int form_position_sub ( ii_zz_l length_ni,  string s_si,  int i_ii ) {
        int old_i;
        ii_zz_l index_ni = new ii_zz_l();
        for ( length_ni.i = index_ni.i = 0; length( s_si ) > index_ni.i  &&  i_ii > length_ni.i; ) {
            old_i = index_ni.i;
            length_ni.i = length_ni.i + form_length( index_ni, at_s_c( s_si, index_ni.i ) );
            // An unchanged index means no surrogate was consumed, so any nonspacing marks that
            // follow are skipped here; a surrogate has already advanced the index once and needs
            // one more step.
            if ( old_i == index_ni.i ) {
                index_ni.i++;
                while ( true ) {
                    if ( index_ni.i >= length( s_si ) || UNION_0 != kind_code( at_s_c( s_si, index_ni.i ) ) ) {
                        break;
                    }
                    index_ni.i++;
                }
            } else {
                index_ni.i++;
            }
        }
        int return_o = index_ni.i;
        return return_o;
    }
    /// <summary>
    /// Returns 1 when column i_ii falls inside a double-width character, that is when the walk
    /// overshot the target before the end, otherwise 0; for "あいA" a target of 3 gives 1 and 4 gives
    /// 0.
    /// </summary>
    public int form_position_code ( string s_si,  int i_ii ) {
        ii_zz_l length_ni = new ii_zz_l();
        int position_o = form_position_sub( length_ni, s_si, i_ii );
        position_o = ( length_ni.i != i_ii  &&  length( s_si ) != position_o ?
                       1 : 0 );
        return position_o;
    }
    /// <summary>
    /// Finds the key in s_lang_name_a and returns the entry at the same index in s_lang_a; for keys
    /// starting with MSG_ the first character of that entry is dropped, and an unknown key gives
    /// "".
    /// </summary>
    public string lang_find_s( string s_si ) {
        int index_i;
        if ( -1 != ( index_i = index3as_i( s_lang_name_a, s_si, 0 ) ) ) {
            if ( true == starts_with_b( s_si, "MSG_" ) ) {
                return substring2_s( at_s( s_lang_a, index_i ), 1 );
            } else {
                return at_s( s_lang_a, index_i );
            }
        }
        return "";
    }
    /// <summary>
    /// Value of one hex digit in either case, e.g. 'b' gives 11; any other character gives -1.
    /// </summary>
    public int hex ( char c_ci ) {
        char kk_c;
        if ( '0' <= c_ci  &&  '9' >= c_ci ) {
            return to_int_c_i( c_ci );
        }
        kk_c = to_upper_c( c_ci );
        if ( true == e2c_b( kk_c, 'A' ) ) {
            return 10;
        } else if ( true == e2c_b( kk_c, 'B' ) ) {
            return 11;
        } else if ( true == e2c_b( kk_c, 'C' ) ) {
            return 12;
        } else if ( true == e2c_b( kk_c, 'D' ) ) {
            return 13;
        } else if ( true == e2c_b( kk_c, 'E' ) ) {
            return 14;
        } else if ( true == e2c_b( kk_c, 'F' ) ) {
            return 15;
        } else {
            return -1;
        }
    }
    public int error_log( string msg_si ) {
        return rc;
    }
    /// <summary>
    /// Modulus-11 check digit: weights run 2 to 7 from the rightmost character leftwards and
    /// repeat, the weighted sum is taken mod 11, and remainders 0 and 1 give "0" while others give
    /// 11 minus the remainder. E.g. "123" uses weights 4, 3, 2: 4 + 6 + 6 = 16, 16 mod 11 is 5,
    /// result "6".
    /// </summary>
    public string digit11_s( string s_si ) {
        char cc_c;
        int ll_i, hh_i;
        int kk_i = ( length( s_si ) - 1 ) % 6 + 2;
        for ( hh_i = 0, ll_i = 0;  ll_i < length( s_si ); ll_i++ ) {
            if ( 1 == kk_i ) {
                kk_i = 7;
            }
            // Keeps the low four bits of the character and places them at '0'..'?'; values above
            // '9' are masked back into digits, so letters also add a digit value.
            cc_c = ( char )(to_c_i( at_s_c( s_si, ll_i ) ) & 0x0F | 0x30);
            if ( '9' < cc_c ) {
                cc_c = (char)(to_c_i( cc_c ) & 0x37);
            }
            hh_i += kk_i * to_int_c_i( cc_c );
            kk_i--;
        }
        hh_i %= 11;
        if ( hh_i == 0  ||  1 == hh_i ) {
            return "0";
        }
        return to1_i_s( 11 - hh_i );
    }
    /// <summary>
    /// Successor of the first character only, wrapping within its class: '9' gives "0", 'z' gives
    /// "a", 'Z' gives "A", 'b' gives "c"; other characters come back unchanged and "" stays "".
    /// </summary>
    public string next_s( string s_si ) {
        if ( 0 == length( s_si ) ) {
            return "";
        }
        if ( '9' == at_s_c( s_si, 0 ) ) {
            return "0";
        }
        if ( 'z' == at_s_c( s_si, 0 ) ) {
            return "a";
        }
        if ( 'Z' == at_s_c( s_si, 0 ) ) {
            return "A";
        }
        if ( ( '0' <= at_s_c( s_si, 0 )  &&  '9' > at_s_c( s_si, 0 ) )
                || ( 'a' <= at_s_c( s_si, 0 )  &&  'z' > at_s_c( s_si, 0 ) )
                || ( 'A' <= at_s_c( s_si, 0 )  &&  'Z' > at_s_c( s_si, 0 ) ) ) {
            return to_c_s( ( char )( ( int )( at_s_c( s_si, 0 ) ) + 1 ) );
        }
        return to_c_s( at_s_c( s_si, 0 ) );
    }
    /// <summary>
    /// Normalizes a numeric string: keeps a leading '-', drops leading zeros, puts 0 before a
    /// leading point, and when there is a point drops trailing zeros and a bare trailing point.
    /// E.g. "-007.500" gives "-7.5", "0.50" gives "0.5", "100.00" gives "100", and "", "000" or
    /// "0.0" give "0".
    /// </summary>
    public string numeric_revision_s( string i_s ) {
        int index_i = 0;
        int first_i = 0;
        int end_i = length( i_s );
        string plus_minus_s = "";
        int last_column_i;
        int last_dot_column_i;
        int last_index_i;
        if ( true == e2s_b( i_s, "" ) ) {
            return "0";
        }
        if ( '-' == at_s_c( i_s, 0 ) ) {
            index_i++;
            plus_minus_s = "-";
        }
        while ( true == true ) {
            if ( index_i >= length( i_s )  ||  '0' != at_s_c( i_s, index_i ) ) {
                break;
            }
            index_i++;
        }
        first_i = index_i;
        last_column_i = 0;
        last_dot_column_i = 1;
        last_index_i = last_column_i;
        if ( true != find_char_b( '.', i_s ) ) {
            return  ( first_i < end_i
                      ? plus_minus_s + ( '.' == at_s_c( i_s, first_i )
                                         ? "0"
                                         : "" )
                      + substring3_s( i_s, first_i, end_i - first_i )
                      : "0" );
        }
        // Scans back over trailing zeros; stopping on the point means the whole fraction was
        // zeros, so end_i stays on the point and the point is cut too.
        for ( --end_i; end_i > 0  &&  ( true == e3c_b( at_s_c( i_s, end_i ), '0', '.' ) ); end_i-- ) {
            if ( '.' == at_s_c( i_s, end_i ) ) {
                last_index_i = last_dot_column_i;
                break;
            }
        }
        // When a non-zero digit stopped the scan, end_i sits on it and moves one further so the
        // digit is kept.
        if ( last_dot_column_i != last_index_i ) {
            end_i++;
        }
        return  ( first_i < end_i
                  ? plus_minus_s + ( '.' == at_s_c( i_s,  first_i )
                                     ? "0"
                                     : "" ) + substring3_s( i_s, first_i, end_i - first_i )
                  : "0" );
    }
    /// <summary>
    /// Converts half-width to full-width: ASCII '!' to '~' move up by 65248 into the full-width
    /// block, so 'A' becomes 'Ａ' while a space stays, and half-width katakana in hh_s become the
    /// character at the same index of xx_s. Where sw_s holds a non-zero digit, a following
    /// half-width voiced mark (65438) is merged by adding 1, and for digit 2 a following
    /// semi-voiced mark (65439) by adding 2; the merged mark is consumed. Other characters pass
    /// through.
    /// </summary>
    public string full_size_s ( string s_si ) {
        string hh_s = "ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ";
        string sw_s = "00000000000000001111111111111110000022222000000000000000";
        string xx_s = "ヲァィゥェォャュョッーアイウエオカキクケコサシスセ"
                      + DUMMY_S + to_c_s( 'ソ' ) + DUMMY_S
                      + "タチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン";
        string o_s;
        int index_i;
        int found_i;
        int kana_i;
        int not_found_i;
        int result_i;
        char cc_c;
        char kk_c;
        o_s = "";
        not_found_i = 0;
        found_i = 1;
        for ( index_i = 0; index_i < length( s_si ); index_i++ ) {
            cc_c = at_s_c( s_si, index_i );
            kk_c = ( length( s_si ) > (index_i + 1) ? at_s_c( s_si, index_i + 1 ) : ' ' );
            if ( '!' <= cc_c  &&  '~' >= cc_c ) {
                cc_c = (char)((int)cc_c + 65248);
            } else if ( 65382 <= cc_c  &&  65439 >= cc_c ) {
                result_i = not_found_i;
                for ( kana_i = 0; kana_i < length( hh_s ); kana_i++ ) {
                    if ( cc_c == ( at_s_c( hh_s, kana_i ) ) ) {
                        result_i = found_i;
                        break;
                    }
                }
                if ( found_i == result_i ) {
                    cc_c = at_s_c( xx_s, kana_i );
                    if ( '0' != at_s_c( sw_s, kana_i ) ) {
                        if ( ( int )65438 == kk_c ) {
                            cc_c = ( char )( to_c_i( cc_c ) + 1 );
                            index_i++;
                        } else if ( '2' == at_s_c( sw_s, kana_i )  &&  ( int )65439 == kk_c ) {
                            cc_c = ( char )( to_c_i( cc_c ) + 2 );
                            index_i++;
                        }
                    }
                }
            }
            o_s = o_s + cc_c;
        }
        return o_s;
    }
    /// <summary>
    /// JAN-style check digit: weights alternate 3 and 1 so the rightmost character always gets 3,
    /// non-digits count as 0, and the result is (10 - sum mod 10) mod 10. E.g. "12" gives 1×1 + 2×3
    /// = 7 and returns "3"; empty input gives "".
    /// </summary>
    public string jan_s( string s_si ) {
        int ll_i = length( s_si );
        int hh_i, kk_i, ii_i;
        char cc_c;
        if ( 1 > ll_i ) {
            return "";
        }
        for ( hh_i = 0, ll_i = ll_i % 2, ll_i = 1 == ll_i ? 3 : 1, ii_i = 0;
                ii_i < length( s_si );
                ii_i++, ll_i = 3 == ll_i ? 1 : 3 ) {
            cc_c = at_s_c( s_si, ii_i );
            if ( '0' > cc_c  ||  '9' < cc_c ) {
                kk_i = 0;
            } else {
                kk_i = to_int_c_i( cc_c );
            }
            hh_i += ( kk_i * ll_i );
        }
        hh_i %= 10;
        hh_i = 10 - hh_i;
        if ( 10 == hh_i ) {
            hh_i = 0;
        }
        return to1_i_s( hh_i );
    }
    /// <summary>
    /// The nonspacing-mark test runs first, then the half-width katakana range U+FF66 to U+FF9F,
    /// then either surrogate half, then ASCII up to 127; everything else counts as full-width.
    /// </summary>
    public int kind_code ( char c_ci ) {
        if ( UnicodeCategory.NonSpacingMark == Char.GetUnicodeCategory( c_ci ) ) {
            return UNION_0;
        }
        if ( ( int )65382 <= c_ci  &&  ( int )65439 >= c_ci ) {
            return KANA_3;
        }
        if ( true == is_surrogate_b( c_ci ) ) {
            return SURROGATE_4;
        }
        if ( 127 >= c_ci ) {
            return HALF_1;
        }
        return FULL_2;
    }
    /// <summary>
    /// Starts a program with arguments and waits for it when b_bi is true. Either string containing
    /// ..\ or ../ is refused with 5, and CR or LF become spaces before launch; a launch failure
    /// returns 5 with err_s set, and success returns 0 whatever the program's exit code.
    /// </summary>
    public int process ( string s1_si,  string s2_si,  bool b_bi ) {
        if ( false == dot_dot_check_b( s1_si ) ) {
            return 5;
        }
        if ( false == dot_dot_check_b( s2_si ) ) {
            return 5;
        }
        s1_si = replace_rn_s( s1_si, ' ' );
        s2_si = replace_rn_s( s2_si, ' ' );
        try {
            Process ppRR_n;
            ppRR_n = new Process();
            ppRR_n = Process.Start( s1_si, s2_si );
            if ( true == b_bi ) {
                ppRR_n.WaitForExit();
            }
        } catch ( Exception e_ni ) {
            err_s = message_s( e_ni );
            return 5;
        }
        return 0;
    }
    /// <summary>
    /// Keyword test on the shared parse text at the shared cursor; on a match prog_n.i moves past
    /// the keyword.
    /// </summary>
    public bool prog_left_b( string s_si ) {
        bool return_o = e_left_b( prog_n, s_si, prog_s_n.s );
        return return_o;
    }
    /// <summary>
    /// Reads the next word up to any delimiter character in s_si from the shared parse text into
    /// s_ni.s, stores the delimiter in prog_c_n.c and moves prog_n.i past it.
    /// </summary>
    public bool prog_word_b( ii_zz_l s_ni,  string s_si ) {
        bool wc_o = word_b( s_ni, prog_n, prog_c_n, prog_s_n.s, s_si, 1 );
        return wc_o;
    }
    /// <summary>
    /// Same scan as prog_word_b but drops the word; only prog_n.i and prog_c_n.c change.
    /// </summary>
    public bool prog_skip_b( string s_si ) {
        ii_zz_l s_n = new ii_zz_l();
        bool wc_o = word_b( s_n, prog_n, prog_c_n, prog_s_n.s, s_si, 0 );
        return wc_o;
    }
    /// <summary>
    /// drive\I\I.system_s with no trailing separator, unlike get_i_path_s.
    /// </summary>
    public string server_file_path_s () {
        return os_drive_s + dir_s + "I"
               + dir_s + "I." + system_s;
    }
    public string server_i_file_path_s () {
        return os_drive_s + dir_s + "I";
    }
    /// <summary>
    /// Cuts to at most i_ii display columns and then pads with spaces to i_ii characters; PadRight
    /// counts chars, so "あいう" with 5 becomes "あい" followed by three spaces.
    /// </summary>
    public string fix_form_length_s( string s_si,  int i_ii ) {
        string ss_s = set_form_length_s( s_si, i_ii );
        return pad_end_s( ss_s, i_ii );
    }
    /// <summary>
    /// Returns the longest prefix whose display width fits in i_ii columns, cutting before the
    /// character that would cross the limit; e.g. "aあb" with 2 gives "a". i_i keeps the index from
    /// before form_length, so a surrogate pair is never split.
    /// </summary>
    public string set_form_length_s( string s_si,  int i_ii ) {
        int len_i, i_i;
        int length_i = 0;
        ii_zz_l i_n = new ii_zz_l();
        if ( false == e2s_b( s_si, "" ) ) {
            for ( i_n.i = 0; i_n.i < length( s_si ); i_n.i++ ) {
                i_i = i_n.i;
                len_i = form_length( i_n, at_s_c( s_si, i_n.i ) );
                if ( length_i + len_i <= i_ii ) {
                    length_i = length_i + len_i;
                    continue;
                } else {
                    return substring3_s( s_si, 0, i_i );
                }
            }
        }
        return s_si;
    }
    /// <summary>
    /// Maps a database column type name to a one-character input type code: " " for CHAR types, "/"
    /// for national character types, "-" for DECIMAL and INT, "F" for FLOAT and DOUBLE, "E" for
    /// date and time types. Matching is exact and case-sensitive, unknown names give " ", and each
    /// failed test overwrites e_err_s.
    /// </summary>
    public string type_s( string type_si ) {
        if ( true == e4s_b( type_si, "CHAR", "VARCHAR", "VARCHAR2" ) ) {
            return " ";
        }
        if ( true == e6s_b( type_si, "NCHAR", "NVARCHAR", "NVARCHAR2", "MCHAR", "MVARCHAR" ) ) {
            return "/";
        }
        if ( true == e3s_b( type_si, "DECIMAL", "INT" ) ) {
            return "-";
        }
        if ( true == e3s_b( type_si, "FLOAT", "DOUBLE" ) ) {
            return "F";
        }
        if ( true == e4s_b( type_si, "DATETIME", "TIMESTAMP", "DATE" ) ) {
            return "E";
        }
        return " ";
    }
    /// <summary>
    /// Finds the next character from char_si at or after index_ni.i, skipping single-quoted
    /// sections whole. On success the delimiter goes to char_c_ni.c, index_ni.i moves one past it
    /// and, when sw_set_ii is 1, the trimmed text before it goes to s_ni.s. E.g. from 0 in "a =
    /// 'x,y', b" with "," it skips the quoted comma, returns "a = 'x,y'" and leaves the index at
    /// 10.
    /// </summary>
    public bool word_b( ii_zz_l s_ni,  ii_zz_l index_ni,  ii_zz_l char_c_ni,  string s_si,  string char_si,  int sw_set_ii ) {
        int old_i=index_ni.i;
        while ( true ) {
            if ( length( s_si ) > index_ni.i  )
                if ( -1
                        != ( index_ni.i = index3sc_i( s_si, char_si + "'", index_ni.i ) ) ) {
                    if ( '\'' == at_s_c( s_si, index_ni.i ) ) {
                        index_ni.i++;
                        if ( length( s_si ) > index_ni.i  )
                            if ( -1
                                    != ( index_ni.i = index3c_i( s_si, '\'', index_ni.i ) ) ) {
                                index_ni.i++;
                                continue;
                            }
                    } else {
                        if ( 1 == sw_set_ii ) {
                            s_ni.s = trim_s( substring3_s( s_si, old_i,
                                                           index_ni.i - old_i ) );
                        }
                        char_c_ni.c = at_s_c( s_si, index_ni.i++ );
                        return true;
                    }
                }
            break;
        }
        // Reached when no delimiter is found or a quote is left open: the cursor goes to the end,
        // the delimiter becomes '\0', the remainder goes to s_ni.s when requested, and err_s names
        // the characters sought.
        index_ni.i = length( s_si );
        char_c_ni.c = '\0';
        if ( 1 == sw_set_ii ) {
            s_ni.s = (old_i < length( s_si ))
                         ? substring2_s( s_si, old_i ) : "";
        }
        err_s = "not found ('" + ( string )char_si + "')";
        return false;
    }
    public decimal decimal_d( int i_ii ) {
        return ( decimal )i_ii;
    }
    /// <summary>
    /// Parses with Convert.ToDecimal. "" gives 0 and success; text that does not parse returns the
    /// fallback d_di with return_b false, and type '+' also fails for negatives. err_s gets the
    /// reason only when sw_ii is 1, e.g. ("-5", '+', 0, 1) returns 0 and sets err_s to not plus
    /// "-5".
    /// </summary>
    public decimal to_decimal_d( string s_si,  char type_ci,  decimal d_di,  int sw_ii ) {
        decimal d_o = decimal_d( 0 );
        if ( true == e2s_b( s_si, "" ) ) {
            return_b = true;
            return decimal_d( 0 );
        }
        try {
            d_o = System.Convert.ToDecimal( s_si );
        } catch ( Exception ) {
            if ( 1 == sw_ii ) {
                err_s = "not numeric \"" +  s_si + "\"";
            }
            return_b = false;
            return d_di;
        }
        if ( '+' == type_ci  &&  d_o < decimal_d( 0 ) ) {
            if ( 1 == sw_ii ) {
                err_s = "not plus \"" +  s_si + "\"";
            }
            return_b = false;
            return d_di;
        } else {
            return_b = true;
            return d_o;
        }
    }
    /// <summary>
    /// Same contract as to_decimal_d, for doubles: "" is 0 and success, a parse failure or a
    /// negative under '+' returns the fallback o_oi with return_b false.
    /// </summary>
    public double to_double_o( string s_si,  char type_ci,  double o_oi,  int sw_ii ) {
        double o_o = 0.0;
        if ( true == e2s_b( s_si, "" ) ) {
            return_b = true;
            return 0.0;
        }
        try {
            o_o = ( double )System.Convert.ToDouble( s_si );
        } catch ( Exception ) {
            if ( 1 == sw_ii ) {
                err_s = "not numeric \"" +  s_si + "\"";
            }
            return_b = false;
            return o_oi;
        }
        if ( '+' == type_ci  &&  0.0 > o_o ) {
            if ( 1 == sw_ii ) {
                err_s = "not plus \"" +  s_si + "\"";
            }
            return_b = false;
            return o_oi;
        } else {
            return_b = true;
            return o_o;
        }
    }
    /// <summary>
    /// Integer check with three rules: any type but '-' rejects negatives, type '0' also rejects
    /// zero, and "" counts as 0 without parsing, so "" with type '0' fails. Unparseable text
    /// returns the fallback i_ni, while the negative and zero failures return the parsed value;
    /// return_b carries the verdict and err_s the reason when sw_ii is 1.
    /// </summary>
    public int to_int_check( string s_si,  char type_ci,  int i_ni,  int sw_ii ) {
        int i_o = 0;
        if ( false == e2s_b( s_si, "" ) ) {
            try {
                i_o = System.Convert.ToInt32( s_si );
            } catch ( Exception ) {
                if ( 1 == sw_ii ) {
                    err_s = "not numeric \"" + s_si + "\"";
                }
                return_b = false;
                return i_ni;
            }
        }
        if ( '-' != type_ci  &&  0 > i_o ) {
            if ( 1 == sw_ii ) {
                err_s = "not plus \"" + s_si + "\"";
            }
            return_b = false;
            return i_o;
        }
        if ( '0' == type_ci ) {
            if ( 0 == i_o ) {
                if ( 1 == sw_ii ) {
                    err_s = "bad zero \"" + s_si + "\"";
                }
                return_b = false;
                return i_o;
            }
        }
        return_b = true;
        return i_o;
    }
    /// <summary>
    /// Escapes characters into two-character #-codes: '#' becomes #C first, so the escapes added
    /// afterwards are not escaped again, then quote, %, !, `, backslash, $ and space become #Q, #P,
    /// #E, #A, #Y, #D and #S. E.g. "a b#" becomes "a#Sb#C".
    /// </summary>
    public string arg_set_s( string s_si ) {
        string o_s;
        o_s = replace_s_s( s_si, "#", "#C" );
        o_s = replace_s_s( o_s, "\"", "#Q" );
        o_s = replace_s_s( o_s, "%", "#P" );
        o_s = replace_s_s( o_s, "!", "#E" );
        o_s = replace_s_s( o_s, "`", "#A" );
        o_s = replace_s_s( o_s, "\\", "#Y" );
        o_s = replace_s_s( o_s, "$", "#D" );
        o_s = replace_s_s( o_s, " ", "#S" );
        return o_s;
    }
    /// <summary>
    /// Reverses arg_set_s; #C is decoded last so that an escaped literal such as "#CS" turns back
    /// into "#S" rather than a space.
    /// </summary>
    public string arg_get_s( string s_si ) {
        string xx_s;
        xx_s = replace_s_s( s_si, "#Q", "\"" );
        xx_s = replace_s_s( xx_s, "#P", "%" );
        xx_s = replace_s_s( xx_s, "#E", "!" );
        xx_s = replace_s_s( xx_s, "#A", "`" );
        xx_s = replace_s_s( xx_s, "#Y", "\\" );
        xx_s = replace_s_s( xx_s, "#D", "$" );
        xx_s = replace_s_s( xx_s, "#S", " " );
        xx_s = replace_s_s( xx_s, "#C", "#" );
        return xx_s;
    }
    /// <summary>
    /// Subtracts one second from an HHMMSS string, borrowing from minutes and hours and wrapping
    /// 000000 to 235959; e.g. "120000" gives "115959" and "120500" gives "120459". Only the first
    /// six characters are read back into the result.
    /// </summary>
    public string before_one_sec_s( string s_si ) {
        int hh_i = 0;
        int mm_i = 0;
        int ss_i = 0;
        try {
            ss_i = to_int1s_i( substring3_s( s_si, 4, 2 ) );
            if ( 0 < ss_i ) {
                ss_i--;
                s_si = substring3_s( s_si, 0, 4 )  + to2_i_s( ss_i, 2 );
            } else {
                mm_i = to_int1s_i( substring3_s( s_si, 2, 2 ) );
                if ( 0 < mm_i ) {
                    mm_i--;
                    s_si = substring3_s( s_si, 0, 2 ) + to2_i_s( mm_i, 2 )
                           + "59";
                } else {
                    hh_i = to_int1s_i( substring3_s( s_si, 0, 2 ) );
                    if ( 0 < hh_i ) {
                        hh_i--;
                    } else {
                        hh_i = 23;
                    }
                    s_si = to2_i_s( hh_i, 2 ) + "5959";
                }
            }
        } catch ( Exception ) {
        }
        return s_si;
    }
    /// <summary>
    /// Masks a value for display types '*' and '#': the trimmed text becomes one '*' per ASCII or
    /// half-width katakana character and one '＊' per other character or surrogate pair, and
    /// combining marks are dropped. Any other type returns the text unchanged.
    /// </summary>
    public string set_display_s( char type2_ci,  string s_si ) {
        if ( '*' == type2_ci  ||  '#' == type2_ci ) {
            string XX_s = "";
            s_si = trim_s( s_si );
            int index_i;
            int kk_i;
            for ( index_i = 0; index_i < length( s_si ); index_i++ ) {
                kk_i = kind_code( at_s_c( s_si, index_i ) );
                if ( e3i_b( kk_i, 1, 3 ) ) {
                    XX_s = XX_s + "*";
                } else if ( e3i_b( kk_i, 2, 4 ) ) {
                    XX_s = XX_s + "＊";
                }
                if ( 4 == kk_i ) {
                    index_i++;
                }
            }
            return XX_s;
        }
        return s_si;
    }
    /// <summary>
    /// Counts characters with a surrogate pair as one; a run of nonspacing marks at the current
    /// position is skipped together with the character after it before counting.
    /// </summary>
    public int unicode_length( string s_si ) {
        int len_i = 0;
        for ( int index_i = 0; index_i < length( s_si ); ) {
            if ( is_surrogate_b( at_s_c( s_si, index_i ) ) ) {
                index_i++;
            } else {
                while ( true == true ) {
                    if ( index_i >= length( s_si ) || UNION_0 != kind_code( at_s_c( s_si, index_i ) ) ) {
                        break;
                    }
                    index_i++;
                }
            }
            index_i++;
            len_i++;
        }
        return len_i;
    }
    /// <summary>
    /// Character-based substring with a 1-based pos_ii: skips pos_ii - 1 characters, each being a
    /// surrogate pair or a character with its trailing nonspacing marks, then takes len_ii of them,
    /// or the rest when len_ii is -1. A start past the end gives ""; e.g. ("abcde", 2, 2, 0) gives
    /// "bc".
    /// </summary>
    public string set_unicode_s( string s_si,  int pos_ii,  int len_ii,  int sw_ii ) {
        int col_i, index_i;
        int beg_i;
        int end_i;
        int count_i;
        col_i = 1;
        for ( index_i = 0; col_i < pos_ii  && length( s_si ) > index_i; col_i++ ) {
            if ( is_surrogate_b( at_s_c( s_si, index_i ) ) ) {
                index_i++;
            }
            while ( true == true ) {
                if ( index_i + 1 >= length( s_si ) || UNION_0 != kind_code( at_s_c( s_si, index_i + 1 ) ) ) {
                    break;
                }
                index_i++;
            }
            index_i++;
        }
        if ( length(s_si) <= index_i ) {
            return "";
        }
        if ( -1 == len_ii ) {
            return substring2_s( s_si, index_i );
        }
        col_i = index_i;
        beg_i = index_i;
        for ( count_i = 0; count_i < len_ii  &&  length( s_si ) > index_i; ) {
            if ( is_surrogate_b( at_s_c( s_si, index_i ) ) ) {
                index_i++;
                index_i++;
            } else {
                index_i++;
                while ( true == true ) {
                    if ( index_i >= length( s_si ) || UNION_0 != kind_code( at_s_c( s_si, index_i ) ) ) {
                        break;
                    }
                    index_i++;
                }
            }
            // With sw_ii 0 the take is also capped at len_ii UTF-16 chars, and a character that
            // would cross it is left out: "a" followed by a surrogate pair, with 2 and 1, returns
            // "" for sw_ii 0 but the pair for sw_ii 1.
            if ( 0 == sw_ii ) {
                if ( len_ii < ( index_i - beg_i ) ) {
                    index_i = col_i;
                    break;
                }
            }
            count_i++;
            if ( count_i == len_ii ) {
                break;
            }
            col_i = index_i;
        }
        end_i = index_i;
        if ( length( s_si ) <= end_i ) {
            end_i = length( s_si );
        }
        return substring3_s( s_si, beg_i, end_i - beg_i );
    }
    /// <summary>
    /// "/" selects Encoding.Default, "" selects UTF-8 and any other text is looked up by name; an
    /// unknown name returns null and sets err_s.
    /// </summary>
    public Encoding encoding_n ( string s_si ) {
        Encoding code_n;
        if ( true == e2s_b( s_si, "/" ) ) {
            code_n = System.Text.Encoding.Default;
        } else {
            try {
                code_n = System.Text.Encoding.GetEncoding( ( true == e2s_b( s_si, "" )
                        ? "UTF-8"
                        : s_si ) );
            } catch ( System.ArgumentException ) {
                err_s = "bad encoding \"" + s_si + "\"";
                code_n = null;
            }
        }
        return ( Encoding )code_n;
    }
    /// <summary>
    /// Splits on commas outside single-quoted sections and keeps the quotes in the pieces; the text
    /// after the last comma is always added, so "" yields one empty piece and "a,'b,c'" yields "a"
    /// and "'b,c'".
    /// </summary>
    public void split_comma_s_v ( System.Collections.ArrayList s_split_comma_a,  string s_si ) {
        int old_i = 0;
        int index_i = 0;
        int quote_i = 0;
        clear_s_v( s_split_comma_a );
        for ( index_i = 0; index_i < length( s_si ); index_i++ ) {
            if ( '\'' == at_s_c( s_si, index_i ) ) {
                quote_i = ( 0 != quote_i ? 0 : 1 );
            }
            if ( 1 == quote_i ) {
                continue;
            }
            if ( ',' == at_s_c( s_si, index_i ) ) {
                add_s( s_split_comma_a,
                       substring3_s( s_si, old_i, index_i - old_i ) );
                old_i = index_i + 1;
            }
        }
        add_s( s_split_comma_a,
               substring2_s( s_si, old_i ) );
    }
    public string message_s ( Exception e_ni ) {
        return e_ni.Message;
    }
    public Font font_n ( string si,  float fi ) {
        return new Font( si, fi );
    }
    /// <summary>
    /// Copies with overwrite; on failure err_s gets error_si, a space and the exception message, or
    /// the message alone when error_si is empty.
    /// </summary>
    public bool copy_file_b ( string in_si,  string out_si,  string error_si ) {
        bool TT_b = true;
        try {
            System.IO.File.Copy( in_si, out_si, true );
        } catch ( Exception e_ni ) {
            err_s = ( ( true == e2s_b( error_si, "" )
                        ? ""
                        : ( error_si + " " ) ) ) + message_s( e_ni );
            TT_b = false;
        }
        return ( bool )TT_b;
    }
    /// <summary>
    /// Deletes the directory with everything inside it, reporting failures to err_s the same way
    /// copy_file_b does.
    /// </summary>
    public bool delete_dir_b ( string si,  string error_si ) {
        try {
            System.IO.Directory.Delete( si, true );
            return true;
        } catch ( Exception e_ni ) {
            err_s = ( ( true == e2s_b( error_si, "" )
                        ? ""
                        : ( error_si + " " ) ) ) + message_s( e_ni );
            return false;
        }
    }

    public bool delete_file_b ( string si,  string error_si ) {
        try {
            System.IO.File.Delete( si );
            return true;
        } catch ( Exception e_ni ) {
            err_s = ( ( true == e2s_b( error_si, "" )
                        ? ""
                        : ( error_si + " " ) ) ) + message_s( e_ni );
            return false;
        }
    }
    /// <summary>
    /// Both names are resolved inside the temporary folder from get_tmp_path_s, so they must be
    /// bare file names rather than full paths.
    /// </summary>
    public bool rename_file_b ( string in_si,  string out_si,  string error_si ) {
        try {
            in_si = get_tmp_path_s( dir_s ) + in_si;
            out_si = get_tmp_path_s( dir_s ) + out_si;
            System.IO.File.Move( in_si, out_si );
            return true;
        } catch ( Exception e_n ) {
            err_s = ( ( true == e2s_b( error_si, "" )
                        ? ""
                        : ( error_si + " " ) ) ) + message_s( e_n );
            return false;
        }
    }
    /// <summary>
    /// Creates the directory and any missing parents; an existing directory is not an error.
    /// </summary>
    public bool make_directory_b ( string si,  string error_si ) {
        try {
            System.IO.Directory.CreateDirectory( si );
            return true;
        } catch ( Exception e_ni ) {
            err_s = ( ( true == e2s_b( error_si, "" )
                        ? ""
                        : ( error_si + " " ) ) ) + message_s( e_ni );
            return false;
        }
    }
    /// <summary>
    /// Pauses the calling thread for ii milliseconds; an exception, such as from a negative value
    /// other than -1, is swallowed.
    /// </summary>
    public void sleep_v ( int ii ) {
        try {
            System.Threading.Thread.Sleep( ii );
        } catch ( Exception ) {
        }
        return;
    }
    /// <summary>
    /// Passing true keeps the text on the clipboard after the program exits; any failure, for
    /// example from a thread that is not STA, is ignored.
    /// </summary>
    public void set_clipboard_v ( string si ) {
        try {
            System.Windows.Forms.Clipboard.SetDataObject( ( object )si, true );
        } catch ( Exception ) {
        }
    }
    /// <summary>
    /// Returns Unicode text only; no text on the clipboard or any failure gives "".
    /// </summary>
    public string get_clipboard_s () {
        try {
            System.Windows.Forms.IDataObject o_n = System.Windows.Forms.Clipboard.GetDataObject();
            if ( false == o_n.GetDataPresent( System.Windows.Forms.DataFormats.UnicodeText ) ) {
                return "";
            }
            return ( string )o_n.GetData( System.Windows.Forms.DataFormats.UnicodeText );
        } catch ( Exception ) {
            return "";
        }
    }
    /// <summary>
    /// Shows the OK/Cancel error box again and again until OK is chosen, so the caller cannot move
    /// on without confirming the message.
    /// </summary>
    public void dialog_box_error_v ( string message_si,  string title_si ) {
        while ( false == dialog_box_b( message_si, title_si, 1 ) ) {
        }
    }
    /// <summary>
    /// True only for Yes; No or closing the box gives false.
    /// </summary>
    public bool dialog_box_yes_no_b ( string message_si,  string title_si ) {
        return dialog_box_b( message_si, title_si, 0 );
    }
    /// <summary>
    /// error_i 0 shows Yes/No with no icon and succeeds on Yes; any other value shows OK/Cancel
    /// with the error icon and succeeds on OK. The second button is the default in both, so
    /// pressing Enter answers No or Cancel.
    /// </summary>
    private bool dialog_box_b ( string message_si,  string title_si,  int error_i ) {
        if ( ( error_i == 0 ? System.Windows.Forms.DialogResult.Yes : System.Windows.Forms.DialogResult.OK )
                == System.Windows.Forms.MessageBox.Show( message_si, title_si,
                ( error_i == 0
                        ? System.Windows.Forms.MessageBoxButtons.YesNo
                        : System.Windows.Forms.MessageBoxButtons.OKCancel ),
                ( error_i == 0
                        ? System.Windows.Forms.MessageBoxIcon.None
                        : System.Windows.Forms.MessageBoxIcon.Error ),
                System.Windows.Forms.MessageBoxDefaultButton.Button2 ) ) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// UTF-8 decode of the whole array; a null array gives "".
    /// </summary>
    public string to_yx_s ( byte[] yxi ) {
        try {
            return Encoding.UTF8.GetString( yxi );
        } catch ( Exception ) {
            return "";
        }
    }
    /// <summary>
    /// Decodes length_i bytes from start_i; a null array or a range outside it gives "".
    /// </summary>
    public string to_utf8_s ( byte[] yxi,  int start_i,  int length_i ) {
        try {
            return System.Text.Encoding.UTF8.GetString( yxi, start_i, length_i );
        } catch ( Exception ) {
            return "";
        }
    }
    /// <summary>
    /// Returns null instead of throwing when si is null.
    /// </summary>
    public byte[] to_utf8_yx ( string si ) {
        try {
            return System.Text.Encoding.UTF8.GetBytes( si );
        } catch ( Exception ) {
            return null;
        }
    }
    /// <summary>
    /// Resolves encode_si through encode_s first, so "/" or "SJIS" select Shift-JIS; a name that
    /// cannot be resolved returns null.
    /// </summary>
    public byte[] to_encode_yx ( string si,  string encode_si ) {
        try {
            return Encoding.GetEncoding( encode_s( encode_si ) ).GetBytes( si );
        } catch ( Exception ) {
            return null;
        }
    }
}
