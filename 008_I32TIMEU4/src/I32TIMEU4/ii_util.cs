/*
 * Lists a directory's entries one at a time with their last-write times, and derives fixed-length
 * strings from input text mixed with setup, server and system values held by the shared ii_z_l
 * object. A caller drives ii_dir_l by calling open_b, then calling next_b until it returns false,
 * at which point it closes itself. The ii_password_l routines share one pattern. Each seeds
 * integer accumulators from key strings, runs a fixed number of rounds that pick key positions by
 * modulo, and folds the integers into printable characters. pwddb_s instead shifts each
 * character's index in a character table, and can reverse that shift.
 */
using System;
using System.IO;

/// <summary>
/// Cursor over one directory listing. sw is nonzero only between a successful open_b and close_v,
/// cnt is the next entry index, and dir is the length of the prefix cut from each path.
/// </summary>
public class ii_dir_l {
    private ii_z_l dir_z_p;
    private char dir_file_c;
    private string[] dir_file_sx;
    private int sw = 0, cnt = 0, dir = 0;
    public string dir_file_s = "", last_write_time_s = "";

    public ii_dir_l(ii_z_l z_ni) {
        dir_z_p = z_ni;
    }

    /// <summary>
    /// Returns false and closes when the cursor is not open or the listing is used up, so callers
    /// loop while it is true. Otherwise it fills dir_file_s and last_write_time_s for entry cnt and
    /// advances.
    /// </summary>
    public bool next_b() {
    if(sw == 0 || cnt >= dir_z_p.count_sx_i(dir_file_sx)) {
        close_v();
        return false;
    }
    dir_file_s = dir_z_p.substring2_s(dir_file_sx[cnt], dir);
    last_write_time_s = dir_z_p.date_time_s(Directory.GetLastWriteTime(dir_file_sx[cnt]), 0);
    cnt++;
    return true;
    }

    /// <summary>
    /// dir_file_ci 'F' lists files, and any other character lists subdirectories. On failure the
    /// exception message goes to err_s and false is returned, leaving the cursor closed.
    /// </summary>
    public bool open_b(string dir_si, char dir_file_ci) {
    dir_file_c = dir_file_ci;

    close_v();

    // Appends dir_s when the path is empty or its last character differs from dir_s's first
    // character. For example, a 6-character path gains one character, so dir becomes 7 and each
    // entry keeps only what follows that prefix.
    if(dir_z_p.length(dir_si) == 0 || dir_z_p.at_s_c(dir_z_p.dir_s, 0) != dir_z_p.at_s_c(dir_si, dir_z_p.length(dir_si) - 1))
        dir_si += dir_z_p.dir_s;

    dir = dir_z_p.length(dir_si);

    try {
        if(dir_file_c == 'F')
            dir_file_sx = Directory.GetFiles(dir_si, "*");
        else
            dir_file_sx = Directory.GetDirectories(dir_si, "*");
    }catch (Exception e) {
        dir_z_p.err_s = dir_z_p.message_s(e);
        return false;
    }

    // Set only after the listing succeeded, so next_b reads the array only once it has been
    // filled.
    sw = 1;

    return true;
    }

    /// <summary>
    /// Does nothing unless the cursor is open; open_b calls it first, so reopening restarts at the
    /// first entry.
    /// </summary>
    public void close_v() {
    if(sw != 0) {
        cnt = 0;
        sw = 0;
        dir = 0;
        dir_file_sx.Initialize();
        dir_file_s = "";
        last_write_time_s = "";
    }
    }
}

public class ii_obfuscate_l {
    public readonly string s = "";

    public ii_obfuscate_l() {
    }
}

/// <summary>
/// The same key strings must be used when generating a value and when checking it, since they alone
/// fix the output.
/// </summary>
public class ii_password_l {
    private ii_z_l password_z_p;
    private ii_obfuscate_l obfuscate_n;

    public ii_password_l(ii_z_l z_ni) {
    password_z_p = z_ni;
    obfuscate_n = new ii_obfuscate_l();
    }

    /// <summary>
    /// Empty input yields "NG" here; generation goes through the three-argument overload with an
    /// empty s_si.
    /// </summary>
    public string pwd64_s(string s_si) {
    if(password_z_p.e2s_b(s_si, ""))
        return "NG";

    return pwd64_s(s_si, password_z_p.setup_s, password_z_p.server_name_s);
    }

