/*
 * Parses the items of a brace list such as NAME=VALUE or NAME+=VALUE, one item at a time, and
 * applies each one. Names found in RESERV_SX, or in RESERV2_SX when program_c is 'F', change
 * program-wide settings held in z_p and z_mt_p.program_p. Other names are resolved to a data item,
 * which then gets a new value through w_set_data or a new attribute through an @PROPERTY suffix.
 * step_i drives a small state machine that takes each item through name resolution, the optional
 * '+=' start value, the '+'-joined value pieces, the assignment, a trace line and the read of the
 * next name. Errors that let the list go on are kept in sw_error and error_s until the closing
 * '}'. Errors that stop it set sw and leave the loop.
 */
using System;

public partial class ii_section_l {
   /// <summary>
   /// With set_bi true, every item must carry '=' or '+='. With set_bi false, a bare word followed
   /// by ',' is skipped. The closing '}' returns false just as an abort does, so callers tell the
   /// two apart by sw: CHECK_RC_10 means the list finished, while ABORT_24, ABORT_SET_18 or ERR_26
   /// mean it stopped.
   /// </summary>
   private bool set_set_b(bool set_bi) {
// Entry and every exit are traced through z_p.t_v with a distinct tag, so the trace shows which
// exit path was taken.
z_p.t_v(z_p.SE,"set_set_b(");

      // Scratch indexes shared by the character and string search settings below.
      int wp_a = 0, wp_b_i = 0, wp_c_i = 0;
      // The steps are ordered. Each block below runs when step_i is at or below its step, so
      // setting step_i and calling continue skips the earlier blocks and runs that block and every
      // later one. A start at 0 runs the whole chain.
      int step_w1_i = 1, step_w2_i = 2, step_w3_i = 3, step_trace_i = 4, step_next_i = 5, step_i = 0;
      string property = "";

      // Only lenient mode clears sw_continue_b here. With set_bi true, the value it had on entry
      // stays, and the final return reads it.
      if(!set_bi) {sw_continue_b = false;}
      // Errors that do not stop the list start from zero on each call and are only published when
      // the closing '}' is reached.
      sw_error = z_p.SW_OFF_0;
      error_s = "";
      while(true) {
         // Reads the first name into w1_s_n and leaves the delimiter that ended it in edit_c. A
         // failed read aborts at once.
         if(!edit_word_b(w1_s_n,"+=,}")) {sw = ABORT_24;
z_p.t_v(z_p.SE,"set_set_b)1");
            return false;}

    // } -> END
         if(z_p.e3c_b(edit_c,'+','=')) {break;}
         // Strict mode: a name followed by ',' or '}' is an error.
         if(set_bi) {
            z_p.err_s = "'=' not found";
            sw = ABORT_24;
z_p.t_v(z_p.SE,"set_set_b)2");
            return false;}
         // Lenient mode: reaching '}' without any assignment ends the list with the empty error
         // state, so {A,B} sets nothing.
         if(z_p.e2c_b(edit_c,'}')) {
            rc = sw_error;
            z_p.err_s = error_s;
            sw = CHECK_RC_10;
            sw_continue_b = true;
z_p.t_v(z_p.SE,"set_set_b)3");
            return false;}
         }

    // set W1 property W2
      while(true) {
    // first set W1
      if(step_i <= step_w1_i) {
         // Cleared for each new name, so a property from the previous item does not carry over.
         property_s = "";
         // A reserved program name keeps its list index in sw_set and skips data-item resolution.
         // Later, sw_set == -1 selects the data-item section and any other value selects the
         // program settings.
         if(-1 != (sw_set = z_p.index2sx_i(RESERV_SX,z_p.upper_s(w1_s_n.s)))) {
            step_i = step_w2_i;
            continue;}
         // Names from the second reserved list are allowed only when program_c is 'F'; otherwise
         // the list ends with ABORT_SET_18. When neither list matches, sw_set is left at -1.
         if(-1 != (sw_set = z_p.index2sx_i(RESERV2_SX,z_p.upper_s(w1_s_n.s)))) {
            if('F' == z_mt_p.program_c) {
               step_i = step_w2_i;
               continue;}
            sw = ABORT_SET_18;
            sw_continue_b = true;
            break;}
         // Splits NAME@PROPERTY so that property_s keeps the '@'. For example, W1@MARK3 gives
         // set_s W1 and property_s @MARK3.
         if(!z_p.e2s_b(w1_s_n.s,"") && -1 != (wp_a = z_p.index3c_i(w1_s_n.s,'@',1))) {
            property_s = z_p.substring2_s(w1_s_n.s,wp_a);
            set_s = z_p.substring3_s(w1_s_n.s,0,wp_a);}
         else {
            set_s = w1_s_n.s;}
         // _DATA targets the current input item. It is allowed only while now_kind_s is DATA or
         // SET, or in START when a property is given.
         if(z_p.e2s_b(set_s,"_DATA")) {
            if(z_p.e3s_b(z_mt_p.program_p.now_kind_s,"DATA","SET") || (z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START") && !z_p.e2s_b(property_s,""))) {
               w_data_n = in_data_n;
               w_kind_s = z_mt_p.program_p.now_kind_s;}
            else {
               sw = ABORT_24;
               sw_continue_b = true;
               break;}}
         else {
            // Any other name must resolve through w_set_name_b. The steps below then work on
            // w_data_n and w_kind_s.
            if(!w_set_name_b(set_s)) {
               sw = ABORT_24;
               sw_continue_b = true;
               break;}}
         // A DATA item outside the DATA, START, SQL and STOP* phases may only have a property
         // changed, not its value, unless program_s is NOT or in_kind_s is COLOR. In that case
         // W1=5 aborts with "not set".
         if(!z_p.e2s_b(z_mt_p.program_p.program_s,"NOT") && z_p.e2s_b(w_kind_s,"DATA") && !z_p.e4s_b(z_mt_p.program_p.now_kind_s,"DATA","START","SQL") && !z_p.starts_with_b(z_mt_p.program_p.now_kind_s,"STOP") && !z_p.e2s_b(in_kind_s,"COLOR")) {
            if(z_p.e2s_b(property_s,"")) {
               z_p.err_s = "not set \"" + w_data_n.name_s + "\"";
               sw = ABORT_24;
               sw_continue_b = true;
               break;}}
         // Replaces the typed name with the item's own name, which the trace line then shows.
         w1_s_n.s = w_data_n.name_s;}
    // SET W2 -> property=w2
      if(step_i <= step_w2_i) {
         w2_s_n.s = "";
         // With '+=', the '=' is consumed and the value starts from the item's current data_s, so
         // the new pieces are appended to it. A plain '=' starts from empty.
         if('+' == edit_c) {
            if(!edit_left_b("=")) {
               sw = ABORT_24;
               sw_continue_b = true;
               break;}
            w2_s_n.s = w_data_n.data_s;}
         else {w2_s_n.s = "";}}
    // name "DATA{a=1,b=2}"
      if(step_i <= step_w3_i) {
         // Reads one value piece, up to '+', ',' or '}'.
         if(!edit_word_b(w_s_n,"+,}")) {
            sw = ABORT_24;
            sw_continue_b = true;
            break;}
         // get_data_b is given the piece and its holder. After the call, w_s_n.s is used as the
         // value and w_type_c_n.c as its type.
         if(!get_data_b(w_s_n,w_type_c_n,w_s_n.s)) {
            sw = ABORT_24;
            sw_continue_b = true;
            break;}
         type_cx[0] = w_type_c_n.c;
         // Pieces joined by '+' gather in w2_s_n, and this block runs again for the next piece. At
         // the end, w2_s_n holds every piece but the last and w_s_n holds the last. For example,
         // _FIND_CHAR=ABC+XY gives ABC and XY, which the special names use as two operands.
         if('+' == edit_c) {
            w2_s_n.s += w_s_n.s;
            step_i = step_w3_i;
            continue;}
         // Each special name stores its result in w3_s_n and jumps to step_trace_i so that the
         // result is traced.
         property = z_p.upper_s(w1_s_n.s);
         if(z_p.e2s_b(property,"_PART")) {
            // _PART is only for program_c 'F' and needs exactly two characters.
            if('F' != z_mt_p.program_c || 2 != z_p.length(w_s_n.s)) {
               sw = ABORT_24;
               sw_continue_b = true;
               break;}
            w3_s_n.s = z_p.part_s = w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_JOB_PART")) {
            // The value goes to check_part_b together with a context text built from cmd2_s and
            // the name. A refused value ends the list with ERR_26, and the two permission checks
            // below work the same way.
            if(!z_mt_p.check_part_b(w_s_n.s,cmd2_s + "{" + z_p.upper_s(w1_s_n.s) + "=")) {
               sw = ERR_26;
               sw_continue_b = true;
               break;}
            w3_s_n.s = z_mt_p.program_p.job_part_s = w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_JOB_PERMISSION")) {
            if(!z_mt_p.check_permission_b(w_s_n.s,cmd2_s + "{" + z_p.upper_s(w1_s_n.s) + "=")) {
               sw = ERR_26;
               sw_continue_b = true;
               break;}
            w3_s_n.s = z_mt_p.program_p.job_permission_s = w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SQL_PERMISSION")) {
            if(!z_mt_p.check_permission_b(w_s_n.s,cmd2_s + "{" + z_p.upper_s(w1_s_n.s) + "=")) {
               sw = ERR_26;
               sw_continue_b = true;
               break;}
            w3_s_n.s = z_mt_p.program_p.sql_permission_s = w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DRIVE_FREE")) {
            w3_s_n.s = "0";
            // Free space in bytes of the drive named by the first character of the last piece,
            // such as C. Any exception leaves 0.
            try {w3_s_n.s = "" + new System.IO.DriveInfo(z_p.substring3_s(w_s_n.s,0,1)).TotalFreeSpace;}
            catch (Exception) {w3_s_n.s = "0";}
            z_mt_p.program_p.drive_free_s = w3_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DRIVE_TYPE")) {
            w3_s_n.s = "UNKNOWN";
            // Drive types not listed here, and any exception, leave UNKNOWN.
            try {System.IO.DriveInfo drive_n = new System.IO.DriveInfo(z_p.substring3_s(w_s_n.s,0,1));
               if(System.IO.DriveType.Fixed == drive_n.DriveType) w3_s_n.s = "FIXED";
               else if(System.IO.DriveType.Network == drive_n.DriveType) w3_s_n.s = "NETWORK";
               else if(System.IO.DriveType.CDRom == drive_n.DriveType) w3_s_n.s = "CDROM";
               else if(System.IO.DriveType.Removable == drive_n.DriveType) w3_s_n.s = "REMOVABLE";
               else if(System.IO.DriveType.Ram == drive_n.DriveType) w3_s_n.s = "RAM";}
            catch (Exception) {}
            z_mt_p.program_p.drive_type_s = w3_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_WMI")) {
            z_mt_p.program_p.wmi_s = w3_s_n.s = "";
            // The prefix is the WMI object path and the last piece the property name. Any failure
            // gives an empty result.
            try {w3_s_n.s = new System.Management.ManagementObject(w2_s_n.s)[w_s_n.s].ToString();}
            catch (Exception) {w3_s_n.s = "";}
            z_mt_p.program_p.wmi_s = w3_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_REGISTRY")) {
            z_p.registry_key_s = "";
            z_p.registry_s = w3_s_n.s = "";
            // The prefix is the subkey under HKEY_LOCAL_MACHINE and the last piece the value name.
            // A missing key or value yields null, so the dereference throws. The catch then
            // records SW_ERROR_5 and clears w2, which leaves registry_key_s empty.
            try {Microsoft.Win32.RegistryKey key_n = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(w2_s_n.s);
               z_p.registry_s = w3_s_n.s = key_n.GetValue(w_s_n.s).ToString();
               if(null == w3_s_n.s) {z_p.registry_s = w3_s_n.s = "";}}
            catch (Exception ex) {
               sw_error = z_p.SW_ERROR_5;
               error_s = ex.Message;
               w2_s_n.s = "";}
            z_p.registry_key_s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_REGISTRY_WRITE")) {
            // Setup mode only. This writes into the key remembered by the last _REGISTRY, so
            // _REGISTRY must run first. Here the prefix is the value name and the last piece is
            // the data.
            if(1 != z_p.sw_setup) {
               z_p.err_s = "not use (setup)";
               sw = ABORT_24;
               sw_continue_b = true;
               break;}
            w3_s_n.s = w2_s_n.s + "+" + w_s_n.s;
            wp_a = 0;
            Object value_xn;
            // Data that parses as an int is stored as a number and anything else as a string, so
            // 12 is a number and 12a is a string.
            try {value_xn = Convert.ToInt32(w_s_n.s);}
            catch (Exception) {value_xn = w_s_n.s;}
            try {Microsoft.Win32.RegistryKey key_n = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(z_p.registry_key_s);
               key_n.SetValue(w2_s_n.s,value_xn);}
            catch (Exception ex) {
               sw_error = z_p.SW_ERROR_5;
               error_s = ex.Message;}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_UPPER")) {
            z_mt_p.program_p.upper_s = w3_s_n.s = z_p.upper_s(w2_s_n.s) + z_p.upper_s(w_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_URL_DECODE")) {
            // Both URL conversions use the encoding stored by _URL_ENCODE_DECODE.
            z_mt_p.program_p.url_decode_s = w3_s_n.s = z_p.url_decode_s(w2_s_n.s + w_s_n.s,z_mt_p.program_p.url_encode_decode_s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_URL_ENCODE")) {
            z_mt_p.program_p.url_encode_s = w3_s_n.s = z_p.url_encode_s(w2_s_n.s + w_s_n.s,z_mt_p.program_p.url_encode_decode_s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_URL_ENCODE_DECODE")) {
            // The joined text names an encoding. It is accepted only if encoding a sample
            // non-ASCII text with it changes that text; otherwise an error is recorded and the
            // previous encoding is kept.
            if(z_p.e2s_b(z_p.url_encode_s("日本",w2_s_n.s + w_s_n.s),"日本")) {
               sw_error = z_p.SW_ERROR_5;
               error_s = "_URL_ENCODE_DECODE";
               step_i = step_trace_i;
               continue;}
            z_mt_p.program_p.url_encode_decode_s = w3_s_n.s = w2_s_n.s + w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_LOWER")) {
            z_mt_p.program_p.lower_s = w3_s_n.s = z_p.lower_s(w2_s_n.s) + z_p.lower_s(w_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PERSON")) {
            z_p.person_s = w3_s_n.s = w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PASSWORD")) {
            // The password is built only after _PASSWORD64_CHECK has answered OK, or for the two
            // listed job codes. Otherwise it is cleared.
            if(sw_ok_password_b || z_p.e3s_b(z_p.job_s,"ZZZZ010121","ZZZZ010124")) {
               z_p.password_s = w3_s_n.s = z_p.password_n.pwd_s(w2_s_n.s,z_p.setup_s,w_s_n.s); }
            else {
               z_p.password_s = w3_s_n.s = "";}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_LANG_SYSTEM")) {
            z_p.lang_system_s = w3_s_n.s = w2_s_n.s + w_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_CHAR")) {
            // Gives the 1-based position in the prefix of the first character that appears in the
            // last piece, or 0 if none does. For prefix ABCD and set DC, the scan stops at index
            // 2, giving 3.
            for(wp_a = 0 ; z_p.length(w2_s_n.s) > wp_a ; wp_a++) {
               for(wp_b_i = 0 ; z_p.length(w_s_n.s) > wp_b_i ; wp_b_i++) {
                  if(z_p.at_s_c(w2_s_n.s,wp_a) == z_p.at_s_c(w_s_n.s,wp_b_i)) {break;}}
               if(z_p.length(w_s_n.s) > wp_b_i) {break;}}
            if(z_p.length(w2_s_n.s) == wp_a) {wp_a = -1;}
            z_mt_p.program_p.find_char_s = w3_s_n.s = z_p.to1_i_s(wp_a + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_CHAR_NOT")) {
            // Same scan, but it stops at the first character that is not in the set. Prefix AAB
            // with set A gives 3, and AAA gives 0.
            for(wp_a = 0 ; z_p.length(w2_s_n.s) > wp_a ; wp_a++) {
               for(wp_b_i = 0 ; z_p.length(w_s_n.s) > wp_b_i ; wp_b_i++) {
                  if(z_p.at_s_c(w2_s_n.s,wp_a) == z_p.at_s_c(w_s_n.s,wp_b_i)) {break;}}
               if(z_p.length(w_s_n.s) == wp_b_i) {break;}}
            if(z_p.length(w2_s_n.s) == wp_a) {wp_a = -1;}
            z_mt_p.program_p.find_char_not_s = w3_s_n.s = z_p.to1_i_s(wp_a + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_CHAR_LAST")) {
            // Scans from the end. When nothing matches, the loop leaves wp_a at -1, so the result
            // is 0 without a separate check. Prefix ABCA with set B gives 2.
            for(wp_a = z_p.length(w2_s_n.s) - 1 ; 0 <= wp_a ; wp_a--) {
               for(wp_b_i = 0 ; z_p.length(w_s_n.s) > wp_b_i ; wp_b_i++) {
                  if(z_p.at_s_c(w2_s_n.s,wp_a) == z_p.at_s_c(w_s_n.s,wp_b_i)) {break;}}
               if(z_p.length(w_s_n.s) > wp_b_i) {break;}}
            z_mt_p.program_p.find_char_last_s = w3_s_n.s = z_p.to1_i_s(wp_a + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_CHAR_LAST_NOT")) {
            // From the end, finds the last character that is not in the set. Prefix ABAA with set
            // A gives 2.
            for(wp_a = z_p.length(w2_s_n.s) - 1 ; 0 <= wp_a ; wp_a--) {
               for(wp_b_i = 0 ; z_p.length(w_s_n.s) > wp_b_i ; wp_b_i++) {
                  if(z_p.at_s_c(w2_s_n.s,wp_a) == z_p.at_s_c(w_s_n.s,wp_b_i)) {break;}}
               if(z_p.length(w_s_n.s) == wp_b_i) {break;}}
            z_mt_p.program_p.find_char_last_not_s = w3_s_n.s = z_p.to1_i_s(wp_a + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_COUNT")) {
            wp_a = 0;
            if(!z_p.e2s_b(w_s_n.s,"") && !z_p.e2s_b(w2_s_n.s,"")) {
               // Each hit moves the search start past the match by the pattern length, so AAAA
               // with AA counts 2. An empty operand counts 0.
               for(wp_b_i = 0 ; 0 <= (wp_b_i = z_p.index3s_i(w2_s_n.s,w_s_n.s,wp_b_i)) ; wp_b_i += z_p.length(w_s_n.s)) {wp_a++;}}
            z_mt_p.program_p.find_count_s = w3_s_n.s = z_p.to_i_s(wp_a);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_STRING")) {
            // Gives the 1-based position of the first match, or 0 when either operand is empty.
            z_mt_p.program_p.find_string_s = w3_s_n.s = z_p.to1_i_s((z_p.e2s_b(w_s_n.s,"") || z_p.e2s_b(w2_s_n.s,"")) ? 0 : z_p.index2s_i(w2_s_n.s,w_s_n.s) + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_STRING_NOT")) {
            // Walks the prefix in blocks as long as the pattern and gives the 1-based start of the
            // first block that differs. ABABA with AB matches at 0 and 2 and stops at 4, giving 5.
            // ABAB ends at wp_a 4, which equals the length, so the result is 0. An empty pattern,
            // or one longer than the prefix, gives 1.
            if(z_p.e2s_b(w2_s_n.s,"")) {wp_a = -1;}
            else if(z_p.e2s_b(w_s_n.s,"") || z_p.length(w_s_n.s) > z_p.length(w2_s_n.s)) {wp_a = 0;}
            else {
               wp_b_i = z_p.length(w2_s_n.s) - z_p.length(w_s_n.s) + 1;
               for(wp_a = 0 ; wp_b_i > wp_a ; wp_a += z_p.length(w_s_n.s)) {
                  if(!z_p.e2s_b(z_p.substring3_s(w2_s_n.s,wp_a,z_p.length(w_s_n.s)),w_s_n.s)) {break;}}
               if(z_p.length(w2_s_n.s) == wp_a) {wp_a = -1;}
               else if(z_p.length(w2_s_n.s) < wp_a) {wp_a -= z_p.length(w_s_n.s);}}
            z_mt_p.program_p.find_string_not_s = w3_s_n.s = z_p.to1_i_s(wp_a + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_STRING_LAST")) {
            // Gives the 1-based start of the last match, or 0 when either operand is empty.
            z_mt_p.program_p.find_string_last_s = w3_s_n.s = z_p.to1_i_s((z_p.e2s_b(w_s_n.s,"") || z_p.e2s_b(w2_s_n.s,"")) ? 0 : z_p.last_index2s_i(w2_s_n.s,w_s_n.s) + 1);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FIND_STRING_LAST_NOT")) {
            // Steps back from the end in pattern-sized blocks and gives the 1-based start of the
            // last block that differs. ABXAB with AB finds BX at 1, giving 2. XABAB ends at -1,
            // which is set to 0, giving 1. ABAB ends at exactly -2, meaning every block matched,
            // giving 0.
            if(z_p.e2s_b(w_s_n.s,"")) {wp_a = z_p.length(w2_s_n.s) - 1;}
            else if(z_p.length(w_s_n.s) > z_p.length(w2_s_n.s)) {wp_a = 0;}
            else {
               for(wp_a = z_p.length(w2_s_n.s) - z_p.length(w_s_n.s) ; 0 <= wp_a ; wp_a -= z_p.length(w_s_n.s)) {
                  if(z_p.substring3_s(w2_s_n.s,wp_a,z_p.length(w_s_n.s)) != w_s_n.s) {break;}}
               if(0 == wp_a + z_p.length(w_s_n.s)) {wp_a = -1;}
               else if(0 > wp_a) {wp_a = 0;}}
            z_mt_p.program_p.find_string_last_not_s = w3_s_n.s = z_p.to1_i_s(z_p.e2s_b(w2_s_n.s,"") ? 0 : wp_a + 1);
            step_i = step_trace_i;
            continue;}
    // property
         w2_s_n.s += w_s_n.s;
         if(-1 == sw_set) {
            if(z_p.e2s_b(property_s,"")) {
               // A plain item is assigned through w_set_data. A nonzero return is recorded only if
               // no error is pending yet, and the list goes on without a trace line.
               if(0 != w_set_data(w2_s_n.s) && (z_p.SW_OFF_0 == sw_error)) {
                  sw_error = z_p.SW_ERROR_5;
                  error_s = z_p.err_s;}
               step_i = step_next_i;
               continue;}
            w3_s_n.s = w2_s_n.s;
            property = z_p.upper_s(property_s);
            if(z_p.e2s_b(property,"@MARK2")) {
               // MARK2 cannot change while it is 'N'. An empty value is stored as a space, and
               // only the first character is kept.
               if('N' == w_data_n.mark2_c || !z_p.e6s_b(w2_s_n.s,""," ","/","!","O")) {
                  z_p.err_s = "mark2='N' or " + z_p.e_err_s + " (SET{..@MARK2=..})";
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               w_data_n.mark2_c = z_p.at_s_c((w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? " " : w2_s_n.s),0);
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@MARK3")) {
               if(!z_p.e9s_b(w2_s_n.s,""," ","=","<",">","<=",">=","<>")) {
                  z_p.err_s = z_p.e_err_s + " (SET{..@MARK3=..})";
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               // A single space means no comparison and is stored as empty, and @MARK4 below does
               // the same.
               w_data_n.mark3_s = w3_s_n.s = z_p.e2s_b(w2_s_n.s," ") ? "" : w2_s_n.s;
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@MARK4")) {
               if(!z_p.e4s_b(w2_s_n.s,""," ","G")) {
                  z_p.err_s = z_p.e_err_s + " (SET{..@MARK4=..})";
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               w_data_n.mark4_s = w3_s_n.s = z_p.e2s_b(w2_s_n.s," ") ? "" : w2_s_n.s;
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@TYPE1")) {
               // An empty TYPE1 is stored as a space.
               w_data_n.type1_s = w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? " " : w2_s_n.s;
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@TYPE2")) {
               w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? " " : w2_s_n.s;
               // When TYPE1 starts with + or -, TYPE2 may only move within space/Z or within C/E,
               // so C to E is allowed and C to Z is not. Otherwise the new first character must be
               // one of space, I, L, R, K, * or X.
               if(z_p.find_char_b(z_p.at_s_c(w_data_n.type1_s,0),"+-")) {
                  if(!z_p.find_char_b(w_data_n.type2_c," Z") || !z_p.find_char_b(z_p.at_s_c(w3_s_n.s,0)," Z")) {
                     if(!z_p.find_char_b(w_data_n.type2_c,"CE") || !z_p.find_char_b(z_p.at_s_c(w3_s_n.s,0),"CE")) {
                        z_p.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                        sw = ABORT_24;
                        sw_continue_b = true;
                        break;}}}
               else {
                  if(!z_p.find_char_b(z_p.at_s_c(w3_s_n.s,0)," ILRK*X")) {
                     z_p.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                     sw = ABORT_24;
                     sw_continue_b = true;
                     break;}}
               w_data_n.type2_c = z_p.at_s_c(w3_s_n.s,0);
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@LENGTH0")) {
               // LENGTH0 and LENGTH1 apply only to names starting with W. to_int_check reports a
               // bad number through z_p.return_b.
               if(!z_p.starts_with_b(w_data_n.name_s,"W")) {
                  z_p.err_s = "not use (W..@LENGTH0) (" + w_data_n.name_s + "@LENGTH0)";
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               w_data_n.length0 = z_p.to_int_check(w2_s_n.s,'+',0,1);
               if(!z_p.return_b) {
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@LENGTH1")) {
               if(!z_p.starts_with_b(w_data_n.name_s,"W")) {
                  z_p.err_s = "not use (W..@LENGTH1) (" + w_data_n.name_s + "@LENGTH1)";
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               w_data_n.length1 = z_p.to_int_check(w2_s_n.s,'+',0,1);
               if(!z_p.return_b) {
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@LENGTH2")) {
               // LENGTH2 is refused when TYPE1 is exactly + or -.
               if(z_p.e3s_b(w_data_n.type1_s,"+","-")) {
                  z_p.err_s = "not use (type1!='+','-') (" + w_data_n.name_s + "@LENGTH2)";
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               w_data_n.length2 = z_p.to_int_check(w2_s_n.s,'+',0,1);
               if(!z_p.return_b) {
                  sw = ABORT_24;
                  sw_continue_b = true;
                  break;}
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@COLOR")) {
               // The colour is applied and redrawn only under the MENU main program for SET or
               // DATA items. Elsewhere it is ignored without error.
               if(z_p.e2s_b(z_p.main_program_s,"MENU") && z_p.e3s_b(w_kind_s,"SET","DATA")) {
                  w_data_n.color_v(w2_s_n.s);
                  z_mt_p.program_p.display_v(2,w_data_n,w_kind_s);}
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@WHERE")) {
               w_data_n.where_s = w2_s_n.s;
               step_i = step_trace_i;
               continue;}
            if(z_p.e2s_b(property,"@SELECT")) {
               w_data_n.select_s = w2_s_n.s;
               step_i = step_trace_i;
               continue;}
            z_p.err_s = "bad (propaty) \"" + property_s + "\"";
            sw = ABORT_24;
            sw_continue_b = true;
            break;}
    // program
         property = z_p.upper_s(w1_s_n.s);
         if(z_p.e2s_b(property,"_AND_SPACE")) {
            z_mt_p.program_p.and_space_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_CLICK")) {
            w3_s_n.s = w2_s_n.s;
            z_mt_p.program_p.keyboard_n.auto_v(1,w2_s_n.s);
            if(z_p.e2s_b(in_kind_s,"CLICK")) {z_p.sw_click_b = true;}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_CODE")) {
            // An empty value gives 1; otherwise the result is kind_code of the first character.
            z_mt_p.program_p.code_s = w3_s_n.s = z_p.e2s_b(w2_s_n.s,"") ? "1" : z_p.to_i_s(z_p.kind_code(z_p.at_s_c(w2_s_n.s,0)));
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_CODE39")) {
            z_mt_p.program_p.code39_s = w3_s_n.s = z_p.code39_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DIGIT11")) {
            z_mt_p.program_p.digit11_s = w3_s_n.s = z_p.digit11_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DATE")) {
            z_mt_p.program_p.date_s = w3_s_n.s = z_p.date_good_s(w2_s_n.s,0);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DATE_GOOD")) {
            z_mt_p.program_p.date_good_s = w3_s_n.s = z_p.date_good_s(w2_s_n.s,0);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DATETIME")) {
            z_mt_p.program_p.date_time_s = w3_s_n.s = z_p.date_time_edit_s(w2_s_n.s,2);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DATETIME_GOOD")) {
            z_mt_p.program_p.date_time_good_s = w3_s_n.s = z_p.date_time_good_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_EDIT")) {
            // A failed _EDIT is recorded as an error, while _EDIT_ERROR below stores the result
            // without checking.
            if(!z_mt_p.edit_b(w3_s_n,w2_s_n.s)) {
               sw_error = z_p.SW_ERROR_5;
               error_s = z_p.err_s;}
            z_mt_p.program_p.edit_s = w3_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_EDIT_ERROR")) {
            z_mt_p.edit_b(w3_s_n,w2_s_n.s);
            z_mt_p.program_p.edit_error_s = w3_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_ENVIRONMENT")) {
            z_mt_p.program_p.environment_s = w3_s_n.s = z_p.environment_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_ESC")) {
            // Only the exact text 1 turns ESC on; anything else turns it off.
            z_mt_p.program_p.sw_esc_b = (z_p.e2s_b(w2_s_n.s,"1") ? true : false);
            w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_FULL_SIZE")) {
            z_mt_p.program_p.full_size_s = w3_s_n.s = z_p.full_size_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_VARIABLE")) {
            z_mt_p.program_p.variable_s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_RANDOM")) {
            // The count must be at least 1. A bad count is recorded as an error and random_i is
            // left unchanged.
            wp_a = z_p.to_int1s_i(w2_s_n.s);
            if(1 > wp_a) {
               sw_error = z_p.SW_ERROR_5;
               error_s = w2_s_n.s + " is bad(_RANDOM)";}
            else {z_mt_p.program_p.random_i = wp_a;}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_RETURN_SQL")) {
            z_p.sw_return_sql = (z_p.e2s_b(w2_s_n.s,"1") ? 1 : 0);
            w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SPACE")) {
            w3_s_n.s = "";
            for(wp_c_i = 0 ; z_p.length(w2_s_n.s) > wp_c_i ; wp_c_i++) {
                  // Each control character below space becomes a space; all other characters are
                  // kept.
                  w3_s_n.s += (' ' > z_p.at_s_c(w2_s_n.s,wp_c_i) ? ' ':z_p.at_s_c(w2_s_n.s,wp_c_i)) ;}
            z_mt_p.program_p.space_s = w3_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SPACE_ERASE")) {
            z_mt_p.program_p.space_erase_s = w3_s_n.s = z_p.replace_s_s(w2_s_n.s," ","");
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_HAVING")) {
            w2_s_n.s = z_p.trim_s(w2_s_n.s);
            // Trims the value and adds the HAVING keyword unless the value is empty or already
            // starts with it, so COUNT(*)>1 becomes HAVING COUNT(*)>1.
            z_mt_p.program_p.having_s = w3_s_n.s = (z_p.e2s_b(w2_s_n.s,"") || z_p.starts_with_b(w2_s_n.s,"HAVING ") ? "" : "HAVING ") + w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_JAN")) {
            z_mt_p.program_p.jan_s = w3_s_n.s = z_p.jan_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_NEXT")) {
            z_mt_p.program_p.next_s = w3_s_n.s = z_p.next_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_REAL_TEST")) {
            // ALTER flips test_s between REAL and TEST and calls init_fix_b, but only for one job
            // code; other jobs ignore it.
            if(z_p.e2s_b(w2_s_n.s,"ALTER")) {
               if(z_p.e2s_b(z_p.job_s,"ZZZZ010220")) {
                  if(z_p.e2s_b(z_p.test_s,"REAL")) {
                     z_p.real_test_s = z_p.test_s = w3_s_n.s = "TEST";}
                  else {
                     z_p.real_test_s = z_p.test_s = w3_s_n.s = "REAL";}
                  z_mt_p.init_fix_b();}}
            else if((z_p.starts_with_b(z_p.job_s,"ZZZZ01") || z_p.starts_with_b(z_p.job_s,"ZZZZ99") || 1 == z_p.sw_setup || z_p.e2s_b(z_p.menu_permission_s,"ZZZZ"))) {
               if(z_p.e2s_b(w2_s_n.s,"REAL")) {
                  if(z_p.e2s_b(z_p.test_s,"REAL")) {
                     z_p.real_test_s = w3_s_n.s = "REAL";}}
               else {
                  z_p.real_test_s = w3_s_n.s = "TEST";}}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_RESTORE_DB")) {
            z_mt_p.program_p.restore_db_s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SQL_LIMIT")) {
            z_mt_p.program_p.sql_limit_org = z_p.to_int_check(w2_s_n.s,'+',0,0);
            w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_TRACE")) {
            // Only a real change of the trace switch is applied. Repeating the current value
            // traces an empty text.
            if(z_p.e2s_b(z_p.sw_trace_s,"0") && z_p.e2s_b(w2_s_n.s,"1")) {
               z_p.sw_trace_s = w3_s_n.s = "1";}
            else if(z_p.e2s_b(z_p.sw_trace_s,"1") && z_p.e2s_b(w2_s_n.s,"0")) {
               z_p.sw_trace_s = w3_s_n.s = "0";}
            else {w3_s_n.s = "";}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_TRIM")) {
            z_p.trim_trim_s = w3_s_n.s = z_p.trim_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_JOB_CGI")) {
            z_p.job_cgi_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_JOB")) {
            // _JOB is only for program kinds M and F; other kinds end the list. _HEAD and _TITLE
            // below are silently ignored for other kinds.
            if(z_p.e3c_b(z_mt_p.program_c,'M','F')) {
               z_p.job_s = w3_s_n.s = w2_s_n.s;
               z_mt_p.title_bar_v();}
            else {
               z_p.err_s = "not use (not menu-job,file-job) \"_JOB\"";
               sw = ABORT_24;
               sw_continue_b = true;
               break;}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_HEAD")) {
            if(z_p.e3c_b(z_mt_p.program_c,'M','F')) {
               z_p.job_name_s = w3_s_n.s = w2_s_n.s;
               z_mt_p.title_bar_v();}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PAGE_SW")) {
            z_p.page_sw_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_TITLE")) {
            if(z_p.e3c_b(z_mt_p.program_c,'M','F')) {
               z_p.title_s = w3_s_n.s = w2_s_n.s;
               z_mt_p.title_bar_v();
               z_mt_p.program_p.display_v("[" + z_p.title_s + "]",1,28,34,z_p.head_c);}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_ARG")) {
            z_mt_p.program_p.arg_s = w3_s_n.s = z_p.arg_set_s(w2_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SETUP")) {
            if(1 == z_p.sw_setup) {
               z_p.setup_s = w3_s_n.s = w2_s_n.s;}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_DB_SOFT")) {
            w3_s_n.s = w2_s_n.s;
            z_mt_p.set_db_soft_v(w3_s_n.s);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_INSTANCE")) {
            z_p.instance_s = w3_s_n.s = w2_s_n.s;
            // After the instance is switched, sql_close_v is called with COMMIT.
            z_mt_p.sql_n.sql_close_v(z_p.COMMIT,0);
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_LOGIN_PASSWORD")) {
            z_mt_p.program_p.login_password_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_LOGIN_ID")) {
            z_mt_p.program_p.login_id_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SERVER_NAME")) {
            z_p.server_name_s = w3_s_n.s = w2_s_n.s;
            z_mt_p.set_db_v();
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SYSTEM")) {
            z_p.system_s = w3_s_n.s = w2_s_n.s;
            z_mt_p.set_db_v();
            if(z_p.e3c_b(z_mt_p.program_c,'M','F')) {z_mt_p.title_bar_v();}
            // Rebuilds the option text, so X, S1 and AB give X S1_AB.I.
            z_p.exe_option_s = z_p.exe_param_s + " " + z_p.server_name_s + "_" + z_p.system_s + ".I";
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SYSTEM_NAME")) {
            z_p.system_name_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PASSWORD_LINK")) {
            if(1 == z_p.sw_setup) {
               // Setup mode only. pwddb_s receives the value, the name and IN; outside setup
               // nothing is stored, and the next two settings behave the same way.
               z_p.password_link_s = w3_s_n.s = z_p.password_n.pwddb_s(w2_s_n.s,w1_s_n.s,"IN");}
            else {w3_s_n.s = "";}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PASSWORD_REAL")) {
            if(1 == z_p.sw_setup) {
               z_p.password_real_s = w3_s_n.s = z_p.password_n.pwddb_s(w2_s_n.s,w1_s_n.s,"IN");}
            else {w3_s_n.s = "";}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PASSWORD_TEST")) {
            if(1 == z_p.sw_setup) {
               z_p.password_test_s = w3_s_n.s = z_p.password_n.pwddb_s(w2_s_n.s,w1_s_n.s,"IN");}
            else {w3_s_n.s = "";}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_PASSWORD64_CHECK")) {
            // Outside setup, or with an empty value, the answer is NG. Otherwise the value is
            // padded to 64 characters for pwd64_s. An OK answer sets sw_ok_password_b, which
            // unlocks _PASSWORD for later items.
            w3_s_n.s = z_p.password64_check_s = (1 != z_p.sw_setup || z_p.e2s_b(w2_s_n.s,"")) ? "NG" : z_p.password_n.pwd64_s(z_p.pad_end_s(w2_s_n.s,64));
            if(z_p.e2s_b(z_p.password64_check_s,"OK")) {sw_ok_password_b = true;}
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_X")) {
            z_p.x_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
         if(z_p.e2s_b(property,"_SET")) {
            z_p.set_s = w3_s_n.s = w2_s_n.s;
            step_i = step_trace_i;
            continue;}
    // error
         z_p.err_s = "program error \"" + z_p.upper_s(w1_s_n.s) + "\"";
         sw = ABORT_24;
         sw_continue_b = true;
         break;}
      // Traces ':' followed by the top name, the item name, the property and the quoted result.
      if(step_i <= step_trace_i) {
    // setup trace-data
         z_mt_p.trace_v(0,":" + w_name_top_s + w1_s_n.s + z_p.upper_s(property_s) + "=\"" + w3_s_n.s + "\"");}
      if(step_i <= step_next_i) {
         // The closing '}' publishes the collected error in rc and err_s and ends with
         // CHECK_RC_10; ',' moves on to the next item.
         if('}' == edit_c) {
            rc = sw_error;
            z_p.err_s = error_s;
            sw = CHECK_RC_10;
            sw_continue_b = true;
            break;}
         // Reads the next name under the same rules as the first.
         while(true) {
            if(!edit_word_b(w1_s_n,"+=,}")) {sw = ABORT_24;
z_p.t_v(z_p.SE,"set_set_b)4");
               return false;}
            if(z_p.e3c_b(edit_c,'+','=')) {break;}
            if(set_bi) {
               z_p.err_s = "'=' not found";
               sw = ABORT_24;
z_p.t_v(z_p.SE,"set_set_b)5");
               return false;}
            if(z_p.e2c_b(edit_c,'}')) {
               rc = sw_error;
               z_p.err_s = error_s;
               sw = CHECK_RC_10;
               sw_continue_b = true;
z_p.t_v(z_p.SE,"set_set_b)6");
               return false;}}
         // An empty name, as in ,+=X, skips resolution and reuses the previous data item,
         // property_s and sw_set.
         step_i = z_p.e2s_b(w1_s_n.s,"") ? step_w2_i : step_w1_i;}
      }
    // end_while set
      if(sw_continue_b) {
z_p.t_v(z_p.SE,"set_set_b)7");
         return false;} else {
z_p.t_v(z_p.SE,"set_set_b)8");
         return true;}
      }
   }
