/// <summary>
/// Hosts one text-grid window and runs script programs in it. The constructor reads the
/// command-line list in z_p.s_arg_a to set the language, the mode letter z_mt_n.program_c,
/// timeouts, scaling and name=value settings, loads script lines through program_b, and, unless
/// startup aborts, enters main_v at its FETCH stage. main_v is a staged loop over program_p.fetch_b
/// and program_p.main_v that adds entries to program_list_n and ends finished ones. Keyboard, mouse
/// and timer events become keys fed back into main_v through key_down_v, key_press_v and
/// key_down_single_v. Wheel, function-key and context-menu commands scroll, copy, paste, print or
/// launch other jobs. State is shared through z_p and z_mt_n switches such as sw_err, sw_program,
/// sw_keyboard and sw_mouse, and errors end in fin_v and err_v, which may close the owning form.
/// </summary>
public class ii_menu_l : System.Windows.Forms.ScrollableControl
{
    /// <summary>
    /// Context menu that context_menu_v fills with one item per command and attaches as this
    /// control's ContextMenuStrip, so a right click opens it through Windows Forms.
    /// </summary>
    private System.Windows.Forms.ContextMenuStrip popup_menu_n = new System.Windows.Forms.ContextMenuStrip();
    /// <summary>
    /// Horizontal bar; resize_v shows, hides, sizes and docks it at the bottom, and
    /// keyboard_scroll_v sets its value to follow the caret column.
    /// </summary>
    public ii_scroll_l x_scroll_n;
    /// <summary>
    /// Vertical bar, docked at the right by resize_v; keyboard_scroll_v sets its value whenever the
    /// caret line leaves the visible rows.
    /// </summary>
    public ii_scroll_l y_scroll_n;
    /// <summary>
    /// Written by mouse_up_v as the clicked record number; keyboard_scroll_v declares a local of
    /// the same name, so it never changes this field.
    /// </summary>
    private int cnt; // 処理カウンタ、処理位置
    /// <summary>
    /// Owning form: it is repainted, moved with SetDesktopLocation and closed from here, and
    /// OnPaint reads and sets its sw_close value.
    /// </summary>
    private ixmenu_l ixmenu_p;
    /// <summary>
    /// Shared helper created in the constructor from this control, the form and z_p; it carries
    /// program_p, program_list_n, listbox_n and the sw_err, sw_keyboard and sw_focus switches read
    /// throughout.
    /// </summary>
    private ii_z_mt_l z_mt_n;
 

    /// <summary>
    /// Line reader used only by program_b to load script files into z_p.s_program_a.
    /// </summary>
    private ii_read_l read_n;

    /// <summary>
    /// Shared state passed in by the form; the argument list, fonts, cell sizes, error texts and
    /// most switches live here.
    /// </summary>
    private ii_z_l z_p;
    /// <summary>
    /// err_v multiplies this by 1000 for sleep_v before a retry and passes it on to the relaunched
    /// job; a "0" from the command line is stored as empty.
    /// </summary>
    public string zzzz_arg_sleep_s = ""; // 再試行ウエイト時間(秒)
    /// <summary>
    /// A non-empty value makes err_v relaunch the job instead of showing the error dialog; each
    /// relaunch passes the value less one.
    /// </summary>
    public string zzzz_arg_retry_s = ""; // 再試行回数(1以上)


    /// <summary>
    /// Clicked line counted from program_p.line_start; mouse_up_v sets it and copies it to
    /// click_line_cnt.
    /// </summary>
    private int line_cnt = 0;
    /// <summary>
    /// Clicked column group, from x_mouse_down divided by column_offset, capped at column_occurs by
    /// mouse_up_v.
    /// </summary>
    private int column_cnt = 0;
    /// <summary>
    /// Cell column of the last left press, from x_mouse; mouse_move_v moves it back by the
    /// form_position_code correction once a drag selection begins.
    /// </summary>
    private int x_mouse_down = 0;
    /// <summary>
    /// Character index in mouse_paint_p.data_s where a drag selection starts; x_mouse_stop only
    /// grows from here, so the selection extends rightward only.
    /// </summary>
    private int x_mouse_start = 0;
    private int x_mouse_stop = 0;
    /// <summary>
    /// Column and row scroll offsets fetched from program_p before each hit test, so screen cells
    /// can be matched to positions in the paint list.
    /// </summary>
    private int x_offset = 0;
    private int y_mouse_down = 0;
    private int y_offset = 0;

    /// <summary>
    /// Dispose releases it only when disposing is true and it is not null.
    /// </summary>
    private System.ComponentModel.Container Container_n = null;

    /// <summary>
    /// Raised just after z_mt_n exists, so an OnResize raised earlier in construction does nothing.
    /// </summary>
    private bool sw_load_b = false;
    /// <summary>
    /// Guards err_v against re-entry while an error is being reported; fin_v also returns at once
    /// while it is set.
    /// </summary>
    private bool sw_err_msg_b = false;
    /// <summary>
    /// True while key_down_single_v is inside key_down_v, so a second caller, such as a timer tick
    /// or a click, waits in its sleep loop.
    /// </summary>
    private bool sw_key_down_single_b = false;
    /// <summary>
    /// True by default; a ZZZZZZ_ABORT=NO argument clears it, which makes err_v append errors to a
    /// temp file instead of retrying or showing a dialog.
    /// </summary>
    private bool sw_abort = true;
    /// <summary>
    /// Modifier state from the last PreviewKeyDown; key_press_v reads control_b to drop the
    /// KeyPress that follows a Ctrl chord.
    /// </summary>
    private bool control_b = false;
    private bool alt_b = false;
    private bool shift_b = false;

    /// <summary>
    /// Started by timer_v and handled by on_timer_v; no SynchronizingObject is set, so Elapsed is
    /// raised on a thread-pool thread rather than the UI thread.
    /// </summary>
    private System.Timers.Timer Timer_n = new System.Timers.Timer();
    /// <summary>
    /// Started by timer_udp_v with a 1 ms interval and stopped by on_timer_udp_v.
    /// </summary>
    private System.Timers.Timer Timer_udp_n = new System.Timers.Timer();

    /// <summary>
    /// Stage numbers for main_v. The loop runs every stage whose number is at least the current
    /// loop value, in this order, so a lower start value falls through more stages; ERROR_ERROR
    /// runs only as the else branch of MODORI.
    /// </summary>
    private readonly int MAIN = 1;
    private readonly int ERROR_LOOP = 2;
    private readonly int NEXT = 3;
    private readonly int FETCH = 4;
    private readonly int MODORI = 5;
    private readonly int ERROR_ERROR = 6;

    /// <summary>
    /// Raw pixel position and button code (1 left, 2 middle, 3 right, 0 other) of the last mouse
    /// event, written by mouse_point_v.
    /// </summary>
    private int x_mouse_i = 0;
    private int y_mouse_i = 0;
    private int mouse_button = 0;