    /// <summary>
    /// The fixed text in both seed strings keeps them non-empty, so the modulo steps below never
    /// divide by zero. Each of the 64 rounds picks a position in one seed using the other
    /// accumulator, then updates both accumulators.
    /// </summary>
    public string pwd64_s(string s_si, string compa_si, string compu_si) {
    string s1 = compa_si + "saKUra" + compa_si + "takeshI", s2 =
        compu_si + "midOri" + compu_si + "hidEO";
    char ch;
    int i = 0, ra1 = 8, ra2 = 31, p1 = 0, p2 = 0;
    string so = "";

    for(i = 0; password_z_p.length(s1) > i; i++)
        ra1 += password_z_p.at_s_i(s1, i) * (i + 8 + ra1);

    for(i = 0; password_z_p.length(s2) > i; i++)
        ra2 += password_z_p.at_s_i(s2, i) * (i + 24 + ra2);

    int check = 0;
    // The accumulators can overflow int and turn negative, so they are negated first to keep p1
    // and p2 within the seed lengths.
    for(i = 0; 64 > i; i++) {
        if(0 > ra1)
        ra1 = check - ra1;

        if(0 > ra2)
        ra2 = check - ra2;

        p1 = ra2 % password_z_p.length(s1);
        p2 = ra1 % password_z_p.length(s2);
        ra2 = password_z_p.at_s_i(s1, p1) * (i + ra2 + 11) + (i * 8 + p1 * 24);
        ra1 = password_z_p.at_s_i(s2, p2) * (i + ra1 + 6) + i * 8 + p2 * 31;
        // The mask 4064 keeps bits 5 through 11 of the product, so after the shift ch is between 0
        // and 127.
        ch = (char)((4064 & (4 * ra1 + 11 * i) * (3 * ra2 + 6 * i)) >> 5);

        // Codes below 33 are moved up through to_c_i plus '0', and code 127 becomes a space, so
        // control characters are replaced.
        if(33 > ch)
        ch = (char)(password_z_p.to_c_i(ch) + '0');

        if(ch == 127)
        ch = ' ';

        // With empty s_si the character is appended. Otherwise it is compared with position i of
        // s_si, and the first mismatch returns "NG", so a match needs all 64 characters.
        if(password_z_p.e2s_b(s_si, ""))
        so = so + password_z_p.to_c_s(ch);
        else {
        if(ch != password_z_p.at_s_i(s_si, i))
            return "NG";
        }
    }

    // After a full match so is still empty, and it becomes "OK".
    if(!password_z_p.e2s_b(s_si, "") && password_z_p.e2s_b(so, ""))
        so = "OK";

    return so;
    }

    public string pwd32set_s(string s_si) {
    return pwd32_s("", s_si, password_z_p.system_s + password_z_p.lang_system_s + password_z_p.instance_s);
    }

    /// <summary>
    /// Rebuilds the first key as the 64-character pwd64_s output for setup_s and server_name_s. It
    /// is therefore true only for the value pwd32set_s would produce from that string.
    /// </summary>
    public bool pwd32check_b(string s_si) {
    if(password_z_p.e2s_b(pwd32_s(s_si, pwd64_s("", password_z_p.setup_s, password_z_p.server_name_s), password_z_p.system_s + password_z_p.lang_system_s + password_z_p.instance_s), "OK")) {
        return true;
    }

    return false;
    }

    /// <summary>
    /// Follows the same generate-or-compare rules as the 64-round routine, but with 32 rounds and
    /// different weights.
    /// </summary>
    private string pwd32_s(string s_si, string compa_si, string compu_si) {
    string s1 = compa_si, s2 = compu_si + obfuscate_n.s;
    char ch;
    int i = 0, ra1 = 11, ra2 = 6, p1 = 0, p2 = 0;
    string so = "";

    for(i = 0; password_z_p.length(s1) > i; i++)
        ra1 += password_z_p.at_s_i(s1, i) * (i + 4);

    for(i = 0; password_z_p.length(s2) > i; i++)
        ra2 += password_z_p.at_s_i(s2, i) * (i + 3);

    int check = 0;
    for(i = 0; 32 > i; i++) {
        if(0 > ra1)
        ra1 = check - ra1;

        if(0 > ra2)
        ra2 = check - ra2;

        p1 = ra2 % password_z_p.length(s1);
        p2 = ra1 % password_z_p.length(s2);
        ra2 = password_z_p.at_s_i(s1, p1) * (i + ra2 * 23) + p1;
        ra1 = password_z_p.at_s_i(s2, p2) * (i + ra1 * 29) + p2;
        ch = (char)((4064 & (57 * ra1 + 24 * i) * (59 * ra2 + 31 * i)) >> 5);

        if(33 > ch)
        ch = (char)(password_z_p.to_c_i(ch) + '0');

        if(ch == 127)
        ch = ' ';

        if(password_z_p.e2s_b(s_si, ""))
        so = so + password_z_p.to_c_s(ch);
        else {
        if(ch != password_z_p.at_s_c(s_si, i))
            return "NG";
        }
    }

    if(!password_z_p.e2s_b(s_si, "") && password_z_p.e2s_b(so, ""))
        so = "OK";

    return so;
    }

