/*
 * Shows a borderless popup list of allowed values for the current input field and copies the
 * chosen value into the keyboard buffer. listbox() reads the field's check2 or check definition
 * and fills s_data_a with flat records of offset strings each, either a value alone or a value
 * followed by its comment. The data comes from a SELECT query or a comma-separated list. listbox()
 * then sizes and places the form and sets sw to 2. A check definition containing '(' is different:
 * it is stored in check_s with sw 1 and offset 0, and key_down_b and position_b then validate the
 * typed text through check_b instead. set_b is where mouse clicks, key releases and menu key
 * presses end up: it writes the chosen item into the keyboard and may forward the key to the menu.
 * clear_v hides the form and resets the state before each rebuild.
 */
using System;
using System.Collections;                         // ArrayList
using System.Drawing;
using System.Windows.Forms;                       // Form

public class ii_listbox_l : Form
{
  private ii_z_l     z_p;
  private ii_z_mt_l  z_mt_p;
  private int        x                 = 0;
  private int        xl                = 0;
  private int        y                 = 0;
  private int        yl                = 0;
  private char       check_c;
  private int        col               = 0;
  private int        length_max        = 0;
  private int        check_cnt         = 0;
  private ii_listbox2_l
                     listbox2_n;
  /// <summary>
  /// Widest display width seen in record column 0 (values) and column 1 (comments), used to pad
  /// values and size the window.
  /// </summary>
  private int[]      length_max_ix     = new int[2];
  /// <summary>
  /// Flat item list: with offset 2, items at even indexes are values and the item after each is its
  /// comment.
  /// </summary>
  public ArrayList     s_data_a          = new ArrayList();
  /// <summary>
  /// Record width in s_data_a: -1 before a list is built, 0 in check-expression mode, otherwise 1
  /// or 2.
  /// </summary>
  public int           offset            = -1;
  /// <summary>
  /// Current record index, not item index; -1 when no record matches.
  /// </summary>
  public int           now_cnt           = -1;
  public int           sw                = 0;                     // 1..CHECK
  public string        comment_s         = "";
  /// <summary>
  /// Check expression with a closing "}" appended, parsed by check_word_b and check_b.
  /// </summary>
  public string        check_s           = "";

  public ii_listbox_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
  {
    z_p     = z_ni;
    z_mt_p  = z_mt_ni;
    z_p.t_v(z_p.LI,"ii_listbox_l(");

    listbox2_n                 = new ii_listbox2_l(z_p,z_mt_p);
    ShowInTaskbar              = false;
    listbox2_n.BorderStyle     = BorderStyle.None;
    listbox2_n.Location        = new Point(0,1);
    listbox2_n.ItemHeight      = z_p.lang_y_high - z_mt_p.z_p.lang_y_offset;
    listbox2_n.Name            = "LISTBOX";
    listbox2_n.TabIndex        = 0;
    ControlBox                 = false;
    ShowIcon                   = false;
    MaximizeBox                = false;
    MinimizeBox                = false;
    Controls.Add(listbox2_n);
    ResumeLayout();
    // The popup becomes an owned form of the menu window.
    z_mt_p.ixmenu_p.AddOwnedForm(this);

    listbox2_n.MouseDown      += new MouseEventHandler(listbox_mouse_down_v);
    listbox2_n.KeyUp          += new KeyEventHandler(listbox_key_up_v);

    z_p.t_v(z_p.LI,"ii_listbox_l)");
  }

  private void listbox_mouse_down_v(object o_ni, MouseEventArgs e_ni)
  {
    z_p.t_v(z_p.LI,"mouse_release(");
    // In the START and JUDGE kinds a click commits like Enter, and set_b forwards Enter to the
    // menu; otherwise it commits like Tab.
    set_b(z_p.e3s_b(z_mt_p.program_p.now_kind_s,"START","JUDGE")?Keys.Enter:Keys.Tab);
    try {
      // The caret is repositioned after the click; any exception is ignored.
      z_mt_p.program_p.keyboard_n.caret_set_v();
    } catch(Exception) {
    }
    z_p.t_v(z_p.LI,"mouse_release)");
  }

