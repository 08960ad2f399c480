/*
 * Resolves one data reference string into a value string and a one-character type, for get_data_b
 * in the partial program class. The text is tried in turn as empty, a single-quoted literal, an
 * optional name[begin;length] substring spec, a number or 0X character code, an underscore keyword
 * or function call, an & comparison, a prefixed name (^, @, &, $, # or !), and finally a plain
 * name searched in the data, set and work arrays. A state value, sw_i, records how far resolution
 * got. A cascade of stages after the main block turns that state into the output, applies the
 * substring and then any @ modifier suffix. Many keywords read or update shared fields of the
 * class, such as where_and_s, order_by_s, group_by_s, cube_rollup_s, continue_s and o_into_s, so
 * the order in which references are resolved changes their results.
 */
using System;

public partial class ii_program_l {
/// <summary>
/// Resolves s1_si+s2_si into s_ni.s, with a type character in type_c_ni.c. Returns true on success.
/// On failure it returns false, usually after setting z_p.err_s or through set_data_err_b, which
/// receives only s2_si. sw_ii matters only for # names: when it is 1, a missing common name is an
/// error instead of an empty value. Many branches call get_data_b again on inner names, so nested
/// references follow the same rules.
/// </summary>
private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii) {
z_p.t_v(z_p.PR,"get_data_b(");
string s_si = s1_si+s2_si;
// Outputs are cleared first, so every early return leaves an empty value and a blank type unless a
// branch sets them.
s_ni.s = "";
type_c_ni.c = ' ';
// begin_i stays -1 when there is no [begin;length] spec, and the output stage then returns the
// value whole. length_i -1 and e_i 1 are the defaults passed to set_unicode_s when only a begin is
// given.
int begin_i = -1;
int length_i = -1;
int e_i = 1;
int i = 0;
string get_d = "";
string middle_s = "";
// j_i starts at the sentinel -5. In the & comparison syntax this means the column name is used
// whole and passed through set_alias_column_name_s.
int j_i = -5;
string p_s = "";
string q_s = "";
string r_s = "";
string s_s = "";
// An empty reference is a valid, empty value.
if (z_p.e2s_b(s_si,"")) {
s_ni.s="";
z_p.t_v(z_p.PR,"get_data_b)1");
return true;
}
// A reference wrapped in single quotes is a literal: the quotes are dropped and doubled quotes
// collapse, so 'It''s' yields It's. The length check keeps a lone quote from counting as both
// ends.
if (z_p.length(s_si) > 1 && z_p.at_s_c(s_si,0) == '\'' && z_p.at_s_c(s_si,z_p.length(s_si)-1) == '\'') {
s_ni.s = z_p.replace_s_s(z_p.substring3_s(s_si,1,z_p.length(s_si)-2),"''","'");
z_p.t_v(z_p.PR,"get_data_b)2");
return true;
}
string get_s;
// Keyword and prefix tests below compare against this trimmed upper-case copy, so references are
// case-insensitive, while literals above keep their case.
get_s = z_p.trim_s(z_p.upper_s(s_si));
int sw_i;
sw_i = 0;
ii_zz_l piece_n = new ii_zz_l();
ii_zz_l computed_n = new ii_zz_l();
ii_zz_l type_n = new ii_zz_l();
// A '[' after at least one character starts a substring spec such as NAME[3;2] or NAME[3]. The
// name part before it replaces get_s.
piece_n.i = z_p.index2c_i(s_si,'[');
if (0 < piece_n.i) {
bool ok_b = true;
// This loop is a breakable block that runs once: every path leaves by break, and ok_b carries
// failure out.
while (true) {
get_s = z_p.upper_s(z_p.trim_s(z_p.substring3_s(s_si,0,piece_n.i)));
piece_n.i++;
// If only blanks come before the bracket, the whole string is treated as a name without a
// substring spec. sw_i stays 0, so number parsing still runs.
if (z_p.e2s_b(get_s,"")) {
get_s = z_p.trim_s(z_p.upper_s(s_si));
piece_n.i = 0;
break;
}
// word_b reads the begin expression from piece_n.i up to ';' or ']', and type_n.c is then tested
// for which delimiter ended it.
if (!z_p.word_b(computed_n,piece_n,type_n,s_si,";]",1)) {
ok_b = false;
break;
}
// After a ';', characters below the space are skipped. A second ';' directly after them clears
// e_i, so NAME[3;;2] passes e_i 0 to set_unicode_s.
if (type_n.c == ';') {
while (true) {
if (z_p.length(s_si) > piece_n.i && ' ' > z_p.at_s_c(s_si,piece_n.i)) {
piece_n.i++;
} else {
break;
}
}
if (z_p.length(s_si) > piece_n.i && z_p.at_s_c(s_si,piece_n.i) == ';') {
e_i = 0;
piece_n.i++;
}
}
// compute_b evaluates the expression text and leaves the number in the compute field. A failed
// evaluation fails the whole reference.
if (!compute_b(computed_n.s)) {
ok_b = false;
break;
}
begin_i = compute;
// A begin of zero is rejected, and the error quotes the expression.
if (begin_i == 0) {
z_p.err_s = "bad (position) ("+computed_n.s+") ";
ok_b = false;
break;
}
// The length expression is read only when a ';' followed the begin, so NAME[3] keeps length_i at
// -1.
if (type_n.c == ';') {
if (!z_p.word_b(computed_n,piece_n,type_n,s_si,"]",1)) {
ok_b = false;
break;
}
if (!compute_b(computed_n.s)) {
ok_b = false;
break;
}
length_i = compute;
}
// NEXT_1 skips the number and hex tests, so a bracketed reference always resolves as a name.
sw_i = NEXT_1;
break;
}
if (!ok_b) {
z_p.t_v(z_p.PR,"get_data_b)3");
return false;
}
}
// Without a substring spec, the text is first tried as a number. The for loop is again a one-pass
// breakable block.
if (sw_i == 0) {
int b_i = 0;
for (; ; ) {
z_p.t_v(z_p.PR2,"get_data_b(/for(sw="+z_p.to_i_s(sw_i));
// A value that parses as a decimal, or failing that as a double, is returned unchanged with type
// '-'. z_p.return_b reports whether each parse succeeded, and OK_8 marks s_ni.s as already final.
z_p.to_decimal_d(s_si,'-',z_p.decimal_d(0),0);
if (z_p.return_b) {
s_ni.s = s_si;
type_c_ni.c = '-';
sw_i = OK_8;
break;
}
z_p.to_double_o(s_si,'-',0.0,0);
if (z_p.return_b) {
s_ni.s = s_si;
type_c_ni.c = '-';
sw_i = OK_8;
break;
}
get_d = z_p.upper_s(s_si);
// 0X followed by one to four hex digits becomes a single character with that code: 0X41 gives
// 4*16+1 = 65. Four digits at most keep the code within a char. Digits stop at the first non-hex
// character, so 0X4G uses only the 4. The type stays ' '.
if (z_p.starts_with_b(get_d,"0X") && 3 <= z_p.length(get_d) && 6 >= z_p.length(get_d)) {
i = 2;
while (z_p.length(get_d) > i) {
if (z_p.hex(z_p.at_s_c(get_d,i)) == -1) {
break;
}
b_i = b_i*16+z_p.hex(z_p.at_s_c(get_d,i));
i++;
}
s_ni.s = z_p.to_c_s((char)b_i);
sw_i = OK_8;
break;
}
break;
}
}
ii_data_l get = null;
// Name resolution runs when the number tests did not settle the value. It runs at most once, since
// every path ends in break or return, and leaves sw_i naming the stage that builds the result.
while (NEXT_1 >= sw_i) {
// A '@' found from index 1 onward splits off a modifier such as @LENGTH or @UPPER into middle_s,
// which is applied at the very end. A leading '@' (fixed data) is not taken as a modifier. Names
// of two characters or fewer are never split.
if (z_p.length(get_s) > 2) {
i = z_p.index3c_i(get_s,'@',1);
if (i != -1) {
middle_s = z_p.upper_s(z_p.substring2_s(get_s,i));
get_s = z_p.upper_s(z_p.substring3_s(get_s,0,i));
}
}
string key1_s;
// Underscore names are keywords. Each exact match below sets get_d and a state. With
// SET_PLUS_NULL_5 the final stages type the value '+'. The SET_NULL_6 stage clears get, so
// element-based modifiers such as @TITLE fail on those values.
if (z_p.starts_with_b(get_s,"_")) {
key1_s = get_s;
if (z_p.e2s_b(key1_s,"_")) {
get_d = " ";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_$")) {
get_d = "$";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_#")) {
get_d = "#";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_A")) {
get_d = "@";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_AND_SPACE")) {
// _AND_SPACE yields " AND(x)" when and_space_s is x, or nothing when it is empty.
get_d = !(z_p.e2s_b(and_space_s,"")) ? " AND("+and_space_s+")" : "";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_ARG")) {
get_d = arg_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_C")) {
get_d = z_mt_p.db_n.c_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CGI_INFO")) {
get_d = z_p.cgi_info_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CGI_INFO_BEGIN")) {
get_d = z_p.cgi_info_begin_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CGI_INFO_JOB")) {
get_d = z_p.cgi_info_job_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CGI_INFO_END")) {
get_d = z_p.cgi_info_end_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK_TYPE")) {
get_d = z_mt_p.db_n.CHECK_TYPE_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK1_TYPE")) {
get_d = z_mt_p.db_n.CHECK_TYPE_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1")) {
// _CHECK2_TYPE1 joins five type constants with commas, in the order CHAR, NCHAR, DECIMAL,
// DATETIME, FLOAT. INT is reached only through _CHECK2_TYPE1_INT.
get_d = z_p.CHECK2_TYPE1_CHAR_S+","+z_p.CHECK2_TYPE1_NCHAR_S+","+z_p.CHECK2_TYPE1_DECIMAL_S+","+z_p.CHECK2_TYPE1_DATETIME_S+","+z_p.CHECK2_TYPE1_FLOAT_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1_CHAR")) {
get_d = z_p.CHECK2_TYPE1_CHAR_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1_NCHAR")) {
get_d = z_p.CHECK2_TYPE1_NCHAR_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1_DECIMAL")) {
get_d = z_p.CHECK2_TYPE1_DECIMAL_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1_FLOAT")) {
get_d = z_p.CHECK2_TYPE1_FLOAT_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1_DATETIME")) {
get_d = z_p.CHECK2_TYPE1_DATETIME_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE1_INT")) {
get_d = z_p.CHECK2_TYPE1_INT_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE2_CHAR")) {
get_d = z_p.CHECK2_TYPE2_CHAR_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE2_NCHAR")) {
get_d = z_p.CHECK2_TYPE2_NCHAR_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CHECK2_TYPE2_DECIMAL")) {
get_d = z_p.CHECK2_TYPE2_DECIMAL_S;
sw_i = SET_NULL_6;
break;
} else if (z_p.e4s_b(key1_s,"_(C","_C(","_CL")) {
get_d = z_mt_p.db_n.cl_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CODE")) {
get_d = code_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_CODE39")) {
get_d = code39_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_COMPUTER")) {
// _COMPUTER is the upper-case machine name with '-' turned into '_'. _COMPUTER_NAME keeps the
// hyphens.
get_d = z_p.replace_c_s(z_p.upper_s(z_p.machine_name_s()),'-','_');
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_COMPUTER_NAME")) {
get_d = z_p.upper_s(z_p.machine_name_s());
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_COUNTER")) {
// _COUNTER reads the first entry of z_p.da_common_a and also takes its type from the first
// character of that entry's type1_s.
get_d = z_p.at_da(z_p.da_common_a,0).data_s;
type_c_ni.c = z_p.at_s_c(z_p.at_da(z_p.da_common_a,0).type1_s,0);
sw_i = SET_NULL_6;
break;
} else if (z_p.e4s_b(key1_s,"_)C","_C)","_CR")) {
get_d = z_mt_p.db_n.cr_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DATE")) {
get_d = date_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DATE_GOOD")) {
get_d = date_good_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DATETIME")) {
get_d = date_time_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DATETIME_GOOD")) {
get_d = date_time_good_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DIGIT11")) {
get_d = digit11_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DB")) {
// _DB returns the one-character code z_p.db_c, which many branches below test to choose their SQL
// spelling.
get_d = z_p.to_c_s(z_p.db_c);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DB_ERROR")) {
get_d = z_p.db_error_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DB_HEADER")) {
// For any db_c other than 'D', _DB_HEADER builds 'I', a separator, system_s, another separator,
// then the first character of real_test_s. The separator is '_' when db_c is 'I' and user_sep_s
// otherwise. With db_c 'I' and system_s ABC this gives I_ABC_ plus that character. 'D' gives the
// character alone, and 'P' lower-cases the result.
get_d = (z_p.db_c!='D' ? "I"+(z_p.db_c!='I' ? z_mt_p.db_n.user_sep_s : "_")+z_p.system_s+(z_p.db_c!='I' ? z_mt_p.db_n.user_sep_s : "_") : "")+z_p.substring3_s(z_p.real_test_s,0,1);
if (z_p.db_c=='P') {
get_d = z_p.lower_s(get_d);
}
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DB_I_ERROR")) {
get_d = z_p.db_i_error_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DB_SOFT")) {
get_d = z_p.db_soft_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DRIVES")) {
get_d = z_p.drives_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_E")) {
get_d = z_mt_p.db_n.e_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EC")) {
get_d = z_mt_p.db_n.ec_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EDIT")) {
get_d = edit_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EDIT_ERROR")) {
get_d = edit_error_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_ENVIRONMENT")) {
get_d = environment_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_ERROR")) {
get_d = z_p.err_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EXE_NAME")) {
get_d = z_p.exe_name_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EXE_OPTION")) {
get_d = z_p.exe_option_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EXE_PARAM")) {
get_d = z_p.exe_param_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_EXE_PATH")) {
get_d = z_p.exe_path_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_CHAR")) {
// The _FIND_* values and the counters below that use SET_PLUS_NULL_5 come back typed '+'.
get_d = find_char_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_CHAR_NOT")) {
get_d = find_char_not_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_CHAR_LAST")) {
get_d = find_char_last_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_CHAR_LAST_NOT")) {
get_d = find_char_last_not_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_COUNT")) {
get_d = find_count_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_REPEAT")) {
get_d = find_repeat_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_STRING")) {
get_d = find_string_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_STRING_NOT")) {
get_d = find_string_not_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_STRING_LAST")) {
get_d = find_string_last_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FIND_STRING_LAST_NOT")) {
get_d = find_string_last_not_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FOR")) {
get_d = z_mt_p.db_n.for_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FOREIGN")) {
get_d = foreign_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FOREIGN_TABLE")) {
// _FOREIGN_TABLE expands table_s through edit_b, then scans back from the end for the last '.' and
// returns only the text after it.
z_mt_p.edit_b(computed_n,table_s);
int dot_i = z_p.length(computed_n.s);
for (; dot_i > 0 && z_p.at_s_c(computed_n.s,dot_i) != '.'; dot_i--) {
}
get_d = z_p.substring2_s(computed_n.s,dot_i+1);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FROM")) {
get_d = z_mt_p.db_n.from_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_PART")) {
get_d = z_p.part_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PI")) {
get_d = "3.14159265358979";
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SETUP")) {
get_d = z_p.setup_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SPACE")) {
get_d = space_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SPACE_ERASE")) {
get_d = space_erase_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL")) {
get_d = z_p.sql_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_FILE")) {
// _SQL_FILE is job_s followed by the hour and minute strings.
get_d = z_p.job_s+z_p.hh_s+z_p.mm_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_FILE_COUNT")) {
get_d = z_p.to_i_s(file_record_cnt);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_FILE_COLUMN")) {
get_d = z_p.to_i_s(file_column_cnt);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_OLD")) {
get_d = z_p.sql_old_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FRAMEWORK")) {
get_d = z_p.to_c_s(z_p.FRAMEWORK_C);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FROM_WORK")) {
get_d = "";
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FROM_COUNT")) {
// _FROM_COUNT is the number of join texts in s_join_a, which is also the upper bound for _FROM<n>
// below.
get_d = z_p.to_i_s(z_p.count_s_i(s_join_a));
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_FROM_DUAL")) {
// _FROM_DUAL takes the database's from_dual_s template and replaces '*' with system_s plus the
// first character of real_test_s.
get_d = z_p.replace_s_s(z_mt_p.db_n.from_dual_s,"*",z_p.system_s+z_p.substring3_s(z_p.real_test_s,0,1));
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FULL_SIZE")) {
get_d = full_size_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FUNC_BEGIN")) {
get_d = z_mt_p.db_n.func_begin_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FUNC_END")) {
get_d = z_mt_p.db_n.func_end_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_FUNC_RETURNS")) {
get_d = z_mt_p.db_n.func_returns_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_HAVING")) {
get_d = having_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_HHMM")) {
get_d = z_p.hh_s+z_p.mm_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e3s_b(key1_s,"_ICHART","_IPRINT")) {
// _ICHART and _IPRINT both yield the fixed word mono.
get_d = "mono";
sw_i = SET_NULL_6;
break;
} else if (z_p.e3s_b(key1_s,"_ICHART2","_IPRINT2")) {
// _ICHART2 and _IPRINT2 build an executable path: the bin path, the six characters after '_'
// (ICHART or IPRINT), the OS code, the framework code and .EXE.
get_d = z_p.get_bin_path_s()+z_p.substring3_s(get_s,1,6)+z_p.to_c_s(z_p.os_c)+z_p.to_c_s(z_p.FRAMEWORK_C)+".EXE";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_INP_OUT")) {
get_d = z_p.inp_out_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_INSTANCE")) {
get_d = z_p.instance_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_I")) {
get_d = z_p.get_bin_path_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_IDB_L")) {
get_d = z_p.lower_s("I_"+z_p.system_s+"_"+z_p.real_test_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_IV")) {
get_d = z_p.iv_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JAN")) {
get_d = jan_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JOB")) {
get_d = z_p.job_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JOB_CGI")) {
get_d = z_p.job_cgi_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JOB_NAME")) {
get_d = z_p.job_name_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JOB_PART")) {
get_d = job_part_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JOB_PERMISSION")) {
get_d = job_permission_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_JSON")) {
// _JSON without parentheses returns the xml_json number of the last entry in xm_json_a, or 0 when
// the list is empty. _XML does the same with xm_xml_a.
get_d = (z_p.count_xm_i(xm_json_a) != 0 ? z_p.to_i_s(z_p.at_xm(xm_json_a,z_p.count_xm_i(xm_json_a)-1).xml_json) : "0");
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_PERMISSION")) {
get_d = sql_permission_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_L")) {
get_d = "{";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LANG")) {
get_d = z_p.lang_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LANG_SYSTEM")) {
get_d = z_p.lang_system_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LOCK1")) {
get_d = z_mt_p.db_n.lock1_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LOCK2")) {
get_d = z_mt_p.db_n.lock2_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LOGIN_ID")) {
get_d = login_id_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LOGIN_ID_ADMIN")) {
get_d = z_mt_p.db_n.admin_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_LOWER")) {
get_d = lower_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e4s_b(key1_s,"_M","_MM","_MX")) {
// The _M, _W and _MP-style keywords all go through _pmx_s with the keyword, a real/test part, an
// input/output part, a permission and job_part_s. The variants differ only in which parts come
// from fixed offsets in get_s and which from current settings.
get_d = _pmx_s(get_s,z_p.real_test_s,"",job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e3s_b(key1_s,"_M_REAL","_M_TEST")) {
// Here the real/test part is read from get_s. In _M_TEST it is the four characters at offset 3; in
// _MM_TEST it is the four at offset 4.
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,3,4),"",job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e3s_b(key1_s,"_MM_REAL","_MM_TEST")) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,4,4),"",job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_MENU_KIND")) {
get_d = z_p.menu_kind_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_MENU_PERMISSION")) {
get_d = z_p.menu_permission_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_MENU_SECURITY")) {
get_d = z_p.menu_security_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_N")) {
get_d = z_mt_p.db_n.n_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_NEXT")) {
get_d = next_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_NEW_LINE")) {
get_d = z_p.new_line_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_NOW_DATE")) {
get_d = z_mt_p.db_n.now_date_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_NOW0")) {
get_d = z_mt_p.db_n.now0_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_NOW8")) {
get_d = z_mt_p.db_n.now8_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_NOW17")) {
get_d = z_mt_p.db_n.now17_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O")) {
get_d = o_o_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e9s_b(key1_s,"_O_INSERT","_O_INSERT2","_O_UPDATE_ADD","_O_UPDATE_ADD2","_O_UPDATE_CHANGE","_O_UPD_CHA","_O_UPDATE_CHANGE2","_O_UPD_CHA2")) {
// These plain forms pass the keyword itself to o_insert_update_s. The parenthesised forms further
// down first store their resolved arguments in o_insert_update_sx.
get_d = o_insert_update_s(get_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_DATA")) {
get_d = z_mt_p.db_n.o_data_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_DATA_SQL")) {
get_d = z_mt_p.db_n.o_data_sql_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_DEFAULT")) {
get_d = z_mt_p.db_n.o_default_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_ELSE")) {
// _O_ELSE closes the current block with o_end_s and opens ELSE BEGIN. _O_IF_END further down joins
// o_end_s and o_end_if_s.
get_d = z_mt_p.db_n.o_end_s+"  ELSE BEGIN ";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_END")) {
get_d = z_mt_p.db_n.o_end_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_END_IF")) {
get_d = z_mt_p.db_n.o_end_if_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_EQUAL")) {
get_d = z_mt_p.db_n.o_e_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_FD")) {
get_d = z_mt_p.db_n.o_fd_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_FROM")) {
get_d = z_mt_p.db_n.o_from_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_FS")) {
get_d = z_mt_p.db_n.o_fs_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_IF")) {
get_d = z_mt_p.db_n.o_if_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_IF_END")) {
get_d = z_mt_p.db_n.o_end_s+" "+z_mt_p.db_n.o_end_if_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_IN1")) {
get_d = z_mt_p.db_n.o_in1_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_IN2")) {
get_d = z_mt_p.db_n.o_in2_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_INTO")) {
get_d = o_into_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_NEW")) {
get_d = z_mt_p.db_n.o_new_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_OLD")) {
get_d = z_mt_p.db_n.o_old_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_DECLARE")) {
get_d = z_mt_p.db_n.o_declare_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_SET")) {
get_d = z_mt_p.db_n.o_set_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_SQL")) {
get_d = o_sql_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_THEN")) {
get_d = z_mt_p.db_n.o_then_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_WD")) {
get_d = z_mt_p.db_n.o_wd_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_WHERE")) {
// _O_WHERE adds the Z_CANCEL=' ' filter to o_where_s. _O_WHERE2 returns o_where_s alone.
get_d = o_where_s+" AND Z_CANCEL=' '";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_WHERE2")) {
get_d = o_where_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_O_WS")) {
get_d = z_mt_p.db_n.o_ws_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_OBJECT_AS")) {
get_d = z_mt_p.db_n.object_as_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_OBJECT_BEGIN")) {
get_d = z_mt_p.db_n.object_begin_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_OBJECT_END")) {
get_d = z_mt_p.db_n.object_end_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_OBJECT_MAIN")) {
get_d = z_mt_p.db_n.object_main_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_ORDER_COUNT")) {
// _ORDER_COUNT uses order_count when it is nonzero, otherwise the element count of da_data_a minus
// one. Element 0 lies outside the 1..count-1 range that the numbered keywords below accept.
get_d = z_p.to_i_s(order_count != 0 ? order_count : z_p.count_da_i(da_data_a)-1);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_OS")) {
get_d = z_p.to_c_s(z_p.os_c);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_OS_DRIVE")) {
get_d = z_p.os_drive_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_OS_VERSION")) {
get_d = z_p.os_ver_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_P")) {
get_d = z_p.dir_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PASS_DAY")) {
// _PASS_DAY is the two characters at offset 6 of pass_date_s, or empty when no date is stored.
get_d = (!(z_p.e2s_b(z_mt_p.pass_date_s,"")) ? z_p.substring3_s(z_mt_p.pass_date_s,6,2) : "");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PASSWORD")) {
get_d = z_p.password_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PASSWORD64_CHECK")) {
get_d = z_p.password64_check_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PASSWORD_LINK")) {
get_d = z_p.password_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PAGE_SW")) {
get_d = z_p.page_sw_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PATH")) {
get_d = z_p.get_tmp_path_s("");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PERMISSION")) {
// The person keys refuse to answer until sw_security_b is set. They return false with a not ready
// error instead of an empty value.
if (!sw_security_b) {
z_p.err_s = "not ready ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)5");
return false;
}
get_d = z_p.person_permission_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PERSON")) {
if (!sw_security_b) {
z_p.err_s = "not ready ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)6");
return false;
}
get_d = z_p.person_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SECURITY")) {
if (!sw_security_b) {
z_p.err_s = "not ready ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)7");
return false;
}
get_d = z_p.person_security_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PERSON_NAME")) {
if (!sw_security_b) {
z_p.err_s = "not ready ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)8");
return false;
}
get_d = z_p.person_name_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PP")) {
get_d = z_p.menu_permission_s+z_p.part_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PP1")) {
get_d = z_p.menu_permission_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PP2")) {
get_d = z_p.part_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PROC")) {
get_d = z_mt_p.db_n.proc_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PROC_L")) {
get_d = z_mt_p.db_n.proc_l_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PROC_R")) {
get_d = z_mt_p.db_n.proc_r_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PROGRAM_COUNT")) {
// sql_record_cnt_ix and sql_column_cnt_ix are read by slot: 0 for _SQL_COUNT and _SQL_COLUMN, 1
// for _SQL1, 2 for _SQL2, 3 for _PROGRAM_COUNT, 4 for _SQL_SET and 5 for _SQL_REPEAT.
get_d = z_p.to_i_s(sql_record_cnt_ix[3]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_PROGRAM_NO")) {
get_d = z_p.to_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a));
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_Q")) {
get_d = "?";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_R")) {
get_d = "}";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RAND()")) {
// _RAND() wraps the database's rand_s between the cast_oracle1_s and cast_oracle2_s fragments.
get_d = z_mt_p.db_n.cast_oracle1_s+z_mt_p.db_n.rand_s+z_mt_p.db_n.cast_oracle2_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RANDOM")) {
get_d = z_mt_p.random_s(random_i);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_READ_DATA")) {
get_d = program_read_data_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_READ1_DATA")) {
// _READ1_DATA and _READ2_DATA read slots 0 and 1 of read_nx.
get_d = read_nx[0].read_data_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_READ2_DATA")) {
get_d = read_nx[1].read_data_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_REAL_TEST")) {
get_d = z_p.real_test_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_REAL_TEST_L")) {
get_d = z_p.lower_s(z_p.real_test_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE_LANG")) {
get_d = z_p.receive_lang_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE_SYSTEM")) {
get_d = z_p.receive_system_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE_JOB")) {
get_d = z_p.receive_job_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE_PERSON")) {
get_d = z_p.receive_person_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE_COMPUTER_NAME")) {
get_d = z_p.receive_computer_name_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE")) {
get_d = z_p.receive_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_RECEIVE_SW")) {
get_d = z_p.receive_sw_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_REGISTRY")) {
get_d = z_p.registry_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_REPEAT")) {
get_d = z_mt_p.db_n.repeat_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_S")) {
get_d = "#";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_PERSON_ADMIN")) {
if (!sw_security_b) {
z_p.err_s = "not ready ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)9");
return false;
}
// _PERSON_ADMIN returns person_security_s in two cases: when it is PERSON or ADMIN and the menu
// permission is ZZZZ or the person's own permission, or when it is GUEST. Otherwise the value is
// empty.
get_d = ((z_p.e3s_b(z_p.person_security_s,"PERSON","ADMIN") && z_p.e3s_b(z_p.menu_permission_s,"ZZZZ",z_p.person_permission_s)) || z_p.e2s_b(z_p.person_security_s,"GUEST")) ? z_p.person_security_s : "";
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SERVER")) {
get_d = z_p.replace_c_s(z_p.server_name_s,'-','_');
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SERVER_NAME")) {
get_d = z_p.server_name_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SET")) {
get_d = z_p.set_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SET1")) {
get_d = z_mt_p.db_n.set1_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SET2")) {
get_d = z_mt_p.db_n.set2_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SPLIT_COUNT")) {
get_d = z_p.to_i_s(z_p.split_count);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SPLIT_CHAR_COUNT")) {
get_d = z_p.to_i_s(split_char_count);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SPLIT_FORM_COUNT")) {
get_d = z_p.to_i_s(split_form_count);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_1_UPDATE")) {
get_d = z_p.to_i_s(z_p.db_record_cnt);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_CHAR")) {
get_d = "CHAR";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_CHAR_SET")) {
get_d = z_mt_p.db_n.sql_char_set_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_COUNT")) {
get_d = z_p.to_i_s(sql_record_cnt_ix[0]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_COUNT_123")) {
get_d = z_p.to_i_s(z_p.sql_count_123);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_COLUMN")) {
get_d = z_p.to_i_s(sql_column_cnt_ix[0]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_DECIMAL")) {
get_d = "DECIMAL";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_DATE")) {
get_d = "DATE";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_DATETIME")) {
get_d = z_mt_p.db_n.sql_date_time_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_FLOAT")) {
get_d = "FLOAT";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_INT")) {
get_d = "INT";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_LENGTH")) {
get_d = z_mt_p.db_n.sql_length_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_NCHAR")) {
get_d = z_mt_p.db_n.sql_nchar_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_NULL")) {
get_d = z_mt_p.db_n.sql_null_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_NVARCHAR")) {
get_d = z_mt_p.db_n.sql_nvarchar_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_REPEAT_COUNT")) {
get_d = z_p.to_i_s(sql_record_cnt_ix[5]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_REPEAT_COLUMN")) {
get_d = z_p.to_i_s(sql_column_cnt_ix[5]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_SET_COUNT")) {
get_d = z_p.to_i_s(sql_record_cnt_ix[4]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_SET_COLUMN")) {
get_d = z_p.to_i_s(sql_column_cnt_ix[4]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL_VARCHAR")) {
get_d = z_mt_p.db_n.sql_varchar_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SQL1_COUNT")) {
get_d = z_p.to_i_s(sql_record_cnt_ix[1]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL1_COLUMN")) {
get_d = z_p.to_i_s(sql_column_cnt_ix[1]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL2_COUNT")) {
get_d = z_p.to_i_s(sql_record_cnt_ix[2]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_SQL2_COLUMN")) {
get_d = z_p.to_i_s(sql_column_cnt_ix[2]);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_START")) {
get_d = z_p.at_da(da_data_a,0).data_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_STRING_0_9")) {
get_d = "0123456789";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_STRING_A_Z")) {
get_d = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SUBSTR")) {
get_d = z_mt_p.db_n.substr_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SYSTEM")) {
get_d = z_p.system_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SYSTEM_L")) {
get_d = z_p.lower_s(z_p.system_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_SYSTEM_NAME")) {
get_d = z_p.system_name_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_T")) {
get_d = table_alias_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TABLE")) {
// _TABLE fails through set_data_err_b when no table is set. Otherwise it returns table_s expanded
// by edit_b.
if (z_p.e2s_b(table_s,"")) {
z_p.t_v(z_p.PR,"get_data_b)10");
return set_data_err_b(s2_si);
}
z_mt_p.edit_b(computed_n,table_s);
get_d = computed_n.s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TIMEOUT_CONNECT")) {
get_d = z_p.to_i_s(z_p.timeout_connect);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_TIMEOUT_SQL")) {
get_d = z_p.to_i_s(z_p.timeout_sql);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_TMP")) {
get_d = z_p.get_tmp_path_s(z_p.dir_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TODAY")) {
get_d = z_mt_p.sql_n.sql_date_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TODAY_CLIENT")) {
// The _CLIENT forms read the local clock through date_time_s: the first 8 characters for the date,
// the first 17 for date and time. _TODAY and _TODAY_TIME come from sql_n instead.
get_d = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(),0),0,8);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TODAY_TIME")) {
get_d = z_mt_p.sql_n.sql_time_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TODAY_TIME_CLIENT")) {
get_d = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(),0),0,17);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_TRIM")) {
get_d = z_p.trim_trim_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_UPPER")) {
get_d = upper_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_URL")) {
get_d = url_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_URL_DECODE")) {
get_d = url_decode_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_URL_ENCODE")) {
get_d = url_encode_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_USER")) {
get_d = z_p.user_name_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_USER_DOMAIN")) {
get_d = Environment.UserDomainName;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_UTF8_GET")) {
get_d = z_p.to1_i_s(z_mt_p.db_n.utf8_get);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_UTF8_SET")) {
get_d = z_p.to1_i_s(z_mt_p.db_n.utf8_set);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_VARIABLE")) {
get_d = variable_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_VERSION1")) {
get_d = z_p.to_i_s(z_p.version_n.VERSION1);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_VERSION2")) {
get_d = z_p.to_i_s(z_p.version_n.VERSION2);
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e4s_b(key1_s,"_W","_WW","_WX")) {
get_d = _pmx_s(get_s,z_p.real_test_s,z_p.inp_out_s,job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e5s_b(key1_s,"_W_I","_W_INP","_W_O","_W_OUT")) {
// These variants read one character at offset 3 as the input/output part, so _W_INP and _W_I both
// give I.
get_d = _pmx_s(get_s,z_p.real_test_s,z_p.substring3_s(get_s,3,1),job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e3s_b(key1_s,"_W_REAL","_W_TEST")) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,3,4),z_p.inp_out_s,job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e9s_b(key1_s,"_W_REAL_I","_W_REAL_INP","_W_REAL_O","_W_REAL_OUT","_W_TEST_I","_W_TEST_INP","_W_TEST_O","_W_TEST_OUT")) {
// For the combined forms, in _W_TEST_INP the real/test part is the four characters at offset 3
// (TEST) and the input/output part is the character at offset 8 (I). The _WW forms shift both
// offsets by one.
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,3,4),z_p.substring3_s(get_s,8,1),job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e5s_b(key1_s,"_WW_I","_WW_INP","_WW_O","_WW_OUT")) {
get_d = _pmx_s(get_s,z_p.real_test_s,z_p.substring3_s(get_s,4,1),job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e3s_b(key1_s,"_WW_REAL","_WW_TEST")) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,4,4),z_p.inp_out_s,job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e9s_b(key1_s,"_WW_REAL_I","_WW_REAL_INP","_WW_REAL_O","_WW_REAL_OUT","_WW_TEST_I","_WW_TEST_INP","_WW_TEST_O","_WW_TEST_OUT")) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,4,4),z_p.substring3_s(get_s,9,1),job_permission_s,job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_WHERE_AND")) {
// _WHERE_AND returns the current connector and then switches it to AND. The first use after
// _WHERE## yields WHERE and later uses yield AND. _WHERE<n> reads and moves the same field.
get_d = where_and_s;
where_and_s = "AND";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_WINDOW")) {
get_d = z_mt_p.window_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_DRIVE_FREE")) {
get_d = drive_free_s;
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_DRIVE_TYPE")) {
get_d = drive_type_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_WMI")) {
get_d = wmi_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_WORK")) {
get_d = z_mt_p.work_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_WORK_TABLE")) {
get_d = z_mt_p.work_table_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_X")) {
get_d = z_p.x_s;
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_XML")) {
get_d = (z_p.count_xm_i(xm_xml_a) != 0 ? z_p.to_i_s(z_p.at_xm(xm_xml_a,z_p.count_xm_i(xm_xml_a)-1).xml_json) : "0");
sw_i = SET_PLUS_NULL_5;
break;
} else if (z_p.e2s_b(key1_s,"_YEN")) {
get_d = "\\";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_ALL_NAME")) {
// _Z_ALL_NAME and _Z_ALL_NAME_VALUE call z_all_name_s with an empty argument or a single quote.
get_d = z_mt_p.z_all_name_s("");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_ALL_NAME_VALUE")) {
get_d = z_mt_p.z_all_name_s("'");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_CREATE")) {
get_d = z_mt_p.z_create_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_INSERT_NAME")) {
get_d = z_mt_p.z_insert_name_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_INSERT_VALUE")) {
get_d = z_mt_p.z_insert_value_s();
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_UPDATE_ADD")) {
// The _Z_UPDATE_* keywords call z_update_s with ADD, CANCEL or CHANGE as the mode.
get_d = z_mt_p.z_update_s("ADD","","");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_UPDATE_CANCEL")) {
get_d = z_mt_p.z_update_s("CANCEL","","");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_Z_UPDATE_CHANGE")) {
get_d = z_mt_p.z_update_s("CHANGE","","");
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_(SUBSTR")) {
// _(SUBSTR and _)SUBSTR give the opening and closing halves of a substring call, so that text
// written between them becomes its argument list.
get_d = z_mt_p.db_n.substr_s+"(";
sw_i = SET_NULL_6;
break;
} else if (z_p.e2s_b(key1_s,"_)SUBSTR")) {
get_d = ")";
sw_i = SET_NULL_6;
break;
}
// No fixed keyword matched. The name may be a table-driven SQL function. Its name is looked up in
// s_k_a, and s_s1_a, s_s2_a, i_oracle_a and i_cnt_a at the same index give its prefix, suffix,
// cast flag and minimum argument count.
string ary1_s = "";
string ary2_s = "";
int ary2_i = -1;
int num_i = 1;
int tag1_i = 0;
int one_i = 0;
int tag2_i = 0;
// The search for '(' starts at index 2, so in _ABS(X) the function name is the text between index
// 1 and the parenthesis, ABS.
int paren_i = z_p.index3c_i(get_s,'(',2);
if (paren_i == -1) {
// _(NAME and _)NAME without parentheses ask for only the opening or the closing text of table
// function NAME. num_i 2 skips both leading characters.
if (z_p.starts_with_b(get_s,"_(") || z_p.starts_with_b(get_s,"_)")) {
num_i = 2;
paren_i = z_p.length(get_s);
}
}
if (paren_i != -1) {
ary2_i = z_p.index2as_i(z_mt_p.db_n.s_k_a,z_p.substring3_s(get_s,num_i,paren_i-num_i));
}
if (ary2_i != -1) {
ary1_s = z_p.at_s(z_mt_p.db_n.s_s1_a,ary2_i);
ary2_s = z_p.at_s(z_mt_p.db_n.s_s2_a,ary2_i);
// With neither prefix nor suffix in the table, the key itself is the prefix. An empty suffix then
// makes the prefix end in '(' and the suffix ')', so a bare entry ABS emits ABS( and ).
if (z_p.e2s_b(ary1_s+ary2_s,"")) {
ary1_s = z_p.at_s(z_mt_p.db_n.s_k_a,ary2_i);
}
if (z_p.e2s_b(ary2_s,"")) {
ary1_s = ary1_s+"(";
ary2_s = ")";
}
// A flag of 1 in i_oracle_a wraps the call in the cast fragments.
if (z_p.at_i(z_mt_p.db_n.i_oracle_a,ary2_i) == 1) {
ary1_s = z_mt_p.db_n.cast_oracle1_s+ary1_s;
ary2_s = ary2_s+z_mt_p.db_n.cast_oracle2_s;
}
if (num_i == 2) {
if (z_p.starts_with_b(get_s,"_(")) {
get_d = ary1_s;
sw_i = SET_NULL_6;
break;
}
get_d = ary2_s;
sw_i = SET_NULL_6;
break;
}
}
// A name ending in ')' is a call. couined_i is set to the index just after its '(', for example 8
// for _CONCAT(. once_i is the minimum argument count or a negative rewrite mode. count_ii picks
// _CONTINUE (-1) or a date mode. tag1_i picks XML (1) or JSON (2), and tag2_i lower (1) or proper
// (2) case for node names. one_i marks the _XML2 and _JSON2 forms, sw_aa_i the insert/update
// forms, and func_i the pass-through fallback.
if (z_p.ends_with_b(get_s,")")) {
int couined_i = 0;
int count_ii = 0;
int once_i = 1;
int func_i = 0;
int sw_aa_i = 0;
if (ary2_i != -1) {
couined_i = paren_i+1;
once_i = z_p.at_i(z_mt_p.db_n.i_cnt_a,ary2_i);
} else if (z_p.starts_with_b(get_s,"_CONCAT(")) {
couined_i = 8;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_CONTINUE(")) {
couined_i = 10;
count_ii = -1;
} else if (z_p.starts_with_b(get_s,"_DATE(")) {
couined_i = 6;
count_ii = 1;
} else if (z_p.starts_with_b(get_s,"_DAY_CHAR(")) {
couined_i = 10;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_DAY_DATE(")) {
couined_i = 10;
once_i = 2;
count_ii = 1;
} else if (z_p.starts_with_b(get_s,"_DIV(")) {
couined_i = 5;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_FIND(")) {
couined_i = 6;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_FUNC(")) {
couined_i = 6;
} else if (z_p.starts_with_b(get_s,"_JSON(")) {
couined_i = 6;
tag1_i = 2;
} else if (z_p.starts_with_b(get_s,"_JSON_L(")) {
couined_i = 8;
tag1_i = 2;
tag2_i = 1;
} else if (z_p.starts_with_b(get_s,"_JSON_P(")) {
couined_i = 8;
tag1_i = 2;
tag2_i = 2;
} else if (z_p.starts_with_b(get_s,"_JSON2(")) {
couined_i = 7;
tag1_i = 2;
one_i = 1;
} else if (z_p.starts_with_b(get_s,"_JSON2_L(")) {
couined_i = 9;
tag1_i = 2;
one_i = 1;
tag2_i = 1;
} else if (z_p.starts_with_b(get_s,"_JSON2_P(")) {
couined_i = 9;
tag1_i = 2;
one_i = 1;
tag2_i = 2;
} else if (z_p.starts_with_b(get_s,"_INPUT(")) {
couined_i = 7;
once_i = 3;
} else if (z_p.starts_with_b(get_s,"_L(")) {
couined_i = 3;
} else if (z_p.starts_with_b(get_s,"_MOD(")) {
couined_i = 5;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_O_IF(")) {
// Negative once_i values select the qualified-name rewrite below: -1 for _O_IF, -2 for _O_SET, -5
// for _O_SQL.
couined_i = 6;
once_i = -1;
} else if (z_p.starts_with_b(get_s,"_O_INSERT(")) {
couined_i = 10;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_INSERT2(")) {
couined_i = 11;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_INTO(")) {
couined_i = 8;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_O_SET(")) {
couined_i = 7;
once_i = -2;
} else if (z_p.starts_with_b(get_s,"_O_SQL(")) {
couined_i = 7;
once_i = -5;
} else if (z_p.starts_with_b(get_s,"_O_UPDATE_ADD(")) {
couined_i = 14;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_UPDATE_ADD2(")) {
couined_i = 15;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_UPDATE_CHANGE(")) {
couined_i = 17;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_UPD_CHA(")) {
couined_i = 11;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_UPDATE_CHANGE2(")) {
couined_i = 18;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_O_UPD_CHA2(")) {
couined_i = 12;
once_i = 1;
sw_aa_i = 1;
} else if (z_p.starts_with_b(get_s,"_P(")) {
couined_i = 3;
} else if (z_p.starts_with_b(get_s,"_R(")) {
couined_i = 3;
once_i = 3;
} else if (z_p.starts_with_b(get_s,"_REPEAT(")) {
couined_i = 8;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_ROUNDUP(")) {
couined_i = 9;
once_i = 2;
} else if (z_p.starts_with_b(get_s,"_SUBSTR(")) {
couined_i = 8;
once_i = 3;
} else if (z_p.starts_with_b(get_s,"_WEEK_CHAR(")) {
couined_i = 11;
} else if (z_p.starts_with_b(get_s,"_WEEK_DATE(")) {
couined_i = 11;
count_ii = 1;
} else if (z_p.starts_with_b(get_s,"_XML(")) {
couined_i = 5;
tag1_i = 1;
} else if (z_p.starts_with_b(get_s,"_XML_L(")) {
couined_i = 7;
tag1_i = 1;
tag2_i = 1;
} else if (z_p.starts_with_b(get_s,"_XML_P(")) {
couined_i = 7;
tag1_i = 1;
tag2_i = 2;
} else if (z_p.starts_with_b(get_s,"_XML2(")) {
couined_i = 6;
tag1_i = 1;
one_i = 1;
} else if (z_p.starts_with_b(get_s,"_XML2_L(")) {
couined_i = 8;
tag1_i = 1;
one_i = 1;
tag2_i = 1;
} else if (z_p.starts_with_b(get_s,"_XML2_P(")) {
couined_i = 8;
tag1_i = 1;
one_i = 1;
tag2_i = 2;
} else if ((couined_i = z_p.index2c_i(get_s,'(')+1) != -1) {
func_i = 1;
} else {
couined_i = -1;
}
if (-1 < couined_i) {
string aa_s;
// aa_s is the text between that '(' and the final ')'.
aa_s = z_p.substring3_s(get_s,couined_i,z_p.length(get_s)-couined_i-1);
// _L( and _P( are handled before the text is split at ';', so their whole argument is
// case-converted as one string. _R( shares couined_i 3 and goes on to the replace below. Because
// get_s is upper case, _P(ABC) gives Abc.
if (func_i == 0 && couined_i == 3) {
if (z_p.starts_with_b(get_s,"_L(")) {
get_d = z_p.lower_s(aa_s);
sw_i = SET_NULL_6;
break;
}
if (z_p.starts_with_b(get_s,"_P(")) {
get_d = z_p.upper_s(z_p.substring3_s(aa_s,0,1))+z_p.lower_s(z_p.substring2_s(aa_s,1));
sw_i = SET_NULL_6;
break;
}
}
// An argument that is one bare name in parentheses, with no ';' or space, is resolved by a nested
// get_data_b call. An empty result becomes 0 when the nested type is '+' or '-', and a single
// space otherwise.
if (z_p.starts_with_b(aa_s,"(") && z_p.ends_with_b(aa_s,")") && -1 == z_p.index2c_i(aa_s,';') && -1 == z_p.index2c_i(aa_s,' ')) {
ii_zz_l get_piece_n;
ii_zz_l get_type_n;
get_piece_n = new ii_zz_l();
get_type_n = new ii_zz_l();
if (get_data_b(get_piece_n,get_type_n,z_p.substring3_s(aa_s,1,z_p.length(aa_s)-2))) {
aa_s = get_piece_n.s;
if (z_p.e2s_b(aa_s,"")) {
if (z_p.e3c_b(get_type_n.c,'+','-')) {
aa_s = "0";
} else {
aa_s = " ";
}
}
} else {
z_p.err_s = "not found (data name) "+aa_s+" ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)11");
return false;
}
}
// _CONTINUE appends its argument to continue_s and yields nothing. The next other call gets
// continue_s prepended to its argument text and clears it, so one argument text can be assembled
// over several references.
if (count_ii == -1) {
continue_s = continue_s+aa_s;
get_d = "";
sw_i = SET_NULL_6;
break;
}
aa_s = continue_s+aa_s;
continue_s = "";
// The _O_IF, _O_SET and _O_SQL modes rewrite qualified names in the argument text. C., F. and W.
// count when they stand at the start or after a character of delimit_s. F. becomes o_fd_s (o_fs_s
// for _O_SQL), W. becomes o_wd_s (o_ws_s for _O_SQL), and C. just drops its letter.
if (once_i < 0) {
string aa_ss = "";
string out_s = "";
string head_s = "";
string delimit_s;
delimit_s = " ()+-*/%=<>!,;:";
int q_i;
q_i = 0;
int find_aa_i;
find_aa_i = 0;
// _O_SQL restarts the o_sql_s accumulator. _O_SET first turns (=) into o_from_s.
if (once_i == -5) {
o_sql_s = "";
}
if (once_i == -2) {
aa_s = z_p.replace_s_s(aa_s,"(=)",z_mt_p.db_n.o_from_s);
}
// Scanning starts at index 1 because a qualifier needs one letter before its dot. q_i marks the
// first character not yet copied to out_s, and aa_ss remembers the last name seen after a dot.
for (int sql_i = 1; sql_i < z_p.length(aa_s); sql_i++) {
if (z_p.at_s_c(aa_s,sql_i) == '.') {
find_aa_i = 0;
head_s = "";
if (z_p.e4c_b(z_p.to_upper_c(z_p.at_s_c(aa_s,sql_i-1)),'C','F','W')) {
if (sql_i == 1 || -1 != z_p.index2c_i(delimit_s,z_p.at_s_c(aa_s,sql_i-2))) {
find_aa_i = 1;
if (z_p.to_upper_c(z_p.at_s_c(aa_s,sql_i-1)) == 'F') {
head_s = once_i <= -5 ? z_mt_p.db_n.o_fs_s : z_mt_p.db_n.o_fd_s;
} else if (z_p.to_upper_c(z_p.at_s_c(aa_s,sql_i-1)) == 'W') {
head_s = once_i <= -5 ? z_mt_p.db_n.o_ws_s : z_mt_p.db_n.o_wd_s;
}
} else {
continue;
}
} else {
continue;
}
// Text up to the qualifier letter is copied, then the replacement prefix. The name after the dot
// stays in aa_s and is copied later.
out_s = out_s+z_p.substring3_s(aa_s,q_i,sql_i-find_aa_i-q_i)+head_s;
q_i = sql_i+1;
// A qualifier followed directly by a delimiter or by the end of the text repeats the last name: in
// _O_SET, F.X=C. becomes o_fd_s + X=X. Otherwise the name up to the next delimiter is remembered
// in aa_ss.
if (sql_i+1 == z_p.length(aa_s) || -1 != z_p.index2c_i(delimit_s,z_p.at_s_c(aa_s,sql_i+1))) {
out_s = out_s+aa_ss;
} else {
int end_i = q_i;
for (; end_i < z_p.length(aa_s); end_i++) {
if (-1 != z_p.index2c_i(delimit_s,z_p.at_s_c(aa_s,end_i))) {
break;
}
}
aa_ss = z_p.substring3_s(aa_s,q_i,end_i-q_i);
}
}
}
// A full trace for _O_SET(F.A=W.A): out_s becomes o_fd_s + A= + o_wd_s + A, and the result is
// o_set_s, that text and a ';'.
out_s = out_s+z_p.substring2_s(aa_s,q_i);
// _O_IF wraps the text in o_if_s, o_then_s and BEGIN. _O_SQL returns the text and also appends it
// to o_sql_s after a space.
if (once_i == -1) {
get_d = z_mt_p.db_n.o_if_s+out_s+z_mt_p.db_n.o_then_s+" BEGIN";
} else if (once_i == -2) {
get_d = z_mt_p.db_n.o_set_s+out_s+";";
} else {
get_d = out_s;
o_sql_s = o_sql_s+" "+out_s;
}
sw_i = SET_NULL_6;
break;
}
string[] back_s;
// Remaining calls take ';'-separated arguments, and back_i is their count.
back_s = z_p.split_sx(aa_s,';');
int back_i;
back_i = z_p.count_sx_i(back_s);
// In the XML and JSON builders, each argument is a data name resolved by a nested get_data_b call,
// and the text after its first '.' becomes the node name. _XML_L(A.ITEM;A.ID) with values x and 5
// builds <item id="5">x</item>. _JSON_P(A.NAME;A.AGE) with Bob and a '+' typed 3 builds
// {"Name":"Bob","Age":3}.
if (tag1_i != 0) {
int front_i;
int json_i;
int kind_i;
int js_i;
front_i = 1;
json_i = 2;
kind_i = 1;
js_i = 2;
get_d = "";
ii_zz_l item_n;
item_n = new ii_zz_l();
ii_zz_l item_type_n;
item_type_n = new ii_zz_l();
string tag_s;
tag_s = "";
string tag_value_s;
tag_value_s = "";
string extra_s;
extra_s = "";
// For JSON, the opening brace goes before the first member and the closing brace after the last.
// For XML both start empty.
if (json_i == tag1_i) {
tag_s = "{";
tag_value_s = "}";
}
for (int item_i = 0; item_i < back_i; item_i++) {
if (!get_data_b(item_n,item_type_n,back_s[item_i],0)) {
z_p.err_s = "not found (data name) "+back_s[item_i]+" ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)12");
return false;
}
string node_s;
// Without a '.', index -1 plus one makes the whole argument the node name.
node_s = z_p.substring2_s(back_s[item_i],z_p.index2c_i(back_s[item_i],'.')+1);
// tag2_i 1 lower-cases the whole node name. tag2_i 2 keeps the first character and lower-cases the
// rest; that first character is upper case because get_s was upper-cased.
if (kind_i == tag2_i) {
node_s = z_p.lower_s(node_s);
} else if (js_i == tag2_i) {
node_s = z_p.substring3_s(node_s,0,1)+z_p.lower_s(z_p.substring2_s(node_s,1));
}
// The 2 forms (one_i 1) skip escaping, so a value that is already JSON or XML text goes in as is.
// Otherwise JSON escapes backslash, double quote and slash, and XML escapes &, < and >.
if (one_i == 0) {
if (json_i == tag1_i) {
item_n.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(item_n.s,"\\","\\\\"),"\"","\\\""),"/","\\/");
} else {
item_n.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(item_n.s,"&","&amp;"),"<","&lt;"),">","&gt;");
// The first XML item becomes element text, where a double quote may stay. Later items are
// attributes, so theirs become &quot;.
if (item_i != 0) {
item_n.s = z_p.replace_s_s(item_n.s,"\"","&quot;");
}
}
}
extra_s = "";
// Quotes go around every XML value, and around JSON values whose type is not '+', '-' or 'E'. In
// the JSON 2 forms, a non-empty value starting with { and ending with } is left unquoted as a
// nested object.
if (front_i == tag1_i || (json_i == tag1_i && !z_p.e4c_b(item_type_n.c,'+','-','E'))) {
if (one_i == 0 || front_i == tag1_i || z_p.length(item_n.s) == 0 || !z_p.e2s_b(z_p.substring3_s(item_n.s,0,1),"{") || !z_p.e2s_b(z_p.substring3_s(item_n.s,z_p.length(item_n.s)-1,1),"}")) {
extra_s = "\"";
}
}
// The first XML item opens the element with its node name and saves the content and closing tag in
// tag_value_s for the end. Every later item is written as an attribute or a JSON member.
if (item_i == 0 && front_i == tag1_i) {
get_d = get_d+"<"+node_s;
tag_value_s = ">"+item_n.s+"</"+node_s+">";
} else {
get_d = get_d+tag_s+(front_i != tag1_i ? "\"" : " ")+node_s+(front_i != tag1_i ? "\":" : "=")+extra_s+item_n.s+extra_s;
}
// After the first member, the JSON separator becomes a comma.
if (json_i == tag1_i) {
tag_s = ",";
}
}
get_d = get_d+tag_value_s;
sw_i = SET_NULL_6;
break;
}
// A call with fewer arguments than once_i fails and names both counts. For example, _SUBSTR with
// two arguments reports 2<3.
if (back_i < once_i) {
z_p.err_s = "under (parameter count) ("+z_p.to_i_s(back_i)+"<"+z_p.to_i_s(once_i)+")("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)13");
return false;
}
string[] work_s;
work_s = new string[back_i];
for (int work_i = 0; work_i < back_i; work_i++) {
back_s[work_i] = z_p.trim_s(back_s[work_i]);
// An argument in parentheses is the value of the named data. One in double quotes is that value
// written as an SQL string literal through sql_string_s, and an empty literal '' is widened to '
// '. Anything else is used as written.
if ((z_p.starts_with_b(back_s[work_i],"(") && z_p.ends_with_b(back_s[work_i],")")) || (z_p.starts_with_b(back_s[work_i],"\"") && z_p.ends_with_b(back_s[work_i],"\""))) {
ii_zz_l work_piece_n;
ii_zz_l work_type_n;
work_piece_n = new ii_zz_l();
work_type_n = new ii_zz_l();
bool work_b;
work_b = get_data_b(work_piece_n,work_type_n,z_p.substring3_s(back_s[work_i],1,z_p.length(back_s[work_i])-2));
string work_ss;
work_ss = work_piece_n.s;
if (work_b) {
work_s[work_i] = work_ss;
} else {
z_p.err_s = "not found (data name) "+back_s[work_i]+" ("+get_s+")";
z_p.t_v(z_p.PR,"get_data_b)14");
return false;
}
if (z_p.starts_with_b(back_s[work_i],"\"") && z_p.ends_with_b(back_s[work_i],"\"")) {
work_s[work_i] = "'"+z_mt_p.sql_string_s(work_s[work_i])+"'";
}
if (z_p.e2s_b(work_s[work_i],"''")) {
work_s[work_i] = "' '";
}
} else {
work_s[work_i] = back_s[work_i];
}
// An argument starting with '.' gets table_alias_s in front, so .QTY refers to the current alias.
// _R( keeps such arguments as written.
if (!z_p.starts_with_b(get_s,"_R(") && z_p.starts_with_b(work_s[work_i],".")) {
work_s[work_i] = table_alias_s+work_s[work_i];
}
}
// Insert and update calls hand all resolved arguments to o_insert_update_s through
// o_insert_update_sx. They pass the name without its '(', such as _O_INSERT.
if (sw_aa_i != 0) {
o_insert_update_sx = work_s;
get_d = o_insert_update_s(z_p.substring3_s(get_s,0,couined_i-1));
sw_i = SET_NULL_6;
break;
}
// Pass-through fallback: _FOO(A;B) has couined_i 5, so the head is FOO( and the result is
// FOO(A,B).
if (func_i == 1) {
get_d = z_p.substring3_s(get_s,1,couined_i-1)+work_s[0];
for (int arg_i = 1; arg_i < back_i; arg_i++) {
get_d = get_d+","+work_s[arg_i];
}
get_d = get_d+")";
sw_i = SET_NULL_6;
break;
}
if (ary2_i != -1) {
// For _ATAN2, the two arguments are swapped when db_c is 'I'. This branch then reaches the shared
// SET_NULL_6 exit at the end of the call handling.
if (z_p.starts_with_b(get_s,"_ATAN2")) {
get_d = ary1_s+work_s[(z_p.db_c != 'I' ? 0 : 1)]+","+work_s[(z_p.db_c != 'I' ? 1 : 0)]+ary2_s;
} else {
get_d = ary1_s+work_s[0];
for (int arg_i = 1; arg_i < back_i; arg_i++) {
get_d = get_d+","+work_s[arg_i];
}
get_d = get_d+ary2_s;
sw_i = SET_NULL_6;
break;
}
} else if (couined_i == 3) {
// _R(text;old;new) replaces old with new in text.
get_d = z_p.replace_s_s(work_s[0],work_s[1],work_s[2]);
} else if (couined_i == 5) {
if (z_p.starts_with_b(get_s,"_DIV(")) {
// _DIV and _MOD place their two arguments inside the database's div or mod fragments.
get_d = z_mt_p.db_n.div1_s+work_s[0]+"/"+work_s[1]+z_mt_p.db_n.div2_s;
} else {
get_d = z_mt_p.db_n.mod1_s+work_s[0]+z_mt_p.db_n.mod2_s+work_s[1]+z_mt_p.db_n.mod3_s;
}
} else if (couined_i == 6) {
// couined_i 6 here covers _FUNC, _FIND and _DATE. _FUNC(NAME;A;B) gives NAME(A,B). _FIND puts its
// two arguments between find1_s, find2_s and find3_s, in swapped order for db_c 'D', 'M' and 'P'.
if (count_ii == 0) {
if (once_i == 1) {
get_d = work_s[0]+"(";
for (int arg_i = 1; arg_i < back_i; arg_i++) {
get_d = get_d+(arg_i != 1 ? "," : "")+work_s[arg_i];
}
get_d = get_d+")";
} else {
get_d = z_mt_p.db_n.find1_s+(z_p.e4c_b(z_p.db_c,'D','M','P') ? work_s[1] : work_s[0])+z_mt_p.db_n.find2_s+(!z_p.e4c_b(z_p.db_c,'D','M','P') ? work_s[1] : work_s[0])+z_mt_p.db_n.find3_s;
}
} else {
// _DATE passes its first argument to func_date_s with mode 0.
get_d = func_date_s(work_s[0],0);
}
} else if (couined_i == 7) {
// _INPUT(name;size;label) builds an HTML text input. It writes the label first, then the
// lower-case name and the current value of #name, HTML-encoded. size is used for both size and
// maxlength.
get_d = work_s[2]+" <input type=\"text\" name=\""+z_p.lower_s(work_s[0])+"\" value=\""+System.Net.WebUtility.HtmlEncode(get_data_s("#"+work_s[0]))+"\" size=\""+work_s[1]+"\" maxlength=\""+work_s[1]+"\">";
} else if (couined_i == 8) {
if (z_p.starts_with_b(get_s,"_REPEAT(")) {
// _REPEAT(x;n): db_c 'O' builds RPAD(x,LENGTH(x)*n,x). 'M' uses REPLICATE and the others use
// REPEAT, each followed by z_p.DUMMY_S and (x,n).
get_d = (z_p.db_c != 'O' ? (z_p.db_c != 'M' ? "REPEAT" : "REPLICATE")+z_p.DUMMY_S : "RPAD")+"("+(z_p.db_c == 'O' ? work_s[0]+",LENGTH("+work_s[0]+")*"+work_s[1]+"," : "")+work_s[0]+(z_p.db_c != 'O' ? ","+work_s[1] : "")+")";
} else if (once_i == 3) {
// _SUBSTR(x;from;for) puts the database's substr_s, from_s and for_s words around its three
// arguments.
get_d = z_mt_p.db_n.substr_s+"("+work_s[0]+z_mt_p.db_n.from_s+work_s[1]+z_mt_p.db_n.for_s+work_s[2]+")";
} else if (z_p.starts_with_b(get_s,"_CONCAT(")) {
// _CONCAT joins all arguments with c_s, between cl_s and cr_s.
get_d = z_mt_p.db_n.cl_s+work_s[0];
for (int arg_i = 1; arg_i < back_i; arg_i++) {
get_d = get_d+z_mt_p.db_n.c_s+work_s[arg_i];
}
get_d = get_d+z_mt_p.db_n.cr_s;
} else {
// _O_INTO(target;value;...) takes its arguments in pairs. A W. or F. prefix on a target picks
// o_ws_s or o_fs_s as its qualifier and is removed; W. is the default. An empty or missing value
// falls back to the target name.
o_into_s = "";
get_d = "";
string into_table_s;
for (int arg_i = 0; arg_i < back_i; arg_i += 2) {
into_table_s = z_mt_p.db_n.o_ws_s;
if (z_p.starts_with_b(z_p.upper_s(work_s[arg_i]),"W.")) {
work_s[arg_i] = z_p.substring2_s(work_s[arg_i],2);
} else if (z_p.starts_with_b(z_p.upper_s(work_s[arg_i]),"F.")) {
work_s[arg_i] = z_p.substring2_s(work_s[arg_i],2);
into_table_s = z_mt_p.db_n.o_fs_s;
}
// For db_c 'M', each pair becomes qualifier+target=value. For any other db_c only the values are
// listed, and the targets are gathered into an INTO list in o_into_s. For _O_INTO(W.A;X;F.B;Y)
// that gives X,Y and INTO o_ws_s+A,o_fs_s+B.
get_d = get_d+(!z_p.e2s_b(get_d,"") ? "," : "")+(z_p.db_c != 'M' ? "" : into_table_s+work_s[arg_i]+"=")+(arg_i+1 < back_i && !z_p.e2s_b(work_s[arg_i+1],"") ? work_s[arg_i+1] : work_s[arg_i]);
if (z_p.db_c != 'M') {
o_into_s = o_into_s+(!z_p.e2s_b(o_into_s,"") ? "," : "INTO ")+into_table_s+work_s[arg_i];
}
}
// Except for 'D' and 'M', the INTO list is appended at once and cleared. For 'D' it is kept, and
// the _O_INTO keyword can emit it later.
if (z_p.db_c != 'D' && z_p.db_c != 'M') {
get_d = get_d+" "+o_into_s;
o_into_s = "";
}
}
} else if (couined_i == 9) {
// _ROUNDUP(x;n) rounds up to n decimals with ceil_s, or to tens, hundreds and so on when n is
// negative. 123.456 with n 1 gives ceil(1234.56)/10 = 123.5, and with n -1 it gives
// ceil(12.3456)*10 = 130.
get_d = "CASE WHEN "+work_s[1]+"<0 THEN "+z_mt_p.db_n.ceil_s+"(("+work_s[0]+")/POWER(10,0-("+work_s[1]+")))*POWER(10,0-("+work_s[1]+")) ELSE "+z_mt_p.db_n.ceil_s+"(("+work_s[0]+")*POWER(10,"+work_s[1]+"))/POWER(10,"+work_s[1]+") END";
} else if (couined_i == 10) {
// _DAY_CHAR and _DAY_DATE place the second argument and the date expression of the first between
// day1_s, day2_s and day3_s, in swapped order for db_c 'D' and 'M'. count_ii 1 marks the DATE form
// for func_date_s.
get_d = z_mt_p.db_n.day1_s+(z_p.e3c_b(z_p.db_c,'D','M') ? work_s[1] : func_date_s(work_s[0],count_ii))+z_mt_p.db_n.day2_s+(!z_p.e3c_b(z_p.db_c,'D','M') ? work_s[1] : func_date_s(work_s[0],count_ii))+z_mt_p.db_n.day3_s;
} else {
// This last branch serves _WEEK_CHAR and _WEEK_DATE, wrapped in week1_s and week2_s.
get_d = z_mt_p.db_n.week1_s+func_date_s(work_s[0],count_ii)+z_mt_p.db_n.week2_s;
}
sw_i = SET_NULL_6;
break;
}
}
i = 1;
if (0 < z_p.index2c_i(get_s,'&')) {
string cur1_s;
cur1_s = "";
j_i = -5;
if (i >= z_p.length(get_s)) {
z_p.t_v(z_p.PR,"get_data_b)15");
return set_data_err_b(s2_si);
}
if (z_p.e4c_b(z_p.at_s_c(get_s,i),'L','I','E')) {
p_s = "?";
r_s = " LIKE ";
q_s = z_p.to_c_s(z_p.at_s_c(get_s,i));
} else if (z_p.at_s_c(get_s,i) == 'N') {
j_i = 0;
} else if (z_p.at_s_c(get_s,i) == 'V') {
p_s = "?";
} else {
z_p.t_v(z_p.PR,"get_data_b)16");
return set_data_err_b(s2_si);
}
i = i+1;
if (i >= z_p.length(get_s)) {
return set_data_err_b(s2_si);
}
// R drops the qualifier from the column name and is allowed only after L, I, E or V; after N it is
// an error. C then leaves the column name out entirely.
if (z_p.at_s_c(get_s,i) == 'R') {
if (j_i == -5) {
j_i = 0;
i++;
} else {
z_p.t_v(z_p.PR,"get_data_b)17");
return set_data_err_b(s2_si);
}
}
if (z_p.at_s_c(get_s,i) == 'C') {
j_i = -9;
i++;
}
if (i > z_p.length(get_s)) {
z_p.t_v(z_p.PR,"get_data_b)18");
return set_data_err_b(s2_si);
}
// Operators for V and N are E '=', G '>', GE '>=', L '<', LE '<=' and LG '<>'. Because L in the
// first position already means LIKE, a less-than test is written _VL& or _VLE&.
if (z_p.e2s_b(r_s,"")) {
if (z_p.at_s_c(get_s,i) == 'E') {
r_s = "=";
i++;
} else if (z_p.at_s_c(get_s,i) == 'G') {
r_s = ">";
i = i+1;
if (i < z_p.length(get_s) && z_p.at_s_c(get_s,i) == 'E') {
s_s = "=";
i++;
}
} else if (z_p.at_s_c(get_s,i) == 'L') {
r_s = "<";
i = i+1;
if (i < z_p.length(get_s)) {
if (z_p.at_s_c(get_s,i) == 'E') {
s_s = "=";
i++;
} else if (z_p.at_s_c(get_s,i) == 'G') {
s_s = ">";
i++;
}
}
}
}
if (i >= z_p.length(get_s)) {
z_p.t_v(z_p.PR,"get_data_b)19");
return set_data_err_b(s2_si);
}
if (z_p.at_s_c(get_s,i) != '&') {
z_p.t_v(z_p.PR,"get_data_b)20");
return set_data_err_b(s2_si);
}
i++;
string cur2_s;
cur2_s = z_p.substring2_s(get_s,i);
string columnName_s;
columnName_s = z_p.substring2_s(get_s,i);
// With R or N, j_i becomes the position of the last '.', so the column is written without its
// qualifier. With no '.', -1 keeps the whole name.
if (j_i == 0) {
j_i = z_p.last_index2c_i(cur2_s,'.');
}
bool dataR_b;
dataR_b = false;
// Value forms look the name up as old data when it starts with $, then in da_data_a, da_set_a and
// da_work_a, and finally as old data again. An unknown name fails.
if (z_p.e2s_b(p_s,"?")) {
if (z_p.starts_with_b(cur2_s,"$") && set_old_data_data_b(z_p.substring2_s(cur2_s,1))) {
dataR_b = true;
}
if (!dataR_b) {
if (set_data_data_b(cur2_s,da_data_a)) {
dataR_b = true;
} else if (set_data_data_b(cur2_s,da_set_a)) {
dataR_b = true;
} else if (set_data_data_b(cur2_s,da_work_a)) {
dataR_b = true;
} else if (set_old_data_data_b(cur2_s)) {
dataR_b = true;
} else {
z_p.t_v(z_p.PR,"get_data_b)21");
return set_data_err_b(s2_si);
}
}
} else {
// For N, the name after '&' becomes the right-hand side through set_alias_column_name_s.
columnName_s = z_mt_p.set_alias_column_name_s(columnName_s);
}
// The found element becomes get, so @ modifiers can still read it, and its value is written as an
// SQL literal by sql_data_s.
if (dataR_b) {
get = da_set_data_data_p;
columnName_s = set_data_data_s;
type_c_ni.c = set_data_type_c;
columnName_s = z_mt_p.sql_data_s(get,q_s);
}
if (j_i == -5) {
cur2_s = z_mt_p.set_alias_column_name_s(cur2_s);
}
// Examples: _VGE&A.QTY gives the aliased A.QTY, then '>=', then the literal of its value.
// _NE&A.QTY gives QTY= followed by the aliased A.QTY. _VCE&X gives only = and the literal.
get_d = cur1_s+(j_i == -9 ? "" : z_p.substring2_s(cur2_s,(-1 > j_i ? 0 : j_i+1)))+r_s+s_s+columnName_s;
sw_i = SET_OK_7;
break;
}
if (z_p.starts_with_b(get_s,"_A_")) {
get_d = "";
if (4 == z_p.length(get_s) && 'A' <= z_p.at_s_c(get_s,3) && 'Z' >= z_p.at_s_c(get_s,3)) {
get_d = z_p.to1_i_s(z_p.to_c_i(z_p.at_s_c(get_s,3))-z_p.to_c_i('A')+1);
sw_i = SET_PLUS_NULL_5;
break;
}
z_p.t_v(z_p.PR,"get_data_b)22");
return set_data_err_b(s2_si);
}
if (z_p.starts_with_b(get_s,"_A") && 2 < z_p.length(get_s)) {
get_d = "";
i = z_p.to_int_check(z_p.substring2_s(get_s,2),'-',0,1);
if (2 < z_p.length(get_s) && z_p.return_b && 0 < i && 27 > i) {
get_d = z_p.to_c_s((char)(z_p.to_c_i('A')+i-1));
sw_i = SET_NULL_6;
break;
}
z_p.t_v(z_p.PR,"get_data_b)23");
return set_data_err_b(s2_si);
}
// _NAME<n> returns the name of element n of da_data_a and is valid for 1..count-1. The ## and $$
// forms are empty.
if (z_p.starts_with_b(get_s,"_NAME")) {
if (z_p.e3s_b(get_s,"_NAME##","_NAME$$")) {
get_d = "";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,5),'-',0,1);
if (5 < z_p.length(get_s) && z_p.return_b) {
if (1 > i || z_p.count_da_i(da_data_a) <= i) {
z_p.err_s = "bad number count["+z_p.to_i_s(i)+"]";
z_p.t_v(z_p.PR,"get_data_b)24");
return false;
}
} else {
z_p.t_v(z_p.PR,"get_data_b)25");
return set_data_err_b(s2_si);
}
get_d = z_p.at_da(da_data_a,i).name_s;
sw_i = SET_NULL_6;
break;
}
// _SELECT1 starts the select list with SELECT, any edited sql_select_s and the first column. Other
// numbers add a comma and their column, so _SELECT1, _SELECT2 and so on build one list.
if (z_p.starts_with_b(get_s,"_SELECT")) {
if (z_p.e3s_b(get_s,"_SELECT##","_SELECT$$")) {
get_d = "SELECT ' '";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,7),'-',0,1);
if (7 < z_p.length(get_s) && z_p.return_b) {
if (1 > i || z_p.count_da_i(da_data_a) <= i) {
z_p.err_s = "bad number count["+z_p.to_i_s(i)+"]";
z_p.t_v(z_p.PR,"get_data_b)26");
return false;
}
} else {
z_p.t_v(z_p.PR,"get_data_b)27");
return set_data_err_b(s2_si);
}
get_d = (z_p.e2s_b(get_s,"_SELECT1") ? "SELECT "+(!z_p.e2s_b(sql_select_s,"") ? z_mt_p.edit_s(sql_select_s)+" " : "") : ",")+select_s(z_p.at_da(da_data_a,i));
sw_i = SET_NULL_6;
break;
}
// _O_TABLE<n> is 1-based. An out-of-range number gives ????? rather than an error.
if (z_p.starts_with_b(get_s,"_O_TABLE")) {
i = z_p.to_int_check(z_p.substring2_s(get_s,8),'-',0,1)-1;
if (0 > i || z_p.count_sx_i(o_table_sx) <= i) {
get_d = "?????";
} else {
get_d = o_table_sx[i];
}
sw_i = SET_NULL_6;
break;
}
// _EXE_PARAMETER<n> returns the nth program parameter. It is empty when the number is not numeric,
// not positive or beyond the list.
if (z_p.starts_with_b(get_s,"_EXE_PARAMETER")) {
get_d = "";
i = z_p.to_int_check(z_p.substring2_s(get_s,14),'-',0,1);
if (z_p.return_b) {
if (0 < i) {
if (null != z_p.parameter_sx) {
if (i-1 < z_p.count_sx_i(z_p.parameter_sx)) {
get_d = z_p.parameter_sx[i-1];
}
}
}
}
sw_i = SET_NULL_6;
break;
}
// _ORDER_BY1 yields ORDER BY 1, the ##/$$ forms a space, and any other suffix is appended after a
// comma, so _ORDER_BY2 gives ,2. This test comes before _ORDER, which shares the prefix.
if (z_p.starts_with_b(get_s,"_ORDER_BY")) {
get_d = (!z_p.e2s_b(get_s,"_ORDER_BY1") ? (!z_p.e3s_b(get_s,"_ORDER_BY##","_ORDER_BY$$") ? ","+z_p.substring2_s(get_s,9) : " ") : "ORDER BY 1");
sw_i = SET_NULL_6;
break;
}
// _ORDER<n> builds an ORDER BY by column position, and order_by_s carries the state: _ORDER1
// resets it to ORDER BY, and each emitted item sets it to a comma. Elements marked C in mark3_s
// are left out, and D adds DESC, so _ORDER1 and _ORDER2 can give ORDER BY 1 and ,2 DESC.
if (z_p.starts_with_b(get_s,"_ORDER")) {
if (z_p.e3s_b(get_s,"_ORDER##","_ORDER$$")) {
get_d = " ";
order_by_s = "ORDER BY ";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,6),'-',0,1);
if (6 < z_p.length(get_s) && z_p.return_b) {
if (z_p.e2s_b(cube_rollup_s,"")) {
if (i == 1) {
order_by_s = "ORDER BY ";
}
string desc_s;
desc_s = "";
if (z_p.count_da_i(da_data_a) > i) {
if (z_p.e2s_b(z_p.at_da(da_data_a,i).mark3_s,"C")) {
get_d = "";
sw_i = SET_NULL_6;
break;
}
if (z_p.e2s_b(z_p.at_da(da_data_a,i).mark3_s,"D")) {
desc_s = " DESC";
}
}
get_d = order_by_s+z_p.substring2_s(get_s,6)+desc_s;
order_by_s = ",";
} else {
// While _GROUP1 has set cube_rollup_s, _ORDER1 emits only that closing text and other _ORDER
// numbers emit nothing.
get_d = (i != 1 ? "" : cube_rollup_s);
}
sw_i = SET_NULL_6;
break;
}
}
// _GROUP<n> works like _ORDER but uses group_by_s. _GROUP1 resets it and, when the cube or rollup
// control is on, opens the database's wrapper and stores its closing text in cube_rollup_s for
// _ORDER1. Elements not marked G in mark4_s are skipped.
if (z_p.starts_with_b(get_s,"_GROUP")) {
if (z_p.e3s_b(get_s,"_GROUP##","_GROUP$$")) {
get_d = " ";
group_by_s = "GROUP BY ";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,6),'-',0,1);
if (6 < z_p.length(get_s) && z_p.return_b) {
if (i == 1) {
cube_rollup_s = "";
group_by_s = "GROUP BY ";
if (1 == CONTROL_IX[C_CUBE_31]) {
group_by_s = group_by_s+(!z_p.e2s_b(z_mt_p.db_n.cube1_s,"") ? z_mt_p.db_n.cube1_s+"(" : "");
// An empty cube2_s or rollup2_s leaves ')' as the closing text.
cube_rollup_s = (!z_p.e2s_b(z_mt_p.db_n.cube2_s,"") ? z_mt_p.db_n.cube2_s+" " : ")");
} else if (1 == CONTROL_IX[C_ROLLUP_30]) {
group_by_s = group_by_s+(!z_p.e2s_b(z_mt_p.db_n.rollup1_s,"") ? z_mt_p.db_n.rollup1_s+"(" : "");
cube_rollup_s = (!z_p.e2s_b(z_mt_p.db_n.rollup2_s,"") ? z_mt_p.db_n.rollup2_s+" " : ")");
}
}
if (z_p.count_da_i(da_data_a) > i && !z_p.e2s_b(z_p.at_da(da_data_a,i).mark4_s,"G")) {
get_d = "";
sw_i = SET_NULL_6;
break;
}
get_d = group_by_s+select_s(z_p.at_da(da_data_a,i));
group_by_s = ",";
sw_i = SET_NULL_6;
break;
}
}
// _SQL_VALUE_<n> returns the nth value (1-based) of s_sql0_a, or empty past its end. The type
// comes from the matching column: with 3 columns, n 5 is index 4, which maps to column 1+4%3 = 2.
if (z_p.starts_with_b(get_s,"_SQL_VALUE_")) {
i = z_p.to_int_check(z_p.substring2_s(get_s,11),'-',0,1);
if (11 < z_p.length(get_s) && z_p.return_b) {
if (1 > i) {
z_p.err_s = "bad _SQL_VALUE_["+z_p.to_i_s(i)+"]";
z_p.t_v(z_p.PR,"get_data_b)28");
return false;
}
} else {
z_p.t_v(z_p.PR,"get_data_b)29");
return set_data_err_b(s2_si);
}
if (z_p.count_s_i(s_sql0_a) < i) {
get_d = "";
} else {
i = i-1;
get_d = z_p.at_s(s_sql0_a,i);
}
if (0 != sql_column_cnt_ix[0]) {
i = 1+i%sql_column_cnt_ix[0];
if (z_p.count_da_i(da_data_a) > i) {
type_c_ni.c = z_p.at_s_c(z_p.at_da(da_data_a,i).type1_s,0);
}
}
sw_i = SET_NULL_6;
break;
}
// _MP_, _MX_, _WP_ and _WX_ encode their parts by length. _MP_PPPP (8 characters) gives a
// permission, and _MP_RRRR_PPPP (13) adds a real/test part. The W forms also accept an
// input/output part of one or three characters, at lengths 10, 12, 15 and 17. Any other shape
// fails.
if (z_p.starts_with_b(get_s,"_MP_") || z_p.starts_with_b(get_s,"_MX_") || z_p.starts_with_b(get_s,"_WP_") || z_p.starts_with_b(get_s,"_WX_")) {
if (8 == z_p.length(get_s)) {
get_d = _pmx_s(get_s,z_p.real_test_s,z_p.inp_out_s,z_p.substring3_s(get_s,4,4),job_part_s);
sw_i = SET_NULL_6;
break;
} else if (13 == z_p.length(get_s) && '_' == z_p.at_s_c(get_s,8)) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,4,4),z_p.inp_out_s,z_p.substring3_s(get_s,9,4),job_part_s);
sw_i = SET_NULL_6;
break;
} else if (z_p.at_s_c(get_s,2) == 'M') {
z_p.t_v(z_p.PR,"get_data_b)30");
return set_data_err_b(s2_si);
} else if (10 == z_p.length(get_s) && '_' == z_p.at_s_c(get_s,5)) {
get_d = _pmx_s(get_s,z_p.real_test_s,z_p.substring3_s(get_s,4,1),z_p.substring3_s(get_s,6,4),job_part_s);
sw_i = SET_NULL_6;
break;
} else if (12 == z_p.length(get_s) && '_' == z_p.at_s_c(get_s,7)) {
get_d = _pmx_s(get_s,z_p.real_test_s,z_p.substring3_s(get_s,4,3),z_p.substring3_s(get_s,8,4),job_part_s);
sw_i = SET_NULL_6;
break;
} else if (15 == z_p.length(get_s) && '_' == z_p.at_s_c(get_s,8) && '_' == z_p.at_s_c(get_s,10)) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,4,4),z_p.substring3_s(get_s,9,1),z_p.substring3_s(get_s,11,4),job_part_s);
sw_i = SET_NULL_6;
break;
} else if (17 == z_p.length(get_s) && '_' == z_p.at_s_c(get_s,8) && '_' == z_p.at_s_c(get_s,12)) {
get_d = _pmx_s(get_s,z_p.substring3_s(get_s,4,4),z_p.substring3_s(get_s,9,3),z_p.substring3_s(get_s,13,4),job_part_s);
sw_i = SET_NULL_6;
break;
}
z_p.t_v(z_p.PR,"get_data_b)31");
return set_data_err_b(s2_si);
}
// _MA_<key> reads SYSTEM_ETC from the _ETC_TABLE row for the current menu permission and part. The
// first four characters become the permission passed to _pmx_s, and the next two are appended. A
// missing row fails with the key in the error.
if (z_p.starts_with_b(get_s,"_MA_")) {
rc = z_mt_p.sql_n.sql_dbo_zzzz1("SELECT SYSTEM_ETC FROM "+z_mt_p.sql_n.m_real_dbo_zzzzzz_s()+"_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:"+z_mt_p.sql_string_s(z_p.menu_permission_s+z_p.part_s)+"' AND SYSTEM_KEY2='"+z_mt_p.sql_string_s(z_p.substring2_s(get_s,4))+"' AND Z_CANCEL=' '");
if (rc != 0 || 0 == z_p.count_s_i(z_mt_p.sql_n.s_sql_a)) {
z_p.err_s = "("+get_s+") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:"+z_p.menu_permission_s+z_p.part_s+"/"+z_p.substring2_s(get_s,4);
z_p.t_v(z_p.PR,"get_data_b)32");
return false;
}
string system_etc_s;
system_etc_s = z_p.at_s(z_mt_p.sql_n.s_sql_a,0);
get_d = _pmx_s("_MP",z_p.real_test_s,"",z_p.substring3_s(system_etc_s,0,4),job_part_s)+z_p.substring3_s(system_etc_s,4,2);
sw_i = SET_NULL_6;
break;
}
// _UNION_ALL1 and the ##/$$ forms yield nothing, and other suffixes yield UNION ALL, so the first
// numbered select gets no leading union. _UNION works the same way.
if (z_p.starts_with_b(get_s,"_UNION_ALL")) {
if (z_p.e4s_b(get_s,"_UNION_ALL1","_UNION_ALL##","_UNION_ALL$$")) {
get_d = "";
} else {
get_d = "UNION ALL";
}
sw_i = SET_NULL_6;
break;
}
if (z_p.starts_with_b(get_s,"_UNION")) {
if (z_p.e4s_b(get_s,"_UNION1","_UNION##","_UNION$$")) {
get_d = "";
} else {
get_d = "UNION";
}
sw_i = SET_NULL_6;
break;
}
// _FROM<n> returns join n of s_join_a (1..count), expanded by edit_b. z_p.x_s is set to that
// join's alias first, and the _X keyword reads z_p.x_s.
if (z_p.starts_with_b(get_s,"_FROM")) {
if (z_p.e3s_b(get_s,"_FROM##","_FROM$$")) {
get_d = " ";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,5),'-',0,1);
if (5 < z_p.length(get_s) && z_p.return_b) {
if (1 > i || z_p.count_s_i(s_join_a) < i) {
z_p.err_s = "over (_FROM"+z_p.to_i_s(i)+" > _FROM_COUNT("+z_p.to_i_s(z_p.count_s_i(s_join_a))+"))";
z_p.t_v(z_p.PR,"get_data_b)33");
return false;
}
z_p.x_s = z_mt_p.alias_s(z_p.at_s(s_join_alias_my_a,i-1));
ii_zz_l join_computed_n;
join_computed_n = new ii_zz_l();
get_d = z_p.at_s(s_join_a,i-1);
z_mt_p.edit_b(join_computed_n,get_d);
get_d = join_computed_n.s;
sw_i = SET_NULL_6;
break;
}
}
// _WHERE<n> adds the where_s of set element n in parentheses. _WHERE1 resets the connector to
// WHERE, an element with text emits it and switches to AND, and empty elements emit nothing. With
// A=1 and B=2 the results are ' WHERE(A=1)' and ' AND  (B=2)'.
if (z_p.starts_with_b(get_s,"_WHERE")) {
if (z_p.e3s_b(get_s,"_WHERE##","_WHERE$$")) {
get_d = " ";
where_and_s = "WHERE";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,6),'-',0,1);
if (6 < z_p.length(get_s) && z_p.return_b) {
if (1 > i || z_p.count_da_i(da_set_a) <= i) {
z_p.err_s = "over (_WHERE"+z_p.to_i_s(i)+" > _SET_COUNT("+z_p.to_i_s(z_p.count_da_i(da_set_a)-1)+"))";
z_p.t_v(z_p.PR,"get_data_b)34");
return false;
}
if (i == 1) {
where_and_s = "WHERE";
}
if (z_p.e2s_b(z_p.trim_s(z_p.at_da(da_set_a,i).where_s),"")) {
get_d = "";
} else {
get_d = " "+where_and_s+(!z_p.e2s_b(where_and_s,"AND") ? "" : "  ")+"("+z_p.trim_s(z_p.at_da(da_set_a,i).where_s)+")";
where_and_s = "AND";
}
sw_i = SET_NULL_6;
break;
}
}
// _LEFT<n> emits a LEFT OUTER JOIN to the element's dictionary table only when two conditions
// hold. alias_s must report a nonzero w_amp_n and zero for the other three flags, and the
// element's dictionary check must start with SECTION2, SELECT2 or LISTBOX2. Otherwise the value is
// empty. The text, with its ?_X? markers, goes through edit_b after z_p.x_s has been set to the
// alias.
if (z_p.starts_with_b(get_s,"_LEFT")) {
if (z_p.e3s_b(get_s,"_LEFT##","_LEFT$$")) {
get_d = " ";
sw_i = SET_NULL_6;
break;
}
i = z_p.to_int_check(z_p.substring2_s(get_s,5),'-',0,1);
if (5 < z_p.length(get_s) && z_p.return_b) {
if (1 > i || z_p.count_da_i(da_data_a) <= i) {
z_p.err_s = "over (_LEFT"+z_p.to_i_s(i)+" > _DATA_COUNT("+z_p.to_i_s(z_p.count_da_i(da_data_a)-1)+"))";
z_p.t_v(z_p.PR,"get_data_b)35");
return false;
}
z_p.x_s = z_mt_p.alias_s(w_sya_n,w_at_n,w_ast_n,w_amp_n,z_p.at_da(da_data_a,i));
if (w_ast_n.i != 0 || w_amp_n.i == 0 || w_at_n.i != 0 || w_sya_n.i != 0) {
get_d = "";
sw_i = SET_NULL_6;
break;
}
if (!z_p.starts_with_b(z_p.at_da(da_data_a,i).dictionary_check_s,"SECTION2") && !z_p.starts_with_b(z_p.at_da(da_data_a,i).dictionary_check_s,"SELECT2") && !z_p.starts_with_b(z_p.at_da(da_data_a,i).dictionary_check_s,"LISTBOX2")) {
get_d = "";
sw_i = SET_NULL_6;
break;
}
get_d = "LEFT OUTER JOIN "+z_p.at_da(da_data_a,i).dictionary_table_s+" ?_X?"+z_p.new_line_s()+" ON  "+z_mt_p.set_alias_s(z_p.trim_s(z_p.at_da(da_data_a,i).name_s))+"."+z_p.dot_string_s(z_p.at_da(da_data_a,i).name_s)+"=?_X?."+z_p.at_da(da_data_a,i).dictionary_left_s;
ii_zz_l left_n;
left_n = new ii_zz_l();
z_mt_p.edit_b(left_n,get_d);
get_d = left_n.s;
sw_i = SET_NULL_6;
break;
}
}
// _<n>, an underscore and a number, returns the aliased column name of element n of da_data_a.
// Other unmatched underscore names continue to the general lookups below.
i = z_p.to_int_check(z_p.substring2_s(get_s,1),'-',0,1);
if (1 < z_p.length(get_s) && z_p.return_b) {
if (1 > i || z_p.count_da_i(da_data_a) <= i) {
z_p.err_s = "bad (data count["+z_p.to_i_s(i)+"])";
z_p.t_v(z_p.PR,"get_data_b)36");
return false;
}
get_d = z_mt_p.set_alias_column_name_s(z_p.at_da(da_data_a,i).name_s);
sw_i = SET_NULL_6;
break;
}
}
i = 0;
// A one-character name skips the prefix checks and goes straight to the data lookup.
if (2 > z_p.length(get_s)) {
sw_i = SKIP_2;
break;
}
int link_i;
link_i = 0;
// ^NAME becomes the fixed datum @ZZZZZZ_LINK_NAME_ plus the first character of real_test_s, '_'
// and job_permission_s. In ^NAME_PERM, with '_' past index 1 and not last, PERM replaces
// job_permission_s. A found link returns I_, system_s, '_' and the stored value.
if (z_p.starts_with_b(get_s,"^")) {
link_i = 1;
int under_i = z_p.index2c_i(get_s,'_');
if (2 > under_i || under_i+1 == z_p.length(get_s)) {
get_s = "@ZZZZZZ_LINK_"+z_p.substring2_s(get_s,1)+"_"+z_p.substring3_s(z_p.real_test_s,0,1)+'_'+job_permission_s;
} else {
get_s = "@ZZZZZZ_LINK_"+z_p.substring3_s(get_s,1,under_i-1)+"_"+z_p.substring3_s(z_p.real_test_s,0,1)+'_'+z_p.substring2_s(get_s,under_i+1);
}
}
// @ names are fixed data in z_p.da_fix_a and are refused for program kind 'F'. find_name_i is set
// before find_name_b and read back after it, and the found element comes from da_find_name_data_p.
if (z_p.starts_with_b(get_s,"@")) {
if ('F' == z_mt_p.program_c) {
z_p.err_s = "bad (data name file-job @..) ("+s2_si+")";
z_p.t_v(z_p.PR,"get_data_b)37");
return false;
}
find_name_i = i;
bool fix_found_b = find_name_b(z_p.substring2_s(get_s,1),z_p.da_fix_a);
i = find_name_i;
get = da_find_name_data_p;
if (fix_found_b) {
if (link_i == 1) {
get_d = "I_"+z_p.system_s+"_"+get.data_s;
sw_i = SET_NULL_6;
break;
}
sw_i = SET_DATA_4;
break;
}
// A missing fixed datum is empty rather than an error when CONTROL_IX[C_ERROR_5] is nonzero.
if (0 != CONTROL_IX[C_ERROR_5]) {
get_d = "";
sw_i = SET_NULL_6;
break;
}
z_p.t_v(z_p.PR,"get_data_b)38");
return set_data_err_b(s2_si);
}
// & names are looked up in da_table_a, and in &.NAME the table_alias_s is inserted after the &.
if (z_p.starts_with_b(get_s,"&")) {
find_name_i = i;
bool table_found_b = find_name_b(!z_p.starts_with_b(get_s,"&.") ? get_s : "&"+table_alias_s+z_p.substring2_s(get_s,1),da_table_a);
i = find_name_i;
get = da_find_name_data_p;
if (table_found_b) {
sw_i = SET_DATA_4;
break;
}
z_p.t_v(z_p.PR,"get_data_b)39");
return set_data_err_b(s2_si);
}
// $ names read old data and are refused for program kind 'T'.
if (z_p.starts_with_b(get_s,"$")) {
if ('T' == z_mt_p.program_c) {
z_p.err_s = "bad (data name time-job $..) ("+s2_si+")";
z_p.t_v(z_p.PR,"get_data_b)40");
return false;
}
bool old_found_b = set_old_data_data_b(z_p.substring2_s(get_s,1));
get_d = set_data_data_s;
type_c_ni.c = set_data_type_c;
if (old_found_b) {
sw_i = SET_NULL_6;
break;
}
// An unfound $_SQL_COUNT, $_SQL_COLUMN or $_SQL_VALUE_<n> comes from an earlier program entry. The
// scan starts at the second-to-last entry of program_list_n.pr_a and goes backwards, skipping
// entries whose program_s is NOT, and uses only the first other entry. Without one, the defaults 0
// or empty stand.
if (z_p.e3s_b(get_s,"$_SQL_COUNT","$_SQL_COLUMN") || z_p.starts_with_b(get_s,"$_SQL_VALUE_")) {
if (z_p.e3s_b(get_s,"$_SQL_COUNT","$_SQL_COLUMN")) {
get_d = "0";
sw_i = SET_PLUS_NULL_5;
} else {
get_d = "";
sw_i = SET_NULL_6;
}
for (int program_i = z_p.count_pr_i(z_mt_p.program_list_n.pr_a)-2; 0 <= program_i; program_i--) {
if (z_p.e2s_b(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).program_s,"NOT")) {
continue;
}
if (z_p.starts_with_b(get_s,"$_SQL_VALUE_")) {
i = z_p.to_int_check(z_p.substring2_s(get_s,12),'-',0,1);
if (12 < z_p.length(get_s) && z_p.return_b) {
if (1 > i) {
z_p.t_v(z_p.PR,"get_data_b)41");
return set_data_err_b(s2_si);
}
} else {
z_p.t_v(z_p.PR,"get_data_b)42");
return set_data_err_b(s2_si);
}
if (z_p.count_s_i(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).s_sql0_a) >= i) {
i = i-1;
get_d = z_p.at_s(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).s_sql0_a,i);
}
if (0 != z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).sql_column_cnt_ix[0]) {
i = 1+i%z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).sql_column_cnt_ix[0];
if (z_p.count_da_i(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).da_data_a) > i) {
type_c_ni.c = z_p.at_s_c(z_p.at_da(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).da_data_a,i).type1_s,0);
}
}
break;
}
if (z_p.e2s_b(get_s,"$_SQL_COUNT")) {
get_d = z_p.to_i_s(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).sql_record_cnt_ix[0]);
sw_i = SET_PLUS_NULL_5;
break;
}
if (z_p.e2s_b(get_s,"$_SQL_COLUMN")) {
get_d = z_p.to_i_s(z_p.at_pr(z_mt_p.program_list_n.pr_a,program_i).sql_column_cnt_ix[0]);
sw_i = SET_PLUS_NULL_5;
break;
}
}
break;
}
z_p.t_v(z_p.PR,"get_data_b)43");
return set_data_err_b(s2_si);
}
// # names are common data, refused for 'T' programs unless z_p.sw_cgi is set. A missing name is
// empty unless sw_ii is 1.
if (z_p.starts_with_b(get_s,"#")) {
if ('T' == z_mt_p.program_c && 0 == z_p.sw_cgi) {
z_p.err_s = "bad (data name time-job #..) ("+s2_si+")";
z_p.t_v(z_p.PR,"get_data_b)44");
return false;
}
find_name_i = i;
bool common_found_b = find_name_b(get_s,z_p.da_common_a);
i = find_name_i;
get = da_find_name_data_p;
if (common_found_b) {
sw_i = SET_DATA_4;
break;
}
if (1 == sw_ii) {
z_p.err_s = "not found (data name) (#"+s2_si+")";
z_p.t_v(z_p.PR,"get_data_b)45");
return false;
}
get_d = "";
sw_i = SET_NULL_6;
break;
}
// ! names yield an empty value, but they are refused for 'T' programs and while now_kind_s starts
// with STOP.
if (z_p.starts_with_b(get_s,"!")) {
if ('T' == z_mt_p.program_c) {
z_p.err_s = "bad (data name time-job !..) ("+s2_si+")";
z_p.t_v(z_p.PR,"get_data_b)46");
return false;
}
if (z_p.starts_with_b(now_kind_s,"STOP")) {
z_p.err_s = "bad (data name STOP.. !..) ("+s2_si+")";
z_p.t_v(z_p.PR,"get_data_b)47");
return false;
}
sw_i = SET_NULL_6;
break;
}
// Any other name, such as a plain data name, leaves the block here with sw_i still at its earlier
// value.
break;
}
// Each stage below runs when sw_i is not above its constant, so one state can pass through several
// stages. The element-copying stages move sw_i to SET_OK_7 once the value is set. Here a name is
// searched in da_data_a, then da_set_a, then da_work_a.
if (SKIP_2 >= sw_i) {
if (set_data_data_b(get_s,da_data_a)) {
sw_i = SET_DATA_DATA_OK_3;
} else if (set_data_data_b(get_s,da_set_a)) {
sw_i = SET_DATA_DATA_OK_3;
} else if (set_data_data_b(get_s,da_work_a)) {
sw_i = SET_DATA_DATA_OK_3;
} else {
z_p.t_v(z_p.PR,"get_data_b)48");
return set_data_err_b(s2_si);
}
}
// set_data_data_b leaves the found element, its value and its type in shared fields, which are
// copied out here.
if (SET_DATA_DATA_OK_3 >= sw_i) {
get = da_set_data_data_p;
get_d = set_data_data_s;
type_c_ni.c = set_data_type_c;
sw_i = SET_OK_7;
}
// Elements found by find_name_b supply data_s and the first character of type1_s, or ' ' when
// type1_s is empty.
if (SET_DATA_4 >= sw_i) {
get_d = get.data_s;
type_c_ni.c = (1 <= z_p.length(get.type1_s) ? z_p.at_s_c(get.type1_s,0) : ' ');
sw_i = SET_OK_7;
}
if (SET_PLUS_NULL_5 >= sw_i) {
type_c_ni.c = '+';
}
// A SET_NULL_6 value has no element, so get is cleared and element modifiers fail for it.
if (SET_NULL_6 >= sw_i) {
get = null;
}
if (SET_OK_7 >= sw_i) {
// The substring spec is applied before any modifier, so NAME@LENGTH[2;3] measures only the
// selected part.
if (-1 == begin_i) {
s_ni.s = get_d;
} else {
s_ni.s = z_p.set_unicode_s(get_d,begin_i,length_i,e_i);
}
// Modifiers from the @ suffix come next. This first group works on the text alone and resets the
// type: '+' for counts such as @LENGTH or @COUNT, ' ' for text results.
if (!z_p.e2s_b(middle_s,"")) {
if (z_p.e2s_b(middle_s,"@COUNT")) {
s_ni.s = z_p.to1_i_s(z_p.unicode_length(s_ni.s));
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@FORM_LENGTH")) {
s_ni.s = z_p.to1_i_s(z_p.form_length(s_ni.s));
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@LENGTH")) {
s_ni.s = z_p.to1_i_s(z_p.length(s_ni.s));
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@LOWER")) {
s_ni.s = z_p.lower_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@UPPER")) {
s_ni.s = z_p.upper_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@ARG")) {
s_ni.s = z_p.arg_set_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@CODE")) {
// @CODE gives kind_code of the first character, or 1 for an empty value.
s_ni.s = (!z_p.e2s_b(s_ni.s,"") ? ""+z_p.kind_code(z_p.at_s_c(s_ni.s,0)) : "1");
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@CODE39")) {
s_ni.s = z_p.code39_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@DATE_GOOD")) {
s_ni.s = z_p.date_good_s(s_ni.s,0);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@DATETIME")) {
s_ni.s = z_p.date_time_edit_s(s_ni.s,2);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@DATETIME_GOOD")) {
s_ni.s = z_p.date_time_good_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@DIGIT11")) {
s_ni.s = z_p.digit11_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@EDIT_ERROR")) {
z_mt_p.edit_b(s_ni,s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@FULL_SIZE")) {
s_ni.s = z_p.full_size_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@JAN")) {
s_ni.s = z_p.jan_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@NEXT")) {
s_ni.s = z_p.next_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@SPACE")) {
// @SPACE turns every character below the space into a space and keeps the length. Unlike the
// others in this group, it leaves the type unchanged.
string space_from_s = s_ni.s;
s_ni.s = "";
i = 0;
while (i < z_p.length(space_from_s)) {
s_ni.s = s_ni.s+(' ' <= z_p.at_s_c(space_from_s,i) ? z_p.at_s_c(space_from_s,i) : ' ');
i++;
}
} else if (z_p.e2s_b(middle_s,"@SPACE_ERASE")) {
s_ni.s = z_p.replace_s_s(s_ni.s," ","");
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@TRIM")) {
s_ni.s = z_p.trim_s(s_ni.s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@URL_DECODE")) {
s_ni.s = z_p.url_decode_s(s_ni.s,url_encode_decode_s);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@URL_ENCODE")) {
s_ni.s = z_p.url_encode_s(s_ni.s,url_encode_decode_s);
type_c_ni.c = ' ';
} else {
// The remaining modifiers read fields of the resolved element, so they fail through
// set_data_err2_b when get is null. An unknown modifier fails the same way.
if (null == get) {
z_p.t_v(z_p.PR,"get_data_b)49");
return set_data_err2_b(middle_s);
}
if (z_p.e2s_b(middle_s,"@LENGTH0")) {
s_ni.s = z_p.to1_i_s(get.length0);
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@LENGTH1")) {
s_ni.s = z_p.to1_i_s(get.length1);
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@LENGTH2")) {
s_ni.s = z_p.to1_i_s(get.length2);
type_c_ni.c = '+';
} else if (z_p.e2s_b(middle_s,"@MARK1")) {
s_ni.s = z_p.to_c_s(get.mark1_c);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@MARK2")) {
s_ni.s = z_p.to_c_s(get.mark2_c);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@MARK3")) {
s_ni.s = get.mark3_s;
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@MARK4")) {
s_ni.s = get.mark4_s;
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@OLD")) {
// @OLD returns the saved value data_save_s with the element's own type.
s_ni.s = get.data_save_s;
type_c_ni.c = (1 <= z_p.length(get.type1_s) ? z_p.at_s_c(get.type1_s,0) : ' ');
} else if (z_p.e2s_b(middle_s,"@SELECT")) {
s_ni.s = get.select_s;
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@TITLE")) {
s_ni.s = get.title_s;
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@TYPE1")) {
s_ni.s = get.type1_s;
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@TYPE2")) {
s_ni.s = z_p.to_c_s(get.type2_c);
type_c_ni.c = ' ';
} else if (z_p.e2s_b(middle_s,"@WHERE")) {
s_ni.s = get.where_s;
type_c_ni.c = ' ';
} else {
z_p.t_v(z_p.PR,"get_data_b)50");
return set_data_err2_b(middle_s);
}
}
}
}
z_p.t_v(z_p.PR,"get_data_b)51");
return true;
}
}
