/*
 * Runs a character-cell screen inside a scrollable Windows Forms control. The constructor reads
 * the command-line arguments in z_ni.s_arg_a and sets the language, font metrics, window size and
 * job code from them. It loads program text through program_b and then enters main_v. main_v is a
 * resumable loop whose stages run the current program, push or pop entries of
 * z_mt_n.program_list_n, and reload the menu or job when that list empties. Key, mouse,
 * context-menu and timer events become key codes or clicks, which go either to the current
 * program's keyboard_n or back into main_v. State is shared through fields of z_p and z_mt_n,
 * chiefly sw_err, sw_program, sw_keyboard, sw_mouse and sw_focus; errors end in fin_v, which
 * reports through err_v and may close the owning form ixmenu_p.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Threading;
using System.Timers;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;

/// <summary>
/// Receives the input and paint events for the form ixmenu_p and drives the program stack held in
/// z_mt_n.program_list_n; almost every handler ends with caret_set_v so the caret follows the
/// current program's keyboard state.
/// </summary>
public class ii_menu_l : ScrollableControl {
  public ii_scroll_l x_scroll_n, y_scroll_n;
  /// <summary>
  /// Scratch value reused by the mouse handlers for character offsets inside the painted item under
  /// the pointer; it holds no state between events.
  /// </summary>
  int cnt;
  ixmenu_l ixmenu_p;
  /// <summary>
  /// Set from a #ZZZZZZ_ARG_SLEEP argument, and left empty when that argument is "0". err_v uses it
  /// as the wait before relaunching the job.
  /// </summary>
  public string zzzz_arg_sleep_s = "";
  /// <summary>
  /// Set from a #ZZZZZZ_ARG_RETRY argument, and left empty when that argument is "0". A non-empty
  /// value makes err_v relaunch the job instead of showing the error dialog.
  /// </summary>
  public string zzzz_arg_retry_s = "";
  ii_z_mt_l z_mt_n;
  ii_read_l read_n;
  /// <summary>
  /// Record line and column computed in mouse_up_v from the clicked cell of a START or SET screen.
  /// </summary>
  int line_cnt = 0, column_cnt = 0;
  /// <summary>
  /// x_mouse_down holds the cell column of the press (it is shifted while a selection starts).
  /// x_mouse_start and x_mouse_stop hold the character index range copied by a drag selection.
  /// x_offset holds the horizontal scroll offset used to match cells against painted items.
  /// </summary>
  int x_mouse_down = 0, x_mouse_start = 0, x_mouse_stop = 0, x_offset = 0;
  /// <summary>
  /// Cell row of the last press and the vertical offset returned by offset_y_i for that press.
  /// </summary>
  int y_mouse_down = 0, y_offset = 0;
  Container Container_n = null;
  /// <summary>
  /// sw_load_b lets OnResize call resize_v only once the constructor has built z_mt_n. sw_err_msg_b
  /// blocks re-entry into err_v and fin_v while an error is being reported. sw_key_down_single_b
  /// serializes key_down_single_v. sw_abort stays true unless an argument ZZZZZZ_ABORT=NO is given,
  /// and it chooses between the error dialog and the abort file in err_v.
  /// </summary>
  bool sw_load_b = false, sw_err_msg_b = false, sw_key_down_single_b = false, sw_abort = true;
  /// <summary>
  /// Modifier state captured by the last PreviewKeyDown; key_press_v ignores characters while
  /// control_b is set, because Ctrl combinations are handled on key down.
  /// </summary>
  bool control_b = false, alt_b = false, shift_b = false;
  ii_z_l z_p;
  /// <summary>
  /// Timer started by timer_v; on_timer_v runs on each tick until the keyboard is ready, then
  /// injects an Enter key.
  /// </summary>
  System.Timers.Timer Timer_n = new System.Timers.Timer();
  /// <summary>
  /// One-millisecond timer started by timer_udp_v that polls until the keyboard is ready, then
  /// cancels the socket receive and injects Enter.
  /// </summary>
  System.Timers.Timer Timer_udp_n = new System.Timers.Timer();
  /// <summary>
  /// Resume points for main_v. A stage runs when its constant is at least the current sw_point_i,
  /// so the values must keep ascending in the order the stages appear. For example, sw_point_i =
  /// FETCH skips MAIN, ERROR_LOOP and NEXT and runs FETCH and then MODORI. ERROR_ERROR sits in an
  /// else branch after MODORI, so it runs only when sw_point_i equals it.
  /// </summary>
  readonly int
    MAIN = 1,
    ERROR_LOOP = 2,
    NEXT = 3,
    FETCH = 4,
    MODORI = 5,
    ERROR_ERROR = 6;
  /// <summary>
  /// Last pointer position in pixels and the pressed button as set by mouse_point_v: 1 left, 2
  /// middle, 3 right, 0 anything else.
  /// </summary>
  int x_mouse_i = 0, y_mouse_i = 0, mouse_button = 0;
  /// <summary>
  /// Popup menu filled by context_menu_v and attached as this control's ContextMenuStrip.
  /// </summary>
  ContextMenuStrip popup_menu_n = new ContextMenuStrip();
  /// <summary>
  /// Builds the runtime from the arguments, in a fixed order: abort switch, helper objects,
  /// language and file mode, fonts and window size, event handlers, then per-argument processing,
  /// and finally the job, window and program setup before the first main_v. Any failure goes
  /// through abort_v and returns at once, leaving the constructor half done.
  /// </summary>
  public ii_menu_l (
  ii_z_l z_ni,
  ixmenu_l ixmenu_ni
  ) {
    string s;
    int i;
    z_p = z_ni;
    ixmenu_p = ixmenu_ni;
    // See if any parameter switches off the abort dialog.
    for (i = 0; i < z_p.count_s_i(z_ni.s_arg_a); i++) {
      // Every argument is checked case-insensitively, so ZZZZZZ_ABORT=NO may appear at any
      // position.
      if (z_p.e2s_b(z_p.upper_s(z_p.at_s(z_ni.s_arg_a, i)), "ZZZZZZ_ABORT=NO"))
        sw_abort = false;
    }
    // z_mt_n is created before program_list_n and listbox_n are assigned onto it; later code
    // reaches both through z_mt_n.
    z_mt_n = new ii_z_mt_l(this, ixmenu_p, z_p);
    sw_load_b = true;
    z_mt_n.program_list_n = new ii_program_list_l(z_p, z_mt_n);
    Timer_n.Elapsed += new ElapsedEventHandler(on_timer_v);
    Timer_udp_n.Elapsed += new ElapsedEventHandler(on_timer_udp_v);
    x_scroll_n = new ii_scroll_l(
                   'X',
                  z_mt_n, z_p
                 );
    y_scroll_n = new ii_scroll_l(
                   'Y',
                  z_mt_n, z_p
                 );
    read_n = new ii_read_l(z_p);
    z_mt_n.listbox_n = new ii_listbox_l(z_p, z_mt_n);

    // With more than one argument and a two-character first argument, that argument is taken as
    // the language code and the run is not in file mode. Otherwise program_c becomes 'F', and the
    // first argument names a program file.
    if (
    z_p.count_s_i(z_ni.s_arg_a) > 1 && z_p.length(z_p.at_s(z_ni.s_arg_a, 0)) == 2) {
      z_p.lang_s = z_p.upper_s(z_p.at_s(z_ni.s_arg_a, 0));
    }
    else {
      z_mt_n.program_c = 'F';
      z_p.server_name_s = z_p.upper_s(z_p.machine_name_s());
      if (z_p.count_s_i(z_ni.s_arg_a) > 0) {
        // The language is taken from a name of the form NAME_LL.ext. For "MENU_EN.TXT" the last
        // '.' is at 7, the character at 4 is '_', so lang_s becomes "EN". A name with no '.' is
        // measured from its end instead.
        i = z_p.last_index2c_i(z_p.at_s(z_ni.s_arg_a, 0), '.');
        if (i == -1)
          i = z_p.length(z_p.at_s(z_ni.s_arg_a, 0));
        if (i > 2 && z_p.at_s_c(z_p.at_s(z_ni.s_arg_a, 0), i - 3) == '_')
          z_p.lang_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_ni.s_arg_a, 0), i - 2, 2));
        if (z_p.starts_with_b(z_p.upper_s(z_p.at_s(z_ni.s_arg_a, 0)), "TRACE_"))
          z_p.sw_trace_s = "1";
      }
    }
    // A failed language check only marks sw_err here. The abort is carried out after the event
    // handlers are attached, when sw_err is tested.
    if (!z_mt_n.lang_b())
      z_mt_n.sw_err = z_p.SW_ABORT_9;
    z_mt_n.program_p.msg_data_n.Font_n =
      z_p.Font_n = z_p.font_n(z_p.lang_font_org_s, z_p.lang_font_org);
    z_mt_n.program_p.msg_data_n.font_s = z_p.lang_font_org_s;
    // The Graphics from CreateGraphics is kept on z_p for text measurement. If "W" and "i" both
    // measure exactly lang_x_width, the font is treated as fixed pitch through sw_font_fix.
    z_p.Graphics_n = CreateGraphics();
    if (z_p.lang_x_width == z_mt_n.font_width("W") && z_p.lang_x_width == z_mt_n.font_width("i")) {
      z_mt_n.sw_font_fix = true;
    }
    z_p.x_font2 = z_p.x_font_size("X");
    // Compute the maximum usable physical size of a memo window.
    z_mt_n.form_x_desktop = z_mt_n.x_desktop_size() / z_p.lang_x_width - 10;
    if (z_p.X_MAX > z_mt_n.form_x_desktop)
      z_mt_n.form_x_desktop = z_p.X_MAX;
    z_mt_n.form_y_desktop = z_mt_n.y_desktop_size() / z_p.lang_y_high - 5;
    if (z_p.Y_MAX > z_mt_n.form_y_desktop)
      z_mt_n.form_y_desktop = z_p.Y_MAX;
    // Initial window size: X_MAX plus two cells wide and Y_MAX rows high.
    z_mt_n.window_size_v(
      z_p.lang_x_width * (z_p.X_MAX + 2),
      z_p.lang_y_high * z_p.Y_MAX
    );
    MouseWheel += new MouseEventHandler(
      mouse_wheel_v
    );
    MouseDown += new MouseEventHandler(
      mouse_down_v
    );
    MouseMove += new MouseEventHandler(
      mouse_move_v
    );
    MouseUp += new MouseEventHandler(
      mouse_up_v
    );
    // Keys arrive through PreviewKeyDown and printable characters through KeyPress; the two
    // handlers split the work between them.
    PreviewKeyDown += new PreviewKeyDownEventHandler(
      key_down_v
    );
    KeyPress += new KeyPressEventHandler(
      key_press_v
    );
    // Holds the #ZZZZZZ_ARG_SECURITY value. Arguments are handled in order, so that argument must
    // come before #ZZZZZZ_ARG_PASS to take part in the password check.
    string sw_setup_s = "";
    // An error from the language check or from earlier construction stops here, before any program
    // is loaded.
    if (z_p.SW_OFF_0 != z_mt_n.sw_err) {
      abort_v();
      return;
    }
    z_mt_n.common_counter_v();
    z_p.add_da(
      z_p.da_common_a,
      new ii_data_l(
        "!", z_p
      )
    );

    // Get a GreenScreen file of the user request. If not available, the menu will be displayed.
    if (z_mt_n.program_c == 'F') {
      // With no arguments, the program file "I.TXT" is loaded.
      s = z_p.count_s_i(z_ni.s_arg_a) != 0 ? z_p.at_s(z_ni.s_arg_a, 0) : "I.TXT";
      if (!program_b(s)) {
        abort_v();
        return;
      }
    }
    // Start the program of the next parameter.
    for (i = 1; i < z_p.count_s_i(z_ni.s_arg_a); i++) {
      // If the menu screen is displayed instead of the GreenScreen file specified by the first parameter.
      if (z_mt_n.program_c != 'F') {
        // The second argument is split on '/' into connect wait, SQL wait, and then up to two more
        // fields that are either TRACE or a form percent. For example, "10/300/80" gives
        // timeout_connect 10, timeout_sql 300 and form_percent 80.
        if (i == 1) {
          // The second parameter may contain a connect wait time, an SQL wait time, a form percent and TRACE,
          // separated by /.
          z_p.exe_param_s = z_p.upper_s(z_p.at_s(z_ni.s_arg_a, 1));
          z_p.parameter_sx = z_p.split_sx(z_p.upper_s(z_p.at_s(z_ni.s_arg_a, 1)), '/');
          if (z_p.count_sx_i(z_p.parameter_sx) > 0)
            z_p.timeout_connect = z_p.to_int_check(z_p.parameter_sx[0], '+', 30, 0);
          if (z_p.count_sx_i(z_p.parameter_sx) > 1)
            z_p.timeout_sql = z_p.to_int_check(z_p.parameter_sx[1], '+', 600, 0);
          if (z_p.count_sx_i(z_p.parameter_sx) > 2) {
            if (z_p.e2s_b(z_p.parameter_sx[2], "TRACE")) {
              z_p.sw_trace_s = "1";
            }
            else {
              z_p.form_percent = z_p.to_int_check(z_p.parameter_sx[2], '+', 0, 0);
            }
          }
          if (z_p.count_sx_i(z_p.parameter_sx) > 3) {
            if (z_p.e2s_b(z_p.parameter_sx[3], "TRACE")) {
              z_p.sw_trace_s = "1";
            }
            else {
              z_p.form_percent = z_p.to_int_check(z_p.parameter_sx[3], '+', 0, 0);
            }
          }
          // Every metric is scaled with integer division, so values truncate. A cell width of 15
          // at 80 percent becomes 15 * 80 / 100 = 12. The font, the fixed-pitch test and the
          // desktop limits are then recomputed as at startup.
          if (z_p.form_percent != 0 && z_p.form_percent != 100) {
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
            z_mt_n.program_p.msg_data_n.Font_n =
              z_p.Font_n = z_p.font_n(z_p.lang_font_org_s, z_p.lang_font_org);
            z_mt_n.program_p.msg_data_n.font_s = z_p.lang_font_org_s;
            z_p.Graphics_n = CreateGraphics();
            if (z_p.lang_x_width == z_mt_n.font_width("W") && z_p.lang_x_width == z_mt_n.font_width("i")) {
              z_mt_n.sw_font_fix = true;
            }
            z_p.x_font2 = z_p.x_font_size("X");
            // Compute the maximum usable physical size of a memo window.
            z_mt_n.form_x_desktop = z_mt_n.x_desktop_size() / z_p.lang_x_width - 10;
            if (z_p.X_MAX > z_mt_n.form_x_desktop)
              z_mt_n.form_x_desktop = z_p.X_MAX;
            z_mt_n.form_y_desktop = z_mt_n.y_desktop_size() / z_p.lang_y_high - 5;
            if (z_p.Y_MAX > z_mt_n.form_y_desktop)
              z_mt_n.form_y_desktop = z_p.Y_MAX;
            z_mt_n.window_size_v(
              z_p.lang_x_width * (z_p.X_MAX + 2),
              z_p.lang_y_high * z_p.Y_MAX
            );
          }
          // Font_n is replaced by a plain Font whether or not scaling happened; the message font
          // set above keeps the font_n result.
          z_p.Font_n = new Font(
            z_p.lang_font_org_s,
            (float)z_p.lang_font_org
          );
          z_p.font_s = z_p.lang_font_org_s;
          continue;
        }
        // Execute the next parameter.
        if (i == 2) {
          // If the parameter contains the name of a program file, read it.
          if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) > 2 &&
              !z_p.e2s_b(z_p.upper_s(z_p.substring2_s(z_p.at_s(z_ni.s_arg_a, i), z_p.length(z_p.at_s(z_ni.s_arg_a, i)) - 2)), ".I")) {
            // An argument longer than two characters that does not end in ".I" is loaded as a
            // program file. An exact match of I_SERVER, dir_s, SET_I.TXT also sets sw_setup to -1
            // when it was 0, which program_b can then raise to 1.
            if (z_p.e2s_b(z_p.upper_s(z_p.at_s(z_ni.s_arg_a, i)), "I_SERVER" + z_p.dir_s + "SET_I.TXT") && z_p.sw_setup == 0)
              z_p.sw_setup = -1;
            // From here on program_c is 'F', so later arguments skip the positional branches and
            // are read as name=value pairs or further program files.
            z_mt_n.program_c = 'F';
            z_p.server_name_s = z_p.upper_s(z_p.machine_name_s());
            if (!program_b(z_p.at_s(z_ni.s_arg_a, i))) {
              abort_v();
              return;
            }
            continue;
          }
          // Otherwise the parameter is treated as an option parameter.
          if (!z_mt_n.option_b(z_p.at_s(z_ni.s_arg_a, i))) {
            abort_v();
            return;
          }
          continue;
        }
        // Menu position.
        if (i == 3) {
          // Menu position. Inputs of one to three characters are left-padded with 'Z' to four, so
          // "AB" becomes "ZZAB"; longer input keeps its first four characters.
          if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) > 0) {
            if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) > 3) {
              z_mt_n.menu0_s = z_p.upper_s(z_p.substring3_s(z_p.at_s(z_ni.s_arg_a, i), 0, 4));
            }
            else if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) == 3) {
              z_mt_n.menu0_s = "Z" + z_p.upper_s(z_p.at_s(z_ni.s_arg_a, i));
            }
            else if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) == 2) {
              z_mt_n.menu0_s = "ZZ" + z_p.upper_s(z_p.at_s(z_ni.s_arg_a, i));
            }
            else if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) == 1) {
              z_mt_n.menu0_s = "ZZZ" + z_p.upper_s(z_p.at_s(z_ni.s_arg_a, i));
            }
            // Each of the four menu0 characters must be an upper-case letter A to Z, checked after
            // upper-casing; anything else aborts with err_s naming the value.
            if (z_p.at_s_c(z_mt_n.menu0_s, 0) < 'A' || z_p.at_s_c(z_mt_n.menu0_s, 0) > 'Z' ||
                    z_p.at_s_c(z_mt_n.menu0_s, 1) < 'A' || z_p.at_s_c(z_mt_n.menu0_s, 1) > 'Z' ||
                    z_p.at_s_c(z_mt_n.menu0_s, 2) < 'A' || z_p.at_s_c(z_mt_n.menu0_s, 2) > 'Z' ||
                    z_p.at_s_c(z_mt_n.menu0_s, 3) < 'A' || z_p.at_s_c(z_mt_n.menu0_s, 3) > 'Z') {
              z_p.err_s = "MENU0(" + z_mt_n.menu0_s + ")";
              abort_v();
              return;
            }
          }
          // Characters 4-5 give menu1 and need an argument longer than five characters. Each of
          // menu1, menu2 and menu3 must be 00 to 40: the first digit 0-4, the second 0-9, and 4
          // only with 0, so "39" passes and "41" aborts.
          if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) > 5) {
            z_mt_n.menu1_s = z_p.substring3_s(z_p.at_s(z_ni.s_arg_a, i), 4, 2);
            if (z_p.at_s_c(z_mt_n.menu1_s, 0) < '0' || z_p.at_s_c(z_mt_n.menu1_s, 0) > '4' ||
                    z_p.at_s_c(z_mt_n.menu1_s, 1) < '0' || z_p.at_s_c(z_mt_n.menu1_s, 1) > '9' ||
                    (z_p.at_s_c(z_mt_n.menu1_s, 0) == '4' && z_p.at_s_c(z_mt_n.menu1_s, 1) != '0')) {
              z_p.err_s = "MENU1(" + z_mt_n.menu1_s + ")";
              abort_v();
              return;
            }
          }
          if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) > 7) {
            z_mt_n.menu2_s = z_p.substring3_s(z_p.at_s(z_ni.s_arg_a, i), 6, 2);
            if (z_p.at_s_c(z_mt_n.menu2_s, 0) < '0' || z_p.at_s_c(z_mt_n.menu2_s, 0) > '4' ||
                    z_p.at_s_c(z_mt_n.menu2_s, 1) < '0' || z_p.at_s_c(z_mt_n.menu2_s, 1) > '9' ||
                    (z_p.at_s_c(z_mt_n.menu2_s, 0) == '4' && z_p.at_s_c(z_mt_n.menu2_s, 1) != '0')) {
              z_p.err_s = "menu2(" + z_mt_n.menu2_s + ")";
              abort_v();
              return;
            }
          }
          if (z_p.length(z_p.at_s(z_ni.s_arg_a, i)) > 9) {
            z_mt_n.menu3_s = z_p.substring3_s(z_p.at_s(z_ni.s_arg_a, i), 8, 2);
            if (z_p.at_s_c(z_mt_n.menu3_s, 0) < '0' || z_p.at_s_c(z_mt_n.menu3_s, 0) > '4' ||
                    z_p.at_s_c(z_mt_n.menu3_s, 1) < '0' || z_p.at_s_c(z_mt_n.menu3_s, 1) > '9' ||
                    (z_p.at_s_c(z_mt_n.menu3_s, 0) == '4' && z_p.at_s_c(z_mt_n.menu3_s, 1) != '0')) {
              z_p.err_s = "menu3(" + z_mt_n.menu3_s + ")";
              abort_v();
              return;
            }
          }
          // Parts not supplied keep whatever z_mt_n already held. For example, "ABCD0102" sets
          // menu0 "ABCD", menu1 "01" and menu2 "02".
          z_p.job_s = z_mt_n.menu0_s + z_mt_n.menu1_s + z_mt_n.menu2_s + z_mt_n.menu3_s;
          continue;
        }
        // TXT Program ID.
        if (i == 4) {
          string s3;
          // A TEST prefix sets both test_s and real_test_s; a TRACE suffix turns tracing on.
          s3 = z_p.upper_s(z_p.at_s(z_ni.s_arg_a, i));
          // Check if the parameter starts with TEST.
          if (z_p.starts_with_b(s3, "TEST"))
            z_p.test_s = z_p.real_test_s = "TEST";
          // Check if the parameter ends with TRACE.
          if (z_p.ends_with_b(s3, "TRACE"))
            z_p.sw_trace_s = "1";
          continue;
        }
      }
      // A parameter with an equal sign is treated as a name=value parameter.
      if (z_p.index2c_i(z_p.at_s(z_ni.s_arg_a, i), '=') != -1 || z_mt_n.program_c != 'F') {
        ii_zz_l zz1_n = new ii_zz_l(), zz2_n = new ii_zz_l();
        z_mt_n.name_value_b(zz1_n, zz2_n, z_p.at_s(z_ni.s_arg_a, i));
        zz2_n.s = z_p.arg_get_s(zz2_n.s);
        // The password check builds the current date-time, keeps its first 14 characters, stores
        // the first 8 in pass_date_s and steps the remaining 6 back with before_one_sec_s. It
        // tries up to 10 values, so a value made within the last ten steps matches. Each candidate
        // is pass_menu_s(sw_setup_s, time) followed by the fourth argument.
        if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_PASS")) {
          string date_time_s = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 14);
          z_mt_n.pass_date_s = z_p.substring3_s(date_time_s, 0, 8);
          date_time_s = z_p.substring2_s(date_time_s, 8);
          for (int j = 0; j < 10; j++) {
            if (z_p.e2s_b(zz2_n.s, z_mt_n.pass_menu_s(sw_setup_s, date_time_s) + z_p.at_s(z_ni.s_arg_a, 3))) {
              z_p.person_security_s = sw_setup_s;
              // On a match the security string comes from sw_setup_s, and person_name_s is shown.
              z_mt_n.program_p.display_v(z_p.person_name_s, 1, 1, 16, 'N');
              break;
            }
            date_time_s = z_p.before_one_sec_s(date_time_s);
          }
        }
        else {
          // Known names fill person, permission, security, retry and sleep fields. Every pair
          // except #ZZZZZZ_ARG_PASS is also handed to common_set_data_n.
          if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_PERSON")) {
            z_p.at_da(z_p.da_security_a, z_mt_n.program_p.PERSON_0).data_s =
                  z_p.person_s = zz2_n.s;
          } else if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_PERSON_NAME"))
            z_p.person_name_s = zz2_n.s;
          else if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_PERMISSION"))
            z_p.person_permission_s = zz2_n.s;
          else if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_SECURITY"))
            sw_setup_s = zz2_n.s;
          else if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_RETRY"))
            zzzz_arg_retry_s = !z_p.e2s_b(
                                 zz2_n.s, "0"
                               ) ? zz2_n.s : "";
          else if (z_p.e2s_b(zz1_n.s, "#ZZZZZZ_ARG_SLEEP"))
            zzzz_arg_sleep_s = !z_p.e2s_b(
                                 zz2_n.s, "0"
                               ) ? zz2_n.s : "";
          z_mt_n.common_set_data_n(zz1_n.s, zz2_n.s);
        }
      }
      else if (!program_b(z_p.at_s(z_ni.s_arg_a, i))) {
        abort_v();
        return;
      }
    }
    // The context menu is built only after argument parsing, because its launcher entries depend
    // on program_c.
    context_menu_v();
    // A job code whose last two characters are not "00" runs the job directly as type 'J' with
    // sw_exe 9. read_etc_b must then pass its version check. For example, "ABCD010203" runs
    // directly and "ABCD010200" does not.
    if (!z_p.e2s_b(z_p.substring3_s(z_p.job_s, 8, 2), "00")) {
      z_mt_n.program_c = 'J';
      z_p.sw_exe = 9;
      if (!read_etc_b()) {
        abort_v();
        return;
      }
    }
    // Outside file mode the window is opened and the program read. init_fix_b is skipped for 'J'
    // because read_etc_b has already run it.
    if (z_mt_n.program_c != 'F') {
      if (!z_mt_n.window_begin_b()) {
        caret_set_v();
        abort_v();
        return;
      }
      if (z_mt_n.program_c != 'J' && !z_mt_n.init_fix_b()) {
        abort_v();
        return;
      }
      z_mt_n.trace_v(0, "E/IXMENU");
      if (!z_mt_n.read_program_b()) {
        abort_v();
        return;
      }
      z_mt_n.trace_v(0, "F/IXMENU");
    }
    // sw_ii -1 makes main_v start at FETCH, so the first program is fetched before anything runs.
    main_v(Keys.None, false, -1);
  }
  /// <summary>
  /// Marks the run as aborted with sw_program -9, so fin_v reports the error through err_v and then
  /// closes the form whatever program_c is.
  /// </summary>
  void abort_v() {
    z_mt_n.sw_err = z_p.SW_ABORT_9;
    z_p.sw_program = -9;
    fin_v();
  }
  // Get the program text to be executed.
  public bool program_b(string s_si) {
    z_p.add_s(z_p.s_program_name_a, s_si);
    string s12;
    int i21 = 0;

    // The name was appended just above, so count minus one is this file's index.
    s12 = z_p.to1_i_s(z_p.count_s_i(z_p.s_program_name_a) - 1);
    // Read all of the file as a program.
    if (!read_n.open_b(s_si, "")) {
      z_mt_n.sw_err = z_p.SW_ABORT_9;
      return false;
    }
    while (read_n.read() == 0) {
      if (i21 == 0) {
        // A fixed marker on the first line promotes sw_setup from -1 to 1 and sets person_s to "
        // (SETUP)"; it has no effect when sw_setup is not -1.
        if (z_p.e2s_b(read_n.read_data_s, "* SET_I.TXT TALVONOR")) {
          if (z_p.sw_setup == -1) {
            z_p.sw_setup = 1;
            z_p.person_s = " (SETUP)";
          }
        }
      }
      z_p.add_s(z_p.s_program_a, s12);
      z_p.add_s(z_p.s_program_a, z_p.to1_i_s(i21));
      z_p.add_s(z_p.s_program_a, read_n.read_data_s);
      i21++;
    }
    // program_a_max counts entries, three per line, over all loaded files.
    z_p.program_a_max = z_p.count_s_i(z_p.s_program_a);
    read_n.read_close_v();
    return true;
  }
  /// <summary>
  /// Runs the current program and then resolves sw_program. A value of -2 pushes a new program and
  /// fetches it; -1 means wait for input and leaves the loop. Any other value pops programs down to
  /// that count and, when none remain, reloads or closes. Keys_ni and sw_ii pass the triggering key
  /// through to the program's main_v.
  /// </summary>
  public void main_v(Keys Keys_ni, bool shift_bi, int sw_ii) {
    int sw_point_i = 0;

    // Any sw_ii other than -1 leaves sw_point_i at 0, so every stage from MAIN onward runs.
    if (sw_ii == -1)
      sw_point_i = FETCH;
    while (true) {
      // The program only runs when no abort is pending and one exists; the running message is
      // shown first.
      if (MAIN >= sw_point_i && z_p.SW_ABORT_9 != z_mt_n.sw_err && z_mt_n.program_p != null) {
        z_mt_n.program_p.display_msg_v(z_p.at_s(z_p.s_lang_a, z_mt_n.txt_run));
        z_mt_n.program_p.main_v(Keys_ni, shift_bi, sw_ii);
      }
      // After an error fin_v reports it, and sw_program is set to 0 so MODORI later pops every
      // program.
      if (ERROR_LOOP >= sw_point_i) {
        if (z_p.SW_OFF_0 != z_mt_n.sw_err) {
          fin_v();
          z_p.sw_program = 0;
        }
        if (z_p.sw_program == -1)
          break;
        z_p.real_test_s = z_p.test_s;
      }
      // Only sw_program -2 adds a program; any other value jumps straight to the unwinding in
      // MODORI.
      if (NEXT >= sw_point_i) {
        if (z_p.sw_program != -2) {
          sw_point_i = MODORI;
          continue;
        }
        z_p.sw_program = 0;
        z_mt_n.program_list_n.add_last_v();
        ixmenu_p.repaint_v();
      }
      // After fetching, an error goes back to ERROR_LOOP and -2 chains to NEXT for another push;
      // otherwise the window is resized to the fetched program.
      if (FETCH >= sw_point_i) {
        z_mt_n.program_p.fetch_b();
        if (z_p.SW_OFF_0 != z_mt_n.sw_err) {
          sw_point_i = ERROR_LOOP;
          continue;
        }
        if (z_p.sw_program == -2) {
          sw_point_i = NEXT;
          continue;
        }
        resize_v(
          1
        );
        if (z_p.sw_program == -1)
          break;
      }
      if (MODORI >= sw_point_i) {
        // Move to the menu output retraction processing.
        if (z_mt_n.program_c == 'M' && z_p.sw_program == 1) {
          z_mt_n.program_c = 'S';
          z_p.sw_program = 0;
        }
        // Pops until the count equals the target. With three programs and sw_program 1, two are
        // ended. After the first pop the target is re-read once from z_p.sw_program, but only when
        // more programs than that value remain.
        int sw_program_i = z_p.sw_program;
        bool sw_clear_b = false;
        while (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) > sw_program_i) {
          z_mt_n.program_p.end_b();
          z_mt_n.program_list_n.del_last_v();
          if (!sw_clear_b) {
            sw_clear_b = true;
            if (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) > z_p.sw_program)
              sw_program_i = z_p.sw_program;
          }
          timer_v(
            0
          );
          z_mt_n.title_bar_v();
        }
        z_p.sw_program = sw_program_i;

        // The process proceeds to the menu processing.
        if (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) == 0) {
          z_mt_n.use_job(0);
          if (
            z_p.e3c_b(
              z_mt_n.program_c,
              'F',
              'M'
            ) || z_p.sw_exe == 9
          ) {
            z_mt_n.sql_n.sql_close_v(
              z_p.ROLLBACK,
              0
            );
            ixmenu_p.close_v();
            z_p.sw_program = sw_program_i;
            return;
          }
          z_mt_n.title_bar_v();
        }
        // The window is resized after the pops so it matches the program now on top.
        resize_v(
          1
        );
        if (z_p.sw_return_sql == 1)
          z_p.sw_return_sql = 2;
        if (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) > 0)
          z_p.sw_program = 0;
        else {
          z_p.sw_program = 1;
          if (z_p.e3c_b(
                z_mt_n.program_c,
                'S',
                'J'
              )) {
            // Type 'S' switches to 'J', type 'J' returns to the menu 'M'.
            if (z_mt_n.program_c == 'S') {
              z_mt_n.program_c = 'J';
            }
            else {
              z_mt_n.program_c = 'M';
              z_p.job_s = z_p.substring3_s(z_p.job_s, 0, 8) + "00";
              z_mt_n.read_write_all_close_v();
            }
            z_p.sw_program = 0;
            z_mt_n.program_list_n.add_last_v();
            ixmenu_p.repaint_v();
            if (!read_etc_b()) {
              sw_point_i = ERROR_ERROR;
              continue;
            }
            if (!z_mt_n.read_program_b()) {
              sw_point_i = ERROR_ERROR;
              continue;
            }
            z_mt_n.title_bar_v();
            sw_point_i = FETCH;
            continue;
          }
        }
        // Programs remain or nothing reloaded: the loop returns to MAIN with no key and sw_ii 0,
        // and leaves at ERROR_LOOP if sw_program is still -1.
        z_p.sw_program = -1;
        Keys_ni = Keys.None;
        sw_ii = 0;
        if (z_p.sw_return_sql == 1) {
          z_p.sw_return_sql = 0;
        }
        z_mt_n.program_p.paint_list_n.on_paint_v();
        sw_point_i = MAIN;
        continue;
      } else if (ERROR_ERROR >= sw_point_i) {
        // ERROR_ERROR marks a plain error and re-enters ERROR_LOOP so fin_v reports it.
        z_mt_n.sw_err = z_p.SW_ERROR_5;
        sw_point_i = ERROR_LOOP;
        continue;
      }
    }
    // Every exit through break rolls back the open SQL work.
    z_mt_n.sql_n.sql_close_v(
      z_p.ROLLBACK,
      1
    );
  }
  /// <summary>
  /// Exceptions are swallowed, so a missing keyboard or program never stops an event handler.
  /// </summary>
  void caret_set_v() {
    try {
      if (z_mt_n.program_p != null)
        z_mt_n.program_p.keyboard_n.caret_set_v();
    } catch (Exception) {
    }
  }
  /// <summary>
  /// Handles PreviewKeyDown. Keys beep and are dropped while sw_keyboard is 0. Otherwise
  /// sw_keyboard becomes 2; key_down_single_v and the timers act only at 1. Ctrl+V, A, P and C are
  /// handled here; every other key goes to the key overload.
  /// </summary>
  public void key_down_v(
  Object o_i,
  PreviewKeyDownEventArgs e_ni
  ) {
    z_p.t_v(
      z_p.ME,
      "key_Press("
    );
    if (z_mt_n.sw_keyboard == 0) {
      z_p.beep_v();
      return;
    }
    z_mt_n.sw_keyboard = 2;
    z_p.t_v(
      z_p.ME2,
      "z_mt_p.sw_keyboard=2;KeyPress()"
    );
    z_mt_n.program_p.keyboard_n.caret_v(
      0
    );
    Keys Keys_ci = Keys.None;
    Keys_ci = e_ni.KeyCode;
    control_b = e_ni.Control;
    shift_b = e_ni.Shift;
    alt_b = e_ni.Alt;
    if (control_b) {
      // For letter keys KeyValue equals the upper-case character code, so Ctrl+v compares as "V".
      char ctrl_ci = (char)e_ni.KeyValue;
      string s_cs = z_p.to_c_s(ctrl_ci);
      if (z_p.e2s_b(s_cs, "V")) {
        paste_v();
        caret_set_v();
        return;
      }
      if (z_p.e2s_b(s_cs, "A")) {
        copy_v();
        caret_set_v();
        return;
      }
      if (z_p.e2s_b(s_cs, "P")) {
        print_v();
        caret_set_v();
        return;
      }
      if (z_p.e2s_b(s_cs, "C")) {
        z_mt_n.program_p.keyboard_n.ctrl_c_v();
        caret_set_v();
        return;
      }
    }
    key_down_v(Keys_ci, shift_b, control_b, alt_b);

    caret_set_v();
  }
  /// <summary>
  /// Sorts keys into three kinds. Some are handled here and return: window moves, function keys and
  /// paste. Some are passed on as submit keys through sw_enter_b. The rest go to the keyboard with
  /// no submit. Keys not listed are traced and dropped, so keyboard_n and main_v never see them.
  /// </summary>
  void key_down_v(
  Keys Keys_ni, bool shift_bi, bool control_bi, bool alt_bi
  ) {
    bool sw_enter_b = false;
    Keys kk_i = Keys_ni;
    if (z_p.e2k_b(kk_i, Keys.Enter)) {
      sw_enter_b = true;
    }
    else if (z_p.e2k_b(kk_i, Keys.Escape)) {
      // Escape beeps and is dropped unless the program allows it with sw_esc_b, or the screen is
      // JUDGE, or a DATA field of an INPUT program.
      if (!z_mt_n.program_p.sw_esc_b &&
          !z_p.e2s_b(z_mt_n.program_p.now_kind_s, "JUDGE")) {
        if (!z_p.e2s_b(z_mt_n.program_p.now_kind_s, "DATA") ||
            !z_p.e2s_b(z_mt_n.program_p.program_s, "INPUT")) {
          z_p.beep_v();
          return;
        }
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.Tab)) {
      // Tab submits except on the START screen or with Shift.
      if (!z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START") &&
          !shift_bi) {
        sw_enter_b = true;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.Up)) {
      if (control_bi) {
        // Ctrl+arrows move the window by ten cells, or one cell with Shift, instead of moving the
        // caret.
        form_move_v(
          0, -1, shift_bi
        );
        return;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.Down)) {
      if (control_bi) {
        form_move_v(
          0, 1, shift_bi
        );
        return;
      }
      if (!z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START")) {
        sw_enter_b = true;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.None)) {
    } else if (z_p.e2k_b(kk_i, Keys.Back)) {
    }
    else if (z_p.e2k_b(kk_i, Keys.Left)) {
      if (control_bi) {
        form_move_v(-1, 0, shift_bi);
        return;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.Right)) {
      if (control_bi) {
        form_move_v(1, 0, shift_bi);
        return;
      }
      // Right at the end of a field acts like Tab and submits, except on START or with Shift.
      if (!z_p.e2s_b(z_mt_n.program_p.now_kind_s, "START") &&
          z_mt_n.program_p.keyboard_n.end_position_b() &&
          !shift_bi) {
        sw_enter_b = true;
        Keys_ni = Keys.Tab;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.Insert)) {
      if (shift_bi) {
        paste_v();
        return;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.Delete)) {
      if (shift_bi) {
        // Shift+Delete is handled as Backspace.
        Keys_ni = Keys.Back;
      }
    }
    else if (z_p.e2k_b(kk_i, Keys.PageDown)) {
      sw_enter_b = true;
    }
    else if (z_p.e2k_b(kk_i, Keys.PageUp)) {
      sw_enter_b = true;
    }
    else if (z_p.e2k_b(kk_i, Keys.Home)) {
    }
    else if (z_p.e2k_b(kk_i, Keys.End)) {
    }
    else if (z_p.e2k_b(kk_i, Keys.F1)) {
      help_v();
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F2)) {
      menu_v();
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F3)) {
      prog_v();
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F4)) {
      // Alt+F4 closes the application.
      if (alt_bi) {
        return;
      }
      job_v();
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F5)) {
      // F5 and F6 scroll vertically by page, or by line with Shift, and finish the run if
      // scrolling set an abort; F7 and F8 do the same horizontally without the abort check.
      if (shift_bi) {
        z_mt_n.program_p.scroll_y_line_up_v(
          2
        );
      }
      else {
        z_mt_n.program_p.scroll_y_page_up_v(
          2
        );
      }
      if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
        fin_v();
      }
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F6)) {
      if (shift_bi) {
        z_mt_n.program_p.scroll_y_line_down_v(
          2
        );
      }
      else {
        z_mt_n.program_p.scroll_y_page_down_v(
          2
        );
      }
      if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
        fin_v();
      }
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F7)) {
      if (shift_bi) {
        z_mt_n.program_p.scroll_x_line_up_v();
      }
      else {
        z_mt_n.program_p.scroll_x_page_up_v();
      }
      return;
    }
    else if (z_p.e2k_b(kk_i, Keys.F8)) {
      if (shift_bi) {
        z_mt_n.program_p.scroll_x_line_down_v();
      }
      else {
        z_mt_n.program_p.scroll_x_page_down_v();
      }
      return;
    } else {
      z_p.t_v(
        z_p.ME2,
        "key_press_v(1)"
      );
      return;
    }
    // While a list box is open, submit keys go to it first, and a false result consumes the key.
    if (sw_enter_b) {
      if (z_mt_n.listbox_n.sw != 0 &&
          !z_mt_n.listbox_n.key_down_b(
            Keys_ni
          )) {
        return;
      }
    }
    // A non-zero result means the keyboard handled the key locally and main_v is not called; Up is
    // the one key that still goes on to main_v.
    if (z_mt_n.program_p.keyboard_n.key_down_v(
          Keys_ni, shift_bi, control_bi
        ) != 0) {
      if (z_mt_n.listbox_n.sw != 0) {
        z_mt_n.listbox_n.position_b();
      }
      if (Keys_ni != Keys.Up)
        return;
    }
    main_v(
      Keys_ni, shift_bi, 1
    );
    keyboard_scroll_v();
  }
  /// <summary>
  /// Waits while another injected key is being processed or sw_keyboard is not 1, for at most ten
  /// sleep_v(1000) calls. It then sends the key regardless. The shared sleep_count is reset
  /// afterwards, so the limit applies to each call.
  /// </summary>
  void key_down_single_v(
  Keys Keys_ni, bool shift_bi, bool control_bi, bool alt_bi
  ) {
    for (
      ;
      (sw_key_down_single_b || z_mt_n.sw_keyboard != 1) && z_p.sleep_count < 10;
      z_p.sleep_count++
    ) {
      z_p.sleep_v(
        1000
      );
    }
    z_p.sleep_count = 0;
    sw_key_down_single_b = true;
    key_down_v(Keys_ni, shift_bi, control_bi, alt_bi);
    sw_key_down_single_b = false;
  }
  /// <summary>
  /// Handles KeyPress. Ctrl combinations were already handled on key down and are ignored here.
  /// Handled is set so the control does no default processing.
  /// </summary>
  public void key_press_v(
  Object o_i,
  KeyPressEventArgs e_ni
  ) {
    z_p.t_v(
      z_p.ME,
      "key_Relese("
    );
    if (z_mt_n.sw_keyboard == 0 || control_b) {
      return;
    }
    z_p.t_v(
      z_p.ME2,
      "key_press_v(2)"
    );
    char keychar = e_ni.KeyChar;
    key_press_v(keychar);

    e_ni.Handled = true;
    try {
      // While a surrogate pair is half entered, scrolling and caret placement wait for the second
      // half.
      if (z_mt_n.program_p.keyboard_n.sw_surrogate == 1)
        return;
    } catch (Exception) {
    }
    keyboard_scroll_v();
    caret_set_v();
  }
  void key_press_v(char c_ci) {
    z_p.t_v(
      z_p.ME,
      "key_press_v("
    );
    // Enter, Tab, Backspace, Escape, DEL and line feed come through key_down_v, so their
    // characters are ignored here.
    if (z_p.e7c_b(c_ci, '\r', '\t', '\b', '\x001b', '\x007f', '\n')) {
      z_p.t_v(
        z_p.ME,
        "key_press_v)1"
      );
      return;
    }
    z_p.t_v(
      z_p.ME2,
      "key_press_v(keyboard_n.key_press_v("
    );
    // A result of 0 from the keyboard means the character needs the program to advance, which is
    // done below through key_press_v().
    int ret = z_mt_n.program_p.keyboard_n.key_press_v(
                c_ci
              );
    z_p.t_v(z_p.ME2, "key_press_v(A)");
    z_p.t_v(
      z_p.ME2,
      "key_press_v(keyboard_n.key_press_v)"
    );
    if (z_mt_n.program_p.keyboard_n.sw_surrogate == 1) {
      z_p.t_v(
        z_p.ME,
        "key_press_v)2"
      );
      return;
    }
    // With a list box open whose position_b fails while the keyboard is off, only the caret is
    // refreshed and the program is not advanced.
    if (z_mt_n.listbox_n.sw != 0 &&
        !z_mt_n.listbox_n.position_b() &&
        z_mt_n.sw_keyboard == 0) {
      z_p.t_v(
        z_p.ME2,
        "key_press_v(keyboard_n.caret_v("
      );
      z_mt_n.sw_on_keyboard = 1;
      z_p.t_v(
        z_p.ME2,
        "z_mt_n.sw_on_keyboard=1;"
      );
      z_mt_n.program_p.keyboard_n.caret_v();
      z_p.t_v(
        z_p.ME,
        "me2/key_press_v(keyboard_n.caret_v)"
      );
      z_p.t_v(
        z_p.ME,
        "key_press_v)3"
      );
      return;
    }

    z_p.t_v(
      z_p.ME2,
      "key_press_v(press_v("
    );
    if (ret == 0) {
      key_press_v();
      z_p.t_v(z_p.ME2, "key_press_v(3)");
    }
    z_p.t_v(
      z_p.ME2,
      "key_press_v(press_v)"
    );
    z_p.t_v(
      z_p.ME,
      "key_press_v)4"
    );
  }
  public void keyboard_scroll_v() {
    if (z_mt_n.program_p == null ||
      !z_p.e3s_b(
        z_mt_n.program_p.now_kind_s,
        "DATA",
        "START"
      )) {
      return;
    }
    int form_caret_line_i = 0;
    int sw_cu_i = 0;
    if (z_mt_n.program_p.sw_y_scroll == 1) {
      // The caret line is taken relative to scroll_y_line_top and clamped at 0.
      form_caret_line_i = z_mt_n.program_p.keyboard_n.caret_line() -
                          z_mt_n.program_p.scroll_y_line_top;
      if (form_caret_line_i < 0)
        form_caret_line_i = 0;

      if (form_caret_line_i < z_mt_n.program_p.scroll_y_offset) {
        sw_cu_i = 1;
        z_mt_n.program_p.record_start_cnt =
          z_mt_n.program_p.scroll_y_offset = form_caret_line_i;
        y_scroll_n.set_value_v(form_caret_line_i);
      }
      else {
        form_caret_line_i = z_mt_n.program_p.keyboard_n.caret_line() -
                            z_mt_n.program_p.form_y_max;
        if (z_mt_n.program_p.scroll_y_offset < form_caret_line_i) {
          sw_cu_i = 1;
          z_mt_n.program_p.record_start_cnt =
            z_mt_n.program_p.scroll_y_offset = form_caret_line_i;
          y_scroll_n.set_value_v(form_caret_line_i);
        }
      }
    }
    // Horizontally the same test uses caret columns. On START the offset is reset to 0 instead of
    // following the caret.
    if (z_mt_n.program_p.sw_x_scroll == 1) {
      form_caret_line_i = z_mt_n.program_p.keyboard_n.caret_column() - 1;
      if (z_mt_n.program_p.scroll_x_offset > form_caret_line_i) {
        if (z_p.e2s_b(
              z_mt_n.program_p.now_kind_s,
              "START"
            ))
          form_caret_line_i = 0;
        sw_cu_i = 1;
        x_scroll_n.set_value_v(
          z_mt_n.program_p.scroll_x_offset = form_caret_line_i
        );
      }
      else {
        form_caret_line_i = z_mt_n.program_p.keyboard_n.caret_column_end_b() -
                            1 - z_mt_n.program_p.form_x_max;
        if (z_mt_n.program_p.scroll_x_offset < form_caret_line_i) {
          if (z_p.e2s_b(
                z_mt_n.program_p.now_kind_s,
                "START"
              ))
            form_caret_line_i = 0;
          sw_cu_i = 1;
          x_scroll_n.set_value_v(
            z_mt_n.program_p.scroll_x_offset = form_caret_line_i
          );
        }
      }
    }
    if (sw_cu_i == 1) {
      z_mt_n.program_p.paint_list_n.on_paint_v();
    }
  }
  /// <summary>
  /// Runs init_sw_b and init_fix_b, then checks the program's version fields against version_n.
  /// Menu codes ending "00" and the four listed jobs skip the check. ZZZZZZ_VERSION1 must equal
  /// VERSION1 exactly, while ZZZZZZ_VERSION2 may be lower than or equal to VERSION2. Each failure
  /// leaves a message in err_s and returns false.
  /// </summary>
  public bool read_etc_b() {
    // Checking GreenScreen Version.
    int ver_i = 0;
    if (!z_mt_n.init_sw_b()) {
      return false;
    }
    if (!z_mt_n.init_fix_b()) {
      return false;
    }
    z_mt_n.program_p.find_name_i = 0;
    if (!z_p.e5s_b(z_p.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137") && !z_p.ends_with_b(z_p.job_s, "00")) {
      // find_name_i is reset to 0 before each search so the lookup starts from the first entry.
      if (!z_mt_n.program_p.find_name_b("ZZZZZZ_VERSION1", z_p.da_fix_a)) {
        z_p.err_s = "@ZZZZZZ_VERSION1 NOT FOUND";
        return false;
      }
      ver_i = z_p.to_int_check(
                    z_mt_n.program_p.da_find_name_data_p.data_s,
                    '+',
                    0,
                    0
                  );
      // return_b reports whether the preceding to_int_check accepted the text.
      if (!z_p.return_b) {
        z_p.err_s =
          "@ZZZZZZ_VERSION1 NOT NUMERIC";
        return false;
      }
      if (ver_i != z_p.version_n.VERSION1) {
        z_p.err_s =
          "@ZZZZZZ_VERSION1(" + z_p.to_i_s(ver_i) + ") != " + z_p.to_i_s(z_p.version_n.VERSION1) + " UNMATCH";
        return false;
      }
      z_mt_n.program_p.find_name_i = 0;
      if (!z_mt_n.program_p.find_name_b("ZZZZZZ_VERSION2", z_p.da_fix_a)) {
        z_p.err_s = "@ZZZZZZ_VERSION2 NOT FOUND(ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531 SKIP)";
        return false;
      }
      ver_i = z_p.to_int_check(
                    z_mt_n.program_p.da_find_name_data_p.data_s,
                    '+',
                    0,
                    0
                  );
      if (!z_p.return_b) {
        z_p.err_s =
          "@ZZZZZZ_VERSION2 NOT NUMERIC(RUN ZZZZ010531)";
        return false;
      }
      if (ver_i > z_p.version_n.VERSION2) {
        z_p.err_s = z_p.DUMMY_S + "@ZZZZZZ_VERSION2(" + z_p.to_i_s(ver_i) + ") > " + z_p.to_i_s(z_p.version_n.VERSION2) + " UNMATCH(RUN ZZZZ010511)";
        return false;
      }
    }
    return true;
  }
  // Move the window by the x and y arguments.
  public void form_move_v(
  int x_ii,
  int y_ii,
  bool shift_bi
  ) {
    z_mt_n.window_point_v();
    int max_i;
    if (x_ii != 0) {
      // With a cell width of 8 and no Shift, one step moves 80 units.
      z_mt_n.x_window_point += x_ii * z_p.lang_x_width * (!shift_bi? 10 : 1);
      max_i = z_p.lang_x_width + z_p.lang_x_width - z_mt_n.x_window_size;
      if (z_mt_n.x_window_point < max_i) {
        z_mt_n.x_window_point = max_i;
      } else {
        max_i = z_mt_n.x_desktop_size() - z_p.lang_x_width - z_p.lang_x_width - z_p.lang_x_width - z_p.lang_x_width - z_p.lang_x_width;
        if (z_mt_n.x_window_point > max_i)
          z_mt_n.x_window_point = max_i;
      }
    }
    if (y_ii != 0) {
      z_mt_n.y_window_point += y_ii * z_p.lang_y_high * (!shift_bi? 10 : 1);
      max_i = z_p.lang_y_high + z_p.lang_y_high - z_mt_n.y_window_size;
      if (z_mt_n.y_window_point < max_i) {
        z_mt_n.y_window_point = max_i;
      } else {
        max_i = z_mt_n.y_desktop_size() - z_p.lang_y_high - z_p.lang_y_high;
        if (z_mt_n.y_window_point > max_i)
          z_mt_n.y_window_point = max_i;
      }
    }
    try {
      // Exceptions from SetDesktopLocation are swallowed so a failed move does not stop key
      // handling.
      ixmenu_p.SetDesktopLocation(
        z_mt_n.x_window_point,
        z_mt_n.y_window_point
      );
    } catch (Exception) {
    }
  }
  /// <summary>
  /// Advances the program with Tab, except on START or on a SET screen at now_cnt 0, where no key
  /// is sent; sw_i is 1 in both cases.
  /// </summary>
  public void key_press_v() {
    Keys key_ni;
    int sw_i;
    if (
      !z_p.e2s_b(
        z_mt_n.program_p.now_kind_s, "START"
      ) &&
      (!z_p.e2s_b(
         z_mt_n.program_p.now_kind_s, "SET"
       ) || z_mt_n.program_p.now_cnt != 0)
    ) {
      key_ni = Keys.Tab;
      sw_i = 1;
    }
    else {
      key_ni = Keys.None;
      sw_i = 1;
    }
    main_v(
      key_ni, false, sw_i
    );
  }
  /// <summary>
  /// Rolls back SQL, traces the DB and SQL text, then the combined error truncated to 80 characters
  /// with err3_s truncated to 128. The trace is written on every call; sw_err_msg_b lets only one
  /// call at a time go on to the log, dialog, retry or abort file.
  /// </summary>
  void err_v() {
    z_mt_n.sql_n.sql_close_v(
      z_p.ROLLBACK,
      1
    );
    if (!z_p.e2s_b(z_p.db_error_s, "")) {
      z_mt_n.trace_v(
        1,
        "*?(DB_ERROR)?*" + z_p.db_error_s
      );
      z_mt_n.trace_v(
        1,
        "*?(SQL_ERROR)?*" + z_p.sql_s
      );
    }
    string err_s23 = z_p.err2_s + " " + z_p.err21_s;
    if (z_p.length(err_s23) > 80) {
      err_s23 = z_p.set_form_length_s(err_s23, 80);
    }
    if (z_p.length(z_p.err3_s) > 128) {
      z_p.err3_s = z_p.set_form_length_s(z_p.err3_s, 128);
    }
    z_mt_n.trace_v(
      1,
      "*?(ERROR)?*;" + z_p.err_s + " " + err_s23 + " " + z_p.err3_s
    );
    if (sw_err_msg_b)
      return;
    sw_err_msg_b = true;
    // err_s is cut to 512 and the timer stopped before any dialog, so no timer tick injects keys
    // during reporting.
    if (z_p.length(z_p.err_s) > 512) {
      z_p.err_s = z_p.set_form_length_s(z_p.err_s, 512);
    }
    timer_v(
      0
    );
    // The error log is written only when test_s is "REAL" and the job is not ZZZZ000000.
    if (z_p.e2s_b(z_p.test_s, "REAL") && !z_p.e2s_b(
          z_p.job_s,
          "ZZZZ000000"
        )) {
      z_mt_n.error_log_v(
        (!z_p.e2s_b(z_p.db_error_s, "") ? "DB[" + z_p.db_error_s + "]" : "") + z_p.err_s + " " + err_s23 + " " + z_p.err3_s
      );
    }
    if (sw_abort) {
      // With a retry count the job is relaunched instead of showing a dialog. For RETRY 3 and
      // SLEEP 5 the code waits sleep_v(5000) and starts the job with "ZZZZZZ_ARG_SLEEP=5
      // ZZZZZZ_ARG_RETRY=2 ". When the count reaches 0 the next run stores it as empty, so retries
      // stop. This path returns before the message fields are cleared.
      if (!z_p.e2s_b(zzzz_arg_retry_s, "")) {
        int sleep_seconds_i = 0;
        int rety_count_i = 0;

        rety_count_i = z_p.to_int1s_i(zzzz_arg_retry_s);
        rety_count_i--;
        sleep_seconds_i = z_p.to_int1s_i(zzzz_arg_sleep_s);

        try {
          z_p.sleep_v(sleep_seconds_i * 1000);
        } catch (Exception) {
        }

        z_mt_n.process_i(z_p.job_s,
          (!z_p.e2s_b(zzzz_arg_sleep_s, "") ? "ZZZZZZ_ARG_SLEEP=" + zzzz_arg_sleep_s : "") +
          " ZZZZZZ_ARG_RETRY=" + rety_count_i + " ", "REAL");

        return;
      }

      z_mt_n.sql_n.sql_close_v(
        z_p.ROLLBACK,
        1
      );
      // Without a retry the error is shown in a dialog titled with the control text, and sw_err is
      // reset so the run can continue.
      z_p.dialog_box_error_v(
        (!z_p.e2s_b(z_p.db_error_s, "") ? "DB[" + z_p.db_error_s + "]" : "") + z_p.err_s + z_p.new_line_s() + err_s23 + z_p.new_line_s() + z_p.err3_s,
        this.Text
      );
      z_mt_n.sw_err = z_p.SW_OFF_0;
    }
    else {
      // With ZZZZZZ_ABORT=NO the message is appended as UTF-8 to ZZZZZZ_ABORT.TXT in the temporary
      // folder instead of showing a dialog, and sw_err keeps its value.
      ii_write_l write_n = new ii_write_l(
        z_p
      );
      if (write_n.open_b(z_mt_n.get_tmp_file_s("ZZZZZZ_ABORT.TXT"), "ADD", "UTF-8,W")) {
        write_n.write_b(z_p.err_s + " " + err_s23 + " " + z_p.err3_s);
        write_n.write_close_v();
      }
    }
    // Clearing the messages and setting sw_mouse to 2 makes the next mouse release end a drag
    // instead of acting as a click.
    z_p.err_s = z_p.err2_s = z_p.err3_s = "";
    sw_err_msg_b = false;
    z_p.sw_mouse = 2;
  }
  /// <summary>
  /// F2 starts the menu job named by the first eight characters of job_s as a separate process; in
  /// file mode F2 does nothing.
  /// </summary>
  void menu_v() {
    if (z_mt_n.program_c != 'F') {
      z_mt_n.process_i(
        z_p.substring3_s(z_p.job_s, 0, 8),
        "",
        "REAL"
      );
    }
  }
  /// <summary>
  /// F3 starts job ZZZZ010201 with begin-enter and the current job_s as arguments; F1 does the same
  /// with ZZZZ010101 and F4 starts ZZZZ010111. None of them run in file mode.
  /// </summary>
  void prog_v() {
    if (z_mt_n.program_c != 'F') {
      z_mt_n.process_i(
        "ZZZZ010201",
        "ZZZZZZ_ARG_BEGIN_ENTER=BEGIN_ENTER ZZZZZZ_ARG_JOB=" + z_p.job_s + " ",
        "REAL"
      );
    }
  }
  void job_v() {
    if (z_mt_n.program_c != 'F') {
      z_mt_n.process_i(
        "ZZZZ010111",
        "",
        "REAL"
      );
    }
  }
  void help_v() {
    if (z_mt_n.program_c != 'F') {
      z_mt_n.process_i(
        "ZZZZ010101",
        "ZZZZZZ_ARG_BEGIN_ENTER=BEGIN_ENTER ZZZZZZ_ARG_JOB=" + z_p.job_s + " ",
        "REAL"
      );
    }
  }
  /// <summary>
  /// Rebuilds the screen as plain text for the clipboard, starting with text_s. It adds line breaks
  /// up to each paint item's row and spaces up to its column, and tracks the next free column with
  /// form_length. Items (1,1,"AB"), (1,5,"C") and (3,2,"D") give "AB  C", a blank line, then " D".
  /// This relies on pa_paint_a being ordered by row and then column.
  /// </summary>
  void copy_v() {
    // Copy to clipboard.
    string s_cs = z_mt_n.text_s + z_p.new_line_s();
    int m = 0, n = 1, n2 = 1;
    for (m = 0;
         m < z_p.count_pa_i(z_mt_n.program_p.paint_list_n.pa_paint_a);
         m++) {
      ii_paint_l paint_n = z_p.at_pa(z_mt_n.program_p.paint_list_n.pa_paint_a, m);
      if (paint_n.y > n) {
        for (; paint_n.y > n; n++) {
          s_cs += z_p.new_line_s();
        }
        n2 = 1;
      }
      if (paint_n.x > n2) {
        s_cs += z_p.pad_end_s("", paint_n.x - n2);
      }
      n2 = paint_n.x;
      s_cs += paint_n.data_s;
      n2 += z_p.form_length(paint_n.data_s);
    }
    z_p.set_clipboard_v(s_cs + z_p.new_line_s());
  }
  /// <summary>
  /// Types the clipboard through auto_v when the keyboard is active; when it is off, the program is
  /// advanced instead.
  /// </summary>
  void paste_v() {
    if (z_mt_n.sw_keyboard != 0 && !z_p.e2s_b(z_p.get_clipboard_s(), "")) {
      z_mt_n.program_p.keyboard_n.auto_v(
        0,
        z_p.get_clipboard_s()
      );
    }
    if (z_mt_n.sw_keyboard == 0) {
      key_press_v();
    }
  }
  /// <summary>
  /// PrintPage handler for print_v. The cell size is the smaller of margin width over form_x_max
  /// and margin height over twice the row count, so each row is two cells high. For example, 650 /
  /// 80 = 8.125 against 900 / 80 = 11.25 gives 8.125, and the font size becomes 8. The paint items
  /// start two units of that size below the top, where text_s is drawn.
  /// </summary>
  void print_v(
  Object o_ni,
  PrintPageEventArgs e_ni
  ) {
    // sw_printer is raised only while the page is drawn, so shared drawing code can tell printing
    // from screen painting.
    z_p.sw_printer = 1;
    Graphics graph_ni = e_ni.Graphics;
    Rectangle rect_i = e_ni.MarginBounds;
    float form_x_width_f = rect_i.Width /
                           (float)z_mt_n.program_p.form_x_max;
    int form_y_max_i;
    // A NOT program prints line_max rows; every other program prints form_y_max rows.
    if (!z_p.e2s_b(
          z_mt_n.program_p.program_s,
          "NOT"
        )) {
      form_y_max_i = z_mt_n.program_p.form_y_max;
    }
    else {
      form_y_max_i = z_mt_n.program_p.line_max;
    }
    rect_i = e_ni.MarginBounds;
    float form_y_high_f = rect_i.Height / (float)(
                            2 * form_y_max_i
                          );
    rect_i = e_ni.MarginBounds;
    float form_y_width_f = rect_i.Top;
    float form_start_x_f = rect_i.Left;
    float form_x_print_f;
    if (
      form_x_width_f <
      form_y_high_f
    ) {
      form_x_print_f = form_x_width_f;
    }
    else {
      form_x_print_f = form_y_high_f;
    }
    int form_x_print_i = (int)form_x_print_f;
    Font font_i = z_p.font_n(z_p.lang_font_org_s,
      form_x_print_i);
    z_p.y_geta_printer = 0;
    z_mt_n.fill_rect_geta_v(
      graph_ni,
      z_p.Brush_nx[z_p.BACKCOLOR], form_start_x_f,
      form_y_width_f,
      form_x_print_f * z_mt_n.program_p.form_x_max, form_x_print_f * 2f * form_y_max_i
    );
    if (z_mt_n.program_p != null) {
      z_mt_n.program_p.paint_list_n.on_paint_v(
        graph_ni,
        1,
        (float)form_x_print_i,
        (float)(form_x_print_i * 2),
        font_i,
        form_start_x_f,
        form_y_width_f + form_x_print_i * 2,
        form_start_x_f + form_x_print_f * z_mt_n.program_p.form_x_max
      );
    }
    z_mt_n.draw_string_geta_v(
      graph_ni,
      z_mt_n.text_s,
      font_i,
      Brushes.Black,
      form_start_x_f, form_y_width_f
    );
    z_p.sw_printer = 0;
  }
  void mouse_wheel_v(
  Object o_ni,
  MouseEventArgs e_ni
  ) {
    z_p.t_v(
      z_p.ME,
      "mouse_move("
    );
    // A positive wheel delta scrolls up one line; zero or negative scrolls down.
    if (0 < e_ni.Delta)
      z_mt_n.program_p.scroll_y_line_up_v(
        2
      );
    else
      z_mt_n.program_p.scroll_y_line_down_v(
        2
      );

    caret_set_v();
  }
  /// <summary>
  /// Converts a pixel y into a 1-based row. With lang_y_mouse 5 and row height 20, y 45 gives 40 /
  /// 20 + 1 = 3. Results below 1 are clamped to 1.
  /// </summary>
  int y_mouse(int y_ii) {
    int m = (y_ii - z_p.lang_y_mouse) / z_p.lang_y_high + 1;
    if (m < 1)
      m = 1;
    return m;
  }
  /// <summary>
  /// Converts a pixel x into a column rounded to the nearest cell edge. With lang_x_mouse 4 and
  /// width 8, x 100 gives (100 - 4 + 4) / 8 = 12. Results below 1 are clamped to 1.
  /// </summary>
  int x_mouse(int x_ii) {
    int z = (x_ii - z_p.lang_x_mouse +
             z_p.lang_x_width / 2) / z_p.lang_x_width;
    if (z < 1)
      z = 1;
    return z;
  }
  void mouse_point_v(MouseEventArgs e_ni) {
    x_mouse_i = e_ni.X;
    y_mouse_i = e_ni.Y;
    if (e_ni.Button == MouseButtons.Left) {
      mouse_button = 1;
    }
    else if (e_ni.Button == MouseButtons.Middle) {
      mouse_button = 2;
    }
    else if (e_ni.Button == MouseButtons.Right) {
      mouse_button = 3;
    }
    else {
      mouse_button = 0;
    }
  }
  void mouse_down_v(
  Object o_ni,
  MouseEventArgs e_ni
  ) {
    z_p.t_v(
      z_p.ME,
      "mouse_press("
    );
    mouse_point_v(e_ni);
    if (mouse_button == 0)
      return;
    x_mouse_down = x_mouse(
                     x_mouse_i
                   );
    y_mouse_down = y_mouse(
                     y_mouse_i
                   );
    // The first press after the control gains focus only completes the focus state and refreshes
    // the caret; it never starts a click or drag.
    if (z_mt_n.sw_focus < z_p.FOCUS_ON_TO_ON_1) {
      z_mt_n.sw_focus = z_p.FOCUS_ON_TO_ON_1;
      if (z_mt_n.sw_keyboard != 0) {
        z_mt_n.program_p.keyboard_n.caret_v();
      }
      return;
    }
    // sw_mouse 1 marks a pending click that mouse_up_v acts on.
    z_p.sw_mouse = 1;
  }
  void mouse_move_v(
  Object o_ni,
  MouseEventArgs e_ni
  ) {
    z_p.t_v(
      z_p.ME,
      "mouse_move("
    );
    mouse_point_v(e_ni);
    if (mouse_button != 1)
      return;
    // Moving to another column with the left button held turns a pending click into a drag,
    // sw_mouse 2.
    if (z_p.e3i_b(z_p.sw_mouse, 0, 1) &&
        x_mouse_down != x_mouse(
          x_mouse_i
        )) {
      z_p.sw_mouse = 2;
    }
    // Only a rightward drag starts a text selection. The previously highlighted item is repainted
    // to clear it, then the paint item under the press cell is searched row by row and the search
    // stops once rows pass it.
    if (z_p.sw_mouse == 2 && x_mouse_down < x_mouse(
          x_mouse_i
        )) {
      if (z_mt_n.mouse_paint_p != null) {
        z_mt_n.mouse_paint_p.on_paint_v();
        z_mt_n.mouse_paint_p = null;
      }
      y_offset = z_mt_n.program_p.offset_y_i(
                   y_mouse_down, x_mouse_down
                 );
      x_offset = z_mt_n.program_p.offset_x_i(
                   y_mouse_down
                 );
      for (int i = 0;
           i < z_p.count_pa_i(z_mt_n.program_p.paint_list_n.pa_paint_a);
           i++) {
        z_mt_n.mouse_paint_p = z_p.at_pa(z_mt_n.program_p.paint_list_n.pa_paint_a, i);
        if (z_mt_n.mouse_paint_p.y - y_offset > y_mouse_down)
          break;
        if (z_mt_n.mouse_paint_p.y -
            y_offset ==
            y_mouse_down &&
            z_mt_n.mouse_paint_p.x -
            x_offset <=
            x_mouse_down &&
            z_mt_n.mouse_paint_p.x +
            z_mt_n.mouse_paint_p.length -
            x_offset >
            x_mouse_down) {
          // Selection mode sw_mouse 3 is entered. The press column is adjusted with
          // form_position_code and turned into a character index with form_position, and that
          // index is both the start and the current stop.
          z_p.sw_mouse = 3;
          cnt = x_mouse_down - z_mt_n.mouse_paint_p.x + x_offset;
          x_mouse_down -= z_p.form_position_code(
                            z_mt_n.mouse_paint_p.data_s,
                            cnt
                          );
          cnt = x_mouse_down - z_mt_n.mouse_paint_p.x + x_offset;
          x_mouse_stop = x_mouse_start = z_p.form_position(
                                           z_mt_n.mouse_paint_p.data_s,
                                           cnt
                                         );
          break;
        }
      }
    }
    if (z_p.sw_mouse == 3) {
      mouse_copy_v(
        x_mouse(
          x_mouse_i
        )
      );
    }
  }
  /// <summary>
  /// Extends the selection in mouse_paint_p to column x_ii, clamped to the item's end. Nothing is
  /// drawn unless the stop index lies past the start. The selected text is highlighted with
  /// text_renderer_b and copied to the clipboard, which happens on every move so the clipboard
  /// follows the drag.
  /// </summary>
  void mouse_copy_v(
  int x_ii
  ) {
    if (z_mt_n.mouse_paint_p == null)
      return;
    y_offset = z_mt_n.program_p.offset_y_i(
                 y_mouse_down, x_mouse_down
               );
    x_offset = z_mt_n.program_p.offset_x_i(
                 y_mouse_down
               );
    cnt = z_mt_n.mouse_paint_p.x +
          z_mt_n.mouse_paint_p.length -
          x_offset;
    if (cnt < x_ii)
      x_ii = cnt;
    cnt = x_ii - z_mt_n.mouse_paint_p.x + x_offset;
    x_ii += z_p.form_position_code(
              z_mt_n.mouse_paint_p.data_s,
              cnt
            );
    if (x_mouse_stop < x_ii)
      x_mouse_stop = x_ii;
    cnt = z_p.form_position(
            z_mt_n.mouse_paint_p.data_s,
            x_mouse_stop - z_mt_n.mouse_paint_p.x +
            x_offset
          );
    if (cnt <= x_mouse_start)
      return;
    string s_cs = z_p.substring3_s(
                    z_mt_n.mouse_paint_p.data_s,
                    x_mouse_start, cnt - x_mouse_start
                  );
    if (!z_mt_n.text_renderer_b(
          z_p.Graphics_n,
          s_cs,
          x_mouse_down,
          y_mouse_down,
          z_p.Font_n,
          Color.Black,
          z_p.Brush_n('D'),
          0f,
          0f,
          0
        )) {
      return;
    }
    z_p.set_clipboard_v(s_cs);
  }
  /// <summary>
  /// Ends a selection or drag, or treats a left release as a click. Clicks on row 1 send Escape. A
  /// click on the caret cell pastes, as does one on the cell after it when caret_length is 2. On
  /// START and SET screens a click picks the record under it. Every other click falls through to
  /// mouse_ng_v.
  /// </summary>
  void mouse_up_v(
  Object o_ni,
  MouseEventArgs e_ni
  ) {
    z_p.t_v(
      z_p.ME,
      "mouse_release("
    );
    mouse_point_v(e_ni);
    if (mouse_button == 0)
      return;
    // Middle and right buttons only finish; they never act as clicks.
    if (mouse_button != 1) {
      mouse_fin_v();
      return;
    }
    if (z_p.sw_mouse == 3) {
      z_p.sw_mouse = 0;
      mouse_copy_v(
        x_mouse(
          x_mouse_i
        )
      );
      return;
    }
    if (z_p.sw_mouse == 2 || z_mt_n.sw_keyboard == 0) {
      z_p.sw_mouse = 0;
      return;
    }
    y_offset = z_mt_n.program_p.offset_y_i(
                 y_mouse_down, x_mouse_down
               );
    x_offset = z_mt_n.program_p.offset_x_i(
                 y_mouse_down
               );
    // Only a pending click, state 1 or -1, is acted on; the first-focus press leaves sw_mouse
    // unset and is dropped here.
    if (z_p.sw_mouse != 1 &&
        z_p.sw_mouse != -1) {
      return;
    }
    z_p.sw_mouse = 0;
    if (y_mouse_down == 1) {
      key_down_single_v(
        Keys.Escape, false, false, false
      );
      mouse_fin_v();
      return;
    }
    if (y_mouse_down ==
        z_mt_n.program_p.keyboard_n.caret_line() -
        y_offset) {
      if (x_mouse_down ==
          z_mt_n.program_p.keyboard_n.caret_column_form() -
          x_offset ||
          x_mouse_down ==
          z_mt_n.program_p.keyboard_n.caret_column_form() -
          x_offset +
          1 &&
          z_mt_n.program_p.keyboard_n.caret_length() ==
          2) {
        paste_v();
        mouse_fin_v();
        return;
      }
    }
    if (z_p.e3s_b(
          z_mt_n.program_p.now_kind_s,
          "START",
          "SET"
        )) {
      // Clicking the top data row pages up. Clicking the bottom row pages down, unless the shown
      // records already reach record_max when the relevant control flag is set.
      if (z_mt_n.program_p.click_data_top ==
          y_mouse_down) {
        z_mt_n.program_p.scroll_y_page_up_v(
          1
        );
        mouse_fin_v();
        return;
      }
      if (z_mt_n.program_p.click_data_bottom ==
          y_mouse_down) {
        if (z_p.e2s_b(
              z_mt_n.program_p.program_s, "OUTPUT"
            ) &&
            z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0] !=
            0 ||
            z_p.e2s_b(
              z_mt_n.program_p.program_s, "INPUT"
            ) &&
            z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_2] !=
            0) {
          if (z_mt_n.program_p.line_now +
              z_mt_n.program_p.page_now *
              z_mt_n.program_p.form_max +
              1 >
              z_mt_n.program_p.record_max) {
            mouse_fin_v();
            return;
          }
        }
        z_mt_n.program_p.scroll_y_page_down_v(
          1
        );
        mouse_fin_v();
        return;
      }
      line_cnt =
        y_mouse_down -
        z_mt_n.program_p.line_start +
        1;
      if (
        z_mt_n.program_p.line_offset > 1
      ) {
        line_cnt = (
                     line_cnt +
                     z_mt_n.program_p.line_offset) /
                   (
                     1 > z_mt_n.program_p.line_offset ? 1 : z_mt_n.program_p.line_offset);
      }
      column_cnt = x_mouse_down /
                   (
                     1 > z_mt_n.program_p.column_offset ? 1 : z_mt_n.program_p.column_offset) +
                   1;
      if (column_cnt >
          z_mt_n.program_p.column_occurs) {
        column_cnt =
          z_mt_n.program_p.column_occurs;
      }
      cnt = line_cnt + (
              column_cnt - 1) *
            z_mt_n.program_p.line_occurs;
      if (z_p.e2s_b(
            z_mt_n.program_p.program_s, "OUTPUT"
          ) &&
          z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0] !=
          0 ||
          z_p.e2s_b(
            z_mt_n.program_p.program_s, "INPUT"
          ) &&
          z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_2] !=
          0) {
        // With the control flag set, a record past record_max on the current page is rejected.
        if (cnt +
            (z_mt_n.program_p.page_now -
             1) *
            z_mt_n.program_p.form_max >
            z_mt_n.program_p.record_max) {
          mouse_ng_v(
            e_ni
          );
          return;
        }
      }
      if (1 > line_cnt ||
          z_mt_n.program_p.line_occurs <
          line_cnt) {
        mouse_ng_v(
          e_ni
        );
        return;
      }
      z_mt_n.program_p.click_line_cnt =
        line_cnt;
      z_mt_n.program_p.click_column_cnt =
        column_cnt;
      if (z_p.e2s_b(
            z_mt_n.program_p.now_kind_s,
            "SET"
          )) {
        // On a SET screen a record is taken only while the input is at set_input_start. OUTPUT
        // programs also need C_0 set. The pick is made by sending Left.
        if (z_mt_n.program_p.set_input_start !=
            z_mt_n.program_p.now_cnt ||
            z_p.e2s_b(
              z_mt_n.program_p.program_s, "OUTPUT"
            ) &&
            z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0] ==
            0) {
          mouse_fin_v();
          return;
        }
        key_down_single_v(
          Keys.Left,
          false, false, false
        );
      }
      else if (z_mt_n.program_p.line_cnt ==
               z_mt_n.program_p.click_line_cnt &&
               z_mt_n.program_p.column_cnt ==
               z_mt_n.program_p.click_column_cnt) {
        // Clicking the record that is already current types '0' for OUTPUT programs and for INPUT
        // programs with C_0 set; anything else goes to mouse_ng_v.
        if (
          !z_p.e2s_b(
            z_mt_n.program_p.program_s,
            "INPUT"
          ) ||
          z_mt_n.program_p.CONTROL_IX[z_mt_n.program_p.C_0] ==
          0
        ) {
          if (
            !z_p.e2s_b(
              z_mt_n.program_p.program_s, "OUTPUT"
            )
          ) {
            mouse_ng_v(
              e_ni
            );
            return;
          }
        }
        key_press_v(
          '0'
        );
        mouse_fin_v();
        return;
      }
      // Any other record is selected by flagging sw_click_program_b and sending no key. OUTPUT
      // programs then also type '0'.
      z_mt_n.program_p.sw_click_program_b =
        true;
      key_down_single_v(
        Keys.None, false, false, false
      );
      if (!z_p.e2s_b(
            z_mt_n.program_p.program_s, "OUTPUT"
          )) {
        mouse_ng_v(
          e_ni
        );
        return;
      }
      key_press_v(
        '0'
      );
      mouse_fin_v();
      return;
    }
    mouse_ng_v(e_ni);
  }
  /// <summary>
  /// Handles a click that did not pick a record. On START, a click between row 1 and the data area
  /// sends Left. On SET or DATA the click moves the caret to the field under the pointer. The DATA
  /// row offset allows for NOT programs, the current line's repeat offset and the vertical scroll.
  /// </summary>
  public void mouse_ng_v(MouseEventArgs e_ni) {
    if (z_p.e2s_b(
          z_mt_n.program_p.now_kind_s,
          "START"
        ) &&
        y_mouse_down > 1 &&
        z_mt_n.program_p.click_data_top >
        y_mouse_down) {
      key_down_single_v(
        Keys.Left, false, false, false
      );
      mouse_fin_v();
      return;
    }
    if (z_p.e2s_b(
          z_mt_n.program_p.now_kind_s,
          "SET"
        ) &&
        z_mt_n.program_p.click_set_top <=
        y_mouse_down &&
        z_mt_n.program_p.click_set_bottom >=
        y_mouse_down) {
      mouse_move_v(z_mt_n.program_p.da_set_a, x_mouse_i, 0, 0);
      mouse_fin_v();
      return;
    }
    if (z_p.e2s_b(
          z_mt_n.program_p.now_kind_s,
          "DATA"
        )) {
      mouse_move_v(
        z_mt_n.program_p.da_data_a,
        x_mouse_i, x_offset,
        y_offset + (
          z_p.e2s_b(
            z_mt_n.program_p.program_s,
            "NOT"
          ) ? 0 : 1) -
        (z_mt_n.program_p.line_cnt -
         1) *
        z_mt_n.program_p.line_offset -
        1 -
        z_mt_n.program_p.scroll_y_line_top
      );
    }
    mouse_fin_v();
    return;
  }
  /// <summary>
  /// Restores the caret and finishes the run if the handled click caused an abort.
  /// </summary>
  void mouse_fin_v() {
    caret_set_v();
    if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
      fin_v();
    }
  }
  // Move the cursor to the clicked item.
  void mouse_move_v(
  ArrayList da_ai,
  int x_ii,
  int x_offset_ii,
  int y_offset_ii
  ) {
    int cnt = z_mt_n.program_p.now_cnt;
    while (cnt != -1) {
      // Index 0 and out-of-range indexes are never tested, but the chain still follows their
      // left_cnt.
      if (0 < cnt &&
          z_p.count_da_i(da_ai) > cnt && mouse_move2_b(
            cnt, 1, z_p.at_da(
              da_ai,
              cnt
            ),
            x_ii, x_offset_ii, y_offset_ii
          )) {
        return;
      }
      cnt = z_p.at_da(da_ai, cnt).left_cnt;
    }
    cnt = z_mt_n.program_p.now_cnt;
    for (; cnt < z_p.count_da_i(da_ai); cnt++) {
      if (mouse_move2_b(cnt, 1, z_p.at_da(da_ai, cnt),
             x_ii, x_offset_ii, y_offset_ii
           )) {
        return;
      }
    }
    cnt = 1;
    for (; cnt < z_mt_n.program_p.now_cnt; cnt++) {
      if (mouse_move2_b(
            cnt, 0, z_p.at_da(
              da_ai,
              cnt
            ),
            x_ii, x_offset_ii, y_offset_ii
          )) {
        return;
      }
    }
  }
  bool mouse_move2_b(
  int i_ii,
  int sw_ii,
  ii_data_l data_ni,
  int x_ii,
  int x_offset_ii,
  int y_offset_ii
  ) {
    // Items marked 'N' are never clickable.
    if (data_ni.mark2_c == 'N') // Skip.
      return false;
    if (mouse_point_b(
          x_ii, data_ni, x_offset_ii, y_offset_ii
        )) {
      // An 'O' item runs its CLICK section on NOT programs or SET screens. If the section set
      // sw_click_b or an error, the program is advanced.
      if (data_ni.mark2_c == 'O') {
        if (
          z_p.e2s_b(z_mt_n.program_p.program_s, "NOT") || z_p.e2s_b(z_mt_n.program_p.now_kind_s, "SET")
        ) {
          z_mt_n.program_p.section_n.section("CLICK", data_ni, 0);
          if (z_p.sw_click_b ||
              z_p.SW_OFF_0 !=
              z_mt_n.sw_err) {
            z_p.sw_click_b = false;
            key_press_v();
          }
        }
        return true;
      }
      // Clicking the current SET field confirms it with Enter.
      if (i_ii == z_mt_n.program_p.now_cnt &&
          z_p.e2s_b(
            z_mt_n.program_p.now_kind_s, "SET"
          )) {
        key_down_single_v(
          Keys.Enter, false, false, false
        );
        return true;
      }
      if (
        i_ii == z_mt_n.program_p.now_cnt || sw_ii == 0) {
        return true;
      }
      // A field before the current one becomes now_cnt directly; a later one is reached through
      // skip_cnt. Both are then processed by sending no key.
      if (i_ii <
          z_mt_n.program_p.now_cnt) {
        z_mt_n.program_p.now_cnt = i_ii;
      }
      else {
        z_mt_n.program_p.skip_cnt =
          i_ii;
      }
      key_down_single_v(
        Keys.None, false, false, false
      );
      return true;
    }
    return false;
  }
  /// <summary>
  /// Hit test in pixels against the press row. The x range is [(column - offset - 1) * width - 1,
  /// (column - offset + length0) * width - 1). Column 5, offset 0, length0 3 and width 8 give 31 up
  /// to but not including 63.
  /// </summary>
  bool mouse_point_b(
  int x_ii,
  ii_data_l data_ni,
  int x_offset_ii,
  int y_offset_ii
  ) {
    if (y_mouse_down ==
        data_ni.line - y_offset_ii &&
        x_ii >= (
          data_ni.column - x_offset_ii - 1) *
        z_p.lang_x_width - 1 &&
        x_ii < (
          data_ni.column - x_offset_ii + data_ni.length0) * z_p.lang_x_width - 1) {
      return true;
    }
    return false;
  }
  // Make the comparison with a preset of size and move.
  public void resize_v(
  int sw_ii
  ) {
    if (z_mt_n.program_p == null)
      return;
    int form_x_max_ci = z_p.lang_x_width *
                        (z_mt_n.program_p.form_x_max + 1) +
                        (z_mt_n.program_p.sw_y_scroll == 0 ? 0 : 1) *
                        z_p.lang_y_high;
    int form_y_max_ci = z_p.lang_y_high *
                        z_mt_n.program_p.form_y_max +
                        z_mt_n.program_p.sw_x_scroll *
                        z_p.lang_y_high;
    // Save the window point.
    z_mt_n.window_point_v();
    if (sw_ii == 1 ||
        z_mt_n.program_p.sw_x_scroll != z_p.scroll_x_now ||
        z_mt_n.program_p.sw_y_scroll != z_p.scroll_y_now ||
        form_x_max_ci != z_p.x_now || form_y_max_ci != z_p.y_now) {
      if (form_y_max_ci != z_p.y_now || form_x_max_ci != z_p.x_now) {
        z_mt_n.window_size_v(
          form_x_max_ci,
          form_y_max_ci
        );
      }
      if (sw_ii == 1 ||
          z_mt_n.program_p.sw_x_scroll != z_p.scroll_x_now ||
          form_x_max_ci != z_p.x_now) {
        // The window itself does not fit in the screen. Move the position of the window.
        if (z_mt_n.x_window_size -
            z_mt_n.x_window_point -
            z_p.lang_y_high * 5 <
            form_x_max_ci) {
          z_mt_n.x_window_point =
            z_p.lang_x_width;
        }
        if (z_mt_n.program_p.sw_x_scroll == 0) {
          x_scroll_n.hide_v();
        }
        else {
          z_mt_n.program_p.scroll_cnt = 0;
          // The value must be set before the maximum, because the value cannot exceed the maximum.
          x_scroll_n.set_value_v(0);
          // The x maximum is whole pages minus one, rounded up. With form_right_max 200 and a page
          // of 80 the maximum is 3 * 80 - 1 = 239, with a large change of 80.
          x_scroll_n.set_max_large_v(
            (z_mt_n.program_p.form_right_max /
             (z_mt_n.program_p.form_x_max + 1) +
             (z_mt_n.program_p.form_right_max %
              (z_mt_n.program_p.form_x_max + 1) == 0 ? 0 : 1)) *
            (z_mt_n.program_p.form_x_max + 1) -
            1,
            z_mt_n.program_p.form_x_max + 1
          );
          (x_scroll_n.scroll_n).Size =
            new Size(
              z_p.lang_x_width * z_mt_n.program_p.form_x_max,
              z_p.lang_y_high
            );
          (x_scroll_n.scroll_n).Dock =
            DockStyle.Bottom;
          x_scroll_n.show_v();
        }
        z_p.scroll_x_now = z_mt_n.program_p.sw_x_scroll;
      }
      if (sw_ii == 1 ||
          z_mt_n.program_p.sw_y_scroll != z_p.scroll_y_now ||
          form_y_max_ci != z_p.y_now) {
        if (z_mt_n.y_window_size -
            z_mt_n.y_window_point -
            z_p.lang_y_high * 5 <
            form_y_max_ci) {
          z_mt_n.y_window_point =
            z_p.lang_y_high;
        }
        if (
          z_mt_n.program_p.sw_y_scroll == 0) {
          y_scroll_n.hide_v();
        }
        else {
          z_mt_n.program_p.scroll_cnt = 0;
          y_scroll_n.set_value_v(0);
          y_scroll_n.set_max_large_v(
            z_mt_n.program_p.y_maximum,
            z_mt_n.program_p.y_largechange
          );
          (y_scroll_n.scroll_n).Size =
            new Size(
              z_p.lang_y_high,
              z_p.lang_y_high * z_mt_n.program_p.form_y_max
            );
          (y_scroll_n.scroll_n).Dock =
            DockStyle.Right;
          y_scroll_n.show_v();
        }
        z_p.scroll_y_now = z_mt_n.program_p.sw_y_scroll;
      }
      // The cached sizes are updated only inside this block, so the next call with sw_ii 0 does
      // nothing unless something changed.
      z_p.y_now = form_y_max_ci;
      z_p.x_now = form_x_max_ci;
      try {
        ixmenu_p.SetDesktopLocation(
          z_mt_n.x_window_point,
          z_mt_n.y_window_point
        );
      } catch (Exception) {
      }
    }
  }
  /// <summary>
  /// Skips resizing until the constructor has built z_mt_n.
  /// </summary>
  protected override void OnResize(EventArgs e_i) {
    z_p.t_v(
      z_p.ME,
      "resize("
    );
    if (sw_load_b) {
      resize_v(
        1
      );
    }
  }
  protected override void OnPaint(PaintEventArgs e_ni) {
    z_p.t_v(
      z_p.ME,
      "on_paint("
    );
    // A paint completes the focus transition just as a press does.
    if (z_p.FOCUS_OFF_TO_ON_0 == z_mt_n.sw_focus) {
      z_mt_n.sw_focus =
        z_p.FOCUS_ON_TO_ON_1;
    }
    // sw_close -1 closes the form on the next paint; otherwise sw_close is set to 1 after the
    // first paint.
    if (ixmenu_p.sw_close == -1)
      ixmenu_p.Close();
    else ixmenu_p.sw_close = 1;
    try {
      // Exceptions while painting are swallowed so a half-loaded program cannot stop the paint
      // loop.
      if (z_mt_n.program_p != null)
        z_mt_n.program_p.paint_list_n.on_paint_v();
    } catch (Exception) {
    }
  }
  // Application termination process.
  public void fin_v() {
    if (sw_err_msg_b) {
      return;
    }
    if (z_p.SW_OFF_0 != z_mt_n.sw_err) {
      err_v();
    }
    if (z_p.SW_ABORT_9 == z_mt_n.sw_err && z_mt_n.program_c != 'J' || z_p.sw_program == -9) {
      ixmenu_p.close_v();
      return;
    }
  }
  // Executed when the focus is lost.
  protected override void OnLostFocus(EventArgs e_ni) {
    z_p.t_v(z_p.ME, "focus_off(");
    // Losing focus cancels a pending click in state -1 and marks the focus as off, so the next
    // press is taken as focus only.
    if (z_p.sw_mouse == -1) {
      z_p.sw_mouse = 0;
    }
    try {
      z_mt_n.sw_focus = z_p.FOCUS_OFF_M1;
      if (z_mt_n.sw_keyboard != 0 && z_mt_n.program_p != null) {
        z_mt_n.program_p.keyboard_n.caret_v();
      }
    } catch (Exception) {
    }
  }
  // Executed when the focus is got.
  protected override void OnGotFocus(EventArgs e_ni) {
    z_p.t_v(
      z_p.ME,
      "focus_on("
    );
    on_focus_v();
  }
  /// <summary>
  /// START or OFF focus becomes OFF_TO_ON; a paint or the next press then raises it to ON_TO_ON.
  /// </summary>
  public void on_focus_v() {
    if (z_p.e3i_b(z_mt_n.sw_focus, z_p.FOCUS_START_M2,
          z_p.FOCUS_OFF_M1)) {
      z_mt_n.sw_focus = z_p.FOCUS_OFF_TO_ON_0;
    }
    caret_set_v();
  }
  /// <summary>
  /// Attaches the PrintPage handler only after the dialog returns OK. The handler never sets
  /// HasMorePages, so one page is printed. Print errors are shown in a dialog titled "Print".
  /// </summary>
  void print_v() {
    try {
      System.Drawing.Printing.PrintDocument doc_ni = new System.Drawing.Printing.PrintDocument();

      var dialog_ni = new PrintDialog();
      dialog_ni.Document = doc_ni;

      var result = dialog_ni.ShowDialog();
      if (result == DialogResult.OK) {
        doc_ni.PrintPage += new
        System.Drawing.Printing.PrintPageEventHandler(
          print_v
        );
        doc_ni.Print();
      }
    } catch (Exception e_ni1) {

      z_p.dialog_box_error_v(
        z_p.message_s(e_ni1), "Print"
      );
    }
  }
  // Set the timer.
  public void timer_v(
  int i_ii
  ) {
    z_p.timer = i_ii;
    if (z_p.timer == 0) {
      if (z_p.sw_beep == 1) {
        z_p.sw_beep = 0;
      }
      Timer_n.Stop();
      Timer_n.Close();
      return;
    }
    Timer_n.Interval = z_p.timer;
    Timer_n.AutoReset = true;
    Timer_n.Start();
  }
  /// <summary>
  /// Polls every millisecond; on_timer_udp_v returns until sw_keyboard is 1, then stops it.
  /// </summary>
  public void timer_udp_v() {
    Timer_udp_n.Interval = 1;
    Timer_udp_n.AutoReset = true;
    Timer_udp_n.Start();
  }
  // Build the context menu.
  void context_menu_v() {
    // Help, menu, program source and menu list entries launch other jobs, so they are added only
    // outside file mode; the scroll, print, copy, paste and IME entries are always added.
    if (z_mt_n.program_c != 'F') {
      menu_item_v(
        "Help (F1)",
        new EventHandler(help_vn)
      );
      menu_item_v(
        "Menu (F2)",
        new EventHandler(menu_vn)
      );
      menu_item_v(
        "Program Source (F3)",
        new EventHandler(prog_vn)
      );
      menu_item_v(
        "Menu List (F4)",
        new EventHandler(job_vn)
      );
    }
    menu_item_v(
      "Scroll Up Page (F5)",
      new EventHandler(
        scroll_y_page_up_vn
      )
    );
    menu_item_v(
      "Scroll Up Line (Shift+F5)",
      new EventHandler(
        scroll_y_line_up_vn
      )
    );
    menu_item_v(
      "Scroll Down Page (F6)",
      new EventHandler(
        scroll_y_page_down_vn
      )
    );
    menu_item_v(
      "Scroll Down Line (Shift+F6)",
      new EventHandler(
        scroll_y_line_down_vn
      )
    );
    menu_item_v(
      "Scroll Rigth Page (F7)",
      new EventHandler(
        scroll_x_page_up_vn
      )
    );
    menu_item_v(
      "Scroll Rigth Line (Shift+F7)",
      new EventHandler(
        scroll_x_line_up_vn
      )
    );
    menu_item_v(
      "Scroll Left Page (F8)",
      new EventHandler(
        scroll_x_page_down_vn
      )
    );
    menu_item_v(
      "Scroll Left Line (Shift+F8)",
      new EventHandler(
        scroll_x_line_down_vn
      )
    );
    menu_item_v(
      "Print (Ctrl+P)",
      new EventHandler(print_vn)
    );
    menu_item_v(
      "Copy Page (Ctrl+A)",
      new EventHandler(copy_vn)
    );
    menu_item_v(
      "Paste (Ctrl+V)",
      new EventHandler(paste_vn)
    );
    menu_item_v(
      "On  IME",
      new EventHandler(
        ime_on_vn
      )
    );
    menu_item_v(
      "Off IME",
      new EventHandler(
        ime_off_vn
      )
    );
    // The menu opens on right click through the control's ContextMenuStrip; mouse_up_v ignores the
    // right release.
    this.ContextMenuStrip = popup_menu_n;
  }
  /// <summary>
  /// Adds a text entry with no image that runs the given handler.
  /// </summary>
  void menu_item_v(string si, EventHandler e_ni) {
    ((ToolStrip)popup_menu_n).Items.Add(si, null, e_ni);
  }
  void help_vn(Object o_ni, EventArgs e_ni) {
    help_v();
  }
  void menu_vn(Object o_ni, EventArgs e_ni) {
    menu_v();
  }
  void prog_vn(Object o_ni, EventArgs e_ni) {
    prog_v();
  }
  void job_vn(Object o_ni, EventArgs e_ni) {
    job_v();
  }
  void scroll_y_page_up_vn(Object o_ni, EventArgs e_ni) {
    scroll_y_page_up_v();
  }
  /// <summary>
  /// Menu page up and down, like F5 and F6, finish the run if scrolling set an abort; the
  /// horizontal entries below do not check.
  /// </summary>
  void scroll_y_page_up_v() {
    z_mt_n.program_p.scroll_y_page_up_v(2);
    if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
      fin_v();
    }
    caret_set_v();
  }
  void scroll_y_page_down_vn(Object o_ni, EventArgs e_ni) {
    scroll_y_page_down_v();
  }
  void scroll_y_page_down_v() {
    z_mt_n.program_p.scroll_y_page_down_v(2);
    if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
      fin_v();
    }
    caret_set_v();
  }
  void scroll_y_line_up_vn(Object o_ni, EventArgs e_ni) {
    scroll_y_line_up_v();
  }
  void scroll_y_line_up_v() {
    z_mt_n.program_p.scroll_y_line_up_v(2);
    if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
      fin_v();
    }
    caret_set_v();
  }
  void scroll_y_line_down_vn(Object o_ni, EventArgs e_ni) {
    scroll_y_line_down_v();
  }
  void scroll_y_line_down_v() {
    z_mt_n.program_p.scroll_y_line_down_v(2);
    if (z_p.SW_ABORT_9 == z_mt_n.sw_err) {
      fin_v();
    }
    caret_set_v();
  }
  void scroll_x_page_up_vn(Object o_ni, EventArgs e_ni) {
    scroll_x_page_up_v();
  }
  void scroll_x_page_up_v() {
    z_mt_n.program_p.scroll_x_page_up_v();
  }
  void scroll_x_page_down_vn(Object o_ni, EventArgs e_ni) {
    scroll_x_page_down_v();
  }
  void scroll_x_page_down_v() {
    z_mt_n.program_p.scroll_x_page_down_v();
  }
  void scroll_x_line_up_vn(Object o_ni, EventArgs e_ni) {
    scroll_x_line_up_v();
  }

  void scroll_x_line_up_v() {
    z_mt_n.program_p.scroll_x_line_up_v();
  }
  void scroll_x_line_down_vn(Object o_ni, EventArgs e_ni) {
    scroll_x_line_down_v();
  }

  void scroll_x_line_down_v() {
    z_mt_n.program_p.scroll_x_line_down_v();
  }
  void copy_vn(Object o_ni, EventArgs e_ni) {
    copy_v();
  }
  void paste_vn(
  Object o_ni,
  EventArgs e_ni
  ) {
    paste_v();
    caret_set_v();
  }
  void print_vn(Object o_ni, EventArgs e_ni) {
    print_v();
  }
  void ime_on_vn(
  Object o_ni,
  EventArgs e_ni
  ) {
    ime_on_v();
  }
  void ime_on_v() {
    z_mt_n.on_ime_v();
  }
  void ime_off_vn(
  Object o_ni,
  EventArgs e_ni
  ) {
    ime_off_v();
  }
  void ime_off_v() {
    z_mt_n.off_ime_v();
  }
  /// <summary>
  /// Ends and pops every program, stopping the timer after each, before releasing the job and
  /// window. The programs are therefore finished before base.Dispose tears down the control.
  /// </summary>
  protected override void Dispose(bool disposing) {
    while (z_p.count_pr_i(z_mt_n.program_list_n.pr_a) > 0) {
      z_mt_n.program_p.end_b();
      z_mt_n.program_list_n.del_last_v();
      timer_v(0);
    }
    z_mt_n.use_job(0);
    z_mt_n.window_end_v();
    if (disposing && Container_n != null) {
      Container_n.Dispose();
      Container_n = null;
    }
    base.Dispose(disposing);
  }
  // Timer elapsed processing.
  void on_timer_v(Object o_ni, ElapsedEventArgs e_i) {
    // Called on a thread pool thread; stop the timer so that events are not queued.
    if (z_mt_n.sw_keyboard != 1)
      return;
    Timer_n.Stop();
    Timer_n.Close();
    if (z_mt_n.menu_p.z_p.sw_beep != 0)
      z_mt_n.menu_p.z_p.beep_v();
    key_down_single_v(Keys.Enter, false, false, false);
    z_mt_n.ixmenu_p.repaint_v();
  }
  // UDP timer elapsed processing.
  void on_timer_udp_v(Object o_ni, ElapsedEventArgs e_i) {
    // Called on a thread pool thread; stop the timer so that events are not queued.
    if (z_mt_n.sw_keyboard != 1)
      return;
    Timer_udp_n.Stop();
    Timer_udp_n.Close();
    z_mt_n.socket_n.receive_cancel();
    if (z_mt_n.menu_p.z_p.sw_beep_udp != 0)
      z_mt_n.menu_p.z_p.beep_v();
    key_down_single_v(Keys.Enter, false, false, false);
    z_mt_n.ixmenu_p.repaint_v();
  }
}