  private void listbox_key_up_v(object o_ni, KeyEventArgs e_ni)
  {
    z_p.t_v(z_p.LI,"key_release(");
    Keys  Keys_l = Keys.None;
    Keys_l       = e_ni.KeyCode;
    // Escape gives focus back to the menu. Enter commits and forwards Enter; any other key only
    // copies the selected value into the keyboard.
    if(Keys_l==Keys.Escape) {
      z_mt_p.ixmenu_p.set_focus_v();
      z_mt_p.sw_focus = z_p.FOCUS_ON_TO_ON_1;
    } else set_b(Keys_l==Keys.Enter?Keys.Enter:Keys.None);
    z_p.t_v(z_p.LI,"key_release(");
  }

  public bool key_down_b(Keys Keys_ni)
  {
    z_p.t_v(z_p.LI,"key_down_b(");
    int   ii_l;
    // Escape is handed to the menu and reported as handled.
    if(Keys_ni==Keys.Escape) {
      z_mt_p.menu_p.main_v(Keys_ni,false,1);
      return true;
    }
    // No list has been built, so the key is not handled here.
    if(0>offset)                                return false;
    // In check-expression mode the typed text is validated instead of browsing.
    if(offset==0)                               return check_b();
    if(Keys_ni==Keys.PageDown) {
      // Advances one record and wraps to the first. For example, 3 records with offset 2 give 6
      // items: from now_cnt 2, 3*2=6 is not below 6, so it goes back to 0.
      ii_l    = (++now_cnt) * offset;
      if(z_p.count_s_i(s_data_a)<=ii_l) ii_l = now_cnt = 0;
    } else if(Keys_ni==Keys.PageUp) {
      // Stepping before the first record jumps to the last one: with 6 items and offset 2, ii_l
      // becomes 4 and now_cnt becomes 2.
      ii_l    = (--now_cnt) * offset;
      if(0>ii_l) {
        ii_l      = z_p.count_s_i(s_data_a) - offset;
        now_cnt     = ii_l / offset;
      }
    } else if(Keys_ni==Keys.Enter || Keys_ni==Keys.Tab || Keys_ni==Keys.Down) {
      return set_b(Keys_ni);
    } else {
      // Any other key selects the first row and copies it without forwarding.
      set_index_v(0);
      return set_b(Keys.None);
    }
    // An item equal to the "\0" placeholder left by an empty query is not selected, and the key is
    // consumed.
    if(!z_p.e2s_b(z_p.at_s(s_data_a,now_cnt),"\0")) set_index_v(now_cnt);
    else      return true;
    return set_b(Keys.None);
  }

  public bool position_b()                    // 1.
  {
    z_p.t_v(z_p.LI,"position_b(");
    int   ii_l;
    string s_l;
    // Finds the typed keyboard text among the values, selects its row and loads its comment;
    // returns false when nothing matches.
    s_l               = z_mt_p.program_p.keyboard_n.get_key_s();
    comment_s         = "";
    if(sw==1) {
      z_p.t_v(z_p.LI,"position_b)1");
      return            check_b();
    }
    ii_l              = 0;
    while(z_p.count_s_i(s_data_a)>ii_l) {
      if(z_p.e2s_b(z_p.at_s(s_data_a,ii_l),s_l)) {
        // The item index is converted to a row index: with offset 2, a match at item 4 selects row
        // 2.
        set_index_v(now_cnt=ii_l/offset);
        if(offset==2 && z_p.count_s_i(s_data_a)>ii_l+1)
          comment_s = z_p.at_s(s_data_a,ii_l+1);
        z_p.t_v(z_p.LI,"position_b)2");
        return        true;
      }
      ii_l           += offset;
    }
    try {
      // No match clears the selection of row 0; any exception from that is ignored.
      listbox2_n.SetSelected(0,false);
    } catch(Exception) {
    }
    z_p.t_v(z_p.LI,"position_b)3");
    return            false;
  }

