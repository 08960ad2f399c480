public partial class ii_program_l {
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii) {
        // Every exit writes a trace tag, and the number after ')' differs for each return. A trace
        // line therefore shows which exit was taken, so a new exit should get a new number.
        z_p.t_v(z_p.PR, "get_data_b(");
        // Only the joined text is parsed. s2_si is still passed on its own to set_data_err_b and
        // used in several messages, so those messages show just the second part.
        string s_endl_s = s1_si + s2_si;
        // Both outputs are cleared first, so an early return, whether success or failure, never
        // leaves a value from an earlier call in the holders the caller passed.
        s_ni.s = "";
        type_c_ni.c = ' ';
        // unicode_i stays -1 unless a [..] suffix supplies a position, and the last stage tests
        // for -1 to skip set_unicode_s. keta_i is the optional second number in the suffix. j_i
        // drops to 0 when the two numbers are separated by a doubled ';'.
        int unicode_i = -1;
        int keta_i = -1;
        int j_i = 1;
        string find_data_s = "";
        string key_s = "";
        string h_s;
        // cp_i starts at -5, the state of the '&' comparison form that sends the left-hand column
        // through set_alias_column_name_s. The letters after '_' can change it to 0 (cut the name
        // at its last '.') or -9 (leave the column out).
        int cp_i = -5;
        // and_s, or_s, between_s and is_s collect the pieces of the '&' comparison form. and_s set
        // to "?" means the right-hand side is a data value, not a column.
        string and_s = "";
        string or_s = "";
        string between_s = "";
        string is_s = "";
        // type_i records how far resolution got: 0 at first, NEXT_1 after a bracket suffix, then
        // one of SKIP_2 through OK_8. After the do-block, each finishing stage runs when its own
        // code is at or above type_i. Most stages then move type_i to SET_OK_7, so a smaller code
        // gets more finishing work. The cascade relies on the codes rising from NEXT_1 to OK_8.
        int type_i;
        bool b_bool;
        int move_i;
        int loop_i;
        // Empty input succeeds with an empty value and a blank kind. No lookup is tried.
        if (z_p.e2s_b(s_endl_s, "")) {
            s_ni.s = "";
            z_p.t_v(z_p.PR, "get_data_b)1");
            return true;
        }
        // A text wrapped in single quotes is a literal. The quotes are removed and each doubled
        // quote becomes one, so 'IT''S' gives IT'S. It returns before uppercasing, so case is
        // kept, and brackets and @ suffixes inside are not interpreted. A lone "'" has length 1
        // and is not taken here.
        if (z_p.length(s_endl_s) > 1 && '\'' == z_p.at_s_c(s_endl_s, 0) && '\'' == z_p.at_s_c(s_endl_s, z_p.length(s_endl_s) - 1)) {
            s_ni.s = z_p.replace_s_s(z_p.substring3_s(s_endl_s, 1, z_p.length(s_endl_s) - 2), "''", "'");
            z_p.t_v(z_p.PR, "get_data_b)2");
            return true;
        }
        // h_s is the trimmed, uppercased name used for all key matching, so names and keys are
        // case-insensitive. s_endl_s keeps the original text for literal parsing and for reading
        // the bracket suffix.
        h_s = z_p.trim_s(z_p.upper_s(s_endl_s));
        type_i = 0;
        ii_zz_l word_hairetu_s = new ii_zz_l();
        ii_zz_l word_s = new ii_zz_l();
        ii_zz_l word_c = new ii_zz_l();
        // The '[' position is reused as a read cursor inside word_hairetu_s.i. A '[' in the first
        // position fails the 0 < test below and is not treated as a suffix.
        word_hairetu_s.i = z_p.index2c_i(s_endl_s, '[');
        if (0 < word_hairetu_s.i) {
            b_bool = true;
            // The name is only the part before '[', trimmed and uppercased. For example, "qty
            // [2;3]" resolves "QTY" and applies the numbers afterwards.
            h_s = z_p.upper_s(z_p.trim_s(z_p.substring3_s(s_endl_s, 0, word_hairetu_s.i)));
            // The cursor now points just past '[' where word_b starts reading the first number.
            word_hairetu_s.i++;
            // When nothing but blanks precede '[', the whole text is treated as the name again.
            // type_i stays 0, so the literal checks below still run on it.
            if (z_p.e2s_b(h_s, "")) {
                h_s = z_p.trim_s(z_p.upper_s(s_endl_s));
                word_hairetu_s.i = 0;
            }
            else if (false == z_p.word_b(word_s, word_hairetu_s, word_c, s_endl_s, ";]", 1))
                b_bool = false;
            else {
                // word_b has read the first number text up to ';' or ']', with the terminator in
                // word_c. After a ';', control characters (codes below a space) are skipped. A
                // second ';' directly after sets j_i to 0, so "X[3;;2]" differs from "X[3;2]" only
                // in the j_i given to set_unicode_s.
                if (';' == word_c.c) {
                    while (z_p.length(s_endl_s) > word_hairetu_s.i && ' ' > z_p.at_s_c(s_endl_s, word_hairetu_s.i))
                        word_hairetu_s.i++;
                    if (z_p.length(s_endl_s) > word_hairetu_s.i && ';' == z_p.at_s_c(s_endl_s, word_hairetu_s.i)) {
                        j_i = 0;
                        word_hairetu_s.i++;
                    }
                }
                // compute_b evaluates the number text and leaves its value in the field compute,
                // which is read at once. If it fails, b_bool goes false and the method returns
                // false with whatever message compute_b set.
                if (!compute_b(word_s.s))
                    b_bool = false;
                else {
                    unicode_i = compute;
                    // Only a position of exactly 0 is rejected here. Any other value computed from
                    // the expression is passed on to set_unicode_s.
                    if (0 == unicode_i) {
                        z_p.err_s = "bad (position) (" + word_s.s + ") ";
                        b_bool = false;
                    }
                    else {
                        // A second number is read, up to ']', only when the first one ended with
                        // ';'. "NAME[5]" leaves keta_i at -1. "NAME[2;3]" gives unicode_i 2,
                        // keta_i 3, j_i 1.
                        if (';' == word_c.c) {
                            if (false == z_p.word_b(word_s, word_hairetu_s, word_c, s_endl_s, "]", 1))
                                b_bool = false;
                            else if (!compute_b(word_s.s))
                                b_bool = false;
                            else
                                keta_i = compute;
                        }
                        // NEXT_1 skips the literal checks below. The name in h_s is resolved as
                        // usual, and the last stage then cuts the result with set_unicode_s.
                        if (b_bool)
                            type_i = NEXT_1;
                    }
                }
            }
            // Any failure inside the suffix (word_b, compute_b or a zero position) ends the call
            // with false. s_ni.s stays empty.
            if (!b_bool) {
                z_p.t_v(z_p.PR, "get_data_b)3");
                return false;
            }
        }
        // Only text without a bracket suffix is tested as a number. The decimal parse is tried
        // first, then the double parse, both on the untrimmed original. On success the text is
        // returned unchanged with kind '-'. OK_8 is above every finishing stage, so literals skip
        // the cascade entirely.
        if (0 == type_i) {
            int hex_i = 0;
            // Secondary trace channel PR2 marks entry into the literal checks and shows type_i at
            // that point.
            z_p.t_v(z_p.PR2, "get_data_b(/for(sw=" + z_p.to_i_s(type_i));
            z_p.to_decimal_d(s_endl_s, '-', z_p.decimal_d(0), 0);
            if (z_p.return_b) {
                s_ni.s = s_endl_s;
                type_c_ni.c = '-';
                type_i = OK_8;
            }
            else {
                z_p.to_double_o(s_endl_s, '-', 0d, 0);
                if (z_p.return_b) {
                    s_ni.s = s_endl_s;
                    type_c_ni.c = '-';
                    type_i = OK_8;
                }
                else {
                    // A hex form is "0X" plus one to four characters, a total length of 3 to 6.
                    // Longer texts such as "0X12345" fall through to name lookup.
                    find_data_s = z_p.upper_s(s_endl_s);
                    if (z_p.starts_with_b(find_data_s, "0X") && 3 <= z_p.length(find_data_s) && 6 >= z_p.length(find_data_s)) {
                        // i is a class field used as scratch here and in many branches below. Its
                        // value after this method is whatever the last branch stored.
                        i = 2;
                        while (z_p.length(find_data_s) > i) {
                            // Digits are taken base 16 up to the first non-hex character, so
                            // "0X4G" uses only the 4. "0x41" gives 4*16+1 = 65, returned as the
                            // one character with that code. If no digit is valid, the character
                            // code is 0.
                            if (-1 == z_p.hex(z_p.at_s_c(find_data_s, i)))
                                break;
                            hex_i = hex_i * 16 + z_p.hex(z_p.at_s_c(find_data_s, i));
                            i++;
                        }
                        // The hex result is a single character. The kind stays blank, and OK_8
                        // skips the rest.
                        s_ni.s = z_p.to_c_s((char) hex_i);
                        type_i = OK_8;
                    }
                }
            }
        }
        // da_data_p is the data item a name resolved to. The second group of @ modifiers needs it
        // non-null, and the SET_NULL_6 stage clears it.
        ii_data_l da_data_p = null;
        // Names, and bracketed names, go through a do/while(false) block used as a breakable
        // scope. A branch that recognizes the name sets find_data_s and type_i and breaks. Falling
        // off the end leaves type_i at 0 or NEXT_1, which sends the name to the generic data
        // lookup after the block.
        if (NEXT_1 >= type_i) {
            do {
                bool bool_nix;
                // An @ modifier is split off only when h_s is longer than two characters. The
                // search starts past the first character, so a leading '@' stays part of the name.
                // "QTY@LENGTH" gives key_s "@LENGTH" and h_s "QTY". With no '@', key_s stays empty
                // and the modifier stage is skipped.
                if (z_p.length(h_s) > 2) {
                    i = z_p.index3c_i(h_s, '@', 1);
                    bool_nix = -1 == i;
                }
                else
                    bool_nix = true;
                if (!bool_nix) {
                    // key_s keeps the '@' so it can be compared with "@COUNT" and the other keys
                    // in the final stage. Everything from the first '@' on is taken as the key.
                    key_s = z_p.upper_s(z_p.substring2_s(h_s, i));
                    h_s = z_p.upper_s(z_p.substring3_s(h_s, 0, i));
                }
                // Names beginning with '_' are system values, tested first as exact matches in a
                // long chain. Each match sets find_data_s and either SET_NULL_6 (blank kind) or
                // SET_PLUS_NULL_5 (kind '+'). Both stages clear da_data_p, so item-specific
                // modifiers such as @OLD fail on these keys with set_data_err2_b.
                if (z_p.starts_with_b(h_s, "_")) {
                    string allkey_s = h_s;
                    // These short keys return single characters that would otherwise start a
                    // prefixed lookup: "_" gives a space, "_$" gives "$", "_#" gives "#", and "_A"
                    // gives "@".
                    if (z_p.e2s_b(allkey_s, "_")) {
                        find_data_s = " ";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_$")) {
                        find_data_s = "$";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_#")) {
                        find_data_s = "#";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_A")) {
                        find_data_s = "@";
                        type_i = SET_NULL_6;
                        break;
                    }
                    // When and_space_s is empty, the key adds nothing. Otherwise it yields " AND("
                    // + value + ")", so the surrounding text needs no extra test for a missing
                    // condition.
                    if (z_p.e2s_b(allkey_s, "_AND_SPACE")) {
                        find_data_s = z_p.e2s_b(and_space_s, "") ? "" : " AND(" + and_space_s + ")";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_ARG")) {
                        find_data_s = arg_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _C, _D, _E, _EC, _N and many later keys simply return strings held in
                    // z_mt_p.db_n. Their text depends on how that object was filled, not on this
                    // method.
                    if (z_p.e2s_b(allkey_s, "_C")) {
                        find_data_s = z_mt_p.db_n.c_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // Each CGI key is an exact match, so "_CGI_INFO" does not catch
                    // "_CGI_INFO_BEGIN" or the other longer names tested after it.
                    if (z_p.e2s_b(allkey_s, "_CGI_INFO")) {
                        find_data_s = z_p.cgi_info_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CGI_INFO_BEGIN")) {
                        find_data_s = z_p.cgi_info_begin_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CGI_INFO_JOB")) {
                        find_data_s = z_p.cgi_info_job_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CGI_INFO_END")) {
                        find_data_s = z_p.cgi_info_end_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _CHECK_TYPE and _CHECK1_TYPE return the same db_n value.
                    if (z_p.e2s_b(allkey_s, "_CHECK_TYPE")) {
                        find_data_s = z_mt_p.db_n.CHECK_TYPE_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK1_TYPE")) {
                        find_data_s = z_mt_p.db_n.CHECK_TYPE_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _CHECK2_TYPE1 joins five type strings with commas, in the order char, nchar,
                    // decimal, datetime, float. The _INT string tested further down is not in the
                    // list.
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1")) {
                        find_data_s = z_p.CHECK2_TYPE1_CHAR_S + "," + z_p.CHECK2_TYPE1_NCHAR_S + "," + z_p.CHECK2_TYPE1_DECIMAL_S + "," + z_p.CHECK2_TYPE1_DATETIME_S + "," + z_p.CHECK2_TYPE1_FLOAT_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1_CHAR")) {
                        find_data_s = z_p.CHECK2_TYPE1_CHAR_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1_NCHAR")) {
                        find_data_s = z_p.CHECK2_TYPE1_NCHAR_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1_DECIMAL")) {
                        find_data_s = z_p.CHECK2_TYPE1_DECIMAL_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1_FLOAT")) {
                        find_data_s = z_p.CHECK2_TYPE1_FLOAT_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1_DATETIME")) {
                        find_data_s = z_p.CHECK2_TYPE1_DATETIME_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE1_INT")) {
                        find_data_s = z_p.CHECK2_TYPE1_INT_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE2_CHAR")) {
                        find_data_s = z_p.CHECK2_TYPE2_CHAR_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE2_NCHAR")) {
                        find_data_s = z_p.CHECK2_TYPE2_NCHAR_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CHECK2_TYPE2_DECIMAL")) {
                        find_data_s = z_p.CHECK2_TYPE2_DECIMAL_S;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // Three spellings return cl_s, as the three spellings further down return
                    // cr_s. With _C, they let an expression assemble by hand the cl_s / c_s / cr_s
                    // pieces that the _CONCAT(...) function builds.
                    if (z_p.e4s_b(allkey_s, "_(C", "_C(", "_CL")) {
                        find_data_s = z_mt_p.db_n.cl_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CODE")) {
                        find_data_s = code_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_CODE39")) {
                        find_data_s = code39_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_COMPUTER")) {
                        // _COMPUTER uppercases the machine name and turns '-' into '_', so "pc-01"
                        // becomes "PC_01". _COMPUTER_NAME below keeps the dashes.
                        find_data_s = z_p.replace_c_s(z_p.upper_s(z_p.machine_name_s()), '-', '_');
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_COMPUTER_NAME")) {
                        find_data_s = z_p.upper_s(z_p.machine_name_s());
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _COUNTER copies the data of entry 0 of da_common_a. It also copies that
                    // entry's kind, from the first character of its type1_s, into type_c_ni.c,
                    // which the SET_NULL_6 stage leaves untouched.
                    if (z_p.e2s_b(allkey_s, "_COUNTER")) {
                        find_data_s = z_p.at_da(z_p.da_common_a, 0).data_s;
                        type_c_ni.c = z_p.at_s_c(z_p.at_da(z_p.da_common_a, 0).type1_s, 0);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e4s_b(allkey_s, "_)C", "_C)", "_CR")) {
                        find_data_s = z_mt_p.db_n.cr_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_D")) {
                        find_data_s = z_mt_p.db_n.d_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _DATA works only when now_kind_b() is true. It then points da_data_p at
                    // da_now_p and uses SET_DATA_4, so the item's data and kind are copied and @
                    // modifiers can use the item. Otherwise the call fails through set_data_err_b.
                    if (z_p.e2s_b(allkey_s, "_DATA")) {
                        if (now_kind_b()) {
                            da_data_p = da_now_p;
                            type_i = SET_DATA_4;
                            break;
                        }
                        z_p.t_v(z_p.PR, "get_data_b)4");
                        return set_data_err_b(s2_si);
                    }
                    // Four keys share one count: the entries of da_data_a minus one, so entry 0 is
                    // not counted. Five entries give "4", which is also the highest index accepted
                    // by _NAME<n>, _SELECT<n> and _LEFT<n>.
                    if (z_p.e5s_b(allkey_s, "_GROUP_COUNT", "_LEFT_COUNT", "_SELECT_COUNT", "_DATA_COUNT")) {
                        find_data_s = z_p.to_i_s(z_p.count_da_i(da_data_a) - 1);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DATA_ALL")) {
                        find_data_s = data_all_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DATA_ALL_SQL")) {
                        find_data_s = data_all_sql_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DATE")) {
                        find_data_s = date_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DATE_GOOD")) {
                        find_data_s = date_good_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DATETIME")) {
                        find_data_s = date_time_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DATETIME_GOOD")) {
                        find_data_s = date_time_good_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DIGIT11")) {
                        find_data_s = digit11_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // db_c, a single character, is returned as one-character text. Later branches
                    // test that character to choose wording in the generated SQL.
                    if (z_p.e2s_b(allkey_s, "_DB")) {
                        find_data_s = z_p.to_c_s(z_p.db_c);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DB_ERROR")) {
                        find_data_s = z_p.db_error_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // With db_c 'I', the separators are "_". With db_c 'D', only the last part
                    // remains. For example, system "ABC" and real_test "REAL" give "I_ABC_R" under
                    // 'I' and "R" under 'D'. Any other db_c uses user_sep_s as the separator.
                    if (z_p.e2s_b(allkey_s, "_DB_HEADER")) {
                        find_data_s = ('D' == z_p.db_c ? "" : "I" + ('I' == z_p.db_c ? "_" : z_mt_p.db_n.user_sep_s) + z_p.system_s + ('I' == z_p.db_c ? "_" : z_mt_p.db_n.user_sep_s)) + z_p.substring3_s(z_p.real_test_s, 0, 1);
                        // Only db_c 'P' turns the header to lower case, after it is fully built.
                        if ('P' == z_p.db_c)
                            find_data_s = z_p.lower_s(find_data_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DB_I_ERROR")) {
                        find_data_s = z_p.db_i_error_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DB_SOFT")) {
                        find_data_s = z_p.db_soft_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DRIVES")) {
                        find_data_s = z_p.drives_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_E")) {
                        find_data_s = z_mt_p.db_n.e_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EC")) {
                        find_data_s = z_mt_p.db_n.ec_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EDIT")) {
                        find_data_s = edit_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EDIT_ERROR")) {
                        find_data_s = edit_error_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_ENVIRONMENT")) {
                        find_data_s = environment_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_ERROR")) {
                        find_data_s = z_p.err_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EXE_NAME")) {
                        find_data_s = z_p.exe_name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EXE_OPTION")) {
                        find_data_s = z_p.exe_option_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EXE_PARAM")) {
                        find_data_s = z_p.exe_param_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_EXE_PATH")) {
                        find_data_s = z_p.exe_path_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_CHAR")) {
                        find_data_s = find_char_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_CHAR_NOT")) {
                        find_data_s = find_char_not_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_CHAR_LAST")) {
                        find_data_s = find_char_last_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_CHAR_LAST_NOT")) {
                        find_data_s = find_char_last_not_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_COUNT")) {
                        find_data_s = find_count_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_REPEAT")) {
                        find_data_s = find_repeat_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_STRING")) {
                        find_data_s = find_string_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_STRING_NOT")) {
                        find_data_s = find_string_not_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_STRING_LAST")) {
                        find_data_s = find_string_last_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FIND_STRING_LAST_NOT")) {
                        find_data_s = find_string_last_not_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FOR")) {
                        find_data_s = z_mt_p.db_n.for_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FOREIGN")) {
                        find_data_s = foreign_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // edit_b expands table_s into word_s. The loop then walks back from the end to
                    // the last '.', and the text after it is kept, so an expanded "X.ITEM" gives
                    // "ITEM".
                    if (z_p.e2s_b(allkey_s, "_FOREIGN_TABLE")) {
                        z_mt_p.edit_b(word_s, table_s);
                        move_i = z_p.length(word_s.s);
                        while (move_i > 0 && '.' != z_p.at_s_c(word_s.s, move_i))
                            move_i--;
                        find_data_s = z_p.substring2_s(word_s.s, move_i + 1);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FROM")) {
                        find_data_s = z_mt_p.db_n.from_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PART")) {
                        find_data_s = z_p.part_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _PI is a fixed text with kind '+', not a computed value, so its precision is
                    // fixed at the digits written here.
                    if (z_p.e2s_b(allkey_s, "_PI")) {
                        find_data_s = "3.14159265358979";
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SETUP")) {
                        find_data_s = z_p.setup_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SPACE")) {
                        find_data_s = space_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SPACE_ERASE")) {
                        find_data_s = space_erase_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL")) {
                        find_data_s = z_p.sql_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_FILE")) {
                        // _SQL_FILE joins job_s, hh_s and mm_s with no separators.
                        find_data_s = z_p.job_s + z_p.hh_s + z_p.mm_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_FILE_COUNT")) {
                        find_data_s = z_p.to_i_s(file_record_cnt);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_FILE_COLUMN")) {
                        find_data_s = z_p.to_i_s(file_column_cnt);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_OLD")) {
                        find_data_s = z_p.sql_old_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FONT")) {
                        find_data_s = z_p.lang_font_org_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FONT_SIZE")) {
                        find_data_s = z_p.to_i_s(z_p.lang_font_org);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FRAMEWORK")) {
                        find_data_s = z_p.to_c_s(z_p.FRAMEWORK_C);
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _FROM_WORK always yields an empty text with kind '+'.
                    if (z_p.e2s_b(allkey_s, "_FROM_WORK")) {
                        find_data_s = "";
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    // _FROM_COUNT counts s_join_a without subtracting one, unlike the data counts.
                    // _FROM<n> accepts n from 1 to this count.
                    if (z_p.e2s_b(allkey_s, "_FROM_COUNT")) {
                        find_data_s = z_p.to_i_s(z_p.count_s_i(s_join_a));
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FROM_DUAL")) {
                        // Each '*' in from_dual_s is replaced by system_s plus the first character
                        // of real_test_s.
                        find_data_s = z_p.replace_s_s(z_mt_p.db_n.from_dual_s, "*", z_p.system_s + z_p.substring3_s(z_p.real_test_s, 0, 1));
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FULL_SIZE")) {
                        find_data_s = full_size_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FUNC_BEGIN")) {
                        find_data_s = z_mt_p.db_n.func_begin_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FUNC_END")) {
                        find_data_s = z_mt_p.db_n.func_end_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_FUNC_RETURNS")) {
                        find_data_s = z_mt_p.db_n.func_returns_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_HAVING")) {
                        find_data_s = having_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_HHMM")) {
                        find_data_s = z_p.hh_s + z_p.mm_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _ICHART and _IPRINT build a path: the bin path, the key without its '_', the
                    // os_c character, the FRAMEWORK_C character, then ".EXE". For "_ICHART" the
                    // file name starts "ICHART". The "2" variants below always give empty text.
                    if (z_p.e3s_b(allkey_s, "_ICHART", "_IPRINT")) {
                        find_data_s = z_p.get_bin_path_s() + z_p.substring2_s(h_s, 1) + z_p.to_c_s(z_p.os_c) + z_p.to_c_s(z_p.FRAMEWORK_C) + ".EXE";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e3s_b(allkey_s, "_ICHART2", "_IPRINT2")) {
                        find_data_s = "";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_INP_OUT")) {
                        find_data_s = z_p.inp_out_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_INPUT")) {
                        find_data_s = z_p.to_c_s(z_p.input_c);
                        type_i = SET_NULL_6;
                        break;
                    }
                    // One is added to get_unicode(), so the position is reported from 1.
                    if (z_p.e2s_b(allkey_s, "_INPUT_POSITION")) {
                        find_data_s = z_p.to_i_s(keyboard_n.get_unicode() + 1);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_INSTANCE")) {
                        find_data_s = z_p.instance_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_I")) {
                        find_data_s = z_p.get_bin_path_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _IDB_L lowercases the whole text "I_" + system_s + "_" + real_test_s.
                    if (z_p.e2s_b(allkey_s, "_IDB_L")) {
                        find_data_s = z_p.lower_s("I_" + z_p.system_s + "_" + z_p.real_test_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_IV")) {
                        find_data_s = z_p.iv_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_JAN")) {
                        find_data_s = jan_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_JOB")) {
                        find_data_s = z_p.job_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_JOB_CGI")) {
                        find_data_s = z_p.job_cgi_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_JOB_NAME")) {
                        find_data_s = z_p.job_name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_JOB_PART")) {
                        find_data_s = job_part_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_JOB_PERMISSION")) {
                        find_data_s = job_permission_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _JSON and _XML (below) report the xml_json value of the last entry of their
                    // list, or "0" when the list is empty, with kind '+'.
                    if (z_p.e2s_b(allkey_s, "_JSON")) {
                        find_data_s = 0 == z_p.count_xm_i(xm_json_a) ? "0" : z_p.to_i_s(z_p.at_xm(xm_json_a, z_p.count_xm_i(xm_json_a) - 1).xml_json);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_PERMISSION")) {
                        find_data_s = sql_permission_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _L and _R return "{" and "}". _Q, _S and _YEN further down return "?", "#"
                    // and a backslash. These let an expression produce characters that have their
                    // own meaning elsewhere in expressions.
                    if (z_p.e2s_b(allkey_s, "_L")) {
                        find_data_s = "{";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LANG")) {
                        find_data_s = z_p.lang_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LANG_SYSTEM")) {
                        find_data_s = z_p.lang_system_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _CHECK2 and _LIST_BOX_COMMENT both return the list box comment.
                    if (z_p.e3s_b(allkey_s, "_CHECK2", "_LIST_BOX_COMMENT")) {
                        find_data_s = z_mt_p.listbox_n.comment_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LOCK1")) {
                        find_data_s = z_mt_p.db_n.lock1_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LOCK2")) {
                        find_data_s = z_mt_p.db_n.lock2_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LOGIN_ID")) {
                        find_data_s = login_id_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LOGIN_ID_ADMIN")) {
                        find_data_s = z_mt_p.db_n.admin_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_LOWER")) {
                        find_data_s = lower_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // These keys pass the whole key to _pmx_s with the current real_test_s and an
                    // empty third argument. In the REAL/TEST variants, the four characters after
                    // "_M_" (offset 3) or "_MM_" (offset 4) replace real_test_s, so "_M_TEST"
                    // passes "TEST".
                    if (z_p.e4s_b(allkey_s, "_M", "_MM", "_MX")) {
                        find_data_s = _pmx_s(h_s, z_p.real_test_s, "", job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e3s_b(allkey_s, "_M_REAL", "_M_TEST")) {
                        find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 3, 4), "", job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e3s_b(allkey_s, "_MM_REAL", "_MM_TEST")) {
                        find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 4, 4), "", job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_MENU_KIND")) {
                        find_data_s = z_p.menu_kind_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_MENU_PERMISSION")) {
                        find_data_s = z_p.menu_permission_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_MENU_SECURITY")) {
                        find_data_s = z_p.menu_security_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_N")) {
                        find_data_s = z_mt_p.db_n.n_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _NAME breaks only when now_kind_b() is true. Otherwise the chain keeps going
                    // and, matching nothing else, reaches the numbered _NAME<n> handling further
                    // down.
                    if (z_p.e2s_b(allkey_s, "_NAME")) {
                        if (now_kind_b()) {
                            find_data_s = da_now_p.name_s;
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // Any exception from the alias call, including the one raised when da_now_p is
                    // null, gives an empty name instead of ending the whole evaluation.
                    if (z_p.e2s_b(allkey_s, "_NAME_SQL")) {
                        try {
                            find_data_s = z_mt_p.set_alias_column_name_s(da_now_p.name_s);
                        }
                        catch (System.Exception) {
                            find_data_s = "";
                        }
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_NEXT")) {
                        find_data_s = next_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_NEW_LINE")) {
                        find_data_s = z_p.new_line_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_NOW_DATE")) {
                        find_data_s = z_mt_p.db_n.now_date_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_NOW0")) {
                        find_data_s = z_mt_p.db_n.now0_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_NOW8")) {
                        find_data_s = z_mt_p.db_n.now8_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_NOW17")) {
                        find_data_s = z_mt_p.db_n.now17_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O")) {
                        find_data_s = o_o_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // These keys without parentheses call o_insert_update_s with just the key. The
                    // parenthesized forms further down store their arguments in o_insert_update_sx
                    // first.
                    if (z_p.e9s_b(allkey_s, "_O_INSERT", "_O_INSERT2", "_O_UPDATE_ADD", "_O_UPDATE_ADD2", "_O_UPDATE_CHANGE", "_O_UPD_CHA", "_O_UPDATE_CHANGE2", "_O_UPD_CHA2")) {
                        find_data_s = o_insert_update_s(h_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_DATA")) {
                        find_data_s = z_mt_p.db_n.o_data_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_DATA_SQL")) {
                        find_data_s = z_mt_p.db_n.o_data_sql_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_DEFAULT")) {
                        find_data_s = z_mt_p.db_n.o_default_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _O_ELSE is o_end_s followed by the literal "  ELSE BEGIN ". _O_IF_END below
                    // joins o_end_s and o_end_if_s with one space.
                    if (z_p.e2s_b(allkey_s, "_O_ELSE")) {
                        find_data_s = z_mt_p.db_n.o_end_s + "  ELSE BEGIN ";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_END")) {
                        find_data_s = z_mt_p.db_n.o_end_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_END_IF")) {
                        find_data_s = z_mt_p.db_n.o_end_if_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_EQUAL")) {
                        find_data_s = z_mt_p.db_n.o_e_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_FD")) {
                        find_data_s = z_mt_p.db_n.o_fd_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_FROM")) {
                        find_data_s = z_mt_p.db_n.o_from_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_FS")) {
                        find_data_s = z_mt_p.db_n.o_fs_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_IF")) {
                        find_data_s = z_mt_p.db_n.o_if_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_IF_END")) {
                        find_data_s = z_mt_p.db_n.o_end_s + " " + z_mt_p.db_n.o_end_if_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_IN1")) {
                        find_data_s = z_mt_p.db_n.o_in1_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_IN2")) {
                        find_data_s = z_mt_p.db_n.o_in2_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _O_INTO returns o_into_s as left by the _O_INTO(...) function. That function
                    // clears it again for every db_c other than 'D', and never fills it for 'M'.
                    if (z_p.e2s_b(allkey_s, "_O_INTO")) {
                        find_data_s = o_into_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_NEW")) {
                        find_data_s = z_mt_p.db_n.o_new_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_OLD")) {
                        find_data_s = z_mt_p.db_n.o_old_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_DECLARE")) {
                        find_data_s = z_mt_p.db_n.o_declare_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_SET")) {
                        find_data_s = z_mt_p.db_n.o_set_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _O_SQL returns the text stored by the last _O_SQL(...) call.
                    if (z_p.e2s_b(allkey_s, "_O_SQL")) {
                        find_data_s = o_sql_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_THEN")) {
                        find_data_s = z_mt_p.db_n.o_then_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_WD")) {
                        find_data_s = z_mt_p.db_n.o_wd_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _O_WHERE adds the condition " AND Z_CANCEL=' '" to o_where_s. _O_WHERE2
                    // returns o_where_s alone.
                    if (z_p.e2s_b(allkey_s, "_O_WHERE")) {
                        find_data_s = o_where_s + " AND Z_CANCEL=' '";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_WHERE2")) {
                        find_data_s = o_where_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_O_WS")) {
                        find_data_s = z_mt_p.db_n.o_ws_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OBJECT_AS")) {
                        find_data_s = z_mt_p.db_n.object_as_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OBJECT_BEGIN")) {
                        find_data_s = z_mt_p.db_n.object_begin_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OBJECT_END")) {
                        find_data_s = z_mt_p.db_n.object_end_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OBJECT_MAIN")) {
                        find_data_s = z_mt_p.db_n.object_main_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // When order_count is 0, the data count minus one is used instead.
                    if (z_p.e2s_b(allkey_s, "_ORDER_COUNT")) {
                        find_data_s = z_p.to_i_s(0 == order_count ? z_p.count_da_i(da_data_a) - 1 : order_count);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OS")) {
                        find_data_s = z_p.to_c_s(z_p.os_c);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OS_DRIVE")) {
                        find_data_s = z_p.os_drive_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_OS_VERSION")) {
                        find_data_s = z_p.os_ver_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_P")) {
                        find_data_s = z_p.dir_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PASS_DAY")) {
                        // Takes the two characters at offset 6 of pass_date_s, the last two of an
                        // eight-character text. An empty pass_date_s gives empty text.
                        find_data_s = z_p.e2s_b(z_mt_p.pass_date_s, "") ? "" : z_p.substring3_s(z_mt_p.pass_date_s, 6, 2);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PASSWORD")) {
                        find_data_s = z_p.password_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PASSWORD64_CHECK")) {
                        find_data_s = z_p.password64_check_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PASSWORD_LINK")) {
                        find_data_s = z_p.password_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PAGE_SW")) {
                        find_data_s = z_p.page_sw_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PATH")) {
                        find_data_s = z_p.get_tmp_path_s("");
                        type_i = SET_NULL_6;
                        break;
                    }
                    // The security keys (_PERMISSION, _PERSON, _SECURITY, _PERSON_NAME,
                    // _PERSON_ADMIN) need sw_security_b. Without it they return false with a "not
                    // ready" message set directly, not through set_data_err_b.
                    if (z_p.e2s_b(allkey_s, "_PERMISSION")) {
                        if (false == sw_security_b) {
                            z_p.err_s = "not ready (" + h_s + ")";
                            z_p.t_v(z_p.PR, "get_data_b)5");
                            return false;
                        }
                        find_data_s = z_p.person_permission_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PERSON")) {
                        if (false == sw_security_b) {
                            z_p.err_s = "not ready (" + h_s + ")";
                            z_p.t_v(z_p.PR, "get_data_b)6");
                            return false;
                        }
                        find_data_s = z_p.person_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SECURITY")) {
                        if (false == sw_security_b) {
                            z_p.err_s = "not ready (" + h_s + ")";
                            z_p.t_v(z_p.PR, "get_data_b)7");
                            return false;
                        }
                        find_data_s = z_p.person_security_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PERSON_NAME")) {
                        if (false == sw_security_b) {
                            z_p.err_s = "not ready (" + h_s + ")";
                            z_p.t_v(z_p.PR, "get_data_b)8");
                            return false;
                        }
                        find_data_s = z_p.person_name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _PP joins menu_permission_s and part_s. _PP1 and _PP2 return each half on
                    // its own.
                    if (z_p.e2s_b(allkey_s, "_PP")) {
                        find_data_s = z_p.menu_permission_s + z_p.part_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PP1")) {
                        find_data_s = z_p.menu_permission_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PP2")) {
                        find_data_s = z_p.part_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROC")) {
                        find_data_s = z_mt_p.db_n.proc_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROC_L")) {
                        find_data_s = z_mt_p.db_n.proc_l_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROC_R")) {
                        find_data_s = z_mt_p.db_n.proc_r_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROGRAM_COUNT")) {
                        // sql_record_cnt_ix and sql_column_cnt_ix are read by fixed slot: 0 for
                        // _SQL_COUNT/_SQL_COLUMN, 1 for _SQL1, 2 for _SQL2, 3 for _PROGRAM_COUNT,
                        // 4 for _SQL_SET and 5 for _SQL_REPEAT.
                        find_data_s = z_p.to_i_s(sql_record_cnt_ix[3]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROGRAM_DATA")) {
                        find_data_s = program_name_data_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROGRAM_KEY")) {
                        find_data_s = program_name_key_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PROGRAM_NO")) {
                        find_data_s = z_p.to_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a));
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Q")) {
                        find_data_s = "?";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_R")) {
                        find_data_s = "}";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RAND()")) {
                        // The db_n rand_s text is wrapped in the two cast strings cast_oracle1_s
                        // and cast_oracle2_s, the same wrapping used for table functions flagged 1
                        // in i_oracle_a.
                        find_data_s = z_mt_p.db_n.cast_oracle1_s + z_mt_p.db_n.rand_s + z_mt_p.db_n.cast_oracle2_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RANDOM")) {
                        find_data_s = z_mt_p.random_s(random_i);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_READ_DATA")) {
                        find_data_s = program_read_data_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_READ1_DATA")) {
                        // _READ1_DATA and _READ2_DATA read slots 0 and 1 of read_nx.
                        find_data_s = read_nx[0].read_data_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_READ2_DATA")) {
                        find_data_s = read_nx[1].read_data_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_REAL_TEST")) {
                        find_data_s = z_p.real_test_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_REAL_TEST_L")) {
                        find_data_s = z_p.lower_s(z_p.real_test_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE_LANG")) {
                        find_data_s = z_p.receive_lang_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE_SYSTEM")) {
                        find_data_s = z_p.receive_system_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE_JOB")) {
                        find_data_s = z_p.receive_job_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE_PERSON")) {
                        find_data_s = z_p.receive_person_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE_COMPUTER_NAME")) {
                        find_data_s = z_p.receive_computer_name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE")) {
                        find_data_s = z_p.receive_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_RECEIVE_SW")) {
                        find_data_s = z_p.receive_sw_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_REGISTRY")) {
                        find_data_s = z_p.registry_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_REPEAT")) {
                        find_data_s = z_mt_p.db_n.repeat_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_S")) {
                        find_data_s = "#";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_PERSON_ADMIN")) {
                        if (false == sw_security_b) {
                            z_p.err_s = "not ready (" + h_s + ")";
                            z_p.t_v(z_p.PR, "get_data_b)9");
                            return false;
                        }
                        // && binds tighter than ||. The security value is returned when it is
                        // PERSON or ADMIN and menu_permission_s is ZZZZ or equals
                        // person_permission_s, or whenever it is GUEST. Any other case gives empty
                        // text with kind '+'.
                        find_data_s = z_p.e3s_b(z_p.person_security_s, "PERSON", "ADMIN") && z_p.e3s_b(z_p.menu_permission_s, "ZZZZ", z_p.person_permission_s) || z_p.e2s_b(z_p.person_security_s, "GUEST") ? z_p.person_security_s : "";
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SERVER")) {
                        // _SERVER turns '-' into '_'. _SERVER_NAME returns the name unchanged.
                        find_data_s = z_p.replace_c_s(z_p.server_name_s, '-', '_');
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SERVER_NAME")) {
                        find_data_s = z_p.server_name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SET")) {
                        find_data_s = z_p.set_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _WHERE_COUNT and _SET_COUNT count da_set_a minus one. This is the upper
                    // bound that _WHERE<n> checks.
                    if (z_p.e3s_b(allkey_s, "_WHERE_COUNT", "_SET_COUNT")) {
                        find_data_s = z_p.to_i_s(z_p.count_da_i(da_set_a) - 1);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SET1")) {
                        find_data_s = z_mt_p.db_n.set1_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SET2")) {
                        find_data_s = z_mt_p.db_n.set2_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SPLIT_COUNT")) {
                        find_data_s = z_p.to_i_s(z_p.split_count);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SPLIT_CHAR_COUNT")) {
                        find_data_s = z_p.to_i_s(split_char_count);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SPLIT_FORM_COUNT")) {
                        find_data_s = z_p.to_i_s(split_form_count);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_1_UPDATE")) {
                        find_data_s = z_p.to_i_s(z_p.db_record_cnt);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_CHAR")) {
                        find_data_s = "CHAR";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_CHAR_SET")) {
                        find_data_s = z_mt_p.db_n.sql_char_set_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_COUNT")) {
                        find_data_s = z_p.to_i_s(sql_record_cnt_ix[0]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_COUNT_123")) {
                        find_data_s = z_p.to_i_s(z_p.sql_count_123);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_COLUMN")) {
                        find_data_s = z_p.to_i_s(sql_column_cnt_ix[0]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_DECIMAL")) {
                        find_data_s = "DECIMAL";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_DATE")) {
                        find_data_s = "DATE";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_DATETIME")) {
                        find_data_s = z_mt_p.db_n.sql_date_time_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_FLOAT")) {
                        find_data_s = "FLOAT";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_INT")) {
                        find_data_s = "INT";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_LENGTH")) {
                        find_data_s = z_mt_p.db_n.sql_length_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_NCHAR")) {
                        find_data_s = z_mt_p.db_n.sql_nchar_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_NULL")) {
                        find_data_s = z_mt_p.db_n.sql_null_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_NVARCHAR")) {
                        find_data_s = z_mt_p.db_n.sql_nvarchar_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_REPEAT_COUNT")) {
                        find_data_s = z_p.to_i_s(sql_record_cnt_ix[5]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_REPEAT_COLUMN")) {
                        find_data_s = z_p.to_i_s(sql_column_cnt_ix[5]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_SET_COUNT")) {
                        find_data_s = z_p.to_i_s(sql_record_cnt_ix[4]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_SET_COLUMN")) {
                        find_data_s = z_p.to_i_s(sql_column_cnt_ix[4]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL_VARCHAR")) {
                        find_data_s = z_mt_p.db_n.sql_varchar_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL1_COUNT")) {
                        find_data_s = z_p.to_i_s(sql_record_cnt_ix[1]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL1_COLUMN")) {
                        find_data_s = z_p.to_i_s(sql_column_cnt_ix[1]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL2_COUNT")) {
                        find_data_s = z_p.to_i_s(sql_record_cnt_ix[2]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SQL2_COLUMN")) {
                        find_data_s = z_p.to_i_s(sql_column_cnt_ix[2]);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_START")) {
                        // _START returns the data of entry 0 of da_data_a, the entry left out of
                        // the data counts.
                        find_data_s = z_p.at_da(da_data_a, 0).data_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_STRING_0_9")) {
                        find_data_s = "0123456789";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_STRING_A_Z")) {
                        find_data_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SUBSTR")) {
                        find_data_s = z_mt_p.db_n.substr_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SYSTEM")) {
                        find_data_s = z_p.system_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SYSTEM_L")) {
                        find_data_s = z_p.lower_s(z_p.system_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_SYSTEM_NAME")) {
                        find_data_s = z_p.system_name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_T")) {
                        find_data_s = table_alias_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TABLE")) {
                        // _TABLE fails through set_data_err_b when table_s is empty. Otherwise the
                        // text is passed through edit_b before it is returned.
                        if (z_p.e2s_b(table_s, "")) {
                            z_p.t_v(z_p.PR, "get_data_b)10");
                            return set_data_err_b(s2_si);
                        }
                        z_mt_p.edit_b(word_s, table_s);
                        find_data_s = word_s.s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TIMEOUT_CONNECT")) {
                        find_data_s = z_p.to_i_s(z_p.timeout_connect);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TIMEOUT_SQL")) {
                        find_data_s = z_p.to_i_s(z_p.timeout_sql);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TMP")) {
                        find_data_s = z_p.get_tmp_path_s(z_p.dir_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TODAY")) {
                        // _TODAY and _TODAY_TIME come from sql_n. The _CLIENT variants below cut
                        // the local date_time_s text to 8 and 17 characters.
                        find_data_s = z_mt_p.sql_n.sql_date_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TODAY_CLIENT")) {
                        find_data_s = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 8);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TODAY_TIME")) {
                        find_data_s = z_mt_p.sql_n.sql_time_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TODAY_TIME_CLIENT")) {
                        find_data_s = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 17);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_TRIM")) {
                        find_data_s = z_p.trim_trim_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_UPPER")) {
                        find_data_s = upper_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_URL")) {
                        find_data_s = url_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_URL_DECODE")) {
                        find_data_s = url_decode_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_URL_ENCODE")) {
                        find_data_s = url_encode_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_USER")) {
                        find_data_s = z_p.user_name_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_USER_DOMAIN")) {
                        find_data_s = System.Environment.UserDomainName;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_UTF8_GET")) {
                        find_data_s = z_p.to1_i_s(z_mt_p.db_n.utf8_get);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_UTF8_SET")) {
                        find_data_s = z_p.to1_i_s(z_mt_p.db_n.utf8_set);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_VARIABLE")) {
                        find_data_s = variable_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_VERSION1")) {
                        find_data_s = z_p.to_i_s(z_p.version_n.VERSION1);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_VERSION2")) {
                        find_data_s = z_p.to_i_s(z_p.version_n.VERSION2);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    // The W family passes inp_out_s, or one letter cut from the key, as _pmx_s's
                    // third argument. "_W_INP" and "_W_I" both give the "I" at offset 3.
                    // "_W_REAL_OUT" gives "REAL" from offset 3 and "O" from offset 8. The _WW
                    // forms shift every offset by one.
                    if (z_p.e4s_b(allkey_s, "_W", "_WW", "_WX")) {
                        find_data_s = _pmx_s(h_s, z_p.real_test_s, z_p.inp_out_s, job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e5s_b(allkey_s, "_W_I", "_W_INP", "_W_O", "_W_OUT")) {
                        find_data_s = _pmx_s(h_s, z_p.real_test_s, z_p.substring3_s(h_s, 3, 1), job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e3s_b(allkey_s, "_W_REAL", "_W_TEST")) {
                        find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 3, 4), z_p.inp_out_s, job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e9s_b(allkey_s, "_W_REAL_I", "_W_REAL_INP", "_W_REAL_O", "_W_REAL_OUT", "_W_TEST_I", "_W_TEST_INP", "_W_TEST_O", "_W_TEST_OUT")) {
                        find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 3, 4), z_p.substring3_s(h_s, 8, 1), job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e5s_b(allkey_s, "_WW_I", "_WW_INP", "_WW_O", "_WW_OUT")) {
                        find_data_s = _pmx_s(h_s, z_p.real_test_s, z_p.substring3_s(h_s, 4, 1), job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e3s_b(allkey_s, "_WW_REAL", "_WW_TEST")) {
                        find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 4, 4), z_p.inp_out_s, job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e9s_b(allkey_s, "_WW_REAL_I", "_WW_REAL_INP", "_WW_REAL_O", "_WW_REAL_OUT", "_WW_TEST_I", "_WW_TEST_INP", "_WW_TEST_O", "_WW_TEST_OUT")) {
                        find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 4, 4), z_p.substring3_s(h_s, 9, 1), job_permission_s, job_part_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                    // The value is returned before where_and_s is set to "AND". After _WHERE## or
                    // _WHERE1 set it to "WHERE", the first use yields "WHERE" and later uses yield
                    // "AND".
                    if (z_p.e2s_b(allkey_s, "_WHERE_AND")) {
                        find_data_s = where_and_s;
                        where_and_s = "AND";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_WINDOW")) {
                        find_data_s = z_mt_p.window_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DRIVE_FREE")) {
                        find_data_s = drive_free_s;
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_DRIVE_TYPE")) {
                        find_data_s = drive_type_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_WMI")) {
                        find_data_s = wmi_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_WORK")) {
                        find_data_s = z_mt_p.work_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_WORK_TABLE")) {
                        find_data_s = z_mt_p.work_table_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_X")) {
                        find_data_s = z_p.x_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_XML")) {
                        find_data_s = 0 == z_p.count_xm_i(xm_xml_a) ? "0" : z_p.to_i_s(z_p.at_xm(xm_xml_a, z_p.count_xm_i(xm_xml_a) - 1).xml_json);
                        type_i = SET_PLUS_NULL_5;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_YEN")) {
                        find_data_s = "\\";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_ALL_NAME")) {
                        find_data_s = z_mt_p.z_all_name_s("");
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_ALL_NAME_VALUE")) {
                        find_data_s = z_mt_p.z_all_name_s("'");
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_CREATE")) {
                        find_data_s = z_mt_p.z_create_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_INSERT_NAME")) {
                        find_data_s = z_mt_p.z_insert_name_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_INSERT_VALUE")) {
                        find_data_s = z_mt_p.z_insert_value_s();
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_UPDATE_ADD")) {
                        find_data_s = z_mt_p.z_update_s("ADD", "", "");
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_UPDATE_CANCEL")) {
                        find_data_s = z_mt_p.z_update_s("CANCEL", "", "");
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_Z_UPDATE_CHANGE")) {
                        find_data_s = z_mt_p.z_update_s("CHANGE", "", "");
                        type_i = SET_NULL_6;
                        break;
                    }
                    // The bare "_(SUBSTR" and "_)SUBSTR" keys are matched exactly before the
                    // generic "_(" / "_)" handling below. The open form gives substr_s + "(", the
                    // close form ")".
                    if (z_p.e2s_b(allkey_s, "_(SUBSTR")) {
                        find_data_s = z_mt_p.db_n.substr_s + "(";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.e2s_b(allkey_s, "_)SUBSTR")) {
                        find_data_s = ")";
                        type_i = SET_NULL_6;
                        break;
                    }
                    // No exact key matched. What follows handles function-like forms: names looked
                    // up in the db_n tables, parenthesized built-ins, generic pass-through calls
                    // and the '&' comparison form. Each branch that produces text breaks out of
                    // the block.
                    string s1_s = "";
                    string s2_s = "";
                    int k_i = -1;
                    int i_i = 1;
                    int function_word_nix = 0;
                    int j1_i = 0;
                    int start_char_i = 0;
                    // The '(' is searched for from offset 2 onward. For "_ABS(X)" it is found at
                    // 4, and the name looked up below is the text from offset 1 to 4, "ABS".
                    int keta_i1 = z_p.index3c_i(h_s, '(', 2);
                    if (-1 == keta_i1) {
                        // Without a '(', the bare forms "_(NAME" and "_)NAME" take the name from
                        // offset 2 to the end. They return only the opening or closing text of
                        // that function.
                        if (z_p.starts_with_b(h_s, "_(") || z_p.starts_with_b(h_s, "_)")) {
                            i_i = 2;
                            keta_i1 = z_p.length(h_s);
                        }
                    }
                    if (-1 != keta_i1)
                        k_i = z_p.index2as_i(z_mt_p.db_n.s_k_a, z_p.substring3_s(h_s, i_i, keta_i1 - i_i));
                    // A name found in s_k_a takes its opening text s1_s and closing text s2_s from
                    // the parallel arrays at the same index. With both empty, the key itself is
                    // the opening. With no closing text, "(" and ")" are supplied, so "ABS"
                    // becomes "ABS(" ... ")".
                    if (-1 != k_i) {
                        s1_s = z_p.at_s(z_mt_p.db_n.s_s1_a, k_i);
                        s2_s = z_p.at_s(z_mt_p.db_n.s_s2_a, k_i);
                        if (z_p.e2s_b(s1_s + s2_s, ""))
                            s1_s = z_p.at_s(z_mt_p.db_n.s_k_a, k_i);
                        if (z_p.e2s_b(s2_s, "")) {
                            s1_s += "(";
                            s2_s = ")";
                        }
                        // Entries flagged 1 in i_oracle_a are wrapped in the two cast strings,
                        // which go outside the opening and closing text.
                        if (1 == z_p.at_i(z_mt_p.db_n.i_oracle_a, k_i)) {
                            s1_s = z_mt_p.db_n.cast_oracle1_s + s1_s;
                            s2_s += z_mt_p.db_n.cast_oracle2_s;
                        }
                        // For the bare "_(" form the opening text is returned, and for "_)" the
                        // closing text. An expression can then place arguments between the two by
                        // hand.
                        if (2 == i_i) {
                            if (z_p.starts_with_b(h_s, "_(")) {
                                find_data_s = s1_s;
                                type_i = SET_NULL_6;
                                break;
                            }
                            find_data_s = s2_s;
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // Only names ending in ')' are function calls. prefix_i becomes the length of
                    // "_NAME(" so the arguments start there. parameter_need_i is the minimum
                    // argument count (negative values choose special modes). The other locals
                    // choose between the remaining branches.
                    if (z_p.ends_with_b(h_s, ")")) {
                        int prefix_i = 0;
                        int function_start_i = 0;
                        int parameter_need_i = 1;
                        int ns_i = 0;
                        int oracle_i = 0;
                        // Table functions take their argument count from i_cnt_a at the same index
                        // as s_k_a.
                        if (-1 != k_i) {
                            prefix_i = keta_i1 + 1;
                            parameter_need_i = z_p.at_i(z_mt_p.db_n.i_cnt_a, k_i);
                        }
                        else if (z_p.starts_with_b(h_s, "_CONCAT(")) {
                            prefix_i = 8;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_CONTINUE(")) {
                            // _CONTINUE sets function_start_i to -1, which makes its argument text
                            // pile up in continue_s instead of producing output.
                            prefix_i = 10;
                            function_start_i = -1;
                        }
                        else if (z_p.starts_with_b(h_s, "_DATE(")) {
                            // function_start_i 1 marks the _DATE-based forms. They pass the first
                            // argument through func_date_s with that flag.
                            prefix_i = 6;
                            function_start_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_DAY_CHAR(")) {
                            prefix_i = 10;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_DAY_DATE(")) {
                            prefix_i = 10;
                            parameter_need_i = 2;
                            function_start_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_DIV(")) {
                            prefix_i = 5;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_FIND(")) {
                            prefix_i = 6;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_FUNC(")) {
                            prefix_i = 6;
                        }
                        else if (z_p.starts_with_b(h_s, "_JSON(")) {
                            // function_word_nix 2 selects JSON and 1 selects XML. j1_i 1 (the "2"
                            // variants) turns off value escaping and lets JSON values already
                            // wrapped in braces go in unquoted. start_char_i 1 lowercases names,
                            // and 2 keeps the first letter and lowercases the rest.
                            prefix_i = 6;
                            function_word_nix = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_JSON_L(")) {
                            prefix_i = 8;
                            function_word_nix = 2;
                            start_char_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_JSON_P(")) {
                            prefix_i = 8;
                            function_word_nix = 2;
                            start_char_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_JSON2(")) {
                            prefix_i = 7;
                            function_word_nix = 2;
                            j1_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_JSON2_L(")) {
                            prefix_i = 9;
                            function_word_nix = 2;
                            j1_i = 1;
                            start_char_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_JSON2_P(")) {
                            prefix_i = 9;
                            function_word_nix = 2;
                            j1_i = 1;
                            start_char_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_INPUT(")) {
                            prefix_i = 7;
                            parameter_need_i = 3;
                        }
                        else if (z_p.starts_with_b(h_s, "_L(")) {
                            prefix_i = 3;
                        }
                        else if (z_p.starts_with_b(h_s, "_MOD(")) {
                            prefix_i = 5;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_IF(")) {
                            // Negative parameter_need_i values do not count arguments. They choose
                            // the rewriting modes of _O_IF (-1), _O_SET (-2) and _O_SQL (-5)
                            // further down.
                            prefix_i = 6;
                            parameter_need_i = -1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_INSERT(")) {
                            // oracle_i marks the insert/update forms. Their arguments are handed
                            // to o_insert_update_s through the o_insert_update_sx field.
                            prefix_i = 10;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_INSERT2(")) {
                            prefix_i = 11;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_INTO(")) {
                            prefix_i = 8;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_SET(")) {
                            prefix_i = 7;
                            parameter_need_i = -2;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_SQL(")) {
                            prefix_i = 7;
                            parameter_need_i = -5;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_UPDATE_ADD(")) {
                            prefix_i = 14;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_UPDATE_ADD2(")) {
                            prefix_i = 15;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_UPDATE_CHANGE(")) {
                            prefix_i = 17;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_UPD_CHA(")) {
                            prefix_i = 11;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_UPDATE_CHANGE2(")) {
                            prefix_i = 18;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_O_UPD_CHA2(")) {
                            prefix_i = 12;
                            parameter_need_i = 1;
                            oracle_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_P(")) {
                            prefix_i = 3;
                        }
                        else if (z_p.starts_with_b(h_s, "_R(")) {
                            // _R needs three arguments, which the prefix-3 branch below uses as a
                            // text replacement.
                            prefix_i = 3;
                            parameter_need_i = 3;
                        }
                        else if (z_p.starts_with_b(h_s, "_REPEAT(")) {
                            prefix_i = 8;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_ROUNDUP(")) {
                            prefix_i = 9;
                            parameter_need_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_SUBSTR(")) {
                            prefix_i = 8;
                            parameter_need_i = 3;
                        }
                        else if (z_p.starts_with_b(h_s, "_WEEK_CHAR(")) {
                            prefix_i = 11;
                        }
                        else if (z_p.starts_with_b(h_s, "_WEEK_DATE(")) {
                            prefix_i = 11;
                            function_start_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_XML(")) {
                            prefix_i = 5;
                            function_word_nix = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_XML_L(")) {
                            prefix_i = 7;
                            function_word_nix = 1;
                            start_char_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_XML_P(")) {
                            prefix_i = 7;
                            function_word_nix = 1;
                            start_char_i = 2;
                        }
                        else if (z_p.starts_with_b(h_s, "_XML2(")) {
                            prefix_i = 6;
                            function_word_nix = 1;
                            j1_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_XML2_L(")) {
                            prefix_i = 8;
                            function_word_nix = 1;
                            j1_i = 1;
                            start_char_i = 1;
                        }
                        else if (z_p.starts_with_b(h_s, "_XML2_P(")) {
                            prefix_i = 8;
                            function_word_nix = 1;
                            j1_i = 1;
                            start_char_i = 2;
                        }
                        else {
                            // Any other name with parentheses is passed through as a plain call.
                            // ns_i 1 makes it come out as the name without '_', then the arguments
                            // joined with commas.
                            prefix_i = z_p.index2c_i(h_s, '(') + 1;
                            if (-1 != prefix_i)
                                ns_i = 1;
                            else
                                prefix_i = -1;
                        }
                        if (prefix_i > -1) {
                            string s_s;
                            ii_zz_l s_ni1;
                            ii_zz_l type_c_ni1;
                            ii_zz_l s_ni2;
                            // s_s is the argument text between the prefix and the final ')'. For
                            // "_DIV(A;B)", prefix 5 and length 9 give substring(5, 3), "A;B".
                            s_s = z_p.substring3_s(h_s, prefix_i, z_p.length(h_s) - prefix_i - 1);
                            // _L and _P act on the argument text itself, which was already
                            // uppercased with h_s. "_L(ABC)" gives "abc", and "_P(HELLO)" gives
                            // "Hello".
                            if (0 == ns_i && 3 == prefix_i) {
                                if (z_p.starts_with_b(h_s, "_L(")) {
                                    find_data_s = z_p.lower_s(s_s);
                                    type_i = SET_NULL_6;
                                    break;
                                }
                                if (z_p.starts_with_b(h_s, "_P(")) {
                                    find_data_s = z_p.upper_s(z_p.substring3_s(s_s, 0, 1)) + z_p.lower_s(z_p.substring2_s(s_s, 1));
                                    type_i = SET_NULL_6;
                                    break;
                                }
                            }
                            // An argument that is one parenthesized name, with no ';' or space, is
                            // replaced by that name's value through a recursive call. An empty
                            // value becomes "0" for kinds '+' and '-' and a single space
                            // otherwise, so the generated text is never left empty.
                            if (z_p.starts_with_b(s_s, "(") && z_p.ends_with_b(s_s, ")") && -1 == z_p.index2c_i(s_s, ';') && -1 == z_p.index2c_i(s_s, ' ')) {
                                s_ni1 = new ii_zz_l();
                                type_c_ni1 = new ii_zz_l();
                                if (get_data_b(s_ni1, type_c_ni1, z_p.substring3_s(s_s, 1, z_p.length(s_s) - 2))) {
                                    s_s = s_ni1.s;
                                    if (z_p.e2s_b(s_s, "")) {
                                        if (z_p.e3c_b(type_c_ni1.c, '+', '-'))
                                            s_s = "0";
                                        else
                                            s_s = " ";
                                    }
                                }
                                else {
                                    z_p.err_s = "not found (data name) " + s_s + " (" + h_s + ")";
                                    z_p.t_v(z_p.PR, "get_data_b)11");
                                    return false;
                                }
                            }
                            // _CONTINUE appends its argument to the continue_s field and yields
                            // empty text. The next function call puts all the gathered text in
                            // front of its own argument. Pieces must therefore come in order and
                            // be followed by exactly the call that consumes them.
                            if (-1 == function_start_i) {
                                continue_s += s_s;
                                find_data_s = "";
                                type_i = SET_NULL_6;
                                break;
                            }
                            // continue_s is emptied as soon as it is used, so a later function
                            // call starts clean.
                            s_s = continue_s + s_s;
                            continue_s = "";
                            // In the rewriting modes the argument is not split on ';'. One-letter
                            // qualifiers before a '.' at a word start are rewritten: C. is
                            // dropped, F. becomes o_fd_s or o_fs_s, W. becomes o_wd_s or o_ws_s.
                            // _O_SQL takes the _s forms and _O_IF/_O_SET the _d forms.
                            if (0 > parameter_need_i) {
                                string nw1_s = "";
                                string s1_x_s = "";
                                string s2_x_s = "";
                                // These characters end a word, so they decide whether a letter
                                // before '.' starts a word and where a following name ends.
                                string separate_without_bracket_s = " ()+-*/%=<>!,;:";
                                int start_word_i = 0;
                                int prefix_len_i = 0;
                                int end_word_i;
                                // _O_SQL clears o_sql_s first, so the field holds only this call's
                                // text when the _O_SQL key reads it.
                                if (-5 == parameter_need_i) {
                                    o_sql_s = "";
                                }
                                // In _O_SET, the marker "(=)" is replaced by o_from_s before the
                                // qualifiers are scanned.
                                if (-2 == parameter_need_i) {
                                    s_s = z_p.replace_s_s(s_s, "(=)", z_mt_p.db_n.o_from_s);
                                }
                                // The scan starts at 1 because a qualifier needs a letter before
                                // the '.'. Text between qualifiers is copied as it is when the
                                // next qualifier is found. For _O_SET, "F.QTY=W.QTY" becomes
                                // o_fd_s + "QTY=" + o_wd_s + "QTY".
                                for (move_i = 1; move_i < z_p.length(s_s); move_i++) {
                                    if ('.' == z_p.at_s_c(s_s, move_i)) {
                                        prefix_len_i = 0;
                                        s2_x_s = "";
                                        // The letter counts only at position 0 or after a
                                        // separator, so a column name such as "CALC.X" is not
                                        // taken as a "C." qualifier.
                                        if (z_p.e4c_b(z_p.to_upper_c(z_p.at_s_c(s_s, move_i - 1)), 'C', 'F', 'W') && (1 == move_i || -1 != z_p.index2c_i(separate_without_bracket_s, z_p.at_s_c(s_s, move_i - 2)))) {
                                            prefix_len_i = 1;
                                            if ('F' == z_p.to_upper_c(z_p.at_s_c(s_s, move_i - 1)))
                                                s2_x_s = -5 < parameter_need_i ? z_mt_p.db_n.o_fd_s : z_mt_p.db_n.o_fs_s;
                                            else if ('W' == z_p.to_upper_c(z_p.at_s_c(s_s, move_i - 1)))
                                                s2_x_s = -5 < parameter_need_i ? z_mt_p.db_n.o_wd_s : z_mt_p.db_n.o_ws_s;
                                            // Text from the last word start up to just before the
                                            // letter is kept, then the replacement prefix is
                                            // added. The letter and '.' themselves are dropped.
                                            s1_x_s = s1_x_s + z_p.substring3_s(s_s, start_word_i, move_i - prefix_len_i - start_word_i) + s2_x_s;
                                            start_word_i = move_i + 1;
                                            // When the qualifier has no name after it (the '.' is
                                            // last or is followed by a separator), the last name
                                            // read after a qualifier (nw1_s) is repeated. "W.A=F."
                                            // therefore ends in o_fd_s + "A". Otherwise the
                                            // following name is remembered for such a later use.
                                            if (move_i + 1 == z_p.length(s_s) || -1 != z_p.index2c_i(separate_without_bracket_s, z_p.at_s_c(s_s, move_i + 1)))
                                                s1_x_s += nw1_s;
                                            else {
                                                end_word_i = start_word_i;
                                                while (end_word_i < z_p.length(s_s) && -1 == z_p.index2c_i(separate_without_bracket_s, z_p.at_s_c(s_s, end_word_i)))
                                                    end_word_i++;
                                                nw1_s = z_p.substring3_s(s_s, start_word_i, end_word_i - start_word_i);
                                            }
                                        }
                                    }
                                }
                                // The text after the last qualifier is added unchanged.
                                s1_x_s += z_p.substring2_s(s_s, start_word_i);
                                // _O_IF wraps the text in o_if_s ... o_then_s + " BEGIN". _O_SET
                                // wraps it in o_set_s ... ";". _O_SQL returns the text and also
                                // stores it, after a space, in o_sql_s.
                                if (-1 == parameter_need_i)
                                    find_data_s = z_mt_p.db_n.o_if_s + s1_x_s + z_mt_p.db_n.o_then_s + " BEGIN";
                                else if (-2 == parameter_need_i)
                                    find_data_s = z_mt_p.db_n.o_set_s + s1_x_s + ";";
                                else {
                                    find_data_s = s1_x_s;
                                    o_sql_s = o_sql_s + " " + s1_x_s;
                                }
                                type_i = SET_NULL_6;
                                break;
                            }
                            string[] parameter_sx;
                            int parameter_count_i;
                            // Arguments are split on every ';'. There is no quoting or nesting at
                            // this point, so a ';' inside an argument always splits it.
                            parameter_sx = z_p.split_sx(s_s, ';');
                            parameter_count_i = z_p.count_sx_i(parameter_sx);
                            // For XML and JSON forms, each argument is a data name whose value is
                            // fetched with the overload whose last argument is 0. The field name
                            // is the part after the first '.', or the whole argument when it has
                            // no '.'.
                            if (0 != function_word_nix) {
                                int u_i;
                                int u2_i;
                                int utf_8_i;
                                int utf16_i;
                                string place_start_s;
                                string place_end_s;
                                string place_mark_s;
                                string name_s;
                                u_i = 1;
                                u2_i = 2;
                                utf_8_i = 1;
                                utf16_i = 2;
                                find_data_s = "";
                                s_ni1 = new ii_zz_l();
                                type_c_ni1 = new ii_zz_l();
                                place_start_s = "";
                                place_end_s = "";
                                place_mark_s = "";
                                // JSON output is wrapped in braces. The first field has no comma
                                // before it because place_start_s changes to "," only after the
                                // first field is written.
                                if (u2_i == function_word_nix) {
                                    place_start_s = "{";
                                    place_end_s = "}";
                                }
                                for (move_i = 0; move_i < parameter_count_i; move_i++) {
                                    // A single unknown argument fails the whole call with a
                                    // message naming that argument and the full expression.
                                    if (false == get_data_b(s_ni1, type_c_ni1, parameter_sx[move_i], 0)) {
                                        z_p.err_s = "not found (data name) " + parameter_sx[move_i] + " (" + h_s + ")";
                                        z_p.t_v(z_p.PR, "get_data_b)12");
                                        return false;
                                    }
                                    name_s = z_p.substring2_s(parameter_sx[move_i], z_p.index2c_i(parameter_sx[move_i], '.') + 1);
                                    // Names come from the uppercased expression, so without
                                    // start_char_i they stay upper case. A value of 1 lowercases
                                    // them, and 2 keeps the first letter and lowercases the rest
                                    // ("ITEM" becomes "Item").
                                    if (utf_8_i == start_char_i)
                                        name_s = z_p.lower_s(name_s);
                                    else if (utf16_i == start_char_i)
                                        name_s = z_p.substring3_s(name_s, 0, 1) + z_p.lower_s(z_p.substring2_s(name_s, 1));
                                    // Only the forms without "2" escape values. JSON escapes
                                    // backslash, quote and slash, with the backslash escaped first
                                    // so later escapes are not doubled. XML escapes &, < and >,
                                    // with & first for the same reason.
                                    if (0 == j1_i) {
                                        if (u2_i == function_word_nix) {
                                            s_ni1.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(s_ni1.s, "\\", "\\\\"), "\"", "\\\""), "/", "\\/");
                                        }
                                        else {
                                            s_ni1.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(s_ni1.s, "&", "&amp;"), "<", "&lt;"), ">", "&gt;");
                                            // Quotes are escaped in XML only from the second
                                            // argument on. The first argument becomes element
                                            // text, and the others become quoted attributes.
                                            if (0 != move_i)
                                                s_ni1.s = z_p.replace_s_s(s_ni1.s, "\"", "&quot;");
                                        }
                                    }
                                    place_mark_s = "";
                                    // XML values always get quotes. JSON values get them unless
                                    // the kind is '+', '-' or 'E'. In the JSON "2" variants, a
                                    // value already wrapped in braces goes in bare, so objects can
                                    // be nested.
                                    if (u_i == function_word_nix || (u2_i == function_word_nix && !z_p.e4c_b(type_c_ni1.c, '+', '-', 'E'))) {
                                        if (!(0 != j1_i && u_i != function_word_nix && 0 != z_p.length(s_ni1.s) && z_p.e2s_b(z_p.substring3_s(s_ni1.s, 0, 1), "{") && z_p.e2s_b(z_p.substring3_s(s_ni1.s, z_p.length(s_ni1.s) - 1, 1), "}")))
                                            place_mark_s = "\"";
                                    }
                                    // For XML, the first argument opens the element, and its value
                                    // and closing tag are held in place_end_s.
                                    // "_XML(T.ITEM;T.CODE)" thus gives <ITEM
                                    // CODE="c">value</ITEM>, with attributes between.
                                    if (0 == move_i && u_i == function_word_nix) {
                                        find_data_s = find_data_s + "<" + name_s;
                                        place_end_s = ">" + s_ni1.s + "</" + name_s + ">";
                                    }
                                    else
                                        find_data_s = find_data_s + place_start_s + (u_i == function_word_nix ? " " : "\"") + name_s + (u_i == function_word_nix ? "=" : "\":") + place_mark_s + s_ni1.s + place_mark_s;
                                    if (u2_i == function_word_nix)
                                        place_start_s = ",";
                                }
                                find_data_s += place_end_s;
                                type_i = SET_NULL_6;
                                break;
                            }
                            // Only too few arguments are an error. Extra arguments are accepted,
                            // and most branches ignore them.
                            if (parameter_count_i < parameter_need_i) {
                                z_p.err_s = "under (parameter count) (" + z_p.to_i_s(parameter_count_i) + "<" + z_p.to_i_s(parameter_need_i) + ")(" + h_s + ")";
                                z_p.t_v(z_p.PR, "get_data_b)13");
                                return false;
                            }
                            string[] parameter_x_sx = new string[parameter_count_i];
                            for (move_i = 0; move_i < parameter_count_i; move_i++) {
                                parameter_sx[move_i] = z_p.trim_s(parameter_sx[move_i]);
                                // Trimmed arguments wrapped in parentheses or double quotes are
                                // evaluated recursively. A double-quoted one is then turned into
                                // an SQL string literal through sql_string_s inside single quotes.
                                // Other arguments are used as the raw text.
                                if ((z_p.starts_with_b(parameter_sx[move_i], "(") && z_p.ends_with_b(parameter_sx[move_i], ")")) || (z_p.starts_with_b(parameter_sx[move_i], "\"") && z_p.ends_with_b(parameter_sx[move_i], "\""))) {
                                    s_ni2 = new ii_zz_l();
                                    type_c_ni1 = new ii_zz_l();
                                    b_bool = get_data_b(s_ni2, type_c_ni1, z_p.substring3_s(parameter_sx[move_i], 1, z_p.length(parameter_sx[move_i]) - 2));
                                    if (b_bool)
                                        parameter_x_sx[move_i] = s_ni2.s;
                                    else {
                                        z_p.err_s = "not found (data name) " + parameter_sx[move_i] + " (" + h_s + ")";
                                        z_p.t_v(z_p.PR, "get_data_b)14");
                                        return false;
                                    }
                                    if (z_p.starts_with_b(parameter_sx[move_i], "\"") && z_p.ends_with_b(parameter_sx[move_i], "\""))
                                        parameter_x_sx[move_i] = "'" + z_mt_p.sql_string_s(parameter_x_sx[move_i]) + "'";
                                    // An empty quoted result "''" is widened to "' '", so an empty
                                    // value is written as a single blank.
                                    if (z_p.e2s_b(parameter_x_sx[move_i], "''"))
                                        parameter_x_sx[move_i] = "' '";
                                }
                                else
                                    parameter_x_sx[move_i] = parameter_sx[move_i];
                                // Except in _R, an argument starting with '.' gets table_alias_s
                                // in front, so ".QTY" refers to the current table alias.
                                if (!z_p.starts_with_b(h_s, "_R(")) {
                                    if (z_p.starts_with_b(parameter_x_sx[move_i], "."))
                                        parameter_x_sx[move_i] = table_alias_s + parameter_x_sx[move_i];
                                }
                            }
                            // The insert/update forms hand their arguments over through the
                            // o_insert_update_sx field. They call o_insert_update_s with the name
                            // without its '(' so it matches the bare key forms.
                            if (0 != oracle_i) {
                                o_insert_update_sx = parameter_x_sx;
                                find_data_s = o_insert_update_s(z_p.substring3_s(h_s, 0, prefix_i - 1));
                                type_i = SET_NULL_6;
                                break;
                            }
                            // A generic call keeps its name, '(' included, from offset 1.
                            // "_COALESCE(A;B)" becomes "COALESCE(A,B)".
                            if (1 == ns_i) {
                                find_data_s = z_p.substring3_s(h_s, 1, prefix_i - 1) + parameter_x_sx[0];
                                for (loop_i = 1; loop_i < parameter_count_i; loop_i++)
                                    find_data_s = find_data_s + "," + parameter_x_sx[loop_i];
                                find_data_s += ")";
                                type_i = SET_NULL_6;
                                break;
                            }
                            if (-1 != k_i) {
                                // For _ATAN2 the first two arguments change places when db_c is
                                // 'I'.
                                if (z_p.starts_with_b(h_s, "_ATAN2")) {
                                    find_data_s = s1_s + parameter_x_sx['I' == z_p.db_c ? 1 : 0] + "," + parameter_x_sx['I' == z_p.db_c ? 0 : 1] + s2_s;
                                }
                                else {
                                    // Table functions write the opening text, the arguments joined
                                    // with commas, then the closing text.
                                    find_data_s = s1_s + parameter_x_sx[0];
                                    for (loop_i = 1; loop_i < parameter_count_i; loop_i++)
                                        find_data_s = find_data_s + "," + parameter_x_sx[loop_i];
                                    find_data_s += s2_s;
                                    type_i = SET_NULL_6;
                                    break;
                                }
                            }
                            else {
                                // Built-ins are chosen by prefix length. At 3, _R replaces
                                // argument 1 with argument 2 inside argument 0. At 5 come _DIV and
                                // _MOD. At 6, _FUNC calls argument 0 with the rest, _FIND orders
                                // its two arguments by db_c, and _DATE uses func_date_s. At 7,
                                // _INPUT builds an HTML text input whose value is the HTML-encoded
                                // "#"+name data.
                                if (3 == prefix_i)
                                    find_data_s = z_p.replace_s_s(parameter_x_sx[0], parameter_x_sx[1], parameter_x_sx[2]);
                                else if (5 == prefix_i) {
                                    if (z_p.starts_with_b(h_s, "_DIV(")) {
                                        find_data_s = z_mt_p.db_n.div1_s + parameter_x_sx[0] + "/" + parameter_x_sx[1] + z_mt_p.db_n.div2_s;
                                    }
                                    else {
                                        find_data_s = z_mt_p.db_n.mod1_s + parameter_x_sx[0] + z_mt_p.db_n.mod2_s + parameter_x_sx[1] + z_mt_p.db_n.mod3_s;
                                    }
                                }
                                else if (6 == prefix_i) {
                                    if (0 == function_start_i) {
                                        if (1 == parameter_need_i) {
                                            find_data_s = parameter_x_sx[0] + "(";
                                            for (move_i = 1; move_i < parameter_count_i; move_i++)
                                                find_data_s = find_data_s + (1 == move_i ? "" : ",") + parameter_x_sx[move_i];
                                            find_data_s += ")";
                                        }
                                        else {
                                            // For db_c 'D', 'M' or 'P' the two arguments go
                                            // between find1/find2/find3 in reversed order.
                                            find_data_s = z_mt_p.db_n.find1_s + (!z_p.e4c_b(z_p.db_c, 'D', 'M', 'P') ? parameter_x_sx[0] : parameter_x_sx[1]) + z_mt_p.db_n.find2_s + (z_p.e4c_b(z_p.db_c, 'D', 'M', 'P') ? parameter_x_sx[0] : parameter_x_sx[1]) + z_mt_p.db_n.find3_s;
                                        }
                                    }
                                    else
                                        find_data_s = func_date_s(parameter_x_sx[0], 0);
                                }
                                else if (7 == prefix_i)
                                    find_data_s = parameter_x_sx[2] + " <input type=\"text\" name=\"" + z_p.lower_s(parameter_x_sx[0]) + "\" value=\"" + System.Net.WebUtility.HtmlEncode(get_data_s("#" + parameter_x_sx[0])) + "\" size=\"" + parameter_x_sx[1] + "\" maxlength=\"" + parameter_x_sx[1] + "\">";
                                else if (8 == prefix_i) {
                                    // With db_c 'O', _REPEAT is built from RPAD. Arguments 'X' and
                                    // 3 give RPAD('X',LENGTH('X')*3,'X'). With 'M' it gives
                                    // REPLICATE(...), and otherwise REPEAT(...), DUMMY_S following
                                    // the name in both. At prefix 8 with three arguments, the call
                                    // is _SUBSTR, built from the db_n from_s and for_s texts.
                                    if (z_p.starts_with_b(h_s, "_REPEAT("))
                                        find_data_s = ('O' != z_p.db_c ? ('M' == z_p.db_c ? "REPLICATE" : "REPEAT") + z_p.DUMMY_S + "(" : "RPAD(" + parameter_x_sx[0] + ",LENGTH(" + parameter_x_sx[0] + ")*" + parameter_x_sx[1] + ",") + parameter_x_sx[0] + ('O' == z_p.db_c ? "" : "," + parameter_x_sx[1]) + ")";
                                    else if (3 == parameter_need_i)
                                        find_data_s = z_mt_p.db_n.substr_s + "(" + parameter_x_sx[0] + z_mt_p.db_n.from_s + parameter_x_sx[1] + z_mt_p.db_n.for_s + parameter_x_sx[2] + ")";
                                    else if (z_p.starts_with_b(h_s, "_CONCAT(")) {
                                        // _CONCAT writes cl_s, then the arguments joined with c_s,
                                        // then cr_s.
                                        find_data_s = z_mt_p.db_n.cl_s + parameter_x_sx[0];
                                        for (move_i = 1; move_i < parameter_count_i; move_i++)
                                            find_data_s = find_data_s + z_mt_p.db_n.c_s + parameter_x_sx[move_i];
                                        find_data_s += z_mt_p.db_n.cr_s;
                                    }
                                    else {
                                        // _O_INTO takes arguments in pairs, target then source. A
                                        // "W." prefix on the target is removed, and an "F." prefix
                                        // is removed and switches it from o_ws_s to o_fs_s. An
                                        // empty or missing source is replaced by the target.
                                        o_into_s = "";
                                        find_data_s = "";
                                        for (move_i = 0; move_i < parameter_count_i; move_i += 2) {
                                            string after_into_wf_s;
                                            after_into_wf_s = z_mt_p.db_n.o_ws_s;
                                            if (z_p.starts_with_b(z_p.upper_s(parameter_x_sx[move_i]), "W.")) {
                                                parameter_x_sx[move_i] = z_p.substring2_s(parameter_x_sx[move_i], 2);
                                            }
                                            else if (z_p.starts_with_b(z_p.upper_s(parameter_x_sx[move_i]), "F.")) {
                                                parameter_x_sx[move_i] = z_p.substring2_s(parameter_x_sx[move_i], 2);
                                                after_into_wf_s = z_mt_p.db_n.o_fs_s;
                                            }
                                            // With db_c 'M', each pair is written as prefix +
                                            // target + "=" + value. For other db_c values only the
                                            // values are listed, and the targets go into o_into_s.
                                            find_data_s = find_data_s + (z_p.e2s_b(find_data_s, "") ? "" : ",") + ('M' == z_p.db_c ? after_into_wf_s + parameter_x_sx[move_i] + "=" : "") + (move_i + 1 < parameter_count_i && !z_p.e2s_b(parameter_x_sx[move_i + 1], "") ? parameter_x_sx[move_i + 1] : parameter_x_sx[move_i]);
                                            if ('M' != z_p.db_c)
                                                o_into_s = o_into_s + (z_p.e2s_b(o_into_s, "") ? "INTO " : ",") + after_into_wf_s + parameter_x_sx[move_i];
                                        }
                                        // For db_c other than 'D' and 'M', the INTO list is added
                                        // after the values and o_into_s is cleared. Only 'D'
                                        // leaves it for the _O_INTO key.
                                        if ('D' != z_p.db_c && 'M' != z_p.db_c) {
                                            find_data_s = find_data_s + " " + o_into_s;
                                            o_into_s = "";
                                        }
                                    }
                                }
                                else if (9 == prefix_i)
                                    find_data_s = "CASE WHEN " + parameter_x_sx[1] + "<0 THEN " + z_mt_p.db_n.ceil_s + "((" + parameter_x_sx[0] + ")/POWER(10,0-(" + parameter_x_sx[1] + ")))*POWER(10,0-(" + parameter_x_sx[1] + ")) ELSE " + z_mt_p.db_n.ceil_s + "((" + parameter_x_sx[0] + ")*POWER(10," + parameter_x_sx[1] + "))/POWER(10," + parameter_x_sx[1] + ") END";
                                else if (10 == prefix_i)
                                    find_data_s = z_p.e3c_b(z_p.db_c, 'D', 'M') ? z_mt_p.db_n.day1_s + parameter_x_sx[1] + z_mt_p.db_n.day2_s + func_date_s(parameter_x_sx[0], function_start_i) + z_mt_p.db_n.day3_s : z_mt_p.db_n.day1_s + func_date_s(parameter_x_sx[0], function_start_i) + z_mt_p.db_n.day2_s + parameter_x_sx[1] + z_mt_p.db_n.day3_s;
                                else
                                    find_data_s = z_mt_p.db_n.week1_s + func_date_s(parameter_x_sx[0], function_start_i) + z_mt_p.db_n.week2_s;
                            }
                            // All built-ins end here as plain text. _ROUNDUP works by powers of
                            // ten: value 123 with digits -1 gives CEIL(123/10)*10 = 130, and 1.23
                            // with 1 gives CEIL(12.3)/10 = 1.3. The day and week forms wrap
                            // func_date_s output in the db_n day and week texts.
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // The '&' comparison form is "_" + mode letters + "&" + column. The letters
                    // are read from position 1 with the class field i as cursor. Any letter out of
                    // place fails through set_data_err_b.
                    i = 1;
                    if (0 < z_p.index2c_i(h_s, '&')) {
                        string column_s;
                        string table_a_column_s;
                        int found_i;
                        cp_i = -5;
                        if (i >= z_p.length(h_s)) {
                            z_p.t_v(z_p.PR, "get_data_b)15");
                            return set_data_err_b(s2_si);
                        }
                        if (z_p.e4c_b(z_p.at_s_c(h_s, i), 'L', 'I', 'E')) {
                            and_s = "?";
                            between_s = " LIKE ";
                            or_s = z_p.to_c_s(z_p.at_s_c(h_s, i));
                        }
                        else if ('N' == z_p.at_s_c(h_s, i))
                            cp_i = 0;
                        else if ('V' == z_p.at_s_c(h_s, i))
                            and_s = "?";
                        else {
                            z_p.t_v(z_p.PR, "get_data_b)16");
                            return set_data_err_b(s2_si);
                        }
                        i++;
                        if (i >= z_p.length(h_s))
                            return set_data_err_b(s2_si);
                        // An R is allowed only while cp_i is still -5, so it cannot follow N. C
                        // sets cp_i to -9, which leaves the column out of the output.
                        if ('R' == z_p.at_s_c(h_s, i)) {
                            if (-5 == cp_i) {
                                cp_i = 0;
                                i++;
                            }
                            else {
                                z_p.t_v(z_p.PR, "get_data_b)17");
                                return set_data_err_b(s2_si);
                            }
                        }
                        if ('C' == z_p.at_s_c(h_s, i)) {
                            cp_i = -9;
                            i++;
                        }
                        if (i > z_p.length(h_s)) {
                            z_p.t_v(z_p.PR, "get_data_b)18");
                            return set_data_err_b(s2_si);
                        }
                        // Without LIKE, E gives "=", G gives ">" or ">=" with a following E, and L
                        // gives "<", "<=" or "<>" with a following E or G.
                        if (z_p.e2s_b(between_s, "")) {
                            if ('E' == z_p.at_s_c(h_s, i)) {
                                between_s = "=";
                                i++;
                            }
                            else if ('G' == z_p.at_s_c(h_s, i)) {
                                between_s = ">";
                                i++;
                                if (i < z_p.length(h_s) && 'E' == z_p.at_s_c(h_s, i)) {
                                    is_s = "=";
                                    i++;
                                }
                            }
                            else if ('L' == z_p.at_s_c(h_s, i)) {
                                between_s = "<";
                                i++;
                                if (i < z_p.length(h_s)) {
                                    if ('E' == z_p.at_s_c(h_s, i)) {
                                        is_s = "=";
                                        i++;
                                    }
                                    else if ('G' == z_p.at_s_c(h_s, i)) {
                                        is_s = ">";
                                        i++;
                                    }
                                }
                            }
                        }
                        if (i >= z_p.length(h_s)) {
                            z_p.t_v(z_p.PR, "get_data_b)19");
                            return set_data_err_b(s2_si);
                        }
                        // The letters must end in '&'. Everything after it is the column, for
                        // example "QTY" in "_VGE&QTY".
                        if ('&' != z_p.at_s_c(h_s, i)) {
                            z_p.t_v(z_p.PR, "get_data_b)20");
                            return set_data_err_b(s2_si);
                        }
                        i++;
                        column_s = z_p.substring2_s(h_s, i);
                        table_a_column_s = z_p.substring2_s(h_s, i);
                        // With cp_i 0, the last '.' position is used to keep only the text after
                        // it. "T.QTY" keeps "QTY".
                        if (0 == cp_i)
                            cp_i = z_p.last_index2c_i(column_s, '.');
                        found_i = 0;
                        // In value mode the column is looked up in order: old data (for a "$"
                        // prefix), then da_data_a, da_set_a and da_work_a, then old data. The
                        // first hit wins, and a miss fails the call.
                        if (z_p.e2s_b(and_s, "?")) {
                            if (z_p.starts_with_b(column_s, "$")) {
                                if (set_old_data_data_b(z_p.substring2_s(column_s, 1)))
                                    found_i = 1;
                            }
                            if (0 == found_i) {
                                if (set_data_data_b(column_s, da_data_a))
                                    found_i = 1;
                                else if (set_data_data_b(column_s, da_set_a))
                                    found_i = 1;
                                else if (set_data_data_b(column_s, da_work_a))
                                    found_i = 1;
                                else if (set_old_data_data_b(column_s))
                                    found_i = 1;
                                else {
                                    z_p.t_v(z_p.PR, "get_data_b)21");
                                    return set_data_err_b(s2_si);
                                }
                            }
                        }
                        else
                            table_a_column_s = z_mt_p.set_alias_column_name_s(table_a_column_s);
                        // A found item becomes da_data_p, so @ modifiers can use it. Its kind is
                        // copied, and the right-hand side is its value from sql_data_s with the
                        // LIKE letter.
                        if (1 == found_i) {
                            da_data_p = da_set_data_data_p;
                            type_c_ni.c = set_data_type_c;
                            table_a_column_s = z_mt_p.sql_data_s(da_data_p, or_s);
                        }
                        if (-5 == cp_i)
                            column_s = z_mt_p.set_alias_column_name_s(column_s);
                        // The result is left column, operator and right side with no spaces added.
                        // "_VGE&QTY" gives the aliased QTY, ">=", and the SQL form of QTY's value.
                        find_data_s = (-9 == cp_i ? "" : z_p.substring2_s(column_s, -1 <= cp_i ? cp_i + 1 : 0)) + between_s + is_s + table_a_column_s;
                        type_i = SET_OK_7;
                        break;
                    }
                    // "_A_" plus one letter gives that letter's position in the alphabet, so
                    // "_A_C" gives 3 with kind '+'. Any other "_A_" text is an error.
                    if (z_p.starts_with_b(h_s, "_A_")) {
                        find_data_s = "";
                        if (4 == z_p.length(h_s) && 'A' <= z_p.at_s_c(h_s, 3) && 'Z' >= z_p.at_s_c(h_s, 3)) {
                            find_data_s = z_p.to1_i_s(z_p.to_c_i(z_p.at_s_c(h_s, 3)) - z_p.to_c_i('A') + 1);
                            type_i = SET_PLUS_NULL_5;
                            break;
                        }
                        z_p.t_v(z_p.PR, "get_data_b)22");
                        return set_data_err_b(s2_si);
                    }
                    // "_A" plus a number from 1 to 26 gives the matching capital letter, so "_A3"
                    // gives "C". Other numbers are an error. The bare "_A" key was matched
                    // earlier.
                    if (z_p.starts_with_b(h_s, "_A") && 2 < z_p.length(h_s)) {
                        find_data_s = "";
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 2), '-', 0, 1);
                        if (z_p.length(h_s) > 2 && z_p.return_b && 0 < i && 27 > i) {
                            find_data_s = z_p.to_c_s((char) (z_p.to_c_i('A') + i - 1));
                            type_i = SET_NULL_6;
                            break;
                        }
                        z_p.t_v(z_p.PR, "get_data_b)23");
                        return set_data_err_b(s2_si);
                    }
                    // _NAME<n> returns the name of data item n, where n runs from 1 to the data
                    // count minus one. Forms ending in ## or $$ return empty text.
                    if (z_p.starts_with_b(h_s, "_NAME")) {
                        if (z_p.e3s_b(h_s, "_NAME##", "_NAME$$")) {
                            find_data_s = "";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 5), '-', 0, 1);
                        if (z_p.length(h_s) > 5 && z_p.return_b) {
                            if (1 > i || z_p.count_da_i(da_data_a) <= i) {
                                z_p.err_s = "bad number count[" + z_p.to_i_s(i) + "]";
                                z_p.t_v(z_p.PR, "get_data_b)24");
                                return false;
                            }
                        }
                        else {
                            z_p.t_v(z_p.PR, "get_data_b)25");
                            return set_data_err_b(s2_si);
                        }
                        find_data_s = z_p.at_da(da_data_a, i).name_s;
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _SELECT1 starts "SELECT ", adds the edited sql_select_s when it is set, then
                    // the item's select text. Higher numbers write "," and the item's text, so
                    // _SELECT1, _SELECT2, ... build one select list.
                    if (z_p.starts_with_b(h_s, "_SELECT")) {
                        if (z_p.e3s_b(h_s, "_SELECT##", "_SELECT$$")) {
                            find_data_s = "SELECT ' '";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 7), '-', 0, 1);
                        if (z_p.length(h_s) > 7 && z_p.return_b) {
                            if (1 > i || z_p.count_da_i(da_data_a) <= i) {
                                z_p.err_s = "bad number count[" + z_p.to_i_s(i) + "]";
                                z_p.t_v(z_p.PR, "get_data_b)26");
                                return false;
                            }
                        }
                        else {
                            z_p.t_v(z_p.PR, "get_data_b)27");
                            return set_data_err_b(s2_si);
                        }
                        find_data_s = ((z_p.e2s_b(h_s, "_SELECT1") ? "SELECT " + (z_p.e2s_b(sql_select_s, "") ? "" : z_mt_p.edit_s(sql_select_s) + " ") : ",")) + select_s(z_p.at_da(da_data_a, i));
                        type_i = SET_NULL_6;
                        break;
                    }
                    // The number after _O_TABLE is 1-based into o_table_sx. Outside the list the
                    // text "?????" is returned instead of failing.
                    if (z_p.starts_with_b(h_s, "_O_TABLE")) {
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 8), '-', 0, 1) - 1;
                        if (0 <= i && z_p.count_sx_i(o_table_sx) > i)
                            find_data_s = o_table_sx[i];
                        else
                            find_data_s = "?????";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.starts_with_b(h_s, "_EXE_PARAMETER")) {
                        find_data_s = "";
                        // Parameter numbers start at 1. A missing list, a number out of range or
                        // text that is not a number all give empty text.
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 14), '-', 0, 1);
                        if (z_p.return_b && 0 < i && null != z_p.parameter_sx && i - 1 < z_p.count_sx_i(z_p.parameter_sx))
                            find_data_s = z_p.parameter_sx[i - 1];
                        type_i = SET_NULL_6;
                        break;
                    }
                    // This test must come before the _ORDER test because both keys begin with
                    // "_ORDER". _ORDER_BY1 gives "ORDER BY 1", ## and $$ give a space, and any
                    // other suffix gives "," plus the suffix.
                    if (z_p.starts_with_b(h_s, "_ORDER_BY")) {
                        find_data_s = z_p.e2s_b(h_s, "_ORDER_BY1") ? "ORDER BY 1" : (z_p.e3s_b(h_s, "_ORDER_BY##", "_ORDER_BY$$") ? " " : "," + z_p.substring2_s(h_s, 9));
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _ORDER<n> shares order_by_s across calls. _ORDER1 (or ## / $$) resets it to
                    // "ORDER BY ", and each emitted item sets it to ",". "_ORDER2" therefore gives
                    // "ORDER BY 2" or ",2", and the number is the column position in the ORDER BY
                    // clause.
                    if (z_p.starts_with_b(h_s, "_ORDER")) {
                        if (z_p.e3s_b(h_s, "_ORDER##", "_ORDER$$")) {
                            find_data_s = " ";
                            order_by_s = "ORDER BY ";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 6), '-', 0, 1);
                        if (z_p.length(h_s) > 6 && z_p.return_b) {
                            // After _GROUP1 has set a cube or rollup closing text, _ORDER1 returns
                            // only that text and other _ORDER<n> return nothing, so _GROUP calls
                            // must come before _ORDER calls.
                            if (z_p.e2s_b(cube_rollup_s, "")) {
                                string del_desc_s;
                                if (1 == i)
                                    order_by_s = "ORDER BY ";
                                del_desc_s = "";
                                if (z_p.count_da_i(da_data_a) > i) {
                                    // Item marks change the output: mark3 "C" leaves the item out,
                                    // and "D" adds " DESC".
                                    if (z_p.e2s_b(z_p.at_da(da_data_a, i).mark3_s, "C")) {
                                        find_data_s = "";
                                        type_i = SET_NULL_6;
                                        break;
                                    }
                                    if (z_p.e2s_b(z_p.at_da(da_data_a, i).mark3_s, "D"))
                                        del_desc_s = " DESC";
                                }
                                find_data_s = order_by_s + z_p.substring2_s(h_s, 6) + del_desc_s;
                                order_by_s = ",";
                            }
                            else
                                find_data_s = 1 == i ? cube_rollup_s : "";
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // _GROUP<n> shares group_by_s across calls. _GROUP1 resets it and
                    // cube_rollup_s and, when a control flag asks for cube or rollup, opens the
                    // db_n wrapper and records its closing text. Every emitted item sets
                    // group_by_s to ",".
                    if (z_p.starts_with_b(h_s, "_GROUP")) {
                        if (z_p.e3s_b(h_s, "_GROUP##", "_GROUP$$")) {
                            find_data_s = " ";
                            group_by_s = "GROUP BY ";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 6), '-', 0, 1);
                        if (z_p.length(h_s) > 6 && z_p.return_b) {
                            if (1 == i) {
                                cube_rollup_s = "";
                                group_by_s = "GROUP BY ";
                                if (1 == CONTROL_IX[C_CUBE_31]) {
                                    group_by_s += z_p.e2s_b(z_mt_p.db_n.cube1_s, "") ? "" : z_mt_p.db_n.cube1_s + "(";
                                    cube_rollup_s = z_p.e2s_b(z_mt_p.db_n.cube2_s, "") ? ")" : z_mt_p.db_n.cube2_s + " ";
                                }
                                else if (1 == CONTROL_IX[C_ROLLUP_30]) {
                                    group_by_s += z_p.e2s_b(z_mt_p.db_n.rollup1_s, "") ? "" : z_mt_p.db_n.rollup1_s + "(";
                                    cube_rollup_s = z_p.e2s_b(z_mt_p.db_n.rollup2_s, "") ? ")" : z_mt_p.db_n.rollup2_s + " ";
                                }
                            }
                            // An item in range whose mark4 is not "G" is left out of the grouping.
                            if (z_p.count_da_i(da_data_a) > i && !z_p.e2s_b(z_p.at_da(da_data_a, i).mark4_s, "G")) {
                                find_data_s = "";
                                type_i = SET_NULL_6;
                                break;
                            }
                            find_data_s = group_by_s + select_s(z_p.at_da(da_data_a, i));
                            group_by_s = ",";
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // _SQL_VALUE_<n> reads the n-th value of s_sql0_a, counting from 1. Past the
                    // end it gives empty text, and a number below 1 is an error.
                    if (z_p.starts_with_b(h_s, "_SQL_VALUE_")) {
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 11), '-', 0, 1);
                        if (z_p.length(h_s) > 11 && z_p.return_b) {
                            if (1 > i) {
                                z_p.err_s = "bad _SQL_VALUE_[" + z_p.to_i_s(i) + "]";
                                z_p.t_v(z_p.PR, "get_data_b)28");
                                return false;
                            }
                        }
                        else {
                            z_p.t_v(z_p.PR, "get_data_b)29");
                            return set_data_err_b(s2_si);
                        }
                        if (z_p.count_s_i(s_sql0_a) < i)
                            find_data_s = "";
                        else
                            find_data_s = z_p.at_s(s_sql0_a, --i);
                        // The kind comes from the column the value lies in. With 3 columns, n 5
                        // becomes index 4, and 1 + 4 % 3 = 2 takes item 2's type1_s.
                        if (0 != sql_column_cnt_ix[0]) {
                            i = 1 + i % sql_column_cnt_ix[0];
                            if (z_p.count_da_i(da_data_a) > i)
                                type_c_ni.c = z_p.at_s_c(z_p.at_da(da_data_a, i).type1_s, 0);
                        }
                        type_i = SET_NULL_6;
                        break;
                    }
                    // These keys are told apart by length and by the positions of '_'. "_MP_ABCD"
                    // (8) and "_MP_REAL_ABCD" (13) work for all four prefixes. The I/O forms of
                    // length 10, 12, 15 and 17, such as "_WP_INP_ABCD", are allowed only for the W
                    // prefixes.
                    if (z_p.starts_with_b(h_s, "_MP_") || z_p.starts_with_b(h_s, "_MX_") || z_p.starts_with_b(h_s, "_WP_") || z_p.starts_with_b(h_s, "_WX_")) {
                        if (8 == z_p.length(h_s)) {
                            find_data_s = _pmx_s(h_s, z_p.real_test_s, z_p.inp_out_s, z_p.substring3_s(h_s, 4, 4), job_part_s);
                            type_i = SET_NULL_6;
                            break;
                        }
                        if (13 == z_p.length(h_s) && '_' == z_p.at_s_c(h_s, 8)) {
                            find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 4, 4), z_p.inp_out_s, z_p.substring3_s(h_s, 9, 4), job_part_s);
                            type_i = SET_NULL_6;
                            break;
                        }
                        // Any other M-prefixed length is an error here, before the W-only layouts
                        // are tried.
                        if ('M' == z_p.at_s_c(h_s, 2)) {
                            z_p.t_v(z_p.PR, "get_data_b)30");
                            return set_data_err_b(s2_si);
                        }
                        if (10 == z_p.length(h_s) && '_' == z_p.at_s_c(h_s, 5)) {
                            find_data_s = _pmx_s(h_s, z_p.real_test_s, z_p.substring3_s(h_s, 4, 1), z_p.substring3_s(h_s, 6, 4), job_part_s);
                            type_i = SET_NULL_6;
                            break;
                        }
                        if (12 == z_p.length(h_s) && '_' == z_p.at_s_c(h_s, 7)) {
                            find_data_s = _pmx_s(h_s, z_p.real_test_s, z_p.substring3_s(h_s, 4, 3), z_p.substring3_s(h_s, 8, 4), job_part_s);
                            type_i = SET_NULL_6;
                            break;
                        }
                        if (15 == z_p.length(h_s) && '_' == z_p.at_s_c(h_s, 8) && '_' == z_p.at_s_c(h_s, 10)) {
                            find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 4, 4), z_p.substring3_s(h_s, 9, 1), z_p.substring3_s(h_s, 11, 4), job_part_s);
                            type_i = SET_NULL_6;
                            break;
                        }
                        if (17 == z_p.length(h_s) && '_' == z_p.at_s_c(h_s, 8) && '_' == z_p.at_s_c(h_s, 12)) {
                            find_data_s = _pmx_s(h_s, z_p.substring3_s(h_s, 4, 4), z_p.substring3_s(h_s, 9, 3), z_p.substring3_s(h_s, 13, 4), job_part_s);
                            type_i = SET_NULL_6;
                            break;
                        }
                        z_p.t_v(z_p.PR, "get_data_b)31");
                        return set_data_err_b(s2_si);
                    }
                    if (z_p.starts_with_b(h_s, "_MA_")) {
                        string etc_s;
                        // _MA_ looks up a row whose keys are built from menu_permission_s plus
                        // part_s and from the text after "_MA_", with Z_CANCEL blank. A query
                        // error or no rows fails the call.
                        rc = z_mt_p.sql_n.sql_dbo_zzzz1("SELECT SYSTEM_ETC FROM " + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_p.sql_string_s(z_p.menu_permission_s + z_p.part_s) + "' AND SYSTEM_KEY2='" + z_mt_p.sql_string_s(z_p.substring2_s(h_s, 4)) + "' AND Z_CANCEL=' '");
                        if (0 != rc || 0 == z_p.count_s_i(z_mt_p.sql_n.s_sql_a)) {
                            z_p.err_s = "(" + h_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + z_p.menu_permission_s + z_p.part_s + "/" + z_p.substring2_s(h_s, 4);
                            z_p.t_v(z_p.PR, "get_data_b)32");
                            return false;
                        }
                        etc_s = z_p.at_s(z_mt_p.sql_n.s_sql_a, 0);
                        // The first value found gives four characters used as the permission for
                        // _pmx_s. Its next two characters are added to the result.
                        find_data_s = _pmx_s("_MP", z_p.real_test_s, "", z_p.substring3_s(etc_s, 0, 4), job_part_s) + z_p.substring3_s(etc_s, 4, 2);
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _UNION_ALL must be tested before _UNION. Both yield nothing for the first
                    // branch (1, ## or $$) and the union words for every later number, so numbered
                    // branches can be joined without a leading union.
                    if (z_p.starts_with_b(h_s, "_UNION_ALL")) {
                        if (z_p.e4s_b(h_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$"))
                            find_data_s = "";
                        else
                            find_data_s = "UNION ALL";
                        type_i = SET_NULL_6;
                        break;
                    }
                    if (z_p.starts_with_b(h_s, "_UNION")) {
                        if (z_p.e4s_b(h_s, "_UNION1", "_UNION##", "_UNION$$"))
                            find_data_s = "";
                        else
                            find_data_s = "UNION";
                        type_i = SET_NULL_6;
                        break;
                    }
                    // _FROM<n> accepts n from 1 to the join count. It sets z_p.x_s to the alias of
                    // that join before editing the join text, and the alias can be read back
                    // afterwards with the _X key.
                    if (z_p.starts_with_b(h_s, "_FROM")) {
                        if (z_p.e3s_b(h_s, "_FROM##", "_FROM$$")) {
                            find_data_s = " ";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 5), '-', 0, 1);
                        if (z_p.length(h_s) > 5 && z_p.return_b) {
                            if (1 > i || z_p.count_s_i(s_join_a) < i) {
                                z_p.err_s = "over (_FROM" + z_p.to_i_s(i) + " > _FROM_COUNT(" + z_p.to_i_s(z_p.count_s_i(s_join_a)) + "))";
                                z_p.t_v(z_p.PR, "get_data_b)33");
                                return false;
                            }
                            z_p.x_s = z_mt_p.alias_s(z_p.at_s(s_join_alias_my_a, i - 1));
                            ii_zz_l s_ni3 = new ii_zz_l();
                            find_data_s = z_p.at_s(s_join_a, i - 1);
                            z_mt_p.edit_b(s_ni3, find_data_s);
                            find_data_s = s_ni3.s;
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // _WHERE1 (or ## / $$) resets where_and_s to "WHERE". A blank condition adds
                    // nothing. Others add " WHERE(...)" the first time and " AND  (...)" after, so
                    // with conditions blank, "A=1", "B=2" the calls give "", " WHERE(A=1)", " AND
                    // (B=2)".
                    if (z_p.starts_with_b(h_s, "_WHERE")) {
                        if (z_p.e3s_b(h_s, "_WHERE##", "_WHERE$$")) {
                            find_data_s = " ";
                            where_and_s = "WHERE";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 6), '-', 0, 1);
                        if (z_p.length(h_s) > 6 && z_p.return_b) {
                            if (1 > i || z_p.count_da_i(da_set_a) <= i) {
                                z_p.err_s = "over (_WHERE" + z_p.to_i_s(i) + " > _SET_COUNT(" + z_p.to_i_s(z_p.count_da_i(da_set_a) - 1) + "))";
                                z_p.t_v(z_p.PR, "get_data_b)34");
                                return false;
                            }
                            if (1 == i)
                                where_and_s = "WHERE";
                            if (z_p.e2s_b(z_p.trim_s(z_p.at_da(da_set_a, i).where_s), ""))
                                find_data_s = "";
                            else {
                                find_data_s = " " + where_and_s + (z_p.e2s_b(where_and_s, "AND") ? "  " : "") + "(" + z_p.trim_s(z_p.at_da(da_set_a, i).where_s) + ")";
                                where_and_s = "AND";
                            }
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // _LEFT<n> checks the same range as _NAME<n>. The alias call fills four flags
                    // and sets z_p.x_s.
                    if (z_p.starts_with_b(h_s, "_LEFT")) {
                        if (z_p.e3s_b(h_s, "_LEFT##", "_LEFT$$")) {
                            find_data_s = " ";
                            type_i = SET_NULL_6;
                            break;
                        }
                        i = z_p.to_int_check(z_p.substring2_s(h_s, 5), '-', 0, 1);
                        if (z_p.length(h_s) > 5 && z_p.return_b) {
                            if (1 > i || z_p.count_da_i(da_data_a) <= i) {
                                z_p.err_s = "over (_LEFT" + z_p.to_i_s(i) + " > _DATA_COUNT(" + z_p.to_i_s(z_p.count_da_i(da_data_a) - 1) + "))";
                                z_p.t_v(z_p.PR, "get_data_b)35");
                                return false;
                            }
                            z_p.x_s = z_mt_p.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, z_p.at_da(da_data_a, i));
                            // A join is written only when the flags read ast 0, amp non-zero, at
                            // 0, sya 0 and the item's dictionary_check_s starts with SECTION2,
                            // SELECT2 or LISTBOX2. Otherwise the result is empty text.
                            if (!(0 == w_ast_n.i && 0 != w_amp_n.i && 0 == w_at_n.i && 0 == w_sya_n.i)) {
                                find_data_s = "";
                                type_i = SET_NULL_6;
                                break;
                            }
                            if ((!z_p.starts_with_b(z_p.at_da(da_data_a, i).dictionary_check_s, "SECTION2") && !z_p.starts_with_b(z_p.at_da(da_data_a, i).dictionary_check_s, "SELECT2") && !z_p.starts_with_b(z_p.at_da(da_data_a, i).dictionary_check_s, "LISTBOX2"))) {
                                find_data_s = "";
                                type_i = SET_NULL_6;
                                break;
                            }
                            // The join text uses "?_X?" as the alias of the joined table and is
                            // then passed through edit_b.
                            find_data_s = "LEFT OUTER JOIN " + z_p.at_da(da_data_a, i).dictionary_table_s + " ?_X?" + z_p.new_line_s() + " ON  " + z_mt_p.set_alias_s(z_p.trim_s(z_p.at_da(da_data_a, i).name_s)) + "." + z_p.dot_string_s(z_p.at_da(da_data_a, i).name_s) + "=?_X?." + z_p.at_da(da_data_a, i).dictionary_left_s;
                            ii_zz_l s_ni3 = new ii_zz_l();
                            z_mt_p.edit_b(s_ni3, find_data_s);
                            find_data_s = s_ni3.s;
                            type_i = SET_NULL_6;
                            break;
                        }
                    }
                    // "_<n>" alone gives the aliased column name of data item n, from 1 to the
                    // data count minus one, so "_2" names the second data item.
                    i = z_p.to_int_check(z_p.substring2_s(h_s, 1), '-', 0, 1);
                    if (z_p.length(h_s) > 1 && z_p.return_b) {
                        if (1 > i || z_p.count_da_i(da_data_a) <= i) {
                            z_p.err_s = "bad (data count[" + z_p.to_i_s(i) + "])";
                            z_p.t_v(z_p.PR, "get_data_b)36");
                            return false;
                        }
                        find_data_s = z_mt_p.set_alias_column_name_s(z_p.at_da(da_data_a, i).name_s);
                        type_i = SET_NULL_6;
                        break;
                    }
                }
                // The remaining prefixes are tested on h_s whether or not it began with '_'. A
                // name shorter than two characters is sent straight to the generic data lookup as
                // SKIP_2.
                i = 0;
                if (2 > z_p.length(h_s)) {
                    type_i = SKIP_2;
                    break;
                }
                int do_nix;
                do_nix = 0;
                // A '^' name becomes an '@' name. "^ABC_XYZ" becomes "@ZZZZZZ_LINK_ABC_R_XYZ" when
                // real_test_s starts with R. Without a usable '_', the whole rest and
                // job_permission_s are used. do_nix records the rewrite.
                if (z_p.starts_with_b(h_s, "^")) {
                    do_nix = 1;
                    loop_i = z_p.index2c_i(h_s, '_');
                    if (2 <= loop_i && loop_i + 1 != z_p.length(h_s))
                        h_s = "@ZZZZZZ_LINK_" + z_p.substring3_s(h_s, 1, loop_i - 1) + "_" + z_p.substring3_s(z_p.real_test_s, 0, 1) + "_" + z_p.substring2_s(h_s, loop_i + 1);
                    else
                        h_s = "@ZZZZZZ_LINK_" + z_p.substring2_s(h_s, 1) + "_" + z_p.substring3_s(z_p.real_test_s, 0, 1) + "_" + job_permission_s;
                }
                // '@' names are looked up in z_p.da_fix_a, and are refused when program_c is 'F'.
                // find_name_i carries the class field i into and out of find_name_b.
                if (z_p.starts_with_b(h_s, "@")) {
                    if ('F' == z_mt_p.program_c) {
                        z_p.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                        z_p.t_v(z_p.PR, "get_data_b)37");
                        return false;
                    }
                    find_name_i = i;
                    b_bool = find_name_b(z_p.substring2_s(h_s, 1), z_p.da_fix_a);
                    i = find_name_i;
                    da_data_p = da_find_name_data_p;
                    if (b_bool) {
                        // A name reached through '^' returns "I_" + system_s + "_" + the item's
                        // data, not the data itself.
                        if (1 == do_nix) {
                            find_data_s = "I_" + z_p.system_s + "_" + da_data_p.data_s;
                            type_i = SET_NULL_6;
                            break;
                        }
                        type_i = SET_DATA_4;
                        break;
                    }
                    // A missing '@' name gives empty text when the C_ERROR_5 control is set, and
                    // an error otherwise.
                    if (0 != CONTROL_IX[C_ERROR_5]) {
                        find_data_s = "";
                        type_i = SET_NULL_6;
                        break;
                    }
                    z_p.t_v(z_p.PR, "get_data_b)38");
                    return set_data_err_b(s2_si);
                }
                // '&' names are looked up in da_table_a. A leading "&." is expanded with
                // table_alias_s first.
                if (z_p.starts_with_b(h_s, "&")) {
                    find_name_i = i;
                    b_bool = find_name_b(z_p.starts_with_b(h_s, "&.") ? "&" + table_alias_s + z_p.substring2_s(h_s, 1) : h_s, da_table_a);
                    i = find_name_i;
                    da_data_p = da_find_name_data_p;
                    if (b_bool) {
                        type_i = SET_DATA_4;
                        break;
                    }
                    z_p.t_v(z_p.PR, "get_data_b)39");
                    return set_data_err_b(s2_si);
                }
                // '$' names read old data through set_old_data_data_b and are refused when
                // program_c is 'T'. The value and kind are copied before the success test.
                if (z_p.starts_with_b(h_s, "$")) {
                    if ('T' == z_mt_p.program_c) {
                        z_p.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                        z_p.t_v(z_p.PR, "get_data_b)40");
                        return false;
                    }
                    b_bool = set_old_data_data_b(z_p.substring2_s(h_s, 1));
                    find_data_s = set_data_data_s;
                    type_c_ni.c = set_data_type_c;
                    if (b_bool) {
                        type_i = SET_NULL_6;
                        break;
                    }
                    // When the old data has no such name, $_SQL_COUNT, $_SQL_COLUMN and
                    // $_SQL_VALUE_<n> fall back to defaults of "0" or empty text and then search
                    // the program list.
                    if (z_p.e3s_b(h_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_p.starts_with_b(h_s, "$_SQL_VALUE_")) {
                        if (z_p.e3s_b(h_s, "$_SQL_COUNT", "$_SQL_COLUMN")) {
                            find_data_s = "0";
                            type_i = SET_PLUS_NULL_5;
                        }
                        else {
                            find_data_s = "";
                            type_i = SET_NULL_6;
                        }
                        // The search runs back from the second-to-last program, skips entries
                        // whose program_s is "NOT", and stops at the first one left. The result
                        // therefore comes from the closest earlier program.
                        for (loop_i = z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 2; 0 <= loop_i; loop_i--) {
                            if (z_p.e2s_b(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).program_s, "NOT"))
                                continue;
                            if (z_p.starts_with_b(h_s, "$_SQL_VALUE_")) {
                                i = z_p.to_int_check(z_p.substring2_s(h_s, 12), '-', 0, 1);
                                if (z_p.length(h_s) > 12 && z_p.return_b) {
                                    if (1 > i) {
                                        z_p.t_v(z_p.PR, "get_data_b)41");
                                        return set_data_err_b(s2_si);
                                    }
                                }
                                else {
                                    z_p.t_v(z_p.PR, "get_data_b)42");
                                    return set_data_err_b(s2_si);
                                }
                                if (z_p.count_s_i(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).s_sql0_a) >= i)
                                    find_data_s = z_p.at_s(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).s_sql0_a, --i);
                                if (0 != z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).sql_column_cnt_ix[0]) {
                                    i = 1 + i % z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).sql_column_cnt_ix[0];
                                    if (z_p.count_da_i(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).da_data_a) > i)
                                        type_c_ni.c = z_p.at_s_c(z_p.at_da(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).da_data_a, i).type1_s, 0);
                                }
                                break;
                            }
                            if (z_p.e2s_b(h_s, "$_SQL_COUNT")) {
                                find_data_s = z_p.to_i_s(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).sql_record_cnt_ix[0]);
                                type_i = SET_PLUS_NULL_5;
                                break;
                            }
                            if (z_p.e2s_b(h_s, "$_SQL_COLUMN")) {
                                find_data_s = z_p.to_i_s(z_p.at_pr(z_mt_p.program_list_n.pr_a, loop_i).sql_column_cnt_ix[0]);
                                type_i = SET_PLUS_NULL_5;
                                break;
                            }
                        }
                        break;
                    }
                    z_p.t_v(z_p.PR, "get_data_b)43");
                    return set_data_err_b(s2_si);
                }
                // '#' names are looked up in z_p.da_common_a. They are refused when program_c is
                // 'T' and sw_cgi is 0.
                if (z_p.starts_with_b(h_s, "#")) {
                    if ('T' == z_mt_p.program_c && 0 == z_p.sw_cgi) {
                        z_p.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                        z_p.t_v(z_p.PR, "get_data_b)44");
                        return false;
                    }
                    find_name_i = i;
                    b_bool = find_name_b(h_s, z_p.da_common_a);
                    i = find_name_i;
                    da_data_p = da_find_name_data_p;
                    if (b_bool) {
                        type_i = SET_DATA_4;
                        break;
                    }
                    // sw_ii 1 makes a missing '#' name an error. With any other value the result
                    // is empty text.
                    if (1 == sw_ii) {
                        z_p.err_s = "not found (data name) (#" + s2_si + ")";
                        z_p.t_v(z_p.PR, "get_data_b)45");
                        return false;
                    }
                    find_data_s = "";
                    type_i = SET_NULL_6;
                    break;
                }
                // '!' names are refused when program_c is 'T' or now_kind_s starts with "STOP".
                // get_keep fills sql_n.s_sql_a.
                if (z_p.starts_with_b(h_s, "!")) {
                    if ('T' == z_mt_p.program_c) {
                        z_p.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                        z_p.t_v(z_p.PR, "get_data_b)46");
                        return false;
                    }
                    if (z_p.starts_with_b(now_kind_s, "STOP")) {
                        z_p.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                        z_p.t_v(z_p.PR, "get_data_b)47");
                        return false;
                    }
                    get_keep(z_p.substring2_s(h_s, 1));
                    // The value is taken only when get_keep left exactly two entries with the
                    // second empty. Any other shape gives empty text.
                    if (2 == z_p.count_s_i(z_mt_p.sql_n.s_sql_a) && z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a, 1), ""))
                        find_data_s = z_p.at_s(z_mt_p.sql_n.s_sql_a, 0);
                    else
                        find_data_s = "";
                    type_i = SET_NULL_6;
                    break;
                }
            } while (false);
        }
        // Names no branch claimed are looked up in da_data_a, then da_set_a, then da_work_a. The
        // first list holding the name wins, and a miss fails through set_data_err_b.
        if (SKIP_2 >= type_i) {
            if (set_data_data_b(h_s, da_data_a))
                type_i = SET_DATA_DATA_OK_3;
            else if (set_data_data_b(h_s, da_set_a))
                type_i = SET_DATA_DATA_OK_3;
            else if (set_data_data_b(h_s, da_work_a))
                type_i = SET_DATA_DATA_OK_3;
            else {
                z_p.t_v(z_p.PR, "get_data_b)48");
                return set_data_err_b(s2_si);
            }
        }
        // A generic hit copies the item, value and kind that set_data_data_b left in class fields,
        // then moves to SET_OK_7. The item stays in da_data_p, so @ modifiers can use it.
        if (SET_DATA_DATA_OK_3 >= type_i) {
            da_data_p = da_set_data_data_p;
            find_data_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            type_i = SET_OK_7;
        }
        // An item found by name or by _DATA gives its data and the first character of type1_s, or
        // a blank kind when type1_s is empty.
        if (SET_DATA_4 >= type_i) {
            find_data_s = da_data_p.data_s;
            type_c_ni.c = 1 > z_p.length(da_data_p.type1_s) ? ' ' : z_p.at_s_c(da_data_p.type1_s, 0);
            type_i = SET_OK_7;
        }
        // Count-like keys get kind '+' here, after their branch has set the text.
        if (SET_PLUS_NULL_5 >= type_i)
            type_c_ni.c = '+';
        // Plain system values clear da_data_p, so only the general @ modifiers apply to them.
        if (SET_NULL_6 >= type_i)
            da_data_p = null;
        if (SET_OK_7 >= type_i) {
            // With a bracket suffix, the value is passed through set_unicode_s with the position,
            // length and j_i read at the start. Without one it is copied unchanged.
            if (-1 == unicode_i) {
                s_ni.s = find_data_s;
            }
            else {
                s_ni.s = z_p.set_unicode_s(find_data_s, unicode_i, keta_i, j_i);
            }
            // The general @ modifiers work on any resolved value and set the kind to '+' for
            // counts and blank for text. They are applied after set_unicode_s, so "X[1;3]@LENGTH"
            // measures the cut value.
            if (!z_p.e2s_b(key_s, "")) {
                if (z_p.e2s_b(key_s, "@COUNT")) {
                    s_ni.s = z_p.to1_i_s(z_p.unicode_length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (z_p.e2s_b(key_s, "@FORM_LENGTH")) {
                    s_ni.s = z_p.to1_i_s(z_p.form_length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (z_p.e2s_b(key_s, "@LENGTH")) {
                    s_ni.s = z_p.to1_i_s(z_p.length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (z_p.e2s_b(key_s, "@LOWER")) {
                    s_ni.s = z_p.lower_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@UPPER")) {
                    s_ni.s = z_p.upper_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@ARG")) {
                    s_ni.s = z_p.arg_set_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@CODE")) {
                    // @CODE gives "1" for empty text, otherwise the kind_code of the first
                    // character.
                    s_ni.s = z_p.e2s_b(s_ni.s, "") ? "1" : string.Concat(z_p.kind_code(z_p.at_s_c(s_ni.s, 0)));
                    type_c_ni.c = '+';
                }
                else if (z_p.e2s_b(key_s, "@CODE39")) {
                    s_ni.s = z_p.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@DATE_GOOD")) {
                    s_ni.s = z_p.date_good_s(s_ni.s, 0);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@DATETIME")) {
                    s_ni.s = z_p.date_time_edit_s(s_ni.s, 2);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@DATETIME_GOOD")) {
                    s_ni.s = z_p.date_time_good_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@DIGIT11")) {
                    s_ni.s = z_p.digit11_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@EDIT_ERROR")) {
                    z_mt_p.edit_b(s_ni, s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@FULL_SIZE")) {
                    s_ni.s = z_p.full_size_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@JAN")) {
                    s_ni.s = z_p.jan_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@NEXT")) {
                    s_ni.s = z_p.next_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@SPACE")) {
                    // @SPACE turns each control character into a space and leaves the kind as it
                    // was, unlike the other text modifiers.
                    string before_s = s_ni.s;
                    s_ni.s = "";
                    for (i = 0; i < z_p.length(before_s); i++)
                        s_ni.s += ' ' > z_p.at_s_c(before_s, i) ? ' ' : z_p.at_s_c(before_s, i);
                }
                else if (z_p.e2s_b(key_s, "@SPACE_ERASE")) {
                    s_ni.s = z_p.replace_s_s(s_ni.s, " ", "");
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@TRIM")) {
                    s_ni.s = z_p.trim_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@URL_DECODE")) {
                    s_ni.s = z_p.url_decode_s(s_ni.s, url_encode_decode_s);
                    type_c_ni.c = ' ';
                }
                else if (z_p.e2s_b(key_s, "@URL_ENCODE")) {
                    s_ni.s = z_p.url_encode_s(s_ni.s, url_encode_decode_s);
                    type_c_ni.c = ' ';
                }
                else if (null != da_data_p) {
                    if (z_p.e2s_b(key_s, "@LENGTH0")) {
                        s_ni.s = z_p.to1_i_s(da_data_p.length0);
                        type_c_ni.c = '+';
                    }
                    else if (z_p.e2s_b(key_s, "@LENGTH1")) {
                        s_ni.s = z_p.to1_i_s(da_data_p.length1);
                        type_c_ni.c = '+';
                    }
                    else if (z_p.e2s_b(key_s, "@LENGTH2")) {
                        s_ni.s = z_p.to1_i_s(da_data_p.length2);
                        type_c_ni.c = '+';
                    }
                    else if (z_p.e2s_b(key_s, "@MARK1")) {
                        s_ni.s = z_p.to_c_s(da_data_p.mark1_c);
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@MARK2")) {
                        s_ni.s = z_p.to_c_s(da_data_p.mark2_c);
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@MARK3")) {
                        s_ni.s = da_data_p.mark3_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@MARK4")) {
                        s_ni.s = da_data_p.mark4_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@OLD")) {
                        s_ni.s = da_data_p.data_save_s;
                        type_c_ni.c = 1 > z_p.length(da_data_p.type1_s) ? ' ' : z_p.at_s_c(da_data_p.type1_s, 0);
                    }
                    else if (z_p.e2s_b(key_s, "@SELECT")) {
                        s_ni.s = da_data_p.select_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@TITLE")) {
                        s_ni.s = da_data_p.title_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@TYPE1")) {
                        s_ni.s = da_data_p.type1_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@TYPE2")) {
                        s_ni.s = z_p.to_c_s(da_data_p.type2_c);
                        type_c_ni.c = ' ';
                    }
                    else if (z_p.e2s_b(key_s, "@WHERE")) {
                        s_ni.s = da_data_p.where_s;
                        type_c_ni.c = ' ';
                    }
                    else {
                        // An unknown modifier on a data item fails through set_data_err2_b with
                        // the modifier text.
                        z_p.t_v(z_p.PR, "get_data_b)50");
                        return set_data_err2_b(key_s);
                    }
                }
                else {
                    // Any modifier not listed above fails when no data item is attached, as for
                    // system keys and literal-like values.
                    z_p.t_v(z_p.PR, "get_data_b)49");
                    return set_data_err2_b(key_s);
                }
            }
        }
        // Reached by every path that produced a value, including the OK_8 literals that skipped
        // the finishing stages.
        z_p.t_v(z_p.PR, "get_data_b)51");
        return true;
    }
}
