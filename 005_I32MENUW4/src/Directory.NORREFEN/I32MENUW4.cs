/*
 * Shows a pick list of allowed values for the current input field in a borderless form owned by
 * the menu, checks typed values against a range expression, and keeps text items that repaint the
 * menu screen or a printer page. listbox() builds the choices from check2_s (a SELECT query or a
 * comma list) or from check_s, and sets offset to the row stride and sw to the mode. key_down_b,
 * position_b and the mouse and key handlers then route through set_b, which types the chosen value
 * into keyboard_n and may pass the key on to menu_p.main_v. ii_paint_list_l keeps its ii_paint_l
 * items ordered by line and column and paints them in that order. Shared trackers let each item
 * fill the background gap left since the previous one.
 */
using System;
using System.IO.Compression;
using System.Collections;
using Fujitsu.Symfoware; using IBM.Data.DB2; using MySql.Data.MySqlClient; using Npgsql; using Oracle.DataAccess.Client; using FirebirdSql.Data.FirebirdClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Media;
using Pddn;
public class ii_listbox_l:System.Windows.Forms.Form {
ii_z_l z_p;
ii_z_mt_l z_mt_p;
ii_listbox2_l listbox2_n;
/// <summary>
/// Flat choice entries. With offset 2 each row is a value followed by its comment; with offset 1
/// there are values only. A "\0" entry (two with two columns) stands for a query that returned no
/// rows.
/// </summary>
public ArrayList s_data_a=new System.Collections.ArrayList();
/// <summary>
/// x,y are the form's offset from the menu window point and xl,yl its client size in pixels. col is
/// the visible row count. length_max_ix holds the widest value and the widest comment in character
/// units.
/// </summary>
int x=0,xl=0,y=0,yl=0,col=0,length_max=0,check_cnt=0;
int [] length_max_ix=new int[2];
char check_c='\0';
/// <summary>
/// offset is the row stride: -1 until listbox() sets it, 0 in check-expression mode, otherwise 1 or
/// 2. now_cnt is a row number, not an element index.
/// </summary>
public int offset=-1,now_cnt=-1;
/// <summary>
/// sw is 0 when cleared, 1 in check mode where check_s validates the typed text, and 2 once
/// listbox() has built the list.
/// </summary>
public int sw=0;
public string comment_s="",check_s="";
public ii_listbox_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
z_p=z_ni;
z_mt_p=z_mt_ni;
z_p.t_v(z_p.LI,"ii_listbox_l(");
listbox2_n=new ii_listbox2_l(z_p,z_mt_p);
this.ShowInTaskbar=false;
this.listbox2_n.BorderStyle=System.Windows.Forms.BorderStyle.None;
this.listbox2_n.Location=new System.Drawing.Point(0,1);
this.listbox2_n.ItemHeight=z_p.lang_y_high-z_mt_p.z_p.lang_y_offset;
this.listbox2_n.Name="LISTBOX";
this.listbox2_n.TabIndex=0;
this.ControlBox=false;
this.ShowIcon=false;
this.MaximizeBox=false;
this.MinimizeBox=false;
this.Controls.Add(this.listbox2_n);
this.ResumeLayout();
z_mt_p.ixmenu_p.AddOwnedForm(this);
this.listbox2_n.MouseDown+=new System.Windows.Forms.MouseEventHandler(this.listbox_mouse_down_v);
this.listbox2_n.KeyUp+=new System.Windows.Forms.KeyEventHandler(this.listbox_key_up_v);
z_p.t_v(z_p.LI,"ii_listbox_l)");
}// ii_listbox_l  END
/// <summary>
/// A click commits the selected row. START and JUDGE screens commit it as Return; others commit it
/// as Tab, which set_b passes on to the menu.
/// </summary>
private void listbox_mouse_down_v(object o_ni,System.Windows.Forms.MouseEventArgs e_ni) {
z_p.t_v(z_p.LI,"mouse_release(");
set_b(z_p.e3s_b(z_mt_p.program_p.now_kind_s,"START","JUDGE")?System.Windows.Forms.Keys.Return:System.Windows.Forms.Keys.Tab);
try {
	z_mt_p.program_p.keyboard_n.caret_set_v();
} catch {}
z_p.t_v(z_p.LI,"mouse_release)");
}// listbox_mouse_down_v END
/// <summary>
/// On key release, Escape hands focus back to the menu. Return commits the row and is passed on.
/// Any other key, such as an arrow that moved the selection, copies the selected value into the
/// input with Keys.None, so nothing is passed on.
/// </summary>
private void listbox_key_up_v(object o_ni,System.Windows.Forms.KeyEventArgs e_ni) {
z_p.t_v(z_p.LI,"key_release(");
System.Windows.Forms.Keys Keys_ti=Keys.None;
Keys_ti=e_ni.KeyCode;
if(Keys.Escape==Keys_ti) {
	z_mt_p.ixmenu_p.set_focus_v();
	z_mt_p.sw_focus=z_p.FOCUS_ON_TO_ON_1;
}else {
set_b((Keys.Return==Keys_ti)?Keys.Return:Keys.None);
}
z_p.t_v(z_p.LI,"key_release(");
}
/// <summary>
/// Returns false when listbox() has not set a stride, and uses check_b in check mode. PageDown and
/// PageUp move one row and wrap; Return, Tab and Down commit through set_b.
/// </summary>
public bool key_down_b(System.Windows.Forms.Keys Keys_ni) {
z_p.t_v(z_p.LI,"key_down_b(");
int i_ti;
if(Keys.Escape==Keys_ni) {
	z_mt_p.menu_p.main_v(Keys_ni,false,1);
	return true;
}
if(0>offset) {
	return false;
}
if(0==offset) {
	return check_b();
}
if(Keys.Next==Keys_ni) {
	// Example: offset 2 and 6 entries (3 rows) with now_cnt 2 gives now_cnt 3 and i_ti 6, which is
	// at least Count, so both wrap to 0.
	i_ti=++now_cnt*offset;
	if(s_data_a.Count<=i_ti) {
		i_ti=now_cnt=0;
	}
}else if(Keys.Prior==Keys_ni) {
	// PageUp from row 0 makes i_ti negative, so it jumps to the last row: i_ti 6-2=4, now_cnt 2.
	i_ti=--now_cnt*offset;
	if(0>i_ti) {
		i_ti=s_data_a.Count-offset;
		now_cnt=i_ti/offset;
	}
}else if(Keys.Return==Keys_ni||Keys.Tab==Keys_ni||Keys.Down==Keys_ni) {
	return set_b(Keys_ni);
}else {
	// Any other key selects the first row and fills the input from it.
	set_index_v(0);
	return set_b(Keys.None);
}
// The entry at index now_cnt is tested against the "\0" placeholder; when it matches, true is
// returned without filling the input.
if(!z_p.e2s_b(z_p.at_s(s_data_a,now_cnt),"\0")) {
	set_index_v(now_cnt);
}else {
	return true;
}
return set_b(Keys.None);
}
/// <summary>
/// Syncs the list with the typed text. In check mode it validates through check_b; otherwise it
/// selects the row whose value equals the text exactly and takes comment_s from its pair. With no
/// match it clears the selection of row 0 and returns false.
/// </summary>
public bool position_b() {
z_p.t_v(z_p.LI,"position_b(");
int i_ti;
string s_ti=z_mt_p.program_p.keyboard_n.get_key_s();
comment_s="";
if(1==sw) {
	z_p.t_v(z_p.LI,"position_b)1");
	return check_b();
}
for(i_ti=0;i_ti<s_data_a.Count;i_ti+=offset) {
	if(z_p.e2s_b(z_p.at_s(s_data_a,i_ti),s_ti)) {
		set_index_v(now_cnt=i_ti/offset);
		if(2==offset&&s_data_a.Count>(i_ti+1)) comment_s=z_p.at_s(s_data_a,i_ti+1);
		z_p.t_v(z_p.LI,"position_b)2");
		return true;
	}
}
try {
listbox2_n.SetSelected(0,false);
}catch{}
z_p.t_v(z_p.LI,"position_b)3");
return false;
}
/// <summary>
/// Finds the chosen entry, checks its length against da_now_p and types it in with auto_v. Returns
/// true only when the value reached the keyboard and the key is None or Down; Return, Tab and other
/// keys go to menu_p.main_v and give false.
/// </summary>
public bool set_b(System.Windows.Forms.Keys Keys_ni) {
z_p.t_v(z_p.LI,"set_b(");
// SelectedIndex -1 gives a negative index, so the typed text is searched for instead. Without a
// match i_ti ends at Count and is rejected below.
int i_ti=get_index()*offset;
string s_ti;
if(0>i_ti) {
	s_ti=z_mt_p.program_p.keyboard_n.get_key_s();
	for(i_ti=0;i_ti<s_data_a.Count;i_ti+=offset) {
		if(z_p.e2s_b(s_ti,z_p.at_s(s_data_a,i_ti))) break;
	}
}
if(0>i_ti||s_data_a.Count<=i_ti) return false;
if(2==offset&&s_data_a.Count>(i_ti+1)) comment_s=z_p.at_s(s_data_a,i_ti+1);
else comment_s="";
// A value longer than length0 is rejected. When length2 is positive, shorter values are also
// rejected unless type1_s is "+", "-" or "F".
if(z_mt_p.program_p.da_now_p.length0<z_p.length(z_p.at_s(s_data_a,i_ti))) return false;
if(0<z_mt_p.program_p.da_now_p.length2&&z_p.length(z_p.at_s(s_data_a,i_ti))<z_mt_p.program_p.da_now_p.length2&&!z_p.e4s_b(z_mt_p.program_p.da_now_p.type1_s,"+","-","F")) return false;
z_mt_p.program_p.keyboard_n.auto_v(1,z_p.at_s(s_data_a,i_ti));
if(Keys.Return!=Keys_ni) {
	z_mt_p.sw_on_keyboard=1;
	z_p.t_v(z_p.LI2,"z_mt_p.sw_on_keyboard=1;ii_listbox/1");
}
// The keyboard text is read back; if auto_v did not leave the value there, nothing is committed.
if(!z_p.e2s_b(z_p.at_s(s_data_a,i_ti),z_mt_p.program_p.keyboard_n.get_key_s())) {
return false;
}
if(Keys.None!=Keys_ni&&Keys.Down!=Keys_ni) {
z_mt_p.menu_p.main_v(Keys_ni,false,1);
return false;
}
return true;
}
/// <summary>
/// Hides the form only if it was shown (sw 2), and resets the focus counter so the list's next
/// focus goes back to the menu.
/// </summary>
public void clear_v() {
z_p.t_v(z_p.LI,"clear_v(");
if(2==sw) {
	hide_v();
	z_p.sw_mouse=2;
}
sw=0;
this.listbox2_n.sw_listbox_focus=0;
z_p.t_v(z_p.LI,"clear_v)");
}
/// <summary>
/// Returns 0 when a list was built, 1 when none is needed (empty check or check-expression mode),
/// and 9 on failure, with err2_s and err21_s naming the field and expression. Keys.Down builds and
/// sizes the list without showing it.
/// </summary>
public int listbox(int line,int column,System.Windows.Forms.Keys Keys_ni) {
z_p.t_v(z_p.LI,"listbox(");
int i_ti,j_ti;
int re_ti=0;
ii_zz_l ss_ti=new ii_zz_l();
clear_v();
z_p.clear_s_v(s_data_a);
comment_s="";
check_s="";
offset=now_cnt=-1;
length_max_ix[0]=length_max_ix[1]=0;
z_p.err2_s="["+z_mt_p.program_p.da_now_p.name_s+"]";
z_p.err21_s="CHECK2="+z_mt_p.program_p.da_now_p.check2_s;
try {
	if(!z_mt_p.edit_b(ss_ti,z_mt_p.program_p.da_now_p.check2_s)) re_ti=9;
} catch {
re_ti=(9);
}
if(0==re_ti) {
// Runs once; each break leaves with re_ti set.
while(true) {
// A non-empty check2 result, or a START screen, gives value/comment pairs. A SELECT runs the
// query, and its 1 or 2 columns become the stride.
if(!z_p.e2s_b(ss_ti.s,"")||z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START")) {
	offset=2;
	if(z_p.e_left_b("SELECT ",ss_ti.s)) {
		if(0!=z_mt_p.sql_n.sql_usr3(s_data_a,ss_ti.s,z_p.inp_out_s)) {
			re_ti=9;
			break;
		}
		// With no rows, placeholders make one row, which the display skips and navigation treats
		// as empty.
		if(0==z_p.db_record_cnt) {
		z_p.add_s(s_data_a,"\0");
		if(2==z_p.db_column_cnt) z_p.add_s(s_data_a,"\0");
		}
		if(1>z_p.db_column_cnt||2<z_p.db_column_cnt) {
		z_p.err_s="select column count(1 or 2)";
		re_ti=9;
		break;
		}
		offset=z_p.db_column_cnt;
		break;
	}
}else {
	// check2 is empty, so check_s is used. An empty result means no list. A '(' means a range
	// expression: "}" is appended as the terminator check_b reads, and no list is built.
	z_p.err21_s="CHECK="+z_mt_p.program_p.da_now_p.check_s;
	if(!z_mt_p.edit_b(ss_ti,z_mt_p.program_p.da_now_p.check_s)) {
		re_ti=9;
		break;
	}
	if(z_p.e2s_b(ss_ti.s,"")) {
		re_ti=1;
		break;
	}
	if(-1!=z_p.index2c_i(ss_ti.s,'(')) {
		check_s=ss_ti.s+"}";
		sw=1;
		offset=0;
		re_ti=1;
		break;
	}
	offset=1;
}
// Trimmed comma items. With offset 2 they pair up, e.g. "A,Alpha,B,Beta" gives rows A=Alpha and
// B=Beta.
string[] ats_zi=z_p.split_sx(ss_ti.s,',');
for(i_ti=0;i_ti<z_p.count_sx_i(ats_zi);i_ti++) {
	z_p.add_s(s_data_a,z_p.trim_s(ats_zi[i_ti]));
}
break;
}
}//re_ti=0 break
if(0!=re_ti) {
z_p.t_v(z_p.LI,"listbox)1");
return re_ti;
}
// j_ti cycles over the columns to track each column's widest text, and now_cnt is set to the row
// whose value equals the field's current data_s.
for(i_ti=j_ti=0;i_ti<s_data_a.Count;i_ti++) {
	length_max=z_p.form_length(z_p.at_s(s_data_a,i_ti));
	if(0==j_ti&&z_p.at_s(s_data_a,i_ti)==z_mt_p.program_p.da_now_p.data_s) now_cnt=i_ti/offset;
	if(length_max_ix[j_ti]<length_max) length_max_ix[j_ti]=length_max;
	if(++j_ti>=offset) j_ti=0;
}
// Example: widest value 5 and widest comment 10 give 16. The width is at least 12 and at most
// X_MAX, and xl adds one more character.
length_max=length_max_ix[0]+length_max_ix[1]+1;
if(length_max<12) length_max=12;
if(z_p.X_MAX<length_max) length_max=z_p.X_MAX;
xl=z_p.lang_x_width*(length_max+1);
// A placeholder list gets 0 rows, which is then raised to the minimum of 3. More than 21 rows are
// shown as 22, with two extra character widths.
col=s_data_a.Count/offset;
if(0<col&&z_p.e2s_b(z_p.at_s(s_data_a,0),"\0")) col=0;
if(21<col) {
col=22;
xl+=z_p.lang_x_width*2;
}else {
if(3>col) col=3;
}
y=z_p.lang_y_high;
yl=z_p.lang_y_high*col+1;
if(z_p.X_MAX-length_max>column-z_mt_p.program_p.scroll_y_offset||col+3<line) {
	x=z_p.lang_x_width*z_p.X_MAX-xl;
}else {
	x=0;
}
listbox2_n.Items.Clear();
// Each row shows its value padded to the widest value, then "=" and the comment when there is one;
// placeholders are skipped.
for(i_ti=0;i_ti<s_data_a.Count;i_ti+=offset) {
	if(!z_p.e2s_b(z_p.at_s(s_data_a,i_ti),"\0")) {
		listbox2_n.Items.Add(z_p.at_s(s_data_a,i_ti)+z_p.pad_end_s("",length_max_ix[0]-z_p.form_length(z_p.at_s(s_data_a,i_ti)))
		+((1==offset||(s_data_a.Count<=(i_ti+1))||z_p.e2s_b(z_p.at_s(s_data_a,i_ti+1),""))?"":(z_p.e2s_b(z_p.at_s(s_data_a,i_ti+1),"")?"":"=")+z_p.at_s(s_data_a,i_ti+1)));
	}
}
listbox2_n.Font=z_p.Font_n;
this.Text=z_mt_p.program_p.da_now_p.title_s;
window_size_v(xl,yl);
z_mt_p.window_point_v();
z_mt_p.sw_on_listbox_b=true;
this.SetDesktopLocation(z_mt_p.x_window_point+x,z_mt_p.y_window_point+y);
sw=2;
// Size and location are set again after Show.
if(Keys.Down!=Keys_ni) {
	show_v();
	if(0<=now_cnt) set_index_v(now_cnt);
	window_size_v(xl,yl);
	z_mt_p.window_point_v();
	this.SetDesktopLocation(z_mt_p.x_window_point+x,z_mt_p.y_window_point+y);
}
z_mt_p.sw_on_listbox_b=false;
z_p.t_v(z_p.LI,"listbox)2");
return 0;
}
void show_v() {
z_p.t_v(z_p.LI,"show_v(");
base.Show();
z_p.t_v(z_p.LI,"show_v)");
}
void hide_v() {
z_p.t_v(z_p.LI,"hide_v(");
this.Hide();
z_p.t_v(z_p.LI,"hide_v)");
}
/// <summary>
/// Returns -1 when nothing is selected, and 0 if the list throws.
/// </summary>
int get_index() {
z_p.t_v(z_p.LI,"get_index()");
try {
return listbox2_n.SelectedIndex;
}catch {
return 0;
}
}
/// <summary>
/// An out-of-range row is ignored.
/// </summary>
void set_index_v(int ii) {
z_p.t_v(z_p.LI,"set_index_v()");
try {
listbox2_n.SetSelected(ii,true);
} catch {}
}
/// <summary>
/// Keeps the form at the same offset when the menu window moves, unless it is cleared.
/// </summary>
public void move_v() {
z_p.t_v(z_p.LI,"move_v()");
if(0==sw) return;
z_mt_p.window_point_v();
this.SetDesktopLocation(z_mt_p.x_window_point+x,z_mt_p.y_window_point+y);
}
/// <summary>
/// Reads the text from check_cnt up to the position index3sc_i returns for the delimiters in s_si,
/// keeps the delimiter in check_c and moves check_cnt past it. -1 gives false.
/// </summary>
bool check_word_b(ii_zz_l s_ni,string s_si) {
z_p.t_v(z_p.LI,"check_word_b(");
int cnt_ti=check_cnt; 
if(-1==(check_cnt=z_p.index3sc_i(check_s,s_si,cnt_ti))) return false;
check_c=z_p.at_s_c(check_s,check_cnt);
s_ni.s=z_p.substring3_s(check_s,cnt_ti,check_cnt-cnt_ti);
check_cnt++;
return true;
}
/// <summary>
/// Walks check_s as comma-separated plain values or "(low,high)" groups ending in "}", and returns
/// true as soon as an entry accepts the typed text. For "(1,5),9}" the reads give "" before '(',
/// "1" before ',', "5" before ')', "" before ',', then "9" before '}'.
/// </summary>
bool check_b() {
z_p.t_v(z_p.LI,"check_b(");
check_c=' ';
check_cnt=0;
int i_ti;
ii_zz_l s_ti,s1_ti;
bool sw_ti=true;
int num_ti=2;
if(z_p.e2s_b(check_s,"")) {
z_p.t_v(z_p.LI,"check_b)1");
return true;
}
s_ti=new ii_zz_l();
s1_ti=new ii_zz_l();
for(;;) {
for(;;) {
if(!check_word_b(s_ti,"(,}")) {
    sw_ti=false;
    break;
}
// Text before '(' must be blank; the lower bound runs to ',' or ')'.
if('('==check_c) {
    if(!z_p.e2s_b(s_ti.s,"")) {
        z_p.err_s="not space ("+s_ti.s+")";
        sw_ti=false;
        break;
    }
    if(!check_word_b(s_ti,",)")) {
        sw_ti=false;
        break;
    }
    if(!z_p.e2s_b(s_ti.s,"")) {
        // A compare result of 9 is an error. A zero on the lower bound (flags 0,0,1) ends the
        // group without accepting and moves on to the next entry; any other result goes on to the
        // upper bound.
        if(0==(i_ti=z_p.compare(s1_ti,z_mt_p.program_p.keyboard_n.get_key_s(),z_p.at_s_c(z_mt_p.program_p.da_now_p.type1_s,0),0,0,1,s_ti.s))) {
            if(!check_word_b(s_ti,")")) {
                sw_ti=false;
                break;
            }
            break;
        }else if(9==i_ti) {
            sw_ti=false;
            break;
        }
    }
    // A blank upper bound accepts. A zero from compare (flags 1,0,0) moves on to the next entry;
    // any other result accepts.
    if(','==check_c) {
        if(!check_word_b(s_ti,")")) {
            sw_ti=false;
            break;
        }
        if(!z_p.e2s_b(s_ti.s,"")) {
            if(0==(i_ti=z_p.compare(s1_ti,z_mt_p.program_p.keyboard_n.get_key_s(),z_p.at_s_c(z_mt_p.program_p.da_now_p.type1_s,0),1,0,0,s_ti.s))) break;
            else if(9==i_ti) {
                sw_ti=false;
                break;
            }
        }
        z_p.t_v(z_p.LI,"check_b)2");
        return true;
    }
    break;
}
// Plain values and one-bound groups use flags 0,1,0, where zero accepts. After ',' the next item
// is read without a separator (num_ti 0); '}' ends the list with false.
if(0==(i_ti=z_p.compare(s1_ti,z_mt_p.program_p.keyboard_n.get_key_s(),z_p.at_s_c(z_mt_p.program_p.da_now_p.type1_s,0),0,1,0,s_ti.s))) {
	z_p.t_v(z_p.LI,"check_b)3");
	return true;
}else if(9==i_ti) {
	sw_ti=false;
	break;
}
if(','==check_c) {
	num_ti=0;
	break;
}
sw_ti=false;
break;
}
if(!sw_ti) break;
// After a group, the text up to the next ',' or '}' must be blank. Once past the end, the next
// read fails and gives false.
if(2==num_ti) {
	if(!check_word_b(s_ti,",}")) {
	    sw_ti=false;
	    break;
	}
	if(!z_p.e2s_b(s_ti.s,"")) {
	    z_p.err_s="not space("+s_ti.s+")";
	    sw_ti=false;
	    break;
	}
}
}//for(;;)
z_p.t_v(z_p.LI,"check_b)4");
return sw_ti;
}
public void window_size_v(int x,int y) {
z_p.t_v(z_p.LI,"window_size_v(");
this.ClientSize=new System.Drawing.Size(x,y);
this.listbox2_n.ClientSize=new System.Drawing.Size(x,y);
}
}
/// <summary>
/// On the first focus after clear_v, focus goes straight back to the menu and sw_mouse is set to 2.
/// </summary>
public class ii_listbox2_l:System.Windows.Forms.ListBox {
ii_z_l z_p;
ii_z_mt_l z_mt_p;
int focus_count=1;
public int sw_listbox_focus=0;
public ii_listbox2_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
z_p=z_ni;
z_mt_p=z_mt_ni;
z_p.t_v(z_p.LI,"ii_listbox2_l()");
}
void key_down_v(object o_i,System.Windows.Forms.PreviewKeyDownEventArgs e) {
z_p.t_v(z_p.LI,"ii_listbox2_l(keyPress(");
z_mt_p.menu_p.key_down_v(o_i,e);
}
protected override void OnGotFocus(EventArgs e) {
z_p.t_v(z_p.LI,"ii_listbox2_l(focusGained()");
if(focus_count>sw_listbox_focus) {
	sw_listbox_focus++;
	z_mt_p.ixmenu_p.set_focus_v();
	z_mt_p.sw_focus=z_p.FOCUS_ON_TO_ON_1;
	z_p.sw_mouse=2;
}
}
}
public class ii_obfuscate_l {
public readonly string s="";
}
/// <summary>
/// One text item at character column x and line y, spanning length cells. set_b stores the item and
/// repaints it at once.
/// </summary>
public class ii_paint_l {
ii_z_l paint_z_p;
ii_z_mt_l paint_z_mt_p;
public string font_s;
Brush Brush_n;
public int x=0,y=0,length=0;
public string data_s="";
public ii_paint_l(int y_ii,int x_ii,int length_ii,string data_si,string font_si,Font Font_ni,Brush Brush_ni,ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
paint_z_p=z_ni;
paint_z_mt_p=z_mt_ni;
set_b(y_ii,x_ii,length_ii,data_si,font_si,Font_ni,Brush_ni);
}
/// <summary>
/// With -1 trackers the gap fill is skipped and only this item is drawn.
/// </summary>
public void on_paint_v() {
ii_zz_l old_xx_f_ti=new ii_zz_l(),old_yy_f_ti=new ii_zz_l(),old_x_f_ti=new ii_zz_l();
old_xx_f_ti.f=old_yy_f_ti.f=old_x_f_ti.f=-1.0f;
float end_x_fi;
end_x_fi=-1.0f;
on_paint_v(paint_z_p.Graphics_n,old_xx_f_ti,old_yy_f_ti,old_x_f_ti,end_x_fi,
		   0,paint_z_p.lang_x_width,paint_z_p.lang_y_high,paint_z_p.Font_n,
		   0.0f,0.0f,0.0f);
}//default
public void on_paint_v(System.Drawing.Graphics Graphics_ni,ii_zz_l old_xx_f_ni,ii_zz_l old_yy_f_ni,ii_zz_l old_x_f_ni,float end_x,
		   int printer_ii,float xx_fi,float yy_fi,Font Font_ni,float left_fi,float top_fi,float right_fi) {
ii_zz_l x_ti,y_ti;
bool sw_ti=true;
float lx_fi,ly_fi;
x_ti=new ii_zz_l();
y_ti=new ii_zz_l();
if(null==Font_ni) Font_ni=paint_z_p.Font_n;
x_ti.i=x;
y_ti.i=y;
// While scrolling, scroll_set_b maps the position. Items past form_x_max or form_y_max are not
// drawn, except lines below the form when printing with program_s "NOT".
if(paint_z_p.e3i_b(1,paint_z_mt_p.program_p.sw_y_scroll,paint_z_mt_p.program_p.sw_x_scroll)) {
    if(paint_z_mt_p.program_p.scroll_set_b(x_ti,y_ti)) {  //scroll
        if(y_ti.i>paint_z_mt_p.program_p.form_y_max) {
            if(!(0!=printer_ii&&paint_z_p.e2s_b(paint_z_mt_p.program_p.program_s,"NOT"))) { 
                sw_ti=false;
            }
        }
        if(x_ti.i>paint_z_mt_p.program_p.form_x_max) {
        sw_ti=false;
        }
    }else {
    sw_ti=false;
    }
}
if(sw_ti) {
	// old_yy is the previous item's line and old_x the pixel where it ended. Each earlier line is
	// filled on screen (clamped to right_fi when printing) out to end_x, then the gap before this
	// item on its own line is handled the same way.
	if(-1!=old_xx_f_ni.f) {
    while(true) {
        if(old_yy_f_ni.f<y_ti.i) {
            lx_fi=old_x_f_ni.f+left_fi;
            ly_fi=end_x-old_x_f_ni.f;
            if(1==printer_ii) {
                if((ly_fi+lx_fi)>right_fi) ly_fi=right_fi-lx_fi;
            }else {//drawing
				paint_z_mt_p.fill_rect_geta_v(Graphics_ni,paint_z_p.Brush_nx[paint_z_p.BACKCOLOR],lx_fi,
											   yy_fi*(old_yy_f_ni.f-1.0f)-1.0f+(top_fi),ly_fi,yy_fi);
			}
            old_x_f_ni.f=0.0f;
            old_yy_f_ni.f++;
        }else {
        break;
        }
    }
    if(1.0f<=(ly_fi=xx_fi*(x_ti.i-1)-1.0f-old_x_f_ni.f)) {
        lx_fi=old_x_f_ni.f+left_fi;
        if(1==printer_ii) {
            if((ly_fi+lx_fi)>right_fi) ly_fi=right_fi-lx_fi;
        }else {//drawing
        	paint_z_mt_p.fill_rect_geta_v(Graphics_ni,paint_z_p.Brush_nx[paint_z_p.BACKCOLOR],lx_fi,
										   yy_fi*(old_yy_f_ni.f-1.0f)-1.0f+(top_fi),ly_fi,yy_fi);
		}
    }
}
lx_fi=xx_fi*(x_ti.i-1)-1.0f+left_fi;
ly_fi=xx_fi*(length+1)-1.0f;
if(1==printer_ii) {
	if((ly_fi+lx_fi)>right_fi) ly_fi=right_fi-lx_fi;
}
// Example: xx 8, x 3, length 5 gives a start of 8*2-1=15 and a width of 8*6-1=47, so old_x becomes
// 62.
old_x_f_ni.f=xx_fi*(x_ti.i-1)-1.0f+xx_fi*(length+1)-1.0f;
paint_z_mt_p.text_renderer_b(Graphics_ni,printer_ii,data_s,x_ti.i,y_ti.i,Font_ni,Color.Black,Brush_n,left_fi,top_fi,length,(int)xx_fi,(int)yy_fi);//drawing
}
}
public void set_b(int y_ii,int x_ii,int length_ii,string data_si,string font_si,Font Font_ni,Brush Brush_ni) {
x=x_ii;
y=y_ii;
length=length_ii;
data_s=data_si;
font_s=font_si;
// The item keeps its own clone of the brush.
Brush_n=(Brush)Brush_ni.Clone();
on_paint_v();
}
}
public class ii_paint_list_l {
ii_z_l paint_list_z_p;
ii_z_mt_l paint_list_z_mt_p;
public ArrayList pa_paint_a=new System.Collections.ArrayList();
public ii_paint_list_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
paint_list_z_p=z_ni;
paint_list_z_mt_p=z_mt_ni;
}
public void on_paint_v() {
// Graphics from menu_p is stored in the shared Graphics_n, which ii_paint_l.set_b later paints on.
paint_list_z_p.Graphics_n=paint_list_z_mt_p.menu_p.CreateGraphics();
on_paint_v(paint_list_z_p.Graphics_n,0,paint_list_z_p.lang_x_width,paint_list_z_p.lang_y_high,paint_list_z_p.Font_n,0.0f,0.0f,0.0f);
}//default
public void on_paint_v(System.Drawing.Graphics Graphics_ni,
		   int printer_ii,float xx_fi,float yy_fi,Font Font_ni,float left_fi,float top_fi,float right_fi) {
// These trackers carry the line and end x from each item to the next.
ii_zz_l x_ti=new ii_zz_l(),y_ti=new ii_zz_l(),oldx_fi=new ii_zz_l();
int i_ti;
float end_x;
				// Example: form_x_max 80 and xx 8 give 720 pixels.
				end_x=paint_list_z_mt_p.program_p.form_x_max*(xx_fi+1.0f);
for(i_ti=0;i_ti<paint_list_z_p.count_pa_i(pa_paint_a);i_ti++) {
	paint_list_z_p.at_pa(pa_paint_a,i_ti).on_paint_v(Graphics_ni,x_ti,y_ti,oldx_fi,end_x,printer_ii,xx_fi,yy_fi,Font_ni,left_fi,top_fi,right_fi);
}
// On screen only, lines below the last item are cleared down to form_y_max.
while(true) {
if(0==printer_ii&&y_ti.f<=paint_list_z_mt_p.program_p.form_y_max) {
	paint_list_z_mt_p.fill_rect_geta_v(Graphics_ni,paint_list_z_p.Brush_nx[paint_list_z_p.BACKCOLOR],
									   oldx_fi.f+left_fi,yy_fi*(y_ti.f-1.0f)-1.0f+(top_fi),end_x-oldx_fi.f,yy_fi);
	oldx_fi.f=0.0f;
	y_ti.f++;
}else {
	break;
}
}
paint_list_z_mt_p.program_p.keyboard_n.caret_v();
}
/// <summary>
/// Removes every item on that line; i_ti-- keeps the shifted next item from being skipped.
/// </summary>
public void remove_v(int y_ii) {
int i_ti;
for(i_ti=0;i_ti<paint_list_z_p.count_pa_i(pa_paint_a);i_ti++) {
	if(y_ii==paint_list_z_p.at_pa(pa_paint_a,i_ti).y) {
		paint_list_z_p.remove_pa_v(pa_paint_a,i_ti--);
	}
}
}
public void add_v(string data_si,int y_ii,int x_ii,int length_ii,string font_si,Font Font_ni,Brush Brush_ni) {
// Tabs become '?', then replace_rn_s is applied with '?'.
data_si=paint_list_z_p.replace_rn_s(paint_list_z_p.replace_c_s(data_si,'\t','?'),'?');
int i_ti;
for(i_ti=0;i_ti<paint_list_z_p.count_pa_i(pa_paint_a);i_ti++) {
	ii_paint_l paint_l_ti=paint_list_z_p.at_pa(pa_paint_a,i_ti);
	// Order is by line, then column. An item at the same position is replaced and repainted;
	// otherwise the new one goes before the first later item, or at the end.
	if(y_ii<paint_l_ti.y||(y_ii==paint_l_ti.y&&x_ii<=paint_l_ti.x)) {
		if(y_ii==paint_l_ti.y&&x_ii==paint_l_ti.x) {
		paint_l_ti.set_b(y_ii,x_ii,length_ii,data_si,font_si,Font_ni,Brush_ni);
		}else {
		paint_list_z_p.insert_pa_v(pa_paint_a,i_ti,new ii_paint_l(y_ii,x_ii,length_ii,data_si,font_si,Font_ni,Brush_ni,paint_list_z_p,paint_list_z_mt_p));
		}
		return;
	}
}
paint_list_z_p.add_pa(pa_paint_a,new ii_paint_l(y_ii,x_ii,length_ii,data_si,font_si,Font_ni,Brush_ni,paint_list_z_p,paint_list_z_mt_p));
}
public void clear_v() {
paint_list_z_p.clear_pa_v(pa_paint_a);
}
}