    /// <summary>
    /// "IN" pads the text to 15 characters, rotates it by its character sum modulo its length, and
    /// then adds a key-stream offset to each table index. "OUT" subtracts the same offsets, rotates
    /// back and trims the padding.
    /// </summary>
    private string pwddb_s(string s_si, string s1_si, string s2_si, string s3_si, string out_si) {
    int i, ra = 0;
    int ii, jj, kk, iii_t, convert_len, p1 = 0, p2 = 0, p3 = 0;

    string so = "";

    p1 = 4;
    p2 = 3;
    p3 = 2;
    string src = "1234567890", src_up = "ABCDEFGHIJKLMNOPQRSTUVWXYZ", src_down = "abcdefghijklmnopqrstuvwxyz", src_char =
        " !\"#$%&\'()=~|{`}*+_?><,./;:]@[-^\\";

    string src_convert = src_char + src_down + src + src_up;

    convert_len = password_z_p.length(src_convert);

    int check = 0;
    if(password_z_p.e2s_b(out_si, "IN")) {
        s_si = password_z_p.pad_end_s(s_si, 15);

        ra = 0;
        for(i = 0; password_z_p.length(s_si) > i; i++) {
        ra += password_z_p.at_s_i(s_si, i);
        }

        if(0 > ra) {
        ra = check - ra;
        }

        // For example, with a padded length of 15 and a sum of 49, ra is 4, so the text is rotated
        // by 4 places.
        ra %= password_z_p.length(s_si);
        if(ra != 0) {
        s_si = password_z_p.substring2_s(s_si, ra) + password_z_p.substring3_s(s_si, 0, ra);
        }
    }

    for(i = 0; password_z_p.length(s1_si) > i; i++)
        p1 += password_z_p.at_s_i(s1_si, i) * (i + 11 + p1) + 4;

    for(i = 0; password_z_p.length(s2_si) > i; i++)
        p2 += password_z_p.at_s_i(s2_si, i) * (2 * i + 6 + p2) + 3;

    for(i = 0; password_z_p.length(s3_si) > i; i++)
        p3 += password_z_p.at_s_i(s3_si, i) * (3 * i + p3);

    // The key stream depends only on the three keys and the position, never on the text, so "OUT"
    // regenerates exactly the offsets "IN" used.
    for(i = 0; password_z_p.length(s_si) > i; i++) {
        if(0 > p1)
        p1 = check - p1;

        if(0 > p2)
        p2 = check - p2;

        if(0 > p3)
        p3 = check - p3;

        kk = p2 % password_z_p.length(s1_si);
        jj = p3 % password_z_p.length(s2_si);
        ii = p1 % password_z_p.length(s3_si);

        p1 = password_z_p.at_s_i(s2_si, jj) * (i + p1 + 23) + i * 11 + jj * 6;
        p2 = password_z_p.at_s_i(s3_si, ii) * (i + p2 + 29) + (i * 4 + kk * 3);
        p3 = password_z_p.at_s_i(s1_si, kk) * (i + p3 + 14) + (i * 11 + ii);
        ra = 4 * (p1 + 11) - 3 * (p2 + 6 - p3);

        if(0 > ra)
        ra = check - ra;

        ra %= convert_len;

        // Positions past the end of the text are looked up as a space.
        iii_t = password_z_p.index2c_i(src_convert, password_z_p.length(s_si) <= i ? ' ' : password_z_p.at_s_c(s_si, i));

        // Both operands are below the table length, so a single wrap keeps the index in range. Any
        // other out_si uses the raw offset as the index.
        if(password_z_p.e2s_b(out_si, "IN")) {
        ra = iii_t + ra;

        if(ra >= convert_len)
            ra -= convert_len;
        } else if(password_z_p.e2s_b(out_si, "OUT")) {
        ra = iii_t - ra;

        if(0 > ra)
            ra += convert_len;
        }
        so += password_z_p.to_c_s(password_z_p.at_s_c(src_convert, ra));
    }

    // Rotation does not change the character sum or the length, so the decoded text yields the
    // same amount and rotating the other way restores the original order.
    if(password_z_p.e2s_b(out_si, "OUT")) {
        ra = 0;
        for(i = 0; password_z_p.length(so) > i; i++)
        ra += password_z_p.at_s_i(so, i);

        if(0 > ra) {
        ra = check - ra;
        }

        if(password_z_p.length(so) != 0) {
        ra %= password_z_p.length(so);
        }

        if(ra != 0) {
        so = password_z_p.substring2_s(so, password_z_p.length(so) - ra) + password_z_p.substring3_s(so, 0, password_z_p.length(so) - ra);
        }
        so = password_z_p.trim_end_s(so);
    }

    return so;
    }

