using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

// the TIME program on the sample system SAMPLE (rows: 005_I32MENUW4/src/ii_all/sql/sample_time.sql).
// Job groups run as cron starts them; the web form through lighttpd (I32TIMEU4/cgi, started by .ci/run).
public class TimeTests : IDisposable {
    const string TMP_S = "/home/I/I.SAMPLE/TMP_REAL/";
    ii_z_mt_l mt;

    // the setup's option file (SqlTests.option_s) where TIME reads it: /home/I/I.SAMPLE/BIN/<SERVER>_SAMPLE.I (README)
    static void option_v(string db_soft_s, string password_real_s) {
        ii_z_l z = new ii_z_l("TIME", new string[0]);
        z.system_s = "SAMPLE";
        Directory.CreateDirectory(z.get_bin_path_s());
        Directory.CreateDirectory(TMP_S);
        File.Copy("/home/I/BIN/" + SqlTests.option_s(db_soft_s, "localhost", password_real_s), z.get_bin_path_s() + z.server_name_s + "_SAMPLE.I", true);
    }
    void start_v(string db_soft_s) {
        option_v(db_soft_s, "SampleReal1");
        mt = SqlTests.open(db_soft_s);
    }
    string t_s(string table_s) { return mt.sql_n.m_real_dbo_zzzzzz_s() + "_I_" + table_s + "_TABLE"; }
    object[] rows(string sql_s) {
        Assert.Equal(0, mt.sql_n.sql_dbo_zzzz1(sql_s));
        return mt.sql_n.s_sql_a.ToArray();
    }
    public void Dispose() {
        string use_s = " SET SYSTEM_USE_DATE17=' ',SYSTEM_USE_COMPUTER=' ' WHERE SYSTEM_PERSON='CGIUSER'";
        foreach (string s in new[] { "UPDATE " + t_s("TIME") + " SET SYSTEM_REAL_STATUS=' ',SYSTEM_REAL_BEGIN_TIME=' ',SYSTEM_REAL_BEGIN_JOB=' ',SYSTEM_REAL_BEGIN_MENU=' '," +
            "SYSTEM_REAL_END_TIME=' ',SYSTEM_REAL_END_JOB=' ',SYSTEM_REAL_END_MENU=' ',SYSTEM_REAL_MESSAGE=' ' WHERE SYSTEM_HH='01'",
            "DELETE FROM " + t_s("TIME_LOG") + " WHERE SYSTEM_HH='01'", "DELETE FROM " + t_s("ERROR") + " WHERE SYSTEM_JOB='CGI'",
            "DELETE FROM " + t_s("USE") + " WHERE SYSTEM_JOB LIKE 'TIME5%' OR SYSTEM_JOB LIKE 'CGIA8%'",
            "UPDATE " + t_s("SECURITY") + use_s, "UPDATE " + t_s("SECURITY_J") + use_s })
            Assert.Equal(0, mt.sql_n.sql_dbo_zzzz1(s));
    }

