public partial class ii_program_l {
public bool fetch_b() {
z_p.t_v( z_p.PR, "fetch_b(" );
// Stage numbers for st. Most stages are entered by a test of the form "F_X >= st", so a small st
// falls through every later stage in the same pass, while setting st and using continue skips the
// earlier ones; the values must stay in this order. Every value from F_ERROR_21 up counts as an
// error, because the error checks use "F_ERROR_21 <= st".
const int F_READ_1 = 1;
const int F_COMMENT_2 = 2;
const int F_SWITCH_3 = 3;
const int F_SWITCH_ON_4 = 4;
const int F_SWITCH_OFF_5 = 5;
const int F_COMMAND_6 = 6;
const int F_BAD_COMMAND_7 = 7;
const int F_DATA_8 = 8;
const int F_DATA_MARK_9 = 9;
const int F_DATA_CHECK_10 = 10;
const int F_SECTION_11 = 11;
const int F_SECTION_NEXT_12 = 12;
const int F_DATA_END_13 = 13;
const int F_NEXT_14 = 14;
const int F_COPY_END_15 = 15;
const int F_REPEAT_16 = 16;
const int F_REPEAT0_17 = 17;
const int F_REPEAT2_18 = 18;
const int F_END_19 = 19;
const int F_BEGIN2_20 = 20;
const int F_ERROR_21 = 21;
const int F_BAD_NAME_22 = 22;
const int F_BAD_TYPE1_23 = 23;
const int F_BAD_TYPE2_24 = 24;
const int F_BAD_MARK_25 = 25;
const int F_BAD_FILLER_26 = 26;
// These locals live across loop passes. Values such as save_i, name_dot_s and i are set in one
// pass and read in a later one after st changes.
string name_dot_s = "";
int sw_if = 0;
string prog_no_s = "";
string work_s = "";
int i = 0;
int j = 0;
// The parser and layout fields are reset here so that state from an earlier call does not carry
// into this parse.
z_p.prog_save_s = "";
sw_data = SW_NON_0;
sw_comment = 0;
sw_comment2 = 0;
column = 0;
line = begin_line;
name_start = 0;
name2_start = 0;
repeat_start = 0;
repeat_max = 0;
repeat_cnt = 0;
repeat2_start = 0;
repeat2_max = 0;
repeat2_cnt = 0;
repeat0_start = 0;
repeat0_max = 0;
repeat0_cnt = 0;
program_cnt = 0;
set_input_start = 0;
// A value of -1 in these counters means no matching field has been found yet. DATA_END fills
// data_key_cnt, data_input_end_cnt and set_input_end_cnt, and the end stage tests the last two
// against -1.
keyboard_cnt = keyboard_start_cnt = -1;
now_cnt = 0;
sw_program_next = 0;
data_key_cnt = data_input_end_cnt = set_input_end_cnt = -1;
set_input_start = 0;
click_set_top = -1;
click_set_bottom = -1;
click_data_top = -1;
click_data_bottom = -1;
sw_x_scroll = 0;
line_start = 4;
line_occurs = 0;
line_offset = 1;
column_max = 0;
column_occurs = 0;
form_column_offset = 0;
column_offset = 0;
scroll_cnt_start = 0;
scroll_x_line_top = z_p.max_value();
scroll_y_line_top = z_p.max_value();
sw_y_scroll = record_max = 0;
record_start_cnt = record_cnt = 1;
sw_set_input_b = false;
sw_set_key_input_b = false;
page_now = 0;
page_max = 0;
line_now = 1;
line_max = form_y_max = z_p.Y_MAX;
column_max = form_x_max = form_right_max = scroll_cnt_max = z_p.X_MAX;
program_s = "";
w_data_dummy_s_n.s = "";
wmi_s = "";
drive_free_s = "";
drive_type_s = "";
code39_s = "";
digit11_s = "";
jan_s = "";
full_size_s = "";
page_s = "";
// sw_program stays -1 unless the end stage finds fewer PROGRAM blocks than entries in
// program_list_n.pr_a.
z_p.sw_program = -1;
int end_i = 0;
int brace_i = 0;
int save_i = 0;
string mark_s = "";
string equal_s = "";
string set_title_s = "";
int data_i = 0;
int set_i;
int pos_i = 0;
int tab_i = 0;
int title_length;
int set_column = 1;
int set_line = 4;
int sw_check = 0;
int sw_check2 = 0;
int sw_title = 0;
int sw_message = 0;
sw_resize_b = false;
sw_form = 0;
sw_caret_keep = 0;
// -1 means no FORM0 line and no form field has been seen yet. The first of either fixes where the
// repeated part of the form starts.
form_occurs_start = -1;
// data_start 1 leaves da_data_a[0] out when fields are displayed; PROGRAM=INPUT sets it to 0.
data_start = 1;
set_start = 0;
// PROGRAM= is refused for 'M' and 'T' runs. For them program_no starts at 1 and program_s at
// "NOT", so program-only commands apply from the first line instead of being skipped.
if ( z_p.e3c_b( z_mt_p.program_c, 'M', 'T' ) ) {
program_no = 1;
program_s = "NOT";
} else {
program_no = 0;
}
// A 'T' run also takes the menu permissions and part, and sends "=" lines to the BEGIN entry of
// da_etc_a from the start.
if ( z_mt_p.program_c == 'T' ) {
sql_permission_s = job_permission_s = job_permission_default_s = z_p.menu_permission_s;
job_part_s = z_p.part_s;
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, BEGIN_0 );
program_s = "NOT";
}
// With st at 0, the first pass runs through F_READ_1 and on into the stages after it.
int st = 0;
while ( true ) {
z_p.t_v( z_p.PR2, "pr/fetch_b(for sw=" + z_p.to_i_s( st ) );
if ( F_READ_1 >= st ) {
sw_if = 0;
// With no COPY active, reaching program_a_max ends the text. A join still pending from the last
// join command is completed through s_join_after_v before the end stage runs.
if ( z_p.count_i_i( i_copy_end_a ) == 0 && program_cnt >= z_p.program_a_max ) {
if ( ! z_p.e2s_b( join_cmd_s, "" ) ) {
s_join_after_v();
}
prog_no_s = seq_s = z_p.prog_s_n.s = "";
st = F_END_19;
continue;
}
// Text loaded for "@" COPY names is appended to s_program_a. While a COPY is active, the end is
// judged from its pushed end position, and running past the array goes to F_NEXT_14, where the
// copy stack is popped.
if ( program_cnt >= z_p.count_s_i( z_p.s_program_a ) ) {
st = F_NEXT_14;
continue;
}
prog_no_s = z_p.at_s( z_p.s_program_a, program_cnt );
seq_s = z_p.trim_s( z_p.at_s( z_p.s_program_a, program_cnt + 1 ) );
z_p.prog_s_n.s = z_p.trim_s( z_p.at_s( z_p.s_program_a, program_cnt + 2 ) );
// Loop counters are substituted into the text before it is parsed. $$, $- and $+ take the REPEAT0
// count, or the REPEAT2 count when REPEAT0's count is 0; ##, #- and #+ take the REPEAT count.
// Example: with repeat_cnt 4, "A##" becomes "A4", "#-" gives 3 and "#+" gives 5.
if ( repeat0_cnt != 0 ) {
z_p.prog_s_n.s = z_p.replace_s_s( z_p.replace_s_s( z_p.replace_s_s( z_p.prog_s_n.s, "$$", z_p.to_i_s( repeat0_cnt ) ), "$-", z_p.to_i_s( repeat0_cnt - 1 ) ), "$+", z_p.to_i_s( repeat0_cnt + 1 ) );
} else if ( repeat2_cnt != 0 ) {
z_p.prog_s_n.s = z_p.replace_s_s( z_p.replace_s_s( z_p.replace_s_s( z_p.prog_s_n.s, "$$", z_p.to_i_s( repeat2_cnt ) ), "$-", z_p.to_i_s( repeat2_cnt - 1 ) ), "$+", z_p.to_i_s( repeat2_cnt + 1 ) );
}
if ( repeat_cnt != 0 ) {
z_p.prog_s_n.s = z_p.replace_s_s( z_p.replace_s_s( z_p.replace_s_s( z_p.prog_s_n.s, "##", z_p.to_i_s( repeat_cnt ) ), "#-", z_p.to_i_s( repeat_cnt - 1 ) ), "#+", z_p.to_i_s( repeat_cnt + 1 ) );
}
// The parse cursor z_p.prog_n.i restarts at column 0, and the later stages move it past what they
// consume.
z_p.prog_n.i = 0;
}
// A "*" line is skipped. COMMENT_END closes both comment kinds; COMMENT2_END closes only the
// second.
if ( F_COMMENT_2 >= st ) {
if ( z_p.prog_left_b( "*" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "COMMENT_BEGIN" ) ) {
sw_comment = 1;
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "COMMENT2_BEGIN" ) ) {
sw_comment2 = 1;
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "COMMENT_END" ) ) {
sw_comment = 0;
sw_comment2 = 0;
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "COMMENT2_END" ) ) {
sw_comment2 = 0;
st = F_NEXT_14;
continue;
}
// Inside a comment block the line still goes through the switch stage. A true switch prefix
// returns here, so a COMMENT_END behind such a prefix can close the block; any other line is
// dropped at the end of the switch stage.
if ( sw_comment == 1 || sw_comment2 == 1 ) {
st = F_SWITCH_3;
continue;
}
// An "=" line continues the current section. The rest of the line is appended, with a newline, to
// section2_s of da_work_section_p, and under BEGIN_END to the END entry as well. It is ignored
// while no program is active and is an error before any section command.
if ( z_p.prog_left_b( "=" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( SW_NON_0 == sw_data ) {
z_p.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
st = F_ERROR_21;
break;
}
da_work_section_p.section2_s = da_work_section_p.section2_s + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ) + z_p.new_line_s();
if ( SW_BEGIN_END_8 == sw_data ) {
ii_data_l end_p = z_p.at_da( da_etc_a, END_3 );
end_p.section2_s = end_p.section2_s + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ) + z_p.new_line_s();
}
st = F_NEXT_14;
continue;
}
}
if ( F_SWITCH_3 >= st ) {
// "%name" prefix: the name runs from the cursor to position i found by index3sc_i with PM_S, and
// the character at i is compared with the switch's sign. A stored "-" stays "-"; any other value,
// or a switch missing from z_p.da_sw_a, counts as "+". A result of -1, or an empty name, is an
// error.
if ( z_p.prog_left_b( "%" ) ) {
i = z_p.index3sc_i( z_p.prog_s_n.s, PM_S, z_p.prog_n.i );
if ( z_p.e3i_b( i, -1, z_p.prog_n.i ) ) {
st = F_ERROR_21;
break;
}
work_s = z_p.substring3_s( z_p.prog_s_n.s, z_p.prog_n.i, i - z_p.prog_n.i );
if ( z_mt_p.get_name_b( z_p.da_sw_a, work_s ) ) {
work_s = z_mt_p.get_name_data_n.data_s;
if ( ! z_p.e2s_b( work_s, "-" ) ) {
work_s = "+";
}
} else {
work_s = "+";
}
// The cursor moves past the sign character, so the ON and OFF stages see only the text after it.
z_p.prog_n.i = i + 1;
if ( z_p.at_s_c( z_p.prog_s_n.s, i ) == z_p.at_s_c( work_s, 0 ) ) {
st = F_SWITCH_ON_4;
} else {
st = F_SWITCH_OFF_5;
}
} else {
// A leading run of digits is tested against the REPEAT count through sw_check_b, and i is reused
// to hold the result. A result of 2 sends the line to F_SWITCH_ON_4 and 1 to F_SWITCH_OFF_5; any
// other value lets the next prefix kind be tried.
i = z_p.prog_n.i;
while ( z_p.length( z_p.prog_s_n.s ) > i && '0' <= z_p.at_s_c( z_p.prog_s_n.s, i ) && '9' >= z_p.at_s_c( z_p.prog_s_n.s, i ) ) {
i++;
}
if ( i != z_p.prog_n.i ) {
if ( ( i = sw_check_b( i - z_p.prog_n.i, z_p.to2_i_s( repeat_cnt, i - z_p.prog_n.i ), "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
continue;
}
if ( i == 1 ) {
st = F_SWITCH_OFF_5;
continue;
}
}
// "$" followed by digits is tested against the REPEAT0 count while that loop is active, and
// otherwise against the REPEAT2 count. The results 2 and 1 mean the same as above.
if ( z_p.prog_left_b( "$" ) ) {
i = z_p.prog_n.i;
while ( z_p.length( z_p.prog_s_n.s ) > i && '0' <= z_p.at_s_c( z_p.prog_s_n.s, i ) && '9' >= z_p.at_s_c( z_p.prog_s_n.s, i ) ) {
i++;
}
if ( i != z_p.prog_n.i ) {
if ( repeat0_cnt != 0 ) {
if ( ( i = sw_check_b( i - z_p.prog_n.i, z_p.to2_i_s( repeat0_cnt, i - z_p.prog_n.i ), "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
continue;
}
} else if ( ( i = sw_check_b( i - z_p.prog_n.i, z_p.to2_i_s( repeat2_cnt, i - z_p.prog_n.i ), "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
continue;
}
if ( i == 1 ) {
st = F_SWITCH_OFF_5;
continue;
}
}
}
// The remaining prefix kinds are tried in this order against z_p.os_c and z_p.db_c, the language,
// program_s, the test setting and the menu kind; the first call that returns 2 or 1 decides. With
// no prefix, a line inside a comment block or after a failed "|" alternative (sw_if 1) is skipped,
// and any other line goes on to the command stage.
if ( ( i = sw_check_b( 1, z_p.to_c_s( z_p.os_c ), z_p.to_c_s( z_p.db_c ) ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 2, z_p.lang_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 3, program_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 4, z_p.test_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 5, program_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 6, program_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 10, "MENU_" + z_p.menu_kind_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( ( i = sw_check_b( 11, "MENU_" + z_p.menu_kind_s, "" ) ) == 2 ) {
st = F_SWITCH_ON_4;
} else if ( i == 1 ) {
st = F_SWITCH_OFF_5;
} else if ( sw_comment == 1 || sw_comment2 == 1 || sw_if == 1 ) {
st = F_NEXT_14;
} else {
st = F_COMMAND_6;
}
}
} else if ( F_SWITCH_ON_4 >= st ) {
// The condition held. A following "|" marks the alternative list as already satisfied (sw_if 2).
// Leading spaces are skipped, and the rest of the line goes back to F_COMMENT_2, where further
// prefixes or the command are read.
if ( z_p.prog_left_b( "|" ) ) {
sw_if = 2;
} else {
sw_if = 0;
}
while ( z_p.prog_n.i < z_p.length( z_p.prog_s_n.s ) ) {
if ( z_p.at_s_c( z_p.prog_s_n.s, z_p.prog_n.i ) != ' ' ) {
break;
}
z_p.prog_n.i += 1;
}
st = F_COMMENT_2;
} else if ( F_SWITCH_OFF_5 >= st ) {
// The condition failed. With "|", another alternative follows, and sw_if becomes 1 unless an
// earlier one already held. Without "|", the line still runs when an earlier alternative held
// (sw_if 2) and is skipped otherwise. Example: for "A|B CMD" with A false and B true, sw_if goes
// to 1 and then 0, and CMD runs; with both false, the line is skipped.
if ( z_p.prog_left_b( "|" ) ) {
if ( sw_if == 0 ) {
sw_if = 1;
}
while ( z_p.prog_n.i < z_p.length( z_p.prog_s_n.s ) ) {
if ( z_p.at_s_c( z_p.prog_s_n.s, z_p.prog_n.i ) != ' ' ) {
break;
}
z_p.prog_n.i += 1;
}
st = F_COMMENT_2;
} else if ( sw_if == 2 ) {
sw_if = 0;
st = F_COMMENT_2;
} else {
st = F_NEXT_14;
}
} else {
if ( F_COMMAND_6 >= st ) {
// The section keywords of a MENU main program choose where later lines are stored. sw_data records
// the kind, and da_work_data_p and da_work_section_p point at the matching entry. Matching starts
// at the cursor, so STOP_BEFORE is tested before STOP and BEGIN_END before BEGIN.
if ( z_p.e2s_b( z_p.main_program_s, "MENU" ) && ! z_p.e2s_b( program_s, "" ) ) {
if ( z_p.prog_left_b( "START" ) ) {
sw_data = SW_START_5;
da_work_data_p = da_work_section_p = z_p.at_da( da_data_a, START_0 );
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "STOP_BEFORE" ) ) {
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, STOP_BEFORE_1 );
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "STOP_AFTER" ) || z_p.prog_left_b( "STOP" ) ) {
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, STOP_AFTER_2 );
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "BEGIN_END" ) ) {
sw_data = SW_BEGIN_END_8;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, BEGIN_0 );
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "BEGIN" ) ) {
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, BEGIN_0 );
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "END" ) ) {
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, END_3 );
st = F_NEXT_14;
continue;
}
if ( z_p.prog_left_b( "COLOR" ) ) {
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, COLOR_5 );
st = F_NEXT_14;
continue;
}
}
// The command is the word before "=", and the text after it stays at the cursor for the handler.
// When prog_word_b fails, the line is ignored if no program is active and is reported as a bad
// command otherwise.
bool sw_word_b = z_p.prog_word_b( w_s_n, "=" );
cmd_s = w_s_n.s;
if ( ! sw_word_b ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
st = F_BAD_COMMAND_7;
continue;
}
cmd_s = z_p.upper_s( cmd_s );
// JOIN_KEY text accumulates across lines. Its comma-separated count may not exceed the keys
// gathered into s_join_key_my_a by the join command; for example, with two keys gathered, "A,B,C"
// fails with "over (index) (3>2)".
if ( z_p.e2s_b( cmd_s, "JOIN_KEY" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_p.e3s_b( join_cmd_s, "", "COMMA" ) ) {
z_p.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
st = F_ERROR_21;
break;
}
join_key_s += z_p.trim_s( z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ) );
sx = z_p.split_sx( join_key_s, ',' );
if ( z_p.count_sx_i( sx ) > z_p.count_s_i( s_join_key_my_a ) ) {
z_p.err_s = "over (index) (" + z_p.to_i_s( z_p.count_sx_i( sx ) ) + ">" + z_p.to_i_s( z_p.count_s_i( s_join_key_my_a ) ) + ")";
st = F_ERROR_21;
break;
}
st = F_NEXT_14;
continue;
}
// JOIN_ON and JOIN_WHERE share one buffer, with lines joined by newlines. Both need a preceding
// INNER, LEFT, RIGHT or FULL command; COMMA does not count.
if ( z_p.e3s_b( cmd_s, "JOIN_ON", "JOIN_WHERE" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_p.e3s_b( join_cmd_s, "", "COMMA" ) ) {
z_p.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
st = F_ERROR_21;
break;
}
join_on_s = join_on_s + ( ! z_p.e2s_b( join_on_s, "" ) ? z_p.new_line_s() : "" ) + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
st = F_NEXT_14;
continue;
}
// Any other command first completes the pending join through s_join_after_v, so the join is
// finished before that command is handled.
if ( ! z_p.e2s_b( join_cmd_s, "" ) ) {
s_join_after_v();
}
// st is set back to F_COMMAND_6. A handler in the chain below that only sets st, without continue,
// picks the next stage; a command that matches no handler leaves st at F_COMMAND_6 and falls into
// F_BAD_COMMAND_7.
st = F_COMMAND_6;
string cmd_w_s = cmd_s;
// COPY runs the lines of a named range in place. A name not in s_name_a but starting with "@" is
// loaded once from the etc table, stored in s_copy_etc_name_a with its start and end, and then
// added as an ordinary name. Single quotes in the name are doubled inside the SQL literal.
if ( z_p.e2s_b( cmd_w_s, "COPY" ) ) {
if ( ! data_set_b( w_name_copy_s_n, 2 ) ) {
st = F_ERROR_21;
break;
}
if ( z_p.e2s_b( w_name_copy_s_n.s, "" ) ) {
z_p.err_s = "COPY is null";
st = F_ERROR_21;
break;
}
if ( ( i = z_p.index2as_i( s_name_a, w_name_copy_s_n.s ) ) == -1 ) {
if ( z_p.starts_with_b( w_name_copy_s_n.s, "@" ) ) {
if ( ( i = z_p.index2as_i( z_p.s_copy_etc_name_a, w_name_copy_s_n.s ) ) == -1 ) {
// A nonzero result from sql_dbo_zzzz1 is treated as a query failure. Zero rows afterwards means
// the name was not found.
if ( z_mt_p.sql_n.sql_dbo_zzzz1( "SELECT '9'," + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "26" + z_mt_p.db_n.for_s + "5),SYSTEM_ETC FROM " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND " + ( z_p.db_c != 'F' ? "R" : "" ) + "TRIM(" + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "1" + z_mt_p.db_n.for_s + "25))='" + z_p.replace_s_s( z_p.substring2_s( w_name_copy_s_n.s, 1 ), "'", "''" ) + "' AND Z_CANCEL=' ' ORDER BY 2" ) != 0 ) {
z_p.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_p.substring2_s( w_name_copy_s_n.s, 1 ) + ")";
st = F_ERROR_21;
break;
}
if ( z_p.count_s_i( z_mt_p.sql_n.s_sql_a ) == 0 ) {
z_p.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_p.substring2_s( w_name_copy_s_n.s, 1 ) + ")";
st = F_ERROR_21;
break;
}
// The loaded rows are appended to s_program_a and their start and end positions are recorded. A
// later COPY of the same name reuses them without another query.
z_p.add_s( z_p.s_copy_etc_name_a, w_name_copy_s_n.s );
z_p.add_i( z_p.i_copy_etc_start_a, z_p.count_s_i( z_p.s_program_a ) );
for ( i = 0; i < z_p.count_s_i( z_mt_p.sql_n.s_sql_a ); i++ ) {
z_p.add_s( z_p.s_program_a, z_p.at_s( z_mt_p.sql_n.s_sql_a, i ) );
}
z_p.clear_s_v( z_mt_p.sql_n.s_sql_a );
z_p.add_i( z_p.i_copy_etc_end_a, z_p.count_s_i( z_p.s_program_a ) );
i = z_p.count_i_i( z_p.i_copy_etc_end_a ) - 1;
}
z_p.add_s( s_name_a, z_p.at_s( z_p.s_copy_etc_name_a, i ) );
z_p.add_i( i_name_start_a, z_p.at_i( z_p.i_copy_etc_start_a, i ) );
z_p.add_i( i_name_end_a, z_p.at_i( z_p.i_copy_etc_end_a, i ) );
i = z_p.count_i_i( i_name_end_a ) - 1;
} else {
z_p.err_s = "not found (NAME? =" + w_name_copy_s_n.s + ")";
st = F_ERROR_21;
break;
}
}
// An empty range is skipped. Otherwise the line after the COPY (program_cnt + 3) and the range end
// are pushed, and reading jumps to the range start. F_COPY_END_15 pops both when the end is
// reached, so COPY ranges can nest.
if ( z_p.at_i( i_name_end_a, i ) <= z_p.at_i( i_name_start_a, i ) ) {
st = F_NEXT_14;
continue;
}
z_p.add_i( i_copy_save_a, program_cnt + 3 );
z_p.add_i( i_copy_end_a, z_p.at_i( i_name_end_a, i ) );
program_cnt = z_p.at_i( i_name_start_a, i );
st = F_READ_1;
continue;
}
// DICTIONARY loads the named dictionary into da_table_a; a nonzero result from set_dictionary_da_i
// is an error.
if ( z_p.e2s_b( cmd_w_s, "DICTIONARY" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( ! data_set_b( w_s_n ) ) {
st = F_ERROR_21;
break;
}
if ( z_mt_p.sql_n.set_dictionary_da_i( da_table_a, w_s_n.s, z_p.inp_out_s, job_permission_s ) != 0 ) {
st = F_ERROR_21;
break;
}
st = F_NEXT_14;
continue;
}
// FORM0, FORM and FORM1 each add one form line. FORM0 also marks, once, the index where the
// repeated part of the form starts. The end stage turns the form lines into the layout.
if ( z_p.e4s_b( cmd_w_s, "FORM0", "FORM", "FORM1" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_p.e2s_b( cmd_w_s, "FORM0" ) ) {
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( form_occurs_start == -1 ) {
form_occurs_start = z_p.count_s_i( s_form_a );
}
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
z_p.add_s( s_form_a, z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ) );
sw_form = 1;
st = F_NEXT_14;
continue;
}
// FORM2 extends the last form line. It is accepted only after a FORM0, FORM or FORM1 line, and
// only once per such line, since it clears sw_form.
if ( z_p.e2s_b( cmd_w_s, "FORM2" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( sw_form != 1 ) {
z_p.err_s = "not after (FORM0=,FORM1=)";
st = F_ERROR_21;
break;
}
z_p.set_s_v( s_form_a, z_p.count_s_i( s_form_a ) - 1, z_p.at_s( s_form_a, z_p.count_s_i( s_form_a ) - 1 ) + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ) );
sw_form = 0;
st = F_NEXT_14;
continue;
}
// LINE sets line_default, which later caps the number of repeated record blocks in the list
// layout.
if ( z_p.e2s_b( cmd_w_s, "LINE" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! data_set_b( w_s_n, 2 ) ) {
st = F_ERROR_21;
break;
}
line_default = z_p.to_int_check( w_s_n.s, '0', 0, 1 );
if ( ! z_p.return_b ) {
st = F_ERROR_21;
break;
}
st = F_NEXT_14;
continue;
}
// NAME closes any open NAME2 range and then any open NAME range at the current line, storing the
// name, start and end in s_name_a, i_name_start_a and i_name_end_a for COPY. A range with no lines
// is an error. A non-empty new name opens a range from the next line; an empty one only closes.
if ( z_p.e2s_b( cmd_w_s, "NAME" ) ) {
if ( name2_start != 0 ) {
if ( name2_start == program_cnt ) {
z_p.err_s = "program is null(NAME2=" + w_name2_name_n.s + ")";
st = F_ERROR_21;
break;
}
z_p.add_s( s_name_a, w_name2_name_n.s );
z_p.add_i( i_name_start_a, name2_start );
z_p.add_i( i_name_end_a, program_cnt );
name2_start = 0;
}
if ( name_start != 0 ) {
if ( name_start == program_cnt ) {
z_p.err_s = "program is null(NAME=" + w_name_name_n.s + ")";
st = F_ERROR_21;
break;
}
z_p.add_s( s_name_a, w_name_name_n.s );
z_p.add_i( i_name_start_a, name_start );
z_p.add_i( i_name_end_a, program_cnt );
name_start = 0;
}
if ( ! data_set_b( w_name_name_n, 1 ) ) {
st = F_ERROR_21;
break;
}
if ( z_p.index2as_i( s_name_a, w_name_name_n.s ) != -1 ) {
z_p.err_s = "same (NAME) (NAME?=" + w_name_name_n.s + ")";
st = F_ERROR_21;
break;
}
if ( ! z_p.e2s_b( w_name_name_n.s, "" ) ) {
name_start = program_cnt + 3;
}
st = F_NEXT_14;
continue;
}
// NAME2 is ignored while a COPY is running. It closes only an open NAME2 range, and its new name
// may not repeat a stored name or the open NAME.
if ( z_p.e2s_b( cmd_w_s, "NAME2" ) ) {
if ( z_p.count_i_i( i_copy_save_a ) > 0 ) {
st = F_NEXT_14;
continue;
}
if ( name2_start != 0 ) {
if ( name2_start == program_cnt ) {
z_p.err_s = "program is null(NAME2=" + w_name2_name_n.s + ")";
st = F_ERROR_21;
break;
}
z_p.add_s( s_name_a, w_name2_name_n.s );
z_p.add_i( i_name_start_a, name2_start );
z_p.add_i( i_name_end_a, program_cnt );
name2_start = 0;
}
if ( ! data_set_b( w_name2_name_n, 1 ) ) {
st = F_ERROR_21;
break;
}
if ( z_p.index2as_i( s_name_a, w_name2_name_n.s ) != -1 || ! z_p.e2s_b( w_name2_name_n.s, "" ) && z_p.e2s_b( w_name_name_n.s, w_name2_name_n.s ) ) {
z_p.err_s = "find (same name) (NAME?=" + w_name2_name_n.s + ")";
st = F_ERROR_21;
break;
}
if ( ! z_p.e2s_b( w_name2_name_n.s, "" ) ) {
name2_start = program_cnt + 3;
}
st = F_NEXT_14;
continue;
}
// JOB_PART and PERMISSION are validated by check_part_b and check_permission_b. PERMISSION sets
// the SQL, job and default permissions together.
if ( z_p.e2s_b( cmd_w_s, "JOB_PART" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_mt_p.program_c == 'M' ) {
z_p.err_s = "not use (i?_menu.txt)";
st = F_ERROR_21;
break;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! data_set_b( w_s_n, 2 ) ) {
st = F_ERROR_21;
break;
}
if ( ! z_mt_p.check_part_b( w_s_n.s, cmd_s + "=" ) ) {
st = F_ERROR_21;
break;
}
job_part_s = w_s_n.s;
st = F_NEXT_14;
continue;
}
if ( z_p.e3s_b( cmd_w_s, "PERMISSION", "JOB_PERMISSION" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
if ( z_mt_p.program_c == 'M' ) {
z_p.err_s = "not use (i?_menu.txt)";
st = F_ERROR_21;
break;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! data_set_b( w_s_n, 2 ) ) {
st = F_ERROR_21;
break;
}
if ( ! z_mt_p.check_permission_b( w_s_n.s, cmd_s + "=" ) ) {
st = F_ERROR_21;
break;
}
sql_permission_s = job_permission_s = job_permission_default_s = w_s_n.s;
st = F_NEXT_14;
continue;
}
// FROM is accepted once, before any table alias has been kept. "alias,table" sets the main table
// through set_table_b; with fewer pieces the line has no effect.
if ( z_p.e2s_b( cmd_w_s, "FROM" ) ) {
if ( z_mt_p.program_c == 'M' ) {
z_p.err_s = "not use (i?_menu.txt)";
st = F_ERROR_21;
break;
}
if ( z_mt_p.program_c == 'J' ) {
z_p.err_s = "not use (MENU)";
st = F_ERROR_21;
break;
}
if ( 0 < z_p.count_s_i( s_keep_alias_a ) ) {
z_p.err_s = "only one (FROM)";
st = F_ERROR_21;
break;
}
sx = z_p.split_sx( z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ), ',' );
if ( 1 < z_p.count_sx_i( sx ) ) {
table_alias_s = z_mt_p.alias_s( z_p.trim_s( sx[0] ) );
table_s = z_p.trim_s( sx[1] );
if ( ! set_table_b() ) {
st = F_ERROR_21;
break;
}
}
st = F_NEXT_14;
continue;
}
// PROGRAM lines divide the text into blocks. Only the block whose ordinal equals the count of
// program_list_n.pr_a is activated; earlier blocks leave program_s unchanged, so most commands in
// them are skipped. Example: with two list entries and program_no starting at 0, the first PROGRAM
// gives 1 and is skipped, the second gives 2 and is activated, and a third finds 2 equal to 2,
// sets sw_program_next and ends the parse.
if ( z_p.e2s_b( cmd_w_s, "PROGRAM" ) ) {
if ( z_mt_p.program_c == 'M' ) {
z_p.err_s = "not use (i?_menu.txt)";
st = F_ERROR_21;
break;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( program_no == z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) ) {
sw_program_next = 1;
st = F_END_19;
continue;
}
program_no++;
if ( program_no < z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) ) {
st = F_NEXT_14;
continue;
}
// Activation resets the permissions and part to the menu defaults. program_s is the first piece,
// uppercased, defaults to the menu kind, and must be OUTPUT, INPUT or NOT.
sql_permission_s = job_permission_s = job_permission_default_s = z_p.menu_permission_s;
job_part_s = z_p.part_s;
sx = z_p.split_sx( z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ), ',' );
program_s = z_p.upper_s( z_p.trim_s( sx[0] ) );
if ( z_p.e2s_b( program_s, "" ) ) {
program_s = z_p.menu_kind_s;
}
if ( ! z_p.e4s_b( program_s, "OUTPUT", "INPUT", "NOT" ) ) {
z_p.err_s = z_p.e_err_s;
st = F_ERROR_21;
break;
}
if ( z_p.e2s_b( program_s, "INPUT" ) ) {
data_start = 0;
}
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, BEGIN_0 );
sel_s = z_p.inp_out_s;
// These are switch defaults for the generated SQL. Z_CANCEL_SELECT is "+" and Z_CANCEL_WHERE is
// "-", reversed for OUTPUT; the other ZZZZZZ_SQL switches are "+". The "%name" prefix and
// MINUS/PLUS work on these same values.
z_mt_p.set_name_data_b( z_p.da_sw_a, "Z_CANCEL_SELECT", ! z_p.e2s_b( program_s, "OUTPUT" ) ? "+" : "-" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "Z_CANCEL_WHERE", ! z_p.e2s_b( program_s, "OUTPUT" ) ? "-" : "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_SELECT", "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_FROM", "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_LEFT", "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_WHERE", "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_GROUP", "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_HAVING", "+" );
z_mt_p.set_name_data_b( z_p.da_sw_a, "ZZZZZZ_SQL_ORDER", "+" );
// Optional pieces two and three give the alias and table, as FROM does.
if ( 2 < z_p.count_sx_i( sx ) ) {
table_alias_s = z_mt_p.alias_s( z_p.trim_s( sx[1] ) );
table_s = z_p.trim_s( sx[2] );
if ( ! set_table_b() ) {
st = F_ERROR_21;
break;
}
}
st = F_NEXT_14;
continue;
}
// A REPEAT line both closes and opens a loop. An unfinished REPEAT2 or REPEAT loop jumps back to
// its start instead. Otherwise the counters are cleared and repeat_set_b reads a new range from
// this line, which starts a loop from the next line only when repeat_set_max >= repeat_set_cnt.
// Example: a range with count 1 and max 3 runs the body with 1, 2 and 3 before the closing REPEAT
// line is read for a new range.
if ( z_p.e2s_b( cmd_w_s, "REPEAT" ) ) {
if ( repeat2_cnt < repeat2_max ) {
st = F_REPEAT2_18;
continue;
}
repeat2_start = repeat2_max = repeat2_cnt = 0;
if ( repeat_cnt < repeat_max ) {
st = F_REPEAT_16;
continue;
}
repeat_start = repeat_max = repeat_cnt = 0;
if ( ! repeat_set_b() ) {
st = F_ERROR_21;
break;
}
if ( repeat_set_max >= repeat_set_cnt ) {
repeat_max = repeat_set_max;
repeat_cnt = repeat_set_cnt;
repeat_start = program_cnt + 3;
}
st = F_NEXT_14;
continue;
}
// REPEAT0 is the outermost loop. It first finishes any inner REPEAT2 and REPEAT loops, then loops
// back itself or starts a new REPEAT0 range.
if ( z_p.e2s_b( cmd_w_s, "REPEAT0" ) ) {
if ( repeat2_cnt < repeat2_max ) {
st = F_REPEAT2_18;
continue;
}
repeat2_start = repeat2_max = repeat2_cnt = 0;
if ( repeat_cnt < repeat_max ) {
st = F_REPEAT_16;
continue;
}
repeat_start = repeat_max = repeat_cnt = 0;
if ( repeat0_cnt < repeat0_max ) {
st = F_REPEAT0_17;
continue;
}
repeat0_start = repeat0_max = repeat0_cnt = 0;
if ( ! repeat_set_b() ) {
st = F_ERROR_21;
break;
}
if ( repeat_set_max >= repeat_set_cnt ) {
repeat0_max = repeat_set_max;
repeat0_cnt = repeat_set_cnt;
repeat0_start = program_cnt + 3;
}
st = F_NEXT_14;
continue;
}
// REPEAT2 is the innermost loop and only finishes or starts REPEAT2 ranges.
if ( z_p.e2s_b( cmd_w_s, "REPEAT2" ) ) {
if ( repeat2_cnt < repeat2_max ) {
st = F_REPEAT2_18;
continue;
}
repeat2_start = repeat2_max = repeat2_cnt = 0;
if ( ! repeat_set_b() ) {
st = F_ERROR_21;
break;
}
if ( repeat_set_max >= repeat_set_cnt ) {
repeat2_max = repeat_set_max;
repeat2_cnt = repeat_set_cnt;
repeat2_start = program_cnt + 3;
}
st = F_NEXT_14;
continue;
}
// Join commands and TABLE register "alias,table[,other alias[,index]]". Joins need an active
// program and an alias set by PROGRAM. Each alias must be new among the kept ones, and each table
// is loaded into da_table_a under "&alias".
if ( z_p.e10s_b( cmd_w_s, "FULL", "FULL2", "LEFT", "LEFT2", "RIGHT", "RIGHT2", "INNER2", "INNER", "COMMA" ) || z_p.e2s_b( cmd_w_s, "TABLE" ) ) {
if ( ! z_p.e2s_b( cmd_w_s, "TABLE" ) ) {
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
join_cmd_s = cmd_s;
if ( z_p.e2s_b( table_alias_s, "" ) ) {
z_p.err_s = "not after(PROGRAM=...TABLE)";
st = F_ERROR_21;
break;
}
}
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
sx = z_p.split_sx( z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ), ',' );
if ( 2 > z_p.count_sx_i( sx ) ) {
z_p.err_s = "not found (,)";
st = F_ERROR_21;
break;
}
w_s_n.s = z_mt_p.alias_s( z_p.trim_s( sx[0] ) );
// A duplicate sets st to an error, but the break only leaves this for loop; the st test after it
// leaves the main loop.
for ( i = 0; i < z_p.count_s_i( s_keep_alias_a ); i++ ) {
if ( z_p.e2s_b( w_s_n.s, z_p.at_s( s_keep_alias_a, i ) ) ) {
z_p.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
st = F_ERROR_21;
break;
}
}
if ( F_ERROR_21 <= st ) {
break;
}
z_p.add_s( s_keep_alias_a, w_s_n.s );
z_p.add_s( s_keep_table_a, z_p.trim_s( sx[1] ) );
if ( z_mt_p.sql_n.set_table_da_i( da_table_a, "&" + w_s_n.s, z_mt_p.edit_s( z_p.trim_s( sx[1] ) ), z_p.inp_out_s, 0 ) != 0 ) {
st = F_ERROR_21;
break;
}
// For a join, the other alias defaults to the first joined alias and otherwise must already be a
// joined alias. The index piece defaults to "0". "*" or a COMMA join gathers no keys; any other
// value must be a whole number from 0 to 9.
if ( ! z_p.e2s_b( join_cmd_s, "" ) ) {
for ( i = 0; i < z_p.count_s_i( s_join_alias_my_a ); i++ ) {
if ( z_p.e2s_b( w_s_n.s, z_p.at_s( s_join_alias_my_a, i ) ) ) {
z_p.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
st = F_ERROR_21;
break;
}
}
if ( F_ERROR_21 <= st ) {
break;
}
z_p.add_s( s_join_alias_my_a, w_s_n.s );
join_table_s = z_p.trim_s( sx[1] );
w_s_n.s = 2 >= z_p.count_sx_i( sx ) ? "" : z_mt_p.alias_s( z_p.trim_s( sx[2] ) );
if ( z_p.e2s_b( w_s_n.s, "" ) ) {
w_s_n.s = z_p.at_s( s_join_alias_my_a, 0 );
} else {
for ( i = 0; i < z_p.count_s_i( s_join_alias_my_a ); i++ ) {
if ( z_p.e2s_b( w_s_n.s, z_p.at_s( s_join_alias_my_a, i ) ) ) {
break;
}
}
if ( i == z_p.count_s_i( s_join_alias_my_a ) ) {
z_p.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
st = F_ERROR_21;
break;
}
}
z_p.add_s( s_join_alias_other_a, w_s_n.s );
w_s_n.s = 3 >= z_p.count_sx_i( sx ) ? "0" : z_p.trim_s( sx[3] );
if ( ! z_p.e2s_b( w_s_n.s, "*" ) && ! z_p.e2s_b( join_cmd_s, "COMMA" ) ) {
if ( z_p.e2s_b( w_s_n.s, "" ) ) {
w_s_n.s = "0";
}
i = z_p.to_int_check( w_s_n.s, '+', 0, 0 );
if ( ! z_p.return_b ) {
z_p.err_s = "bad (index not plus) index2c_i(" + w_s_n.s + ")";
st = F_ERROR_21;
break;
}
if ( 9 < i ) {
z_p.err_s = "over (index) (" + w_s_n.s + ">9)";
st = F_ERROR_21;
break;
}
// s_index_a is scanned three entries at a time, and each entry whose first value equals the index
// number gives its third value as a key for both sides. An empty key list afterwards is an error.
for ( i = 0; i < z_p.count_s_i( z_mt_p.sql_n.s_index_a ); i += 3 ) {
if ( z_p.e2s_b( w_s_n.s, z_p.at_s( z_mt_p.sql_n.s_index_a, i ) ) ) {
z_p.add_s( s_join_key_my_a, z_p.at_s( z_mt_p.sql_n.s_index_a, i + 2 ) );
z_p.add_s( s_join_key_othor_a, z_p.at_s( z_mt_p.sql_n.s_index_a, i + 2 ) );
}
}
if ( z_p.count_s_i( s_join_key_my_a ) == 0 ) {
z_p.err_s = "not found (index) (" + w_s_n.s + ")";
st = F_ERROR_21;
break;
}
}
}
st = F_NEXT_14;
continue;
}
// MINUS and PLUS set a named switch to "-" or "+", and the value must be "%" followed by at least
// one character. Both run even when no program is active.
if ( z_p.e2s_b( cmd_w_s, "MINUS" ) ) {
if ( ! data_set_b( w_s_n, 2 ) ) {
st = F_ERROR_21;
break;
}
w_s_n.s = z_mt_p.space_cut_s( w_s_n.s );
if ( z_p.length( w_s_n.s ) < 2 || z_p.at_s_c( w_s_n.s, 0 ) != '%' ) {
st = F_ERROR_21;
break;
}
z_mt_p.set_name_data_b( z_p.da_sw_a, z_p.substring2_s( w_s_n.s, 1 ), "-" );
st = F_NEXT_14;
continue;
}
if ( z_p.e2s_b( cmd_w_s, "PLUS" ) ) {
if ( ! data_set_b( w_s_n, 2 ) ) {
st = F_ERROR_21;
break;
}
w_s_n.s = z_mt_p.space_cut_s( w_s_n.s );
if ( z_p.length( w_s_n.s ) < 2 || z_p.at_s_c( w_s_n.s, 0 ) != '%' ) {
st = F_ERROR_21;
break;
}
z_mt_p.set_name_data_b( z_p.da_sw_a, z_p.substring2_s( w_s_n.s, 1 ), "+" );
st = F_NEXT_14;
continue;
}
// Every command below applies only inside an active program block.
if ( z_p.e2s_b( program_s, "" ) ) {
st = F_NEXT_14;
continue;
}
// WORK adds a field to da_work_a and parses it like DATA, but it keeps da_work_section_p.
// Following CHECK, CLICK or TITLE lines therefore still attach to the enclosing DATA or SET, and
// sw_data is restored after the field.
if ( z_p.e2s_b( cmd_w_s, "WORK" ) ) {
sw_data_save = sw_data;
sw_data = SW_WORK_3;
da_work_data_p = z_p.add_da( da_work_a, new ii_data_l( z_p ) );
st = F_DATA_8;
} else if ( z_p.e3s_b( cmd_w_s, "CHECK", "CHECK1" ) ) {
// CHECK text is added to the current section. In a MENU program, sw_check is reset for each new
// DATA or SET, so the first CHECK there replaces earlier text. An OUTPUT program keeps it only for
// SET sections. Adding CHECK text clears check2_s and CHECK2 clears check_s, so only the kind used
// last remains.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e4i_b( sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3 ) ) {
z_p.err_s = "not after (DATA=,SET=)";
st = F_ERROR_21;
break;
}
if ( sw_check == 0 ) {
sw_check = 1;
da_work_section_p.check_s = "";
}
if ( ! z_p.e2s_b( program_s, "OUTPUT" ) || SW_SET_2 == sw_data ) {
da_work_section_p.check_s += z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
da_work_section_p.check2_s = "";
}
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "CHECK2" ) ) {
// CHECK2 pieces are joined with a newline once the text starts with "SELECT ", and otherwise with
// a space, adding nothing before a piece that starts with ",". Example: "A" then ",B" gives "A,B",
// while "SELECT X" then "FROM T" gives two lines.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e4i_b( sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3 ) ) {
z_p.err_s = "not after (DATA=,SET=)";
st = F_ERROR_21;
break;
}
if ( sw_check2 == 0 ) {
sw_check2 = 1;
da_work_section_p.check2_s = "";
}
if ( ! z_p.e2s_b( program_s, "OUTPUT" ) || SW_SET_2 == sw_data ) {
da_work_section_p.check2_s = da_work_section_p.check2_s + ( ! z_p.starts_with_b( z_p.upper_s( da_work_section_p.check2_s ), "SELECT " ) ? ( ! z_p.starts_with_b( z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ), "," ) && ! z_p.e2s_b( da_work_section_p.check2_s, "" ) ? " " : "" ) : z_p.new_line_s() ) + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
da_work_section_p.check_s = "";
}
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "CLICK" ) ) {
// CLICK and INPUT text is appended without any separator.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e4i_b( sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3 ) ) {
z_p.err_s = "not after (DATA=,SET=)";
st = F_ERROR_21;
break;
}
da_work_section_p.click_s += z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "DATA" ) ) {
// DATA and SET each start a new field entry and make it the current section; the field line itself
// is parsed from F_DATA_8 onward.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
sw_data = SW_DATA_1;
da_work_data_p = da_work_section_p = z_p.add_da( da_data_a, new ii_data_l( z_p ) );
st = F_DATA_8;
} else if ( z_p.e2s_b( cmd_w_s, "INPUT" ) ) {
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e4i_b( sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3 ) ) {
z_p.err_s = "not after (DATA=,SET=)";
st = F_ERROR_21;
break;
}
da_work_section_p.input_s += z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "SET" ) ) {
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
sw_data = SW_SET_2;
da_work_data_p = da_work_section_p = z_p.add_da( da_set_a, new ii_data_l( z_p ) );
st = F_DATA_8;
} else if ( z_p.e2s_b( cmd_w_s, "SQL" ) ) {
// SQL lines are collected with newlines, and the SQL entry of da_etc_a becomes the target of the
// "=" lines that follow.
if ( z_mt_p.program_c == 'M' ) {
z_p.err_s = "not use (i?_menu.txt)";
st = F_ERROR_21;
break;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
sql_s = sql_s + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i ) + z_p.new_line_s();
sw_data = SW_ETC_9;
da_work_data_p = da_work_section_p = z_p.at_da( da_etc_a, SQL_4 );
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "SQL_SELECT" ) ) {
if ( z_mt_p.program_c == 'M' ) {
z_p.err_s = "not use (i?_menu.txt)";
st = F_ERROR_21;
break;
}
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
sql_select_s = sql_select_s + ( ! z_p.e2s_b( sql_select_s, "" ) ? z_p.new_line_s() : "" ) + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "CONTROL" ) ) {
// CONTROL takes comma-separated names up to a tab. Each name must appear in CONTROL_SX, and its
// index is flagged in CONTROL_IX. The C_SQL_ controls must also pass menu_check_b and set sel_s,
// or sel_test_s for the test one; the break only leaves the for loop, and the st test after it
// ends the parse.
z_mt_p.edit_b( z_p.prog_s_n, z_p.prog_s_n.s );
z_p.prog_word_b( w_s_n, "\t" );
sx = z_p.split_sx( z_p.upper_s( w_s_n.s ), ',' );
for ( i = 0; z_p.count_sx_i( sx ) > i; i++ ) {
if ( z_p.e2s_b( z_p.trim_s( sx[i] ), "" ) ) {
continue;
}
if ( ( j = z_p.index2sx_i( CONTROL_SX, z_p.trim_s( sx[i] ) ) ) == -1 ) {
z_p.err_s = "bad (control) (" + z_p.trim_s( sx[i] ) + ")";
st = F_ERROR_21;
break;
}
CONTROL_IX[j] = 1;
if ( z_p.e7i_b( j, C_SQL_DBO_16, C_SQL_D_17, C_SQL_OUT_18, C_SQL_O_19, C_SQL_LOGIN_20, C_SQL_TEST_21 ) ) {
if ( ! z_mt_p.menu_check_b( "CONTROL=" + z_p.trim_s( sx[i] ) ) ) {
st = F_ERROR_21;
break;
}
if ( z_p.e3i_b( j, C_SQL_DBO_16, C_SQL_D_17 ) ) {
sel_s = "DBO";
} else if ( z_p.e3i_b( j, C_SQL_OUT_18, C_SQL_O_19 ) ) {
sel_s = "OUT";
} else if ( j == C_SQL_LOGIN_20 ) {
sel_s = "LOGIN";
} else if ( j == C_SQL_TEST_21 ) {
sel_test_s = "TEST";
}
}
}
if ( F_ERROR_21 <= st ) {
break;
}
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "MESSAGE" ) ) {
// MESSAGE is also accepted after START. Like TITLE, its first use in a section replaces the text.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e5i_b( sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3, SW_START_5 ) ) {
z_p.err_s = "not after (DATA=,SET=,START)";
st = F_ERROR_21;
break;
}
if ( sw_message == 0 ) {
sw_message = 1;
da_work_section_p.message_s = "";
}
da_work_section_p.message_s += z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "TITLE" ) ) {
// TITLE text is re-edited through edit_b after each appended piece.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e4i_b( sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3 ) ) {
z_p.err_s = "not after (DATA=,SET=)";
st = F_ERROR_21;
break;
}
if ( sw_title == 0 ) {
sw_title = 1;
da_work_section_p.title_s = "";
}
da_work_section_p.title_s += z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
ii_zz_l title_n = new ii_zz_l();
title_n.s = da_work_section_p.title_s;
z_mt_p.edit_b( title_n, da_work_section_p.title_s );
da_work_section_p.title_s = title_n.s;
st = F_NEXT_14;
} else if ( z_p.e2s_b( cmd_w_s, "SELECT" ) ) {
// SELECT lines are collected per DATA or SET section, joined with newlines.
if ( z_mt_p.program_c == 'T' ) {
z_p.err_s = "not use (time-job)";
st = F_ERROR_21;
break;
}
if ( ! z_p.e3i_b( sw_data, SW_DATA_1, SW_SET_2 ) ) {
z_p.err_s = "not after (DATA=,SET=)";
st = F_ERROR_21;
break;
}
da_work_section_p.select_s = da_work_section_p.select_s + ( ! z_p.e2s_b( da_work_section_p.select_s, "" ) ? z_p.new_line_s() : "" ) + z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
st = F_NEXT_14;
}
}
// Reached when no handler matched or the "=" scan failed. An empty command word, or one whose
// first character at_s_i reports as 0, is ignored; any other is an error.
if ( F_BAD_COMMAND_7 >= st ) {
if ( z_p.e2s_b( cmd_s, "" ) || 0 < z_p.length( cmd_s ) && z_p.at_s_i( cmd_s, 0 ) == 0 ) {
st = F_NEXT_14;
continue;
}
z_p.err_s = "bad (command) (" + cmd_s + ")";
st = F_ERROR_21;
break;
}
// The field line of DATA, SET or WORK has the form
// "{marks,alias,filler,color}name{length1,length2,type1,type2}", then optional single-brace
// groups, a "{{...}}" section and a title. In a MENU program, a new DATA or SET resets the
// first-use flags of CHECK, CHECK2, TITLE and MESSAGE.
if ( F_DATA_8 >= st ) {
if ( z_p.e2s_b( z_p.main_program_s, "MENU" ) && ! z_p.e2s_b( cmd_s, "WORK" ) ) {
sw_check = sw_check2 = sw_title = sw_message = 0;
}
z_mt_p.edit_b( z_p.prog_s_n, z_p.prog_s_n.s );
// Without a leading "{", the mark group is empty, and parsing goes straight to F_DATA_MARK_9 with
// the pieces from split_sx("").
if ( ! z_p.prog_left_b( "{" ) ) {
sx = z_p.split_sx( "", ',' );
st = F_DATA_MARK_9;
continue;
}
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
if ( ! z_mt_p.edit_b( w_s_n, w_s_n.s ) ) {
st = F_ERROR_21;
break;
}
sx = z_p.split_sx( w_s_n.s, ',' );
}
if ( F_DATA_MARK_9 >= st ) {
// Each mark character fills one slot, and a second character for a filled slot is an error. K or *
// go to mark1, and O, N, /, ! or # to mark2, where O also sets colour "L". mark3 may be "=", "<",
// ">", "<=", ">=", "<>" or one of L, I, E, A, C, D. G goes to mark4, and a digit from 1 to 9 to
// mark5, which is later added to length1.
w_s_n.s = z_p.replace_s_s( z_p.upper_s( z_p.trim_s( sx[0] ) ), " ", "" );
if ( ! z_p.e2s_b( z_p.trim_s( sx[0] ), "" ) ) {
for ( i = 0; z_p.length( w_s_n.s ) > i; i++ ) {
if ( z_p.e3c_b( z_p.at_s_c( w_s_n.s, i ), 'K', '*' ) ) {
if ( da_work_data_p.mark1_c == ' ' ) {
da_work_data_p.mark1_c = z_p.at_s_c( w_s_n.s, i );
} else {
st = F_BAD_MARK_25;
break;
}
} else if ( z_p.e6c_b( z_p.at_s_c( w_s_n.s, i ), 'O', 'N', '/', '!', '#' ) ) {
if ( da_work_data_p.mark2_c == ' ' ) {
da_work_data_p.mark2_c = z_p.at_s_c( w_s_n.s, i );
if ( z_p.at_s_c( w_s_n.s, i ) == 'O' ) {
da_work_data_p.org_color_v( "L" );
}
} else {
st = F_BAD_MARK_25;
break;
}
} else if ( z_p.at_s_c( w_s_n.s, i ) == '=' ) {
if ( z_p.e4s_b( da_work_data_p.mark3_s, "", "<", ">" ) ) {
da_work_data_p.mark3_s += z_p.at_s_c( w_s_n.s, i );
} else {
st = F_BAD_MARK_25;
break;
}
} else if ( z_p.at_s_c( w_s_n.s, i ) == '>' ) {
if ( z_p.e3s_b( da_work_data_p.mark3_s, "", "<" ) ) {
da_work_data_p.mark3_s += z_p.at_s_c( w_s_n.s, i );
} else {
st = F_BAD_MARK_25;
break;
}
} else if ( z_p.e8c_b( z_p.at_s_c( w_s_n.s, i ), '<', 'L', 'I', 'E', 'A', 'C', 'D' ) ) {
if ( z_p.e2s_b( da_work_data_p.mark3_s, "" ) ) {
da_work_data_p.mark3_s += z_p.at_s_c( w_s_n.s, i );
} else {
st = F_BAD_MARK_25;
break;
}
} else if ( z_p.at_s_c( w_s_n.s, i ) == 'G' ) {
if ( z_p.e2s_b( da_work_data_p.mark4_s, "" ) ) {
da_work_data_p.mark4_s += z_p.at_s_c( w_s_n.s, i );
} else {
st = F_BAD_MARK_25;
break;
}
} else if ( '1' <= z_p.at_s_c( w_s_n.s, i ) && '9' >= z_p.at_s_c( w_s_n.s, i ) ) {
if ( da_work_data_p.mark5 == 0 ) {
da_work_data_p.mark5 = z_p.to_int_c_i( z_p.at_s_c( w_s_n.s, i ) );
} else {
st = F_BAD_MARK_25;
break;
}
} else {
st = F_BAD_MARK_25;
break;
}
}
}
// The mark loop's break only leaves the for loop; F_BAD_MARK_25 counts as an error here. The
// message is built after the main loop from sx[0] and i.
if ( F_ERROR_21 <= st ) {
break;
}
// In a MENU DATA section, a K field whose mark3 is not C, or any field with mark3 A or D, sets
// order_count to this field's index; && binds before ||.
if ( z_p.e2s_b( z_p.main_program_s, "MENU" ) && SW_DATA_1 == sw_data ) {
if ( da_work_data_p.mark1_c == 'K' && ! z_p.e2s_b( da_work_data_p.mark3_s, "C" ) || z_p.e3s_b( da_work_data_p.mark3_s, "A", "D" ) ) {
order_count = z_p.count_da_i( da_data_a ) - 1;
}
}
if ( 1 < z_p.count_sx_i( sx ) && ! z_p.e2s_b( z_p.trim_s( sx[1] ), "" ) ) {
da_work_data_p.alias_s = z_p.trim_s( sx[1] );
}
if ( 2 < z_p.count_sx_i( sx ) && ! z_p.e2s_b( z_p.trim_s( sx[2] ), "" ) ) {
da_work_data_p.filler = z_p.to_int_check( z_p.trim_s( sx[2] ), '+', 0, 1 );
if ( ! z_p.return_b ) {
st = F_BAD_FILLER_26;
break;
}
}
if ( 3 < z_p.count_sx_i( sx ) && ! z_p.e2s_b( z_p.trim_s( sx[3] ), "" ) ) {
da_work_data_p.org_color_v( z_p.trim_s( sx[3] ) );
}
// The name runs up to "{". When prog_word_b fails and text remains, the rest of the line becomes
// the name and the cursor moves to its end.
if ( ! z_p.prog_word_b( w_s_n, "{" ) && z_p.length( z_p.prog_s_n.s ) > z_p.prog_n.i ) {
w_s_n.s = z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
z_p.prog_n.i = z_p.length( z_p.prog_s_n.s );
}
w_s_n.s = z_p.upper_s( w_s_n.s );
int sw_head = 0;
int k;
// A name may not start with a digit or contain "-". sw_head turns to 1 after the first character,
// so the digit test applies only there, while the "-" test applies at every position. Example:
// "1AB" fails at [1] and "A-B" at [2].
for ( k = 0; k < z_p.length( w_s_n.s ); k++ ) {
if ( sw_head == 0 && '0' <= z_p.at_s_c( w_s_n.s, k ) && '9' >= z_p.at_s_c( w_s_n.s, k ) || z_p.at_s_c( w_s_n.s, k ) == '-' ) {
z_p.err_s = "bad (data name) [" + z_p.to_i_s( k + 1 ) + "]='" + z_p.to_c_s( z_p.at_s_c( w_s_n.s, k ) ) + "'";
st = F_ERROR_21;
break;
}
sw_head = 1;
}
if ( F_ERROR_21 <= st ) {
break;
}
if ( z_p.starts_with_b( w_s_n.s, "_" ) || z_p.starts_with_b( w_s_n.s, "#" ) || z_p.starts_with_b( w_s_n.s, "&" ) || z_p.starts_with_b( w_s_n.s, "@" ) || z_p.starts_with_b( w_s_n.s, "!" ) || z_p.starts_with_b( w_s_n.s, "^" ) ) {
z_p.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
st = F_ERROR_21;
break;
}
// A "$" name is allowed in SET and WORK fields, and in DATA fields only in a NOT program. When
// set_old_data_data_b finds it, "SET{name=$name};" is appended to the BEGIN section. When it does
// not, this is an error only if program_list_n.pr_a has more than one entry.
if ( z_p.starts_with_b( w_s_n.s, "$" ) ) {
w_s_n.s = z_p.trim_s( z_p.substring2_s( w_s_n.s, 1 ) );
if ( z_p.e2s_b( program_s, "NOT" ) && z_p.e2s_b( cmd_s, "DATA" ) || ! z_p.e2s_b( cmd_s, "DATA" ) ) {
bool sw_old_b = set_old_data_data_b( w_s_n.s );
da_work_data_p.data_s = set_data_data_s;
if ( ! sw_old_b ) {
if ( 1 < z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) ) {
st = F_BAD_NAME_22;
break;
}
} else {
ii_data_l begin_p = z_p.at_da( da_etc_a, BEGIN_0 );
begin_p.section1_s = begin_p.section1_s + "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
}
} else {
st = F_BAD_NAME_22;
break;
}
}
if ( z_p.e2s_b( w_s_n.s, "" ) ) {
z_p.err_s = "data name is null";
st = F_ERROR_21;
break;
}
// A name that find_name_b already knows is rejected as a duplicate.
if ( find_name_b( w_s_n.s ) ) {
z_p.err_s = "same (data name) \"" + w_s_n.s + "\"";
st = F_ERROR_21;
break;
}
da_work_data_p.name_s = w_s_n.s;
// The default title is the part of the dotted name after its first "_". With no "_", i is -1, so
// the whole name is used.
name_dot_s = z_p.dot_string_s( da_work_data_p.name_s );
i = z_p.index2c_i( name_dot_s, '_' );
da_work_data_p.title_s = z_p.substring2_s( name_dot_s, i + 1 );
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
if ( ! z_mt_p.edit_b( w_s_n, w_s_n.s ) ) {
st = F_ERROR_21;
break;
}
// Pieces starting with "$" are replaced by the value that get_data_b finds before they are read as
// numbers.
sx = z_p.split_sx( w_s_n.s, ',' );
for ( i = 0; z_p.count_sx_i( sx ) > i; i++ ) {
w_s_n.s = z_p.trim_s( sx[i] );
if ( ! z_p.e2s_b( w_s_n.s, "" ) && z_p.at_s_c( w_s_n.s, 0 ) == '$' ) {
ii_zz_l data_n = new ii_zz_l();
ii_zz_l data2_n = new ii_zz_l();
bool sw_get_b = get_data_b( data_n, data2_n, w_s_n.s );
sx[i] = data_n.s;
if ( ! sw_get_b ) {
st = F_ERROR_21;
break;
}
}
}
if ( F_ERROR_21 <= st ) {
break;
}
// length1 is required and length2 is optional. Both go through to_int_check, and a failure leaves
// z_p.return_b false.
da_work_data_p.length1 = z_p.to_int_check( z_p.trim_s( sx[0] ), '+', 0, 1 );
if ( ! z_p.return_b ) {
st = F_ERROR_21;
break;
}
if ( 1 < z_p.count_sx_i( sx ) ) {
da_work_data_p.length2 = z_p.to_int_check( z_p.trim_s( sx[1] ), '+', 0, 1 );
if ( ! z_p.return_b ) {
st = F_ERROR_21;
break;
}
}
// An empty type1 becomes " ". A type1 longer than one character may not contain +, -, D, F, T or
// E.
if ( 2 < z_p.count_sx_i( sx ) ) {
da_work_data_p.type1_s = ! z_p.e2s_b( z_p.trim_s( sx[2] ), "" ) ? z_p.trim_s( sx[2] ) : " ";
if ( 1 < z_p.length( da_work_data_p.type1_s ) ) {
if ( z_p.index2c_i( da_work_data_p.type1_s, '+' ) != -1 ) {
st = F_BAD_TYPE1_23;
break;
}
if ( z_p.index2c_i( da_work_data_p.type1_s, '-' ) != -1 ) {
st = F_BAD_TYPE1_23;
break;
}
if ( z_p.index2c_i( da_work_data_p.type1_s, 'D' ) != -1 ) {
st = F_BAD_TYPE1_23;
break;
}
if ( z_p.index2c_i( da_work_data_p.type1_s, 'F' ) != -1 ) {
st = F_BAD_TYPE1_23;
break;
}
if ( z_p.index2c_i( da_work_data_p.type1_s, 'T' ) != -1 ) {
st = F_BAD_TYPE1_23;
break;
}
if ( z_p.index2c_i( da_work_data_p.type1_s, 'E' ) != -1 ) {
st = F_BAD_TYPE1_23;
break;
}
}
}
// type2 is checked against type1. With + or -, it must be C, Z or E; otherwise it must be I, L, K,
// X, *, # or R. An empty piece leaves type2_c unchanged.
if ( 3 < z_p.count_sx_i( sx ) ) {
w_s_n.s = z_p.upper_s( z_p.trim_s( sx[3] ) );
if ( ! z_p.e2s_b( w_s_n.s, "" ) ) {
if ( z_p.e3s_b( da_work_data_p.type1_s, "+", "-" ) ) {
if ( z_p.e4s_b( w_s_n.s, "C", "Z", "E" ) ) {
da_work_data_p.type2_c = z_p.at_s_c( w_s_n.s, 0 );
} else {
st = F_BAD_TYPE2_24;
break;
}
} else if ( z_p.e8s_b( w_s_n.s, "I", "L", "K", "X", "*", "#", "R" ) ) {
da_work_data_p.type2_c = z_p.at_s_c( w_s_n.s, 0 );
} else {
st = F_BAD_TYPE2_24;
break;
}
}
}
if ( da_work_data_p.mark1_c == 'K' ) {
z_p.t_v( z_p.PR2, "da_work_data_p.name_s=" + da_work_data_p.name_s );
}
// The first K field becomes foreign_s.
if ( da_work_data_p.mark1_c == 'K' && z_p.e2s_b( foreign_s, "" ) ) {
foreign_s = da_work_data_p.name_s;
}
// length0 is the display width derived from length1 after mark5 is added. A zero width skips the
// sizing and is filled in later by the SET layout or the form. Widths over 80 are cut to 80 unless
// mark2 is N.
da_work_data_p.length1 += da_work_data_p.mark5;
da_work_data_p.length0 = da_work_data_p.length1;
if ( da_work_data_p.length0 == 0 ) {
st = F_DATA_CHECK_10;
continue;
}
if ( da_work_data_p.mark2_c != 'N' && 80 < da_work_data_p.length1 ) {
da_work_data_p.length0 = 80;
}
char type1_c = z_p.at_s_c( da_work_data_p.type1_s, 0 );
// For + and - types, the width adds 1 for "-", 1 when length2 > 0, (length1 - 1 - length2) / 3
// unless type2 is C or E, and 1 when length1 equals length2. Example: length1 7, length2 2, type1
// "-" and type2 " " give 7 + 1 + 1 + 1 = 10.
if ( z_p.e3c_b( type1_c, '-', '+' ) ) {
if ( z_p.e2c_b( type1_c, '-' ) ) {
da_work_data_p.length0 += 1;
}
if ( 0 < da_work_data_p.length2 ) {
da_work_data_p.length0 += 1;
}
if ( ! z_p.e3c_b( da_work_data_p.type2_c, 'C', 'E' ) ) {
da_work_data_p.length0 += ( da_work_data_p.length1 - 1 - da_work_data_p.length2 ) / 3;
}
if ( da_work_data_p.length1 == da_work_data_p.length2 ) {
da_work_data_p.length0 += 1;
}
} else if ( z_p.e2c_b( type1_c, 'D' ) ) {
// For D, widths 8 and 9 become 10. For E and T, 8 and 9 become 10, 12 and 13 become 16, 14 to 16
// become 19, and 17 to 22 become 23.
if ( 7 < da_work_data_p.length0 && 10 > da_work_data_p.length0 ) {
da_work_data_p.length0 = 10;
}
} else if ( z_p.e3c_b( type1_c, 'E', 'T' ) ) {
if ( 7 < da_work_data_p.length0 && 10 > da_work_data_p.length0 ) {
da_work_data_p.length0 = 10;
}
if ( 11 < da_work_data_p.length0 && 14 > da_work_data_p.length0 ) {
da_work_data_p.length0 = 16;
} else if ( 13 < da_work_data_p.length0 && 17 > da_work_data_p.length0 ) {
da_work_data_p.length0 = 19;
} else if ( 16 < da_work_data_p.length0 && 23 > da_work_data_p.length0 ) {
da_work_data_p.length0 = 23;
}
}
}
// Up to six single-brace groups may follow, in this fixed order: check_s, check2_s, message_s,
// dictionary_check_s, dictionary_table_s and dictionary_left_s. A "{{" at any of these positions
// starts the section instead; otherwise the cursor goes back to just after the first "{" and the
// group is read up to "}".
if ( F_DATA_CHECK_10 >= st ) {
if ( z_p.prog_left_b( "{" ) ) {
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
continue;
}
z_p.prog_n.i = save_i;
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
da_work_data_p.check_s = w_s_n.s;
}
if ( z_p.prog_left_b( "{" ) ) {
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
continue;
}
z_p.prog_n.i = save_i;
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
da_work_data_p.check2_s = w_s_n.s;
}
if ( z_p.prog_left_b( "{" ) ) {
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
continue;
}
z_p.prog_n.i = save_i;
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
da_work_data_p.message_s = w_s_n.s;
}
if ( z_p.prog_left_b( "{" ) ) {
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
continue;
}
z_p.prog_n.i = save_i;
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
da_work_data_p.dictionary_check_s = w_s_n.s;
}
if ( z_p.prog_left_b( "{" ) ) {
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
continue;
}
z_p.prog_n.i = save_i;
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
da_work_data_p.dictionary_table_s = w_s_n.s;
}
if ( z_p.prog_left_b( "{" ) ) {
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
continue;
}
z_p.prog_n.i = save_i;
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
da_work_data_p.dictionary_left_s = w_s_n.s;
}
// After the groups, "{{" opens the section; anything else goes to F_DATA_END_13 with the cursor
// restored. The new st is picked up on the next pass, which takes the else branch below.
save_i = z_p.prog_n.i;
if ( z_p.prog_left_b( "{" ) && z_p.prog_left_b( "{" ) ) {
st = F_SECTION_11;
} else {
z_p.prog_n.i = save_i;
st = F_DATA_END_13;
}
} else {
// The section text starts at the cursor after "{{" and ends at the first "}}". A single "}" makes
// F_SECTION_NEXT_12 read on while save_i stays where it is. Example: for "{{A}B}}", the first "}"
// is followed by "B" and the second by "}", so section1_s takes "A}B".
if ( F_SECTION_11 >= st ) {
save_i = z_p.prog_n.i;
}
if ( F_SECTION_NEXT_12 >= st ) {
if ( ! z_p.prog_word_b( w_s_n, "}" ) ) {
st = F_ERROR_21;
break;
}
end_i = z_p.prog_n.i;
if ( ! z_p.prog_left_b( "}" ) ) {
st = F_SECTION_NEXT_12;
continue;
}
da_work_data_p.section1_s = z_p.trim_s( z_p.substring3_s( z_p.prog_s_n.s, save_i, end_i - save_i - 1 ) );
}
// Any text left after the groups becomes the field title, replacing the one taken from the name.
if ( F_DATA_END_13 >= st ) {
if ( z_p.length( z_p.prog_s_n.s ) > z_p.prog_n.i ) {
da_work_data_p.title_s = z_p.substring2_s( z_p.prog_s_n.s, z_p.prog_n.i );
}
// Z_ fields with no mark1 get "*", and get "O" as mark2 when it is blank.
if ( da_work_data_p.mark1_c == ' ' && z_p.starts_with_b( name_dot_s, "Z_" ) ) {
da_work_data_p.mark1_c = '*';
if ( da_work_data_p.mark2_c == ' ' ) {
da_work_data_p.mark2_c = 'O';
}
}
// K fields, other than WORK, are listed in program_name_key_s, and plain DATA fields in
// program_name_data_s, each as comma-separated dotted names. A plain DATA field also clears
// CONTROL_IX[C_3] when it is 2.
if ( da_work_data_p.mark1_c == 'K' && ! z_p.e2s_b( cmd_s, "WORK" ) ) {
if ( z_p.e2s_b( cmd_s, "DATA" ) ) {
data_key_cnt = z_p.count_da_i( da_data_a ) - 1;
}
program_name_key_s = program_name_key_s + program_name_key_sep_s + name_dot_s;
program_name_key_sep_s = ",";
} else if ( da_work_data_p.mark1_c == ' ' && z_p.e2s_b( cmd_s, "DATA" ) ) {
program_name_data_s = program_name_data_s + program_name_data_sep_s + name_dot_s;
program_name_data_sep_s = ",";
if ( CONTROL_IX[C_3] == 2 ) {
CONTROL_IX[C_3] = 0;
}
}
// Each DATA field is added to data_all_s and, with its alias applied through
// set_alias_column_name_s, to data_all_sql_s.
if ( z_p.e2s_b( cmd_s, "DATA" ) ) {
data_all_s = data_all_s + ( ! z_p.e2s_b( data_all_s, "" ) ? "," : "" ) + da_work_data_p.name_s;
data_all_sql_s = data_all_sql_s + ( ! z_p.e2s_b( data_all_sql_s, "" ) ? "," : "" ) + z_mt_p.set_alias_column_name_s( da_work_data_p.name_s );
}
// Fields whose mark2 is " ", /, ! or # update the index of the last input field of DATA or SET,
// which the end stage then marks.
if ( z_p.e5c_b( da_work_data_p.mark2_c, ' ', '/', '!', '#' ) ) {
if ( z_p.e2s_b( cmd_s, "DATA" ) ) {
data_input_end_cnt = z_p.count_da_i( da_data_a ) - 1;
} else if ( z_p.e2s_b( cmd_s, "SET" ) ) {
set_input_end_cnt = z_p.count_da_i( da_set_a ) - 1;
}
}
int sw_section = 0;
// alias_s returns the alias into z_p.x_s and sets the .i values of w_sya_n, w_at_n, w_ast_n and
// w_amp_n. These values decide below which check and section texts are kept.
z_p.x_s = z_mt_p.alias_s( w_sya_n, w_at_n, w_ast_n, w_amp_n, da_work_data_p );
ii_zz_l table1_n = new ii_zz_l();
ii_zz_l table2_n = new ii_zz_l();
ii_zz_l get1_n = new ii_zz_l();
ii_zz_l get2_n = new ii_zz_l();
// For the dictionary checks SECTION1, SECTION2, SELECT... and LISTBOX..., the dictionary table is
// compared with the main table. The same table without CONTROL_IX[C_SAME_13], or w_amp_n.i of 0,
// drops the check, check2 and section text. Otherwise the alias's table must equal the dictionary
// table.
if ( z_p.e3s_b( da_work_data_p.dictionary_check_s, "SECTION1", "SECTION2" ) || z_p.starts_with_b( da_work_data_p.dictionary_check_s, "SELECT" ) || z_p.starts_with_b( da_work_data_p.dictionary_check_s, "LISTBOX" ) ) {
z_mt_p.edit_b( table1_n, da_work_data_p.dictionary_table_s );
z_mt_p.edit_b( table2_n, table_s );
if ( z_p.e2s_b( table1_n.s, table2_n.s ) && CONTROL_IX[C_SAME_13] == 0 || w_amp_n.i == 0 ) {
sw_section = 9;
da_work_data_p.section1_s = "";
} else if ( get_data_b( get1_n, get2_n, "&" + z_p.x_s + ".TABLE" ) ) {
z_mt_p.edit_b( table2_n, get1_n.s );
if ( ! z_p.e2s_b( table1_n.s, table2_n.s ) ) {
z_p.err_s = "not e (table name) (&" + z_p.x_s + ")!='" + z_p.dot_string_s( table1_n.s ) + "'";
st = F_ERROR_21;
break;
}
if ( w_ast_n.i != 0 || w_sya_n.i != 0 || z_p.e3c_b( da_work_data_p.mark2_c, 'O', 'N' ) ) {
if ( z_p.starts_with_b( da_work_data_p.dictionary_check_s, "SELECT" ) || z_p.starts_with_b( da_work_data_p.dictionary_check_s, "LISTBOX" ) || z_p.e3c_b( da_work_data_p.mark2_c, 'O', 'N' ) ) {
da_work_data_p.section1_s = "";
} else if ( z_p.e2s_b( da_work_data_p.dictionary_check_s, "SECTION2" ) && z_p.starts_with_b( da_work_data_p.section1_s, "SQL_SET{" ) ) {
// For SECTION2, the inside of "SQL_SET{...}" is removed. The first 8 characters, "SQL_SET{", are
// joined to the text from the first "}" on; for example, "SQL_SET{A=1}X" becomes "SQL_SET{}X".
if ( 7 < ( brace_i = z_p.index2c_i( da_work_data_p.section1_s, '}' ) ) ) {
da_work_data_p.section1_s = z_p.substring3_s( da_work_data_p.section1_s, 0, 8 ) + z_p.substring2_s( da_work_data_p.section1_s, brace_i );
}
}
}
}
} else {
if ( z_p.starts_with_b( z_p.trim_s( z_p.upper_s( da_work_data_p.check2_s ) ), "SELECT " ) ) {
da_work_data_p.check2_s = "";
}
if ( w_at_n.i != 0 ) {
da_work_data_p.section1_s = da_work_data_p.check_s = da_work_data_p.check2_s = "";
}
}
if ( sw_section == 9 ) {
da_work_data_p.check_s = da_work_data_p.check2_s = da_work_data_p.section1_s = "";
}
if ( z_p.e2s_b( cmd_s, "WORK" ) ) {
sw_data = sw_data_save;
}
}
// Each line takes three entries of s_program_a.
if ( F_NEXT_14 >= st ) {
program_cnt += 3;
}
// When the innermost COPY end is reached, reading returns to the saved line and both stacks drop
// one entry. st stays F_COPY_END_15, so the next pass tests the outer COPY before reading; two
// nested ranges that end at the same line unwind in two passes.
if ( F_COPY_END_15 >= st ) {
if ( z_p.count_i_i( i_copy_end_a ) > 0 && z_p.at_i( i_copy_end_a, z_p.count_i_i( i_copy_end_a ) - 1 ) <= program_cnt ) {
program_cnt = z_p.at_i( i_copy_save_a, z_p.count_i_i( i_copy_save_a ) - 1 );
z_p.remove_i_v( i_copy_end_a, z_p.count_i_i( i_copy_end_a ) - 1 );
z_p.remove_i_v( i_copy_save_a, z_p.count_i_i( i_copy_save_a ) - 1 );
st = F_COPY_END_15;
} else {
st = F_READ_1;
}
} else if ( F_REPEAT_16 >= st ) {
// Loops back to the start of the active range with the next count. F_READ_1 then reloads and
// re-substitutes the line.
repeat_cnt++;
program_cnt = repeat_start;
st = F_READ_1;
} else if ( F_REPEAT0_17 >= st ) {
repeat0_cnt++;
program_cnt = repeat0_start;
st = F_READ_1;
} else if ( F_REPEAT2_18 >= st ) {
repeat2_cnt++;
program_cnt = repeat2_start;
st = F_READ_1;
} else {
// At the end of the text, unfinished loops still jump back, innermost first. A TIME run stops
// here. A run with fewer PROGRAM blocks than list entries returns with sw_program set to the last
// list index.
if ( F_END_19 >= st ) {
if ( repeat2_cnt < repeat2_max ) {
st = F_REPEAT2_18;
continue;
}
if ( repeat_cnt < repeat_max ) {
st = F_REPEAT_16;
continue;
}
if ( repeat0_cnt < repeat0_max ) {
st = F_REPEAT0_17;
continue;
}
if ( z_p.e2s_b( z_p.main_program_s, "TIME" ) ) {
return true;
}
if ( program_no < z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) ) {
z_p.sw_program = z_p.count_pr_i( z_mt_p.program_list_n.pr_a ) - 1;
return true;
}
// SET fields from index 1 are laid out left to right in 80-column rows. Each is shown as its
// title, a mark ("+" for K, "*" otherwise) and "#" for input or "=" for display, followed by the
// value. N fields get width 80 if none was set and are not placed.
for ( i = 1; i < z_p.count_da_i( da_set_a ); i++ ) {
da_work_data_p = z_p.at_da( da_set_a, i );
if ( da_work_data_p.mark1_c == 'K' && da_work_data_p.mark2_c != 'O' ) {
sw_set_key_input_b = true;
}
if ( da_work_data_p.mark1_c == 'K' ) {
mark_s = "+";
} else {
mark_s = "*";
}
if ( z_p.e5c_b( da_work_data_p.mark2_c, ' ', '!', '/', '#' ) ) {
sw_set_input_b = true;
equal_s = "#";
if ( set_start == 0 ) {
set_input_start = i;
}
set_start = 1;
} else {
if ( da_work_data_p.mark2_c == 'N' ) {
if ( da_work_data_p.length0 == 0 ) {
da_work_data_p.length0 = 80;
}
continue;
}
equal_s = "=";
}
ii_zz_l title2_n = new ii_zz_l();
z_mt_p.edit_b( title2_n, da_work_data_p.title_s );
da_work_data_p.title_s = title2_n.s;
set_title_s = da_work_data_p.title_s + mark_s + equal_s;
title_length = z_p.form_length( set_title_s );
// Signed numeric SET fields default type2 to Z and change C to E.
if ( z_p.e3s_b( da_work_data_p.type1_s, "+", "-" ) ) {
if ( da_work_data_p.type2_c == ' ' ) {
da_work_data_p.type2_c = 'Z';
} else if ( da_work_data_p.type2_c == 'C' ) {
da_work_data_p.type2_c = 'E';
}
}
// A zero width fills the rest of the row. When the title leaves no room, 79 minus the title length
// is used.
if ( da_work_data_p.length0 == 0 ) {
j = 80 - ( set_column + title_length );
if ( 1 > j ) {
j = 79 - title_length;
}
da_work_data_p.length0 = j;
da_work_data_p.length1 = j;
}
if ( click_set_top == -1 ) {
click_set_top = set_line;
}
// The row wraps before the title when title and value do not fit; if title plus value is 81 or
// more, only the title is counted. Example: at column 60, a title of 10 and a width of 15 give 85
// > 80, which moves to column 1 of the next line.
if ( 80 < set_column + title_length + ( 81 <= title_length + da_work_data_p.length0 ? 0 : da_work_data_p.length0 ) ) {
set_line++;
set_column = 1;
}
display_v( set_title_s, set_line, set_column, title_length, 'N' );
set_column += title_length;
if ( 80 < set_column + da_work_data_p.length0 ) {
set_line++;
set_column = 1;
}
if ( 13 < set_line ) {
z_p.err_s = "over (display 10 line SET=)";
st = F_ERROR_21;
break;
}
da_work_data_p.line = set_line;
// The value starts one column after the title unless it wrapped to column 1. The next title
// follows after the value, one space and the filler.
da_work_data_p.column = set_column + ( set_column == 1 ? 0 : 1 );
set_column += da_work_data_p.length0;
set_column += 1 + da_work_data_p.filler;
click_set_bottom = set_line;
}
if ( F_ERROR_21 <= st ) {
break;
}
if ( click_set_top == -1 ) {
click_set_top = click_set_bottom = 2;
}
// The last input field of DATA and of SET gets "/" or "#" when its mark2 is blank.
if ( data_input_end_cnt != -1 && z_p.at_da( da_data_a, data_input_end_cnt ).mark2_c == ' ' ) {
z_p.at_da( da_data_a, data_input_end_cnt ).mark2_c = '/';
}
if ( set_input_end_cnt != -1 && z_p.at_da( da_set_a, set_input_end_cnt ).mark2_c == ' ' ) {
z_p.at_da( da_set_a, set_input_end_cnt ).mark2_c = '#';
}
// Form layout: an INPUT program indents its first field line to column 13, and an OUTPUT program
// with CONTROL_IX[C_0] at 1 to column 2.
bool sw_first_b = true;
int indent = 0;
if ( z_p.e2s_b( program_s, "INPUT" ) ) {
indent = 13;
} else if ( z_p.e2s_b( program_s, "OUTPUT" ) && CONTROL_IX[C_0] == 1 ) {
indent = 2;
}
data_i = j = i = 0;
for ( ; i < z_p.count_s_i( s_form_a ); i++ ) {
int form_column = 1;
int field_len;
string form_s = z_p.replace_c_s( z_p.at_s( s_form_a, i ), '\t', ' ' );
work_s = "";
pos_i = tab_i = 0;
// Each run of "@" becomes a tab followed by a character whose code is the run length. Example:
// "AB@@@@C" becomes "AB", a tab, the character with code 4, then "C".
for ( ; pos_i < z_p.length( form_s ); pos_i = j ) {
if ( ( tab_i = z_p.index3c_i( form_s, '@', pos_i ) ) == -1 ) {
work_s += z_p.substring2_s( form_s, pos_i );
break;
}
for ( j = tab_i; j < z_p.length( form_s ); j++ ) {
if ( z_p.at_s_c( form_s, j ) != '@' ) {
break;
}
}
work_s = work_s + z_p.substring3_s( form_s, pos_i, tab_i - pos_i ) + '\t' + (char)( j - tab_i );
}
ii_zz_l form_n = new ii_zz_l();
z_mt_p.edit_b( form_n, work_s );
work_s = form_n.s;
pos_i = tab_i = 0;
// Each edited form line is walked in turn. Text before a field tab becomes a label entry in
// da_form_data_a. Each field goes to the next DATA field from index 1 that is not marked N; fields
// that already have a line or column keep them.
while ( pos_i < z_p.length( work_s ) ) {
if ( ( tab_i = z_p.index3c_i( work_s, '\t', pos_i ) ) == -1 ) {
tab_i = z_p.length( work_s );
} else {
if ( form_occurs_start == -1 ) {
form_occurs_start = i;
}
// On the first field, da_data_a[0] takes this form line, and the line is padded with spaces until
// its first non-space character reaches the indent. Example: indent 13 with the first non-space at
// index 3 adds 10 spaces.
if ( sw_first_b ) {
sw_first_b = false;
if ( 0 < indent ) {
z_p.at_da( da_data_a, 0 ).line = i;
for ( int m = 0; m < z_p.length( work_s ); m++ ) {
if ( z_p.at_s_c( work_s, m ) == ' ' ) {
continue;
}
if ( m < indent ) {
m = indent - m;
work_s = z_p.pad_end_s( "", m, ' ' ) + work_s;
tab_i += m;
}
break;
}
indent = 0;
}
}
}
while ( z_p.length( work_s ) > pos_i && z_p.at_s_c( work_s, pos_i ) == ' ' ) {
pos_i++;
form_column++;
}
if ( pos_i < tab_i ) {
ii_data_l form_data_p = new ii_data_l( z_p );
form_data_p.data_s = z_p.substring3_s( work_s, pos_i, tab_i - pos_i );
form_data_p.line = i;
form_data_p.column = form_column;
// A label directly followed by a field gets one extra column of gap.
if ( 0 < tab_i && z_p.at_s_c( work_s, tab_i - 1 ) != ' ' ) {
form_column++;
}
form_column += z_p.form_length( form_data_p.data_s );
form_data_p.data_s = z_p.trim_end_s( form_data_p.data_s );
form_data_p.length0 = z_p.form_length( form_data_p.data_s );
form_data_p.length1 = z_p.form_length( form_data_p.data_s );
form_data_p.org_color_v( "N" );
if ( 0 < form_data_p.length0 ) {
z_p.add_da( da_form_data_a, new ii_data_l( form_data_p ) );
}
if ( form_x_max < form_column ) {
form_width_v( form_column );
}
}
if ( tab_i == z_p.length( work_s ) ) {
break;
}
data_i++;
while ( data_i < z_p.count_da_i( da_data_a ) && z_p.at_da( da_data_a, data_i ).mark2_c == 'N' ) {
data_i++;
}
if ( data_i >= z_p.count_da_i( da_data_a ) ) {
break;
}
if ( z_p.at_da( da_data_a, data_i ).line == 0 ) {
z_p.at_da( da_data_a, data_i ).line = i;
}
if ( z_p.at_da( da_data_a, data_i ).column == 0 ) {
z_p.at_da( da_data_a, data_i ).column = form_column;
}
// The field's run length is read back from the character after the tab.
field_len = z_p.to_c_i( z_p.at_s_c( work_s, tab_i + 1 ) );
// A DATA field without its own width takes the form width. For + and - types, length1 is reduced
// by 1 for "-", 1 when length2 > 0, and (width - those - length2) / 4 unless type2 is C or E.
// Example: width 10, type1 "-" and length2 2 give 2 + (10 - 2 - 2) / 4 = 3, so length1 is 7.
if ( z_p.at_da( da_data_a, data_i ).length0 == 0 ) {
z_p.at_da( da_data_a, data_i ).length0 = field_len;
z_p.at_da( da_data_a, data_i ).length1 = z_p.at_da( da_data_a, data_i ).length0;
if ( z_p.e3c_b( z_p.at_s_c( z_p.at_da( da_data_a, data_i ).type1_s, 0 ), '+', '-' ) ) {
int sign_cnt = 0;
if ( z_p.at_s_c( z_p.at_da( da_data_a, data_i ).type1_s, 0 ) == '-' ) {
sign_cnt++;
}
if ( 0 < z_p.at_da( da_data_a, data_i ).length2 ) {
sign_cnt++;
}
if ( ! z_p.e3c_b( z_p.at_da( da_data_a, data_i ).type2_c, 'C', 'E' ) ) {
sign_cnt += ( z_p.at_da( da_data_a, data_i ).length1 - sign_cnt - z_p.at_da( da_data_a, data_i ).length2 ) / 4;
}
z_p.at_da( da_data_a, data_i ).length1 = z_p.at_da( da_data_a, data_i ).length1 - sign_cnt;
}
}
// The cursor skips the tab and the length character. A value wider than its "@" run swallows up to
// that many following spaces, and one gap column is added if text then follows; a narrower value
// keeps the full run width.
pos_i = tab_i + 2;
form_column += z_p.at_da( da_data_a, data_i ).length0;
if ( field_len > z_p.at_da( da_data_a, data_i ).length0 ) {
form_column += field_len - z_p.at_da( da_data_a, data_i ).length0;
} else {
j = z_p.at_da( da_data_a, data_i ).length0 - field_len;
for ( ; 0 < j && pos_i < z_p.length( work_s ); j--, pos_i++ ) {
if ( z_p.at_s_c( work_s, pos_i ) != ' ' ) {
break;
}
}
if ( pos_i < z_p.length( work_s ) && z_p.at_s_c( work_s, pos_i ) != ' ' ) {
form_column++;
}
}
if ( form_x_max < form_column ) {
form_width_v( form_column );
}
}
}
// DATA fields the form did not place each get a new empty form line. Those without a column get
// indent + 1, with the indent applied only once.
if ( z_p.count_s_i( s_form_a ) != 0 ) {
data_i++;
for ( ; data_i < z_p.count_da_i( da_data_a ); data_i++ ) {
if ( z_p.at_da( da_data_a, data_i ).mark2_c != 'N' ) {
if ( sw_first_b ) {
sw_first_b = false;
z_p.at_da( da_data_a, 0 ).line = i;
if ( form_occurs_start == -1 ) {
form_occurs_start = i;
}
}
if ( z_p.at_da( da_data_a, data_i ).line == 0 ) {
z_p.at_da( da_data_a, data_i ).line = i;
}
if ( z_p.at_da( da_data_a, data_i ).column == 0 ) {
z_p.at_da( da_data_a, data_i ).column = indent + 1;
}
indent = 0;
z_p.add_s( s_form_a, "" );
i++;
}
}
}
// With no form, format() builds the layout. An 'M' run or a NOT program draws the form once at
// line_start.
if ( z_p.count_s_i( s_form_a ) == 0 ) {
z_mt_p.format_n.format();
} else if ( z_mt_p.program_c == 'M' || z_p.e2s_b( program_s, "NOT" ) ) {
scroll_y_line_top = 4;
begin_line = line_offset + line_start - 1;
for ( i = 0; z_p.count_da_i( da_form_data_a ) > i; i++ ) {
display_v( 1, z_p.at_da( da_form_data_a, i ), line_offset + line_start - 1, column_offset );
}
// The window height grows to fit the form, or shrinks to it unless CONTROL_IX[C_HIGH_23] is set.
line_max = line_start + z_p.count_s_i( s_form_a ) - 1;
if ( line_max > form_y_max ) {
form_high_v( line_max );
} else if ( CONTROL_IX[C_HIGH_23] == 0 ) {
form_y_max = line_max;
sw_resize_b = true;
}
for ( i = data_start; z_p.count_da_i( da_data_a ) > i; i++ ) {
display_v( 1, z_p.at_da( da_data_a, i ), line_offset + line_start - 1, column_offset );
}
} else {
// List layout: the form lines from form_occurs_start form one record block, repeated below the SET
// area between two "=" rules. Example: height 30 and click_set_bottom 6 give line_start 8 and
// click_data_top 7. With form_occurs_start 1 and two lines per block, (30 - 7 - 1 - 1) / 2 gives
// 10 blocks, capped by LINE=.
sw_y_scroll = 2;
sw_resize_b = true;
y_largechange = 0;
y_maximum = 0;
if ( line_start == -1 ) {
line_offset = 1;
line_start = 3;
} else {
line_offset = z_p.count_s_i( s_form_a ) - form_occurs_start;
if ( 4 > click_set_bottom ) {
line_start = 5;
} else {
line_start = click_set_bottom + 2;
}
click_data_top = line_start - 1;
if ( line_offset != 0 && ! z_p.e2s_b( program_s, "NOT" ) ) {
line_occurs = ( ( CONTROL_IX[C_HIGH_23] != 0 ? form_y_max : z_mt_p.form_y_desktop ) - click_data_top - 1 - form_occurs_start ) / line_offset;
if ( line_default != 0 && line_occurs > line_default ) {
line_occurs = line_default;
}
}
// Form lines before the repeated part are drawn once, above the list.
if ( 0 < form_occurs_start ) {
form_display_v( 0, form_occurs_start - 1, line_start );
}
// At least one block is drawn.
if ( line_occurs == 0 ) {
line_occurs = 1;
}
data_i = line_start;
for ( i = 0; i < line_occurs; i++ ) {
form_display_v( form_occurs_start, z_p.count_s_i( s_form_a ), data_i );
data_i += line_offset;
}
w_s_n.s = z_p.pad_end_s( "", z_p.X_MAX, '=' );
paint_list_n.add_v( w_s_n.s, click_data_top, 1, z_p.X_MAX, z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR] );
// The bottom rule and the form height are taken from the line after the last block plus
// form_occurs_start.
data_i += form_occurs_start;
form_y_max = data_i + 1;
click_data_bottom = data_i;
paint_list_n.add_v( w_s_n.s, click_data_bottom, 1, z_p.X_MAX, z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR] );
column_occurs = 1;
}
}
// If form_data_b fails, the parse ends with false, and no error text is set here.
if ( ! form_data_b( 0 ) ) {
return false;
}
// Shown SET fields with a width get a paint entry at their position.
for ( set_i = 1; z_p.count_da_i( da_set_a ) > set_i; set_i++ ) {
da_work_data_p = z_p.at_da( da_set_a, set_i );
if ( da_work_data_p.mark2_c != 'N' && da_work_data_p.length0 != 0 ) {
paint_list_n.add_v( "", da_work_data_p.line, da_work_data_p.column, da_work_data_p.length0, da_work_data_p.font_s, da_work_data_p.Font_n, da_work_data_p.org_Brush_n );
}
}
// form_max is the number of record slots on screen; the list layout sets column_occurs to 1.
form_max = line_occurs * column_occurs;
record_down_limit = record_limit = 0;
z_p.clear_s_v( s_sql0_a );
// An INPUT program gets per-slot storage: for each of form_max + 1 slots, one i_msg_a entry and
// (fields + 1) * 3 strings of s_sql0_a. Example: 10 slots and 4 fields give 11 entries and 165
// strings. Without CONTROL_IX[C_2] and C_MAX_9, record_down_limit equals record_limit.
if ( z_p.e2s_b( program_s, "INPUT" ) ) {
z_p.at_da( da_data_a, 0 ).column = 12;
z_p.clear_i_v( i_msg_a );
record_limit = form_max;
if ( CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX_9] == 0 ) {
record_down_limit = record_limit;
}
sql_column_cnt_ix[0] = z_p.count_da_i( da_data_a );
cancel = z_p.count_da_i( da_data_a );
line_cnt = 1;
record_cnt = 1;
record_start_cnt = 1;
column_cnt = 1;
page_now = 1;
line_now = 1;
for ( i = 0; form_max + 1 > i; i++ ) {
z_p.add_i( i_msg_a, -1 );
for ( j = 0; ( z_p.count_da_i( da_data_a ) + 1 ) * 3 > j; j++ ) {
z_p.add_s( s_sql0_a, "" );
}
}
} else {
z_p.at_da( da_data_a, 0 ).column = 1;
}
// da_data_a[0] becomes a one-column "_START" field, at column 12 for INPUT and column 1 otherwise.
z_p.at_da( da_data_a, 0 ).length0 = 1;
z_p.at_da( da_data_a, 0 ).length1 = 1;
z_p.at_da( da_data_a, 0 ).title_s = "_START";
if ( sw_y_scroll == 1 ) {
sw_resize_b = true;
scroll_y_line_top = 4;
if ( CONTROL_IX[C_HIGH_23] == 0 ) {
form_y_max = z_mt_p.form_y_desktop;
}
y_largechange = form_max = form_y_max - scroll_y_line_top + 1;
y_maximum = line_max - scroll_y_line_top + 1;
y_maximum = ( y_maximum / y_largechange + ( y_maximum % y_largechange == 0 ? 0 : 1 ) ) * y_largechange - 1;
scroll_cnt_start = 0;
scroll_cnt_max = line_max - form_y_max;
}
if ( sw_resize_b ) {
z_mt_p.menu_p.resize_v( 1 );
}
z_mt_p.title_bar_v();
if ( z_p.e2s_b( z_p.test_s, "TEST" ) ) {
display_v( "****[ TEST ]****", 1, 1, 16, 'R' );
z_p.head_c = 'R';
} else {
display_v( z_p.person_name_s, 1, 1, 16, 'N' );
z_p.head_c = 'N';
}
display_v( z_mt_p.program_c != 'M' ? "(" + z_p.job_name_s + ")" : "[" + z_p.title_s + "]", 1, 28, 32, z_p.head_c );
// This covers the first program of a run that is not 'M' or 'F', unless menu_security_s is "X". A
// stored person security is cleared when pass_date_s is empty or differs from the first 8
// characters of the formatted current time. If the security is still set, menu_security_s is not
// "A" and password_b(1) succeeds, the run continues at F_BEGIN2_20; otherwise the person and
// password prompts are shown and input starts at the person entry.
if ( ! z_p.e2s_b( z_p.menu_security_s, "X" ) && z_mt_p.program_c != 'M' && z_mt_p.program_c != 'F' && program_no == 1 ) {
if ( z_p.e2s_b( z_mt_p.pass_date_s, "" ) || ! z_p.e2s_b( z_mt_p.pass_date_s, z_p.substring3_s( z_p.date_time_s( z_p.date_time_now_s(), 0 ), 0, 8 ) ) ) {
z_p.person_security_s = "";
}
if ( ! z_p.e2s_b( z_p.menu_security_s, "A" ) && ! z_p.e2s_b( z_p.person_security_s, "" ) && password_b( 1 ) ) {
st = F_BEGIN2_20;
continue;
}
line = column = 0;
display_v( z_p.at_s( z_p.s_lang_a, z_mt_p.txt_person ), 2, 4, z_mt_p.txt_person_cnt, 'N' );
display_v( z_p.at_s( z_p.s_lang_a, z_mt_p.txt_password ), 2, 14 + z_mt_p.txt_person_cnt, z_mt_p.txt_password_cnt, 'N' );
da_now_ap = z_p.da_security_a;
now_kind_s = "PASSWORD";
da_now_p = z_p.at_da( z_p.da_security_a, PASSWORD_1 );
da_now_p.data_s = "";
display_v( 2 );
now_cnt = PERSON_0;
da_now_p = z_p.at_da( da_now_ap, now_cnt );
da_now_p.data_s = z_p.person_s;
display_v( 2 );
main_v( System.Windows.Forms.Keys.None, false, 0 );
return true;
}
}
// Reached after password_b succeeds; begin2_v continues the run.
if ( F_BEGIN2_20 >= st ) {
begin2_v();
return true;
}
if ( F_ERROR_21 <= st ) {
break;
}
}
}
}
}
// The specific error codes get their messages here. sx, i and w_s_n still hold the pieces and the
// position at which the error was found.
if ( F_BAD_NAME_22 == st ) {
z_p.err_s = "bad name \"" + w_s_n.s + "\"";
} else if ( F_BAD_TYPE1_23 == st ) {
z_p.err_s = "bad type1 \"" + z_p.trim_s( sx[2] ) + "\"";
} else if ( F_BAD_TYPE2_24 == st ) {
z_p.err_s = "bad type2 \"" + z_p.trim_s( sx[3] ) + "\"";
} else if ( F_BAD_MARK_25 == st ) {
z_p.err_s = "bad mark \"" + z_p.to_c_s( z_p.at_s_c( sx[0], i ) ) + "\"";
} else if ( F_BAD_FILLER_26 == st ) {
z_p.err_s = "not numeric or < 1 filler \"" + z_p.trim_s( sx[2] ) + "\"";
}
// err2_s names the failing line: the program name indexed by prog_no_s (with 0 mapped to 9), the
// sequence padded to six digits, and the line text. Example: sequence "12" shows as "[000012]".
// Every error sets sw_err to SW_ABORT_9.
if ( F_ERROR_21 <= st ) {
if ( z_p.e2s_b( prog_no_s, "" ) ) {
z_p.err2_s = "";
} else {
i = z_p.to_int1s_i( prog_no_s );
if ( i == 0 ) {
i = 9;
}
z_p.err2_s = ( z_p.count_s_i( z_p.s_program_name_a ) <= i ? "" : z_p.at_s( z_p.s_program_name_a, i ) ) + " [" + z_p.pad_start_s( seq_s, 6, '0' ) + "] " + z_p.prog_s_n.s;
}
z_p.err3_s = "";
z_mt_p.sw_err = z_p.SW_ABORT_9;
return false;
}
// A break with st below F_ERROR_21 ends here without setting err2_s or sw_err.
return false;
}
}
