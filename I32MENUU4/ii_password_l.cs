/// <summary>
/// Derives fixed-length check strings from key text, mostly setup_s, server_name_s and system_s on
/// the object passed to the constructor, and either returns them or compares a supplied string
/// against them. Each routine seeds integer states by weighting character codes of its key strings,
/// then steps those states once per output position and maps them to printable characters. pwd64_s
/// and pwd32_s return the generated text when e2s_b(s_si, "") holds; otherwise they return "NG" at
/// the first mismatch or "OK" when every position matches. pwddb_s shifts text through a
/// 95-character table, and its "IN" and "OUT" modes undo each other.
/// </summary>
public class ii_password_l {
    /// <summary>
    /// Source of setup_s, server_name_s, system_s and the string helpers every routine here calls;
    /// set once in the constructor.
    /// </summary>
    private ii_z_l password_z_p; // z class pointer
    /// <summary>
    /// Its s field is mixed into the keys of pwd32_s, pwddb_s and pwd_s, so changing it changes all
    /// of their results.
    /// </summary>
    private ii_obfuscate_l obfuscate_n; // obfuscate class instance

    // コンストラクタ
    public ii_password_l(ii_z_l z_ni) {
        password_z_p = z_ni;
        obfuscate_n = new ii_obfuscate_l();
    }

    // パスワード 変換
    public string pwd64_s(string s_si) // 64桁
    {
        // This overload only verifies: an input for which e2s_b(s_si, "") holds would put the
        // worker into generate mode, so it gets "NG" instead.
        if(password_z_p.e2s_b(s_si, ""))
            return "NG";
        else
            return pwd64_s(s_si, password_z_p.setup_s, password_z_p.server_name_s);
	}

	// compa_si:担当者名.各セットアップで固定, compu_si:機器名
	public string pwd64_s(string s_si, string compa_si, string compu_si) // 64桁
    {
        // Wrapping each key around fixed words keeps s2 and s3 non-empty even for empty names,
        // which matters because their lengths are modulo divisors below.
        string s2 = compa_si + "elraRo" + compa_si + "valtaNia";
        string s3 = compu_si + "ralneZo" + compu_si + "welviLia";
        char control = (char)0;
        int i = 0;
        int i2 = 8;
        int i4 = 31;
        int id = 0;
        int iu = 0;
        string outputs = "";

      // Each seed term includes the running total, so both the order and every character of the
      // key affect i2 and i4.
      for (i = 0; password_z_p.length(s2) > i; i++)
          i2 += password_z_p.at_s_i(s2, i) * (i + 8 + i2);
      for (i = 0; password_z_p.length(s3) > i; i++)
          i4 += password_z_p.at_s_i(s3, i) * (i + 24 + i4);
      int iimi = 0;

      for (i = 0; 64 > i; i++)
      {
          // Flips a wrapped negative state before the modulo turns it into an index into s2 or s3.
          if (0 > i2) i2 = iimi - i2;
          if (0 > i4) i4 = iimi - i4;
          id = i4 % password_z_p.length(s2);
          iu = i2 % password_z_p.length(s3);
          // The states cross-feed: i4 is rebuilt from an s2 character chosen by its own old value,
          // i2 from an s3 character, and both mix in the position i.
          i4 = password_z_p.at_s_i(s2, id) * (i + i4 + 11) + (i * 8 + id * 24);
          i2 = password_z_p.at_s_i(s3, iu) * (i + i2 + 6) + i * 8 + iu * 31;
          // Bits 5 to 11 give 0 to 127; for example a product of 0x1A40 masks to 0xA40, which
          // shifts to 82, the letter R. Values below '!' are raised by 48 and 127 becomes a space,
          // so no control character is emitted.
          control = (char)((0xfe0 & (4 * i2 + 11 * i) * (3 * i4 + 6 * i)) >> 5);
          if ('!' > control) control = (char)(password_z_p.to_c_i(control) + 48);
          if (127 == control) control = ' ';
          // Generate mode appends each character; verify mode compares it with position i of s_si
          // and leaves with "NG" at the first difference.
          if (true == password_z_p.e2s_b(s_si, ""))
              outputs += password_z_p.to_c_s(control);
          else
          if (control != password_z_p.at_s_i(s_si, i)) // 整合性チェック
              return "NG";
      }

      // Reaching here in verify mode means all 64 positions matched, and since nothing was
      // appended the result becomes "OK".
      if (false == password_z_p.e2s_b(s_si, "") && 
          true == password_z_p.e2s_b(outputs, ""))
          outputs = "OK";

	  return outputs;
    }

	// 変更時に32桁; ログイン時は64桁
	public string pwd32set_s(string s_si) // 32桁
    {
        // s_si itself becomes the first key, and the system, language and instance strings joined
        // form the second.
        return pwd32_s("", s_si, password_z_p.system_s + password_z_p.lang_system_s + password_z_p.instance_s);
    }

