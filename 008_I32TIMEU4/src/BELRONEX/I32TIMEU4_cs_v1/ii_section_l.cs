public partial class ii_section_l {
    /// <summary>
    /// Parses one SET statement of name/value assignments and applies each one. It reads words from
    /// the edit stream through edit_word_b, where edit_c is the delimiter after each word.
    /// Assignments are separated by ',' and the statement ends at '}'. A return of FALSE always
    /// comes with sw set to ABORT_24, ERR_26, ABORT_SET_18 or CHECK_RC_10; CHECK_RC_10 carries the
    /// statement's collected soft error in rc. When set_bi is TRUE, every word must be followed by
    /// '+' or '='.
    /// </summary>
    bool set_set_b(bool set_bi){z_p.t_v(z_p.SE,"set_set_b(");
        int    i;
        int    j;
        // SET_1..SET_5 emulate goto labels. The outer loop tests "SET_n >= state", so setting
        // state to n and continuing runs block n and every later block. A break leaves the loop
        // entirely.
        int    SET_1 = 1;
        int    SET_2 = 2;
        int    SET_3 = 3;
        int    SET_4 = 4;
        int    SET_5 = 5;
        // Only the non-strict call clears sw_continue_b. With set_bi TRUE, any earlier value is
        // kept and is then tested at the final return.
        if (FALSE == set_bi) sw_continue_b = FALSE;
        // sw_error and error_s collect soft errors for the whole statement. Those errors do not
        // stop the parse; they are handed back through rc and z_p.err_s only when '}' is reached.
        sw_error = z_p.SW_OFF_0;
        error_s = "";
        // Skips leading words until one is followed by '+' or '='. In non-strict mode a word
        // followed by ',' is passed over, and a '}' ends the statement before any assignment is
        // made.
        for (;;) {
        if (FALSE == edit_word_b(w1_s_n, "+=,}")
         ) { sw = ABORT_24;
             z_p.t_v(z_p.SE,"set_set_b)1"); return FALSE;}
        if (TRUE  == z_p.e3c_b(edit_c, '+', '=')) break;
        if (TRUE  == set_bi)  { z_p.err_s = "'=' not found";
             sw = ABORT_24;
             z_p.t_v(z_p.SE,"set_set_b)2"); return FALSE;}
        if (TRUE  ==  z_p.e2c_b(edit_c, '}')) { rc = sw_error;
             z_p.err_s = error_s;
             sw = CHECK_RC_10;
             sw_continue_b = TRUE;
             z_p.t_v(z_p.SE,"set_set_b)3"); return FALSE; }
        }
        // Runs one assignment per pass: SET_1 resolves the target name, SET_2 prepares an append,
        // SET_3 reads the value, SET_4 traces it, and SET_5 moves to the next assignment.
        int state = 1;
        for (;;) {
        if (SET_1 >= state) { property_s = "";
        // A name found in RESERV_SX (compared upper-cased) leaves its index in sw_set and skips
        // name resolution. w1_s_n.s therefore keeps the reserved name, which the later checks on
        // buff test against. property_s stays empty here because it was cleared just above.
        if (-1 != (sw_set = z_p.index2sx_i(RESERV_SX, z_p.upper_s(w1_s_n.s)))) {state = SET_2;
             continue;} /*goto SET_2*/
        // Names in RESERV2_SX are accepted only when program_c is 'F'; otherwise the statement is
        // aborted with ABORT_SET_18.
        if (-1 != (sw_set = z_p.index2sx_i(RESERV2_SX, z_p.upper_s(w1_s_n.s)))) {
             if ('F' == z_mt_p.program_c) { state = SET_2;
                  continue;} /*goto SET_2*/
             sw = ABORT_SET_18;
             sw_continue_b = TRUE;
             break;} /*goto SET_5*/
        // Splits "name@property" at the '@' found by index3c_i, searching from position 1, so the
        // property keeps its '@'. Example: "A@MARK2" gives set_s "A" and property_s "@MARK2". An
        // empty word, or one with no '@', is used whole as set_s.
        if (FALSE == z_p.e2s_b(w1_s_n.s, "")
         && -1 != (i = z_p.index3c_i(w1_s_n.s, '@', 1))) {
                  property_s = z_p.substring2_s(w1_s_n.s, i);
                  set_s = z_p.substring3_s(w1_s_n.s, 0, i);
        } else {
                  set_s = w1_s_n.s;}
        // "_DATA" targets in_data_n directly. It is allowed when now_kind_s is DATA or SET, or
        // when it is START and a property is given.
        if (TRUE == z_p.e2s_b(set_s, "_DATA")) {		/* set data */
             if (TRUE == z_p.e3s_b(z_mt_p.program_p.now_kind_s, "DATA", "SET")
              || (TRUE == z_p.e2s_b(z_mt_p.program_p.now_kind_s, "START")
                  && FALSE == z_p.e2s_b(property_s, ""))) {
                  w_data_n = in_data_n;
                  w_kind_s = z_mt_p.program_p.now_kind_s;}
             else {
                  sw = ABORT_24;
                  sw_continue_b = TRUE;
                  break;} /*goto SET_5*/
        } else if (FALSE  == w_set_name_b(set_s)) {
                  sw = ABORT_24;
                  sw_continue_b = TRUE;
                  break;} /*goto SET_5*/
        // Blocks assigning a plain value to a DATA-kind item while the current kind is not DATA,
        // START, SQL or STOP*. The block is lifted when program_s is "NOT", when in_kind_s is
        // "COLOR", or when a property is being set.
        if (FALSE == z_p.e2s_b(z_mt_p.program_p.program_s, "NOT")
         && TRUE  == z_p.e2s_b(w_kind_s,"DATA")
         && FALSE == z_p.e4s_b(z_mt_p.program_p.now_kind_s, "DATA", "START", "SQL")
         && FALSE == z_p.starts_with_b(z_mt_p.program_p.now_kind_s, "STOP")
         && FALSE == z_p.e2s_b(in_kind_s,"COLOR")
         && TRUE  == z_p.e2s_b(property_s,"")
        ) { z_p.err_s = "not set \"" + w_data_n.name_s + "\"";
             sw = ABORT_24;
             sw_continue_b = TRUE;
             break;} /*goto SET_5*/
        // Replaces the written name with the resolved item's name_s, so the trace and the PASSWORD
        // masking see the canonical name.
        w1_s_n.s = w_data_n.name_s; }
        if (SET_2 >= state) { w2_s_n.s = "";
        // A '+' after the name must be followed by '=' ("+="). The new value is then appended to
        // the item's current data_s, which seeds w2_s_n.
        if ('+' == edit_c) { if (FALSE == edit_left_b("=")) {
                 sw = ABORT_24;
                 sw_continue_b = TRUE;
                 break;} /*goto SET_5*/
             w2_s_n.s = w_data_n.data_s;
        } else { w2_s_n.s = "";} /*goto SET_3*/}
        // Reads one value term up to '+', ',' or '}'. get_data_b evaluates it in place and returns
        // its type through w_type_c_n, and that type is kept in type_cx[0].
        if (SET_3 >= state) { if (FALSE == edit_word_b(w_s_n, "+,}")) {
             sw = ABORT_24;
             sw_continue_b = TRUE;
             break;} /*goto SET_5*/
        if (FALSE == get_data_b(w_s_n, w_type_c_n, w_s_n.s)) {
             sw = ABORT_24;
             sw_continue_b = TRUE;
             break;} /*goto SET_5*/
        type_cx[0] = w_type_c_n.c;
        // A '+' after the term means another term follows. The finished term is appended to w2_s_n
        // and SET_3 runs again, so A="ab"+"cd" leaves w2 "abcd". After the last term, w2 holds the
        // earlier terms and w_s_n holds the last one; most reserved handlers below combine the two
        // as needed.
        if ('+' == edit_c) { w2_s_n.s += w_s_n.s;
             state = SET_3;
             continue;} /*goto SET_3*/
        string buff;
        // The reserved handlers from here to the general combine store their result in w3_s_n and
        // in a program_p or z_p field, then jump to SET_4 for tracing. They match on the exact
        // upper-cased name, so "_DATE" and "_DATE_GOOD" never collide.
        if (TRUE == z_p.e2s_b(buff = z_p.upper_s(w1_s_n.s), "_PART")) {
             // _PART is only accepted for program_c 'F' with a value exactly two characters long.
             if ('F' != z_mt_p.program_c || 2 != z_p.length(w_s_n.s)) {
                 sw = ABORT_24;
                 sw_continue_b = TRUE;
                 break;} /*goto SET_5*/
             w3_s_n.s = z_p.part_s = w_s_n.s;
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_JOB_PART")) {
             // The check is given a context prefix built from cmd2_s, "{" and the upper-cased
             // name; the part is stored only when check_part_b succeeds, and a failure ends with
             // ERR_26.
             if (FALSE == z_mt_p.check_part_b(w_s_n.s, cmd2_s + "{"
                                                   + z_p.upper_s(w1_s_n.s) + "=")) {
                 sw = ERR_26;
                 sw_continue_b = TRUE;
                 break;} /*goto SET_5*/
             w3_s_n.s = z_mt_p.program_p.job_part_s = w_s_n.s;
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_JOB_PERMISSION")) {
             if (FALSE == z_mt_p.check_permission_b(w_s_n.s, cmd2_s + "{"
                                                         + z_p.upper_s(w1_s_n.s) + "=")) {
                 sw = ERR_26;
                 sw_continue_b = TRUE;
                 break;} /*goto SET_5*/
             w3_s_n.s = z_mt_p.program_p.job_permission_s = w_s_n.s;
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_SQL_PERMISSION")) {
             if (FALSE == z_mt_p.check_permission_b(w_s_n.s, cmd2_s + "{"
                                                         + z_p.upper_s(w1_s_n.s) + "=")) {
                 sw = ERR_26;
                 sw_continue_b = TRUE;
                 break;} /*goto SET_5*/
             w3_s_n.s = z_mt_p.program_p.sql_permission_s = w_s_n.s;
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_DRIVE_FREE")) {
             w3_s_n.s = "0";
             // Uses the first character of the value as the drive name for DriveInfo and stores
             // TotalFreeSpace in bytes as text. Any exception, including a bad or missing drive,
             // leaves "0".
             try { var di = new System.IO.DriveInfo(z_p
                                                            .substring3_s(w_s_n.s, 0, 1));
                 w3_s_n.s = "" + di.TotalFreeSpace;}
             catch (System.Exception) { w3_s_n.s = "0";}
             z_mt_p.program_p.drive_free_s = w3_s_n.s;
             state = SET_4;
             continue;} /*goto SET_4*/
        // _DRIVE_TYPE, _WMI, _REGISTRY and _REGISTRY_WRITE do no probing. The first three store
        // fixed values ("UNKNOWN" or empty), and _REGISTRY_WRITE only traces.
        if (TRUE == z_p.e2s_b(buff, "_DRIVE_TYPE")) {
             w3_s_n.s = "UNKNOWN";
             z_mt_p.program_p.drive_type_s = w3_s_n.s;
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_WMI")) {
             z_mt_p.program_p.wmi_s = (w3_s_n.s = "");
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_REGISTRY")) {
             z_p.registry_key_s = "";
             z_p.registry_s = (w3_s_n.s = "");
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_REGISTRY_WRITE")) {
             state = SET_4;
             continue;} /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_UPPER")) {
             w3_s_n.s = z_mt_p.program_p.upper_s = z_p.upper_s(w2_s_n.s)
                                                               + z_p.upper_s(w_s_n.s);
             state = SET_4;
             continue; } /*goto SET_4*/
        // Encoding and decoding use the name held in url_encode_decode_s, which _URL_ENCODE_DECODE
        // sets.
        if (TRUE == z_p.e2s_b(buff, "_URL_DECODE")) {
             w3_s_n.s = z_mt_p.program_p.url_decode_s
                          = z_p.url_decode_s(w2_s_n.s + w_s_n.s
                                                      , z_mt_p.program_p.url_encode_decode_s);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_URL_ENCODE")) {
             w3_s_n.s = z_mt_p.program_p.url_encode_s
                          = z_p.url_encode_s(w2_s_n.s + w_s_n.s
                                                      , z_mt_p.program_p.url_encode_decode_s);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_URL_ENCODE_DECODE")) {
            // Accepts the new encoding name only if url_encode_s, using that name, changes a fixed
            // non-ASCII sample. If the sample comes back unchanged, a soft error is recorded and
            // the previous setting is kept.
            if (true == z_p.e2s_b(z_p.url_encode_s("日本", w2_s_n.s + w_s_n.s), "日本")) {
                 sw_error = z_p.SW_ERROR_5;
                 error_s = "_URL_ENCODE_DECODE";
                 state = SET_4;
                 continue; } /*goto SET_4*/
             w3_s_n.s = z_mt_p.program_p.url_encode_decode_s = w2_s_n.s + w_s_n.s;
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_LOWER")) {
             w3_s_n.s = z_mt_p.program_p.lower_s = z_p.lower_s(w2_s_n.s)
                                                               + z_p.lower_s(w_s_n.s);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_PERSON")) {
             w3_s_n.s = z_p.person_s = w_s_n.s;
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_PASSWORD")) {
             // The password is derived only after a successful _PASSWORD64_CHECK has set
             // sw_ok_password_b, or when job_s is one of the two listed jobs. Otherwise password_s
             // is cleared.
             if (TRUE == sw_ok_password_b
              || TRUE == z_p.e3s_b(z_p.job_s, "ZZZZ010121", "ZZZZ010124")) {
                  w3_s_n.s = z_p.password_s
                               = z_p.password_n.pwd_s(w2_s_n.s, z_p.setup_s, w_s_n.s);
             } else {
                  w3_s_n.s = z_p.password_s = "";}
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_LANG_SYSTEM")) {
             w3_s_n.s = z_p.lang_system_s = w2_s_n.s + w_s_n.s;
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_CHAR")) {
             // Gives the 1-based position of the first character of w2 that occurs anywhere in
             // w_s, or 0 if none does. Example: w2 "abc" and w_s "xc" stop at i=2, giving "3". An
             // empty w2 leaves i equal to its length, which becomes -1 and then 0.
             for (i = 0; z_p.length(w2_s_n.s) > i; i++) {
                  for (j = 0; z_p.length(w_s_n.s) > j; j++) {
                       if (z_p.at_s_c(w2_s_n.s, i) == z_p.at_s_c(w_s_n.s, j)) break;}
                  if (z_p.length(w_s_n.s) > j) break;}
             if (z_p.length(w2_s_n.s) == i) i =  -1;
             w3_s_n.s = z_mt_p.program_p.find_char_s = z_p.to1_i_s(i + 1);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_CHAR_NOT")) {
             // Same scan, but stops at the first character of w2 that is absent from w_s. Example:
             // w2 "aab" and w_s "a" give "3", and an all-matching w2 gives 0.
             for (i = 0; z_p.length(w2_s_n.s) > i; i++) {
                  for (j = 0; z_p.length(w_s_n.s) > j; j++) {
                       if (z_p.at_s_c(w2_s_n.s, i) == z_p.at_s_c(w_s_n.s, j)) break;}
                  if (j == z_p.length(w_s_n.s)) break;}
             if (z_p.length(w2_s_n.s) == i) i =  -1;
             w3_s_n.s = z_mt_p.program_p.find_char_not_s = z_p.to1_i_s(i + 1);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_CHAR_LAST")) {
             // Scans w2 from its end for a character found in w_s. When nothing matches, the loop
             // leaves i at -1, so no extra check is needed to get 0.
             for (i = z_p.length(w2_s_n.s) - 1; 0 <= i; i--) {
                  for (j = 0; z_p.length(w_s_n.s) > j; j++) {
                       if (z_p.at_s_c(w2_s_n.s, i) == z_p.at_s_c(w_s_n.s, j)) break;}
                  if (z_p.length(w_s_n.s) > j) break;}
             w3_s_n.s = z_mt_p.program_p.find_char_last_s = z_p.to1_i_s(i + 1);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_CHAR_LAST_NOT")) {
             // Backward version of _FIND_CHAR_NOT: the last character of w2 missing from w_s,
             // reported 1-based, or 0 when there is none.
             for (i = z_p.length(w2_s_n.s) - 1; 0 <= i; i--) {
                  for (j = 0; z_p.length(w_s_n.s) > j; j++) {
                       if (z_p.at_s_c(w2_s_n.s, i) == z_p.at_s_c(w_s_n.s, j)) break;}
                  if (j == z_p.length(w_s_n.s)) break;}
             w3_s_n.s = z_mt_p.program_p.find_char_last_not_s = z_p.to1_i_s(i + 1);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_COUNT")) {
             i = 0;
             // Counts non-overlapping occurrences, because the search resumes after each whole
             // match. Example: "aaaa" searched for "aa" counts 2. An empty pattern or empty text
             // gives 0, which also keeps the loop from stepping by zero.
             if (FALSE == z_p.e2s_b(w_s_n.s, "") && FALSE == z_p.e2s_b(w2_s_n.s, "")) {
                  j = 0;
                  while (0 <= (j = z_p.index3s_i(w2_s_n.s, w_s_n.s, j))) {
                       i++;
                       j += z_p.length(w_s_n.s);}}
             w3_s_n.s = z_mt_p.program_p.find_count_s = z_p.to_i_s(i);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_STRING")) {
             // Forward search of w2 for w_s, reported 1-based. Either string being empty gives 0
             // without searching.
             w3_s_n.s = z_mt_p.program_p.find_string_s
                   = z_p.to1_i_s(FALSE == z_p.e2s_b(w_s_n.s, "")
                                && FALSE == z_p.e2s_b(w2_s_n.s, "")
                                     ? z_p.index2s_i(w2_s_n.s, w_s_n.s) + 1
                                     : 0);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_STRING_NOT")) {
             // Finds the first aligned chunk of w_s's length in w2 that differs from w_s, stepping
             // by the pattern length from 0. An empty w2 gives 0, and an empty or longer pattern
             // gives 1. Example: "ababx" with "ab" tests 0 and 2, stops at i=4 and gives 5. "abab"
             // with "ab" reaches i=4, which equals the length, so it gives 0.
             if (TRUE == z_p.e2s_b(w2_s_n.s, "")) {
                  i =  -1;
             } else {
                  if (TRUE == z_p.e2s_b(w_s_n.s, "")
                    || z_p.length(w_s_n.s) > z_p.length(w2_s_n.s)) {
                       i = 0;
                  } else {
                       j = z_p.length(w2_s_n.s) - z_p.length(w_s_n.s) + 1;
                       i = 0;
                       while (j > i) {
                            if (FALSE == z_p
                                     .e2s_b(z_p.substring3_s(w2_s_n.s, i
                                                                        , z_p.length(w_s_n
                                                                                 .s))
                                          , w_s_n.s)) {
                                 break;}
                            i += z_p.length(w_s_n.s);}
                       if (z_p.length(w2_s_n.s) == i) {
                            i =  -1;
                       } else if (z_p.length(w2_s_n.s) < i) {
                                 i -= z_p.length(w_s_n.s);}}}
             w3_s_n.s = z_mt_p.program_p.find_string_not_s = z_p.to1_i_s(i + 1);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_STRING_LAST")) {
             w3_s_n.s = z_mt_p.program_p.find_string_last_s
                   = z_p.to1_i_s(FALSE == z_p.e2s_b(w_s_n.s, "")
                                && FALSE == z_p.e2s_b(w2_s_n.s, "")
                                     ? z_p.last_index2s_i(w2_s_n.s, w_s_n.s) + 1
                                     : 0);
             state = SET_4;
             continue; } /*goto SET_4*/
        if (TRUE == z_p.e2s_b(buff, "_FIND_STRING_LAST_NOT")) {
             // Backward counterpart, starting at the last aligned chunk. Example: "xabab" with
             // "ab" tests 3 and 1, reaches -1, is clamped to 0 and gives 1. "abab" with "ab" ends
             // at -2, where i plus the length is 0, so it gives 0. An empty pattern gives the
             // length of w2.
             if (TRUE == z_p.e2s_b(w_s_n.s, "")) {
                  i = z_p.length(w2_s_n.s) - 1;
             } else {
                  if (z_p.length(w_s_n.s) > z_p.length(w2_s_n.s)) {
                       i = 0;
                  } else {
                       i = z_p.length(w2_s_n.s) - z_p.length(w_s_n.s);
                       while (0 <= i) {
                            if (z_p.substring3_s(w2_s_n.s, i, z_p.length(w_s_n.s))
                                !=  w_s_n.s) {
                                 break;}
                            i -= z_p.length(w_s_n.s);}
                       if (i + z_p.length(w_s_n.s) == 0) {
                            i =  -1;
                       } else if (0 > i) {
                                 i = 0;}}}
             w3_s_n.s = z_mt_p.program_p.find_string_last_not_s
                        = z_p.to1_i_s(FALSE == z_p.e2s_b(w2_s_n.s, "") ? i + 1 : 0);
             state = SET_4;
             continue; } /*goto SET_4*/
        // The general case: the reserved names handled below and plain item assignments use the
        // whole concatenated value.
        w2_s_n.s = w2_s_n.s + w_s_n.s;		/* set@property=data */
        // sw_set is -1 when the name was resolved as a data item rather than found in a reserved
        // table.
        if (-1 ==  sw_set) {
             if (TRUE == z_p.e2s_b(property_s, "")) {
                  // With no property, w_set_data stores the value in the item. A nonzero result
                  // records only the first soft error. The jump to SET_5 skips the trace.
                  if (0 !=  w_set_data(w2_s_n.s)
                   && z_p.SW_OFF_0 ==  sw_error) { sw_error = z_p.SW_ERROR_5;
                       error_s = z_p.err_s;}
                  state = SET_5;
                  continue;} /*goto SET_5*/
             w3_s_n.s = w2_s_n.s;
             if (TRUE == z_p.e2s_b(buff = z_p.upper_s(property_s), "@MARK2")) {
                  // @MARK2 is refused when the item's mark2_c is 'N', or when the value is not one
                  // of the listed marks. An empty value is stored as ' ', since only the first
                  // character is kept.
                  if ('N' == w_data_n.mark2_c
                   || FALSE == z_p.e6s_b(w2_s_n.s, "", " ", "/", "!", "O")) {
                       z_p.err_s = "mark2='N' or " + z_p.e_err_s + " (SET{..@MARK2=..})";
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  w3_s_n.s = FALSE == z_p.e2s_b(w2_s_n.s, "") ? w2_s_n.s : " ";
                  w_data_n.mark2_c = z_p.at_s_c(w3_s_n.s, 0);
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@MARK3")) {
                  // @MARK3 accepts only the listed comparison operators, an empty value or " ". A
                  // single space is stored as an empty string.
                  if (FALSE == z_p.e9s_b(w2_s_n.s, "", " ", "=", "<", ">", "<=", ">=",
                                                                            "<>")) {
                       z_p.err_s = z_p.e_err_s + " (SET{..@MARK3=..})";
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  w3_s_n.s = FALSE == z_p.e2s_b(w2_s_n.s, " ") ? w2_s_n.s : "";
                  w_data_n.mark3_s = w3_s_n.s;
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@MARK4")) {
                  if (FALSE == z_p.e4s_b(w2_s_n.s, "", " ", "G")) {
                       z_p.err_s = z_p.e_err_s + " (SET{..@MARK4=..})";
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  w3_s_n.s = FALSE == z_p.e2s_b(w2_s_n.s, " ") ? w2_s_n.s : "";
                  w_data_n.mark4_s = w3_s_n.s;
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@TYPE1")) {
                  w3_s_n.s = FALSE == z_p.e2s_b(w2_s_n.s, "") ? w2_s_n.s : " ";
                  w_data_n.type1_s = w3_s_n.s;
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@TYPE2")) {
                  w3_s_n.s = FALSE == z_p.e2s_b(w2_s_n.s, "") ? w2_s_n.s : " ";
                  // For an item whose type1_s starts with '+' or '-', @TYPE2 may only move within
                  // the pair ' '/'Z' or within 'C'/'E'. The old and new codes must both belong to
                  // the same pair. For other items the new code must be one of " ILRK*X".
                  if (TRUE == z_p.find_char_b(z_p.at_s_c(w_data_n.type1_s, 0), "+-")) {
                       if (FALSE == z_p.find_char_b(w_data_n.type2_c, " Z")
                         || FALSE == z_p.find_char_b(z_p.at_s_c(w3_s_n.s, 0), " Z")) {
                            if (FALSE == z_p.find_char_b(w_data_n.type2_c, "CE")
                              || FALSE == z_p.find_char_b(z_p.at_s_c(w3_s_n.s, 0), "CE")){
                                 z_p.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                 sw = ABORT_24;
                                 sw_continue_b = TRUE;
                                 break;} /*goto SET_5*/}
                  } else { if (FALSE == z_p
                                     .find_char_b(z_p.at_s_c(w3_s_n.s, 0), " ILRK*X")) {
                                  z_p.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                  sw = ABORT_24;
                                  sw_continue_b = TRUE;
                                  break;} /*goto SET_5*/}
                  w_data_n.type2_c = z_p.at_s_c(w3_s_n.s, 0);
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@LENGTH0")) {
                  // @LENGTH0 and @LENGTH1 are allowed only on items whose name starts with "W".
                  // to_int_check validates the number, and a false z_p.return_b aborts.
                  if (FALSE  == z_p.starts_with_b(w_data_n.name_s, "W")) {
                       z_p.err_s = "not use (W..@LENGTH0) ("
                                  + w_data_n.name_s + "@LENGTH0)";
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  w_data_n.length0 = z_p.to_int_check(w2_s_n.s, '+', 0, 1);
                  if (FALSE == z_p.return_b) {
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@LENGTH1")) {
                  if (FALSE  == z_p.starts_with_b(w_data_n.name_s, "W")) {
                       z_p.err_s = "not use (W..@LENGTH1) ("
                                  + w_data_n.name_s + "@LENGTH1)";
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  w_data_n.length1 = z_p.to_int_check(w2_s_n.s, '+', 0, 1);
                  if (FALSE == z_p.return_b) {
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@LENGTH2")) {
                  // @LENGTH2 is refused when type1_s is exactly "+" or "-".
                  if (TRUE == z_p.e3s_b(w_data_n.type1_s, "+", "-")) {
                       z_p.err_s = "not use (type1!='+','-') ("
                                   + w_data_n.name_s + "@LENGTH2)";
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  w_data_n.length2 = z_p.to_int_check(w2_s_n.s, '+', 0, 1);
                  if (FALSE == z_p.return_b) {
                       sw = ABORT_24;
                       sw_continue_b = TRUE;
                       break;} /*goto SET_5*/
                  state = SET_4;
                  continue;} /*goto SET_4*/
             // @COLOR is accepted and traced but changes nothing on the item.
             if (TRUE == z_p.e2s_b(buff, "@COLOR")) {
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@WHERE")) {
                  w_data_n.where_s = w2_s_n.s;
                  state = SET_4;
                  continue;} /*goto SET_4*/
             if (TRUE == z_p.e2s_b(buff, "@SELECT")) {
                  w_data_n.select_s = w2_s_n.s;
                  state = SET_4;
                  continue;} /*goto SET_4*/
             // Any other property name aborts the statement.
             z_p.err_s = "bad (propaty) \"" + property_s + "\"";
             sw = ABORT_24;
             sw_continue_b = TRUE;
             break;} /*goto SET_5*/
         // Rebuilt from the reserved name itself for the chain of reserved assignments that
         // follows.
         buff = z_p.upper_s(w1_s_n.s);
         if (TRUE == z_p.e2s_b(buff, "_AND_SPACE")) {		/* set:and_space */
              w3_s_n.s = z_mt_p.program_p.and_space_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_CODE")) {		/* set:code */
              // Stores the kind_code of the value's first character as text, or "1" when the value
              // is empty.
              w3_s_n.s = z_mt_p.program_p.code_s = FALSE == z_p.e2s_b(w2_s_n.s, "")
                                                    ? z_p.to_i_s(z_p.kind_code(
                                                         z_p.at_s_c(w2_s_n.s, 0)))
                                                    : "1";
         } else if (TRUE == z_p.e2s_b(buff, "_CODE39")) {	/* set:code39 */
              w3_s_n.s = z_mt_p.program_p.code39_s = z_p.code39_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_DIGIT11")) {	/* set:digit11 */
              w3_s_n.s = z_mt_p.program_p.digit11_s = z_p.digit11_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_DATE")) {	/* set:date */
              w3_s_n.s = z_mt_p.program_p.date_s = z_p.date_good_s(w2_s_n.s, 0);
         } else if (TRUE == z_p.e2s_b(buff, "_DATE_GOOD")) {	/* set:date_good */
              w3_s_n.s = z_mt_p.program_p.date_good_s = z_p.date_good_s(w2_s_n.s, 0);
         } else if (TRUE == z_p.e2s_b(buff, "_DATETIME")) {	/* set:datetime */
              w3_s_n.s = z_mt_p.program_p.date_time_s = z_p.date_time_edit_s(w2_s_n.s, 2);
         } else if (TRUE == z_p.e2s_b(buff, "_DATETIME_GOOD")) { /* set:datetime_good */
              w3_s_n.s = z_mt_p.program_p.date_time_good_s = z_p.date_time_good_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_EDIT")) {	/* set:edit */
              // Only _EDIT turns a failed edit_b into a soft error. _EDIT_ERROR stores whatever
              // edit_b left in w3 and ignores the result.
              if (FALSE == z_mt_p.edit_b(w3_s_n, w2_s_n.s)) {
                   sw_error = z_p.SW_ERROR_5;
                   error_s =  z_p.err_s;}
              z_mt_p.program_p.edit_s = w3_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_EDIT_ERROR")) {	/* set:edit_error */
              z_mt_p.edit_b(w3_s_n, w2_s_n.s);
              z_mt_p.program_p.edit_error_s = w3_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_ENVIRONMENT")) {	/* _environment */
              z_mt_p.program_p.environment_s = w3_s_n.s = z_p.environment_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_ESC")) {	/* set:esc */
              // Only the exact value "1" turns escape handling on; anything else turns it off.
              z_mt_p.program_p.sw_esc_b = (TRUE == z_p.e2s_b(w2_s_n.s, "1")) ? TRUE :FALSE;
              w3_s_n.s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_FULL_SIZE")) {	/* set:full_size */
              w3_s_n.s = z_mt_p.program_p.full_size_s = z_p.full_size_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_VARIABLE")) {	/* set:variable */
              z_mt_p.program_p.variable_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_RANDOM")) {	/* set:random */
              // Values below 1 from to_int1s_i record a soft error and leave random_i unchanged.
              if (1 > (i = z_p.to_int1s_i(w2_s_n.s))) {
                   sw_error = z_p.SW_ERROR_5;
                   error_s = w2_s_n.s + " is bad(_RANDOM)";
              } else {
                   z_mt_p.program_p.random_i = i;}
         } else if (TRUE == z_p.e2s_b(buff, "_RETURN_SQL")) {	/* set:return_sql*/
              z_p.sw_return_sql
                    = (TRUE == z_p.e2s_b(w2_s_n.s, "1")) ? 1 : 0;
              w3_s_n.s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_SPACE")) {	/* set:space */
              w3_s_n.s = "";
              // Copies the value with every character below ' ' replaced by a space. Example:
              // "a<TAB>b" becomes "a b".
              for (j = 0; j < z_p.length(w2_s_n.s); j++) w3_s_n.s +=
                   ' ' <= z_p.at_s_c(w2_s_n.s, j) ? z_p.at_s_c(w2_s_n.s, j) : ' ';
              z_mt_p.program_p.space_s = w3_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_SPACE_ERASE")) {/* set:space_erase */
              z_mt_p.program_p.space_erase_s = w3_s_n.s = z_p.replace_s_s(w2_s_n.s, " ", "");
         } else if (TRUE == z_p.e2s_b(buff, "_HAVING")) {	/* set:having */
              // Trims the value and prefixes "HAVING " unless it is empty or already starts with
              // it. Example: "SUM(X)>0" becomes "HAVING SUM(X)>0".
              w2_s_n.s = z_p.trim_s(w2_s_n.s);
              w3_s_n.s = z_mt_p.program_p.having_s = (FALSE == z_p.e2s_b(w2_s_n.s, "")
                   && FALSE == z_p.starts_with_b(w2_s_n.s, "HAVING ") ? "HAVING " : "")
                   + w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_JAN")) {	/* set:jan */
              w3_s_n.s = z_mt_p.program_p.jan_s = z_p.jan_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_NEXT")) {	/* set:next */
              w3_s_n.s = z_mt_p.program_p.next_s = z_p.next_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_REAL_TEST")) {	/* set:real_test */
              // "ALTER" toggles test_s between REAL and TEST and re-runs init_fix_b, but only
              // under the one listed job. Other values take effect only for ZZZZ01/ZZZZ99 jobs, in
              // setup mode or with ZZZZ menu permission. Of those, "REAL" sticks only when test_s
              // is already REAL, and any other value selects TEST.
              if (TRUE == z_p.e2s_b(w2_s_n.s, "ALTER")) {
                   if  (TRUE == (z_p.e2s_b(z_p.job_s, "ZZZZ010220"))) {
                        if (TRUE == z_p.e2s_b(z_p.test_s, "REAL")) {
                             w3_s_n.s = z_p.real_test_s = z_p.test_s =  "TEST";
                        } else {
                             w3_s_n.s = z_p.real_test_s = z_p.test_s = "REAL";}
                        z_mt_p.init_fix_b();}
              } else if (TRUE == z_p.starts_with_b(z_p.job_s, "ZZZZ01")
                    || TRUE  == z_p.starts_with_b(z_p.job_s, "ZZZZ99")
                    || 1     == z_p.sw_setup
                    || TRUE  == z_p.e2s_b(z_p.menu_permission_s, "ZZZZ")) {
                   if (TRUE == z_p.e2s_b(w2_s_n.s, "REAL")) {
                        if (TRUE == z_p.e2s_b(z_p.test_s, "REAL")) {
                             w3_s_n.s = z_p.real_test_s = "REAL";
                        }
                   } else {
                        w3_s_n.s = z_p.real_test_s = "TEST"; }}
         } else if (TRUE == z_p.e2s_b(buff, "_RESTORE_DB")) {	/* set:restore_db */
              z_mt_p.program_p.restore_db_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_SQL_LIMIT")) {	/* set:sql:limit */
              // to_int_check's result is stored even if it rejects the text, and the raw value is
              // traced.
              z_mt_p.program_p.sql_limit_org = z_p.to_int_check(w2_s_n.s, '+', 0, 0);
              w3_s_n.s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_TRACE")) {	/* set:trace */
              // Tracing only switches 0 to 1 or 1 to 0. Any other request leaves sw_trace_s as it
              // was and traces an empty value.
              if (TRUE == z_p.e2s_b(z_p.sw_trace_s, "0")
               && TRUE == z_p.e2s_b(w2_s_n.s, "1")) {
                  w3_s_n.s = z_p.sw_trace_s = "1";
              } else if (TRUE == z_p.e2s_b(z_p.sw_trace_s, "1")
                      && TRUE == z_p.e2s_b(w2_s_n.s, "0")) {
                  w3_s_n.s = z_p.sw_trace_s = "0";
              } else { w3_s_n.s = "";}
         } else if (TRUE == z_p.e2s_b(buff, "_TRIM")) {	/* set:trim */
              w3_s_n.s = z_p.trim_trim_s = z_p.trim_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_JOB_CGI")) {	/* set:job_cgi */
              w3_s_n.s = z_p.job_cgi_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_JOB")) {	/* set:job */
              // _JOB is only allowed for menu ('M') and file ('F') programs; other programs abort
              // the statement.
              if (TRUE == z_p.e3c_b(z_mt_p.program_c, 'M', 'F')) {
                   w3_s_n.s = z_p.job_s = w2_s_n.s;
              } else {
                   z_p.err_s = "not use (not menu-job,file-job) \"_JOB\"";
                   sw = ABORT_24;
                   sw_continue_b = TRUE;
                   break;} /*goto SET_5*/
         } else if (TRUE == z_p.e2s_b(buff, "_ARG")) {	/* set:arg */
              z_mt_p.program_p.arg_s = w3_s_n.s = z_p.arg_set_s(w2_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_SETUP")) {	/* set:setup */
              // _SETUP changes setup_s only in setup mode (sw_setup 1); otherwise the request is
              // ignored.
              if (1 == z_p.sw_setup) w3_s_n.s = z_p.setup_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_DB_SOFT")) {	/* set:db_soft */
              w3_s_n.s = w2_s_n.s;
              z_mt_p.set_db_soft_v(w3_s_n.s);
         } else if (TRUE == z_p.e2s_b(buff, "_INSTANCE")) {	/* set:instance */
              w3_s_n.s = z_p.instance_s = w2_s_n.s;
              // Changing the instance calls sql_close_v with COMMIT, so work pending on the
              // current SQL session is committed before the next use.
              z_mt_p.sql_n.sql_close_v(z_p.COMMIT, 0);
         } else if (TRUE == z_p.e2s_b(buff, "_LOGIN_PASSWORD")) {	/* set:login_password */
              w3_s_n.s = z_mt_p.program_p.login_password_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_LOGIN_ID")) {	/* set:login_id */
              w3_s_n.s = z_mt_p.program_p.login_id_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_SERVER_NAME")) {	/* set:server_name */
              w3_s_n.s = z_p.server_name_s = w2_s_n.s;
              // set_db_v runs again after the server name changes. _SYSTEM does the same and also
              // rebuilds exe_option_s as exe_param_s, a space, server_name_s, "_", system_s and
              // ".I".
              z_mt_p.set_db_v();
         } else if (TRUE == z_p.e2s_b(buff, "_SYSTEM")) {	/* set:system */
              w3_s_n.s = z_p.system_s = w2_s_n.s;
              z_mt_p.set_db_v();
              z_p.exe_option_s = z_p.exe_param_s + " " + z_p.server_name_s + "_"
                                 + z_p.system_s + ".I";
         } else if (TRUE == z_p.e2s_b(buff, "_SYSTEM_NAME")) {	/* set:system_name */
              w3_s_n.s = z_p.system_name_s = w2_s_n.s;
         } else if (TRUE == z_p.e2s_b(buff, "_PASSWORD_LINK")) {	/* set:password_link */
              // The three connection passwords are stored only in setup mode, through pwddb_s with
              // the name and "IN"; otherwise nothing is stored and an empty value is traced.
              if (1 == z_p.sw_setup) {
                   w3_s_n.s = z_p.password_link_s
                         = z_p.password_n.pwddb_s(w2_s_n.s, w1_s_n.s, "IN");
              } else { w3_s_n.s = "";}
         } else if (TRUE == z_p.e2s_b(buff, "_PASSWORD_REAL")) {	/* set:password_real */
              if (1 == z_p.sw_setup) {
                   w3_s_n.s = z_p.password_real_s
                         = z_p.password_n.pwddb_s(w2_s_n.s, w1_s_n.s, "IN");
              } else { w3_s_n.s = "";}
         } else if (TRUE == z_p.e2s_b(buff, "_PASSWORD_TEST")) {	/* set:password_test */
              if (1 == z_p.sw_setup) {
                   w3_s_n.s = z_p.password_test_s
                         = z_p.password_n.pwddb_s(w2_s_n.s, w1_s_n.s, "IN");
              } else { w3_s_n.s = "";}
         } else if (TRUE == z_p.e2s_b(buff, "_PASSWORD64_CHECK")) {	/* set:pwd64_check */
              // Outside setup mode, or with an empty value, the result is "NG". Otherwise the
              // value is padded to 64 characters for pwd64_s. An "OK" result sets
              // sw_ok_password_b, and that flag persists and later enables _PASSWORD.
              w3_s_n.s = z_p.password64_check_s
                          = 1 != z_p.sw_setup || TRUE == z_p.e2s_b(w2_s_n.s, "")
                              ? "NG"
                              : z_p.password_n.pwd64_s(z_p.pad_end_s(w2_s_n.s, 64));
              if (true == z_p.e2s_b(z_p.password64_check_s, "OK")) {
                   sw_ok_password_b = true;}
         } else if (TRUE == z_p.e2s_b(buff, "_X")) { 		/* set:x */
              w3_s_n.s = z_p.x_s = w2_s_n.s;
         } else if (true == z_p.e2s_b(buff, "_SET")) {
              w3_s_n.s = z_p.set_s = w2_s_n.s;
         } else {
              // A reserved name with no handler here aborts with a "program error" message.
              z_p.err_s = "program error \"" + z_p.upper_s(w1_s_n.s)  + "\"";
              sw = ABORT_24;
              sw_continue_b = TRUE;
              break;} /*goto SET_5*/}
        // Traces each applied assignment except plain item assignments, which jump to SET_5. Any
        // name containing PASSWORD has its value masked as "*".
        if (SET_4 >= state) z_mt_p.trace_v(0, ":" + w_name_top_s + w1_s_n.s
                                    + z_p.upper_s(property_s) + "=\""
                                    + (("" + z_p.upper_s(w1_s_n.s)).Contains("PASSWORD")
                                         ? "*" : w3_s_n.s) + "\"");
        // '}' ends the statement, handing the collected soft error back through rc and z_p.err_s.
        // Otherwise the delimiter was ',', and the next target name is read with the same rules as
        // the first.
        if (SET_5 >= state) { if ('}' == edit_c) { rc = sw_error;
             z_p.err_s = error_s;
             sw = CHECK_RC_10;
             sw_continue_b = TRUE;
             break;} /*goto SET_5*/
        for (;;) {
        if (FALSE == edit_word_b(w1_s_n, "+=,}")
          ) { sw = ABORT_24;
              z_p.t_v(z_p.SE,"set_set_b)4"); return FALSE;}
        if (TRUE == z_p.e3c_b(edit_c, '+', '=')) break;
        if (TRUE == set_bi)  { z_p.err_s = "'=' not found";
             sw = ABORT_24;
             z_p.t_v(z_p.SE,"set_set_b)5"); return FALSE;}
        if (TRUE  ==  z_p.e2c_b(edit_c, '}')) { rc = sw_error;
             z_p.err_s = error_s;
             sw = CHECK_RC_10;
             sw_continue_b = TRUE;
             z_p.t_v(z_p.SE,"set_set_b)6"); return FALSE; }
        }
        // An empty name before '=' or '+' re-enters at SET_2, keeping w_data_n, property_s and
        // sw_set from the previous assignment; a named target starts again at SET_1.
        if (TRUE == z_p.e2s_b(w1_s_n.s, "")) { state = SET_2;
        } else { state = SET_1;}} /*goto SET_1*/
        }
        // Every break out of the loop sets sw_continue_b, so ending the loop this way returns
        // FALSE with sw already set.
        if (FALSE != sw_continue_b) {z_p.t_v(z_p.SE,"set_set_b)7"); return FALSE;}
        z_p.t_v(z_p.SE,"set_set_b)8"); return TRUE;}
} /* ii_section_l.cs */
