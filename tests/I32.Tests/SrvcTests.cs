using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// data/srvc.txt's statements run on a click in file mode against the SRVC service that .ci/run starts here;
// the option file made by the setup with this machine's name as the server (file mode's), SAMPLE on PostgreSQL
public class SrvcTests : IDisposable {
    const string SYS_S = "/home/I/I.SAMPLE/";
    readonly SectionTests menu_n = new SectionTests();
    public void Dispose() { menu_n.Dispose(); }

    string click_s(string item_s, string path_s, string file_s) {
        foreach (string s in new[] { "BIN", "DATA_REAL", "TMP_REAL" }) Directory.CreateDirectory(SYS_S + s);
        menu_n.start_v("srvc.txt", "PATH=" + path_s, "FILE=" + file_s, "ZZZZZZ_ABORT=NO");
        Assert.True(menu_n.menu_n.x_scroll_n.scroll_z_mt_p.option_b(SqlTests.option_s("P15", menu_n.z_n.server_name_s)));
        menu_n.click_v(item_s);
        return menu_n.shown_s(2, 4); // the message line
    }

    [Fact]
    public void GetFetchesAFileOfTheServiceIntoTmp() {
        string s = new string('g', 3000); // three blocks
        File.WriteAllText(SYS_S + "DATA_REAL/srvc_get.txt", s);
        File.Delete("/home/I/TMP/srvc_get.txt");
        Assert.Equal("", click_s("GET", "DATA", "srvc_get.txt"));
        Assert.Equal(s, File.ReadAllText("/home/I/TMP/srvc_get.txt"));
    }

    [Fact]
    public void PutSendsAFileOfTmpToTheService() {
        File.WriteAllText("/home/I/TMP/srvc_put.txt", "put\n");
        File.Delete(SYS_S + "TMP_REAL/srvc_put.txt");
        Assert.Equal("", click_s("PUT", "TMP", "srvc_put.txt"));
        Assert.Equal("put\n", File.ReadAllText(SYS_S + "TMP_REAL/srvc_put.txt"));
    }

    [Fact]
    public void BatRunsTheBatchAndAnswersItsResult() {
        File.WriteAllText(SYS_S + "BIN/srvc_bat.sh", "echo \"$*\" > " + SYS_S + "TMP_REAL/srvc_bat.out\n");
        Assert.Equal("", click_s("BAT", "X1", "srvc_bat.sh"));
        Assert.Matches("^X1 .*REAL SAMPLE .* srvc_bat.sh$", File.ReadAllText(SYS_S + "TMP_REAL/srvc_bat.out"));
        File.AppendAllText(SYS_S + "BIN/srvc_bat.sh", "exit 3\n");
        menu_n.click_v("BAT");
        Assert.Equal("SERVER_BAT(srvc_bat.sh)=3", menu_n.shown_s(2, 4));
    }

    [Fact]
    public void DotDotAndAStaleTimeAreRefused() {
        Assert.Equal("../ found", click_s("GET", "TMP", "../srvc_x.txt"));
        ii_z_l z = menu_n.z_n;
        string s = "0SERVER_GET TMP I32 JA REAL SAMPLE W srvc_get.txt";
        s = "0" + z.password_n.pwd15_server_name_s(s + z.substring3_s(z.date_time_s(z.date_time_now_s().AddSeconds(-20), 0), 8, 6)) + s;
        using (TcpClient c_n = new TcpClient(z.server_name_s, z.SERVICE_PORT_NO)) {
            c_n.GetStream().Write(Encoding.UTF8.GetBytes(s), 0, Encoding.UTF8.GetByteCount(s));
            Assert.Equal("9Password error", new StreamReader(c_n.GetStream()).ReadToEnd());
        }
    }

    [Fact]
    public void RequestsAtTheSameTimeEachReadTheirOwnSystem() {
        ii_z_l z = new ii_z_l("MENU", new string[0]);
        string[] sys_sx = { "SAMPLE", "SAMPLE_B" }, get_sx = new string[2];
        for (int i = 0; i < 2; i++) {
            Directory.CreateDirectory("/home/I/I." + sys_sx[i] + "/DATA_REAL");
            File.WriteAllText("/home/I/I." + sys_sx[i] + "/DATA_REAL/srvc_sys.txt", sys_sx[i]);
            get_sx[i] = "0SERVER_GET DATA I32 JA REAL " + sys_sx[i] + " W srvc_sys.txt";
            get_sx[i] = "0" + z.password_n.pwd15_server_name_s(get_sx[i] + z.substring3_s(z.date_time_s(z.date_time_now_s(), 0), 8, 6)) + get_sx[i];
        }
        int wrong_i = 0;
        Thread[] t_a = new Thread[40];
        for (int k = 0; k < t_a.Length; k++) {
            int i = k % 2;
            t_a[k] = new Thread(() => {
                for (int n = 0; n < 50; n++)
                    try {
                        using (TcpClient c_n = new TcpClient(z.server_name_s, z.SERVICE_PORT_NO)) {
                            NetworkStream s_n = c_n.GetStream();
                            s_n.Write(Encoding.UTF8.GetBytes(get_sx[i]), 0, get_sx[i].Length);
                            byte[] b = new byte[1026];
                            int got_i = s_n.Read(b, 0, b.Length);
                            s_n.WriteByte(48);
                            if ("0" + sys_sx[i] != Encoding.UTF8.GetString(b, 0, got_i)) Interlocked.Increment(ref wrong_i);
                        }
                    } catch (Exception) { Interlocked.Increment(ref wrong_i); }
            });
            t_a[k].Start();
        }
        foreach (Thread t_n in t_a) t_n.Join();
        Assert.Equal(0, wrong_i);
    }

    [Fact]
    public void AClientThatResetsBeforeTheAnswerStopsNothing() {
        ii_z_l z = new ii_z_l("MENU", new string[0]);
        using (TcpClient c_n = new TcpClient(z.server_name_s, z.SERVICE_PORT_NO)) c_n.LingerState = new LingerOption(true, 0);
        Thread.Sleep(1000);
        Assert.Equal("../ found", click_s("GET", "TMP", "../srvc_x.txt"));
    }
}