	// 変更時に32桁; ログイン時は64桁
	public bool pwd32check_b(string s_si) //32桁
    {
        // The expected code is keyed by the 64-character string pwd64_s generates from setup_s and
        // server_name_s, so a code from pwd32set_s passes when that call was given that same
        // string.
        if (password_z_p.e2s_b(pwd32_s(s_si, pwd64_s("", password_z_p.setup_s, password_z_p.server_name_s), password_z_p.system_s + password_z_p.lang_system_s + password_z_p.instance_s), "OK"))
          return true;
      else
        return false;
    }

    private string pwd32_s(string s_si, string compa_si, string compu_si) // 32 digit
    {
        string s2 = compa_si;
        // compa_si is used as given, so it must be non-empty: its length is the modulo divisor at
        // the tmp1 step.
        string s3 = compu_si + obfuscate_n.s;
        char control = (char)0;
        int i = 0;
        int i2 = 11;
        int i4 = 6;
        int tmp1 = 0;
        int tmp2 = 0;
        string outputs = "";

        // Seeds weight each character by position only, unlike pwd64_s, which also folds the
        // running total into each term.
        for (i = 0; password_z_p.length(s2) > i; i++)
            i2 += password_z_p.at_s_i(s2, i) * (i + 4);
        for (i = 0; password_z_p.length(s3) > i; i++)
            i4 += password_z_p.at_s_i(s3, i) * (i + 3);

        int j = 0;
        for (i = 0; 32 > i; i++) {
            if (0 > i2) i2 = j - i2;
            if (0 > i4) i4 = j - i4;
            tmp1 = i4 % password_z_p.length(s2);
            tmp2 = i2 % password_z_p.length(s3);
            // Each state is scaled by 23 or 29 and wraps freely in unchecked int arithmetic; the
            // sign flip at the loop top runs before the next index is taken.
            i4 = password_z_p.at_s_i(s2, tmp1) * (i + i4 * 23) + tmp1;
            i2 = password_z_p.at_s_i(s3, tmp2) * (i + i2 * 29) + tmp2;
            // Same 7-bit extraction and printable mapping as pwd64_s, with different multipliers.
            control = (char)((0xfe0 & (57 * i2 + 24 * i) * (59 * i4 + 31 * i)) >> 5);
            if('!' > control) control = (char)(password_z_p.to_c_i(control) + 48);
            if(127 == control) control = ' ';
            if(true == password_z_p.e2s_b(s_si, ""))
                outputs += password_z_p.to_c_s(control);
            else
            if(control != password_z_p.at_s_c(s_si, i))
                return "NG";
        }

        if (false == password_z_p.e2s_b(s_si, "") && 
            true == password_z_p.e2s_b(outputs, ""))
            outputs = "OK";

        return outputs;
    }

