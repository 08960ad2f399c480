using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// the menu window as ixmenu_l.Main makes it, in-process: the tests of the statement interpreter and of the menu's jobs
public abstract class MenuForm : IDisposable {
    internal static readonly string data_s = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
    internal static readonly string exe_s = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "I32MENUU4.exe");
    internal ii_z_l z_n;
    protected Form form_n;
    internal ii_menu_l menu_n;
    internal ii_program_l program_n;

    // the shipped BIN files (006_I32MENUU4/src/BIN) go to /home/I/BIN as the README's install step puts them
    internal void start_v(params string[] arg_sx) {
        foreach (string f in Directory.GetFiles(Path.Combine(data_s, "BIN"), "*", SearchOption.AllDirectories)) {
            string to_s = "/home/I/BIN" + f.Substring(Path.Combine(data_s, "BIN").Length);
            Directory.CreateDirectory(Path.GetDirectoryName(to_s));
            File.Copy(f, to_s, true);
        }
        Dispose();
        z_n = new ii_z_l("MENU", arg_sx);
        z_n.exe_name_s = exe_s; // what Environment.CommandLine names when the exe runs
        form_n = new ixmenu_l(z_n);
        menu_n = (ii_menu_l)form_n.Controls[0];
        form_n.Show();
        for (int i = 0; 100 > i && 0 == menu_n.x_scroll_n.scroll_z_mt_p.sw_keyboard; i++) { Application.DoEvents(); Thread.Sleep(10); }
        program_n = menu_n.x_scroll_n.scroll_z_mt_p.program_p;
    }
    public void Dispose() {
        if (null != form_n) form_n.Dispose();
        form_n = null;
        GC.Collect(); // libgdiplus is not thread-safe: the Graphics the forms leave are finalized here, not while a form draws
        GC.WaitForPendingFinalizers();
    }

    internal ii_data_l item_n(string name_si) {
        foreach (ii_data_l d_n in program_n.da_data_a) if (d_n.name_s == name_si) return d_n;
        return null;
    }
    protected string shown_s(string name_si) { return shown_s(program_n.line_start + item_n(name_si).line, item_n(name_si).column); }
    internal string shown_s(int y_i, int x_i) { // what is painted at line y, column x (the message line: 2, 4)
        foreach (ii_paint_l p_n in program_n.paint_list_n.pa_paint_a) if (p_n.y == y_i && p_n.x == x_i) return p_n.data_s.Trim();
        return null;
    }
    internal void click_v(string name_si) {
        MouseEventArgs e_n = new MouseEventArgs(MouseButtons.Left, 1, item_n(name_si).column * z_n.lang_x_width + 2, (program_n.line_start + item_n(name_si).line - 1) * z_n.lang_y_high + z_n.lang_y_high / 2 + z_n.lang_y_mouse, 0);
        menu_n.x_scroll_n.scroll_z_mt_p.sw_focus = z_n.FOCUS_ON_TO_ON_1; // the window has the focus (else the click only focuses it)
        foreach (string s in new[] { "OnMouseDown", "OnMouseUp" }) typeof(Control).GetMethod(s, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu_n, new object[] { e_n });
    }
}

// programs in data/ run from their start in file mode (ii_z_l and ixmenu_l as ixmenu_l.Main makes them)
public class SectionTests : MenuForm {
    internal new void start_v(params string[] arg_sx) {
        arg_sx[0] = Path.Combine(data_s, arg_sx[0]);
        base.start_v(arg_sx);
    }

    [Fact]
    public void BeginSetsAndComputesIntoTheForm() {
        start_v("section_begin.txt", "ZZZZZZ_ABORT=NO");
        Assert.Equal("750", item_n("TOTAL").data_s);
        Assert.Equal("750", shown_s("TOTAL"));
        Assert.Equal("1.50", shown_s("RATE")); // its two decimals, zero-filled
        Assert.Equal("ok", shown_s("NOTE"));
    }

    [Fact]
    public void CsvLinesAreReadComputedAndWritten() {
        string out_s = Path.Combine(Path.GetTempPath(), "section_out.csv");
        File.Delete(out_s);
        start_v("section_csv.txt", "IN=" + Path.Combine(data_s, "section_in.csv"), "OUT=" + out_s, "ZZZZZZ_ABORT=NO");
        Assert.Equal("apple,3,360\nlemon,2,160\npear,5,300\n", File.ReadAllText(out_s));
    }

    [Fact]
    public void InputRefusesARejectedKeyAndClickRuns() {
        start_v("section_item.txt", "ZZZZZZ_ABORT=NO");
        foreach (char c in "1x2") menu_n.key_press_v(null, new KeyPressEventArgs(c));
        Assert.Equal("12", shown_s("CODE"));
        menu_n.key_down_v(null, new PreviewKeyDownEventArgs(Keys.Back)); // the caret after the last character
        Assert.Equal("1", shown_s("CODE"));
        click_v("SHOW");
        Assert.Equal("clicked", item_n("SHOW").data_s);
    }

    [Fact]
    public void BadOperandStopsWithItsMessageAndNextRunWorks() {
        start_v("section_error.txt", "ZZZZZZ_ABORT=NO");
        click_v("N");
        Assert.Equal("not numeric \"x\"", shown_s(2, 4));
        Assert.Equal("", item_n("M").data_s);
        click_v("M");
        Assert.Equal("ok", item_n("M").data_s);
    }

    // SQL words in file mode, on the database of the setup's option file
    void sql_v(string db_soft_s, params string[] arg_sx) {
        start_v(new[] { "section_sql.txt", "ZZZZZZ_ABORT=NO" }.Concat(arg_sx).ToArray());
        Assert.True(menu_n.x_scroll_n.scroll_z_mt_p.option_b(SqlTests.option_s(db_soft_s, "localhost")), z_n.err_s);
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void SqlFileAddWithAnEncodingAppends(string db_soft_s) {
        string out_s = Path.Combine(Path.GetTempPath(), "section_sql.txt");
        File.Delete(out_s);
        sql_v(db_soft_s, "OUT=" + out_s);
        click_v("FILE");
        Assert.Equal("a\nb\n", File.ReadAllText(out_s, System.Text.Encoding.Unicode));
    }

    [Theory, InlineData("MRDB"), InlineData("P15")]
    public void SqlRepeatLeftByReturnDoesNotCarryOver(string db_soft_s) {
        sql_v(db_soft_s);
        click_v("X");
        Assert.Equal("x1", item_n("X").data_s);
        click_v("Y");
        Assert.Equal("y1", item_n("Y").data_s);
    }
}
