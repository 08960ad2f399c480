using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

// issue 6: the menu's database jobs in LANG mode (I32MENUU4 JA 30/600 <option file> <job> REAL ...) on the sample
// system SAMPLE (005_I32MENUW4/src/ii_all/sql), MRDB = MariaDB, P15 = PostgreSQL
public class MenuDbTests : MenuForm {
    static readonly string abort_s = "/home/I/TMP/ZZZZZZ_ABORT.TXT";

    ii_z_mt_l mt { get { return menu_n.x_scroll_n.scroll_z_mt_p; } }

    // the setup mode runs I_SERVER/SET_I.TXT; its values and pwd32set_s's check value make the option file (README)
    string option_s(string db_soft_s) {
        Environment.CurrentDirectory = "/home/I/BIN";
        start_v("JA", "30/600", "I_SERVER/SET_I.TXT", "DB_SOFT=" + db_soft_s);
        ii_password_l p = z_n.password_n;
        string s = string.Join("\t", z_n.lang_system_s, z_n.server_name_s, z_n.system_s, z_n.db_soft_s, z_n.setup_s, z_n.instance_s, z_n.system_name_s,
            z_n.password_real_s, z_n.password_test_s, z_n.password_link_s, p.pwd32set_s(p.pwd64_s("", z_n.setup_s, z_n.server_name_s)));
        File.WriteAllText("/home/I/BIN/" + db_soft_s + "_SAMPLE.I", s + "\n");
        Dispose();
        return db_soft_s + "_SAMPLE.I";
    }
    void job_v(string db_soft_s, string job_s) {
        string o_s = option_s(db_soft_s);
        File.Delete(abort_s);
        start_v("JA", "30/600", o_s, job_s, "REAL", "ZZZZZZ_ABORT=NO");
    }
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

    [Theory, InlineData("MRDB"), InlineData("P15")] // job 1
    public void SetupMakesTheOptionFileAndABadCheckIsRefused(string db_soft_s) {
        job_v(db_soft_s, "SAMP010000");
        Assert.Equal("SAMPLE", z_n.system_s);
        Assert.Equal("01 Item form", item_n("M1").data_s);
        Dispose();
        string[] f_sx = File.ReadAllText("/home/I/BIN/" + db_soft_s + "_SAMPLE.I").Split('\t');
        f_sx[10] = f_sx[10].Substring(1, 31) + f_sx[10].Substring(0, 1);
        File.WriteAllText("/home/I/BIN/BAD_SAMPLE.I", string.Join("\t", f_sx));
        File.Delete(abort_s);
        start_v("JA", "30/600", "BAD_SAMPLE.I", "SAMP010000", "REAL", "ZZZZZZ_ABORT=NO");
        Assert.Equal(z_n.SW_ABORT_9, mt.sw_err);
        Assert.StartsWith("/home/I/BIN/BAD_SAMPLE.I Error", File.ReadAllText(abort_s));
    }

    [Theory, InlineData("MRDB"), InlineData("P15")] // job 2
    public void MenuListsItsJobsAndLoadsTheChosenOne(string db_soft_s) {
        job_v(db_soft_s, "SAMP010000");
        Assert.Equal("01 Item form", item_n("M1").data_s);
        Assert.Equal("02 Item form (login)", item_n("M2").data_s);
        Assert.Equal("", item_n("M3").data_s);
        key_v("01");
        Assert.Equal("SAMP010001", z_n.job_s);
        Assert.NotNull(item_n("ITEM_CODE"));
    }

    [Theory, InlineData("MRDB"), InlineData("P15")] // job 3
    public void FormSelectsAddsUpdatesCancelsDeletesAndCopies(string db_soft_s) {
        job_v(db_soft_s, "SAMP010001");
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
        click_v("COPY");
        Assert.Equal("A1,APPLE,7", sql_s("SELECT ITEM_CODE,ITEM_NAME,ITEM_QTY FROM ?W?SAMPLE_COPY_TABLE"));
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

    [Theory, InlineData("MRDB"), InlineData("P15")] // job 7
    public void AnotherSchemaVersionStopsTheJob(string db_soft_s) {
        string etc_s = "UPDATE ?M?_ETC_TABLE SET SYSTEM_ETC='{0}' WHERE SYSTEM_KEY1='@' AND SYSTEM_KEY2='ZZZZZZ_VERSION1'";
        job_v(db_soft_s, "SAMP010000");
        sql_s(string.Format(etc_s, "31"));
        try {
            Dispose();
            start_v("JA", "30/600", db_soft_s + "_SAMPLE.I", "SAMP010001", "REAL", "ZZZZZZ_ABORT=NO");
            Assert.Equal(z_n.SW_ABORT_9, mt.sw_err);
            Assert.StartsWith("@ZZZZZZ_VERSION1(31) != 32 UNMATCH", File.ReadAllText(abort_s));
        } finally {
            sql_s(string.Format(etc_s, "32"));
        }
    }
}