    /// <summary>
    /// "IN" pads and rotates s_si, then shifts each character forward through key by a keystream
    /// from s1_si, s2_si and s3_si; "OUT" shifts back and undoes the rotation. Any other mode skips
    /// the shift, emitting key[offset] per character.
    /// </summary>
    private string pwddb_s(string s_si, string s1_si, string s2_si, string s3_si, string out_si) {
        int id = 0;
        int i = 0;
        int c, d, e, f, g, h, i2, j;
        string s = "", keys = "1234567890", keyA = "ABCDEFGHIJKLMNOPQRSTUVWXYZ",
            keya = "abcdefghijklmnopqrstuvwxyz", keyM = " !\"#$%&'()=~|{`}*+_?><,./;:]@[-^\\";
        // Symbols, lowercase, digits and uppercase total 95 characters, so d is 95 and every shift
        // wraps modulo 95.
        string key = keyM + keya + keys + keyA;
        e = 4;
        f = 3;
        g = 2;
        d = password_z_p.length(key);
        int iimi = 0;

        if (true == password_z_p.e2s_b(out_si, "IN"))
        {
            s_si = password_z_p.pad_end_s(s_si, 15);

            for (i = 0; password_z_p.length(s_si) > i; i++) 
                id += password_z_p.at_s_i(s_si, i);

            if (0 > id) id = iimi - id;
            id %= password_z_p.length(s_si);
            // Rotation keeps the same characters, so in "OUT" the decoded text has the same code
            // sum and length, giving the same id to undo it.
            if (0 != id) s_si = password_z_p.substring2_s(s_si, id) + password_z_p.substring3_s(s_si, 0, id);
        }

        for (i = 0; password_z_p.length(s1_si) > i; i++)
            e += password_z_p.at_s_i(s1_si, i) * (i + 11 + e) + 4;
        for (i = 0; password_z_p.length(s2_si) > i; i++) 
            f += password_z_p.at_s_i(s2_si, i) * (2 * i + 6 + f) + 3;
        for (i = 0; password_z_p.length(s3_si) > i; i++)
            g += password_z_p.at_s_i(s3_si, i) * (3 * i + g);
        for (i = 0; password_z_p.length(s_si) > i; i++)
        {
            if (0 > e) e = iimi - e;
            if (0 > f) f = iimi - f;
            if (0 > g) g = iimi - g;
            h = f % password_z_p.length(s1_si);
            i2 = g % password_z_p.length(s2_si);
            j = e % password_z_p.length(s3_si);
            e = password_z_p.at_s_i(s2_si, i2) * (i + e + 23) + i * 11 + i2 * 6;
            f = password_z_p.at_s_i(s3_si, j) * (i + f + 29) + (i * 4 + h * 3);
            g = password_z_p.at_s_i(s1_si, h) * (i + g + 14) + (i * 11 + j);
            // Mixes the three states into one keystream offset from 0 to 94.
            id = 4 * (e + 11) - 3 * (f + 6 - g);
            if (0 > id) id = iimi - id;
            id %= d;

            c = password_z_p.index2c_i(key, password_z_p.length(s_si) > i ? password_z_p.at_s_c(s_si, i) : ' ');
            
            if (true == password_z_p.e2s_b(out_si, "IN"))
            {
                // Example: index 90 with offset 10 gives 100, wrapped to 5; "OUT" then takes 5
                // minus 10, which is -5, plus 95, restoring 90.
                id = c + id;
                if (id >= d) id -= d;
            }
            else
            if(true == password_z_p.e2s_b(out_si, "OUT"))
            {
                id = c - id;
                if (0 > id) id += d;
            }
            s += password_z_p.to_c_s(password_z_p.at_s_c(key, id));
        }
        if (true == password_z_p.e2s_b(out_si, "OUT"))
        {
            id = 0;
            for (i = 0; password_z_p.length(s) > i; i++) 
                id += password_z_p.at_s_i(s, i);
            if (0 > id) id = iimi - id;
            if (0 != password_z_p.length(s)) id %= password_z_p.length(s);

            // Rotating by length minus id reverses the rotation applied before encoding.
            if (0 != id)
                s = password_z_p.substring2_s(s, password_z_p.length(s) - id) + password_z_p.substring3_s(s, 0, password_z_p.length(s) - id);

            // Drops the trailing padding added in "IN".
            s = password_z_p.trim_end_s(s);
        }

        return s;
    }

    /// <summary>
    /// The tag picks one of three key sets built from the same values in different orders; an
    /// unknown tag returns an empty string without transforming s_si.
    /// </summary>
    public string pwddb_s(string s_si, string s2_si, string out_si) {
        if (true == password_z_p.e2s_b(s2_si, "_PASSWORD_REAL"))
            return pwddb_s(s_si, password_z_p.system_s + "Weltenex", obfuscate_n.s + password_z_p.server_name_s +
                "WelviLia", password_z_p.setup_s + "RalneZo", out_si);
        else
        if(true == password_z_p.e2s_b(s2_si, "_PASSWORD_TEST"))
            return pwddb_s(s_si, password_z_p.server_name_s + "JApan", password_z_p.setup_s +
                "ValtaNia", password_z_p.system_s + obfuscate_n.s + "ElraRo", out_si);
        else
        if (true == password_z_p.e2s_b(s2_si, "_PASSWORD_LINK"))
            return pwddb_s(s_si, password_z_p.setup_s + "NAgano", password_z_p.system_s + obfuscate_n.s +
                "MarbelI", password_z_p.server_name_s + "QUell", out_si);
        else
            return "";
    }

