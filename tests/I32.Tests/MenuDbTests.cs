using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// the menu's database jobs in LANG mode (I32MENUU4 JA 30/600 <option file> <job> REAL ...) on the sample
// system SAMPLE (005_I32MENUW4/src/ii_all/sql), MRDB = MariaDB, P15 = PostgreSQL, SYMFOWARE = F on PostgreSQL, D3 = Firebird (jobs 3 to 5)
public class MenuDbTests : MenuForm {
    static readonly string abort_s = "/home/I/TMP/ZZZZZZ_ABORT.TXT";

    ii_z_mt_l mt { get { return menu_n.x_scroll_n.scroll_z_mt_p; } }

    // the option file that the README's setup step makes (SqlTests.option_s)
    void job_v(string db_soft_s, string job_s, params string[] arg_sx) {
        string o_s = SqlTests.option_s(db_soft_s, "localhost");
        File.Delete(abort_s);
        start_v(new[] { "JA", "30/600", o_s, job_s, "REAL", "ZZZZZZ_ABORT=NO" }.Concat(arg_sx).ToArray());
    }
    void ctrl_v(Keys k) { menu_n.key_down_v(null, new PreviewKeyDownEventArgs(k)); }
    void key_v(string s_si) {
        foreach (char c in s_si) menu_n.key_press_v(null, new KeyPressEventArgs(c));
        menu_n.key_down_v(null, new PreviewKeyDownEventArgs(Keys.Return));
        program_n = mt.program_p;
    }
    string sql_s(string sql_si) {
        string s = sql_si.Replace("?M?", mt.sql_n.m_real_dbo_zzzzzz_s()).Replace("?W?", mt.db_n.db_s("__WX", "REAL", "OUT", "ZZZZ", "ZZ", z_n.db_c));
        Assert.True(0 == (sql_si.Contains("?W?") ? mt.sql_n.sql_usr2(s, "OUT") : mt.sql_n.sql_dbo_zzzz1(s)), z_n.err_s);
        return string.Join(",", mt.sql_n.s_sql_a.ToArray());
    }

    // the rows a list program (PROGRAM=OUTPUT) shows on its page; with all_b those of every page from it, F6 to the next
    string[] rows_sx(bool all_b = false) {
        string[] a_sx = program_n.paint_list_n.pa_paint_a.Cast<ii_paint_l>().Where(p => p.y > program_n.click_data_top && p.y < program_n.click_data_bottom
            && "" != p.data_s.Trim()).Select(p => p.data_s.Trim()).ToArray();
        int page_i = program_n.page_now;
        if (all_b) ctrl_v(Keys.F6);
        return !all_b || page_i == program_n.page_now ? a_sx : a_sx.Concat(rows_sx(true)).ToArray();
    }

