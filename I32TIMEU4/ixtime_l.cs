/*
 * Runs one menu job or a chain of its steps, started either from the command line or as a CGI
 * script through ii_cgi_l. Main takes settings from positional arguments or PATH_INFO and builds a
 * four-part menu code. It looks up the code's steps in _I_MENU_TABLE and runs each step's program,
 * logging START and STOP in batch mode. All state is static and shared with the error helpers,
 * which chain err_v, fin_v, err99_v, fine_v. Main returns 0 on every path, so outcomes are
 * reported only through logs and notices.
 */
using System;
using System.Collections;

class ixtime_l {

static ii_z_l z_n = null;
static ii_z_l z_p = null;
static ii_z_mt_l z_mt_n = null;

/// <summary>
/// s_menu_a holds the menu query result flat, three entries per step: step number, name, security.
/// </summary>
static ArrayList s_menu_a = new ArrayList();
static ArrayList s_time_a = new ArrayList();

static int i = 0;
static int rc = 0;

static bool sw_menu3_b = false;
static string menu0_s = "????";
static string menu1_s = "??";
static string menu2_s = "??";
/// <summary>
/// Parts of the job code, 4, 2, 2 and 2 characters; sw_menu3_b records whether a step part was
/// given.
/// </summary>
static string menu3_s = "  ";

static string jobg_s = "";
static string step_s = "";
/// <summary>
/// opt_s decides which steps run; end_s and net_send_s become "ERROR" once err_v runs.
/// </summary>
static string opt_s = "ALL";
static string end_s = " ";

static string client_s = "";

static string time_job_s = "??-??";
static string work_s = "";
static string net_send_s = "End";

static string w_err_s = "";

public static int Main(string [] arg_sxi)
{

z_n = new ii_z_l("TIME", arg_sxi);
z_p = z_n;
z_mt_n = new ii_z_mt_l(z_n);

bool first_b = true;

// Taken first so the END and ERROR notices can report the group's start.
z_mt_n.jobg_begin_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);

if (z_p.version_n.version_b(z_p.s_arg_a)) {
    fine_v();
    return 0;
}

z_p.person_s = " (TIME)";

z_mt_n.common_counter_v();

System.Reflection.Assembly asm = System.Reflection.Assembly.GetEntryAssembly();
string path_s = asm.Location;

// Fewer than three arguments means a CGI launch. The system name comes from a path segment after
// "I.", so ".../I.ABC/..." gives "ABC", and argument 0 overrides it. Path info comes from
// PATH_INFO, then FILEPATH_INFO, then argument 1.
if (3 > z_p.count_s_i(z_p.s_arg_a)) {
    z_p.job_s = "CGI";
    i = -1;
    if (7 < z_p.length(path_s) && -1 != (i = z_p.index2s_i(path_s, z_p.dir_s + "I."))) {
        string [] a1 = z_p.split_sx(z_p.substring2_s(path_s, i + 3), z_p.at_s_c(z_p.dir_s, 0));
        if (! z_p.e2s_b(a1[0], "")) {
            z_p.system_s = a1[0];
        }
    }
    if (0 < z_p.count_s_i(z_p.s_arg_a)) {
        z_p.system_s = z_p.at_s(z_p.s_arg_a, 0);
    }
    // err9_v only logs, without the time-table update err_v makes.
    if (! z_mt_n.option_b(z_p.server_name_s + "_" + z_p.system_s + ".I")) {
        rc = 9;
        err9_v();
        return 0;
    }
    string path_info_s = z_p.environment_s("PATH_INFO");
    if (null == path_info_s) {
        path_info_s = "";
    }
    if (z_p.e2s_b(path_info_s, "")) {
        path_info_s = z_p.environment_s("FILEPATH_INFO");
        if (null == path_info_s) {
            path_info_s = "";
        }
    }
    if (z_p.e2s_b(path_info_s, "")) {
        if (1 < z_p.count_s_i(z_p.s_arg_a)) {
            path_info_s = z_p.at_s(z_p.s_arg_a, 1);
        }
    }
    if (! z_p.e2s_b(path_info_s, "")) {
        // CGI
        z_mt_n.cgi_n = new ii_cgi_l(z_n, z_mt_n);
        if (! z_mt_n.cgi_n.begin_b(path_info_s)) {
            fin_v();
            return 0;
        }
    }
}

z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
z_mt_n.program_c = 'T';

// In CGI mode begin_b has already taken the language from the path.
if (0 == z_p.sw_cgi) {
    if (0 < z_p.count_s_i(z_p.s_arg_a)) {
        z_p.lang_s = z_p.lang_system_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 0));
    }
}
// Positional arguments: 1 connect timeout, 2 SQL timeout, 3 REAL or TEST (anything else becomes
// TEST), 4 system, 6 hour, 7 minute, 8 job code, 9 option, 10 client.
if (1 < z_p.count_s_i(z_p.s_arg_a)) {
    z_p.timeout_connect = z_p.to_int_check(z_p.at_s(z_p.s_arg_a, 1), '+', 30, 0);
}
if (2 < z_p.count_s_i(z_p.s_arg_a)) {
    z_p.timeout_sql = z_p.to_int_check(z_p.at_s(z_p.s_arg_a, 2), '+', 600, 0);
}
if (3 < z_p.count_s_i(z_p.s_arg_a)) {
    z_p.test_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 3));
}
if (! z_p.e2s_b(z_p.test_s, "REAL")) {
    z_p.test_s = "TEST";
}
if (4 < z_p.count_s_i(z_p.s_arg_a)) {
    z_p.system_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 4));
}
string option_s = z_p.server_name_s + "_" + z_p.system_s + ".I";
if (0 == z_p.sw_cgi) {
    if (! z_mt_n.option_b(option_s)) {
        rc = 9;
        err9_v();
        return 0;
    }
}