  public bool set_b(Keys Keys_ni)       // listbox->keyboard  2.
  {
    z_p.t_v(z_p.LI,"set_b(");
    // Row index times offset gives the value's item index. With no selection SelectedIndex is -1,
    // so the result is negative and the typed text is searched for instead.
    int   ii_l        = get_index() * offset;
    string  s_l;
    if(0>ii_l) {
      s_l             = z_mt_p.program_p.keyboard_n.get_key_s();
      ii_l            = 0;
      while(z_p.count_s_i(s_data_a)>ii_l) {
        if(z_p.e2s_b(s_l,z_p.at_s(s_data_a,ii_l)))
          break;
        ii_l         += offset;
      }
    }
    // An item index outside the list means there is nothing to copy.
    if(0>ii_l || z_p.count_s_i(s_data_a)<=ii_l) return false;
    if(offset==2 && z_p.count_s_i(s_data_a)>ii_l+1)
      comment_s       = z_p.at_s(s_data_a,ii_l+1);
    else  comment_s   = "";
    // A value longer than the field's length0 is rejected.
    if(z_mt_p.program_p.da_now_p.length0<z_p.length(z_p.at_s(s_data_a,ii_l)))
      return            false;
    // A value shorter than a positive length2 is rejected unless type1_s matches one of "+", "-"
    // or "F".
    if(0<z_mt_p.program_p.da_now_p.length2 &&
       z_p.length(z_p.at_s(s_data_a,ii_l))<z_mt_p.program_p.da_now_p.length2 &&
       !z_p.e4s_b(z_mt_p.program_p.da_now_p.type1_s,"+","-","F"))
      return            false;
    z_mt_p.program_p.keyboard_n.auto_v(1,z_p.at_s(s_data_a,ii_l));
    // For every key except Enter, sw_on_keyboard is set to 1 before the value is checked and
    // forwarded.
    if(Keys_ni != Keys.Enter) {
      z_mt_p.sw_on_keyboard  = 1;
      z_p.t_v(z_p.LI2,"z_mt_p.sw_on_keyboard=1;ii_listbox/1");
    }
    // If the keyboard text does not equal the value after auto_v, the copy failed and false is
    // returned.
    if(!z_p.e2s_b(z_p.at_s(s_data_a,ii_l),z_mt_p.program_p.keyboard_n.get_key_s()))
      return            false;
    switch(Keys_ni) {
      // None and Down only copy the value; Enter and Tab are also passed to the menu, and then
      // false is returned.
      case Keys.None: case Keys.Down: return true;
    }
    z_mt_p.menu_p.main_v(Keys_ni,false,1);
    return              false;
  }

  public void clear_v()
  {
    z_p.t_v(z_p.LI,"clear_v(");
    // The form is hidden, and sw_mouse set, only when the list is on screen.
    if(sw==2) {
      hide_v();
      z_p.sw_mouse    = 2;
    }
    sw                = 0;
    // The focus counter is reset so that the list's next focus is redirected back to the menu
    // again.
    listbox2_n.sw_listbox_focus  = 0;
    z_p.t_v(z_p.LI,"clear_v)");
  }