    // a child the menu started (mono I32MENUU4.exe JA ... <job> REAL ...): its arguments once it holds its window file
    // ($WINDOWnn$.$$$, ii_z_mt_l.window_begin_b); it is then ended and its slot freed
    [DllImport("libc")] static extern int readlink(string path_s, byte[] buf_bx, int size_i);
    static string link_s(string path_s) {
        byte[] b_bx = new byte[4096];
        int n_i = readlink(path_s, b_bx, b_bx.Length);
        return 0 < n_i ? System.Text.Encoding.UTF8.GetString(b_bx, 0, n_i) : "";
    }
    static string[] child_sx(string job_s) {
        for (int i = 0; 150 > i; i++, Thread.Sleep(100)) {
            foreach (string d in Directory.GetDirectories("/proc")) {
                string[] a_sx;
                try { a_sx = File.ReadAllText(d + "/cmdline").Split('\0'); } catch (Exception) { continue; }
                if (5 > a_sx.Length || a_sx[1] != exe_s || a_sx[5] != job_s) continue;
                string w_s;
                try { w_s = Directory.GetFiles(d + "/fd").Select(link_s).FirstOrDefault(f => f.Contains("$WINDOW")); } catch (Exception) { continue; }
                if (null == w_s) continue;
                Process.GetProcessById(int.Parse(Path.GetFileName(d))).Kill();
                Thread.Sleep(200);
                File.Delete(w_s); // the slot a killed window leaves
                return a_sx.Skip(2).Take(a_sx.Length - 3).ToArray();
            }
        }
        return null;
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void SetupMakesTheOptionFileAndABadCheckIsRefused(string db_soft_s) {
        SqlTests.option_s(db_soft_s, "localhost", "SampleReal1", true);
        job_v(db_soft_s, "SAMP010000");
        Assert.Equal("SAMPLE", z_n.system_s);
        Assert.Equal("01 Item form", item_n("M1").data_s);
        string[] f_sx = File.ReadAllText("/home/I/BIN/" + db_soft_s + "_SAMPLE.I").Split('\t');
        f_sx[10] = f_sx[10].Substring(1, 31) + f_sx[10].Substring(0, 1);
        File.WriteAllText("/home/I/BIN/BAD_SAMPLE.I", string.Join("\t", f_sx));
        File.Delete(abort_s);
        start_v("JA", "30/600", "BAD_SAMPLE.I", "SAMP010000", "REAL", "ZZZZZZ_ABORT=NO");
        Assert.Equal(z_n.SW_ABORT_9, mt.sw_err);
        Assert.StartsWith("/home/I/BIN/BAD_SAMPLE.I Error", File.ReadAllText(abort_s));
    }

    [Fact] // a bad job code in LANG mode is refused with the code's message
    public void BadJobCodeIsRefused() {
        job_v("P15", "1ABC00");
        Assert.Equal(z_n.SW_ABORT_9, mt.sw_err);
        Assert.StartsWith("MENU0(1ABC)", File.ReadAllText(abort_s));
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void MenuListsItsJobsAndLoadsTheChosenOne(string db_soft_s) {
        job_v(db_soft_s, "SAMP010000");
        Assert.Equal("01 Item form", item_n("M1").data_s);
        Assert.Equal("02 Item form (login)", item_n("M2").data_s);
        Assert.Equal("", item_n("M3").data_s);
        key_v("01");
        Assert.Equal("SAMP010001", z_n.job_s);
        Assert.NotNull(item_n("ITEM_CODE"));
    }

    [Theory, InlineData("MRDB"), InlineData("P15"), InlineData("SYMFOWARE"), InlineData("D3")]
    public void FormSelectsAddsUpdatesCancelsDeletesAndCopies(string db_soft_s) {
        job_v(db_soft_s, "SAMP010001");
        z_n.set_clipboard_v(""); // a click on the caret pastes the clipboard
        sql_s("DELETE FROM ?W?SAMPLE_ITEM_TABLE");
        sql_s("DELETE FROM ?W?SAMPLE_COPY_TABLE");
        string item_s = "SELECT ITEM_CODE,ITEM_NAME,ITEM_QTY,Z_CANCEL FROM ?W?SAMPLE_ITEM_TABLE";
        string error_s = "SELECT COUNT(*) FROM ?M?_I_ERROR_TABLE WHERE SYSTEM_JOB='SAMP010009' AND SYSTEM_ERROR LIKE 'not found menu%'";
        string errors_s = sql_s(error_s);
        key_v("A1"); key_v("Apple"); key_v("5");
        click_v("SAVE"); // absent: added
        Assert.Equal("A1,APPLE,5,", sql_s(item_s));
        click_v("ITEM_CODE");
        key_v("A1");     // selected by key
        Assert.Equal("APPLE", item_n("ITEM_NAME").data_s);
        key_v(""); key_v("7");
        click_v("SAVE"); // present: updated
        Assert.Equal("A1,APPLE,7,", sql_s(item_s));
        click_v("COPY"); // F: PostgreSQL refuses the insert step, whose subquery names the aliased (O) output table by its name
        if ("SYMFOWARE" == db_soft_s) Assert.StartsWith("42P01: invalid reference to FROM-clause entry", shown_s(2, 4));
        else Assert.Equal("A1,APPLE,7", sql_s("SELECT ITEM_CODE,ITEM_NAME,ITEM_QTY FROM ?W?SAMPLE_COPY_TABLE"));
        click_v("CANCEL");
        Assert.Equal("1", sql_s("SELECT COUNT(*) FROM ?W?SAMPLE_ITEM_TABLE WHERE Z_CANCEL<>' '"));
        click_v("ITEM_CODE");
        key_v("A1");     // a cancelled record is not selected
        Assert.Equal("", item_n("ITEM_NAME").data_s);
        click_v("DELETE");
        Assert.Equal("", sql_s(item_s));
        string use_s = "SELECT SUM(SYSTEM_USE) FROM ?M?_I_USE_TABLE WHERE SYSTEM_JOB='SAMP010001'";
        int used_i = int.Parse("0" + sql_s(use_s));
        Dispose();       // the job's end counts its use, a second use in the month adds to the row
        mt.use_job(1);
        Assert.Equal(used_i + 2, int.Parse(sql_s(use_s)));
        start_v("JA", "30/600", db_soft_s + "_SAMPLE.I", "SAMP010009", "REAL", "ZZZZZZ_ABORT=NO");
        Assert.Equal((int.Parse(errors_s) + 1).ToString(), sql_s(error_s)); // a REAL job's error
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void AnotherSchemaVersionStopsTheJob(string db_soft_s) {
        string etc_s = "UPDATE ?M?_ETC_TABLE SET SYSTEM_ETC='{0}' WHERE SYSTEM_KEY1='@' AND SYSTEM_KEY2='ZZZZZZ_VERSION1'";
        job_v(db_soft_s, "SAMP010000");
        sql_s(string.Format(etc_s, "31"));
        try {
            start_v("JA", "30/600", db_soft_s + "_SAMPLE.I", "SAMP010001", "REAL", "ZZZZZZ_ABORT=NO");
            Assert.Equal(z_n.SW_ABORT_9, mt.sw_err);
            Assert.StartsWith("@ZZZZZZ_VERSION1(31) != 32 UNMATCH", File.ReadAllText(abort_s));
        } finally {
            sql_s(string.Format(etc_s, "32"));
        }
    }

    [Theory, InlineData("MRDB"), InlineData("P15"), InlineData("D3")]
    public void LoginChecksCountsLocksAndSendsAnExpiredPersonToThePasswordChange(string db_soft_s) {
        string count_s = "SELECT SYSTEM_ERROR_COUNT FROM ?M?_I_SECURITY_TABLE WHERE SYSTEM_PERSON='USER1'";
        job_v(db_soft_s, "SAMP010002");
        try {
            Assert.Equal("PASSWORD", program_n.now_kind_s);
            key_v("USER1"); key_v("WRONG");
            Assert.Equal("PASSWORD", program_n.now_kind_s);
            Assert.Equal("1", sql_s(count_s));
            key_v("USER1"); key_v("PASS1");
            Assert.Equal("DATA", program_n.now_kind_s);
            Assert.Equal("Sample User", z_n.person_name_s);
            Assert.Equal("0", sql_s(count_s));
            sql_s("UPDATE ?M?_I_SECURITY_TABLE SET SYSTEM_ERROR_COUNT=4 WHERE SYSTEM_PERSON='USER1'");
            start_v("JA", "30/600", db_soft_s + "_SAMPLE.I", "SAMP010002", "REAL", "ZZZZZZ_ABORT=NO");
            key_v("USER1"); key_v("WRONG");
            Assert.Equal("5", sql_s(count_s));
            key_v("USER1"); key_v("PASS1"); // locked: the right password is refused too
            Assert.Equal("PASSWORD", program_n.now_kind_s);
            Assert.Contains("ZZZZZZ_ARG_PERSON=USER1", child_sx("ZZZZ010121"));
            key_v("USER2"); key_v("PASS2"); // expired
            Assert.Equal("PASSWORD", program_n.now_kind_s);
            string[] a_sx = child_sx("ZZZZ010121");
            Assert.Contains("ZZZZZZ_ARG_PERSON=USER2", a_sx);
            start_v(a_sx); // the password change: the current password, then the new one twice
            key_v("WRONG");
            Assert.Equal("wrong password", item_n("MESSAGE").data_s);
            key_v("PASS2"); key_v("NEW2"); key_v("NEW2");
            start_v("JA", "30/600", db_soft_s + "_SAMPLE.I", "SAMP010002", "REAL", "ZZZZZZ_ABORT=NO");
            key_v("USER2"); key_v("NEW2");
            Assert.Equal("DATA", program_n.now_kind_s);
        } finally {
            sql_s("UPDATE ?M?_I_SECURITY_TABLE SET SYSTEM_ERROR_COUNT=0");
            sql_s("UPDATE ?M?_I_SECURITY_TABLE SET SYSTEM_PASSWORD='xYA2+ksCo%,P[o?B',SYSTEM_PASSWORD_LIMIT_DATE='20000101' WHERE SYSTEM_PERSON='USER2'");
        }
    }

    [Theory, InlineData("MRDB"), InlineData("P15"), InlineData("D3")]
    public void HelperKeysStartTheMenuAgainWithTheJobAndTheLogin(string db_soft_s) {
        job_v(db_soft_s, "SAMP010002");
        key_v("USER1"); key_v("PASS1");
        string[] f1_sx = null, f3_sx = null, f4_sx = null;
        foreach (var k in new[] { Tuple.Create(Keys.F1, "ZZZZ010101"), Tuple.Create(Keys.F2, "SAMP0100"), Tuple.Create(Keys.F3, "ZZZZ010201"), Tuple.Create(Keys.F4, "ZZZZ010111") }) {
            menu_n.key_down_v(null, new PreviewKeyDownEventArgs(k.Item1));
            string[] a_sx = child_sx(k.Item2);
            Assert.Equal(new[] { "JA", "30/600", db_soft_s + "_SAMPLE.I", k.Item2, "REAL", "ZZZZZZ_ARG_PERSON=USER1", "ZZZZZZ_ARG_PERMISSION=ZZZZ",
                "ZZZZZZ_ARG_PERSON_NAME=Sample#SUser", "ZZZZZZ_ARG_SECURITY=PERSON" }, a_sx.Take(9).ToArray());
            Assert.StartsWith("ZZZZZZ_ARG_PASS=", a_sx[9]);
            if (null == f1_sx) f1_sx = a_sx;
            if (Keys.F3 == k.Item1) f3_sx = a_sx;
            if (Keys.F4 == k.Item1) f4_sx = a_sx;
        }
        Assert.Equal(new[] { "ZZZZZZ_ARG_BEGIN_ENTER=BEGIN_ENTER", "ZZZZZZ_ARG_JOB=SAMP010002" }, f1_sx.Skip(10).ToArray());
        start_v(f1_sx); // within the PASS token's 10 s the help job opens logged in, without the login form
        Assert.Equal("PERSON", z_n.person_security_s);
        Assert.Equal("DATA", program_n.now_kind_s);
        Assert.Equal("SAMP010002", item_n("JOB").data_s);
        Assert.Equal("Item form (login)", item_n("MENU").data_s);
        // a menu row beyond the sample's 12 and a program of more than 60 lines: SAMP010002's own rows, then SAMP010001's
        sql_s("INSERT INTO ?M?_I_MENU_TABLE(SYSTEM_LANG,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU) VALUES('JA','ZZZZ','99','99','99','Own job')");
        for (int i = 1; 60 >= i; i++) sql_s("INSERT INTO ?M?_I_PROGRAM_TABLE(SYSTEM_JOB,SYSTEM_SEQ,SYSTEM_PROGRAM) VALUES('SAMP010002'," + i + ",'* own line " + i + "')");
        try {
            start_v(f3_sx); // F3: SAMP010002 runs SAMP010001's program, its last line on the last page
            Assert.Equal("* own line 1", rows_sx()[0]);
            string[] p_sx = rows_sx(true);
            Assert.Equal(60 + int.Parse(sql_s("SELECT COUNT(*) FROM ?M?_I_PROGRAM_TABLE WHERE SYSTEM_JOB='SAMP010001'")), p_sx.Length);
            Assert.Equal("DATA=ITEM_CODE{4}", p_sx[61]);
            Assert.StartsWith("CLICK=REPLACE_ALL{?_WX?SAMPLE_COPY_TABLE}", p_sx.Last());
            ctrl_v(Keys.F5); // the page before
            Assert.Equal(p_sx[(program_n.page_max - 2) * program_n.form_max], rows_sx()[0]);
            start_v(f4_sx); // F4: every menu row
            string[] m_sx = sql_s("SELECT " + mt.db_n.cl_s + string.Join(mt.db_n.c_s, "SYSTEM_MENU0", "SYSTEM_MENU1", "SYSTEM_MENU2", "SYSTEM_MENU3", "' '", "SYSTEM_MENU")
                + mt.db_n.cr_s + " FROM ?M?_I_MENU_TABLE WHERE SYSTEM_LANG='JA' ORDER BY 1").Split(',');
            Assert.Equal(13, m_sx.Length);
            Assert.Equal(m_sx, rows_sx(true));
        } finally {
            sql_s("DELETE FROM ?M?_I_MENU_TABLE WHERE SYSTEM_MENU0='ZZZZ' AND SYSTEM_MENU1='99'");
            sql_s("DELETE FROM ?M?_I_PROGRAM_TABLE WHERE SYSTEM_JOB='SAMP010002'");
        }
    }

    [Theory, InlineData("MRDB"), InlineData("P15")] // F5/F6 page the program source that F3 shows
    public void KeysCopyPasteScrollAndPrint(string db_soft_s) {
        job_v(db_soft_s, "ZZZZ010201", "ZZZZZZ_ARG_JOB=SAMP010001"); // the program source: a list, 200 wide
        ctrl_v(Keys.Control | Keys.A);
        Assert.Contains("DATA=ITEM_CODE{4}", z_n.get_clipboard_s());
        ctrl_v(Keys.F8);
        Assert.True(0 < program_n.scroll_x_offset);
        ctrl_v(Keys.F7);
        Assert.Equal(0, program_n.scroll_x_offset);
        // Ctrl+P: the print dialog (accepted here) and PrintDocument to the default printer, cups-pdf in .ci/run
        string pdf_s = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
        DateTime t0 = DateTime.Now.AddSeconds(-1);
        Func<bool> printed_b = () => Directory.Exists(pdf_s) && Directory.GetFiles(pdf_s, "*.pdf").Any(f => File.GetLastWriteTime(f) > t0 && 0 < new FileInfo(f).Length);
        System.Windows.Forms.Timer t_n = new System.Windows.Forms.Timer { Interval = 500 };
        t_n.Tick += (o, e) => { foreach (Form f in Application.OpenForms) if (f != form_n && null != f.AcceptButton) { t_n.Stop(); f.AcceptButton.PerformClick(); return; } };
        t_n.Start();
        ctrl_v(Keys.Control | Keys.P);
        for (int i = 0; 200 > i && !printed_b(); i++) Thread.Sleep(100);
        Assert.True(printed_b());
        job_v(db_soft_s, "SAMP010001"); // Ctrl+V into the item form's first input
        z_n.set_clipboard_v("X");
        ctrl_v(Keys.Control | Keys.V);
        key_v("");
        Assert.Equal("X", item_n("ITEM_CODE").data_s);
    }
}