    /// <summary>
    /// Chooses one of three key sets by name; an unknown name returns an empty string.
    /// </summary>
    public string pwddb_s(string s_si, string s2_si, string out_si) {
    if(password_z_p.e2s_b(s2_si, "_PASSWORD_REAL")) {
        return pwddb_s(s_si, password_z_p.system_s + "Mori", obfuscate_n.s + password_z_p.server_name_s + "HIdeo", password_z_p.setup_s + "MIdori", out_si);
    }
    else if(password_z_p.e2s_b(s2_si, "_PASSWORD_TEST")) {
        return pwddb_s(s_si, password_z_p.server_name_s + "JApan", password_z_p.setup_s + "TakeshI", password_z_p.system_s + obfuscate_n.s + "SaKUra", out_si);
    }
    else if(password_z_p.e2s_b(s2_si, "_PASSWORD_LINK")) {
        return pwddb_s(s_si, password_z_p.setup_s + "NAgano", password_z_p.system_s + obfuscate_n.s + "HarukI", password_z_p.server_name_s + "HAma", out_si);
    }

    return "";
    }

    /// <summary>
    /// Fills three 16-entry tables by cycling through each extended input. It then mixes them in a
    /// 16 by 16 pass in which every inner step also moves all three accumulators, and turns each
    /// result into one of 16 characters.
    /// </summary>
    public string pwd_s(string person_si, string setup_si, string s_si) {
    int[] kai12_xi = new int[16];
    int[] kai3_xi = new int[16];
    int[] kai4_xi = new int[16];
    int[] kai5_xi = new int[16];
    char[] jinp_xi = new char[16];

    int kai1, kai2, kai1_e = 4, kai2_e = 3, kai3_e = -1;

    person_si += "hideo";
    s_si += "takeshi";
    setup_si = obfuscate_n.s + setup_si + "midori";

    kai1 = kai2 = 0;
    while(16 > kai1) {
        if(password_z_p.length(s_si) <= kai2)
        kai2 = 0;

        kai3_xi[kai1] = password_z_p.at_s_i(s_si, kai2) * (kai1 + 23) * (kai2 + 29);
        kai1_e += kai3_xi[kai1] * (kai2 + 11);
        kai1++;
        kai2++;
    }

    kai1 = kai2 = 0;
    while(16 > kai1) {
        if(password_z_p.length(person_si) <= kai2)
        kai2 = 0;

        kai12_xi[kai1] = password_z_p.at_s_i(person_si, kai2) * (kai1 + 11) * (kai2 + 4);
        kai2_e += kai12_xi[kai1] * (kai2 + 6);
        kai1++;
        kai2++;
    }

    kai1 = kai2 = 0;
    while(16 > kai1) {
        if(password_z_p.length(setup_si) <= kai2)
        kai2 = 0;

        kai4_xi[kai1] = password_z_p.at_s_i(setup_si, kai2) * (kai1 + 6) * (kai2 + 3);
        kai3_e += kai4_xi[kai2] - kai1 - kai2;
        kai1++;
        kai2++;
    }

    for(kai1 = 0; 16 > kai1; kai1++) {
        for(kai2 = 0; 16 > kai2; kai2++) {
        // The long divisors make the arithmetic 64-bit before it is cast back to int.
        kai5_xi[kai1] = (int)(kai12_xi[kai2] * (kai1_e + kai1) / 8L - kai3_xi[kai2] * (kai2_e + kai2) / 24L + kai4_xi[kai2] * (kai3_e + kai1 + kai2) / 31L);
        kai1_e += kai3_xi[kai2] * (kai1 + kai2 + 1);
        kai3_e += kai4_xi[kai2] * (-kai1 + kai2 + 2);
        kai2_e += kai12_xi[kai2] * (kai1 - kai2 + 3);
        }
    }

    // (x & 255) >> 1 gives 0 to 127. Values under 32 gain 32, and 127 copies the previous
    // character (126 for the first), so every output lies between 32 and 126.
    for(kai1 = 0; 16 > kai1; kai1++) {
        kai5_xi[kai1] = (kai5_xi[kai1] & 255) >> 1;

        if(32 > kai5_xi[kai1])
        kai5_xi[kai1] += 32;

        if(kai5_xi[kai1] == 127)
        kai5_xi[kai1] = 0 >= kai1 ? 126 : kai5_xi[kai1 - 1];
    }

    for(kai1 = 0; 16 > kai1; kai1++)
        jinp_xi[kai1] = (char)kai5_xi[kai1];

    return password_z_p.to_cx_s(jinp_xi, 16);
    }