if (6 < z_p.count_s_i(z_p.s_arg_a)) {
    z_p.hh_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 6));
}
if (7 < z_p.count_s_i(z_p.s_arg_a)) {
    z_p.mm_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 7));
}
if (8 < z_p.count_s_i(z_p.s_arg_a)) {
    // "/" looks up the job for the given hour and minute. Exactly one row must match, and its
    // value replaces argument 8. TEST mode accepts rows marked ' ' or 'TEST'; REAL mode accepts
    // only ' '.
    if (z_p.e2s_b(z_p.at_s(z_p.s_arg_a, 8), "/")) {
        work_s = "SELECT " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s + "SYSTEM_MENU1" + z_mt_n.db_n.c_s + "SYSTEM_MENU2" + z_mt_n.db_n.cr_s +
        " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE" +
        " WHERE SYSTEM_HH='" + sql_s(z_p.hh_s) + "'" +
        " AND  SYSTEM_MIN='" + sql_s(z_p.mm_s) + "'" +
        " AND SYSTEM_TEST IN(' '" + (z_p.e2s_b(z_p.test_s, "TEST") ? ",'TEST')" : ")") +
        " AND Z_CANCEL=' '";
        if (0 != z_mt_n.sql_n.sql_dbo_zzzz2(s_time_a, work_s)) {
            z_p.job_s = "????????";
            err_v();
            return 0;
        }
        if (1 != z_p.db_record_cnt) {
            z_p.job_s = "????????";
            z_p.err_s = "TIME (" + z_p.hh_s + ":" + z_p.mm_s + ") Error";
            err_v();
            return 0;
        }
        z_p.set_s_v(z_p.s_arg_a, 8, z_p.at_s(s_time_a, 0));
    }
    // Codes shorter than four characters are left-padded with 'Z', so "ab" gives "ZZAB". Parts
    // beyond the code's length keep their defaults. "ABCD5001" gives ABCD, 50 and 01 with no step,
    // so every step above '00' is selected.
    i = z_p.length(z_p.at_s(z_p.s_arg_a, 8));
    if (4 <= i) {
        menu0_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 0, 4));
    }
    else if (3 == i) {
        menu0_s = "Z" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, 8));
    }
    else if (2 == i) {
        menu0_s = "ZZ" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, 8));
    }
    else if (1 == i) {
        menu0_s = "ZZZ" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, 8));
    }
    if (6 <= i) {
        menu1_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 4, 2));
    }
    if (8 <= i) {
        menu2_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 6, 2));
    }
    if (10 <= i) {
        menu3_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 8), 8, 2));
        sw_menu3_b = true;
    }
    z_mt_n.jobg_job_s = z_p.at_s(z_p.s_arg_a, 8);
}
if (9 < z_p.count_s_i(z_p.s_arg_a)) {
    opt_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 9));
}
// The first character is dropped; the rest names the client for the notice and for the trace file.
if (10 < z_p.count_s_i(z_p.s_arg_a) && ! z_p.e3s_b(z_p.at_s(z_p.s_arg_a, 10), "-", "--")) {
    client_s = z_p.upper_s(z_p.substring2_s(z_p.at_s(z_p.s_arg_a, 10), 1));
    z_p.trace_file_s = "_TRACE_" + client_s + ".TXT";
}

