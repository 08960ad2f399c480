using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

// the statements that reach other programs and devices, each from a program in data/ that the menu runs
// in file mode (SectionTests.start_v), each against a real peer on this machine or a plain stand-in
public class ExtTests : IDisposable {
    const string TMP = "/home/I/TMP/";
    readonly SectionTests m = new SectionTests();
    public void Dispose() { m.Dispose(); }

    static string data_s(string name_si) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name_si); }
    string chart_v(string click_si, string mm_si = "") { // the programs the statements start, where the code looks for them (README: install); the sample system on MariaDB
        foreach (string s in new[] { "ICHARTU4.exe", "IPRINTU4.exe", "I32MENUU4.exe", "I32.DataVisualization.dll" })
            File.Copy(data_s("../" + s), "/home/I/BIN/" + (s.StartsWith("I32") ? s : s.Replace(".exe", ".EXE")), true);
        m.start_v("ext_chart.txt", "ZZZZZZ_ABORT=NO");
        Assert.True(m.menu_n.x_scroll_n.scroll_z_mt_p.option_b(SqlTests.option_s("MRDB", "localhost")));
        m.z_n.mm_s = mm_si;
        m.click_v(click_si);
        return TMP + m.z_n.job_s + m.menu_n.x_scroll_n.scroll_z_mt_p.window_s;
    }
    static int started_i(string arg_si) { // the process started with that argument
        foreach (string d in Directory.GetDirectories("/proc")) {
            try { if (File.ReadAllText(d + "/cmdline").Split('\0').Contains(arg_si)) return int.Parse(Path.GetFileName(d)); } catch (Exception) { }
        }
        return 0;
    }
    static string folder_s(string name_si) { // a fresh folder in TMP
        if (Directory.Exists(TMP + name_si)) Directory.Delete(TMP + name_si, true);
        Directory.CreateDirectory(TMP + name_si);
        return TMP + name_si + "/";
    }

    [Fact]
    public void FilesAreCopiedRenamedListedAndACommandRuns() {
        string d_s = folder_s("EXT9_FILES");
        File.WriteAllText(d_s + "A.TXT", "abc\n");
        m.start_v("ext_files.txt", "D=EXT9_FILES", "ZZZZZZ_ABORT=NO");
        m.click_v("RUN");
        Assert.Equal("", m.shown_s(2, 4)); // no message
        Assert.Equal("ABC\n", File.ReadAllText(d_s + "D.TXT"));
        Assert.False(Directory.Exists(d_s + "SUB"));
        m.click_v("LIST");
        Assert.Equal(new[] { "A.TXT", "C.TXT", "D.TXT" }, m.item_n("NAMES").data_s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(s => s));
    }

    [Fact]
    public void AFolderIsZippedAndUnzippedAndXmlAndJsonFillNames() {
        string d_s = folder_s("EXT9_ZIP");
        File.WriteAllText(d_s + "A.TXT", "abc");
        m.start_v("ext_zip_xml.txt", "D=" + TMP + "EXT9_ZIP", "X=" + data_s("ext_book.xml"), "J=" + data_s("ext_item.json"), "ZZZZZZ_ABORT=NO");
        m.click_v("ZIPIT");
        Assert.True(File.Exists(TMP + "EXT9_ZIP.zip"));
        Assert.Equal("abc", File.ReadAllText(d_s + "A.TXT")); // deleted, then unzipped again
        m.click_v("READ");
        Assert.Equal("", m.shown_s(2, 4)); // no message
        Assert.Equal(new[] { "Tea & cake", "250", "JPY", "Green \"tea\"", "3", "1", "1" }, new[] { "TITLE", "PRICE", "CUR", "NAME", "QTY", "XS", "JS" }.Select(s => m.item_n(s).data_s));
    }

    [Fact]
    public void UrlGetsAndPostsIntoTmpAndAnUnreachableAddressFails() {
        TcpListener t_n = new TcpListener(IPAddress.Loopback, 0); // a free port
        t_n.Start();
        string url_s = "http://127.0.0.1:" + ((IPEndPoint)t_n.LocalEndpoint).Port;
        t_n.Stop();
        using (HttpListener h_n = new HttpListener()) {
            h_n.Prefixes.Add(url_s + "/");
            h_n.Start();
            new Thread(() => { // answers the method, the path and the body
                try {
                    while (true) {
                        HttpListenerContext c_n = h_n.GetContext();
                        byte[] b = Encoding.UTF8.GetBytes(c_n.Request.HttpMethod + " " + c_n.Request.Url.AbsolutePath + " " + new StreamReader(c_n.Request.InputStream).ReadToEnd());
                        c_n.Response.OutputStream.Write(b, 0, b.Length);
                        c_n.Response.Close();
                    }
                } catch (Exception) { }
            }) { IsBackground = true }.Start();
            m.start_v("ext_url.txt", "U=" + url_s, "ZZZZZZ_ABORT=NO");
            m.click_v("GET");
            Assert.Equal("EXT9_GET.TXT", m.item_n("F").data_s);
            Assert.Equal("GET /EXT9_GET.TXT ", File.ReadAllText(TMP + "EXT9_GET.TXT"));
            m.click_v("POST");
            Assert.Equal("EXT9_POST.TXT", m.item_n("F").data_s);
            Assert.Equal("POST /form a=1&b=x y", File.ReadAllText(TMP + "EXT9_POST.TXT"));
        }
        m.click_v("BAD");
        Assert.StartsWith("GetResponse():", m.shown_s(2, 4)); // the message line
    }

    [Fact] // the menu runs in its own process, with the pty's modem lines (stubs/ptyfix) for Mono's SerialPort
    public void ASerialPortIsWrittenAndItsAnswerRead() {
        string port_s = TMP + "EXT9_TTY", out_s = TMP + "EXT9_SERIAL.TXT", so_s = Path.GetTempPath() + "ptyfix.so";
        File.Delete(out_s);
        Process.Start("gcc", "-shared -fPIC -o " + so_s + " " + data_s("ptyfix.c") + " -ldl").WaitForExit();
        using (Process d_n = Process.Start("socat", "pty,raw,echo=0,link=" + port_s + " EXEC:'stdbuf -o0 tr a-z A-Z'")) { // the device answers in upper case
            for (int i = 0; 100 > i && !File.Exists(port_s); i++) Thread.Sleep(50);
            ProcessStartInfo s_n = new ProcessStartInfo("mono", data_s("../I32MENUU4.exe") + " " + data_s("ext_serial.txt") + " P=" + port_s + " OUT=" + out_s + " ZZZZZZ_ABORT=NO") { UseShellExecute = false };
            s_n.EnvironmentVariables["LD_PRELOAD"] = so_s;
            using (Process m_n = Process.Start(s_n)) {
                for (int i = 0; 200 > i && !(File.Exists(out_s) && 0 < new FileInfo(out_s).Length); i++) Thread.Sleep(50);
                m_n.Kill();
            }
            d_n.Kill();
        }
        Assert.Equal("HELLO\n", File.ReadAllText(out_s));
    }

    [Fact]
    public void AMessageReachesTheOtherMenuAndOnesOfAnotherSetupOrRunAreDropped() {
        m.start_v("ext_receive.txt", "NO=19", "ZZZZZZ_ABORT=NO");
        using (SectionTests s = new SectionTests()) {
            s.start_v("ext_send.txt", "NO=19", "TO=localhost", "ZZZZZZ_ABORT=NO");
            s.z_n.setup_s = "OTHER"; // a station of another setup: its hash is wrong here
            s.click_v("SEND");
            s.z_n.setup_s = m.z_n.setup_s;
            s.z_n.test_s = "TEST"; // a TEST run's station
            s.click_v("SEND");
            s.z_n.test_s = m.z_n.test_s;
            s.click_v("SEND");
            for (int i = 0; 500 > i && "" == m.item_n("FROM").data_s; i++) Thread.Sleep(10); // no painting here: the timer thread paints (libgdiplus is not thread-safe)
        }
        Assert.Equal("message 3", m.item_n("MSG").data_s);
        Assert.Equal(Environment.MachineName.ToUpper(), m.item_n("FROM").data_s);
    }

    [Fact]
    public void IchartWritesTheDefinitionAndDataAndStartsTheChart() {
        string f_s = chart_v("CHART");
        Assert.Equal("", m.shown_s(2, 4)); // no message
        Assert.Equal("T.TEXT=Sales\nX.TITLE=Month\nCHART_TYPE=LINE\nLEGEND_TEXT=Shop A\nCHART_TYPE=COLUMN\nLEGEND_TEXT=Shop B\n", File.ReadAllText(f_s + "ICHARTE91.TXT"));
        Assert.Equal("1\t5\n2\t7\n", File.ReadAllText(f_s + "ICHARTE92.TXT"));
        Assert.Equal("1\t3\n2\t4\n", File.ReadAllText(f_s + "ICHARTE93.TXT"));
        m.click_v("SAMPLE");
        Assert.Equal("1\t1\t2\t3\t4\n2\t4\t3\t2\t1\n3\t5\t1\t9\t9\n4\t9\t1\t9\t1\n5\t2\t8\t2\t8\n", File.ReadAllText(f_s + "ICHARTD96.TXT"));
        Thread.Sleep(2000);
        foreach (string s in new[] { "ICHARTE93.TXT", "ICHARTD96.TXT" }) { // the chart windows are open on the files
            int pid_i = started_i(f_s + s);
            Assert.NotEqual(0, pid_i);
            Process.GetProcessById(pid_i).Kill();
        }
        File.Delete(TMP + "VERSION_ICHART.TXT");
        m.click_v("VERSION");
        Assert.True(File.Exists(TMP + "VERSION_ICHART.TXT"));
    }

    [Fact]
    public void IprintWritesTheDataAndDefinitionAndStartsIprint() {
        File.Delete(TMP + "IPRINT_STUB.TXT");
        string f_s = chart_v("PRINT", "30"); // the minute, as TIME sets it
        Assert.Equal("1\t2\n3\t4\n", File.ReadAllText(f_s + "IPRINTP91.TXT"));
        Assert.Equal("PAGE=A4\nTEXT=20,20,Sales\nDATA=20,40,1,2\n", File.ReadAllText(f_s + "IPRINTP92.TXT"));
        for (int i = 0; 200 > i && !File.Exists(TMP + "IPRINT_STUB.TXT"); i++) Thread.Sleep(50);
        Assert.Equal("\t2\t3\n", File.ReadAllText(TMP + "IPRINT_STUB.TXT")); // no mode, the lines of the two files
    }
}