  /// <summary>
  /// Returns 0 once the list is built, 1 when no list is needed (empty check or check-expression
  /// mode), and 9 on failure with err_s, err2_s and err21_s describing it.
  /// </summary>
  public int listbox(int line,int column,Keys Keys_ni)
  {
    z_p.t_v(z_p.LI,"listbox(");
    int               ii_l,jj_l;
    int               kk_l          = 0;
    ii_zz_l           s_l           = new ii_zz_l();
    string[]          s_data_x_l;
    clear_v();
    z_p.clear_s_v(s_data_a);
    comment_s         = "";
    check_s           = "";
    now_cnt           = offset = -1;
    length_max_ix[0]  = length_max_ix[1] = 0;
    z_p.err2_s        = "["+z_mt_p.program_p.da_now_p.name_s+"]";
    z_p.err21_s       = "CHECK2=" + z_mt_p.program_p.da_now_p.check2_s;
    try {
      // edit_b expands check2_s into s_l. A false result or an exception aborts with 9.
      if(!z_mt_p.edit_b(s_l,z_mt_p.program_p.da_now_p.check2_s)) kk_l = 9;
    } catch(Exception) {
      kk_l            = 9;
    }
    if(kk_l==0)
   while(true) {
    // A non-empty check2, or the START kind, takes the check2 path, with value/comment pairs as
    // the default.
    if(!z_p.e2s_b(s_l.s,"") || z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START")) {
      offset          = 2;
      if(z_p.e_left_b("SELECT ",s_l.s)) {               // In case of SELECT sentence.
        if(z_mt_p.sql_n.sql_usr3(s_data_a,s_l.s,z_p.inp_out_s)!=0) {
          kk_l        = 9;
          break;
        }
        // An empty result still gets one "\0" placeholder record, with two items when there are
        // two columns, so the list is not empty but shows no row.
        if(z_p.db_record_cnt==0) {
          z_p.add_s(s_data_a,"\0");
          if(z_p.db_column_cnt==2)
            z_p.add_s(s_data_a,"\0");
        }
        // Only one or two result columns are allowed; one gives values only, two give value and
        // comment.
        if(1>z_p.db_column_cnt || 2<z_p.db_column_cnt) {
          z_p.err_s   = "select column count(1 or 2)";
          kk_l        = 9;
          break;
        }
        offset        = z_p.db_column_cnt;
        break;
      }
    } else {                                            // In case of CHECK sentence.
      z_p.err21_s     = "CHECK=" + z_mt_p.program_p.da_now_p.check_s;
      if(!z_mt_p.edit_b(s_l,z_mt_p.program_p.da_now_p.check_s)) {
        kk_l          = 9;
        break;
      }
      if(z_p.e2s_b(s_l.s,"")) {                         // In case of check sentence including "void".
        kk_l          = 1;
        break;
      }
      // A check definition containing '(' is kept for check_b, and "}" is appended as the
      // terminator the parser stops on.
      if(0<=z_p.index2c_i(s_l.s,'(')) {                 // In case of "if(){}{}" sentence
        check_s       = s_l.s + "}";
        sw            = 1;
        offset        = 0;
        kk_l          = 1;
        break;
      }
      // A plain check list holds values only.
      offset          = 1;
    }
    // Non-SELECT text is split on commas and each part is trimmed; with offset 2 the parts
    // alternate between value and comment.
    s_data_x_l        = z_p.split_sx(s_l.s,',');
    ii_l              = 0;
    while(z_p.count_sx_i(s_data_x_l)>ii_l) {
      z_p.add_s(s_data_a,z_p.trim_s(s_data_x_l[ii_l]));
      ii_l++;
    }
    break;
   }
    if(kk_l!=0) {
      z_p.t_v(z_p.LI,"listbox)1");
      return            kk_l;
    }
    ii_l              = jj_l = 0;
    // jj_l is the column within the current record. The row whose value equals the field's data_s
    // becomes now_cnt: for items "A","x","B","y" and data_s "B", item 2 gives row 1.
    while(z_p.count_s_i(s_data_a)>ii_l) {
      length_max      = z_p.form_length(z_p.at_s(s_data_a,ii_l));
      if(jj_l==0 && z_p.at_s(s_data_a,ii_l)==z_mt_p.program_p.da_now_p.data_s)
        now_cnt       = ii_l / offset;
      if(length_max_ix[jj_l]<length_max)
        length_max_ix[jj_l] = length_max;
      if(++jj_l>=offset) jj_l = 0;
      ii_l++;
    }
    // Value width plus comment width plus one for the "=" separator, clamped to at least 12 and at
    // most X_MAX.
    length_max        = length_max_ix[0] + length_max_ix[1] + 1;
    if(length_max<12) length_max = 12;
    if(z_p.X_MAX<length_max) length_max = z_p.X_MAX;
    xl                = z_p.lang_x_width * ( length_max + 1 );
    ii_l              = z_p.count_s_i(s_data_a) / offset;
    // A placeholder-only list counts as zero rows.
    if(ii_l >0 && z_p.e2s_b(z_p.at_s(s_data_a,0),"\0")) ii_l = 0;
    // More than 21 rows show 22 rows and widen the window by two characters. Fewer than 3 rows
    // still reserve 3.
    if(21<ii_l)      { col = 22;                    xl += z_p.lang_x_width*2;
    } else if(ii_l<3)  col = 3;
    else               col = ii_l;
    y                 = z_p.lang_y_high;
    yl                = z_p.lang_y_high * col + 1;
    // The popup is aligned to the right edge of the X_MAX-wide area when either condition holds;
    // otherwise it starts at the left edge.
    if(z_p.X_MAX-length_max > column-z_mt_p.program_p.scroll_y_offset ||
       col+3 < line)        x = z_p.lang_x_width*z_p.X_MAX - xl;
    else                    x = 0;
    listbox2_n.Items.Clear();
    ii_l              = 0;
    while(z_p.count_s_i(s_data_a)>ii_l) {
      // Each row is the value padded to column 0's width, followed by "=" and the comment when one
      // exists. With a width of 3, value "AB" and comment "x" give "AB =x". Placeholder items are
      // skipped.
      if(!z_p.e2s_b(z_p.at_s(s_data_a,ii_l),"\0"))
        listbox2_n.Items.Add(z_p.at_s(s_data_a,ii_l)
           + z_p.pad_end_s("",length_max_ix[0]-z_p.form_length(z_p.at_s(s_data_a,ii_l)))
           + (offset==1 || z_p.count_s_i(s_data_a)<=ii_l+1?""
             :(z_p.e2s_b(z_p.at_s(s_data_a,ii_l+1),"")?"":"=") + z_p.at_s(s_data_a,ii_l+1)));
      ii_l           += offset;
    }
    listbox2_n.Font   = z_p.Font_n;
    Text              = z_mt_p.program_p.da_now_p.title_s;
    window_size_v(xl,yl);
    z_mt_p.window_point_v();
    // This flag is true only while the popup is being sized and placed.
    z_mt_p.sw_on_listbox_b  = true;
    SetDesktopLocation(z_mt_p.x_window_point+x,z_mt_p.y_window_point+y);
    sw                = 2;
    // With Down the list is built and placed but not shown. Otherwise it is shown, the current row
    // is selected, and the size and position are applied again.
    if(Keys_ni!=Keys.Down) {
      show_v();
      if(0<=now_cnt) set_index_v(now_cnt);
      window_size_v(xl,yl);
      z_mt_p.window_point_v();
      SetDesktopLocation(z_mt_p.x_window_point+x,z_mt_p.y_window_point+y);
    }
    z_mt_p.sw_on_listbox_b  = false;
    z_p.t_v(z_p.LI,"listbox)2");
    return              0;
  }

