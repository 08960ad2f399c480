using System;
using System.Text;
using System.Web;
using System.Security.Cryptography;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

/// <summary>
/// 共通処理用クラス（整理版）
/// </summary>
public class ii_z_l
{
    /// <summary>
    /// version
    /// </summary>
    public ii_version_l version_n;
    public string version_s;
    public string service_name_s;
    public string iv_s;

    #region 各プログラム変数
    //起動クラス
    public enum prog_e
    {
        BEGIN,
        AA,
        END,
        KE,
        ME,
        PR,
        SE,
        LI,
        LI2,
        KE2,
        ME2,
        PR2,
        SE2,
    }
    /// <summary>
    /// 端末からのパラメータ
    /// </summary>
    public string[] parameter_sx;
    /// <summary>
    /// 終了時場所退避用
    /// </summary>
    public string prog_save_s;
    //起動
    public int BEGIN = (int)prog_e.BEGIN;
    //終了
    public int END = (int)prog_e.END;
    public int AA = (int)prog_e.AA;
    public int ME = (int)prog_e.ME;
    public int ME2 = (int)prog_e.ME2;
    public int KE = (int)prog_e.KE;
    public int KE2 = (int)prog_e.KE2;
    public int LI = (int)prog_e.LI;
    public int LI2 = (int)prog_e.LI;
    public int PR = (int)prog_e.PR;
    public int PR2 = (int)prog_e.PR2;
    public int SE = (int)prog_e.SE;
    public int SE2 = (int)prog_e.SE2;
    public int lang_font_org = 12;
    //画面の1文字の幅・高さと位置の補正(ドット、言語ファイルのCSで変更)
    public int lang_x_width = 8, lang_y_high = 18, lang_x_offset = 0, lang_y_offset = 1, lang_x_offset2 = 0, lang_y_offset2 = 0;
    public int lang_x_geta = 0, lang_y_geta = 0, lang_x_mouse = 0, lang_y_mouse = 0, y_geta_printer = 0;
    //色(ii_z_mt_lと同じ順 WHITE,LIGHTGRAY,BACKCOLOR,DARKGRAY,BLACK,YELOW,RED,GREEN,BLUE)
    public readonly int BACKCOLOR = 2, DARKGRAY = 3, BLACK = 4;
    public int N_COLOR = 240;
    public Brush[] Brush_nx = { Brushes.White, Brushes.LightGray, new SolidBrush(Color.FromArgb(240, 240, 240)), Brushes.DarkGray, Brushes.Black, Brushes.Yellow, Brushes.Red, Brushes.Lime, Brushes.Blue };
    public ii_password_l password_n;
    public readonly string DUMMY_S = "";
    public ii_zz_l prog_n;
    public ii_zz_l prog_s_n;
    public ii_zz_l prog_c_n;
    #endregion
    public char os_c = ' ';
    public string computer_s;
    public string os_drive_s;
    public string os_ver_s;
    public readonly char FRAMEWORK_C = '4';
    public string main_program_s = "";
    public string dir_s = "";
    public string rm_s = "";
    public string e_err_s = "";
    public bool return_b = false;
    public Font Font_n;
    public Graphics Graphics_n;
    public int x_font2 = 0;
    public string lang_font_org_s = "MS Gothic";
    public Font Font_now_n;
    public Brush Brush_now_n;
    public float old_xx_f;
    public float old_yy_f;
    public float old_x_f;
    public float end_x_f;
    public float y_left_f;
    public float x_len_f;
    public float y_len_f;
    public float xx_f;
    public float yy_f;
    public float left_f;
    public float right_f;
    public int x_len;
    public int x_left;
    public int x;
    public int y;
    public string font_s = "MS Gothic";
    public ArrayList s_arg_a = new ArrayList();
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
    public ArrayList da_security_a = new ArrayList();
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
    public string date_ymd_s = "Y";
    public string date_sep_s = "-";
    public string job_s = "ZZZZ000000";
    public string job_cgi_s = "zzzz800000";
    public string password_cgi_s = "";
    public string person_cgi_s = "";
    public string person_s = " ";
    public string person_name_s = "";
    public string db_soft_s = "";
    public char db_c = ' ';
    public readonly string CHECK2_TYPE1_DECIMAL_S = "+,{Numeric}.[0-9],-,{Numeric}-.[0-9]";
    public readonly string CHECK2_TYPE2_DECIMAL_S = ",Normal,C,No Comma,Z,Display 0,E,C+Z";
    public readonly string CHECK2_TYPE1_NCHAR_S = "/,All,*,All+IME,!,Full All,N,Name[0-9A-Z_(Japanese)],:,File Name(Japanese),J,Japanese Only";
    public readonly string TYPE1_NCHAR_S = "/*!N:J";
    public readonly string CHECK2_TYPE1_CHAR_S = ",Default(ASCII)[^`~{}]],9,[0-9],A,[0-9A-Z],B,BarCode39,C,[0-9A-Z] or -,D,Date(8),H,ASCII ALL,I,File Name,M,Name[0-9A-Z_],S,String(ASCII)[^`~{}]],T,DateTime(17),U,Upper(ASCII)[^ `~{}]],V,(ASCII)[^ ],Z,[A-Z]";
    public readonly string CHECK2_TYPE2_CHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}]";
    public readonly string CHECK2_TYPE1_FLOAT_S = "F,Float";
    public readonly string CHECK2_TYPE1_INT_S = "+,{Numeric}[0-9],-,{Numeric}-[0-9]";
    public readonly string CHECK2_TYPE1_DATETIME_S = "E,DateTime";
    public readonly string CHECK2_TYPE2_NCHAR_S = ",Normal,I,[^IO],L,[a-z],R,[a-z](Reverse),*,Display *,#,Display *[a-z],X,[^{}],K,Kana";
    public readonly string TYPE2_NCHAR_S = "K";
    public string begin_program_s = "NOT";
    public string page_sw_s = "";
    public int db_record_cnt = 0;
    public int db_column_cnt = 0;
    public int db_affected_cnt = 0;
    public int db_cancel = -1;
    /// <summary>
    /// 共有文配列
    /// </summary>
    public ArrayList da_common_a = new ArrayList();
    /// <summary>
    /// 固定文配列
    /// </summary>
    public ArrayList da_fix_a = new ArrayList();
    /// <summary>
    /// スイッチ配列
    /// </summary>
    public ArrayList da_sw_a = new ArrayList();
    /// <summary>
    /// 言語配列
    /// </summary>
    public ArrayList s_lang_a = new ArrayList();
    public ArrayList s_lang_name_a = new ArrayList();
    public ArrayList s_program_a = new ArrayList();
    public ArrayList s_program_name_a = new ArrayList();
    public ArrayList s_copy_etc_name_a = new ArrayList();
    public ArrayList i_copy_etc_start_a = new ArrayList();
    public ArrayList i_copy_etc_end_a = new ArrayList();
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
    public readonly int UNION_0 = 0;
    public readonly int HALF_1 = 1;
    public readonly int FULL_2 = 2;
    public readonly int KANA_3 = 3;
    public readonly int SURROGATE_4 = 4;

    public string prog_word_s = "";

    /**
     * トレース表示
     * 
     * @param trace_i 場所
     * @param s_i 文字列
     */
    public void t_v(int trace_i, string s_i)
    {
        if (END < trace_i) return;
        string c_s = "";
        if (AA == trace_i) c_s = "AA";
        else if (ME == trace_i) c_s = "ME";
        else if (ME2 == trace_i) c_s = "ME2";
        else if (KE == trace_i) c_s = "KE";
        else if (KE2 == trace_i) c_s = "KE2";
        else if (LI == trace_i) c_s = "LI";
        else if (LI2 == trace_i) c_s = "LI2";
        else if (PR == trace_i) c_s = "PR";
        else if (PR2 == trace_i) c_s = "PR2";
        else if (SE == trace_i) c_s = "SE";
        else if (SE2 == trace_i) c_s = "SE2";
        console_write_v(c_s + "/" + s_i);
    }

    #region 起動用
    /**
     * 起動
     * 
     * @param main_program_si システム名
     * @param arg_sxi 引き数文配列
     */
    public ii_z_l(string main_program_si, string[] arg_sxi)
    {
        prog_n = new ii_zz_l();
        prog_s_n = new ii_zz_l();
        prog_c_n = new ii_zz_l();
        for (int i = 0; i < count_sx_i(arg_sxi); i++) add_s(s_arg_a, arg_sxi[i]);
        sub_v(main_program_si);
    }
    /**
     * 起動
     * 
     * @param main_program_si システム名
     */
    public ii_z_l(string main_program_si)
    {
        sub_v(main_program_si);
    }
    /**
     * 起動
     * 
     * @param main_program_si システム名
     */
    void sub_v(string main_program_si)
    {
        password_n = new ii_password_l(this);
        version_n = new ii_version_l(this);
        Font_n = font_n(lang_font_org_s, lang_font_org);
        main_program_s = main_program_si;
        string windows_directory_s = Environment.SystemDirectory;
        os_c = (2 < windows_directory_s.Length && ':' == windows_directory_s[1]) ? 'W' : 'U';
        service_name_s = iv_s + "SRVCW" + FRAMEWORK_C;
        computer_name_s = machine_name_s();
        server_name_s = upper_s(computer_name_s);
        computer_s = replace_c_s(server_name_s, '-', '_');
        if ('W' == os_c)
        {
            dir_s = "\\";
            rm_s = "DEL";
            os_drive_s = substring3_s(Environment.SystemDirectory, 0, 2);
        }
        else
        {
            dir_s = "/";
            rm_s = "RM";
            os_drive_s = "/home";
        }
        os_ver_s = Environment.OSVersion.ToString();
        int i = index2c_i(Environment.CommandLine, ' ');
        if (-1 == i) exe_name_s = Environment.CommandLine.Trim('"');
        else exe_name_s = substring3_s(Environment.CommandLine, 0, i).Trim('"');
        exe_path_s = get_current_directory_s();
    }
    #endregion
    //## fx cs etc
    #region 同一ソースかな
    /**
     * 画面へメッセージ表示
     * 
     * @param si 文字列
     * */
    public void console_write_v(string si)
    {
        Console.WriteLine(si);
    }
    /**
     * 画面から1行入力(^Dはnull)
     * @return 文字列
     * */
    public string console_read_s()
    {
        return Console.ReadLine();
    }
    /**
     * 文字数
     * 
     * <p>nullなら0</p>
     * @param si 文字列
     * @return 文字数
     */
    public int length(string si)
    {
        try
        {
            return si.Length;
        }
        catch (Exception)
        {
        }
        return 0;
    }
    /**
    * si.at:文字列の位置
    * 
    * @param si 文字列
    * @param ii 位置
    * @return 文字
    * */
    public int at_s_i(string si, int ii)
    {
        return to_c_i(at_s_c(si, ii));
    }
    /**
    * si.at:文字列の位置
    * 
    * @param si 文字列
    * @param ii 位置
    * @return 文字
    * */
    public char at_s_c(string si, int ii)
    {
        if (0 > ii) ii = 0;
        if (si.Length < ii + 1) return ' ';
        else return si.Substring(ii, 1)[0];
    }
    /**
     * 変換:文字型=>符号位置
     * @param c_i 変換対象
     * @return 符号位置
     * */
    public int to_c_i(char c_i)
    {
        return (int)c_i;
    }
    /**
     * 変換:文字型=>文字列
     * @param c_i 変換元
     * @return 変換後
     * */
    public string to_c_s(char c_i)
    {
        return "" + c_i;
    }
    /**
     * 変換:整数=>文字列
     * 
     * @param i_i 変換対象
     * @return 符号位置
     * */
    public string to_i_s(int i_i)
    {
        return "" + i_i;
    }
    /**
    * 変換:文字配列=>文字列
    * 
    * @param cx_i 配列
    * @param i_i 長さ
    * @return 変換後
    * */
    public string to_cx_s(char[] cx_i, int i_i)
    {
        string s_n = "";
        s_n = substring3_s(new string(cx_i), 0, i_i);
        return s_n;
    }
    /**
     * si.substring:部分文字列
     * 
     * @param start 開始位置
     * @param si 文字列
     * @return 部分文字列
     * */
    public string substring2_s(string si, int start)
    {
        if (0 > start) start = 0;
        if (si.Length < start + 1)
            return "";
        else return si.Substring(start);
    }
    /**
     * si.substring:部分文字列
     * 
     * @param si 文字列
     * @param start 開始位置
     * @param length 長さ
     * @return 部分文字列
     * */
    public string substring3_s(string si , int start, int length)
    {
        if (0 > start) start = 0;
        if (0 > length) length = 0;
        if (si.Length < start + 1)
        {
            return "";
        }else{
            if (si.Length < start + length) length = si.Length - start;
            return si.Substring(start, length);
        }
    }
    /**
     * si.trim:空白削除
     * 
     * @param si 文字列
     * @return 文字列
     * */
    public string trim_s(string si)
    {
        return si.Trim();
    }
    /**
     * si.trimStart:空白削除
     * 
     * @param si 文字列
     * @return 文字列
     * */
    public string trim_start_s(string si)
    {
        return si.TrimStart();
    }
    /**
     * si.trimEnd:空白削除
     * 
     * @param si 文字列
     * @return 文字列
     * */
    public string trim_end_s(string si)
    {
        return si.TrimEnd();
    }
    /**
     * 空白付足し(左)
     * 
     * @param si 文字列
     * @param ii 長さ
     * @return 文字列
     * */
    public string pad_start_s(string si, int ii)
    {
        return pad_start_s(si, ii, ' ');
    }
    /**
     * 文字付足し(左)
     * 
     * @param si 文字列
     * @param ii 長さ
     * @param ci 文字
     * @return 文字列
     * */
    public string pad_start_s(string si, int ii, char ci)
    {
        return si.PadLeft(ii, ci);
    }
    /**
     * 空白付足し(右)
     * 
     * @param si 文字列
     * @param ii 長さ
     * @return 文字列
     * */
    public string pad_end_s(string si, int ii)
    {
        return pad_end_s(si, ii, ' ');
    }
    /**
     * 文字付足し(右)
     * 
     * @param si 文字列
     * @param ii 長さ
     * @param ci 文字
     * @return 文字列
     * */
    public string pad_end_s(string si, int ii, char ci)
    {
        return si.PadRight(ii, ci);
    }
    /**
     * si.toLowerCase }
     * @param si 文字列
     * @return 変換後文字列
     * */
    public string lower_s(string si)
    {
        return si.ToLower();
    }
    /**
     * si.toUpperCase }
     * @param si 文字列
     * @return 変換後文字列
     * */
    public string upper_s(string si)
    {
        return si.ToUpper();
    }
    /**
     * 変換:配列型=>配列型(参照渡しから値渡しへ)
     * 
     * @param s_ai 変換対象
     * @return 変換後
     * */
    public ArrayList to_sa_sa(ArrayList s_ai)
    {
        return new ArrayList(s_ai);
    }
    /**
     * 変換:文字配列型=>文字配列型(参照渡しから値渡しへ)
     * 
     * @param c_ai 変換対象
     * @return 変換後
     * */
    public ArrayList to_ca_ca(ArrayList c_ai)
    {
        return new ArrayList(c_ai);
    }
    /**
     * 変換:整数=>文字列
     * 
     * @param ii 変換対象
     * @return 変換後
     * */
    public string to1_i_s(int ii)
    {
        return Convert.ToString(ii);
    }
    /**
     * 変換:整数=>文字列
     * 
     * @param ii 変換対象
     * @return 変換後
     * */
    public string to2_i_s(int ii, int length_ii)
    {
        string s_n = ii.ToString("D" + length_ii);
        return s_n;
    }
    /**
     * 変換:倍精度浮動小数点=>文字列
     * 
     * @param oi 変換対象
     * @return 変換後
     * */
    public string to_o_s(double oi)
    {

        return oi.ToString();
    }
    /**
     * 変換:小数=>文字列
     * 
     * @param di 変換対象
     * @return 変換後
     * */
    public string to_d_s(decimal di)
    {
        return di.ToString();
    }
    /**
     * 置き換え
     * 
     * @param si 文字列
     * @param before_ci 置き換え前
     * @param after_ci 置き換え後
     * @return 置き換え後
     * */
    public string replace_c_s(string si, char before_ci, char after_ci)
    {
        return si.Replace(before_ci, after_ci);
    }
    /**
     * 置き換え
     * 
     * @param si 文字列
     * @param before_si 置き換え前
     * @param after_si 置き換え後
     * @return 置き換え後
     * */
    public string replace_s_s(string si, string before_si, string after_si)
    {
        return si.Replace(before_si, after_si);
    }
    /**
     * urlエンコード
     * 
     * @param si 文字列
     * @param encode_si エンコード
     * @return エンコード後
     * */
    public string url_encode_s(string si, string encode_si)
    {
        try
        {
            return HttpUtility.UrlEncode(si, Encoding.GetEncoding(encode_si));
        }
        catch (Exception)
        {
        }
        return si;
    }
    /**
     * エンコード名
     * UTF_8=UTF-8=UTF8 EUC_JP=EUC-JP=EUCJP SHIFT_JIS=SHIFT-JIS=SJIS
     * @param encode_si エンコード
     * @return エンコード(UTF-8,EUCJP,Shift_JIS)
     * */
    public string encode_s(string encode_si)
    {
        encode_si = upper_s(encode_si);
        if (e2s_b(encode_si, "/"))
        {
            return "shift_jis";
        }
        else if (e5s_b(encode_si, "", "UTF_8", "UTF-8", "UTF8"))
        {
            return "utf-8";
        }
        else if (e4s_b(encode_si, "EUC_JP", "EUC-JP", "EUCJP"))
        {
            return "euc-jp";
        }
        else if (e4s_b(encode_si, "SHIFT_JIS", "SHIFT-JIS", "SJIS"))
        {
            return "shift_jis";
        }
        return encode_si;
    }
    /**
     * urlエンコードしてあるのを戻す
     * @param si 文字列
     * @param encode_si エンコード
     * @return エンコード後
     * */
    public string url_decode_s(string si, string encode_si)
    {
        try
        {
            return HttpUtility.UrlDecode(si, Encoding.GetEncoding(encode_si));
        }
        catch (Exception)
        {
        }
        return si;
    }
    /**
     * 引数の項目名のみにする
     * @param si 文字列
     * @return 文字列
     * */
    public string name_only_s(string si)
    {
        string s_n = "";
        int i = 0;
        int start_i = 0;
        int sw_i = 0;
        for (; i < length(si); i++)
        {
            if ('\'' == at_s_c(si, i))
            {
                if (1 == sw_i) sw_i = 2;
                else if (2 == sw_i) sw_i = 1;
            }
            else if (0 == sw_i && e2c_b(at_s_c(si, i), '='))
            {
                s_n = s_n + substring3_s(si, start_i, i - start_i);
                sw_i = 1;
            }
            else if (1 == sw_i && e2c_b(at_s_c(si, i), ','))
            {
                sw_i = 0;
                start_i = i;
            }
        }
        if (0 == sw_i) s_n = s_n + substring3_s(si, start_i, i - start_i);
        return s_n;
    }
    /**
     * split
     * @param s_out_ai 配列戻し
     * @param si 文字列
     * @param split_ci 区切り文字
     */
    public void split_s_v(ArrayList s_out_ai, string si, char split_ci)
    {
        clear_s_v(s_out_ai);
        string[] sx_s = si.Split(split_ci);
        foreach (string s in sx_s) add_s(s_out_ai, s);
        console_write_v("count_sx_i(w_sx)=" + count_sx_i(sx_s));
    }
    public string[] split_sx(string si , char split_ci)
    {
        return si.Split(split_ci);
    }
    /**
     * 位置検索
     * 
     * @param si 文字列
     * @param find_si 文字列
     * @return 位置
     * */
    public int index2s_i(string si, string find_si)
    {
        return index3s_i(si, find_si, 0);
    }
    /**
     * 位置検索
     * 
     * @param si 文字列
     * @param find_si 文字列
     * @param start 開始位置
     * @return 位置
     * */
    public int index3s_i(string si, string find_si, int start)
    {
        return si.IndexOf(find_si, start);
    }
    /**
     * 位置検索
     * 
     * @param si 文字列
     * @param find_ci 文字
     * @return 位置
     * */
    public int index2c_i(string si, char find_ci)
    {
        return index3c_i(si, find_ci, 0);
    }
    /**
     * 位置検索
     * 
     * @param si 文字列
     * @param find_ci 文字
     * @param start 開始位置
     * @return 位置
     * */
    public int index3c_i(string si, char find_ci, int start)
    {
        return si.IndexOf(find_ci,start);
    }
    /**
     * 位置検索
     * 
     * @param sxi 文字列配列
     * @param find_si 検索文字列
     * @return 位置
     * */
    public int index2sx_i(string[] sxi, string find_si)
    {
        return index3sx_i(sxi, find_si, 0);
    }
    /**
     * 位置検索
     * 
     * @param sxi 文字列配列
     * @param find_si 検索文字列
     * @param start 開始位置
     * @return 位置
     * */
    public int index3sx_i(string[] sxi, string find_si, int start)
    {
        return Array.IndexOf(sxi, find_si, start);
    }
    /**
     * 位置検索
     * 
     * @param s_ai 文字列配列
     * @param find_si 検索文字列
     * @return 位置
     * */
    public int index2as_i(ArrayList s_ai, string find_si)
    {
        return index3as_i(s_ai, find_si, 0);
    }
    /**
     * 位置検索
     * 
     * @param s_ai 文字列配列
     * @param find_si 検索文字列
     * @param start 開始位置
     * @return 位置
     * */
    public int index3as_i(ArrayList s_ai, string find_si, int start)
    {
        return s_ai.IndexOf(find_si, start);
    }
    /**
     * 位置検索
     * 
     * @param c_ai 文字配列
     * @param find_ci 検索文字
     * @return 位置
     * */
    public int index2ac_i(ArrayList c_ai, char find_ci)
    {
        return index3ac_i(c_ai, find_ci, 0);
    }
    /**
     * 位置検索
     * 
     * @param c_ai 文字配列
     * @param find_ci 検索文字
     * @param start 開始位置
     * @return 位置
     * */
    public int index3ac_i(ArrayList c_ai, char find_ci, int start)
    {
        return c_ai.IndexOf(find_ci, start);
    }
    /**
     * 後ろから位置検索
     * 
     * @param si 文字列
     * @param find_si 検索文字列
     * @return 位置
     * */
    public int last_index2s_i(string si, string find_si)
    {
        return si.LastIndexOf(find_si);
    }
    /**
     * 後ろから位置検索
     * 
     * @param si 文字列
     * @param find_si 検索文字列
     * @param start 開始位置
     * @return 位置
     * */
    public int last_index3s_i(string si, string find_si, int start)
    {
        return si.LastIndexOf(find_si, start);
    }
    /**
     * 後ろから位置検索
     * 
     * @param si 文字列
     * @param find_ci 検索文字
     * @return 位置
     * */
    public int last_index2c_i(string si, char find_ci)
    {
        return si.LastIndexOf(find_ci);
    }
    /**
     * 後ろから位置検索
     * 
     * @param si 文字列
     * @param find_ci 検索文字
     * @param start 開始位置
     * @return 位置
     * */
    public int last_index3c_i(string si, char find_ci, int start)
    {
        return si.LastIndexOf(find_ci, start);
    }
    /**
     * 文字集合での位置検索
     * 
     * @param si 文字列
     * @param find_si 検索文字列
     * @return 位置
     * */
    public int index2sc_i(string si, string find_si)
    {
        return index3sc_i(si, find_si, 0);
    }
    /**
     * 文字集合での位置検索
     * 
     * @param si 文字列
     * @param find_si 検索文字列
     * @param start_i 開始位置
     * @return 位置
     * */
    public int index3sc_i(string si, string find_si, int start_i)
    {
        for (int i = start_i; i < length(si); i++)
        {
            for (int j = 0; j < length(find_si); j++)
            {
                if (at_s_c(si, i) == at_s_c(find_si, j)) return i;
            }
        }
        return -1;
    }
    /**
     * si.endsWith ,idxOf
     * @param si 文字列
     * @param ends_si 調べ文字
     * @return 末尾ならtrue
     * */
    public bool ends_with_b(string si, string ends_si) {
        return si.EndsWith(ends_si);
    }
    /**
     * si.startsWith ,idxOf
     * @param si 文字列
     * @param starts_si 調べ文字
     * @return 先頭ならtrue
     * */
    public bool starts_with_b(string si, string starts_si) {
        return si.StartsWith(starts_si);
    }
    /**
     * 変換:整数文字列=>整数(10進数)
     * @param si 変換対象
     * @return 変換後
     * */
    public int to_int1s_i(string si)
    {
        try
        {
            return Convert.ToInt32(si);
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /**
     * 変換:整数文字列=>整数(b進数)
     * @param si 変換対象
     * @param ii 基数
     * @return 変換後
     * */
    public int to_int2s_i(string si, int ii)
    {
        try
        {
            return Convert.ToInt32(si, ii);
        }
        catch (Exception)
        {
            return 0;
        }
    }
    /**
     * 変換:文字=>整数(10進数)
     * @param ci 変換対象
     * @return 変換後
     * */
    public int to_int_c_i(char ci)
    {
        return to_int1s_i(ci + "");
    }
    /**
     * 変換:文字=>文字(大文字)
     * @param ci 変換対象
     * @return 変換後
     * */
    public char to_upper_c(char ci)
    {
        return char.ToUpper(ci);
    }
    /**
     * 変換:文字=>文字(小文字)
     * @param ci 変換対象
     * @return 変換後
     * */
    public char to_lower_c(char ci)
    {
        return char.ToLower(ci);
    }
    /**
     * 文字が大文字か
     * @param ci 文字
     * @return 大文字：true
     * */
    public bool is_upper_b(char ci)
    {
        return char.IsUpper(ci);
    }
    /**
     * 文字が小文字か
     * @param ci 文字
     * @return 小文字：true
     * */
    public bool is_lower_b(char ci)
    {
        return char.IsLower(ci);
    }
    /**
     * 文字が数字か SQLSERVER
     * @param ci 文字
     * @return 数字：true
     * */
    public bool is_digit_b(char ci)
    {
        return char.IsDigit(ci);
    }
    /**
     * 文字が英字か
     * @param ci 文字
     * @return 文字：true
     * */
    public bool is_letter_b(char ci)
    {
        return char.IsLetter(ci);
    }
    /**
     * 配列の数
     * 
     * @param sxi 文字配列
     * @return 数
     * */
    public int count_sx_i(string[] sxi)
    {
        return sxi.Length;
    }
    /**
     * 配列の数
     * 
     * @param ai 共通独自配列
     * @return 数
     * */
    public int count_b_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 文字配列
     * @return 数
     * */
    public int count_c_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 固定文配列
     * @return 数
     * */
    public int count_da_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 整数配列
     * @return 数
     * */
    public int count_i_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 少数配列
     * @return 数
     * */
    public int count_f_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 引数配列
     * @return 数
     * */
    public int count_pa_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 印刷ファイル終了読込
     * @return 数
     * */
    public int count_pr_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 印刷固定文配列
     * @return 数
     * */
    public int count_p_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 読込配列
     * @return 数
     * */
    public int count_re_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 文字列配列
     * @return 数
     * */
    public int count_s_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai 書込配列
     * @return 数
     * */
    public int count_wr_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param ai データベース配列
     * @return 数
     * */
    public int count_xm_i(ArrayList ai)
    {
        return count(ai);
    }
    /**
     * 配列の数
     * 
     * @param s_ai 配列
     * @return 数
     * */
    public int count(ArrayList s_ai)
    {
        return s_ai.Count;
    }
    /**
     * 整数の最大値
     * 
     * @return 整数の最大値
     * */
    public int max_value()
    {
        return int.MaxValue;
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public byte add_b(ArrayList a_i, byte n_i)
    {
        return (byte)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public char add_c(ArrayList a_i, char n_i)
    {
        return (char)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public float add_f(ArrayList a_i, float n_i)
    {
        return (float)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public int add_i(ArrayList a_i, int n_i)
    {
        return (int)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public ii_print_l add_p(ArrayList a_i, ii_print_l n_i)
    {
        return (ii_print_l)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public Pen add_pe(ArrayList a_i, Pen n_i)
    {
        return (Pen)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public string add_s(ArrayList a_i, string n_i)
    {
        return (string)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public ii_read_l add_re(ArrayList a_i, ii_read_l n_i)
    {
        return (ii_read_l)add_n(a_i, n_i);
    }
    /**
     * 配列に追加(値は追加したもの）
     * 
     * @param a_i 配列
     * @param n_i 追加するもの 
     * @return 追加したもの
     * */
    public ii_write_l add_wr(ArrayList a_i, ii_write_l n_i)
    {
        return (ii_write_l)add_n(a_i, n_i);
    }
    /**
     * 任意の型のものを配列に追加
     * 
     * @param ai 配列
     * @param ni 値
     * @return 値
     * */
    object add_n(ArrayList ai, object ni)
    {
        ai.Add(ni);
        return ai[ai.Count - 1];
    }
    public void add_v(ArrayList ai ,object ni)
    {
        ai.Add(ni);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_b_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_c_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_f_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_i_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_pe_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_re_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_s_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * 
     * @param a_i 配列
     * */
    public void clear_wr_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 配列のクリア
     * @param s_ai 配列
     * */
    public void clear_v(ArrayList s_ai)
    {
        s_ai.Clear();
    }
    /**
     * 配列から削除
     * 
     * @param a_i 配列
     * @param i_i 位置
     * */
    public void remove_b_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    /**
     * 配列から削除
     * 
     * @param a_i 配列
     * @param i_i 位置
     * */
    public void remove_c_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    /**
     * 配列から削除
     * 
     * @param a_i 配列
     * @param i_i 位置
     * */
    public void remove_i_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    /**
     * 配列から削除
     * 
     * @param a_i 配列
     * @param i_i 位置
     * */
    public void remove_re_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    /**
     * 配列から削除
     * 
     * @param a_i 配列
     * @param i_i 位置
     * */
    public void remove_s_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    /**
     * 配列から削除
     * 
     * @param a_i 配列
     * @param i_i 位置
     * */
    public void remove_wr_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    /**
     * 配列から削除
     * @param s_ai 配列
     * @param ii 位置
     * */
    void remove_v(ArrayList s_ai, int ii)
    {
        s_ai.RemoveAt(ii);
    }
    /**
     * 配列から削除
     * @param s_ai 配列
     * @param start_ii 開始位置
     * @param end_ii 数
     * */
    public void remove_range_c_v(ArrayList s_ai, int start_ii, int end_ii)
    {
        s_ai.RemoveRange(start_ii,end_ii);
    }
    /**
     * 配列に追加
     * 
     * @param a_i 配列
     * @param i_i 位置
     * @param n_i 文字
     * */
    public void insert_c_v(ArrayList a_i, int i_i, char n_i)
    {
        insert_v(a_i, i_i, n_i);
    }
    /**
     * 配列に追加
     * 
     * @param a_i 配列
     * @param i_i 位置
     * @param n_i 文字列
     * */
    public void insert_s_v(ArrayList a_i, int i_i, string n_i)
    {
        insert_v(a_i, i_i, n_i);
    }
    /**
     * 配列に追加
     * @param s_ai 配列
     * @param ii 追加する位置
     * @param ni 追加するもの
     * */
    void insert_v(ArrayList s_ai, int ii, object ni)
    {
        s_ai.Insert(ii, ni);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public byte at_b(ArrayList ai, int ii)
    {
        return (byte)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public Brush at_br(ArrayList ai, int ii)
    {
        return (Brush)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public char at_c(ArrayList ai, int ii)
    {
        return (char)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public int at_i(ArrayList ai, int ii)
    {
        return (int)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public float at_f(ArrayList ai, int ii)
    {
        return (float)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public Pen at_pe(ArrayList ai, int ii)
    {
        return (Pen)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public ii_read_l at_re(ArrayList ai, int ii)
    {
        return (ii_read_l)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public ii_write_l at_wr(ArrayList ai, int ii)
    {
        return (ii_write_l)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public string at_s(ArrayList ai, int ii)
    {
        return (string)get_n(ai, ii);
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public ii_print_l at_p(ArrayList ai, int ii)
    {
        return (ii_print_l)get_n(ai, ii);
    }
    public ii_data_l at_da(ArrayList ai, int ii)
    {
        return (ii_data_l)get_n(ai, ii);
    }
    public ii_program_l at_pr(ArrayList ai, int ii)
    {
        return (ii_program_l)get_n(ai, ii);
    }
    public ii_paint_l at_pa(ArrayList ai, int ii)
    {
        return (ii_paint_l)get_n(ai, ii);
    }
    public ii_xml_json_l at_xm(ArrayList ai, int ii)
    {
        return (ii_xml_json_l)get_n(ai, ii);
    }
    public ii_data_l add_da(ArrayList a_i, ii_data_l n_i)
    {
        return (ii_data_l)add_n(a_i, n_i);
    }
    public ii_program_l add_pr(ArrayList a_i, ii_program_l n_i)
    {
        return (ii_program_l)add_n(a_i, n_i);
    }
    public ii_paint_l add_pa(ArrayList a_i, ii_paint_l n_i)
    {
        return (ii_paint_l)add_n(a_i, n_i);
    }
    public void insert_pa_v(ArrayList a_i, int i_i, ii_paint_l n_i)
    {
        insert_v(a_i, i_i, n_i);
    }
    public void remove_pr_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    public void remove_pa_v(ArrayList a_i, int i_i)
    {
        remove_v(a_i, i_i);
    }
    public void clear_pa_v(ArrayList a_i)
    {
        clear_v(a_i);
    }
    /**
     * 色の筆
     * @param c_ci W:白 L:薄灰 N:背景 D:濃灰 K:黒 Y:黄 R:赤 G:緑 B:青 (他は白)
     * @return 筆
     * */
    public Brush Brush_n(char c_ci)
    {
        int i = index2c_i("WLNDKYRGB", c_ci);
        return Brush_nx[-1 == i ? 0 : i];
    }
    /**
     * 塗りつぶしの位置補正(印刷のときは印刷の下駄)
     * */
    public float get_x_offset2_f()
    {
        return 0 == sw_printer ? lang_x_offset2 : 0;
    }
    public float get_y_offset2_f()
    {
        return 0 == sw_printer ? lang_y_offset2 : y_geta_printer;
    }
    /**
     * 配列の値
     * 
     * @param ai 配列
     * @param ii 位置
     * @return 値(指定位置以上なら空白)
     * */
    public object get_n(ArrayList ai, int ii)
    {
        if (ai.Count > ii) return ai[ii];
        else return "";
    }
    /**
     * 配列の値
     * 
     * @param a_i 配列
     * @param i_i 位置
     * @param n_i 値
     * */
    public void set_c_v(ArrayList a_i, int i_i, char n_i)
    {
        set_v(a_i, i_i, n_i);
    }
    /**
     * 配列の値
     * 
     * @param a_i 配列
     * @param i_i 位置
     * @param n_i 値
     * */
    public void set_i_v(ArrayList a_i, int i_i, int n_i)
    {
        set_v(a_i, i_i, n_i);
    }
    /**
     * 配列の値
     * 
     * @param a_i 配列
     * @param i_i 位置
     * @param n_i 値
     * */
    public void set_s_v(ArrayList a_i, int i_i, string n_i)
    {
        set_v(a_i, i_i, n_i);
    }
    /**
     * 配列
     * 
     * @param ai 配列
     * @param ii 位置
     * @param ni 値
     * */
    void set_v(ArrayList ai, int ii, object ni)
    {
        ai[ii] = ni;
    }
    /**
     * 配列の数
     * 
     * @param b_yxi バイト配列
     * @return 数
     * */
    public int length(byte[] b_yxi)
    {
        return b_yxi.Length;
    }
    /**
     * 文字が拡張(UC-4)の(0xD8xx 0xDCxx)か SQLSERVER
     * @param ci 文字
     * @return 拡張(UC-4)の(0xD8xx 0xDCxx)
     * */
    public bool is_surrogate_b(char ci)
    {
        return char.IsSurrogate(ci);
    }
    /**
     * s in(x1,…)   ;  k … Keys列挙
     * @param s_ni 文字
     * @param x1_ni 調べ文字
     * @return true:同じ
     * */
    public bool e2k_b(Keys s_ni, Keys x1_ni)
    {
        if (s_ni == x1_ni) return true;
        else
        {
            e_err_s = "\"" + s_ni + "\" not in('" + x1_ni + "')";
            return false;
        }
    }
    /**
     * s in(x1,…)   ;  k … Keys列挙
     * @param s_ni 文字
     * @param x1_ni 調べ文字
     * @param x2_ni 調べ文字
     * @return true:同じ
     * */
    public bool e3k_b(Keys s_ni, Keys x1_ni, Keys x2_ni)
    {
        if (s_ni == x1_ni || s_ni == x2_ni) return true;
        else
        {
            e_err_s = "\"" + s_ni + "\" not in('" + x1_ni + "','" + x2_ni + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @return true:同じ
     * */
    public bool e2s_b(string s_si, string x1_si)
    {
        if (s_si == x1_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @return true:同じ
     * */
    public bool e3s_b(string s_si, string x1_si, string x2_si)
    {
        if (s_si == x1_si || s_si == x2_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @return true:同じ
     * */
    public bool e4s_b(string s_si, string x1_si, string x2_si, string x3_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @param x4_si 調べ文字
     * @return true:同じ
     * */
    public bool e5s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @param x4_si 調べ文字
     * @param x5_si 調べ文字
     * @return true:同じ
     * */
    public bool e6s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @param x4_si 調べ文字
     * @param x5_si 調べ文字
     * @param x6_si 調べ文字
     * @return true:同じ
     * */
    public bool e7s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @param x4_si 調べ文字
     * @param x5_si 調べ文字
     * @param x6_si 調べ文字
     * @param x7_si 調べ文字
     * @return true:同じ
     * */
    public bool e8s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si, string x7_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si || s_si == x7_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "','" + x7_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @param x4_si 調べ文字
     * @param x5_si 調べ文字
     * @param x6_si 調べ文字
     * @param x7_si 調べ文字
     * @param x8_si 調べ文字
     * @return true:同じ
     * */
    public bool e9s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si, string x7_si, string x8_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si || s_si == x7_si
            || s_si == x8_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "','" + x7_si
              + "','" + x8_si + "')";
            return false;
        }
    }
    /**
     * si in(x1_si ,…)
     * @param s_si 文字
     * @param x1_si 調べ文字
     * @param x2_si 調べ文字
     * @param x3_si 調べ文字
     * @param x4_si 調べ文字
     * @param x5_si 調べ文字
     * @param x6_si 調べ文字
     * @param x7_si 調べ文字
     * @param x8_si 調べ文字
     * @param x9_si 調べ文字
     * @return true:同じ
     * */
    public bool e10s_b(string s_si, string x1_si, string x2_si, string x3_si, string x4_si, string x5_si, string x6_si, string x7_si,
      string x8_si, string x9_si)
    {
        if (s_si == x1_si || s_si == x2_si || s_si == x3_si || s_si == x4_si || s_si == x5_si || s_si == x6_si || s_si == x7_si
          || s_si == x8_si || s_si == x9_si) return true;
        else
        {
            e_err_s = "\"" + s_si + "\" not in('" + x1_si + "','" + x2_si + "','" + x3_si + "','" + x4_si + "','" + x5_si + "','" + x6_si + "','" + x7_si
              + "','" + x8_si + "','" + x9_si + "')";
            return false;
        }
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @return true:同じ
     * */
    public bool e2c_b(char c_ci, char x1_ci)
    {
        if (c_ci == x1_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @return true:同じ
     * */
    public bool e3c_b(char c_ci, char x1_ci, char x2_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @return true:同じ
     * */
    public bool e4c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @param x4_ci 調べ文字
     * @return true:同じ
     * */
    public bool e5c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @param x4_ci 調べ文字
     * @param x5_ci 調べ文字
     * @return true:同じ
     * */
    public bool e6c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @param x4_ci 調べ文字
     * @param x5_ci 調べ文字
     * @param x6_ci 調べ文字
     * @return true:同じ
     * */
    public bool e7c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @param x4_ci 調べ文字
     * @param x5_ci 調べ文字
     * @param x6_ci 調べ文字
     * @param x7_ci 調べ文字
     * @return true:同じ
     * */
    public bool e8c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci, char x7_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci || c_ci == x7_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @param x4_ci 調べ文字
     * @param x5_ci 調べ文字
     * @param x6_ci 調べ文字
     * @param x7_ci 調べ文字
     * @param x8_ci 調べ文字
     * @return true:同じ
     * */
    public bool e9c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci, char x7_ci, char x8_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci || c_ci == x7_ci || c_ci == x8_ci) return true; else return false;
    }
    /**
     * c in(x1 ,…)
     * @param c_ci 文字
     * @param x1_ci 調べ文字
     * @param x2_ci 調べ文字
     * @param x3_ci 調べ文字
     * @param x4_ci 調べ文字
     * @param x5_ci 調べ文字
     * @param x6_ci 調べ文字
     * @param x7_ci 調べ文字
     * @param x8_ci 調べ文字
     * @param x9_ci 調べ文字
     * @return true:同じ
     * */
    public bool e10c_b(char c_ci, char x1_ci, char x2_ci, char x3_ci, char x4_ci, char x5_ci, char x6_ci, char x7_ci, char x8_ci, char x9_ci)
    {
        if (c_ci == x1_ci || c_ci == x2_ci || c_ci == x3_ci || c_ci == x4_ci || c_ci == x5_ci || c_ci == x6_ci || c_ci == x7_ci || c_ci == x8_ci || c_ci == x9_ci) return true; else return false;
    }
    public bool e2i_b(int i, int ix1)
    {
        if (i == ix1) return true; else return false;
    }
    public bool e3i_b(int i, int ix1, int ix2)
    {
        if (i == ix1 || i == ix2) return true; else return false;
    }
    public bool e4i_b(int i, int ix1, int ix2, int ix3)
    {
        if (i == ix1 || i == ix2 || i == ix3) return true; else return false;
    }
    public bool e5i_b(int i, int ix1, int ix2, int ix3, int ix4)
    {
        if (i == ix1 || i == ix2 || i == ix3 || i == ix4) return true; else return false;
    }
    public bool e6i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5)
    {
        if (i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5) return true; else return false;
    }
    public bool e7i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6)
    {
        if (i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6) return true; else return false;
    }
    public bool e8i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6, int ix7)
    {
        if (i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6 || i == ix7) return true; else return false;
    }
    public bool e9i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6, int ix7, int ix8)
    {
        if (i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6 || i == ix7 || i == ix8) return true; else return false;
    }
    public bool e10i_b(int i, int ix1, int ix2, int ix3, int ix4, int ix5, int ix6, int ix7, int ix8, int ix9)
    {
        if (i == ix1 || i == ix2 || i == ix3 || i == ix4 || i == ix5 || i == ix6 || i == ix7 || i == ix8 || i == ix9) return true; else return false;
    }
    /**
     * コンピュータ名（ドメイン付は最初の「.」以降を削る）
     * @return コンピュータ名
     * */
    public string machine_name_s()
    {
        string s_n = "";
        s_n = Environment.MachineName;
        string[] sx_s = split_sx(s_n,'.');
        return sx_s[0];
    }
    /**
     * アカウント名
     * 
     * @return アカウント名
     * */
    public string user_name_s()
    {
        return Environment.UserName;
    }
    /**
     * カレントディレクトリ
     * 
     * @return カレントディレクトリ
     * */
    public string get_current_directory_s()
    {
        return Environment.CurrentDirectory;
    }
    /**
     * パス　チェック
     * @param si パス
     * @return 絶対パスはtrue
     * */
    public bool check_path_b(string si)
    {
        int i = 0;
        if (':' != at_s_c(si, 1) && !starts_with_b(si, dir_s) && !starts_with_b(si, "." + dir_s) && !starts_with_b(si, ".." + dir_s)) i = 0;
        else i = 1;
        return i != 0;
    }
    public string get_tmp_file_s(string si) {
        return (check_path_b(si) ? "" : get_tmp_path_s(dir_s) ) + si;
    }
    /**
     * テンポラリ位置
     * 
     * @param si ファイル名
     * @return ファイル名
     * */
    public string get_tmp_path_s(string si)
    {
        return get_tmp_path_s(si, main_program_s);
    }
    /**
     * テンポラリ位置
     * 
     * @param si ファイル名
     * @param time_s プログラム名(TIMEのときシステム別)
     * @return ファイル名
     * */
    public string get_tmp_path_s(string si, string time_s)
    {
        string path_s = "";
        if (e2s_b(time_s, "TIME"))
        {
            path_s = (os_drive_s + dir_s + "I" + dir_s + "I." + system_s + dir_s + "TMP_" + test_s + si);
        }else{
            path_s = (os_drive_s + dir_s + "I" + dir_s + "TMP" + si);
        }
        return path_s;
    }
    /**
     * ホームディレクトリ位置
     * @return ディレクトリ名
     */
    public string get_i_path_s()
    {
        return os_drive_s + dir_s + "I" + (e3s_b(main_program_s, "TIME", "SRVC") ? dir_s + "I." + system_s : "") + dir_s;
    }
    public string get_bin_path_s()
    {
        return get_i_path_s() + "BIN" + (e3s_b(main_program_s, "TIME", "SRVC") ? "" : iv_s) + dir_s;
    }
    /**
     *環境変数
     * @param si 変数名
     * @return 変数
     * */
    public string environment_s(string si)
    {
        try
        {
            return Environment.GetEnvironmentVariable(si);
        }
        catch (Exception)
        {
            return "";
        }
    }
    /**
    * ドライブ
    * @return ドライブ
    */
    public string drives_s()
    {
        string s_n = "";
        DriveInfo[] sx_n = DriveInfo.GetDrives();
        foreach (DriveInfo si in sx_n)
        {
            s_n = s_n + at_s_c(si.Name, 0);
        }
        return s_n;
    }
    public string new_line_s()
    {
        return Environment.NewLine;
    }
    public DateTime date_time_now_s()
    {
        return DateTime.Now;
    }
    /**
     * 文字列の幅（ピクセル）
     * @param si 文字列
     * @return 文字列の幅
     * */
    public int x_font_size(string si)
    {
        try
        {
            return TextRenderer.MeasureText((System.Drawing.IDeviceContext) Graphics_n, si, Font_n).Width;
        }
        catch (Exception)
        {
        }
        return 0;
    }
    /**
     * 四角
     * @param Graphics_ni 図形
     * @param Brush_ni 色
     * @param x_left_fi X左座標
     * @param y_left_fi Y左座標
     * @param x_len_fi X長さ
     * @param y_len_fi Y長さ
     * */
    public void fill_rect_v(Graphics Graphics_ni, Brush Brush_ni, float x_left_fi, float y_left_fi, float x_len_fi, float y_len_fi)
    {
        try
        {
            Graphics_ni.FillRectangle(Brush_ni, x_left_fi, y_left_fi, x_len_fi, y_len_fi);
        }
        catch (Exception)
        {
        }
    }
    #endregion
    //## cs etc
    /**
     * ピッと音
     * */
    public void beep_v()
    {
        System.Media.SystemSounds.Beep.Play();
    }
    /**
     * ディレクトリを変える
     * 
     * @param s_si ディレクトリ名
     * @return 0:正常
     * */
    public int change_dir(string s_si)
    {
        try
        {
            Directory.SetCurrentDirectory(s_si);
        }
        catch (Exception ioec_n)
        {
            err_s = message_s(ioec_n);
            return 5;
        }
        return 0;
    }
    /**
     * 39バーコード用チェック文字を計算する
     * 
     * @param s_si 文字
     * @return チェック文字
     * */
    public string code39_s(string s_si)
    {
        string s_n = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%";
        int sum_i = 0;
        int p_i;
        for (int i = 0; i < length(s_si); i++)
        {
            if (-1 == (p_i = index2c_i(s_n, to_upper_c(at_s_c(s_si, i))))) return "";
            else sum_i = sum_i + p_i;
        }
        if (43 <= sum_i) sum_i = sum_i % 43;
        return to_c_s(at_s_c(s_n, sum_i));
    }
    /**
     * コンマ(を付ける)
     * 
     * @param s_si 数字
     * @return コンマ(付き)
     * */
    public string comma_s(string s_si)
    {
        string s_n = "";
        string t_s = "";
        int end_loc_i = last_index2c_i(s_si, '.');
        if (-1 == end_loc_i) end_loc_i = length(s_si);
        if (1 < length(s_si) && '-' == at_s_c(s_si, 0)) end_loc_i--;
        int sw_i = (end_loc_i - 1) / 3;
        if (0 < sw_i)
        {
            sw_i = end_loc_i % 3;
            if (0 == sw_i) sw_i = 3;
            t_s = s_si;
            s_n = "";
            end_loc_i = 0;
            for (; length(t_s) > end_loc_i; end_loc_i++)
            {
                s_n = s_n + at_s_c(t_s, end_loc_i);
                if (end_loc_i + 1 == length(t_s) || '.' == at_s_c(t_s, end_loc_i + 1)) sw_i = -1;
                if (-1 != sw_i && '-' != at_s_c(t_s, end_loc_i)) sw_i--;
                if (0 == sw_i)
                {
                    s_n = s_n + ",";
                    sw_i = 3;
                }
            }
        }
        else s_n = s_si;
        return s_n;
    }
    /**
     * 外部指令(Windows:cmd.exe /c)
     * 
     * @param s_si 指令
     * @return 0:正常
     * */
    public int command(string s_si)
    {
        return command2(s_si, "");
    }
    /**
     * 外部指令(Windows:cmd.exe /c)
     * 
     * @param s_si 指令(option込)
     * @param s2_si 指令
     * @return 0:正常
     * */
    public int command2(string s_si, string s2_si)
    {
        if ('W' == os_c)
        {
            return process("cmd", "/c " + s_si, true);
        }else{
            return process("sh", "-c \"" + s_si + "\"", true);
        }
    }
    /**
     * compare( まずcharのとき数値へ
     * 
     * @param s_ni 文字列
     * @param s1_si 文字列
     * @param type_ci 型(char)
     * @param sw_great_ii '>'を出力したいとき1
     * @param sw_e_ii '='を出力したいとき1
     * @param sw_less_ii '<'を出力したいとき1
     * @param s2_si 文字列
     * @return 0:正常
     * */
    public int compare(ii_zz_l s_ni, string s1_si, char type_ci, int sw_great_ii, int sw_e_ii, int sw_less_ii, string s2_si)
    {
        s_ni.s = "?";
        if (e3c_b(type_ci, '+', '-'))
        {
            decimal v1_d = to_decimal_d(s1_si, '-', decimal_d(0), 1);
            if (!return_b) return 9;
            decimal v2_d = to_decimal_d(s2_si, '-', decimal_d(0), 1);
            if (!return_b) return 9;
            if (v1_d == v2_d)
            {
                s_ni.s = "=";
                if (1 == sw_e_ii) return 0;
                else return 1;
            }
            else if (v1_d < v2_d)
            {
                s_ni.s = "<";
                if (1 == sw_less_ii) return 0;
                else return 1;
            }
            else
            {
                s_ni.s = ">";
                if (1 == sw_great_ii) return 0;
                else return 1;
            }
        }
        else if ('F' == type_ci)
        {
            double v1_o = to_double_o(s1_si, '-', (double)0, 1);
            if (!return_b) return 9;
            double v2_o = to_double_o(s2_si, '-', (double)0, 1);
            if (!return_b) return 9;
            if (v1_o == v2_o)
            {
                s_ni.s = "=";
                if (1 == sw_e_ii) return 0;
                else return 1;
            }
            else if (v1_o < v2_o)
            {
                s_ni.s = "<";
                if (1 == sw_less_ii) return 0;
                else return 1;
            }
            else
            {
                s_ni.s = ">";
                if (1 == sw_great_ii) return 0;
                else return 1;
            }
        }
        else
        {
            s1_si = trim_end_s(s1_si);
            s2_si = trim_end_s(s2_si);
            if (e2s_b(s1_si, s2_si))
            {
                s_ni.s = "=";
                if (1 == sw_e_ii) return 0;
                else return 1;
            }
            else if (String.CompareOrdinal(s1_si, s2_si) < 0)
            {
                s_ni.s = "<";
                if (1 == sw_less_ii) return 0;
                else return 1;
            }
            else
            {
                s_ni.s = ">";
                if (1 == sw_great_ii) return 0;
                else return 1;
            }
        }
    }
    /**
     * csv=>配列
     * ,をとり""もとる
     * 
     * @param s_ai 配列
     * @param s_si 文字列
     * @param kind_si CSV or TAB
     * */
    public void csv_in_v(ArrayList s_ai, string s_si, string kind_si)
    {
        int i;
        int start_i;
        int sw_i = 0;
        clear_s_v(s_ai);
        kind_si = upper_s(kind_si);
        if (ends_with_b(kind_si, "CSV"))
        {
            start_i = i = 0;
            while (true)
            {
                if (length(s_si) <= i || (',' == at_s_c(s_si, i) && 0 == sw_i))
                {
                    string t_s = trim_s(substring3_s(s_si, start_i, i - start_i));
                    if (1 < length(t_s) && '"' == at_s_c(t_s, 0) && '"' == at_s_c(t_s, length(t_s) - 1)) t_s = substring3_s(t_s, 1, length(t_s) - 2);
                    t_s = replace_s_s(t_s, "\"\"", "\"");
                    t_s = trim_end_s(t_s);
                    add_s(s_ai, t_s);
                    if (!(length(s_si) > i)) break;
                    start_i = i + 1;
                    if (!(length(s_si) > start_i))
                    {
                        add_s(s_ai, "");
                        break;
                    }
                }
                else if ('"' == at_s_c(s_si, i)) if (0 == sw_i) sw_i = 1; else sw_i = 0;
                i++;
            }
        }
        else
        {
            string[] sx_s = split_sx(s_si,'\t');
            for (i = 0; i < count_sx_i(sx_s); i++) add_s(s_ai, trim_end_s(sx_s[i]));
        }
    }
    /**
     * 置き換え 改行を文字に
     * 
     * @param s_si 文字列
     * @param c_ci 文字
     * @return 文字列
     * */
    public string replace_rn_s(string s_si, char c_ci)
    {
        return replace_c_s(replace_c_s(s_si, '\r',c_ci), '\n', c_ci);
    }
    /**
     * 配列=>csv
     * 
     * @param s_ni 文字
     * @param s_si 文字列
     * @param kind_si CSV or TAB
     * @return 文字列
     * */
    public string csv_out_s(ii_zz_l s_ni, string s_si, string kind_si)
    {
        kind_si = upper_s(kind_si);
        s_si = replace_rn_s(s_si, '?');
        if (ends_with_b(kind_si, "CSV"))
        {
            s_ni.s = ",";
            if (!(-1 == index3sc_i(s_si, ",\"", 0))) return ("\"" + replace_s_s(s_si, "\"", "\"\"") + "\"");
        }else{
            s_ni.s = "\t";
        }
        return s_si;
    }
    /**
     * 日付生成
     * @param s_si 8byte文字列（YYYYMMDD）
     * @param sw 1のとき1753年より前は1753年にする
     * @return 日付(YYYYMMDD)
     * */
    public string date_good_s(string s_si, int sw)
    {
        char[] cx_c = new char[8];
        int i = 0;
        for (; i < 8; i++) cx_c[i] = '0';
        i = 0;
        while (8 > i && length(s_si) > i)
        {
            if ('0' > at_s_c(s_si, i) || '9' < at_s_c(s_si, i))
            {
            }
            else cx_c[i] = at_s_c(s_si, i);
            i++;
        }
        if ('0' == cx_c[0] && '0' == cx_c[1] && '0' == cx_c[2] && '0' == cx_c[3]) cx_c[3] = '1';
        if (1 == sw)
          if ('1' > cx_c[0] || ('1' == cx_c[0] && ('7' > cx_c[1] || ('7' == cx_c[1] && ('5' > cx_c[2] || ('5' == cx_c[2] && '3' > cx_c[3]))))))
          {
              cx_c[0] = '1';
              cx_c[1] = '7';
              cx_c[2] = '5';
              cx_c[3] = '3';
          }
        if ('1' < cx_c[4]) cx_c[4] = '1';
        if ('1' == cx_c[4])
        {
            if ('2' < cx_c[5]) cx_c[5] = '2';
        }
        else if ('0' == cx_c[5]) cx_c[5] = '1';
        if ('2' < cx_c[6])
        {
            if ('0' == cx_c[4] && '2' == cx_c[5])
            {
                cx_c[6] = '2';
                cx_c[7] = '9';
            }
            else cx_c[6] = '3';
        }
        if ('0' == cx_c[6])
        {
            if ('0' == cx_c[7]) cx_c[7] = '1';
        }
        else if ('3' == cx_c[6] && '0' < cx_c[7])
        {
            if (e4c_b(cx_c[5], '4', '6', '9') || ('1' == cx_c[4] && '1' == cx_c[5])) cx_c[7] = '0';
            else cx_c[7] = '1';
        }
        if ('0' == cx_c[4] && '2' == cx_c[5] && '2' == cx_c[6] && '9' == cx_c[7])
        {
            i = to_int1s_i(substring3_s(new string(cx_c), 0, 4));
            if (!(0 == i % 400)) if (i % 100 == 0 || 0 != i % 4) cx_c[7] = '8';
        }
        string s_n = to_cx_s(cx_c, 8);
        return s_n;
    }
    /**
     * 日付時刻生成
     * @param s_si 17byte文字列（YYYYMMDDHHMMSSmmm）
     * @return 日付時刻(YYYYMMDDHHMMSSmmm)
     * */
    public string date_time_good_s(string s_si)
    {
        int i,j;
        char[] cx_c = new char[9];
        for (i = 0; i < 9; i++) cx_c[i] = '0';
        j = 0;
        for (i = 8; i < 17 && length(s_si) > i; i++)
        {
            if ('0' > at_s_c(s_si, i) || '9' < at_s_c(s_si, i))
            {
            }
            else cx_c[j] = at_s_c(s_si, i);
            j++;
        }
        if ('2' < cx_c[0]) cx_c[0] = '2';
        if ('2' == cx_c[0] && '3' < cx_c[1]) cx_c[1] = '3';
        if ('5' < cx_c[2]) cx_c[2] = '5';
        if ('5' < cx_c[4]) cx_c[4] = '5';
        if ('2' == cx_c[0] && '3' == cx_c[1] && '5' == cx_c[2] && '9' == cx_c[3] && '5' == cx_c[4] && '9' == cx_c[5] && '9' == cx_c[6] && '9' == cx_c[7] && '9' == cx_c[8]) cx_c[8] = '8';
        string s_n = date_good_s(s_si, 1) + to_cx_s(cx_c, 9);
        return s_n;
    }
    /**
     * 日付時刻文字列生成 検索用
     * @param DateTime_nni 日付時刻
     * @param i_ii 0以外で区切り(- :)を付ける
     * @return 17バイトの日付時刻文字列
     * */
    public string date_time_s(DateTime DateTime_nni, int i_ii)
    {
        string hyphen_s = "";
        string space_s = "";
        string colon_s = "";
        string point_s = "";
        if (0 != i_ii)
        {
            hyphen_s = "-";
            space_s = " ";
            colon_s = ":";
            point_s = ".";
        }
        return
        DateTime_nni.Year.ToString("d4") +
           hyphen_s +
           DateTime_nni.Month.ToString("d2") +
           hyphen_s +
      DateTime_nni.Day.ToString("d2") +
           space_s +
           DateTime_nni.Hour.ToString("d2") +
           colon_s +
           DateTime_nni.Minute.ToString("d2") +
           colon_s +
           DateTime_nni.Second.ToString("d2") +
           point_s +
           DateTime_nni.Millisecond.ToString("d3");
    }
    /**
     * 日付時刻文字列生成
     * @param s_si 17バイトの日付時刻文字列
     * @param sw_ii 0:区切りなし 1:画面用区切り 2:年月日順固定
     * @return 画面表示用日付
     * */
    public string date_time_edit_s(string s_si, int sw_ii)
    {
        string c_s = "";
        string hyphen_s = "";
        string space_s = "";
        string colon_s = "";
        string point_s = "";
        if (0 != sw_ii)
        {
            hyphen_s = 1 == sw_ii ? date_sep_s : "-";
            space_s = " ";
            colon_s = ":";
            point_s = ".";
        }
        if (8 > length(s_si)) return s_si;
        if (e2s_b(date_ymd_s, "Y") || 2 == sw_ii)
        {
            c_s =
               to_c_s(at_s_c(s_si, 0)) +
              to_c_s(at_s_c(s_si, 1)) +
              to_c_s(at_s_c(s_si, 2)) +
              to_c_s(at_s_c(s_si, 3)) +
              hyphen_s +
              to_c_s(at_s_c(s_si, 4)) +
              to_c_s(at_s_c(s_si, 5)) +
              hyphen_s +
              to_c_s(at_s_c(s_si, 6)) +
              to_c_s(at_s_c(s_si, 7));
        }
        else if (e2s_b(date_ymd_s, "M"))
        {
            c_s =
              to_c_s(at_s_c(s_si, 4)) +
              to_c_s(at_s_c(s_si, 5)) +
              hyphen_s +
              to_c_s(at_s_c(s_si, 6)) +
              to_c_s(at_s_c(s_si, 7)) +
              hyphen_s +
              to_c_s(at_s_c(s_si, 0)) +
              to_c_s(at_s_c(s_si, 1)) +
              to_c_s(at_s_c(s_si, 2)) +
              to_c_s(at_s_c(s_si, 3));
        }
        else
        {
            c_s =
              to_c_s(at_s_c(s_si, 6)) +
              to_c_s(at_s_c(s_si, 7)) +
              hyphen_s +
              to_c_s(at_s_c(s_si, 4)) +
              to_c_s(at_s_c(s_si, 5)) +
              hyphen_s +
              to_c_s(at_s_c(s_si, 0)) +
              to_c_s(at_s_c(s_si, 1)) +
              to_c_s(at_s_c(s_si, 2)) +
              to_c_s(at_s_c(s_si, 3));
        }
        if (11 < length(s_si))
        {
            c_s =
               c_s + space_s +
              to_c_s(at_s_c(s_si, 8)) +
              to_c_s(at_s_c(s_si, 9)) + colon_s +
              to_c_s(at_s_c(s_si, 10)) +
              to_c_s(at_s_c(s_si, 11));
        }
        if (13 < length(s_si)) c_s = c_s + colon_s + to_c_s(at_s_c(s_si, 12)) + to_c_s(at_s_c(s_si, 13));
        if (16 < length(s_si)) c_s =
          c_s + point_s +
         to_c_s(at_s_c(s_si, 14)) +
         to_c_s(at_s_c(s_si, 15)) +
         to_c_s(at_s_c(s_si, 16));
        return (c_s);
    }
    /*
     * dot_dot_check
     * @param s_si 文字列
     * @return ..\\はfalse
     * */
    public bool dot_dot_check_b(string s_si)
    {
        if (-1 != index2s_i(s_si, "..\\") || -1 != index2s_i(s_si, "../"))
        {
            err_s = "bad char (..\\ or ../)";
            return false;
        }
        return true;
    }
    /**
     * .以降の文字列
     * @param s_si 文字列
     * @return .以降の文字列
     * */
    public string dot_string_s(string s_si)
    {
        return trim_s(substring2_s(s_si, last_index2c_i(s_si, '.') + 1));
    }
    /**
     * 文字列の幅
     * @param s_si 文字列
     * @param i_ii 位置
     * @return 文字列の幅
     * */
    public int draw_string_len(string s_si, int i_ii)
    {
        if (SURROGATE_4 == kind_code(at_s_c(s_si, i_ii))) return 2;
        int p_i = 1;
        while (true) if ((i_ii + p_i) < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, i_ii + p_i))) p_i++;
            else break;
        return p_i;
    }
    /// <summary>
    /// SQL項目の解析用、先頭空白飛し後、
    /// </summary>
    /// <param name="find_si">探す文字列</param>
    /// <param name="s_si">探す指示元</param>
    /// <returns>見付からなければfalse</returns>
    public bool e_left_b(string find_si, string s_si)
    {
        ii_zz_l index_n = new ii_zz_l();
        bool e_n = e_left_b(index_n, find_si, s_si);
        return e_n;
    }
    /**
     * 先頭空白飛し後、 サーチ文字列位置から数え*SQL項目の解析用
     * @param index_ni 位置
     * @param find_si サーチ文字列
     * @param s_si 文字列
     * @return  false＝見付からず
     * */
    public bool e_left_b(ii_zz_l index_ni, string find_si, string s_si)
    {
        int sw_i = index_ni.i;
        while (true)
        {
            if (!(length(s_si) > sw_i)) return false;
            if (' ' < at_s_c(s_si, sw_i)) break;
            sw_i++;
        }
        if (!starts_with_b(upper_s(substring2_s(s_si, sw_i)), upper_s(find_si))) return false;
        index_ni.i = sw_i + length(find_si);
        return true;
    }
    /**
     * c in(s,…)
     * @param c_ci 文字
     * @param s_si 文字列
     * @return true:同じ
     * */
    public bool find_char_b(char c_ci, string s_si)
    {
        if (-1 == index2c_i(s_si, c_ci)) return false;
        else return true;
    }
    /**
     * sql項目分析用、' ()内は無視
     * @param i_n 位置
     * @param s_si 文字列
     * @param find_si 探す文字列
     * @return 飛び先
     * */
    public int find_string(ii_zz_l i_n, string s_si, string find_si)
    {
        int j_i;
        int sw1_i = 0;
        int sw2_i = 0;
        while (length(s_si) > i_n.i)
        {
            if ('\'' == at_s_c(s_si, i_n.i)) if (0 == sw2_i) sw2_i = 1; else sw2_i = 0;
            if (0 == sw2_i)
            {
                if ('(' == at_s_c(s_si, i_n.i)) sw1_i++;
                if (')' == at_s_c(s_si, i_n.i)) sw1_i--;
                if (0 == sw1_i)
                {
                    for (j_i = 0; length(find_si) > j_i; j_i++)
                        if (j_i + i_n.i >= length(s_si) || find_si[j_i] != s_si[j_i + i_n.i]
                          && (' ' < find_si[j_i] || ' ' < s_si[j_i + i_n.i]))
                        {
                            break;
                        }
                    if (length(find_si) <= j_i)
                    {
                        i_n.i = (i_n.i + j_i);
                        for (; length(s_si) > i_n.i; i_n.i++) if (s_si[i_n.i] > ' ') break;
                        break;
                    }
                }
            }
            i_n.i = (i_n.i + 1);
        }
        if (length(s_si) > i_n.i) return i_n.i;
        else return -1;
    }
    /**
     * 文字長取る
     * @param c_ci 文字
     * @return 文字の文字長
     * */
    public int form_length(char c_ci)
    {
        int kind_i = kind_code(c_ci);
        if (3 > kind_i) return (kind_i);
        else if (3 == kind_i) return (1);                 //カタカナ
        else return (2);                                                 //その他全角の長さに数える
    }
    /**
     * 文字長取る
     * @param i_n 位置
     * @param c_ci 文字
     * @return 文字の文字長
     * */
    public int form_length(ii_zz_l i_n, char c_ci)
    {
        if (is_surrogate_b(c_ci)) i_n.i++;
        return form_length(c_ci);
    }
    /**
     * 文字列長取る
     * @param s_si 文字列
     * @return 文字列の文字列長
     * */
    public int form_length(string s_si)
    {
        return form_length(s_si, length(s_si));
    }
    /**
     * 文字列長取る
     * @param s_si 文字列
     * @param i_ii 指定数
     * @return 文字列の文字列長
     * */
    public int form_length(string s_si, int i_ii)
    {
        int sw_i = 0;
        for (ii_zz_l i_n = new ii_zz_l(); i_ii > i_n.i && length(s_si) > i_n.i; i_n.i++)
        {
            sw_i = (sw_i + form_length(i_n, s_si[i_n.i]));
        }
        return sw_i;
    }
    /**
     * 文字長から位置を探す
     * @param s_si 文字列
     * @param i_ii 指定数
     * @return 文字列の文字列長から見る位置(charまでの)
     */
    public int form_position(string s_si, int i_ii)
    {
        ii_zz_l i_n = new ii_zz_l();
        int int_sw_i = form_position_sub(i_n, s_si, i_ii);
        return (int_sw_i);
    }
    /**
     * 文字長から探して位置を返す
     * @param length_ni 文字行長
     * @param s_si 文字列
     * @param i_ii 指定文字長
     * @return 文字列の文字列長から見る位置(charまでの)
     * */
    public int form_position_sub(ii_zz_l length_ni, string s_si, int i_ii)
    {
        int sw_i;
        ii_zz_l i_n = new ii_zz_l();
        length_ni.i = i_n.i = 0;
        while (length(s_si) > i_n.i && i_ii > length_ni.i)
        {
            sw_i = i_n.i;
            length_ni.i = length_ni.i + form_length(i_n, s_si[i_n.i]);
            if (i_n.i == sw_i)
            {
                i_n.i++; while (true) if (i_n.i < length(s_si) && UNION_0 == kind_code(s_si[i_n.i])) i_n.i++;
                    else break;
            }
            else i_n.i++;
        }
        sw_i = i_n.i;
        return (sw_i);
    }
    /**
     * 文字長から探して位置を返す
     * @param s_si 文字列
     * @param i_ii 指定文字長
     * @return 1 : 異常
     * */
    public int form_position_code(string s_si, int i_ii)
    {
        ii_zz_l length_n = new ii_zz_l();
        int sw_i = form_position_sub(length_n, s_si, i_ii);
        sw_i = (length_n.i != i_ii && length(s_si) != sw_i) ? SW_ON_1 : SW_OFF_0;
        return sw_i;
    }
    /**
     * 言語配列から検索
     * @param s_si 文字列
     * @return 検索文字列
     * */
    public string lang_find_s(string s_si)
    {
        int i;
        if (-1 != (i = index3as_i(s_lang_name_a, s_si, 0)))
        {
            if (starts_with_b(s_si, "MSG_")) return substring2_s(at_s(s_lang_a, i), 1);
            else return (at_s(s_lang_a, i));
        }
        else return "";
    }
    /**
     * 16進数=>10進数
     * @param c_ci 文字
     * @return 10進数
     * */
    public int hex(char c_ci)
    {
        if ('0' <= c_ci && '9' >= c_ci) return to_int_c_i(c_ci);
        char c = to_upper_c(c_ci);
        if (e2c_b(c, 'A'))
        {
            return 10;
        }
        else if (e2c_b(c, 'B'))
        {
            return 11;
        }
        else if (e2c_b(c, 'C'))
        {
            return 12;
        }
        else if (e2c_b(c, 'D'))
        {
            return 13;
        }
        else if (e2c_b(c, 'E'))
        {
            return 14;
        }
        else if (e2c_b(c, 'F'))
        {
            return 15;
        }
        else
        {
            return -1;
        }
    }
    /**
     * エラーログ
     * @param msg_si エラーメッセージ
     * @return エラー番号
     * */
    public int error_log(string msg_si)
    {
        return rc;
    }
    /**
     * Mod.11チェック法
     * @param s_si 商品コード
     * @return 求めた番号
     * */
    public string digit11_s(string s_si)
    {
        char ai1_i;
        int i;
        int sw_i, ord_sum_i;
        sw_i = (length(s_si) - 1) % 6 + 2;
        ord_sum_i = 0;
        for (i = 0; i < length(s_si); i++, sw_i--)
        {
            if (1 == sw_i) sw_i = 7;
            ai1_i = (char)(to_c_i(at_s_c(s_si, i)) & 0x0F | 0x30);
            if ('9' < ai1_i) ai1_i = (char)(to_c_i(ai1_i) & (0x20 + 0x17));
            ord_sum_i = ord_sum_i + sw_i * to_int_c_i(ai1_i);
        }
        ord_sum_i = ord_sum_i % 11;
        if (ord_sum_i == 0 || 1 == ord_sum_i) return "0";
        return to1_i_s(11 - ord_sum_i);
    }
    /**
     * 次の文字列へ
     * @param s_si 文字列
     * @return 次の文字列
     * */
    public string next_s(string s_si)
    {
        if (0 == length(s_si))
            return "";
        if ('9' == at_s_c(s_si, 0))
            return "0";
        if ('z' == at_s_c(s_si, 0))
            return "a";
        if ('Z' == at_s_c(s_si, 0))
            return "A";
        if (('0' <= at_s_c(s_si, 0) && '9' > at_s_c(s_si, 0)) ||
          ('a' <= at_s_c(s_si, 0) && 'z' > at_s_c(s_si, 0)) ||
          ('A' <= at_s_c(s_si, 0) && 'Z' > at_s_c(s_si, 0)))
            return to_c_s((char)(to_c_i(at_s_c(s_si, 0)) + 1));
        return to_c_s(at_s_c(s_si, 0));
    }
    /**
     * 数字文字列の整形
     * @param i_s 文字列
     * @return 先頭の0と小数末尾の0を消した文字列
     */
    public string numeric_revision_s(string i_s)
    {
        int sw_i = 0;
        int loc_i = 0;
        int karada_i = length(i_s);
        string hugou_s = "";
        if (e2s_b(i_s, "")) return "0";
        if ('-' == at_s_c(i_s, 0))
        {
            sw_i++;
            hugou_s = "-";
        }
        while (sw_i < length(i_s) && '0' == at_s_c(i_s, sw_i)) sw_i++;
        loc_i = sw_i;                                                   //先頭の0をスキップ
        int sw1_i = 0;
        int sw0_i = 1;
        int kip_i = sw1_i;
        if (-1 != index2c_i(i_s, '.'))
        {
            karada_i--;
            for (; karada_i > 0 && e3c_b(at_s_c(i_s, karada_i), '0', '.'); karada_i--)
              if ('.' == at_s_c(i_s, karada_i))
              {
                  kip_i = sw0_i;
                  break;
              }
            if (sw0_i != kip_i) karada_i++;
        }
        return loc_i >= karada_i ? "0" : hugou_s + ('.' == at_s_c(i_s, loc_i) ? "0" : "") + substring3_s(i_s, loc_i, karada_i - loc_i);
    }
    /**
     * 半角⇒全角
     * @param s_si 文字列
     * @return 全角文字列
     * */
    public string full_size_s(string s_si)
    {
        string c_s = "ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝ";
        string d_s = "00000000000000001111111111111110000022222000000000000000";
        string jp_s = "ヲァィゥェォャュョッーアイウエオカキクケコサシスセ" + DUMMY_S + to_c_s('ソ') + DUMMY_S + "タチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン";
        int h_i;
        int sw_i;
        string s1_s = "";
        int on_i = 0;
        int off_i = 1;
        int i = 0;
        char c1;
        char c2;
        for (; i < length(s_si); i++)
        {
            c1 = s_si[i];
            c2 = length(s_si) > (i + 1) ? s_si[i + 1] : ' ';
            if ('!' <= c1 && '~' >= c1) c1 = (char)(to_c_i(c1) + 65248);        //記号
            else if (65382 <= c1 && 65439 >= c1)
            {
                sw_i = on_i;
                for (h_i = 0; h_i < length(c_s); h_i++) if (c1 == c_s[h_i])
                    {
                        sw_i = off_i;
                        break;
                    }
                if (off_i == sw_i)
                {
                    c1 = jp_s[h_i];
                    if (!('0' == d_s[h_i]))
                    {
                        if (65438 == c2)
                        {
                            c1 = (char)(to_c_i(c1) + 1);
                            i++;
                        }
                        else if ('2' == d_s[h_i] && 65439 == c2)
                        {
                            c1 = (char)(to_c_i(c1) + 2);
                            i++;
                        }
                    }
                }
            }
            s1_s = s1_s + c1;
        }
        return s1_s;
    }
    /**
     * 日本のバーコード(JAN)のチェックキー計算方法
     * 
     * <pre>
     * 数字以外の文字は0として計算
     * </pre>
     * 
     * @param s_si 文字列
     * @return チェックキー
     * */
    public string jan_s(string s_si)
    {
        int si_s = length(s_si);
        if (1 > si_s) return "";
        int goukei_i = 0;
        int kakeru_i = si_s % 2;
        int j_i;
        if (1 == kakeru_i) kakeru_i = 3;
        else kakeru_i = 1;
        int i = 0;
        for (; i < length(s_si); i++)
        {
            char char_c = s_si[i];
            if ('0' > char_c || '9' < char_c) j_i = 0;
            else j_i = to_int_c_i(char_c);
            goukei_i = goukei_i + j_i * kakeru_i;
            if (3 == kakeru_i) kakeru_i = 1;
            else kakeru_i = 3;
        }
        goukei_i = goukei_i % 10;
        goukei_i = 10 - goukei_i;
        if (10 == goukei_i) goukei_i = 0;
        return to1_i_s(goukei_i);
    }
    /**
     * kind value 漢字／カタカナ／その他
     * @param c_ci 文字
     * @return UNION_0　合成　　HALF_1　半角　　FULL_2　全角  KANA3  半角カタカナ SURROGATE_4 0xD8xx 0xDCxx)
     * */
    public int kind_code(char c_ci)
    {
        if (System.Globalization.UnicodeCategory.NonSpacingMark == char.GetUnicodeCategory(c_ci)) return UNION_0;
        else if (65382 <= c_ci && 65439 >= c_ci) return KANA_3;
        else if (is_surrogate_b(c_ci)) return SURROGATE_4;
        else if (127 >= c_ci) return HALF_1;//0～7F 半角文字
        return FULL_2;
    }
    /**
     * 外部プログラムを実行する
     * 
     * @param s1_si プログラム名 
     * @param s2_si パラメータ
     * @param b_bi true:終了まで待つ
     * @return 0:正常
     * */
    public int process(string s1_si, string s2_si, bool b_bi)
    {
        if (!dot_dot_check_b(s1_si)) return 5;
        else if (!dot_dot_check_b(s2_si)) return 5;
        s1_si = replace_rn_s(s1_si, ' ');
        s2_si = replace_rn_s(s2_si, ' ');
        try
        {
            System.Diagnostics.Process pp_n = new System.Diagnostics.Process();
            pp_n = System.Diagnostics.Process.Start(s1_si, s2_si);
            if (b_bi) pp_n.WaitForExit();
        }
        catch (Exception ioec_n)
        {
            err_s = message_s(ioec_n);
            return 5;
        }
        return 0;
    }
    /**
     * 文字名の先の空白とばしで退避した文字列バッファのtrueを返す
     * @param s_si 文字名
     * @return 文字名の先の空白とばしで退避した文字列バッファのtrue
     * */
    public bool prog_left_b(string s_si)
    {
        return e_left_b(prog_n, s_si, prog_s_n.s);
    }
    /**
     * 文字名の空白とばしで退避した文字列バッファのtrueを返す
     * @param s_ni 検索文字名
     * @param s_si ソース
     * @return 検索文字名の空白とばしで退避した文字列バッファのtrue
     * */
    public bool prog_word_b(ii_zz_l s_ni, string s_si)
    {
        bool c_b = word_b(s_ni, prog_n, prog_c_n, prog_s_n.s, s_si, SW_ON_1);
        return c_b;
    }
    /**
     * 文字名の空白とばしで退避した印内を文字列バッファのtrueを返す
     * @param s_si 文字名
     * @return 文字名の空白とばしで退避した文字列バッファのtrue
     * */
    public bool prog_skip_b(string s_si)
    {
        ii_zz_l i_n = new ii_zz_l();
        bool c_b = word_b(i_n, prog_n, prog_c_n, prog_s_n.s, s_si, SW_OFF_0);
        return c_b;
    }
    /**
     * 固定ファイルパス
     * @return 固定ファイルパス
     * */
    public string server_file_path_s()
    {
        return os_drive_s + dir_s + "I" + dir_s + "I." + system_s;
    }
    /**
     * 共通ファイルパス
     * @return 共通ファイルパス
     * */
    public string server_i_file_path_s()
    {
        return os_drive_s + dir_s + "I";
    }
    /**
     * 右側に空白で足して長さを合わせる,半角は1文字分全角は2文字分
     * @param s_si 文字列
     * @param i_ii 長さ
     * @return 左指定位置迄
     * */
    public string fix_form_length_s(string s_si, int i_ii)
    {
        string w_s = set_form_length_s(s_si, i_ii);
        return pad_end_s(w_s, i_ii);
    }
    /**
     * 指定サイズまでに切る
     * @param s_si 文字列
     * @param i_ii 半角を1とした文字サイズ
     * @return 指定した長さ以下の文字列
     * */
    public string set_form_length_s(string s_si, int i_ii)
    {
        int ch_i;
        int position_i = 0;                                             //文字の長さを合計する変数
        ii_zz_l i_n = new ii_zz_l();
        if (!e2s_b(s_si, ""))
        {
            i_n.i = 0;
            for (; i_n.i < length(s_si); i_n.i++)
            {
                ch_i = i_n.i;
                int check_position_i = form_length(i_n, s_si[i_n.i]);
                if ((position_i + check_position_i) > i_ii) return substring3_s(s_si, 0, ch_i);
                else position_i = position_i + check_position_i;
            }
        }
        return s_si;
    }
    /**
     * テーブル項目型変換
     * @param type_si 型
     * @return 部品型
     * */
    public string type_s(string type_si)
    {
        if (e4s_b(type_si, "CHAR", "VARCHAR", "VARCHAR2")) return " ";
        else if (e6s_b(type_si, "NCHAR", "NVARCHAR", "NVARCHAR2", "MCHAR", "MVARCHAR")) return "/";
        else if (e3s_b(type_si, "DECIMAL", "INT")) return "-";
        else if (e3s_b(type_si, "FLOAT", "DOUBLE")) return "F";
        else if (e4s_b(type_si, "DATETIME", "TIMESTAMP", "DATE")) return "E";
        return " ";
    }
    /**
     * 任意のデリミタまで 空白飛了
     * @param s_ni 文字列
     * @param index_ni 位置
     * @param char_c_ni デリミタ入れもの
     * @param s_si 文字列
     * @param char_si デリミタリスト( 'は暗黙）
     * @param sw_set_ii 1領域設定
     * @return true :字句取出できた
     * */
    public bool word_b(ii_zz_l s_ni, ii_zz_l index_ni, ii_zz_l char_c_ni, string s_si, string char_si, int sw_set_ii)
    {
        int start_i = index_ni.i;
        while (true)
        {
            int k_i;
            bool end_b;
            if (length(s_si) > index_ni.i)
            {
                index_ni.i = k_i = index3sc_i(s_si, char_si + "'", index_ni.i);
                end_b = -1 == k_i;
            }
            else end_b = true;
            if (!end_b) if ('\'' == at_s_c(s_si, index_ni.i))
                {
                    index_ni.i++;
                    if (length(s_si) > index_ni.i)
                    {
                        index_ni.i = k_i = index3c_i(s_si, '\'', index_ni.i);
                        end_b = -1 == k_i;
                    }
                    else end_b = true;
                    if (!end_b)
                    {
                        index_ni.i++;
                        continue;
                    }
                }
                else
                {
                    if (SW_ON_1 == sw_set_ii)
                    {
                        s_ni.s = trim_s(substring3_s(s_si, start_i, (index_ni.i - start_i)));
                    }
                    char_c_ni.c = s_si[index_ni.i++];
                    return true;
                }
            break;
        }
        index_ni.i = length(s_si);
        char_c_ni.c = '\0';
        if (SW_ON_1 == sw_set_ii) s_ni.s = start_i < length(s_si) ? substring2_s(s_si, start_i) : "";
        err_s = "not found ('" + char_si + "')";
        return false;
    }
    /**
     * 整数を小数に
     * @param i_ii 整数値
     * @return 小数
     * */
    public decimal decimal_d(int i_ii)
    {
        return ((decimal)i_ii);
    }
    /**
     * 文字数値変換
     * @param s_si 文字列
     * @param type_ci 形
     * @param d_di エラーのとき値
     * @param sw_ii 1のときエラーメッセージを入れる
     * @return 小数
     * */
    public decimal to_decimal_d(string s_si, char type_ci, decimal d_di, int sw_ii)
    {
        decimal d_n = decimal_d(0);
        if (e2s_b(s_si, ""))
        {
            return_b = true;
            return (decimal_d(0));
        }
        try
        {
            d_n = Convert.ToDecimal(s_si);
        }
        catch (Exception)
        {
            if (1 == sw_ii) err_s = "not numeric \"" + s_si + "\"";
            return_b = false;
            return d_di;
        }
        if ('+' == type_ci && d_n < decimal_d(0))
        {
            if (1 == sw_ii) err_s = "not plus \"" + s_si + "\"";
            return_b = false;
            return d_di;
        }
        else return_b = true;
        return d_n;
    }
    /**
     * 文字数値変換
     * @param s_si 文字列
     * @param type_ci 形
     * @param o_oi エラーのとき値
     * @param sw_ii 1のときエラーメッセージを入れる
     * @return 小数
     * */
    public double to_double_o(string s_si, char type_ci, double o_oi, int sw_ii)
    {
        double o_n = 0;
        if (e2s_b(s_si, ""))
        {
            return_b = true;
            return (0);
        }
        try
        {
            o_n = (double)Convert.ToDouble(s_si);
        }
        catch (Exception)
        {
            if (1 == sw_ii) err_s = "not numeric \"" + s_si + "\"";
            return_b = false;
            return o_oi;
        }
        if ('+' == type_ci && o_n < 0d)
        {
            if (1 == sw_ii) err_s = "not plus \"" + s_si + "\"";
            return_b = false;
            return o_oi;
        }
        else return_b = true;
        return o_n;
    }
    /**
     * 文字数値変換
     * @param s_si 変換する文字列
     * @param type_ci チェック '+', '-', '0'
     * @param i_ni エラーの時代入する数値
     * @param sw_ii 1のときエラーメッセージを入れる
     * @return 整数
     * */
    public int to_int_check(string s_si, char type_ci, int i_ni, int sw_ii)
    {
        int i_n = 0;
        if (!e2s_b(s_si, ""))
            try
            {
                i_n = Convert.ToInt32(s_si);
            }
            catch (Exception)
            {
                if (1 == sw_ii) err_s = "not numeric \"" + s_si + "\"";
                return_b = false;
                return (i_ni);
            }
        if ('-' != type_ci && 0 > i_n)
        {
            if (1 == sw_ii) err_s = "not plus \"" + s_si + "\"";
            return_b = false;
            return (i_n);
        }
        else if ('0' == type_ci && 0 == i_n)
        {
            if (1 == sw_ii) err_s = "bad zero \"" + s_si + "\"";
            return_b = false;
            return (i_n);
        }
        else return_b = true;
        return (i_n);
    }
    /**
     * 文字配列を文字列に
     * @param c_ai 配列
     * @return 文字列
     * */
    public string to_ca_s(ArrayList c_ai)
    {
        string s_n = "";
        for (int i = 0; i < count_c_i(c_ai); i++) s_n = s_n + to_c_s(at_c(c_ai, i));
        return trim_end_s(s_n);
    }
    /**
     * ファイルを読む
     * 
     * @param file_si ファイル名
     * @param encoding_si EncodingのUTF-8等
     * @param data_ni データ
     * @return 0:正常
     * */
    public int read(string file_si, string encoding_si, ii_zz_l data_ni)
    {
        int rc_i;
        ii_read_l read_n = new ii_read_l(this);
        rc_i = 0;
        data_ni.s = "";
        if (!read_n.open_b(file_si, encoding_si)) rc_i = SW_ERROR_5;
        if (0 == rc_i) rc_i = read_n.read();
        data_ni.s = read_n.read_data_s;
        read_n.read_close_v();
        return rc_i;
    }
    /**
     * ファイルに書く
     * 
     * @param file_si ファイル名
     * @param append_si 追記 "-append"でtrueにする
     * @param encoding_si Encode名
     * @param data_si データ
     * @return 成功ならtrue
     * */
    public bool write_b(string file_si, string append_si, string encoding_si, string data_si)
    {
        bool rc_b = true;
        ii_write_l write_n = new ii_write_l(this);
        rc_b = true;
        if (!write_n.open_b(file_si, append_si, encoding_si)) rc_b = false;
        if (rc_b) rc_b = write_n.write_b(data_si);
        write_n.write_close_v();
        return rc_b;
    }
    /**
     * ログファイルに書く(テンポラリ位置、日時+文字列)
     * @param sw_ii 0:新規 以外:追記
     * @param s_si 文字列
     * @param file_si ファイル名
     * */
    public void log_file_v(int sw_ii, string s_si, string file_si)
    {
        write_b(get_tmp_path_s(dir_s) + file_si, 0 == sw_ii ? "OT" : "ADD", "UTF-8", date_time_s(date_time_now_s(), 1) + " " + s_si);
    }
    /**
     * サービスのログ
     * @param sw_ii 0:新規(サービス起動) 1:開始・停止 9:エラー
     * @param s_si 文字列
     * */
    public void srvc_log_file_v(int sw_ii, string s_si)
    {
        log_file_v(sw_ii, s_si, "_SRVC_LOG.TXT");
    }
    /**
     * サーバでバッチを実行する(SERVER_BAT)
     * @param bat_si バッチ名(BIN位置)
     * @param param_si パラメータ
     * @return 0:正常 以外:バッチの終了コード(起動できないときは5)
     * */
    public int server_bat(string bat_si, string param_si)
    {
        try
        {
            System.Diagnostics.Process pp_n = System.Diagnostics.Process.Start('W' == os_c ? "cmd" : "sh", ('W' == os_c ? "/c " : "") + get_bin_path_s() + bat_si + " " + param_si);
            pp_n.WaitForExit();
            if (0 != pp_n.ExitCode) err_s = "SERVER_BAT(" + bat_si + ")=" + pp_n.ExitCode;
            return pp_n.ExitCode;
        }
        catch (Exception e_n)
        {
            err_s = message_s(e_n);
            return 5;
        }
    }
    /**
     * プロセスの引き数 設定
     * @param s_si 文字列
     * @return 設定後文字列
     * */
    public string arg_set_s(string s_si)
    {
        s_si = replace_s_s(s_si, "#", "#C");
        s_si = replace_s_s(s_si, "\"", "#Q");
        s_si = replace_s_s(s_si, "%", "#P");
        s_si = replace_s_s(s_si, "!", "#E");
        s_si = replace_s_s(s_si, "`", "#A");
        s_si = replace_s_s(s_si, "\\", "#Y");
        s_si = replace_s_s(s_si, "$", "#D");
        s_si = replace_s_s(s_si, " ", "#S");
        s_si = replace_s_s(s_si, "'", "#R"); // Mono's Process.Start quotes with ' too
        return (s_si);
    }
    /**
     * プロセスの引き数 戻し
     * @param s_si 文字列
     * @return 戻し後文字列
     * */
    public string arg_get_s(string s_si)
    {
        s_si = replace_s_s(s_si, "#Q", "\"");
        s_si = replace_s_s(s_si, "#P", "%");
        s_si = replace_s_s(s_si, "#E", "!");
        s_si = replace_s_s(s_si, "#A", "`");
        s_si = replace_s_s(s_si, "#Y", "\\");
        s_si = replace_s_s(s_si, "#D", "$");
        s_si = replace_s_s(s_si, "#S", " ");
        s_si = replace_s_s(s_si, "#R", "'");
        s_si = replace_s_s(s_si, "#C", "#");//必ず最後
        return (s_si);
    }
    /**
     * hhmmss形式の時刻から1秒引く
     * @param s_si 文字列
     * @return 変換後文字列
     */
    public string before_one_sec_s(string s_si)
    {
        int hh_i = 0;
        int mm_i = 0;
        int ss_i = 0;
        try
        {
            ss_i = to_int1s_i(substring3_s(s_si, 4, 2));//hhmmssのss
            if (0 < ss_i)
            {
                ss_i--;
                s_si = substring3_s(s_si, 0, 4) + to2_i_s(ss_i, 2);
            }
            else
            {
                mm_i = to_int1s_i(substring3_s(s_si, 2, 2));//mm
                if (0 < mm_i)
                {
                    mm_i--;
                    s_si = substring3_s(s_si, 0, 2) + to2_i_s(mm_i, 2) + "59";
                }
                else
                {
                    hh_i = to_int1s_i(substring3_s(s_si, 0, 2));
                    if (0 < hh_i)
                        hh_i--;
                    else
                        hh_i = 23;
                    s_si = to2_i_s(hh_i, 2) + "5959";
                }
            }
        }
        catch (Exception)
        {
        }
        return s_si;
    }
    /**
     * 半角は * 全角は ＊ のマークの列を返す
     * @param type2_ci '*' か '#' のときマーク表示
     * @param s_si 文字列
     * @return 文字列
     * */
    public string set_display_s(char type2_ci, string s_si)
    {
        if ('*' == type2_ci || '#' == type2_ci)
        {
            string s_n = "";
            s_si = trim_s(s_si);
            for (int i = 0; i < length(s_si); i++)
            {
                int j = kind_code(s_si[i]);
                if (e3i_b(j, HALF_1, KANA_3)) s_n = s_n + "*";
                else if (e3i_b(j, FULL_2, SURROGATE_4)) s_n = s_n + "＊";
                if (SURROGATE_4 == j) i++;
            }
            return s_n;
        }
        else return (s_si);
    }
    /**
     * UNICODE対応文字列長 Union(UNION_0 == kind_code)
     * @param s_si 文字列
     * @return 文字列
     * */
    public int unicode_length(string s_si)
    {
        int sw_i = 0;
        for (int i = 0; i < length(s_si); i++, sw_i++)
            if (is_surrogate_b(at_s_c(s_si, i))) i++;
            else while (true)
                    if (UNION_0 == kind_code(at_s_c(s_si, i))) i++;
                    else break;
        return sw_i;
    }
    /**
     * UNICODE対応文字列取り出し
     * @param s_si 文字列
     * @param pos_ii 位置(先頭1)
     * @param len_ii 長さ(-1は最後まで)
     * @param sw_ii 0 長さで制限
     * @return 文字列
     * */
    public string set_unicode_s(string s_si, int pos_ii, int len_ii, int sw_ii)
    {
        int sw_i = 1;
        int i = 0;
        for (; sw_i < pos_ii && i < length(s_si); i++, sw_i++)
        {
            if (is_surrogate_b(at_s_c(s_si, i))) i++;
            while (true)
                if (i + 1 < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, i + 1))) i++;
                else break;
        }
        if (!(i < length(s_si))) return "";
        if (-1 == len_ii) return substring2_s(s_si, i);
        sw_i = i;
        int j = i;
        int sw1_i = 0;
        sw1_i = 0;
        while (sw1_i < len_ii && i < length(s_si))
        {
            if (is_surrogate_b(at_s_c(s_si, i)))
            {
                i++;
                i++;
            }
            else
            {
                i++;
                while (true)
                    if (i < length(s_si) && UNION_0 == kind_code(at_s_c(s_si, i))) i++;
                    else break;
            }
            if (0 == sw_ii)
                if (len_ii < i - sw_i)
                {
                    i = j;
                    break;
                }
            sw1_i++;
            if (sw1_i == len_ii) break;
            j = i;
        }
        if (i > length(s_si)) i = length(s_si);
        return substring3_s(s_si, sw_i, (i - sw_i));
    }
    /**
     * 文字エンコードを取得
     * @param s_si エンコード名
     * @return エンコード(不正ならnull)
     */
    public System.Text.Encoding encoding_n(string s_si)
    {
        System.Text.Encoding encoding_n;
        if (e2s_b(s_si, "/"))
        {
            encoding_n = System.Text.Encoding.Default; //漢字
        }else{
            try
            {
                encoding_n = System.Text.Encoding.GetEncoding(e2s_b(s_si, "") ? "UTF-8" : s_si);
            }
            catch (ArgumentException)
            {
                err_s = "bad encoding \"" + s_si + "\"";
                encoding_n = null;
            }
        }
        return encoding_n;
    }
    /**
     * 文字列分割
     * <pre>
     * カンマで分割（'で囲んだ中のカンマは無視）
     * </pre>
     * @param s_split_comma_a 出力文字配列
     * @param s_si 文字列
     * */
    public void split_comma_s_v(ArrayList s_split_comma_a, string s_si)
    {
        int sw_i;
        int start_i = 0;
        int sw1_i = 0;
        clear_s_v(s_split_comma_a);
        for (sw_i = 0; sw_i < length(s_si); sw_i++)
        {
            if ('\'' == at_s_c(s_si, sw_i))
            {
                int i;
                if (0 != sw1_i) i = 0; else i = 1;
                sw1_i = i;
            }
            
            if (1 == sw1_i) continue;
            if (',' == at_s_c(s_si, sw_i))
            {
                add_s(s_split_comma_a, substring3_s(s_si, start_i, (sw_i - start_i)));
                start_i = (sw_i + 1);
            }
        }
        add_s(s_split_comma_a, substring2_s(s_si, start_i));
    }
    /**
     * 例外のメッセージ
     * @param e_ni 例外変数
     * @return メッセージ
     * */
    public string message_s(Exception e_ni)
    {
        return e_ni.Message;
    }
    //## cs cp
    /**
     * フォント
     * @param si フォント名
     * @param fi サイズ
     * @return フォント
     */
    public Font font_n(string si, float fi)
    {
        return new Font(si, fi);
    }
    /**
     * ファイルのコピー
     * @param in_si 入力ファイル
     * @param out_si 出力ファイル
     * @param error_si エラーメッセージ
     * @return 成功ならtrue
     * */
    public bool copy_file_b(string in_si, string out_si, string error_si)
    {
        bool b = true;
        try
        {
            File.Copy(in_si, out_si, true);
        }
        catch (Exception ioe_n)
        {
            err_s = (e2s_b(error_si, "") ? "" : error_si + " ") + message_s(ioe_n);
            b=false;
        }
        return b;
    }
    /**
     * ディレクトリを削除（下の階層にあるファイルも削除する)
     * @param si ディレクトリパス
     * @param error_si エラーメッセージ
     * @return 成功ならtrue
     * */
    public bool delete_dir_b(string si , string error_si)
    {
        try
        {
            Directory.Delete(si, true);
            return true;
        }
        catch (Exception ioe_n)
        {
            err_s = (e2s_b(error_si, "") ? "" : error_si + " ") + message_s(ioe_n);
            return false;
        }
    }
    /**
     * ファイルを削除
     * @param si ファイルパス
     * @param error_si エラーメッセージ
     * @return 成功ならtrue
     * */
    public bool delete_file_b(string si, string error_si)
    {
        try
        {
            File.Delete(si);
            return true;
        }
        catch (Exception ioe_n)
        {
            err_s = (e2s_b(error_si, "") ? "" : error_si + " ") + message_s(ioe_n);
            return false;
        }
    }
    /**
     * ファイル名を変える
     * @param in_si 変更対象
     * @param out_si 変更後
     * @param error_si エラーメッセージ
     * @return 成功ならtrue
     * */
    public bool rename_file_b(string in_si, string out_si, string error_si)
    {
        try
        {
            in_si=get_tmp_path_s(dir_s)+in_si;
            out_si = get_tmp_path_s(dir_s) + out_si;
            File.Move(in_si,out_si);
            return true;
        }
        catch (Exception ioe_n)
        {
            err_s = (e2s_b(error_si, "") ? "" : error_si + " ") + message_s(ioe_n);
            return false;
        }
    }
    /**
     * ディレクトリを作る
     * @param si ディレクトリ
     * @param error_si エラー
     * @return 成功ならtrue
     * */
    public bool make_directory_b(string si, string error_si)
    {
        try
        {
            Directory.CreateDirectory(si);
            return true;
        }
        catch (Exception ioe_n)
        {
            err_s = (e2s_b(error_si, "") ? "" : error_si + " ") + message_s(ioe_n);
            return false;
        }
    }
    /**
     * 一時停止
     * @param ii 一時停止時間(ミリ秒)
     */
    public void sleep_v(int ii)
    {
        try
        {
            Thread.Sleep(ii); //指定時間スリープさせる
        }
        catch (Exception)
        {
        }
    }
    /**
     * クリップボードに文字列を置く
     * @param si 文字列
     */
    public void set_clipboard_v(string si)
    {
        try
        {
            Clipboard.SetDataObject(si, true); //クリップボードに文字列を値を置く
        }
        catch (Exception)
        {
        }
    }
    /**
     * クリップボードから文字列の値を取る
     * @return 文字列
     */
    public string get_clipboard_s()
    {
        try
        {
            IDataObject ido_n = Clipboard.GetDataObject(); //クリップボードから文字列の値を取る
            if (ido_n.GetDataPresent(DataFormats.UnicodeText))
            {
                return (string)ido_n.GetData(DataFormats.UnicodeText);
            }
        }
        catch (Exception)
        {
        }
        return "";
    }
    /**
     * エラーウィンドウ（OKまで繰り返す）
     * @param message_si メッセージ
     * @param title_si タイトル(windowプログラム名)
     */
    public void dialog_box_error_v(string message_si, string title_si)
    {
        while (!dialog_box_b(message_si, title_si, 1))
        {
        }
    }
    /**
     * 確認ウィンドウ（はい／いいえ）
     * @param message_si メッセージ
     * @param title_si タイトル
     * @return はいならtrue
     */
    public bool dialog_box_yes_no_b(string message_si, string title_si)
    {
        return dialog_box_b(message_si, title_si, 0);
    }
    /**
     * 確認ウィンドウ
     * @param message_si エラーメッセージ
     * @param title_si タイトル
     * @param error_i エラーならメッセージボックスの上部にxマークが付く
     * @return はい／OKならtrue
     */
    bool dialog_box_b(string message_si, string title_si, int error_i)
    {
        MessageBoxButtons type_n = 0 == error_i ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
        MessageBoxIcon icon_n = 0 == error_i ? MessageBoxIcon.None : MessageBoxIcon.Error;
        DialogResult w_n = System.Windows.Forms.MessageBox.Show(message_si, title_si, type_n, icon_n, MessageBoxDefaultButton.Button2);
        DialogResult k_n = 0 == error_i ? DialogResult.Yes : DialogResult.OK;
        if (k_n == w_n)
            return true;
        else return false;
    }
    /**
     * バイト列を文字列に
     * @param yxi バイト列
     * @return UTF8文字列
     */
    public string to_yx_s(byte[] yxi)
    {
        try
        {
            return System.Text.Encoding.UTF8.GetString(yxi);
        }
        catch (Exception)
        {
        }
        return "";
    }
    /**
     * バイト列を文字列に
     * @param yxi バイト列
     * @param start_i 開始位置
     * @param length_i 長さ
     * @return UTF8文字列
     */
    public string to_utf8_s(byte[] yxi, int start_i, int length_i)
    {
        try
        {
            return System.Text.Encoding.UTF8.GetString(yxi, start_i, length_i);
        }
        catch (Exception)
        {
        }
        return "";
    }
    /**
     * 文字列をバイト列に
     * @param si 文字列
     * @return バイト列
     */
    public byte[] to_utf8_yx(string si)
    {
        try
        {
            return System.Text.Encoding.UTF8.GetBytes(si);
        }
        catch (Exception)
        {
        }
        return null;
    }
    /**
     * 文字列をバイト列にする
     * @param si 文字列
     * @param encode_si エンコード
     * @return バイト列(UTF8)
     */
    public byte[] to_encode_yx(string si, string encode_si)
    {
        try
        {
            return System.Text.Encoding.GetEncoding(encode_s(encode_si)).GetBytes(si);
        }
        catch (Exception)
        {
        }
        return null;
    }
}