if (0 == z_p.sw_cgi) {
    z_p.job_s = jobg_s = menu0_s + menu1_s + menu2_s + menu3_s;
    time_job_s = z_p.hh_s + "-" + z_p.mm_s;
}
else {
    // job_b guarantees characters 4-5 are "80", so this split always passes the menu1 check and
    // always names a step.
    menu0_s = z_p.substring3_s(z_p.job_s, 0, 4);
    menu1_s = z_p.substring3_s(z_p.job_s, 4, 2);
    menu2_s = z_p.substring3_s(z_p.job_s, 6, 2);
    menu3_s = z_p.substring3_s(z_p.job_s, 8, 2);
    sw_menu3_b = true;
    opt_s = z_p.e2s_b(z_p.test_s, "TEST") ? "TRACE" : "ONE";
}

if (! z_mt_n.program_p.read_etc_b()) {
    rc = 9;
    err9_v();
    return 0;
}

if (z_p.e2s_b(opt_s, "TRACE") || z_p.e2s_b(z_p.test_s, "TEST")) {
    z_p.sw_trace_s = "1";
    z_mt_n.trace_v(0, "TIME_TRACE(" + z_p.job_s + ")");
}

// ">" turns the step condition into ">=", which selects the given step and all later ones; ""
// selects that step only.
if (z_p.e3s_b(opt_s, "ALL", "AT")) {
    step_s = ">";
}
else if (z_p.e3s_b(opt_s, "ONE", "TRACE")) {
    step_s = "";
}
else if (z_p.e3s_b(opt_s, "TIME", "RUN")) {
    z_p.err_s = "STATUS(" + opt_s + ") Error";
    step_s = "*";
    err_v();
    return 0;
}
else {
    z_p.err_s = z_p.e2s_b(opt_s, "START_TIME") ? "[START TIME < NOW+2]" : "OPTION(" + opt_s + ") Error";
    err_v();
    return 0;
}

// The default "??" also fails here, since '?' sorts below '5'.
if (z_p.at_s_c(menu1_s, 0) < '5') {
    z_p.err_s = "menu1<'50'";
    err_v();
    return 0;
}

// TRACE drops the SYSTEM_TEST filter; otherwise TEST accepts ' ', TEST and REAL rows, and REAL
// accepts only ' '.
work_s = "SELECT SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY" +
" FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE" +
" WHERE SYSTEM_LANG='" + sql_s(z_p.lang_s) + "'" +
" AND SYSTEM_MENU0='" + sql_s(menu0_s) + "'" +
" AND  SYSTEM_MENU1='" + sql_s(menu1_s) + "'" +
" AND SYSTEM_MENU2='" + sql_s(menu2_s) + "'" +
" AND SYSTEM_MENU3" + z_p.DUMMY_S + (sw_menu3_b ? step_s + "='" + sql_s(menu3_s) + "' " : ">'00'") + z_p.DUMMY_S +
(z_p.e2s_b(opt_s, "TRACE") ? "" : " AND SYSTEM_TEST IN(' '" + z_p.DUMMY_S + (z_p.e2s_b(z_p.test_s, "TEST") ? ",'TEST','REAL')" : ")")) + z_p.DUMMY_S +
" AND Z_CANCEL=' '";

if (0 != z_mt_n.sql_n.sql_dbo_zzzz2(s_menu_a, work_s)) {
    err_v();
    return 0;
}

if (0 == z_p.db_record_cnt) {
    z_p.err_s = "JOB NOT FOUND(" + z_p.job_s + ")";
    err_v();
    return 0;
}

