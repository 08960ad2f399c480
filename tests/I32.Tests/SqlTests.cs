using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Xunit;

// The database layer (ii_sql_l) through ii_z_mt_l.sql_n, on the sample system SAMPLE that .ci/run sets up
// (005_I32MENUW4/src/ii_all/sql): MRDB = MariaDB (product L), P15 = PostgreSQL (product P).
public class SqlTests
{
    internal static ii_z_mt_l open(string db_soft_s)
    {
        ii_z_mt_l mt = new ii_z_mt_l(null, null, new ii_z_l("MENU", new string[0]));
        Assert.True(mt.option_b(option_s(db_soft_s, "localhost")), mt.z_p.err_s);
        return mt;
    }
    // the README's setup step, as a user runs it (once a test host for each file): the setup mode writes
    // /home/I/BIN/<server>_SAMPLE.I, then named <db_soft>_SAMPLE.I for localhost; gives the name. Firebird (D...):
    // the database file under the instance folder /home
    static readonly Dictionary<string, string> made_a = new Dictionary<string, string>(); // file: its password
    internal static string option_s(string db_soft_s, string server_s, string password_s = "SampleReal1", bool again_b = false)
    {
        string to_s = ("localhost" == server_s ? db_soft_s : server_s) + "_SAMPLE.I", file_s = "/home/I/BIN/" + server_s + "_SAMPLE.I";
        string made_s;
        if (!again_b && made_a.TryGetValue(to_s, out made_s) && made_s == password_s) return to_s;
        File.Delete(file_s);
        Process p = Process.Start(new ProcessStartInfo("mono", MenuForm.exe_s + " JA 30/600 I_SERVER/SET_I.TXT DB_SOFT=" + db_soft_s + " SERVER_NAME=" + server_s +
            " PASSWORD_REAL=" + password_s + " PASSWORD_TEST=SampleTest1" + ('D' == db_soft_s[0] ? " INSTANCE=/home" : "")) { UseShellExecute = false, WorkingDirectory = "/home/I/BIN" });
        Assert.True(p.WaitForExit(60000));
        if ("/home/I/BIN/" + to_s != file_s) File.Copy(file_s, "/home/I/BIN/" + to_s, true);
        made_a[to_s] = password_s;
        return to_s;
    }