    public string pwd_s(string person_si, string setup_si, string s_si) {
        int[] user = new int[16];
        int[] pass = new int[16];
        int[] inst = new int[16];
        int[] result = new int[16];
        char[] buf = new char[16];
        int i, j;
        int first = 4, second = 3, third = -1;

        person_si += "welvilia";
        s_si += "valtania";
        setup_si = obfuscate_n.s + setup_si + "ralnezo";

        // j restarts at 0 on reaching the input length, so short inputs repeat to fill all 16
        // slots; the appended words keep each input non-empty.
        for (i = j = 0; 16 > i; ) {
            if (password_z_p.length(s_si) <= j) j = 0;
            pass[i] = password_z_p.at_s_i(s_si, j) * (i + 23) * (j + 29);
            first += pass[i] * (j + 11);
            i++;
            j++;
        }
        for (i = j = 0; 16 > i; ) {
            if (password_z_p.length(person_si) <= j) j = 0;
            user[i] = password_z_p.at_s_i(person_si, j) * (i + 11) * (j + 4);
            second += user[i] * (j + 6);
            i++;
            j++;
        }
        for (i = j = 0; 16 > i; ) {
            if (password_z_p.length(setup_si) <= j) j = 0;
            inst[i] = password_z_p.at_s_i(setup_si, j) * (i + 6) * (j + 3);
            third += inst[j] - i - j;
            i++;
            j++;
        }
        for (i = 0; 16 > i; i++) 
            for (j = 0; 16 > j; j++)
            {
                // Each int product is divided as a long before the cast back. Only the j = 15 pass
                // remains in result[i], but the running sums carry every earlier step into later
                // slots.
                result[i] = (int)((user[j] * (first + i) / 8L - pass[j] * (second + j) / 24L +
                    inst[j] * (third + i + j) / 31L));
                first += pass[j] * (i + j + 1);
                third += inst[j] * (-i + j + 2);
                second += user[j] * (i - j + 3);
            }
        // Example: 300 masks to 44 and halves to 22, which the next loop lifts to 54, the digit 6;
        // a negative such as -1 masks to 255 and halves to 127.
        for (i = 0; 16 > i; i++)
            result[i] = (result[i] & 0xff) >> 1;
        for (i = 0; 16 > i; i++)
            if (32 > result[i])
                result[i] += 32;
        // A 127 copies the previous character, or becomes '~' in the first slot.
        for (i = 0; 16 > i; i++)
            if (127 == result[i])
                result[i] = 0 < i ? result[i - 1] : 126;
        for (i = 0; 16 > i; i++)
            buf[i] = (char)result[i];
        return password_z_p.to_cx_s(buf, 16);
    }

    public string pwd15_setup_s(string i_s) {
        return pwd15_s("Z0" + password_z_p.setup_s + "9A", password_z_p.setup_s + "A90Z", i_s);
    }

    public string pwd15_server_name_s(string i_s) {
        return pwd15_s("valtania", password_z_p.server_name_s, i_s);
    }

    public string pwd15_s(string work1_si, string work2_si, string s_si) {
        int[] user = new int[15];
        int[] pass = new int[15];
        int[] inst = new int[15];
        int[] result = new int[15];
        char[] output = new char[15];
        int i, j;
        int first = 9, second = 15, third = 5;

        for (i = 0; 15 > i; i++) {
            pass[i] = 0;
            inst[i] = 0;
        }

        work1_si += "velmora";
        s_si += "orvandel0000000";
        work2_si += "quistra";

        // Only slots 0 to 9 are written: i wraps at 10 and sets k, so later passes multiply by the
        // slot's old value plus 2 instead of by i. On the first pass slot 0 is therefore 0, and
        // slots 10 to 14 stay 0.
        for (int k = j = i = 0; password_z_p.length(s_si) > j; ) {
            if (9 < i)
            {
                i = 0;
                k = 1;
            }

            pass[i] = password_z_p.at_s_i(s_si, j) * (i + 1) * (j + 2) * (k == 0 ? i : pass[i] + 2);
            first += pass[i] * (j + 3);

            i++;
            j++;
        }
        for (i = j = 0; 15 > i; )
        {
            if (password_z_p.length(work1_si) <= j) j = 0;
            user[i] = password_z_p.at_s_i(work1_si, j) * (i + 4) * (j + 5);
            second += user[i] * (j + 6);
            i++;
            j++;
        }
        for (i = j = 0; 15 > i; )
        {
            if (password_z_p.length(work2_si) <= j) j = 0;
            // inst is added to, so the clearing loop above gives it its zero start.
            inst[i] += password_z_p.at_s_i(work2_si, j) * (i + 7) * (j + 8);
            third += inst[j] - i - j;
            i++;
            j++;
        }
        for (i = 0; 15 > i; i++)
            for (j = 0; 15 > j; j++)
            {
                result[i] = (int)((user[j] * (first + j) / 5L - pass[j] * (second + i) / 6L +
                    inst[j] * (third + i + j) / 7L));
                first += pass[j] * (-i - j + 3);
                third += inst[j] * (i - j + 4);
                second += user[j] * (i + j + 5);
            }
        for (i = 0; 15 > i; i++)
            result[i] = (result[i] & 0xff) >> 1;
        for (i = 0; 15 > i; i++)
            if (32 > result[i])
                result[i] += 32;
        for (i = 0; 15 > i; i++)
            if (127 == result[i])
                result[i] = 0 < i ? result[i - 1] : 126;
        for (i = 0; 15 > i; i++)
        {
            output[i] = (char)result[i];

            // Backslashes become 'y' after the printable mapping.
            if ('\\' == output[i])
                output[i] = 'y';
        }
        return password_z_p.to_cx_s(output, 15);
    }
}