for (i = 0; z_p.count_s_i(s_menu_a) > i; i += 3) {
    z_mt_n.begin_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);
    z_mt_n.program_list_n.del_last_v();
    z_mt_n.program_list_n.add_last_v();
    z_p.real_test_s = z_p.test_s;
    z_p.job_s = menu0_s + menu1_s + menu2_s + z_p.at_s(s_menu_a, i);
    z_p.job_name_s = z_p.at_s(s_menu_a, i + 1);
    // In CGI mode each step checks the password, and a failure skips the remaining steps while the
    // page is still finished.
    if (1 == z_p.sw_cgi) {
        z_p.menu_security_s = z_p.at_s(s_menu_a, i + 2);
        z_mt_n.cgi_n.password_v();
        if (! z_p.cgi_password_b) {
            break;
        }
    } else {
        // Update
        if (z_p.e2s_b(z_mt_n.jobg_begin_job_s, "")) {
            z_mt_n.jobg_begin_job_s = z_p.job_s;
            z_mt_n.jobg_begin_menu_s = z_p.job_name_s;
        }
        z_mt_n.update_time("RUN", "");
        if (first_b) {
            first_b = false;
            z_mt_n.time_send_v("", z_mt_n.jobg_job_s, "BEGIN", opt_s);
        }
        z_mt_n.insert_time_log("", z_p.job_s, "START", z_p.job_name_s);
    }
    if (! z_mt_n.read_program_b()) {
        err_v();
        return 0;
    }
    if (! z_mt_n.program_p.fetch_b()) {
        err_v();
        return 0;
    }
    if (0 != z_mt_n.program_p.section("BEGIN", z_mt_n.program_p.BEGIN_0)) {
        err_v();
        return 0;
    }
    z_mt_n.use_job(1);
    if (0 == z_p.sw_cgi) {
        z_mt_n.insert_time_log(z_mt_n.begin_time_s, z_p.job_s, "STOP", z_p.job_name_s);
        // Batch runs stop after the first step unless the option is ALL or AT; CGI runs continue
        // until the rows run out.
        if (! z_p.e3s_b(opt_s, "ALL", "AT")) {
            break;
        }
    }
    z_mt_n.read_write_all_close_v();
}
z_mt_n.program_list_n.del_last_v();

if (0 == z_p.sw_cgi) {
    // Restores the full group code for the END notice.
    z_p.job_s = jobg_s;
    z_mt_n.end_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);
    z_mt_n.update_time("", "");
    z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s, z_p.job_s, "END", opt_s);
    z_p.err_s = "";
} else {
    if (z_p.e4s_b(z_p.menu_security_s, "J", "P", "A")) {
        z_mt_n.cgi_n.form_v("");
    }
}
fin_v();
return 0;
}

/// <summary>
/// Doubles single quotes so values can sit inside '...' literals; null is returned unchanged.
/// </summary>
static string sql_s(string s_si)
{
return null == s_si ? s_si : s_si.Replace("'", "''");
}

static void err_v()
{
z_mt_n.end_time_s = z_p.date_time_s(z_p.date_time_now_s(), 0);
w_err_s = z_p.set_form_length_s(z_p.err_s + " " + z_p.err2_s + " " + z_p.err3_s, 200);
z_mt_n.update_time("ERROR", w_err_s);
end_s = net_send_s = "ERROR";
z_mt_n.trace_v(1, "*?(ERROR)?*" + w_err_s);
z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s, z_p.job_s, "ERROR", w_err_s);
fin_v();
}

/// <summary>
/// The notice replaces &gt; &lt; | &amp; with '?', is cut to 120 characters and is sent only when
/// os_c is 'W'.
/// </summary>
static void fin_v()
{
if (! z_p.e2s_b(client_s, "")) {
    if (! z_p.e2s_b(end_s, "ERROR")) {
        z_p.err_s = z_p.err2_s = z_p.err3_s = "";
    }
    work_s = "MSG * /SERVER:" + client_s + " /TIME:0 (I) " + net_send_s + " " + z_p.server_name_s + "/" + z_p.system_s + " " + time_job_s + "/" + z_p.job_s + " " + w_err_s;
    work_s = z_p.replace_c_s(z_p.replace_c_s(z_p.replace_c_s(z_p.replace_c_s(work_s, '>', '?'), '<', '?'), '|', '?'), '&', '?');
    if (120 < z_p.length(work_s)) {
        work_s = z_p.substring3_s(work_s, 0, 120);
    }
    if ('W' == z_p.os_c)
        z_p.command(work_s);
}
err99_v();
}

/// <summary>
/// Used for setup failures, before any job tracking; it skips the time-table update and the client
/// notice.
/// </summary>
static void err9_v()
{
w_err_s = z_p.set_form_length_s(z_p.err_s + " " + z_p.err2_s + " " + z_p.err3_s, 200);
err99_v();
}

static void err99_v()
{
if (0 != rc) {
    z_p.log_file_v(0, "ERROR(" + z_p.job_s + ")" + w_err_s, "ERROR_" + z_p.job_s + ".TXT");
}
fine_v();
}

/// <summary>
/// Closes the CGI page if one was started; otherwise does nothing.
/// </summary>
static void fine_v()
{
if (null != z_mt_n.cgi_n) {
    z_mt_n.cgi_n.end_v();
}
}

}