  private void show_v()
  {
    z_p.t_v(z_p.LI,"show_v(");
    Show();
    z_p.t_v(z_p.LI,"show_v)");
  }

  private void hide_v()
  {
    z_p.t_v(z_p.LI,"hide_v(");
    Hide();
    z_p.t_v(z_p.LI,"hide_v)");
  }

  /// <summary>
  /// Returns 0 if reading the selection throws.
  /// </summary>
  private int get_index()
  {
    z_p.t_v(z_p.LI,"get_index()");
    try {
      return  listbox2_n.SelectedIndex;
    } catch(Exception) {
      return  0;
    }
  }

  /// <summary>
  /// Out-of-range or failing selections are ignored.
  /// </summary>
  private void set_index_v(int ii)
  {
    z_p.t_v(z_p.LI,"set_index_v()");
    try {
      listbox2_n.SetSelected(ii,true);
    } catch(Exception) {
    }
  }

  public void move_v()
  {
    z_p.t_v(z_p.LI,"move_v()");
    // Keeps the popup placed relative to the menu window whenever sw is not 0.
    if(sw==0) return;
    z_mt_p.window_point_v();
    SetDesktopLocation(z_mt_p.x_window_point + x,
                       z_mt_p.y_window_point + y);
  }

  /// <summary>
  /// Reads the next token of check_s from check_cnt up to the next delimiter listed in s_si. The
  /// delimiter is stored in check_c and check_cnt is moved past it. For "(1,9)}" with delimiters
  /// "(,}" at position 0 it returns an empty token, with check_c '(' and check_cnt 1. Returns false
  /// when no delimiter remains.
  /// </summary>
  private bool check_word_b(ii_zz_l s_ni,string s_si)
  {
    z_p.t_v(z_p.LI,"check_word_b(");
    int   ii_l        = check_cnt;
    if((check_cnt=z_p.index3sc_i(check_s,s_si,ii_l))==-1) return false;
    check_c           = z_p.at_s_c(check_s,check_cnt);
    s_ni.s            = z_p.substring3_s(check_s,ii_l,check_cnt-ii_l);
    check_cnt++;
    return              true;
  }