    // a work table of the job's schema (?_WP_?), made afresh with the rows A,1 and B,2
    static string table_s(ii_z_mt_l mt)
    {
        ii_z_l z = mt.z_p;
        string t = mt.db_n.db_s("__WP_", "REAL", z.inp_out_s, "ZZZZ", "ZZ", z.db_c) + "SQL_TEST_TABLE";
        Assert.Equal(0, mt.sql_n.sql_usr2("DROP TABLE IF EXISTS " + t, null));
        Assert.Equal(0, mt.sql_n.sql_usr2("CREATE TABLE " + t + "(K CHAR(4) NOT NULL PRIMARY KEY,N INTEGER,Z_CANCEL CHAR(17) DEFAULT ' ' NOT NULL)", null));
        Assert.Equal(0, mt.sql_n.sql_usr2("INSERT INTO " + t + "(K,N) VALUES('A',1),('B',2)", z.inp_out_s));
        Assert.Equal(2, z.db_affected_cnt);
        return t;
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void Select_gives_the_rows_row_major(string db_soft_s)
    {
        ii_z_mt_l mt = open(db_soft_s);
        string t = table_s(mt);
        Assert.Equal(0, mt.sql_n.sql_usr2("SELECT K,N,Z_CANCEL FROM " + t + " ORDER BY K", mt.z_p.inp_out_s));
        Assert.Equal(new object[] { "A", "1", "", "B", "2", "" }, mt.sql_n.s_sql_a.ToArray());
        Assert.Equal(2, mt.z_p.db_record_cnt);
        Assert.Equal(3, mt.z_p.db_column_cnt);
        Assert.Equal(2, mt.z_p.db_cancel);
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void Commit_stays_and_rollback_does_not(string db_soft_s)
    {
        ii_z_mt_l mt = open(db_soft_s);
        ii_z_l z = mt.z_p;
        string t = table_s(mt);
        Assert.Equal(0, mt.sql_n.sql_usr2("BEGIN TRANSACTION", z.inp_out_s));
        Assert.Equal(0, mt.sql_n.sql_usr2("UPDATE " + t + " SET N=5 WHERE K='A'", z.inp_out_s));
        Assert.Equal(0, mt.sql_n.sql_usr2("INSERT INTO " + t + "(K,N) VALUES('C',3)", z.inp_out_s));
        Assert.Equal(0, mt.sql_n.sql_usr2("COMMIT TRANSACTION", z.inp_out_s));
        Assert.Equal(0, mt.sql_n.sql_usr2("BEGIN TRANSACTION", z.inp_out_s));
        Assert.Equal(0, mt.sql_n.sql_usr2("UPDATE " + t + " SET N=9 WHERE K='B'", z.inp_out_s));
        Assert.Equal(0, mt.sql_n.sql_usr2("DELETE FROM " + t + " WHERE K='C'", z.inp_out_s));
        // a DBO statement inside the job's transaction runs on its own connection and commits nothing of it
        Assert.Equal(17, mt.sql_n.sql_time_s().Length);
        Assert.Equal(0, mt.sql_n.sql_usr2("ROLLBACK TRANSACTION", z.inp_out_s));
        mt.sql_n.sql_close_v(z.ROLLBACK, 0);
        Assert.Equal(0, mt.sql_n.sql_usr2("SELECT K,N FROM " + t + " ORDER BY K", z.inp_out_s));
        Assert.Equal(new object[] { "A", "5", "B", "2", "C", "3" }, mt.sql_n.s_sql_a.ToArray());
    }

    [Theory, InlineData("MRDB", "L1146"), InlineData("P15", "P42P01")]
    public void A_bad_statement_sets_the_error_and_the_next_runs(string db_soft_s, string db_error_s)
    {
        ii_z_mt_l mt = open(db_soft_s);
        ii_z_l z = mt.z_p;
        string t = table_s(mt);
        Assert.Equal(z.SW_ERROR_5, mt.sql_n.sql_usr2("SELECT K FROM " + t + "_NOT_FOUND", z.inp_out_s));
        Assert.Equal(db_error_s, z.db_error_s);
        Assert.Equal("NOT_EXIST", z.db_i_error_s);
        Assert.Contains("_NOT_FOUND", z.err_s.ToUpper());
        Assert.Equal("SELECT K FROM " + t + "_NOT_FOUND", z.err3_s);
        Assert.Equal(0, mt.sql_n.sql_usr2("SELECT K FROM " + t + " WHERE K='B'", z.inp_out_s));
        Assert.Equal(new object[] { "B" }, mt.sql_n.s_sql_a.ToArray());
        Assert.Equal("", z.db_error_s);
    }

    [Theory, InlineData("MRDB", "i_sample_r_m_zzzz.ZZZZZZ"), InlineData("P15", "I_SAMPLE_R_M_ZZZZ.ZZZZZZ")]
    public void The_system_tables_hold_the_version_rows(string db_soft_s, string zzzzzz_s)
    {
        ii_z_mt_l mt = open(db_soft_s);
        ii_z_l z = mt.z_p;
        Assert.Equal(zzzzzz_s, mt.sql_n.m_real_dbo_zzzzzz_s());
        Assert.Equal(0, mt.sql_n.sql_dbo_zzzz1("SELECT SYSTEM_ETC FROM " + zzzzzz_s + "_ETC_TABLE WHERE SYSTEM_KEY1='@' AND SYSTEM_KEY2='ZZZZZZ_VERSION1' AND Z_CANCEL=' '"));
        Assert.Equal(new object[] { "32" }, mt.sql_n.s_sql_a.ToArray());
        ArrayList a = new ArrayList();
        Assert.Equal(0, mt.sql_n.sql_dbo_zzzz2(a, "SELECT SYSTEM_KEY2,SYSTEM_ETC FROM " + zzzzzz_s + "_ETC_TABLE WHERE SYSTEM_KEY1='@' ORDER BY 1"));
        Assert.Equal(new object[] { "ZZZZZZ_VERSION1", "32", "ZZZZZZ_VERSION2", "1" }, a.ToArray());
        // as read_etc_b reads them: @ values into da_fix_a
        Assert.True(mt.init_fix_b());
        Assert.True(mt.get_name_b(z.da_fix_a, "ZZZZZZ_VERSION2"));
        Assert.Equal("1", mt.get_name_data_n.data_s);
    }
}