    /// <summary>
    /// Both wrappers only fix the two key strings; pwd15_s always returns 15 characters.
    /// </summary>
    public string pwd15_setup_s(string i_s) {
    return pwd15_s("Z0" + password_z_p.setup_s + "9A", password_z_p.setup_s + "A90Z", i_s);
    }

    public string pwd15_server_name_s(string i_s) {
    return pwd15_s("takeshi", password_z_p.server_name_s, i_s);
    }

    /// <summary>
    /// Uses the mixing scheme of pwd_s over 15 entries. The input's fixed suffix makes it longer
    /// than ten characters, so its positions wrap every ten, and after the first wrap each kai4_xi
    /// entry builds on its earlier value.
    /// </summary>
    public string pwd15_s(string work1_si, string work2_si, string s_si) {
    int[] kai3_xi = new int[15];
    int[] kai4_xi = new int[15];
    int[] kai2_xi = new int[15];
    int[] kai_xi = new int[15];
    char[] jinp_xi = new char[15];

    int kai, kai_g;
    int kai1 = 9, kai2 = 0;
    int kai3 = 15, kai4 = 5;

    for(kai = 0; 15 > kai; kai++) {
        kai4_xi[kai] = 0;
        kai2_xi[kai] = 0;
    }

    work1_si += "ishikura";
    s_si += "kitayama0000000";
    work2_si += "tokiwa";

    int kazuaki2 = 0;

    kai_g = kai = kazuaki2;
    kai2 = kazuaki2;
    for(; password_z_p.length(s_si) > kai_g; kai_g++) {
        if(9 < kai) {
        kai = 0;
        kai2 = 1;
        }

        kai4_xi[kai] = password_z_p.at_s_i(s_si, kai_g) * (kai + 1) * (kai_g + 2) * (kai2 != 0 ? kai4_xi[kai] + 2 : kai);
        kai1 += kai4_xi[kai] * (kai_g + 3);
        kai++;
    }

    kai = kai_g = 0;
    while(15 > kai) {
        if(password_z_p.length(work1_si) <= kai_g)
        kai_g = 0;

        kai3_xi[kai] = password_z_p.at_s_i(work1_si, kai_g) * (kai + 4) * (kai_g + 5);
        kai3 += kai3_xi[kai] * (kai_g + 6);
        kai++;
        kai_g++;
    }

    kai = kai_g = 0;
    while(15 > kai) {
        if(password_z_p.length(work2_si) <= kai_g)
        kai_g = 0;

        kai2_xi[kai] += password_z_p.at_s_i(work2_si, kai_g) * (kai + 7) * (kai_g + 8);
        kai4 += kai2_xi[kai_g] - kai - kai_g;
        kai++;
        kai_g++;
    }

    for(kai = 0; 15 > kai; kai++) {
        for(kai_g = 0; 15 > kai_g; kai_g++) {
        kai_xi[kai] = (int)(kai3_xi[kai_g] * (kai1 + kai_g) / 5L - kai4_xi[kai_g] * (kai3 + kai) / 6L + kai2_xi[kai_g] * (kai4 + kai + kai_g) / 7L);
        kai1 += kai4_xi[kai_g] * (-kai - kai_g + 3);
        kai4 += kai2_xi[kai_g] * (kai - kai_g + 4);
        kai3 += kai3_xi[kai_g] * (kai + kai_g + 5);
        }
    }

    for(kai = 0; 15 > kai; kai++) {
        kai_xi[kai] = (kai_xi[kai] & 255) >> 1;

        if(32 > kai_xi[kai])
        kai_xi[kai] += 32;

        if(kai_xi[kai] == 127)
        kai_xi[kai] = 0 >= kai ? 126 : kai_xi[kai - 1];
    }

    for(kai = 0; 15 > kai; kai++) {
        jinp_xi[kai] = (char)kai_xi[kai];

        // Every backslash is replaced with 'y', so the result never contains one.
        if(jinp_xi[kai] == '\\')
        jinp_xi[kai] = 'y';
    }
    return password_z_p.to_cx_s(jinp_xi, 15);
    }
}