  /// <summary>
  /// Checks the typed text against a comma-separated list of entries ending in '}'. Each entry is
  /// either a literal or "(low,high)" with either bound possibly empty. An empty check_s accepts
  /// anything. compare returns 9 on error. For a literal, 0 accepts the input. For a bound, 0 moves
  /// on to the next entry. Running out of entries rejects the input.
  /// </summary>
  private bool check_b()
  {
    z_p.t_v(z_p.LI,"check_b(");
    check_c           = ' ';
    check_cnt         = 0;
    if(z_p.e2s_b(check_s,"")) {
      z_p.t_v(z_p.LI,"check_b)1");
      return true;
    }
    int           ii_l;
    int           jj_l            = 2;
    ii_zz_l       s_l             = new ii_zz_l();
    ii_zz_l       s_data_l        = new ii_zz_l();
    bool          check_l         = true;
    while(true) {
      while(true) {
        if(!check_word_b(s_l,"(,}")) { check_l = false; break; }
        if(check_c=='(') {
          // Text before '(' is a syntax error reported in err_s.
          if(!z_p.e2s_b(s_l.s,"")) {                    // not space
            z_p.err_s = "not space (" + s_l.s + ")";
            check_l   = false;
            break;
          }
          if(!check_word_b(s_l,",)"))   { check_l = false; break; }
          if(!z_p.e2s_b(s_l.s,"")) {                    // not void
            if((ii_l = z_p.compare(s_data_l,z_mt_p.program_p.keyboard_n.get_key_s(),
                       z_p.at_s_c(z_mt_p.program_p.da_now_p.type1_s,0),0,0,1,s_l.s))==0) {
              if(!check_word_b(s_l,")"))   check_l = false;
              break;
            } else if(ii_l==9)           { check_l = false; break; }
          }
          // Reaching the upper bound without leaving the entry means the input is accepted.
          if(check_c==',') {
            if(!check_word_b(s_l,")"))   { check_l = false; break; }
            if(!z_p.e2s_b(s_l.s,"")) {                  // not void
              if((ii_l=z_p.compare(s_data_l,z_mt_p.program_p.keyboard_n.get_key_s(),
                        z_p.at_s_c(z_mt_p.program_p.da_now_p.type1_s,0),1,0,0,s_l.s))==0) {
                break;
              } else if(ii_l==9)         { check_l = false; break; }
            }
            z_p.t_v(z_p.LI,"check_b)2");
            return          true;
          }
          break;
        } else if((ii_l=z_p.compare(s_data_l,z_mt_p.program_p.keyboard_n.get_key_s(),
                    z_p.at_s_c(z_mt_p.program_p.da_now_p.type1_s,0),0,1,0,s_l.s))==0) {
          z_p.t_v(z_p.LI,"check_b)3");
          return            true;
        } else if(ii_l==9)  { check_l = false; break;
        } else if(check_c==',') {
          jj_l          = 0;
          break;
        } else           { check_l = false; break;
        }
      }
      if(!check_l) break;
      // After a range, the text up to the next ',' or '}' must be empty.
      if(jj_l==2) {
        if(!check_word_b(s_l,",}"))   { check_l = false; break; }
        if(!z_p.e2s_b(s_l.s,"")) {                      // not space
          z_p.err_s   = "not space(" + s_l.s + ")";
          check_l     = false;
          break;
        }
      }
    }
    z_p.t_v(z_p.LI,"check_b)4");
    return          check_l;
  }

  public void window_size_v(int x,int y)
  { z_p.t_v(z_p.LI,"window_size_v(");
    // The form and the inner list get the same client size.
    ClientSize     = new Size(x,y);
    listbox2_n.ClientSize    = new Size(x,y);
  }
}

public class ii_listbox2_l : ListBox
{
  private ii_z_l  z_p;
  private ii_z_mt_l
                  z_mt_p;
  /// <summary>
  /// The number of focus gains per display that are redirected back to the menu; sw_listbox_focus
  /// counts them and clear_v resets it.
  /// </summary>
  private int     focus_count     = 1;
  public  int     sw_listbox_focus= 0;

  public ii_listbox2_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
  { z_p                   = z_ni;
    z_mt_p                = z_mt_ni;
    z_p.t_v(z_p.LI,"ii_listbox2_l()");
  }

  void key_down_v(object o_i, PreviewKeyDownEventArgs e_ni)
  { z_p.t_v(z_p.LI,"ii_listbox2_l(keyPress(");
    // Passes preview key events to the menu's key_down_v handler.
    z_mt_p.menu_p.key_down_v(o_i, e_ni);
  }

  protected override void OnGotFocus(System.EventArgs e_ni)
  { z_p.t_v(z_p.LI,"ii_listbox2_l(focusGained()");
    // The first focus gain after clear_v returns focus to the menu; later gains keep it.
    if(focus_count > sw_listbox_focus) {
      sw_listbox_focus++;
      z_mt_p.ixmenu_p.set_focus_v();
      z_mt_p.sw_focus = z_p.FOCUS_ON_TO_ON_1;
     z_p.sw_mouse    = 2;
    }
  }
}
