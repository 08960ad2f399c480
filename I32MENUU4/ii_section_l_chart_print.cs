/*
 * Runs the chart or print executable named by cmd2_s (ICHART or IPRINT) after staging its input
 * files. opt2_si picks the mode. An optional table query for the name in opt1_si is exported to a
 * numbered temp .TXT file. The SQL in opt4_si, or built-in sample rows, goes to further numbered
 * files, and all those file names become the command-line arguments. Each file name is temp path,
 * job, window, cmd2_s, opt3_si and a sequence number, so export numbering and the final argument
 * loop must agree. Failures set rc to SW_ERROR_5 and sw to CHECK_RC_10 and return early.
 */
using System;//TotalMilliseconds
using System.Collections;//ArrayList
using System.IO;//File
using System.Diagnostics;//Stopwatch
using System.Threading;//Thread
using System.Reflection;//MethodBase
#pragma warning disable 0219

public partial class ii_section_l
{
    /// <summary>
    /// By the end n_i is one more than the number of numbered files passed to the executable, and
    /// print_s is the first argument.
    /// </summary>
    void ichart_iprint_v(string opt1_si, string opt2_si, string opt3_si, string opt4_si)
    {
        bool b_sw = false, version_b = false;
        // The program's limit value is handed to z_p.sql_limit before being cleared; this method
        // does not restore it.
        z_p.sql_limit = z_mt_p.program_p.sql_limit_org;//programの"NOT_SELECT_LIMIT_10000"有無
        z_mt_p.program_p.sql_limit_org = 0;//SQLに"LIMIT 10000"を行わない
        string ichart_s = "", print_s = "", opt_s = "";
        // n_i starts at 4, meaning no mode has been chosen yet. i_i is reused first as a character
        // cursor and then as the file counter.
        int n_i = 4, i_i = 0;
        if (z_p.e2s_b(cmd2_s, "IPRINT"))
        {
            // The value 1 here only makes the option checks below be skipped; the query stage
            // reassigns n_i.
            if (z_p.e3s_b(opt2_si, "PRINT", "REAL"))
            {
                n_i = 1; print_s = "PRINT";//本番印刷のみ
            }
            else if (z_p.e3s_b(opt2_si, "DISPLAY", "TEST"))
            {
                n_i = 1; print_s = opt2_si;//server印刷イメージのみ
            }
        }
        // VERSION/SETTING and HELP set n_i to 0, which skips all SQL and launches with print_s
        // only. DATA/TEST_DATA switches to sample data. An empty opt2_si keeps the default, and
        // anything else is an error.
        if (1 < n_i)
        {
            if (z_p.e3s_b(opt2_si, "VERSION", "SETTING"))
            {
                n_i = 0; version_b = true; print_s = opt2_si + " " + opt2_si;//印刷定義ファイル情報であり印刷処理は行わない
            }
            else if (z_p.e2s_b(opt2_si, "HELP")) n_i = 0;//記述要領であり印刷処理は行わない
            else if (z_p.e3s_b(opt2_si, "DATA", "TEST_DATA"))
            {
                b_sw = true;
                print_s = z_p.e2s_b(cmd2_s, "IPRINT") ? opt2_si : "";//display印刷のためのデータのSQLのみ
            }
            else if (!z_p.e2s_b(opt2_si, ""))//printモジュール起動であるが画面出力なし
            {
                z_p.err_s = cmd2_s + "{," + opt2_si + "}";
                rc = z_p.SW_ERROR_5;
                sw = CHECK_RC_10;
                return;
            }
        }
        if (0 < n_i)
        {
            if (z_p.e2s_b(cmd2_s, "ICHART"))
            {
                n_i = 1;
                // Each row becomes KEY1.KEY2.KEY3=PROPERTIES=DATA1,DATA2,DATA3,DATA4, with a
                // separator dropped when the column it guards equals ' '. For example, KEY1 A,
                // KEY2 CHART_TYPE, blank KEY3, properties and DATA2-4, and DATA1 BAR give
                // A.CHART_TYPE=BAR. CHART_TYPE rows sort first within each KEY1, and quotes in
                // opt1_si are doubled to keep it one literal.
                ichart_s = "SELECT  "+z_mt_p.db_n.cl_s+
                "RTRIM(SYSTEM_CHART_KEY1)"+z_mt_p.db_n.c_s+
                "CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_KEY2)"+z_mt_p.db_n.c_s+
                "CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_KEY3)"+z_mt_p.db_n.c_s+
                "'='"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)"+z_mt_p.db_n.c_s+
                "CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_DATA1)"+z_mt_p.db_n.c_s+
                "CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_DATA2)"+z_mt_p.db_n.c_s+
                "CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_DATA3)"+z_mt_p.db_n.c_s+
                "CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END"+z_mt_p.db_n.c_s+
                "RTRIM(SYSTEM_CHART_DATA4)"+z_mt_p.db_n.cr_s+
                " FROM " + z_mt_p.program_p._pmx_s("_MP_",z_p.real_test_s,z_p.inp_out_s,"ZZZZ", "ZZ")+"ZZ_CHART_TABLE WHERE SYSTEM_CHART='"+(opt1_si ?? "").Replace("'", "''")+"' AND Z_CANCEL=' '"+
                "  ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
            }
            else
            {
                // IPRINT gives its definition query file 2, leaving file 1 for the data query.
                n_i = 2;
                ichart_s = "SELECT SYSTEM_PRINT_DATA FROM " + z_mt_p.program_p._pmx_s("_MP_",z_p.real_test_s,z_p.inp_out_s,"ZZZZ", "ZZ")+"ZZ_PRINT_TABLE WHERE SYSTEM_PRINT='"+(opt1_si ?? "").Replace("'", "''")+"' AND Z_CANCEL=' '"+
                " ORDER BY SYSTEM_SEQ";
            }
            // With an empty opt1_si no definition query runs and n_i is not advanced. Otherwise
            // the output goes to file n_i, n_i moves on, and zero rows counts as an error.
            if (!z_p.e2s_b(opt1_si, ""))
            {
                rc = z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE", z_p.real_test_s, usr_s, "", ichart_s, z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + z_p.to_i_s(n_i++) + ".TXT", "OT", "", "");//CharList取得 @ichart=@OT
                if (0 != rc)
                {
                    rc = z_p.SW_ERROR_5;
                    sw = CHECK_RC_10;
                    return;
                }
                if (0 == z_p.db_record_cnt)
                {
                    z_p.err_s = cmd2_s + "{" + opt1_si + "} zero count";
                    rc = z_p.SW_ERROR_5;
                    sw = CHECK_RC_10;
                    return;
                }
            }
            if (z_p.e2s_b(cmd2_s, "ICHART"))
            {
                // c1_i is 1 inside a single-quoted literal, so a ';' there does not end a
                // statement; c2_i is where the current statement starts.
                i_i = 0;
                int c1_i = 0, c2_i = 0;
                if (b_sw)
                {
                    // The sample is five rows from the from_dual_s fragment, its '*' replaced by
                    // system_s plus the first character of real_test_s. It ends with ';' and is
                    // repeated five times, so five files are produced.
                    ichart_s = z_p.replace_s_s(z_mt_p.db_n.from_dual_s, "*",
                        z_p.system_s + z_p.substring3_s(z_p.real_test_s, 0, 1));
                    //◆サンプル表示用データ取得
                    ichart_s = "SELECT            1,1,2,3,4 " + ichart_s +
                        " UNION ALL SELECT 2,4,3,2,1 " + ichart_s +
                        " UNION ALL SELECT 3,5,1,9,9 " + ichart_s +
                        " UNION ALL SELECT 4,9,1,9,1 " + ichart_s +
                        " UNION ALL SELECT 5,2,8,2,8 " + ichart_s + ";";
                    ichart_s = ichart_s + ichart_s + ichart_s + ichart_s + ichart_s;
                }
                else ichart_s = opt4_si;
                // Each unquoted ';' ends one statement, and each non-blank statement is exported
                // to the next numbered file. For example, with the chart list in file 1, opt4_si
                // "SELECT a;SELECT b" writes files 2 and 3 and leaves n_i at 4.
                while (i_i < z_p.length(ichart_s))
                {
                    for (; i_i < z_p.length(ichart_s); i_i++)
                    {
                        if ('\'' == z_p.at_s_c(ichart_s, i_i))
                        {
                            if (0 == c1_i) c1_i = 1; else c1_i = 0;//引用符内か？
                        }
                        else if (0 == c1_i && ';' == z_p.at_s_c(ichart_s, i_i)) break;
                    }
                    if (!z_p.e2s_b(z_p.trim_s(z_p.substring3_s(ichart_s, c2_i, i_i - c2_i - 1)), ""))
                    {
                        if (0 != z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE", z_p.real_test_s, usr_s, "", z_p.substring3_s(ichart_s, c2_i, i_i - c2_i), z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + z_p.to_i_s(n_i++) + ".TXT", "OT", "", ""))
                        { rc = z_p.SW_ERROR_5; sw = CHECK_RC_10; break; }
                    }
                    i_i++; if (rc == z_p.SW_ERROR_5) break; c2_i = i_i;
                }
                if (rc == z_p.SW_ERROR_5) return;
            }
            else
            {
                // This branch passes files 1 and 2. The opt4_si query fills file 1 unless in data
                // mode or opt4_si is empty.
                n_i = 3;
                if (!b_sw)
                {
                    if (!z_p.e2s_b(opt4_si, ""))
                    {
                        if (0 != z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE", z_p.real_test_s, usr_s, "", opt4_si, z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + "1.TXT", "OT", "", ""))
                        { rc = z_p.SW_ERROR_5; sw = CHECK_RC_10; return; }
                    }
                }
            }
        }
        // With n_i at 0 or 1 the list stays empty.
        for (i_i = 1; i_i < n_i; i_i++) opt_s += z_p.get_tmp_path_s(z_p.dir_s) + z_p.job_s + z_mt_p.window_s + cmd2_s + opt3_si + z_p.to_i_s(i_i) + ".TXT ";//iprint.exe,iprint7.exe
        // When os_c is 'U' the executable runs through mono with its path as the first argument;
        // otherwise it is started directly.
        rc = z_p.process((z_p.os_c != 'U')? (z_p.get_bin_path_s() + cmd2_s + z_p.os_c + z_p.FRAMEWORK_C + ".EXE"): ("mono"), ((z_p.os_c != 'U')? ("") : (z_p.get_bin_path_s() + cmd2_s + z_p.os_c + z_p.FRAMEWORK_C + ".EXE ")) + print_s + " " + opt_s, version_b);
        sw = CHECK_RC_10;
        return;
    }
}