    /// <summary>
    /// Does the whole startup: argument parsing, font and window sizing, handler wiring, script
    /// loading and the first main_v run. Each failure path calls abort_v and returns, leaving the
    /// rest of the setup undone.
    /// </summary>
    public ii_menu_l(ii_z_l z_ni, ixmenu_l ixmenu_ni)
    {
        // *---------------
        // * form base
        // *---------------
        z_p = z_ni;
        ixmenu_p = ixmenu_ni;

        // Scans every argument, at any position, for ZZZZZZ_ABORT=NO after upper-casing, before
        // any other argument is handled.
        for (int i = 0; i < z_p.count_s_i(z_p.s_arg_a); ++i)
        {
            if (z_p.e2s_b(z_p.upper_s(z_p.at_s(z_p.s_arg_a, i)), "ZZZZZZ_ABORT=NO"))
            {
                sw_abort = false;
            }
        }

        // z_mt_n must exist before the language, font and window calls below, and sw_load_b is
        // raised right after so that OnResize may resize from now on.
        z_mt_n = new ii_z_mt_l(this, ixmenu_p, z_p);
        sw_load_b = true;

        // *---------------
        // * init
        // *---------------
        z_mt_n.program_list_n = new ii_program_list_l(z_p, z_mt_n);

        // Handlers are attached once; the timers do not run until timer_v or timer_udp_v starts
        // them.
        Timer_n.Elapsed += new System.Timers.ElapsedEventHandler(on_timer_v);
        Timer_udp_n.Elapsed += new System.Timers.ElapsedEventHandler(on_timer_udp_v);

        x_scroll_n = new ii_scroll_l('X', z_mt_n, z_p);
        y_scroll_n = new ii_scroll_l('Y', z_mt_n, z_p);
        read_n = new ii_read_l(z_p);

        z_mt_n.listbox_n = new ii_listbox_l(z_p, z_mt_n);

        // With more than one argument and a first argument of exactly two characters, that
        // argument is the language code and program_c is left as it was. Otherwise program_c
        // becomes 'F' and the first argument, if any, is a script file name.
        if (1 < z_p.count_s_i(z_p.s_arg_a)
        && 2 == z_p.length(z_p.at_s(z_p.s_arg_a, 0)))
        {
            // *------------
            // * LANG
            // *------------
            z_p.lang_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 0));
        }
        else
        {
            z_mt_n.program_c = 'F'; // MENU

            z_p.server_name_s = z_p.upper_s(z_p.machine_name_s());
            if (0 < z_p.count_s_i(z_p.s_arg_a))
            {
                // Position of the last '.', or the full length when there is none, marks where a
                // language suffix must end.
                int p = z_p.last_index2c_i(z_p.at_s(z_p.s_arg_a, 0), '.');
                if (-1 == p)
                {
                    p = z_p.length(z_p.at_s(z_p.s_arg_a, 0));
                }
                // A language suffix is an underscore followed by two characters just before that
                // point; 2 < p keeps p - 3 inside the string. Example: "MENU_EN.TXT" has its last
                // '.' at 7 and '_' at 4, so lang_s becomes "EN".
                if (2 < p
                && '_' == z_p.at_s_c(z_p.at_s(z_p.s_arg_a, 0), p - 3))
                {
                    z_p.lang_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, 0), p - 2, 2));
                }
                // A file name starting with TRACE_, in any case, turns tracing on.
                if (z_p.starts_with_b(z_p.upper_s(z_p.at_s(z_p.s_arg_a, 0)), "TRACE_"))
                {
                    z_p.sw_trace_s = "1";
                }
            }
        }

        // *----------
        // * LANG
        // *----------
        if (false == z_mt_n.lang_b())
        {
            // A language failure is only recorded here; setup goes on and the sw_err check before
            // the run calls abort_v.
            z_mt_n.sw_err = z_p.SW_ABORT_9;
        }
        // Font from the language settings, copied into the message display so both use the same
        // face and size.
        z_p.Font_n = z_p.font_n(z_p.lang_font_org_s, z_p.lang_font_org);
        z_mt_n.program_p.msg_data_n.Font_n = z_p.Font_n;
        z_mt_n.program_p.msg_data_n.font_s = z_p.lang_font_org_s;

        // Graphics of this control, used by font_width and x_font_size to measure text.
        z_p.Graphics_n = this.CreateGraphics();
        // When a wide and a narrow glyph both measure exactly one cell width, the font is treated
        // as fixed-pitch through sw_font_fix.
        if (z_p.lang_x_width == z_mt_n.font_width("W")
        && z_p.lang_x_width == z_mt_n.font_width("i"))
        {
            // *---------
            // * 全角だけを使用していたら
            // *------------
            z_mt_n.sw_font_fix = true;
        }
        z_p.x_font2 = z_p.x_font_size("X");
        // Desktop size in cells, less a margin of 10 columns and 5 rows, but never below X_MAX and
        // Y_MAX. Example: a 1920-pixel desktop with 8-pixel cells gives 240 - 10 = 230 columns.
        z_mt_n.form_x_desktop = z_mt_n.x_desktop_size() / z_p.lang_x_width - 10;
        if (z_p.X_MAX > z_mt_n.form_x_desktop) z_mt_n.form_x_desktop = z_p.X_MAX;
        z_mt_n.form_y_desktop = z_mt_n.y_desktop_size() / z_p.lang_y_high - 5;
        if (z_p.Y_MAX > z_mt_n.form_y_desktop) z_mt_n.form_y_desktop = z_p.Y_MAX;
        // Initial window: X_MAX + 2 cells wide and Y_MAX rows high, in pixels.
        z_mt_n.window_size_v(z_p.lang_x_width * (z_p.X_MAX + 2), z_p.lang_y_high * z_p.Y_MAX);

        this.MouseWheel += new System.Windows.Forms.MouseEventHandler(mouse_wheel_v);
        this.MouseDown += new System.Windows.Forms.MouseEventHandler(mouse_down_v);
        this.MouseMove += new System.Windows.Forms.MouseEventHandler(mouse_move_v);
        this.MouseUp += new System.Windows.Forms.MouseEventHandler(mouse_up_v);
        // PreviewKeyDown rather than KeyDown, so keys such as Tab and the arrows reach key_down_v
        // too; printable characters arrive through KeyPress.
        this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(key_down_v);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(key_press_v);

        // *---------------
        // * 実行
        // *---------------
        string a = "";
        // Runs after the handlers are wired, so abort_v, through fin_v and err_v, can report any
        // error recorded so far.
        if (z_p.SW_OFF_0 != z_mt_n.sw_err)
        {
            abort_v();
            return;
        }

        // Prepares the common counters and appends an ii_data_l built from "!" to da_common_a
        // before any script is read.
        z_mt_n.common_counter_v();
        z_p.add_da(z_p.da_common_a, new ii_data_l("!", z_p));

        if ('F' == z_mt_n.program_c)
        {
            // In 'F' mode the first argument, or I.TXT when there are no arguments, is loaded
            // before the loop, which is why the loop starts at index 1.
            string wk = (z_p.count_s_i(z_p.s_arg_a) == 0 ? "I.TXT" : z_p.at_s(z_p.s_arg_a, 0));
            if (false == program_b(wk))
            {
                abort_v();
                return;
            }
        }

        // Remaining arguments from index 1. Outside 'F' mode indexes 1 to 4 have fixed meanings
        // and each ends with continue; every other argument is a name=value pair or, in 'F' mode
        // without '=', one more script file.
        for (int i = 1; i < z_p.count_s_i(z_p.s_arg_a); ++i)
        {
            // program_c is read again on each pass; once index 2 switches it to 'F', indexes 3 and
            // 4 lose their fixed meaning.
            if ('F' != z_mt_n.program_c)
            {
                if (1 == i)
                {
                    // *---------------------
                    // * EXEC_PARAM
                    // *---------------------
                    z_p.exe_param_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, 1));

                    // Index 1 is split on '/': field 0 is the connect timeout, field 1 the SQL
                    // timeout, and fields 2 and 3 are each either TRACE or a form percent.
                    // Example: "60/900/TRACE" sets both timeouts from 60 and 900 and turns tracing
                    // on.
                    z_p.parameter_sx = z_p.split_sx(z_p.upper_s(z_p.at_s(z_p.s_arg_a, 1)), '/');
                    if (0 < z_p.count_sx_i(z_p.parameter_sx))
                    {
                        z_p.timeout_connect = z_p.to_int_check(z_p.parameter_sx[0], '+', 30, 0);
                    }
                    if (1 < z_p.count_sx_i(z_p.parameter_sx))
                    {
                        z_p.timeout_sql = z_p.to_int_check(z_p.parameter_sx[1], '+', 600, 0);
                    }
                    if (2 < z_p.count_sx_i(z_p.parameter_sx))
                    {
                        if (z_p.e2s_b(z_p.parameter_sx[2], "TRACE"))
                        {
                            z_p.sw_trace_s = "1";
                        }
                        else
                        {
                            z_p.form_percent = z_p.to_int_check(z_p.parameter_sx[2], '+', 0, 0);
                        }
                    }
                    if (3 < z_p.count_sx_i(z_p.parameter_sx))
                    {
                        if (z_p.e2s_b(z_p.parameter_sx[3], "TRACE"))
                        {
                            z_p.sw_trace_s = "1";
                        }
                        else
                        {
                            z_p.form_percent = z_p.to_int_check(z_p.parameter_sx[3], '+', 0, 0);
                        }
                    }
                    // Scales every cell metric by the percent with integer division; 0 and 100
                    // leave them alone. Example: lang_x_width 8 at 125 percent gives 8 * 125 / 100
                    // = 10.
                    if (0 != z_p.form_percent && 100 != z_p.form_percent)
                    {
                        z_p.lang_font_org = z_p.lang_font_org * z_p.form_percent / 100;
                        z_p.lang_x_width = z_p.lang_x_width * z_p.form_percent / 100;
                        z_p.lang_y_high = z_p.lang_y_high * z_p.form_percent / 100;
                        z_p.lang_y_offset = z_p.lang_y_offset * z_p.form_percent / 100;
                        z_p.lang_x_offset2 = z_p.lang_x_offset2 * z_p.form_percent / 100;
                        z_p.lang_y_offset2 = z_p.lang_y_offset2 * z_p.form_percent / 100;
                        z_p.lang_x_geta = z_p.lang_x_geta * z_p.form_percent / 100;
                        z_p.lang_y_geta = z_p.lang_y_geta * z_p.form_percent / 100;
                        z_p.lang_x_mouse = z_p.lang_x_mouse * z_p.form_percent / 100;
                        z_p.lang_y_mouse = z_p.lang_y_mouse * z_p.form_percent / 100;
                        // Repeats the font, fixed-pitch and desktop sizing done above with the
                        // scaled metrics, because those results depend on cell width and height.
                        z_p.Font_n = z_p.font_n(z_p.lang_font_org_s, z_p.lang_font_org);
                        z_mt_n.program_p.msg_data_n.Font_n = z_p.Font_n;
                        z_mt_n.program_p.msg_data_n.font_s = z_p.lang_font_org_s;

                        z_p.Graphics_n = this.CreateGraphics();
                        if (z_p.lang_x_width == z_mt_n.font_width("W")
                        && z_p.lang_x_width == z_mt_n.font_width("i"))
                        {
                            // *---------
                            // * 全角だけを使用していたら
                            // *------------
                            z_mt_n.sw_font_fix = true;
                        }
                        z_p.x_font2 = z_p.x_font_size("X");
                        z_mt_n.form_x_desktop = z_mt_n.x_desktop_size() / z_p.lang_x_width - 10;
                        if (z_p.X_MAX > z_mt_n.form_x_desktop) z_mt_n.form_x_desktop = z_p.X_MAX;
                        z_mt_n.form_y_desktop = z_mt_n.y_desktop_size() / z_p.lang_y_high - 5;
                        if (z_p.Y_MAX > z_mt_n.form_y_desktop) z_mt_n.form_y_desktop = z_p.Y_MAX;
                        z_mt_n.window_size_v(z_p.lang_x_width * (z_p.X_MAX + 2), z_p.lang_y_high * z_p.Y_MAX);
                    }
                    // Runs whether or not scaling happened, and replaces the Font_n built by
                    // font_n with a plain Font of the same face and size.
                    z_p.Font_n = new System.Drawing.Font(z_p.lang_font_org_s, (float)z_p.lang_font_org);
                    z_p.font_s = z_p.lang_font_org_s;
                    continue;
                }

                // An index 2 value longer than two characters and not ending in .I, in any case,
                // is another script file and switches to 'F' mode; anything else, such as "ABC.I",
                // goes to option_b.
                if (2 == i)
                {
                    // *---------------------
                    // * 引数がxxxxx.I
                    // * かプログラム名
                    // *---------------------
                    if (2 < z_p.length(z_p.at_s(z_p.s_arg_a, i))
                    && !z_p.e2s_b(z_p.upper_s(z_p.substring2_s(z_p.at_s(z_p.s_arg_a, i), z_p.length(z_p.at_s(z_p.s_arg_a, i)) - 2)), ".I"))
                    {
                        // The setup file path arms sw_setup as -1 only while it is still 0;
                        // program_b then raises it to 1 if the file's first line is the expected
                        // header.
                        if (z_p.e2s_b(z_p.upper_s(z_p.at_s(z_p.s_arg_a, i)), "I_SERVER" + z_p.dir_s + "SET_I.TXT")
                        && 0 == z_p.sw_setup)
                        {
                            z_p.sw_setup = -1;
                        }
                        z_mt_n.program_c = 'F';
                        z_p.server_name_s = z_p.upper_s(z_p.machine_name_s());
                        if (false == program_b(z_p.at_s(z_p.s_arg_a, i)))
                        {
                            abort_v();
                            return;
                        }
                    }
                    else
                    {
                        // *---------
                        // * オプション
                        // *------------
                        if (false == z_mt_n.option_b(z_p.at_s(z_p.s_arg_a, i)))
                        {
                            abort_v();
                            return;
                        }
                    }
                    continue;
                }

                // Index 3 is a menu code: four letters, then up to three two-digit groups. A
                // shorter letter part is left-padded with Z, so "AB" becomes "ZZAB".
                if (3 == i)
                {
                    // *---------------------
                    // * メニュー
                    // *---------------------
                    if (0 < z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                    {
                        if (3 < z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                        {
                            z_mt_n.menu0_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_p.s_arg_a, i), 0, 4));
                        }
                        else
                        if (3 == z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                        {
                            z_mt_n.menu0_s = "Z" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, i));
                        }
                        else
                        if (2 == z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                        {
                            z_mt_n.menu0_s = "ZZ" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, i));
                        }
                        else
                        if (1 == z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                        {
                            z_mt_n.menu0_s = "ZZZ" + z_p.upper_s(z_p.at_s(z_p.s_arg_a, i));
                        }
                        // Each of the four letters must be A to Z; an empty argument skips this
                        // check and menu0_s keeps its previous value.
                        if (!('A' <= z_p.at_s_c(z_mt_n.menu0_s, 0) && 'Z' >= z_p.at_s_c(z_mt_n.menu0_s, 0)
                        && 'A' <= z_p.at_s_c(z_mt_n.menu0_s, 1) && 'Z' >= z_p.at_s_c(z_mt_n.menu0_s, 1)
                        && 'A' <= z_p.at_s_c(z_mt_n.menu0_s, 2) && 'Z' >= z_p.at_s_c(z_mt_n.menu0_s, 2)
                        && 'A' <= z_p.at_s_c(z_mt_n.menu0_s, 3) && 'Z' >= z_p.at_s_c(z_mt_n.menu0_s, 3)))
                        {
                            z_p.err_s = "MENU0(" + z_mt_n.menu0_s + ")";
                            abort_v();
                            return;
                        }
                    }
                    // The digits at 4 and 5 are checked only when the argument has at least six
                    // characters; the test allows 00 to 40, since a leading 4 needs a trailing 0.
                    if (5 < z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                    {
                        z_mt_n.menu1_s = z_p.substring3_s(z_p.at_s(z_p.s_arg_a, i), 4, 2);
                        if (!('0' <= z_p.at_s_c(z_mt_n.menu1_s, 0) && '4' >= z_p.at_s_c(z_mt_n.menu1_s, 0)
                        && '0' <= z_p.at_s_c(z_mt_n.menu1_s, 1) && '9' >= z_p.at_s_c(z_mt_n.menu1_s, 1)
                        && (!('4' == z_p.at_s_c(z_mt_n.menu1_s, 0)) || '0' == z_p.at_s_c(z_mt_n.menu1_s, 1))))
                        {
                            z_p.err_s = "MENU1(" + z_mt_n.menu1_s + ")";
                            abort_v();
                            return;
                        }
                    }
                    // Digits at 6 and 7, under the same 00 to 40 rule, when there are at least
                    // eight characters.
                    if (7 < z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                    {
                        z_mt_n.menu2_s = z_p.substring3_s(z_p.at_s(z_p.s_arg_a, i), 6, 2);
                        if (!('0' <= z_p.at_s_c(z_mt_n.menu2_s, 0) && '4' >= z_p.at_s_c(z_mt_n.menu2_s, 0)
                        && '0' <= z_p.at_s_c(z_mt_n.menu2_s, 1) && '9' >= z_p.at_s_c(z_mt_n.menu2_s, 1)
                        && (!('4' == z_p.at_s_c(z_mt_n.menu2_s, 0)) || '0' == z_p.at_s_c(z_mt_n.menu2_s, 1))))
                        {
                            z_p.err_s = "menu2(" + z_mt_n.menu2_s + ")";
                            abort_v();
                            return;
                        }
                    }
                    // Digits at 8 and 9, under the same rule, when there are at least ten
                    // characters.
                    if (9 < z_p.length(z_p.at_s(z_p.s_arg_a, i)))
                    {
                        z_mt_n.menu3_s = z_p.substring3_s(z_p.at_s(z_p.s_arg_a, i), 8, 2);
                        if (!('0' <= z_p.at_s_c(z_mt_n.menu3_s, 0) && '4' >= z_p.at_s_c(z_mt_n.menu3_s, 0)
                        && '0' <= z_p.at_s_c(z_mt_n.menu3_s, 1) && '9' >= z_p.at_s_c(z_mt_n.menu3_s, 1)
                        && (!('4' == z_p.at_s_c(z_mt_n.menu3_s, 0)) || '0' == z_p.at_s_c(z_mt_n.menu3_s, 1))))
                        {
                            z_p.err_s = "menu3(" + z_mt_n.menu3_s + ")";
                            abort_v();
                            return;
                        }
                    }

                    // Example: "ABCD010200" gives menu0 "ABCD" and the groups "01", "02" and "00",
                    // so job_s is "ABCD010200"; groups the argument does not reach keep whatever
                    // z_mt_n held.
                    z_p.job_s = z_mt_n.menu0_s + z_mt_n.menu1_s + z_mt_n.menu2_s + z_mt_n.menu3_s;
                    continue;
                }

                // Index 4: a TEST prefix sets both test flags and a TRACE suffix turns tracing on;
                // "TESTTRACE" does both.
                if (4 == i)
                {
                    string test_s = z_p.upper_s(z_p.at_s(z_p.s_arg_a, i));
                    if (z_p.starts_with_b(test_s, "TEST"))
                    {
                        z_p.real_test_s = z_p.test_s = "TEST";
                    }
                    // *---------
                    // * オプション
                    // *------------
                    if (z_p.ends_with_b(test_s, "TRACE"))
                    {
                        z_p.sw_trace_s = "1";
                    }
                    continue;
                }
            }
            // *---------
            // * 引数
            // *----------------
            if (-1 != z_p.index2c_i(z_p.at_s(z_p.s_arg_a, i), '=')
            || 'F' != z_mt_n.program_c)
            {
                // Holders for the name and value that name_value_b fills from one argument; the
                // value then passes through arg_get_s.
                ii_zz_l name_s = new ii_zz_l();
                ii_zz_l value_s = new ii_zz_l();

                z_mt_n.name_value_b(name_s, value_s, z_p.at_s(z_p.s_arg_a, i));

                value_s.s = z_p.arg_get_s(value_s.s);

                // #ZZZZZZ_ARG_PASS is compared with pass_menu_s(a, time) followed by argument 3,
                // for the current second and up to nine earlier ones. a is filled by an earlier
                // #ZZZZZZ_ARG_SECURITY argument, so that one must come before PASS. A pass value
                // is never stored through common_set_data_n.
                if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_PASS"))
                {
                    // Current date-time text cut to 14 characters: the first 8 go to pass_date_s,
                    // and the remaining 6 are stepped back by before_one_sec_s after each failed
                    // try.
                    string now_s = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 14);
                    z_mt_n.pass_date_s = z_p.substring3_s(now_s, 0, 8);
                    now_s = z_p.substring2_s(now_s, 8);
                    // Ten tries; when none match, person_security_s is unchanged and no error is
                    // raised.
                    for (int j = 0; j < 10; ++j)
                    {
                        if (z_p.e2s_b(value_s.s, z_mt_n.pass_menu_s(a, now_s) + z_p.at_s(z_p.s_arg_a, 3)))
                        {
                            z_p.person_security_s = a;
                            z_mt_n.program_p.display_v(z_p.person_name_s, 1, 1, 16, 'N');
                            break;
                        }
                        now_s = z_p.before_one_sec_s(now_s);
                    }
                }
                else
                {
                    // Every other name, known or not, is also stored through common_set_data_n
                    // after the matching field below is set.
                    if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_PERSON"))
                    {
                        // The person value goes to both person_s and the PERSON_0 entry of
                        // da_security_a.
                        z_p.at_da(z_p.da_security_a, z_mt_n.program_p.PERSON_0).data_s = z_p.person_s = value_s.s;
                    }
                    else
                    if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_PERSON_NAME"))
                    {
                        z_p.person_name_s = value_s.s;
                    }
                    else
                    if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_PERMISSION"))
                    {
                        z_p.person_permission_s = value_s.s;
                    }
                    else
                    if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_SECURITY"))
                    {
                        // Kept only in the local a, for a later #ZZZZZZ_ARG_PASS argument.
                        a = value_s.s;
                    }
                    else
                    if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_RETRY"))
                    {
                        // A value of "0" is stored as empty, which turns retry off in err_v.
                        zzzz_arg_retry_s = (z_p.e2s_b(value_s.s, "0") ? "" : value_s.s);
                    }
                    else
                    if (z_p.e2s_b(name_s.s, "#ZZZZZZ_ARG_SLEEP"))
                    {
                        zzzz_arg_sleep_s = (z_p.e2s_b(value_s.s, "0") ? "" : value_s.s);
                    }
                    z_mt_n.common_set_data_n(name_s.s, value_s.s);
                }
            }
            else
            {
                // In 'F' mode an argument without '=' is loaded as one more script file, appended
                // after the earlier ones.
                if (false == program_b(z_p.at_s(z_p.s_arg_a, i)))
                {
                    abort_v();
                    return;
                }
            }
        }//====

        // *---------------------------------------
        // * 初期化処理
        // *-------------------------------------
        context_menu_v();

        // When job_s has anything other than "00" at positions 8 and 9, program_c becomes 'J',
        // sw_exe 9, and read_etc_b runs the init and version checks. Example: "ABCD010205" takes
        // this path, "ABCD010200" does not.
        if (!z_p.e2s_b(z_p.substring3_s(z_p.job_s, 8, 2), "00"))
        {
            z_mt_n.program_c = 'J';
            z_p.sw_exe = 9;
            if (false == read_etc_b())
            {
                abort_v();
                return;
            }
        }
        // Outside 'F' mode the window is opened and the program data read; 'J' skips init_fix_b
        // here because read_etc_b already ran it. After this block main_v is started with -1, so
        // it enters at the FETCH stage.
        if ('F' != z_mt_n.program_c)
        {
            if (false == z_mt_n.window_begin_b())
            {
                // The caret is reset before aborting only on this path.
                caret_set_v();
                abort_v();
                return; // *JOB
            }
            if ('J' != z_mt_n.program_c)
            {
                if (false == z_mt_n.init_fix_b())
                {
                    abort_v();
                    return;
                }
            }

            z_mt_n.trace_v(0, "E/IXMENU");
            if (false == z_mt_n.read_program_b())
            {
                abort_v();
                return; // *格納エラー
            }
            z_mt_n.trace_v(0, "F/IXMENU");
        }
        // *-------------
        // * ループ処理
        // *-------------
        main_v(System.Windows.Forms.Keys.None, false, -1);


    }// MEMU




    /// <summary>
    /// Marks an abort and reports it; sw_program -9 makes fin_v close the form even in 'J' mode,
    /// where sw_err alone would not.
    /// </summary>
    private void abort_v()
    {
        z_mt_n.sw_err = z_p.SW_ABORT_9;
        z_p.sw_program = -9;
        fin_v();
    }// abort_v


    /// <summary>
    /// Loads one script file into the flat list s_program_a, three entries per line: the file's
    /// index as text, the line's index as text and the line itself. Returns false only when the
    /// file cannot be opened.
    /// </summary>
    public bool program_b(string s_si)
    {
        z_p.add_s(z_p.s_program_name_a, s_si);
        // Index of the name just appended, so files loaded in turn get 0, 1, 2 and so on.
        string a = z_p.to1_i_s(z_p.count_s_i(z_p.s_program_name_a) - 1);
        if (false == read_n.open_b(s_si, ""))
        {
            z_mt_n.sw_err = z_p.SW_ABORT_9;
            return false;
        }

        // read() returns 0 while a line was read; i counts the lines of this file from 0.
        for (int i = 0; 0 == read_n.read(); ++i)
        {
            // Only the first line is tested, and only when the constructor armed sw_setup as -1
            // for the setup path.
            if (0 == i && z_p.e2s_b(read_n.read_data_s, "* SET_I.TXT TALVONOR")
            && -1 == z_p.sw_setup)
            {
                z_p.sw_setup = 1;
                z_p.person_s = " (SETUP)";
            }
            z_p.add_s(z_p.s_program_a, a);
            z_p.add_s(z_p.s_program_a, z_p.to1_i_s(i));
            z_p.add_s(z_p.s_program_a, read_n.read_data_s);
        }
        // Total entry count across all loaded files, three per line; two files of 4 and 2 lines
        // give 18.
        z_p.program_a_max = z_p.count_s_i(z_p.s_program_a);
        read_n.read_close_v();
        return true;
    }// program_b


    // *---------------------------------------
    // * メインループ
    // *-------------------------------------
    public void main_v(System.Windows.Forms.Keys Keys_ni, bool shift_bi, int sw_ii)
    {
        // Stage to enter: 0, for any sw_ii other than -1, starts at MAIN and forwards the key to
        // program_p; -1 starts at FETCH, as the constructor does.
        int loop = 0;
        if (-1 == sw_ii)
        {
            loop = FETCH;
        }
        // Left only by break when sw_program is -1, or by return after closing the form in MODORI.
        while (true)
        {
            if (MAIN >= loop)
            {
                // Skipped after an abort or while there is no program_p; the key and sw_ii reach
                // program_p.main_v only here.
                if (z_p.SW_ABORT_9 != z_mt_n.sw_err
                && null != z_mt_n.program_p)
                {
                    z_mt_n.program_p.display_msg_v(z_p.at_s(z_p.s_lang_a, z_mt_n.txt_run));
                    z_mt_n.program_p.main_v(Keys_ni, shift_bi, sw_ii);
                }
            }

            if (ERROR_LOOP >= loop)
            {
                // A pending error is reported through fin_v and sw_program is set to 0, which
                // sends the flow to MODORI and ends every entry in program_list_n.
                if (z_p.SW_OFF_0 != z_mt_n.sw_err)
                {
                    fin_v();
                    z_p.sw_program = 0;
                }
                // -1 ends the loop.
                if (-1 == z_p.sw_program)
                {
                    break;
                }

                // The test flag used while running is restored from test_s on each pass.
                z_p.real_test_s = z_p.test_s;
            }

            if (NEXT >= loop)
            {
                // Only -2 asks for a new entry; any other value goes straight to MODORI to unwind.
                if (-2 != z_p.sw_program)
                {
                    loop = MODORI;
                    continue;
                }

                // A new entry is appended to program_list_n and the form repainted before fetching
                // into it.
                z_p.sw_program = 0;
                z_mt_n.program_list_n.add_last_v();
                ixmenu_p.repaint_v();
            }

            if (FETCH >= loop)
            {
                // The outcome of fetch_b is read only from sw_err and sw_program: an error goes to
                // ERROR_LOOP, -2 to NEXT, -1 ends the loop after a resize, and any other value
                // unwinds in MODORI.
                z_mt_n.program_p.fetch_b();
                if (z_p.SW_OFF_0 != z_mt_n.sw_err)
                {
                    loop = ERROR_LOOP;
                    continue;
                }
                if (-2 == z_p.sw_program)
                {
                    loop = NEXT;
                    continue;
                }
                resize_v(1);
                if (-1 == z_p.sw_program)
                {
                    break;
                }
            }

            if (MODORI >= loop)
            {
                // In 'M' mode a request to keep one entry switches the mode to 'S' and keeps none
                // instead.
                if ('M' == z_mt_n.program_c
                && 1 == z_p.sw_program)
                {
                    z_mt_n.program_c = 'S';
                    z_p.sw_program = 0;
                }

                // Ends entries from the end of the list until its count is no more than the target
                // depth held in sw_program.
                int old_sw_program = z_p.sw_program;
                bool sw_b = false;

                while (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) > old_sw_program)
                {
                    z_mt_n.program_p.end_b();
                    z_mt_n.program_list_n.del_last_v();
                    if (false == sw_b)
                    {
                        sw_b = true;
                        // After the first removal the target is read again, so a smaller value
                        // that end_b left in sw_program becomes the new target. Example: target 2
                        // with 4 entries, and end_b sets 0, so all four end.
                        if (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) > z_p.sw_program)
                        {
                            old_sw_program = z_p.sw_program;
                        }
                    }
                    // Each removal stops the repeat timer and refreshes the title.
                    timer_v(0);
                    z_mt_n.title_bar_v();
                }
                // Restores sw_program to the target, undoing any change end_b made during later
                // removals.
                z_p.sw_program = old_sw_program;

                // With no entries left, in 'F' or 'M' mode or when sw_exe is 9, the SQL work is
                // rolled back, the form closed, and main_v returns without reaching its final
                // rollback.
                if (0 == z_p.count_pr_i(z_mt_n.program_list_n.pr_a))
                {
                    z_mt_n.use_job(0);
                    if (z_p.e3c_b(z_mt_n.program_c, 'F', 'M')
                    || (9 == z_p.sw_exe))
                    {
                        z_mt_n.sql_n.sql_close_v(z_p.ROLLBACK, 0);
                        ixmenu_p.close_v();
                        z_p.sw_program = old_sw_program;
                        return;
                    }
                    z_mt_n.title_bar_v();
                }


                // A forced resize, then sw_return_sql 1 becomes 2.
                resize_v(1);
                if (1 == z_p.sw_return_sql)
                {
                    z_p.sw_return_sql = 2;
                }
                // Remaining entries resume at MAIN below. With none left, 'S' and 'J' start the
                // next step of the chain: 'S' becomes 'J', and 'J' becomes 'M' with the last two
                // job_s characters set to "00" and files closed.
                if (0 < z_p.count_pr_i(z_mt_n.program_list_n.pr_a))
                {
                    z_p.sw_program = 0;
                }
                else
                {
                    z_p.sw_program = 1;
                    if (z_p.e3c_b(z_mt_n.program_c, 'S', 'J'))
                    {
                        if ('S' == z_mt_n.program_c)
                        {
                            z_mt_n.program_c = 'J';
                        }
                        else
                        {
                            z_mt_n.program_c = 'M';
                            // Example: job_s "ABCD010205" becomes "ABCD010200", which read_etc_b
                            // then treats as a job that skips the version checks.
                            z_p.job_s = z_p.substring3_s(z_p.job_s, 0, 8) + "00";
                            z_mt_n.read_write_all_close_v();
                        }

                        z_p.sw_program = 0;
                        z_mt_n.program_list_n.add_last_v();
                        ixmenu_p.repaint_v();

                        // The new entry is loaded as at startup; a failure goes to ERROR_ERROR and
                        // success to FETCH.
                        if (false == read_etc_b())
                        {
                            loop = ERROR_ERROR;
                            continue;
                        }
                        if (false == z_mt_n.read_program_b())
                        {
                            loop = ERROR_ERROR;
                            continue;
                        }
                        z_mt_n.title_bar_v();
                        loop = FETCH;
                        continue;
                    }
                }

                // Resumes the remaining program: sw_program -1, no key, sw_ii 0, a repaint, then
                // MAIN runs program_p.main_v once more.
                z_p.sw_program = -1;
                Keys_ni = System.Windows.Forms.Keys.None;
                sw_ii = 0;
                if (1 == z_p.sw_return_sql)
                {
                    z_p.sw_return_sql = 0;
                }
                z_mt_n.program_p.paint_list_n.on_paint_v();
                loop = MAIN;
            }
            else
            if (ERROR_ERROR >= loop)
            {
                // Reached only with loop set to ERROR_ERROR; records an error so that ERROR_LOOP
                // reports it.
                z_mt_n.sw_err = z_p.SW_ERROR_5;
                loop = ERROR_LOOP;
            }
        }// while
        // Runs after every break; the return inside MODORI does its own rollback.
        z_mt_n.sql_n.sql_close_v(z_p.ROLLBACK, 1);
    }// main_v




    // *------------------------------------
    // * keyboardのカーソルをclient/serverへ
    // * 移さないための処理
    // *--------------------------------------
    private void caret_set_v()
    {
        // Exceptions are swallowed, so focus, mouse and key handlers can call this even when
        // program_p or its keyboard is not ready.
        try
        {
            if (null != z_mt_n.program_p) z_mt_n.program_p.keyboard_n.caret_set_v();
        }
        catch (System.Exception)
        {
        }

    }// caret_set


    /// <summary>
    /// PreviewKeyDown handler: Ctrl+V, Ctrl+A, Ctrl+P and Ctrl+C are handled here, every other key
    /// goes to the private key_down_v, and the caret is reset afterwards.
    /// </summary>
    public void key_down_v(object o_i, System.Windows.Forms.PreviewKeyDownEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "key_Press(");

        // With sw_keyboard 0 keys are not accepted and only beep; otherwise it becomes 2.
        if (0 == z_mt_n.sw_keyboard)
        {
            z_p.beep_v();
            return;
        }
        z_mt_n.sw_keyboard = 2;
        z_p.t_v(z_p.ME2, "z_mt_p.sw_keyboard=2;KeyPress()");


        // The caret is updated before the key is handled.
        z_mt_n.program_p.keyboard_n.caret_v(0);
        System.Windows.Forms.Keys KeyCode = System.Windows.Forms.Keys.None;

        KeyCode = e_ni.KeyCode;
        control_b = e_ni.Control;
        shift_b = e_ni.Shift;
        alt_b = e_ni.Alt;

        if (control_b)
        {
            // For letter keys KeyValue is the upper-case character code, so Ctrl+v and Ctrl+V both
            // give "V".
            char ch = (char)(e_ni.KeyValue);
            string wk = z_p.to_c_s(ch);
            if (z_p.e2s_b(wk, "V"))
            {
                paste_v();
                caret_set_v();
                return;
            }
            if (z_p.e2s_b(wk, "A"))
            {
                // Ctrl+A copies the whole displayed page as text, not a selection.
                copy_v();
                caret_set_v();
                return;
            }
            if (z_p.e2s_b(wk, "P"))
            {
                print_v();
                caret_set_v();
                return;
            }
            if (z_p.e2s_b(wk, "C"))
            {
                z_mt_n.program_p.keyboard_n.ctrl_c_v();
                caret_set_v();
                return;
            }

        }
        // Ctrl with any other key still goes on, with control_bi true.
        key_down_v(KeyCode, shift_b, control_b, alt_b);

        caret_set_v();

    }// key_down_v





    /// <summary>
    /// Sorts one key. Window moves, paste, function keys and some beeps end here; Home, End,
    /// Backspace, the arrows, Insert, Delete and the accepting keys reach keyboard_n, and keys it
    /// does not consume go to main_v. Other keys, such as letters, return here because KeyPress
    /// handles them.
    /// </summary>
    private void key_down_v
    (
        System.Windows.Forms.Keys Keys_ni,
        bool shift_bi,
        bool control_bi,
        bool alt_bi
    )
    {
        // ok_sw marks keys an open list box may take first: Return, PageDown and PageUp always;
        // Tab without Shift and Down outside START; Right without Shift at the end of a field
        // outside START.
        bool ok_sw = false;
        System.Windows.Forms.Keys Key_ni = Keys_ni;
        if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Return))
        {
            ok_sw = true;
        }
        else
        {
            // Escape beeps and is dropped unless program_p allows it through sw_esc_b, the kind is
            // JUDGE, or the kind is DATA in an INPUT program.
            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Escape))
            {
                if (false == z_mt_n.program_p.sw_esc_b)
                {
                    if (false == z_p.e2s_b(z_mt_n.program_p.now_kind_s, "JUDGE"))
                    {
                        if (false == z_p.e2s_b(z_mt_n.program_p.now_kind_s, "DATA")
                        || false == z_p.e2s_b(z_mt_n.program_p.program_s, "INPUT"))
                        {
                            z_p.beep_v();
                            return;
                        }
                    }
                }
            }
            else
            {
                if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Tab))
                {
                    if (false == z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START"))
                    {
                        if (false == shift_bi)
                        {
                            ok_sw = true;
                        }
                    }
                }
                else// tab_bf
                {
                    // Ctrl+arrow moves the whole window: 10 cells per press, 1 with Shift.
                    if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Up))
                    {
                        if (control_bi)
                        {
                            form_move_v(0, -1, shift_bi);
                            return;
                        }
                    }
                    else//arrow_U_bf
                    {
                        if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Down))
                        {
                            if (control_bi)
                            {
                                form_move_v(0, 1, shift_bi);
                                return;
                            }
                            if (false == z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START"))
                            {
                                ok_sw = true;
                            }
                        }
                        else//arrow_D_bf
                        {
                            if (false == z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.None)
                            && false == z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Back))
                            {
                                if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Left))
                                {
                                    if (control_bi)
                                    {
                                        form_move_v(-1, 0, shift_bi);
                                        return;
                                    }

                                }
                                else//arrow_L_bf
                                {
                                    if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Right))
                                    {
                                        if (control_bi)
                                        {
                                            form_move_v(1, 0, shift_bi);
                                            return;
                                        }
                                        if (false == z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START")
                                        && z_mt_n.program_p.keyboard_n.end_position_b()
                                        && false == shift_bi)
                                        {
                                            ok_sw = true;
                                            // Right at the end of the field is handled as Tab, so
                                            // it moves on to the next field.
                                            Key_ni = System.Windows.Forms.Keys.Tab;
                                        }
                                    }
                                    else//arrow_R_bf
                                    {
                                        if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Insert))
                                        {
                                            // Shift+Insert pastes; a plain Insert goes on to
                                            // keyboard_n.
                                            if (shift_bi)
                                            {
                                                paste_v();
                                                return;
                                            }
                                        }
                                        else//ins_tbf
                                        {
                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Delete))
                                            {
                                                if (shift_bi)
                                                {
                                                    // Shift+Delete is handled as Backspace.
                                                    Key_ni = System.Windows.Forms.Keys.Back;
                                                }

                                            }
                                            else//del_tbf
                                            {
                                                if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Next))
                                                {
                                                    ok_sw = true;
                                                }
                                                else//pgdn
                                                {
                                                    if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Prior))
                                                    {
                                                        ok_sw = true;
                                                    }
                                                    else//pgup
                                                    {
                                                        // Home and End go on to keyboard_n; F1 to F8 are
                                                        // handled here, and every other key stops with a
                                                        // trace.
                                                        if (false == z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.Home)
                                                        && false == z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.End))
                                                        {
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F1))
                                                            {

                                                                help_v();
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F2))
                                                            {
                                                                menu_v();
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F3))
                                                            {
                                                                prog_v();
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F4))
                                                            {
                                                                // Alt+F4 is ignored here; a plain F4 opens the job
                                                                // list.
                                                                if (alt_bi)
                                                                {
                                                                    return;
                                                                }
                                                                job_v();
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F5))
                                                            {
                                                                // Shift gives a line scroll instead of a page; F5
                                                                // and F6 check for an abort afterwards, while F7 and
                                                                // F8 do not.
                                                                if (shift_bi)
                                                                {
                                                                    z_mt_n.program_p.scroll_y_line_up_v(2);
                                                                }
                                                                else
                                                                {
                                                                    z_mt_n.program_p.scroll_y_page_up_v(2);
                                                                }
                                                                if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
                                                                {
                                                                    fin_v();
                                                                }
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F6))
                                                            {
                                                                if (shift_bi)
                                                                {
                                                                    z_mt_n.program_p.scroll_y_line_down_v(2);
                                                                }
                                                                else
                                                                {
                                                                    z_mt_n.program_p.scroll_y_page_down_v(2);
                                                                }
                                                                if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
                                                                {
                                                                    fin_v();
                                                                }
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F7))
                                                            {
                                                                if (shift_bi)
                                                                {
                                                                    z_mt_n.program_p.scroll_x_line_up_v();
                                                                }
                                                                else
                                                                {
                                                                    z_mt_n.program_p.scroll_x_page_up_v();
                                                                }
                                                                return;
                                                            }
                                                            if (z_p.e2k_b(Key_ni, System.Windows.Forms.Keys.F8))
                                                            {
                                                                if (shift_bi)
                                                                {
                                                                    z_mt_n.program_p.scroll_x_line_down_v();
                                                                }
                                                                else
                                                                {
                                                                    z_mt_n.program_p.scroll_x_page_down_v();
                                                                }
                                                                return;
                                                            }
                                                            z_p.t_v(z_p.ME2, "key_press_v(1)");
                                                            return;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (ok_sw)
        {
            // While a list box is open it sees accepting keys first; a false result stops here.
            if (0 != z_mt_n.listbox_n.sw)
            {
                if (false == z_mt_n.listbox_n.key_down_b(Key_ni))
                {
                    return;
                }
            }
        }

        // A nonzero result means keyboard_n consumed the key; the list box position is refreshed
        // and only Up still goes on to main_v.
        if (0 != z_mt_n.program_p.keyboard_n.key_down_v
            (Key_ni, shift_bi, control_bi))
        {
            if (0 != z_mt_n.listbox_n.sw)
            {
                z_mt_n.listbox_n.position_b();
            }
            if (Key_ni != System.Windows.Forms.Keys.Up)
            {
                return;
            }
        }

        // The key runs the program with sw_ii 1, then the view is scrolled so the caret stays
        // visible.
        main_v(Key_ni, shift_bi, 1);
        keyboard_scroll_v();

        return;
    }// key_down_v

    /// <summary>
    /// Runs key_down_v for synthetic keys from clicks and timers, one at a time. While another call
    /// is active or sw_keyboard is not 1, it sleeps one second per try, up to 10 tries counted in
    /// z_p.sleep_count, then goes ahead anyway; the count resets to 0 whenever it proceeds.
    /// </summary>
    private void key_down_single_v
    (
        System.Windows.Forms.Keys Keys_ni,
        bool shift_bi,
        bool control_bi,
        bool alt_bi)
    {
        while (true)
        {
            if (sw_key_down_single_b
            || 1 != z_mt_n.sw_keyboard)
            {

                if (z_p.sleep_count < 10)
                {
                    ++z_p.sleep_count;
                    z_p.sleep_v(1000);
                    continue;
                }
            }
            z_p.sleep_count = 0;
            break;
        }
        // The flag is held only around this call, so a waiting caller proceeds once it clears.
        sw_key_down_single_b = true;
        key_down_v(Keys_ni, shift_bi, control_bi, alt_bi);
        sw_key_down_single_b = false;
    }



    // *------
    // * disp
    // *-------
    public void key_press_v(object o_i, System.Windows.Forms.KeyPressEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "key_Relese(");

        // Nothing is typed while sw_keyboard is 0 or the last PreviewKeyDown had Ctrl down, which
        // keeps Ctrl chords from also inserting a character.
        if (0 == z_mt_n.sw_keyboard
        || control_b
        )
        {
            return;
        }

        z_p.t_v(z_p.ME2, "key_press_v(2)");
        key_press_v(e_ni.KeyChar);
        // Marked handled so Windows Forms does no default processing of the character.
        e_ni.Handled = true;

        try
        {
            // While only half of a surrogate pair has arrived, scrolling and caret updates wait
            // for the second half; an exception here is ignored and the update goes ahead.
            if (1 == z_mt_n.program_p.keyboard_n.sw_surrogate) return;
        }
        catch (System.Exception)
        {
        }



        keyboard_scroll_v();
        caret_set_v();
    }// key_press_v






    /// <summary>
    /// Feeds one typed character to keyboard_n. Enter, Tab, Backspace, Escape, Delete and line feed
    /// are dropped first, since the PreviewKeyDown path handles them.
    /// </summary>
    private void key_press_v(char c_ci)
    {
        z_p.t_v(z_p.ME, "key_press_v(");

        // *---------------
        // * disp
        // *--------------
        if (z_p.e7c_b(c_ci, '\r', '\t', '\b', '\x1b', '\x7f', '\n'))
        {
            z_p.t_v(z_p.ME, "key_press_v)1");
            return;
        }
        z_p.t_v(z_p.ME2, "key_press_v(keyboard_n.key_press_v(");

        // Only a 0 result from keyboard_n.key_press_v steps the program, through key_press_v()
        // below.
        int r = z_mt_n.program_p.keyboard_n.key_press_v(c_ci);
        z_p.t_v(z_p.ME2, "key_press_v(A)");
        z_p.t_v(z_p.ME2, "key_press_v(keyboard_n.key_press_v)");
        // The first half of a surrogate pair goes no further; the pair is handled when the second
        // half arrives.
        if (1 == z_mt_n.program_p.keyboard_n.sw_surrogate)
        {
            z_p.t_v(z_p.ME, "key_press_v)2");
            return;
        }
        if (0 != z_mt_n.listbox_n.sw)
        {
            // With a list box open and position_b false, if the keyboard has been switched off,
            // the caret is redrawn with sw_on_keyboard 1 and nothing else runs.
            if (false == z_mt_n.listbox_n.position_b())
            {
                if (0 == z_mt_n.sw_keyboard)
                {
                    z_p.t_v(z_p.ME2, "key_press_v(keyboard_n.caret_v(");
                    z_mt_n.sw_on_keyboard = 1;
                    z_p.t_v(z_p.ME2, "z_mt_n.sw_on_keyboard=1;");

                    z_mt_n.program_p.keyboard_n.caret_v();
                    z_p.t_v(z_p.ME, "me2/key_press_v(keyboard_n.caret_v)");
                    z_p.t_v(z_p.ME, "key_press_v)3");
                    return;
                }
            }
        }

        z_p.t_v(z_p.ME2, "key_press_v(press_v(");
        if (0 == r)
        {
            key_press_v();
            z_p.t_v(z_p.ME2, "key_press_v(3)");
        }
        z_p.t_v(z_p.ME2, "key_press_v(press_v)");

        z_p.t_v(z_p.ME, "key_press_v)4");
        return;
    }// key_press_v


    // *-----------
    // * 今現在のキーボード
    // * スクロール座標で計算する
    // * offset位置だと実際の位置と
    // * 微妙に違うため
    // *------------
    public void keyboard_scroll_v()
    {
        // j holds the wanted first line or column; the local cnt notes whether any scroll changed,
        // so one repaint covers both axes.
        int j = 0;
        int cnt = 0;
        // Only the DATA and START kinds follow the caret.
        if (null != z_mt_n.program_p
        && z_p.e3s_b(z_mt_n.program_p.now_kind_s, "DATA", "START"))
        {
            if (1 == z_mt_n.program_p.sw_y_scroll)
            {
                // Caret line counted from the top scroll line, never below 0.
                j = z_mt_n.program_p.keyboard_n.caret_line() - z_mt_n.program_p.scroll_y_line_top;
                if (0 > j)
                {
                    j = 0;
                }
                // Caret above the visible rows: scroll up so it becomes the first row;
                // record_start_cnt follows the offset.
                if (z_mt_n.program_p.scroll_y_offset > j)
                {
                    cnt = 1;
                    z_mt_n.program_p.record_start_cnt = z_mt_n.program_p.scroll_y_offset = j;
                    y_scroll_n.set_value_v(j);
                }
                else
                {
                    j = z_mt_n.program_p.keyboard_n.caret_line() - z_mt_n.program_p.form_y_max;
                    if (z_mt_n.program_p.scroll_y_offset < j)
                    {
                        cnt = 1;
                        z_mt_n.program_p.record_start_cnt = z_mt_n.program_p.scroll_y_offset = j;
                        y_scroll_n.set_value_v(j);
                    }
                }
            }
            if (1 == z_mt_n.program_p.sw_x_scroll)
            {
                // Columns are 1-based, so the offset that puts the caret column first is one less;
                // in START the horizontal offset resets to 0 instead.
                j = z_mt_n.program_p.keyboard_n.caret_column() - 1;
                if (z_mt_n.program_p.scroll_x_offset > j)
                {
                    if (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START"))
                    {
                        j = 0;
                    }
                    cnt = 1;
                    z_mt_n.program_p.scroll_x_offset = j;
                    x_scroll_n.set_value_v(j);
                }
                else
                {
                    // Right edge: the end column of the caret field, less one, less form_x_max.
                    // Example: end 100 and form_x_max 79 give 20, which replaces an offset of 0.
                    j = z_mt_n.program_p.keyboard_n.caret_column_end_b() - 1 - z_mt_n.program_p.form_x_max;
                    if (z_mt_n.program_p.scroll_x_offset < j)
                    {
                        if (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START"))
                        {
                            j = 0;
                        }
                        cnt = 1;
                        z_mt_n.program_p.scroll_x_offset = j;
                        x_scroll_n.set_value_v(j);
                    }
                }
            }
            // One repaint after any change on either axis.
            if (1 == cnt)
            {
                z_mt_n.program_p.paint_list_n.on_paint_v();
            }
        }
    }//keyboard_scroll_v



    /// <summary>
    /// Runs init_sw_b and init_fix_b, then compares the version numbers stored in da_fix_a with the
    /// built-in version_n values. Returns false with err_s set on the first failure, true
    /// otherwise.
    /// </summary>
    public bool read_etc_b()
    {
        int row = 0;

        if (false == z_mt_n.init_sw_b())
        {
            return false;
        }
        if (false == z_mt_n.init_fix_b())
        {
            return false;
        }
        // *-------------
        // * program.
        // *-------------
        z_mt_n.program_p.find_name_i = 0;

        // The four listed jobs and any job ending in "00" skip the version checks.
        if (!z_p.e5s_b(z_p.job_s, "ZZZZ010511", "ZZZZ010531", 
        "ZZZZ010121","ZZZZ010137")
        && !z_p.ends_with_b(z_p.job_s, "00"))
        {
            // find_name_b looks in da_fix_a and leaves the match in da_find_name_data_p;
            // find_name_i is zeroed before each lookup.
            if (false == z_mt_n.program_p.find_name_b
                ("ZZZZZZ_VERSION1", z_p.da_fix_a))
            {
                z_p.err_s = "@ZZZZZZ_VERSION1 NOT FOUND";
                return false;
            }
            row = z_p.to_int_check(z_mt_n.program_p.da_find_name_data_p.data_s, '+', 0, 0);
            // return_b, read after to_int_check, tells whether the text was numeric.
            if (false == z_p.return_b)
            {
                z_p.err_s = "@ZZZZZZ_VERSION1 NOT NUMERIC";
                return false;
            }

            // VERSION1 must match exactly: stored 3 with built-in 3 passes, 2 or 4 fail.
            if (row != z_p.version_n.VERSION1)
            {
                z_p.err_s = "@ZZZZZZ_VERSION1(" + z_p.to_i_s(row) + ") != " + z_p.to_i_s(z_p.version_n.VERSION1) + " UNMATCH";
                return false;
            }

            z_mt_n.program_p.find_name_i = 0;
            if (false == z_mt_n.program_p.find_name_b
                ("ZZZZZZ_VERSION2", z_p.da_fix_a))
            {
                z_p.err_s = "@ZZZZZZ_VERSION2 NOT FOUND(ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531 SKIP)";
                return false;
            }
            row = z_p.to_int_check(z_mt_n.program_p.da_find_name_data_p.data_s, '+', 0, 0);
            if (false == z_p.return_b)
            {
                z_p.err_s = "@ZZZZZZ_VERSION2 NOT NUMERIC(RUN ZZZZ010531)";
                return false;
            }
            // VERSION2 may be lower or equal but not higher: stored 5 with built-in 4 fails,
            // stored 3 passes.
            if (row > z_p.version_n.VERSION2)
            {
                z_p.err_s = z_p.DUMMY_S + "@ZZZZZZ_VERSION2(" + z_p.to_i_s(row) + ") > " + z_p.to_i_s(z_p.version_n.VERSION2) + " UNMATCH(RUN ZZZZ010511)";
                return false;
            }

        }
        return true;

    }// read_etc_b



    /// <summary>
    /// Moves the form by whole cells and keeps part of it on the desktop, then applies the
    /// position; a failure of SetDesktopLocation is ignored.
    /// </summary>
    public void form_move_v(int x_ii, int y_ii, bool shift_bi)
    {
        // Refreshes x_window_point and y_window_point from the current window before adding to
        // them.
        z_mt_n.window_point_v();
        // * 蹴り幅は適当に強気で
        if (0 != x_ii)
        {
            // Shift moves one cell, otherwise ten.
            z_mt_n.x_window_point += x_ii * z_p.lang_x_width * (shift_bi ? 1 : 10);
            // Left limit keeps two cells of the window on screen. Example: 8-pixel cells and a
            // 640-pixel window give 16 - 640 = -624.
            int work = z_p.lang_x_width + z_p.lang_x_width - z_mt_n.x_window_size ;
            if (z_mt_n.x_window_point < work)
            {
                z_mt_n.x_window_point = work;
            }
            else
            {
                // Right limit: five cells short of the desktop width; a 1920-pixel desktop with
                // 8-pixel cells gives 1880.
                work = z_mt_n.x_desktop_size() - z_p.lang_x_width - z_p.lang_x_width - z_p.lang_x_width - z_p.lang_x_width - z_p.lang_x_width;
                if (z_mt_n.x_window_point > work)
                {
                    z_mt_n.x_window_point = work;
                }
            }
        }
        if (0 != y_ii)
        {
            z_mt_n.y_window_point += y_ii * z_p.lang_y_high * (shift_bi ? 1 : 10);
            // Same rule vertically: two rows stay visible at the top, and the top edge stays at
            // least two rows above the desktop bottom.
            int work = z_p.lang_y_high + z_p.lang_y_high - z_mt_n.y_window_size ;
            if (z_mt_n.y_window_point < work)
            {
                z_mt_n.y_window_point = work;
            }
            else
            {
                work = z_mt_n.y_desktop_size() - z_p.lang_y_high - z_p.lang_y_high;
                if (z_mt_n.y_window_point > work)
                {
                    z_mt_n.y_window_point = work;
                }
            }
        }
        try
        {
            ixmenu_p.SetDesktopLocation(z_mt_n.x_window_point, z_mt_n.y_window_point);
        }
        catch (System.Exception)
        {
        }
    }
    /// <summary>
    /// Steps the program after typed input: no key in START, or in SET at now_cnt 0, and Tab
    /// otherwise, always with sw_ii 1.
    /// </summary>
    public void key_press_v()
    {
        main_v(((z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START") || (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "SET") && 0 == z_mt_n.program_p.now_cnt)) ? System.Windows.Forms.Keys.None : System.Windows.Forms.Keys.Tab), false, 1);
    }
    /// <summary>
    /// Reports the pending error: trace, error log, then, by sw_abort, a relaunch, a dialog, or a
    /// line in ZZZZZZ_ABORT.TXT. Called from fin_v.
    /// </summary>
    private void err_v()
    {
        // Open SQL work is rolled back before anything is reported.
        z_mt_n.sql_n.sql_close_v(z_p.ROLLBACK, 1);
        // The database error and SQL text are traced only when db_error_s is not empty.
        if (!z_p.e2s_b(z_p.db_error_s, ""))
        {
            z_mt_n.trace_v(1, "*?(DB_ERROR)?*" + z_p.db_error_s);
            z_mt_n.trace_v(1, "*?(SQL_ERROR)?*" + z_p.sql_s);
        }
        string err21_s;
        err21_s = z_p.err2_s + " " + z_p.err21_s;
        // err21_s is cut to 80 and err3_s to 128 through set_form_length_s before the trace line
        // is built.
        if (80 < z_p.length(err21_s))
        {
            err21_s = z_p.set_form_length_s(err21_s, 80);
        }
        if (128 < z_p.length(z_p.err3_s))
        {
            z_p.err3_s = z_p.set_form_length_s(z_p.err3_s, 128);
        }
        z_mt_n.trace_v(1, "*?(ERROR)?*;" + z_p.err_s + " " + err21_s + " " + z_p.err3_s);


        // Re-entry from a nested call stops here after the trace; the guard is held until the end.
        if (sw_err_msg_b)
        {
            return;
        }
        sw_err_msg_b = true;
        // err_s is cut to 512 for the log and the dialog.
        if (512 < z_p.length(z_p.err_s))
        {
            z_p.err_s = z_p.set_form_length_s(z_p.err_s, 512);
        }

        // The repeat timer is stopped.
        timer_v(0);
        // The error log is written only in REAL test mode and for jobs other than ZZZZ000000.
        if (z_p.e2s_b(z_p.test_s, "REAL") && !z_p.e2s_b(z_p.job_s, "ZZZZ000000"))
        {
            z_mt_n.error_log_v
                (
                    (z_p.e2s_b(z_p.db_error_s, "")
                    ? "" : "DB[" + z_p.db_error_s + "]")
                    + z_p.err_s + " " + err21_s + " " + z_p.err3_s
                );
        }

        if (sw_abort)
        {
            // まちがえて猛烈に処理してしまうばあいもあるかもしれない
            // ので、再実行は何分繰返すなどの指定か必要になる
            if (!z_p.e2s_b(zzzz_arg_retry_s, ""))
            {
                // Retry: sleep for the sleep value in seconds, then relaunch the same job with the
                // count less one. Example: retry "3" and sleep "5" wait 5000 ms and pass
                // "ZZZZZZ_ARG_SLEEP=5 ZZZZZZ_ARG_RETRY=2 ".
                int k = 0;
                int j = z_p.to_int1s_i(zzzz_arg_retry_s);
                j = j - 1;
                k = z_p.to_int1s_i(zzzz_arg_sleep_s);
                // Exceptions from sleep_v are ignored, so the relaunch still happens.
                try
                {
                    z_p.sleep_v(k * 1000);
                }
                catch (System.Exception)
                {
                }

                z_mt_n.process_i(z_p.job_s,
                     (z_p.e2s_b(zzzz_arg_sleep_s, "") ? "" : "ZZZZZZ_ARG_SLEEP=" + zzzz_arg_sleep_s) + " " +
                     "ZZZZZZ_ARG_RETRY=" + j + " ",
                    "REAL");
                return;
            }
            else
            {
                // Without retry: roll back again, show the DB error, err_s, err21_s and err3_s on
                // separate lines, and clear sw_err so processing goes on.
                z_mt_n.sql_n.sql_close_v(z_p.ROLLBACK, 1);
                z_p.dialog_box_error_v(
                (z_p.e2s_b(z_p.db_error_s, "")
                     ? "" : "DB[" + z_p.db_error_s + "]")
                     + z_p.err_s + z_p.new_line_s() + err21_s + z_p.new_line_s() + z_p.err3_s
                , this.Text);
                z_mt_n.sw_err = z_p.SW_OFF_0;
            }
        }
        else
        {
            // With sw_abort false nothing is shown; the error line is written, opened with ADD and
            // UTF-8, to the ZZZZZZ_ABORT.TXT path from get_tmp_file_s, and sw_err is left as it
            // was.
            ii_write_l write_n = new ii_write_l(z_p);
            if (write_n.open_b(z_mt_n.get_tmp_file_s("ZZZZZZ_ABORT.TXT"), "ADD", "UTF-8,W"))
            {
                write_n.write_b(z_p.err_s + " " + err21_s + " " + z_p.err3_s);
                write_n.write_close_v();
            }
        }
        // Error texts are cleared so the next report starts empty.
        z_p.err_s = z_p.err2_s = z_p.err3_s = "";

        sw_err_msg_b = false;
        // sw_mouse 2 makes mouse_up_v drop the next left release rather than treat it as a click.
        z_p.sw_mouse = 2;

    }// err_v



    /// <summary>
    /// F2: outside 'F' mode, starts the job made of the first 8 characters of job_s; for
    /// "ABCD010205" that is "ABCD0102".
    /// </summary>
    private void menu_v()
    {
        if ('F' != z_mt_n.program_c)
        {
            z_mt_n.process_i(z_p.substring3_s(z_p.job_s, 0, 8), "", "REAL");
        }
    }


    /// <summary>
    /// F3: outside 'F' mode, starts ZZZZ010201 with BEGIN_ENTER and the current job_s as arguments.
    /// </summary>
    private void prog_v()
    {
        if ('F' != z_mt_n.program_c)
        {
            z_mt_n.process_i("ZZZZ010201", "ZZZZZZ_ARG_BEGIN_ENTER=BEGIN_ENTER " + "ZZZZZZ_ARG_JOB=" + z_p.job_s + " ", "REAL");
        }
    }


    /// <summary>
    /// F4: outside 'F' mode, starts ZZZZ010111 with no arguments.
    /// </summary>
    private void job_v()
    {
        if ('F' != z_mt_n.program_c)
        {
            z_mt_n.process_i("ZZZZ010111", "", "REAL");
        }
    }


    /// <summary>
    /// F1: outside 'F' mode, starts ZZZZ010101 with the same arguments as prog_v.
    /// </summary>
    private void help_v()
    {
        if ('F' != z_mt_n.program_c)
        {
            z_mt_n.process_i("ZZZZ010101", "ZZZZZZ_ARG_BEGIN_ENTER=BEGIN_ENTER " + "ZZZZZZ_ARG_JOB=" + z_p.job_s + " ", "REAL");
        }
    }


    // *#コピー
    // *  表示されているものをあたまから全部・・・
    private void copy_v()
    {
        // Rebuilds the page as plain text from the paint list, title text first, and puts it on
        // the clipboard.
        string wk_s = null; int x = 0;

        wk_s = z_mt_n.text_s + z_p.new_line_s();
        int y = 1; x = 1;
        // Entries are placed by row y and column x: newlines to reach y, spaces to reach x, then x
        // moves past the text by its form_length. The position only moves forward, so entries are
        // expected in row, then column, order. Example: (1,1,"AB"), (1,5,"CD"), (3,2,"E") give "AB
        // CD", an empty line, then " E".
        for (int i = 0; i < z_p.count_pa_i(z_mt_n.program_p.paint_list_n.pa_paint_a); ++i)
        {
            ii_paint_l paint_p = z_p.at_pa(z_mt_n.program_p.paint_list_n.pa_paint_a, i);
            if (paint_p.y > y)
            {
                while (paint_p.y > y)
                {
                    wk_s = wk_s + z_p.new_line_s();
                    ++y;
                }
                x = 1;
            }
            if (paint_p.x > x)
            {
                wk_s = wk_s + z_p.pad_end_s("", paint_p.x - x);
            }
            x = paint_p.x;
            wk_s = wk_s + paint_p.data_s;
            x += z_p.form_length(paint_p.data_s);
        }
        z_p.set_clipboard_v(wk_s + z_p.new_line_s());

    }// copy_v


    // *-----------------------
    // * ペースト
    // *-----------------------
    private void paste_v()
    {
        // With input active and a non-empty clipboard, the clipboard text is typed through
        // keyboard_n.auto_v.
        if (0 != z_mt_n.sw_keyboard)
        {
            if (false == z_p.e2s_b(z_p.get_clipboard_s(), ""))
            {
                z_mt_n.program_p.keyboard_n.auto_v(0, z_p.get_clipboard_s());
            }
        }
        // Checked after auto_v, so if typing switched the keyboard off the program is stepped
        // through key_press_v().
        if (0 == z_mt_n.sw_keyboard)
        {
            key_press_v();
        }
    }


    // *-----------------------
    // *  プリント
    // *-----------------------
    private void print_v(System.Object o_ni, System.Drawing.Printing.PrintPageEventArgs e_ni)
    {
        // sw_printer is 1 only while the page is drawn.
        z_p.sw_printer = 1;
        System.Drawing.Graphics g = e_ni.Graphics;
        // *とりあえず文字のピッチを直接変えたかったので、直接書いちゃう
        float xw = (float)e_ni.MarginBounds.Width / (float)z_mt_n.program_p.form_x_max;
        int ymax;

        // Rows: line_max for NOT programs, form_y_max otherwise.
        ymax = (z_p.e2s_b(z_mt_n.program_p.program_s, "NOT") ? z_mt_n.program_p.line_max : z_mt_n.program_p.form_y_max);

        // Each row is two cell units high, and the smaller of column width and half the row height
        // is the cell size. Example: 650 by 900 margins, 80 columns and 25 rows give xw 8.125, yw
        // 18, cell 8.125 and font size 8.
        float yw = e_ni.MarginBounds.Height / (2f * ymax);
        float y0 = e_ni.MarginBounds.Top;
        float x0 = e_ni.MarginBounds.Left;

        float wk = xw < yw ? xw : yw;
        int high = (int)wk;
        System.Drawing.Font F;
        F = z_p.font_n(z_p.lang_font_org_s, high);
        z_p.y_geta_printer = 0;
        // The background covers the whole grid; the paint list starts two cell units below the
        // title, which is drawn at the top-left margin in black.
        z_mt_n.fill_rect_geta_v(g, z_p.Brush_nx[z_p.BACKCOLOR], x0, y0, wk * z_mt_n.program_p.form_x_max, wk * 2f * ymax);
        if (null != z_mt_n.program_p)
        z_mt_n.program_p.paint_list_n.on_paint_v(g, 1, ((int)wk), ((int)wk * 2), F, x0, y0 + ((int)wk) * 2, x0 + wk * z_mt_n.program_p.form_x_max);
        z_mt_n.draw_string_geta_v(g, z_mt_n.text_s, F, System.Drawing.Brushes.Black, x0, y0);
        z_p.sw_printer = 0;
    }// print_v
    private void mouse_wheel_v(System.Object o_ni, System.Windows.Forms.MouseEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "mouse_move(");
        // A positive Delta, the wheel turned away from the user, scrolls up; any other value
        // scrolls down.
        if (0 < e_ni.Delta)
        {
            z_mt_n.program_p.scroll_y_line_up_v(2);
        }
        else
        {
            z_mt_n.program_p.scroll_y_line_down_v(2);

        }
        caret_set_v();
    }//mouse_wheeel


    private int y_mouse(int y_ii)
    {
        // Row from pixels, 1-based, never below 1. Example: lang_y_mouse 4, lang_y_high 16 and y
        // 40 give 36 / 16 + 1 = 3.
        int v = (y_ii - z_p.lang_y_mouse) / z_p.lang_y_high + 1;
        if (1 > v) v = 1;
        return (v);

    }// y_mouse
    private int x_mouse(int x_ii)
    {
        // Adding half a cell rounds to the nearest cell border. Example: lang_x_mouse 2, width 8
        // and x 50 give 52 / 8 = 6; the result is at least 1.
        int v = (x_ii - z_p.lang_x_mouse + z_p.lang_x_width / 2) / z_p.lang_x_width;
        if (1 > v) v = 1;
        return (v);

    }// x_mouse
    /// <summary>
    /// Stores the event position and turns the button into 1, 2, 3 or 0 for the handlers below.
    /// </summary>
    private void mouse_point_v(System.Windows.Forms.MouseEventArgs e_ni)
    {
        x_mouse_i = e_ni.X;
        y_mouse_i = e_ni.Y;
        if (System.Windows.Forms.MouseButtons.Left == e_ni.Button)
            mouse_button = 1;
        else
        if (System.Windows.Forms.MouseButtons.Middle == e_ni.Button)
            mouse_button = 2;
        else
        if (System.Windows.Forms.MouseButtons.Right == e_ni.Button)
            mouse_button = 3;
        else
            mouse_button = 0;
    }//mouse_point_v


    private void mouse_down_v(System.Object o_ni, System.Windows.Forms.MouseEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "mouse_press(");
        mouse_point_v(e_ni);

        // Presses of buttons other than left, middle and right (code 0) are ignored.
        if (0 == mouse_button)
        {
            // keybrd
            return;
        }
        // The press cell is kept for the move and release handlers.
        x_mouse_down = x_mouse(x_mouse_i);
        y_mouse_down = y_mouse(y_mouse_i);
        // While sw_focus is below FOCUS_ON_TO_ON_1, a press only completes the focus and redraws
        // the caret; sw_mouse is not set to 1, so the release does not act as a click.
        if (z_p.FOCUS_ON_TO_ON_1 > z_mt_n.sw_focus)
        {
            z_mt_n.sw_focus = z_p.FOCUS_ON_TO_ON_1;
            if (0 != z_mt_n.sw_keyboard)
            {
                z_mt_n.program_p.keyboard_n.caret_v();
            }
        }
        else
        {
            // sw_mouse 1: a click is pending until the pointer moves to another column or the
            // button is released.
            z_p.sw_mouse = 1;
        }
    }//mouse_press_v

    private void mouse_move_v(System.Object o_ni, System.Windows.Forms.MouseEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "mouse_move(");
        mouse_point_v(e_ni);
        // Only left-button drags select text.
        if (1 != mouse_button) return;

        // Moving to another column turns a pending or idle press into a drag (sw_mouse 2).
        if (z_p.e3i_b(z_p.sw_mouse, 0, 1))
        {
            if (x_mouse_down != x_mouse(x_mouse_i))
            {
                z_p.sw_mouse = 2;
            }
        }
        // A selection starts only when dragging right of the press column; the previous highlight
        // is repainted away first.
        if (2 == z_p.sw_mouse
        && x_mouse_down < x_mouse(x_mouse_i))
        {
            if (null != z_mt_n.mouse_paint_p)
            {
                z_mt_n.mouse_paint_p.on_paint_v();
                z_mt_n.mouse_paint_p = null;

            }
            y_offset = z_mt_n.program_p.offset_y_i(y_mouse_down, x_mouse_down);
            x_offset = z_mt_n.program_p.offset_x_i(y_mouse_down);
            // Finds the paint entry covering the press cell, scanning in list order and stopping
            // once an entry's row passes the press row.
            for (int i = 0; i < z_p.count_pa_i(z_mt_n.program_p.paint_list_n.pa_paint_a); ++i)
            {
                z_mt_n.mouse_paint_p = z_p.at_pa(z_mt_n.program_p.paint_list_n.pa_paint_a, i);

                if (z_mt_n.mouse_paint_p.y - y_offset > y_mouse_down)
                    break;

                if (z_mt_n.mouse_paint_p.y - y_offset == y_mouse_down
                && z_mt_n.mouse_paint_p.x - x_offset <= x_mouse_down
                && z_mt_n.mouse_paint_p.x + z_mt_n.mouse_paint_p.length - x_offset > x_mouse_down)
                {
                    int pi = 0;
                    z_p.sw_mouse = 3;

                    // Column inside the entry's text; form_position_code gives a correction taken
                    // off x_mouse_down, and form_position maps the corrected column to the start
                    // index of the selection.
                    pi = x_mouse_down - z_mt_n.mouse_paint_p.x + x_offset;
                    x_mouse_down -= z_p.form_position_code(z_mt_n.mouse_paint_p.data_s, pi);

                    pi = x_mouse_down - z_mt_n.mouse_paint_p.x + x_offset;
                    x_mouse_start = z_p.form_position(z_mt_n.mouse_paint_p.data_s, pi);
                    x_mouse_stop = x_mouse_start;
                    break;

                }
            }//for

        }
        // sw_mouse 3: extend and copy the selection on every move.
        if (3 == z_p.sw_mouse)
        {
            mouse_copy_v(x_mouse(x_mouse_i));
        }
    }//mouse_move_v()





    /// <summary>
    /// Extends the selection in mouse_paint_p up to column x_ii, highlights it and copies it to the
    /// clipboard, so each drag step replaces the clipboard text.
    /// </summary>
    private void mouse_copy_v(int x_ii)
    {
        if (null == z_mt_n.mouse_paint_p) return;

        y_offset = z_mt_n.program_p.offset_y_i(y_mouse_down, x_mouse_down);
        x_offset = z_mt_n.program_p.offset_x_i(y_mouse_down);

        int i = 0;

        // The end column is capped at the last column of the entry.
        i = z_mt_n.mouse_paint_p.x + z_mt_n.mouse_paint_p.length - x_offset;
        if (i < x_ii)
            x_ii = i;
        i = x_ii - z_mt_n.mouse_paint_p.x + x_offset;
        x_ii += z_p.form_position_code(z_mt_n.mouse_paint_p.data_s, i);

        // The stop only grows, so dragging back to the left does not shrink the selection.
        if (x_mouse_stop < x_ii)
            x_mouse_stop = x_ii;

        int j = z_p.form_position(z_mt_n.mouse_paint_p.data_s, x_mouse_stop - z_mt_n.mouse_paint_p.x + x_offset);


        // Nothing is copied until the stop lies past the start.
        if (j <= x_mouse_start)
            return;

        string s = z_p.substring3_s(z_mt_n.mouse_paint_p.data_s, x_mouse_start, j - x_mouse_start);

        // The clipboard is set only when text_renderer_b reports the highlight was drawn.
        if (false == z_mt_n.text_renderer_b(z_p.Graphics_n, s,
        x_mouse_down, y_mouse_down, z_p.Font_n,
            System.Drawing.Color.Black, z_p.Brush_n('D'), 0.0f, 0.0f, 0))
            return;

        z_p.set_clipboard_v(s);
        return;
    }//mouse_copy_v()


    /// <summary>
    /// Decides what a left click did: Escape on row 1, paste on the caret cell, paging or record
    /// picking in START and SET kinds, and a search of the field lists otherwise.
    /// </summary>
    private void mouse_up_v(System.Object o_ni, System.Windows.Forms.MouseEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "mouse_release(");
        mouse_point_v(e_ni);
        if (0 == mouse_button) return;
        // Middle and right buttons only reset the caret and report any abort.
        if (1 != mouse_button)
        {
            mouse_fin_v();
            return;
        }

        // Ending a drag selection copies it one last time.
        if (3 == z_p.sw_mouse)
        {
            z_p.sw_mouse = 0;
            mouse_copy_v(x_mouse(x_mouse_i));
            return;
        }
        // A drag that selected nothing, or a click while input is off, is dropped.
        if (2 == z_p.sw_mouse || 0 == z_mt_n.sw_keyboard)
        {
            z_p.sw_mouse = 0;
            return;
        }
        y_offset = z_mt_n.program_p.offset_y_i(y_mouse_down, x_mouse_down);
        x_offset = z_mt_n.program_p.offset_x_i(y_mouse_down);
        // Only a pending click (1) or sw_mouse -1 is acted on.
        if (1 != z_p.sw_mouse
        && -1 != z_p.sw_mouse) return;

        z_p.sw_mouse = 0;
        // A click on row 1 acts as Escape.
        if (1 == y_mouse_down)
        {
            key_down_single_v(System.Windows.Forms.Keys.Escape, false, false, false);
            mouse_fin_v();
        }
        else
        if (!(
            y_mouse_down != z_mt_n.program_p.keyboard_n.caret_line() - (y_offset)
            ||
            x_mouse_down != z_mt_n.program_p.keyboard_n.caret_column_form() - x_offset
            &&
            (x_mouse_down != z_mt_n.program_p.keyboard_n.caret_column_form() - x_offset + 1
                       ||  2 != z_mt_n.program_p.keyboard_n.caret_length()) 
            ))
        {
            // The click hit the caret cell, or the cell after it when the caret spans two columns:
            // paste.
            paste_v();
            mouse_fin_v();
        }
        else
        if (z_p.e3s_b(z_mt_n.program_p.now_kind_s, "START", "SET"))
        {
            // In START and SET kinds the click_data_top row pages up and the click_data_bottom row
            // pages down.
            if (z_mt_n.program_p.click_data_top == y_mouse_down)
            {
                z_mt_n.program_p.scroll_y_page_up_v(1);
                mouse_fin_v();
            }
            else
            if (z_mt_n.program_p.click_data_bottom == y_mouse_down)
            {
                // With OUTPUT and control C_0, or INPUT and control C_2, paging down stops once
                // line_now + page_now × form_max + 1 exceeds record_max.
                if (z_p.e2s_b(z_mt_n.program_p.program_s, "OUTPUT") && 0 != z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0]
                || z_p.e2s_b(z_mt_n.program_p.program_s, "INPUT") && 0 != z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_2])
                {
                    if (z_mt_n.program_p.line_now + (z_mt_n.program_p.page_now * z_mt_n.program_p.form_max) + 1 > z_mt_n.program_p.record_max)
                    {
                        mouse_fin_v();
                        return;
                    }
                }
                z_mt_n.program_p.scroll_y_page_down_v(1);
                mouse_fin_v();
            }
            else
            {
                // Line number in the list area; with line_offset above 1 each record spans that
                // many rows. Example: line_start 5, line_offset 2 and a click on row 8 give 4,
                // then (4 + 2) / 2 = 3.
                line_cnt = y_mouse_down - z_mt_n.program_p.line_start + 1;
                if (1 < z_mt_n.program_p.line_offset)
                {
                    line_cnt = (line_cnt + z_mt_n.program_p.line_offset) / (1 > z_mt_n.program_p.line_offset ? 1 : z_mt_n.program_p.line_offset);
                }
                // Column group from the press column, dividing by at least 1 and capped at
                // column_occurs.
                column_cnt = x_mouse_down / (1 > z_mt_n.program_p.column_offset ? 1 : z_mt_n.program_p.column_offset) + 1;
                if (column_cnt > z_mt_n.program_p.column_occurs)
                {
                    column_cnt = z_mt_n.program_p.column_occurs;
                }
                cnt = line_cnt + (column_cnt - 1) * z_mt_n.program_p.line_occurs;
                // Under the same controls a record beyond record_max on the current page is
                // refused.
                if (z_p.e2s_b(z_mt_n.program_p.program_s, "OUTPUT") && 0 != z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0]
                || z_p.e2s_b(z_mt_n.program_p.program_s, "INPUT") && 0 != z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_2])
                {
                    if (cnt + (z_mt_n.program_p.page_now - 1) * z_mt_n.program_p.form_max > z_mt_n.program_p.record_max)
                    {
                        mouse_ng_v(e_ni);
                        return;
                    }
                }
                // A line outside 1 to line_occurs falls back to mouse_ng_v.
                if (1 > line_cnt
                || line_cnt > z_mt_n.program_p.line_occurs)
                {
                    mouse_ng_v(e_ni);
                    return;
                }
                // The clicked line and column are handed to program_p.
                z_mt_n.program_p.click_line_cnt = line_cnt;
                z_mt_n.program_p.click_column_cnt = column_cnt;

                // In SET kind a Left key is sent only at set_input_start, and for OUTPUT only with
                // C_0; otherwise the click ends. After the Left key the steps after this if-else
                // chain still run.
                if (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "SET"))
                {
                    if (z_mt_n.program_p.set_input_start == z_mt_n.program_p.now_cnt
                    && (!z_p.e2s_b(z_mt_n.program_p.program_s, "OUTPUT")
                    || z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0] != 0))
                    {
                        key_down_single_v(System.Windows.Forms.Keys.Left, false, false, false);
                    }
                    else
                    {
                        mouse_fin_v();
                        return;
                    }
                }
                else
                if (z_mt_n.program_p.line_cnt == z_mt_n.program_p.click_line_cnt
                && (z_mt_n.program_p.column_cnt == z_mt_n.program_p.click_column_cnt))
                {
                    // Clicking the current line and column sends '0' for OUTPUT programs or INPUT
                    // with C_0; other cases go to mouse_ng_v.
                    if (!z_p.e2s_b(z_mt_n.program_p.program_s, "INPUT")
                    || 0 == z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0])
                    {
                        if (!z_p.e2s_b(z_mt_n.program_p.program_s, "OUTPUT"))
                        {
                            mouse_ng_v(e_ni);
                            return;
                        }
                    }
                    key_press_v('0');
                    mouse_fin_v();
                    return;
                }
                // Another record: flag the click for program_p, step with no key, then send '0'
                // for OUTPUT programs; others go to mouse_ng_v.
                z_mt_n.program_p.sw_click_program_b = true;
                key_down_single_v(System.Windows.Forms.Keys.None, false, false, false);
                if (!z_p.e2s_b(z_mt_n.program_p.program_s, "OUTPUT"))
                {
                    mouse_ng_v(e_ni);
                    return;
                }
                key_press_v('0');
                mouse_fin_v();
                return;
            }
        }
        else
            mouse_ng_v(e_ni);
    }//mouse_up_v


    /// <summary>
    /// Handles clicks that did not pick a record, and always ends with mouse_fin_v.
    /// </summary>
    public void mouse_ng_v(System.Windows.Forms.MouseEventArgs e_ni)
    {
        // In START, a row strictly between 1 and click_data_top acts as Left.
        if (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START")
        && 1 < y_mouse_down 
        && z_mt_n.program_p.click_data_top > y_mouse_down )
        {
            key_down_single_v(System.Windows.Forms.Keys.Left, false, false, false);
            mouse_fin_v();
        }
        else
        {
            // In SET, rows from click_set_top to click_set_bottom are searched in da_set_a with no
            // offsets.
            if (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "SET"))
            {
                if (z_mt_n.program_p.click_set_top <= y_mouse_down && z_mt_n.program_p.click_set_bottom >= y_mouse_down)
                {
                    mouse_move_v(z_mt_n.program_p.da_set_a, x_mouse_i, 0, 0);
                    mouse_fin_v();
                    return;
                }
            }
            if (z_p.e2s_b(z_mt_n.program_p.now_kind_s, "DATA"))
            {
                // In DATA, da_data_a is searched with a row offset that takes away the current
                // record's rows and the scroll top; for a non-NOT program on line_cnt 1 the +1 and
                // -1 cancel, leaving y_offset minus scroll_y_line_top.
                mouse_move_v(z_mt_n.program_p.da_data_a, x_mouse_i, x_offset, y_offset + (z_p.e2s_b(z_mt_n.program_p.program_s, "NOT") ? 0 : 1) - (z_mt_n.program_p.line_cnt - 1) * z_mt_n.program_p.line_offset - 1 - z_mt_n.program_p.scroll_y_line_top);
            }
            mouse_fin_v();
        }
    }//

    /// <summary>
    /// Shared ending of click handling: reset the caret, then report and close on abort.
    /// </summary>
    private void mouse_fin_v()
    {
        caret_set_v();
        if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
            fin_v();
    }

    /// <summary>
    /// Finds the field under the press in da_ai and acts on the first hit, in three passes: back
    /// along the left_cnt chain from now_cnt, forward from now_cnt, then from 1 up to now_cnt with
    /// sw 0, where a hit only ends the search.
    /// </summary>
    private void mouse_move_v(System.Collections.ArrayList da_ai, int x_ii, int x_offset_ii, int y_offset_ii)
    {
        // The left_cnt chain ends at -1; index 0 and indexes beyond the list are skipped.
        for (int i = z_mt_n.program_p.now_cnt; -1 != i; i = z_p.at_da(da_ai, i).left_cnt)
        {
            if (0 < i && z_p.count_da_i(da_ai) > i)
            {
                if (mouse_move2_b(i, 1, z_p.at_da(da_ai, i), x_ii, x_offset_ii, y_offset_ii))
                {
                    return;
                }
            }
        }

        for (int i = z_mt_n.program_p.now_cnt; i < z_p.count_da_i(da_ai); ++i)
        {
            if (mouse_move2_b(i, 1, z_p.at_da(da_ai, i), x_ii, x_offset_ii, y_offset_ii))
            {
                return;
            }
        }//for

        // Fields before now_cnt that are not on the chain can be hit but do not move the cursor.
        for (int i = 1; i < z_mt_n.program_p.now_cnt; ++i)
        {
            if (mouse_move2_b(i, 0, z_p.at_da(da_ai, i), x_ii, x_offset_ii, y_offset_ii))
            {
                return;
            }
        }//for

    }//mouse_move_v(
    /// <summary>
    /// Acts on one field if the press lies inside it; returns true when the search should stop.
    /// </summary>
    private bool mouse_move2_b(
    int i_ii,
    int sw_ii,
    ii_data_l data_ni,
    int x_ii, int x_offset_ii, int y_offset_ii)
    {
        // Fields marked 'N' are never clickable.
        if ('N' == data_ni.mark2_c)
        {
            return (false);
        }

        if (mouse_point_b(x_ii, data_ni, x_offset_ii, y_offset_ii))
        {
            // 'O' fields run their CLICK section in NOT programs or SET kind, then step the
            // program if sw_click_b is set or an error is pending; the search stops either way.
            if ('O' == data_ni.mark2_c)
            {
                if (z_p.e2s_b(z_mt_n.program_p.program_s, "NOT")
                || z_p.e2s_b(z_mt_n.program_p.now_kind_s, "SET"))
                {
                    z_mt_n.program_p.section_n.section("CLICK", data_ni, 0);
                    if (z_p.sw_click_b || z_p.SW_OFF_0 != z_mt_n.sw_err) // _CLICK's keys or the error's message (as the 006 copy)
                    {
                        z_p.sw_click_b = false;
                        key_press_v();
                    }
                }
                return (true);
            }
            else
            {
                // The current field in SET kind is confirmed with Return.
                if (i_ii == z_mt_n.program_p.now_cnt
                && z_p.e2s_b(z_mt_n.program_p.now_kind_s, "SET"))
                {
                    key_down_single_v(System.Windows.Forms.Keys.Return, false, false, false);
                    return (true);
                }
                if (i_ii == z_mt_n.program_p.now_cnt
                || 0 == sw_ii)
                {
                    return (true);
                }
                // An earlier field moves now_cnt back to it, a later one is reached by setting
                // skip_cnt, and either way the program is stepped with no key.
                if (i_ii < z_mt_n.program_p.now_cnt)
                {
                    z_mt_n.program_p.now_cnt = i_ii;
                }
                else
                {
                    z_mt_n.program_p.skip_cnt = i_ii;
                }

                key_down_single_v(System.Windows.Forms.Keys.None, false, false, false);
                return (true);
            }
        }
        return (false);
    }// mouse_move2_b
    /// <summary>
    /// Hit test in pixels: same row, and x within the field's columns shifted one pixel left.
    /// Example: column 5, length0 3, 8-pixel cells and no offset accept x from 31 up to 62.
    /// </summary>
    private bool mouse_point_b(int x_ii, ii_data_l data_ni, int x_offset_ii, int y_offset_ii)
    {
        if (y_mouse_down == data_ni.line - y_offset_ii && x_ii >= ((data_ni.column - x_offset_ii - 1) * z_p.lang_x_width) - 1
            && x_ii < ((data_ni.column - x_offset_ii + data_ni.length0) * z_p.lang_x_width) - 1)
        {
            return (true);
        }
        return (false);
    }//mouse_point_b(





    /// <summary>
    /// Sizes the window to the current program's grid and shows or hides the scroll bars. sw_ii 1
    /// forces the work; otherwise it runs only when the size or a bar setting changed since the
    /// last call, tracked in z_p.x_now, y_now, scroll_x_now and scroll_y_now.
    /// </summary>
    public void resize_v(int sw_ii)
    {
        int a = 0, b = 0;

        if (null == z_mt_n.program_p)
        {
            return;
        }

        // Width: form_x_max + 1 cells plus one lang_y_high when the vertical bar is on; height:
        // form_y_max rows plus sw_x_scroll rows. Example: 8-pixel cells, form_x_max 79 and no bar
        // give 640.
        a = z_p.lang_x_width * (z_mt_n.program_p.form_x_max + 1 ) + (z_mt_n.program_p.sw_y_scroll == 0 ? 0 : 1 ) * z_p.lang_y_high;
        b = z_p.lang_y_high * z_mt_n.program_p.form_y_max + z_mt_n.program_p.sw_x_scroll * z_p.lang_y_high;

        // Refreshes the window point before it is compared and possibly reset below.
        z_mt_n.window_point_v();

        if (1 == sw_ii
        || (z_mt_n.program_p.sw_x_scroll != z_p.scroll_x_now
                || z_mt_n.program_p.sw_y_scroll != z_p.scroll_y_now
                || a != z_p.x_now || b != z_p.y_now))
        {


            // The window is resized only when a dimension changed, even when forced.
            if (b != z_p.y_now || a != z_p.x_now)
            {
                z_mt_n.window_size_v(a, b);
            }
            if (1 == sw_ii
            || z_mt_n.program_p.sw_x_scroll != z_p.scroll_x_now
            || a != z_p.x_now)
            {
                // When x_window_size less the point and five row heights is below the new width,
                // x_window_point goes back to one cell width.
                if (z_mt_n.x_window_size - z_mt_n.x_window_point - (z_p.lang_y_high * 5) < a)
                {
                    z_mt_n.x_window_point = z_p.lang_x_width;
                }
                if (0 == z_mt_n.program_p.sw_x_scroll)
                {
                    x_scroll_n.hide_v();
                }
                else
                {
                    // Showing a bar resets scroll_cnt and the bar value to 0.
                    z_mt_n.program_p.scroll_cnt = 0;
                    x_scroll_n.set_value_v(0);

                    // The maximum is form_right_max rounded up to whole pages of form_x_max + 1
                    // columns, less 1, with one page as the large change. Example: form_right_max
                    // 200 and form_x_max 79 give 3 pages, so 239 and 80.
                    x_scroll_n.set_max_large_v((z_mt_n.program_p.form_right_max / (z_mt_n.program_p.form_x_max +1) + (z_mt_n.program_p.form_right_max % (z_mt_n.program_p.form_x_max +1) == 0 ? 0 : 1) ) * (z_mt_n.program_p.form_x_max+1) - 1 , z_mt_n.program_p.form_x_max + 1);
                    x_scroll_n.scroll_n.Size = new System.Drawing.Size(z_p.lang_x_width * z_mt_n.program_p.form_x_max, z_p.lang_y_high);

                    x_scroll_n.scroll_n.Dock = System.Windows.Forms.DockStyle.Bottom;
                    x_scroll_n.show_v();

                }
                z_p.scroll_x_now = z_mt_n.program_p.sw_x_scroll;
            }
            if (1 == sw_ii
            || z_mt_n.program_p.sw_y_scroll != z_p.scroll_y_now
            || b != z_p.y_now)
            {
                if (z_mt_n.y_window_size - z_mt_n.y_window_point - (z_p.lang_y_high * 5) < b)
                {
                    z_mt_n.y_window_point = z_p.lang_y_high;
                }
                if (0 == z_mt_n.program_p.sw_y_scroll)
                {
                    y_scroll_n.hide_v();
                }
                else
                {
                    z_mt_n.program_p.scroll_cnt = 0;
                    y_scroll_n.set_value_v(0);
                    // Vertical range and page size come straight from program_p.
                    y_scroll_n.set_max_large_v(z_mt_n.program_p.y_maximum, z_mt_n.program_p.y_largechange);

                    y_scroll_n.scroll_n.Size = new System.Drawing.Size(z_p.lang_y_high, z_p.lang_y_high * z_mt_n.program_p.form_y_max);
                    y_scroll_n.scroll_n.Dock = System.Windows.Forms.DockStyle.Right;
                    y_scroll_n.show_v();
                }
                z_p.scroll_y_now = z_mt_n.program_p.sw_y_scroll;
            }


            // Remembers the applied size for the next comparison, then moves the form; a failure
            // of the move is ignored.
            z_p.y_now = b;
            z_p.x_now = a;
            try
            {
                ixmenu_p.SetDesktopLocation(z_mt_n.x_window_point, z_mt_n.y_window_point);
            }
            catch (System.Exception)
            {
            }

        }


    }// resize_v
    protected override void OnResize(System.EventArgs e_i)
    {
        z_p.t_v(z_p.ME, "resize(");
        // Ignored until the constructor sets sw_load_b; afterwards every resize forces
        // resize_v(1).
        if (sw_load_b)
        {
            resize_v(1);
        }
    }//on_resize


    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "on_paint(");

        // The first paint after focus returns moves sw_focus from FOCUS_OFF_TO_ON_0 to
        // FOCUS_ON_TO_ON_1.
        if (z_p.FOCUS_OFF_TO_ON_0 == z_mt_n.sw_focus)
        {
            z_mt_n.sw_focus = z_p.FOCUS_ON_TO_ON_1;
        }
        // Any sw_close value other than -1 becomes 1 at each paint.
        if (-1 == ixmenu_p.sw_close) ixmenu_p.Close(); // the programs ended before the window was shown (close_v)
        else ixmenu_p.sw_close = 1;
        // Paint errors are swallowed.
        try
        {
            if (null != z_mt_n.program_p)
                z_mt_n.program_p.paint_list_n.on_paint_v();
        }
        catch (System.Exception)
        {
        }

    }//on_paint

    /// <summary>
    /// Reports a pending error through err_v and closes the form on abort; returns at once while
    /// err_v is already reporting.
    /// </summary>
    public void fin_v()
    {
        if (sw_err_msg_b) return;

        if (z_p.SW_OFF_0 != z_mt_n.sw_err)
        {
            err_v();
        }

        // An abort recorded in sw_err closes the form except in 'J' mode; sw_program -9, set by
        // abort_v, closes it in every mode.
        if (z_p.SW_ABORT_9 == z_mt_n.sw_err && 'J' != z_mt_n.program_c
        || -9 == z_p.sw_program)
        {
            ixmenu_p.close_v();
            
        }

    }//fin_v()




    // *--------
    // * Popup
    // *---------
    protected override void OnLostFocus(System.EventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "focus_off(");

        // sw_mouse -1 is cleared so it does not outlive the focus.
        if (-1 == z_p.sw_mouse)
        {
            z_p.sw_mouse = 0;
        }
        try
        {
            // Focus sequence: losing focus sets FOCUS_OFF_M1, on_focus_v moves it to
            // FOCUS_OFF_TO_ON_0, and the next paint or mouse press sets FOCUS_ON_TO_ON_1.
            z_mt_n.sw_focus = z_p.FOCUS_OFF_M1;
            if (0 != z_mt_n.sw_keyboard)
            {
                if (null != z_mt_n.program_p)
                    z_mt_n.program_p.keyboard_n.caret_v();
            }
        }
        catch (System.Exception)
        {
        }

    }//foucs_n

    protected override void OnGotFocus(System.EventArgs e_ni)
    {
        z_p.t_v(z_p.ME, "focus_on(");
        on_focus_v();

        return;
    }//OnGotFocus_v



    public void on_focus_v()
    {
        // Only FOCUS_START_M2 and FOCUS_OFF_M1 step to FOCUS_OFF_TO_ON_0; other values are kept.
        if (z_p.e3i_b(z_mt_n.sw_focus, z_p.FOCUS_START_M2, z_p.FOCUS_OFF_M1))
        {
            z_mt_n.sw_focus = z_p.FOCUS_OFF_TO_ON_0;
        }
        caret_set_v();

    }// focus


    // *-----------------------
    // *  プリント
    // *-----------------------
    private void print_v()
    {
        try
        {
            System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument();
            System.Windows.Forms.PrintDialog pd = new System.Windows.Forms.PrintDialog();
            pd.Document = doc;
            // The page handler is attached only after OK; it never sets HasMorePages, so one page
            // is printed.
            System.Windows.Forms.DialogResult result = pd.ShowDialog();
            // ShowDialogの戻り値で処理を分岐
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                doc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(print_v);
                doc.Print();
            }
        }
        catch (System.Exception e)
        {
            // Print errors are shown in a dialog titled Print.
            z_p.dialog_box_error_v(z_p.message_s(e), "Print");
        }
    }// print_v

    /// <summary>
    /// Sets z_p.timer in milliseconds: 0 stops the repeat timer and clears sw_beep when it is 1,
    /// any other value starts it with that interval and AutoReset.
    /// </summary>
    public void timer_v(int i_ii)
    {
        z_p.timer = i_ii;
        if (0 == z_p.timer)
        {
            if (1 == z_p.sw_beep)
            {
                z_p.sw_beep = 0;
            }
            Timer_n.Stop();
            Timer_n.Close();
        }
        else
        {
            Timer_n.Interval = z_p.timer;
            Timer_n.AutoReset = true;
            Timer_n.Start();
        }
    }//timer_v

    public void timer_udp_v()
    {
        // Ticks every millisecond; on_timer_udp_v returns on each tick until sw_keyboard is 1 and
        // then stops it.
        Timer_udp_n.Interval = 1;
        Timer_udp_n.AutoReset = true;
        Timer_udp_n.Start();
    }//timer_udp_v()

    private void context_menu_v()
    {
        // The help, menu, program and job items are left out in 'F' mode, matching the F1 to F4
        // handlers, which do nothing there.
        if ('F' != z_mt_n.program_c)
        {
            menu_item_v("Help (F1)", (help_vn));
            menu_item_v("Menu (F2)", (menu_vn));
            menu_item_v("Program Source (F3)", (prog_vn));
            menu_item_v("Menu List (F4)", (job_vn));
        }
        menu_item_v("Scroll Up Page (F5)", (scroll_y_page_up_vn));
        menu_item_v("Scroll Up Line (Shift+F5)", (scroll_y_line_up_vn));

        menu_item_v("Scroll Down Page (F6)", (scroll_y_page_down_vn));
        menu_item_v("Scroll Down Line (Shift+F6)", (scroll_y_line_down_vn));

        menu_item_v("Scroll Rigth Page (F7)", (scroll_x_page_up_vn));
        menu_item_v("Scroll Rigth Line (Shift+F7)", (scroll_x_line_up_vn));

        menu_item_v("Scroll Left Page (F8)", (scroll_x_page_down_vn));
        menu_item_v("Scroll Left Line (Shift+F8)", (scroll_x_line_down_vn));
        menu_item_v("Print (Ctrl+P)", (print_vn));
        menu_item_v("Copy Page (Ctrl+A)", (copy_vn));
        menu_item_v("Paste (Ctrl+V)", (paste_vn));
        menu_item_v("On  IME", (ime_on_vn));
        menu_item_v("Off IME", (ime_off_vn));

        // Called once, from the constructor after the arguments have fixed program_c.
        this.ContextMenuStrip = popup_menu_n;
    }//context_menu_v


    /// <summary>
    /// Adds a text item with no image and the given click handler.
    /// </summary>
    private void menu_item_v(string si, System.EventHandler e_ni)
    {
        popup_menu_n.Items.Add(si, (System.Drawing.Image)null, e_ni);
    }//menu_item_v




    private void help_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        help_v();
    }// help_vn
    private void menu_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        menu_v();
    }// menu_vn
    private void prog_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        prog_v();
    }// prog_vn
    private void job_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        job_v();
    }// job_vn
    private void scroll_y_page_up_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_y_page_up_v();
    }
    /// <summary>
    /// The vertical scroll items check for an abort and reset the caret like F5 and F6; the
    /// horizontal ones below only scroll.
    /// </summary>
    private void scroll_y_page_up_v()
    {
        z_mt_n.program_p.scroll_y_page_up_v(2);
        if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
            fin_v();
        caret_set_v();
    }


    private void scroll_y_page_down_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_y_page_down_v();
    }
    private void scroll_y_page_down_v()
    {
        z_mt_n.program_p.scroll_y_page_down_v(2);
        if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
            fin_v();
        caret_set_v();
    }// scroll_y_page_down_v

    private void scroll_y_line_up_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_y_line_up_v();
    }// scroll_y_line_up_vn
    private void scroll_y_line_up_v()
    {
        z_mt_n.program_p.scroll_y_line_up_v(2);
        if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
            fin_v();
        caret_set_v();
    }

    private void scroll_y_line_down_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_y_line_down_v();
    }// scroll_y_line_down_vn
    private void scroll_y_line_down_v()
    {
        z_mt_n.program_p.scroll_y_line_down_v(2);
        if (z_p.SW_ABORT_9 == z_mt_n.sw_err)
            fin_v();
        caret_set_v();
    }

    private void scroll_x_page_up_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_x_page_up_v();
    }// scroll_x_page_up_vn
    private void scroll_x_page_up_v()
    {
        z_mt_n.program_p.scroll_x_page_up_v();
    }


    private void scroll_x_page_down_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_x_page_down_v();
    }// scroll_x_page_down_vn
    private void scroll_x_page_down_v()
    {
        z_mt_n.program_p.scroll_x_page_down_v();
    }

    private void scroll_x_line_up_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_x_line_up_v();
    }// scroll_x_line_up_vn
    private void scroll_x_line_up_v()
    {
        z_mt_n.program_p.scroll_x_line_up_v();
    }

    private void scroll_x_line_down_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        scroll_x_line_down_v();
    }// scroll_x_line_down_vn
    private void scroll_x_line_down_v()
    {
        z_mt_n.program_p.scroll_x_line_down_v();
    }

    private void copy_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        copy_v();
    }// copy_vn()
    /// <summary>
    /// Unlike copy and print, the paste item also resets the caret afterwards.
    /// </summary>
    private void paste_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        paste_v();
        caret_set_v();
    }// paste_vn
    private void print_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        print_v();
    }// print_vn
    private void ime_on_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        ime_on_v();
    }// ime_on_vn
    /// <summary>
    /// IME switching is left to z_mt_n.
    /// </summary>
    private void ime_on_v()
    {
        z_mt_n.on_ime_v();
    }// ime_on_v




    private void ime_off_vn(System.Object o_ni, System.EventArgs e_ni)
    {
        ime_off_v();
    }// ime_off_vn
    private void ime_off_v()
    {
        z_mt_n.off_ime_v();
    }// ime_off_v






    // *---------
    // *終了処理
    // *---------
    protected override void Dispose(bool disposing)
    {
        // Ends every program entry from the last one, stopping the repeat timer each time, then
        // releases the job and the window before the base dispose.
        while (0 < z_p.count_pr_i(z_mt_n.program_list_n.pr_a))
        {
            z_mt_n.program_p.end_b();
            z_mt_n.program_list_n.del_last_v();
            timer_v(0);
        }
        z_mt_n.use_job(0);

        z_mt_n.window_end_v();

        if (disposing)
        {
            if (Container_n != null)
            {
                Container_n.Dispose();
                Container_n = null;
            }
        }
        base.Dispose(disposing);

    }//dispose_v();

    /// <summary>
    /// Repeat timer tick, raised on a thread-pool thread: ignored until sw_keyboard is 1, then the
    /// timer is stopped, a beep sounds when sw_beep is set, and Return is sent through
    /// key_down_single_v, which waits for any key still in progress.
    /// </summary>
    private void on_timer_v(object o_ni, System.Timers.ElapsedEventArgs e_i)
    {
        if (1 != z_mt_n.sw_keyboard)
        {
            return;
        }
        Timer_n.Stop();
        Timer_n.Close();
        if (0 != z_mt_n.menu_p.z_p.sw_beep)
        {
            z_mt_n.menu_p.z_p.beep_v();
        }
        key_down_single_v(System.Windows.Forms.Keys.Return, false, false, false);
        z_mt_n.ixmenu_p.repaint_v();


    }//on_timer_v

    /// <summary>
    /// Same pattern for Timer_udp_n: once sw_keyboard is 1 it stops, cancels the pending socket
    /// receive, beeps when sw_beep_udp is set and sends Return.
    /// </summary>
    private void on_timer_udp_v(object o_ni, System.Timers.ElapsedEventArgs e_i)
    {
        if (1 != z_mt_n.sw_keyboard)
        {
            return;
        }
        Timer_udp_n.Stop();
        Timer_udp_n.Close();
        z_mt_n.socket_n.receive_cancel();
        if (0 != z_mt_n.menu_p.z_p.sw_beep_udp)
        {
            z_mt_n.menu_p.z_p.beep_v();
        }
        key_down_single_v(System.Windows.Forms.Keys.Return, false, false, false);
        z_mt_n.ixmenu_p.repaint_v();


    }//on_timer_udp_v
}