    // the command as cron starts it; gives the UDP notices it sent to port 65499
    static List<string> time_a(string hh_mm_job_s) {
        List<string> a = new List<string>();
        using (UdpClient udp_n = new UdpClient(new IPEndPoint(IPAddress.Any, 65499))) {
            Process p = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "I32TIMEU4.exe") +
                " JA 30 600 REAL SAMPLE - " + hh_mm_job_s) { UseShellExecute = false });
            Assert.True(p.WaitForExit(60000));
            IPEndPoint ep_n = null;
            while (0 < udp_n.Available) a.Add(Encoding.UTF8.GetString(udp_n.Receive(ref ep_n)));
        }
        return a;
    }
    // GET (form_s null) or POST of the form to the web server
    static string web_s(string path_s, string form_s) {
        using (WebClient w = new WebClient { Encoding = Encoding.UTF8, Proxy = null }) {
            if (null == form_s) return w.DownloadString("http://127.0.0.1:8032/" + path_s);
            w.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            return w.UploadString("http://127.0.0.1:8032/" + path_s, form_s);
        }
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void GroupOfTheTimeTableRunsItsJobs(string db_soft_s) {
        start_v(db_soft_s);
        File.Delete(TMP_S + "TIME5000.TXT");
        List<string> udp_a = time_a("01 30 /");
        Assert.Equal("1\n2\n", File.ReadAllText(TMP_S + "TIME5000.TXT"));
        object[] t = rows("SELECT SYSTEM_REAL_STATUS,SYSTEM_REAL_BEGIN_JOB,SYSTEM_REAL_END_JOB,SYSTEM_REAL_END_MENU,SYSTEM_REAL_BEGIN_TIME,SYSTEM_REAL_END_TIME FROM " + t_s("TIME") + " WHERE SYSTEM_HH='01' AND SYSTEM_MIN='30'");
        Assert.Equal(new object[] { "", "TIME500001", "TIME5000", "add 2" }, new ArraySegment<object>(t, 0, 4));
        Assert.True(17 == ((string)t[4]).Length && 0 < string.CompareOrdinal((string)t[5], (string)t[4]));
        Assert.Equal(new object[] { "TIME5000", "BEGIN", "TIME500001", "START", "TIME500001", "STOP", "TIME500002", "START", "TIME500002", "STOP", "TIME5000", "END" },
            rows("SELECT SYSTEM_JOB,SYSTEM_MARK FROM " + t_s("TIME_LOG") + " WHERE SYSTEM_HH='01' AND SYSTEM_MIN='30' ORDER BY SYSTEM_COUNT"));
        Assert.Equal(new object[] { "TIME500001", "1", "TIME500002", "1" }, rows("SELECT SYSTEM_JOB,SYSTEM_USE FROM " + t_s("USE") + " WHERE SYSTEM_JOB LIKE 'TIME50%' ORDER BY 1"));
        Assert.Equal(2, udp_a.Count);
        Assert.Contains("JAREALSAMPLE  TIME500001", udp_a[0]);
        Assert.Contains("JAREALSAMPLE  TIME5000  ", udp_a[1]);
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void JobUnderMenu1_50IsRefused(string db_soft_s) {
        start_v(db_soft_s);
        List<string> udp_a = time_a("01 31 TIME4000");
        Assert.Equal(new object[] { "ERROR", "menu1<'50'" }, rows("SELECT SYSTEM_REAL_STATUS,SYSTEM_REAL_MESSAGE FROM " + t_s("TIME") + " WHERE SYSTEM_HH='01' AND SYSTEM_MIN='31'"));
        Assert.Contains("TIME4000   (TIME) ", Assert.Single(udp_a));
        Assert.Contains("menu1<'50'", udp_a[0]);
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void ErrorInAJobStopsItsGroup(string db_soft_s) {
        start_v(db_soft_s);
        List<string> udp_a = time_a("01 31 /");
        Assert.Equal(new object[] { "ERROR", "TIME510001", "not numeric \"x\"" },
            rows("SELECT SYSTEM_REAL_STATUS,SYSTEM_REAL_END_JOB,SYSTEM_REAL_MESSAGE FROM " + t_s("TIME") + " WHERE SYSTEM_HH='01' AND SYSTEM_MIN='31'"));
        Assert.Equal(new object[] { "BEGIN", "START", "ERROR" }, rows("SELECT SYSTEM_MARK FROM " + t_s("TIME_LOG") + " WHERE SYSTEM_HH='01' AND SYSTEM_MIN='31' ORDER BY SYSTEM_COUNT"));
        Assert.Contains("not numeric \"x\"", udp_a[1]);
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void RunWithoutItsDatabaseWritesTheJobsErrorFile(string db_soft_s) {
        start_v(db_soft_s);
        option_v(db_soft_s, "SampleWrong");
        File.Delete(TMP_S + "ERROR_TIME500001.TXT");
        Assert.Empty(time_a("01 30 TIME500001"));
        Assert.Contains("ERROR(TIME500001)", File.ReadAllText(TMP_S + "ERROR_TIME500001.TXT"));
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void WebFormRunsTheJobWithItsValues(string db_soft_s) {
        start_v(db_soft_s);
        string form_s = "name=%E5%B1%B1%E7%94%B0&qty=3&price=250";
        string get_s = web_s("real_ja_CGIA800001.cgi?" + form_s, null);
        Assert.Contains("<meta charset=\"UTF-8\">", get_s);
        Assert.Contains("山田\t750\n", get_s);
        Assert.Equal(get_s, web_s("real_ja_CGIA800001.cgi", form_s));
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void WebFormOfSecurityPChecksPersonAndPassword(string db_soft_s) {
        start_v(db_soft_s);
        foreach (string form_s in new[] { null, "_job=cgia800002&_person=cgiuser&_password=wrong" }) {
            string s = web_s("real_ja_CGIA800002.cgi", form_s);
            Assert.Contains("*ERROR* PERSON OR PASSWORD", s);
            Assert.Contains("<input type=\"password\" name=\"_password\"", s);
            Assert.DoesNotContain("CGIUSER", s);
        }
        string count_s = "SELECT SYSTEM_ERROR_COUNT FROM " + t_s("SECURITY") + " WHERE SYSTEM_PERSON='CGIUSER'";
        Assert.Equal(new object[] { "1" }, rows(count_s)); // the wrong password counts towards the lockout
        string ok_s = web_s("real_ja_CGIA800002.cgi", "_job=cgia800002&_person=cgiuser&_password=secret2");
        Assert.DoesNotContain("*ERROR*", ok_s);
        Assert.Contains("CGIUSER\n", ok_s);
        Assert.Equal(new object[] { "0" }, rows(count_s));
        Assert.Contains("<form action=\"real_ja_CGIA800002.cgi\" method=\"post\">", ok_s);
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void WebJobOfWXYOrBadPathIsRefused(string db_soft_s) {
        start_v(db_soft_s);
        Assert.Contains("PATH_INFO(not found job)", web_s("real_ja_YAAA800001.cgi", null));
        Assert.Contains("PATH_INFO(real_/test_)", web_s("demo_ja_CGIA800001.cgi", null));
    }
}
