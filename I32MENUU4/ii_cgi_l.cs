/*
 * Turns a CGI request into job settings and writes the HTML page around the job's output. begin_b
 * checks the PATH_INFO layout, sets the mode, language and job code, then reads GET or POST data
 * and passes each decoded pair to common_set_data_n. Progress through the page is kept in the
 * shared sw_cgi: 0 means nothing written, 1 the head is written, 2 the body is open, 3 the page is
 * closed. This lets body_v, end_v, error_v, abort_v and form_v be called in any order without
 * repeating tags.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;

public class ii_cgi_l {

private ii_z_l cgi_z_p = null;
private ii_z_mt_l cgi_z_mt_p = null;

public void console_write_v(string si)
{
Console.WriteLine(si);
}

/// <summary>
/// Index just past the last '/' in PATH_INFO; form_v reuses it so the form posts back to the same
/// script name.
/// </summary>
int begin = 0;
bool form_b = false;

public ii_cgi_l(ii_z_l z_ni, ii_z_mt_l cgi_z_mt_pi)
{
cgi_z_p = z_ni;
cgi_z_mt_p = cgi_z_mt_pi;
}

public bool begin_b(string s_si)
{
cgi_z_p.cgi_info_s = s_si;

// PATH_INFO
//     /real_ja_<job>.cgi
//     /real_ja_<job>.cgi/<name>=<value>
//     /real_ja_<job>.cgi/<name1>=<value1>&<name2>=<value2>

begin = cgi_z_p.last_index2c_i(s_si, '/');
begin++;
// For "/real_ja_ABCD801234.cgi", begin points at 'r' and j at the last '.', so mode is read at
// begin, language at begin+5, '_' at begin+7 and the ten-character job at begin+8, ending just
// before j.
int j = cgi_z_p.last_index2c_i(s_si, '.');
if (0 == cgi_z_p.sw_cgi) {
    // <FORM ACTION=SCRIPT_NAME[PATH_INFO]>
    cgi_z_p.sw_cgi = 1;
    cgi_z_p.person_s = "CGI";
    // An auto-flushing writer sends each line as it is printed, so a page cut short by an error
    // still shows its earlier output.
    var stream = new StreamWriter(Console.OpenStandardOutput());
    stream.AutoFlush = true;
    Console.SetOut(stream);
    console_write_v("Content-Type: text/html;");
    console_write_v("");
    // The lang attribute uses the two language letters, lowercased, when the path is long enough
    // to hold them, else "ja".
    console_write_v("<!DOCTYPE html><html lang=\"" +
    (cgi_z_p.length(s_si) > begin + 7 ? WebUtility.HtmlEncode(cgi_z_p.lower_s(cgi_z_p.substring3_s(s_si, begin + 5, 2))) : "ja") +
    "\"><head><meta charset=\"UTF-8\">");
console_write_v("<style type=\"text/css\"><!--");
console_write_v(".bold,.BOLD{font-weight:bold}");
console_write_v(".black,.BLACK{color:white;background:black}");
console_write_v(".silver,.SILVER{color:black;background:silver}");
console_write_v(".gray,.GRAY{color:white;background:gray}");
console_write_v(".white,.WHITE{color:black;background:white}");
console_write_v(".maroon,.MAROON{color:white;background:maroon}");
console_write_v(".red,.RED{color:white;background:red}");
console_write_v(".purple,PURPLE{color:white;background:purple}");
console_write_v(".fuchsia,.FUCHSIA{color:black;background:fuchsia}");
console_write_v(".green,.GREEN{color:white;background:green}");
console_write_v(".lime,.LIME{color:black;background:lime}");
console_write_v(".olive,.OLIVE{color:white;background:olive}");
console_write_v(".yellow,.YELLOW{color:black;background:yellow}");
console_write_v(".navy,.NAVY{color:white;background:navy}");
console_write_v(".blue,.BLUE{color:white;background:blue}");
console_write_v(".teal,.TEAL{color:white;background:teal}");
console_write_v(".aqua,.AQUA{color:black;background:aqua}");
console_write_v("--></style>");
}
string err_s = "???";
cgi_z_p.person_s = " (CGI)";
// The loop runs once and serves as a block: each failed check breaks out with its reason in err_s,
// which abort_v reports after the loop.
for (;;) {
    if (-1 == j) {
        break;
    }
    // The ten-character job must fit between begin+8 and the '.', so begin+18 may not pass j.
    if (begin + 18 > j) {
        err_s = "length(over 18)";
        break;
    }
    cgi_z_p.cgi_info_begin_s = cgi_z_p.substring3_s(s_si, 0, begin + 8);
    cgi_z_p.cgi_info_job_s = cgi_z_p.upper_s(cgi_z_p.substring3_s(s_si, begin + 8, 10));
    cgi_z_p.cgi_info_end_s = cgi_z_p.substring2_s(s_si, j);
    if (cgi_z_p.e2s_b("real_", cgi_z_p.substring3_s(cgi_z_p.cgi_info_begin_s, begin, 5))) {
        cgi_z_p.test_s = "REAL";
    }
    else if (cgi_z_p.e2s_b("test_", cgi_z_p.substring3_s(cgi_z_p.cgi_info_begin_s, begin, 5))) {
        cgi_z_p.test_s = "TEST";
    }
    else {
        err_s = "real_/test_";
        break;
    }
    if ('_' != cgi_z_p.at_s_c(cgi_z_p.cgi_info_begin_s, begin + 7)) {
        err_s = "not(_,8)";
        break;
    }
    cgi_z_p.lang_s = cgi_z_p.upper_s(cgi_z_p.substring3_s(cgi_z_p.cgi_info_begin_s, begin + 5, 2));

    if (! this.job_b(cgi_z_p.cgi_info_job_s)) {
        err_s = "not found job";
        break;
    }

    // Method: GET or POST
    string str_s = "";
    string s = cgi_z_p.environment_s("REQUEST_METHOD");
    if (null == s) {
        s = "";
    }
    // Any method other than GET, including a missing one, is treated as POST and reads
    // CONTENT_LENGTH characters from standard input; a missing length leaves the data empty.
    if (cgi_z_p.e2s_b(s, "GET")) { // GET
        str_s = cgi_z_p.environment_s("QUERY_STRING");
        if (null == str_s) {
            str_s = "";
        }
    }
    else {
        string s1 = cgi_z_p.environment_s("CONTENT_LENGTH");
        if (null == s1) {
            s1 = "";
        }
        if (! cgi_z_p.e2s_b(s1, "")) {
            int s2 = cgi_z_p.to_int1s_i(s1);
            try {
                for (int i = 0; i < s2; ++i) {
                    str_s += (char)Console.Read();
                }
            }
            catch (Exception) {}
        }
    }

    if (! cgi_z_p.e2s_b(str_s, "")) {
        string [] post_sxi = cgi_z_p.split_sx(str_s, '&');
        ii_zz_l name_ss = new ii_zz_l();
        ii_zz_l value_ss = new ii_zz_l();
        bool y_b = true;
        // A pair that fails to split or decode stops the loop and makes begin_b return false; a
        // rejected setting only clears y_b, and the remaining pairs are still applied.
        for (int i = 0; i < cgi_z_p.count_sx_i(post_sxi); ++i) {
            if (! cgi_z_mt_p.name_value_b(name_ss, value_ss, post_sxi[i])) {
                abort_v("NAME=VALUE[" + post_sxi[i] + "]");
                y_b = false;
                break;
            }
            if (! decode_b(name_ss, name_ss.s)) {
                // %xx
                abort_v("ENCODE NAME[" + post_sxi[i] + "]");
                y_b = false;
                break;
            }
            if (! decode_b(value_ss, value_ss.s)) {
                // %xx
                abort_v("ENCODE VALUE[" + post_sxi[i] + "]");
                y_b = false;
                break;
            }
            // A decoded name without '=' is one setting and is upper-cased before dispatch; a name
            // holding '=' carries its own comma list, handled below without upper-casing.
            if (-1 == cgi_z_p.index2c_i(name_ss.s, '=')) {
                // not @NAME=@VALUE
                if (! common_set_data_n(cgi_z_p.upper_s(name_ss.s), value_ss.s)) {
                    // DATA
                    y_b = false;
                }
                continue;
            }

            // # @NAME1=@VALUE1,@NAME2=@VALUE2,@NAME3=@VALUE3

            string [] name_dec_si_sx = cgi_z_p.split_sx(name_ss.s, ',');
            for (int j1 = 0; j1 < cgi_z_p.count_sx_i(name_dec_si_sx); ++j1) {
                cgi_z_mt_p.name_value_b(name_ss, value_ss, name_dec_si_sx[j1]);
                if (! common_set_data_n(name_ss.s, value_ss.s)) {
                    y_b = false;
                }
            }
        }
        return y_b;
    }
    return true;
}
abort_v("PATH_INFO(" + err_s + ")");
return false;
}

/// <summary>
/// Reserved names are handled here and all others go to cgi_z_mt_p. Only a #_JOB value that fails
/// job_b returns false, after abort_v reports it.
/// </summary>
private bool common_set_data_n(string name_si, string value_si)
{
if (cgi_z_p.e2s_b(name_si, "#_JOB")) {
    // #_JOB=@JOB_s
    value_si = cgi_z_p.upper_s(value_si);
    if (! job_b(value_si)) {
        abort_v("_JOB[" + value_si + "]");
        return false;
    }
    cgi_z_p.job_cgi_s = cgi_z_p.job_s = value_si;
}
else if (cgi_z_p.e2s_b(name_si, "#_PERSON")) {
    // #_PERSON=@PERSON_s
    cgi_z_p.person_cgi_s = value_si;
}
else if (cgi_z_p.e2s_b(name_si, "#_PASSWORD")) {
    // #_PASSWORD=@PASSWORD_s
    cgi_z_p.password_cgi_s = value_si;
}
else {
    // #_@NAME_s=@VALUE_s
    cgi_z_mt_p.common_set_data_n(name_si, value_si);
}
return true;
}

/// <summary>
/// Accepts a ten-character code: four letters A-Z not starting with W, X or Y, then "80", then four
/// digits. "ABCD801234" passes; "WBCD801234" and "ABCD701234" fail. Lowercase is rejected, so
/// callers upper-case first. On success the code is stored in job_s and job_cgi_s.
/// </summary>
public bool job_b(string s_si)
{
int i = 0;
if (10 != cgi_z_p.length(s_si))
    return false;
if ('V' < cgi_z_p.at_s_c(s_si, 0) && 'Z' > cgi_z_p.at_s_c(s_si, 0))
    return false;
for (i = 0; i < 4; i++)
    if ('A' > cgi_z_p.at_s_c(s_si, i) || 'Z' < cgi_z_p.at_s_c(s_si, i))
        return false;

if ('8' != cgi_z_p.at_s_c(s_si, 4) || '0' != cgi_z_p.at_s_c(s_si, 5))
    return false;

for (i = 6; i < 10; i++)
    if ('0' > cgi_z_p.at_s_c(s_si, i) || '9' < cgi_z_p.at_s_c(s_si, i))
        return false;

cgi_z_p.job_cgi_s = cgi_z_p.job_s = s_si;
return true;
}

/// <summary>
/// "%hh" becomes byte hh, '+' a space and any other character its low byte; the bytes are then read
/// as UTF-8 and trimmed. "a%2Bb+c" gives "a+b c". Returns false only when a '%' has fewer than two
/// characters after it.
/// </summary>
private bool decode_b(ii_zz_l s_ni, string s_si)
{
int i;
Encoding enc = Encoding.GetEncoding("UTF-8");
ArrayList ss = new ArrayList();
for (i = 0; i < cgi_z_p.length(s_si); ) {
    if ('%' == cgi_z_p.at_s_c(s_si, i)) {
        // i first jumps past "%hh", so i <= length confirms both hex digits exist before they are
        // read at i-2.
        i += 3;
        if (i <= cgi_z_p.length(s_si))
            cgi_z_p.add_b(ss, (byte)cgi_z_p.to_int2s_i(cgi_z_p.substring3_s(s_si, i - 2, 2), 16));
        else
            return false;
    } else {
        cgi_z_p.add_b(ss, (byte)('+' != cgi_z_p.at_s_c(s_si, i) ? cgi_z_p.at_s_c(s_si, i) : ' '));
        i++;
    }
}
byte [] data = new byte[cgi_z_p.count_b_i(ss)];
for (i = 0; i < cgi_z_p.count_b_i(ss); i++)
    data[i] = cgi_z_p.at_b(ss, i);
s_ni.s = cgi_z_p.trim_s(enc.GetString(data));
return true;
}

/// <summary>
/// body_v and end_v both call this, so non-REAL pages carry the banner at top and bottom.
/// </summary>
public void test_v()
{
if (! cgi_z_p.e2s_b(cgi_z_p.test_s, "REAL")) {
    console_write_v("<div class=\"purple\">");
    console_write_v("*(test)*(test)*(test)*<br>");
    console_write_v("*(test)*(test)*(test)*</div>");
}
}

public void body_v()
{
if (1 == cgi_z_p.sw_cgi) {
    cgi_z_p.sw_cgi = 2;
    console_write_v("</head><body>");
    test_v();
}
}

/// <summary>
/// Calling body_v first means a run that printed nothing still gets a complete page; stage 3 stops
/// the closing tags from being written twice.
/// </summary>
public void end_v()
{
body_v();
if (2 == cgi_z_p.sw_cgi) {
    cgi_z_p.sw_cgi = 3;
    test_v();
    console_write_v("</body></html>");
}
}

public void error_v(string s_si)
{
body_v();
console_write_v("<div class=\"red\">*ERROR* " + s_si + "</div>");
}

/// <summary>
/// Unlike error_v, this HTML-encodes the message and also passes it to error_log_v.
/// </summary>
public void abort_v(string s_si)
{
body_v();
console_write_v("<div class=\"red\">");
console_write_v("********************************************************************************<br>");
console_write_v("**********************( program error )********************************************<br>");
console_write_v(WebUtility.HtmlEncode(s_si) + "<br>");
console_write_v("********************************************************************************<br>");
console_write_v("********************************************************************************</div>");
cgi_z_mt_p.error_log_v(s_si);
}

/// <summary>
/// Lets the user run the same job again; the person and password fields appear only for security J,
/// P or A.
/// </summary>
public void form_v(string s_si)
{
if (form_b) {
    return;
}
form_b = true;
body_v();
console_write_v("<form action=\"" + WebUtility.HtmlEncode(cgi_z_p.substring2_s(cgi_z_p.cgi_info_s, begin)) + "\" method=\"post\">");
console_write_v("<input type=\"hidden\" name=\"_job\" value=\"" + cgi_z_p.lower_s(cgi_z_p.job_cgi_s) + "\">");
console_write_v("<br>" + s_si);

if (cgi_z_p.e4s_b(cgi_z_p.menu_security_s, "J", "P", "A")) {
    console_write_v("<br>PERSON <input type=\"text\" name=\"_person\" size=\"8\" maxlength=\"8\"");
    console_write_v(" value=\"" + WebUtility.HtmlEncode(cgi_z_p.person_cgi_s) + "\">");
    console_write_v("PASSWORD <input type=\"password\" name=\"_password\" size=\"16\" maxlength=\"16\">");
}
else {
    console_write_v("<br><br>");
}
console_write_v("<input type=\"submit\" value=\"EXECUTION\"></form>");
}

/// <summary>
/// A failure clears cgi_password_b, which Main checks to stop running steps.
/// </summary>
public void password_v()
{
if (cgi_z_p.e4s_b(cgi_z_p.menu_security_s, "J", "P", "A")) {
    if (! cgi_z_mt_p.program_p.password_b(0)) {
        error_v("PERSON OR PASSWORD");
        cgi_z_p.cgi_password_b = false;
    }
}
}

}
