/*
 * Extracts the values of registered item names from XML or JSON text with a character-by-character
 * state machine that can stop after each complete record and resume later. Callers register names
 * with xml_json_data_v, which fills four parallel lists by index, and then call xml_json_run. In
 * the run, key_b and key2_v map an element, attribute or JSON key to a list index, value_b stores
 * the collected text at that index, and vml_json_v sets xml_json to 0, 1 or 2 when none, all or
 * some items are filled. When every item is filled, the run returns with the read position kept,
 * so the next call starts on the next record; xml_json_continue_v appends more input while the
 * parse state carries over.
 */
using System.Collections;

/**
	* XML JSON library
	* 
	*/

public class ii_xml_json_l {
    private ii_z_l z_p;

    /// <summary>
    /// Parser states held in psw: KEY and KEY_END gather start and end tag names, KEY2 and VALUE2
    /// gather XML attribute names and values, and KEY_CHK and VALUE_CHK inspect the character after
    /// a start tag or after a '&lt;' inside a value.
    /// </summary>
    private int NOT = 0; // psw判定用
    private int KEY = 1; // psw判定用
    private int KEY_CHK = 2; // psw判定用
    private int KEY2 = 3; // psw判定用
    private int VALUE2 = 4; // psw判定用
    private int VALUE = 5; // psw判定用
    private int VALUE_CHK = 6; // psw判定用
    private int KEY_END = 7; // psw判定用

    /// <summary>
    /// The four lists are parallel: index i of each belongs to the i-th registered name, and a
    /// switch of 1 means that item already has a value in the current record.
    /// </summary>
    public ArrayList s_xml_json_data_a = new ArrayList(); // xml jsonデータ
    public ArrayList i_xml_json_sw_a = new ArrayList(); // 値切り替えスイッチ
    public ArrayList s_xml_json_name_a = new ArrayList(); // xml json アイテム名
    public ArrayList s_xml_json_name_org_a = new ArrayList(); // xml json アイテム名(元)

    /// <summary>
    /// Set by vml_json_v from the switches (0 none filled, 1 all filled, 2 some filled); the input
    /// format is decided by xml_json_begin instead.
    /// </summary>
    public int xml_json = 0; // 0:未決定 1:json 2:xml 
    private string xml_json_s = ""; // xml json データ
    private int xml_json_cnt = 0; // xml json loop counter
    /// <summary>
    /// 0 selects the XML rules and any other value the JSON rules, both in xml_json_run and in
    /// replace_s.
    /// </summary>
    private int xml_json_begin = 0; // xml json key begin

    private string value_s = "";
    private string key_s = "";
    private string key_keep_s = "";
    private string key2_s = "";
    private string key_end_s = "";
    private string key_end_keep_s = "";
    private int psw = 0; // KEY KEY_CHK KEY2 VALUE2 VALUE VALUE_CHK KEY_ENDの状態
    /// <summary>
    /// sw_quote is 0 outside quotes, 1 inside double quotes and 2 inside XML single quotes;
    /// skip_qute is 1 right after a JSON backslash, so the next quote does not toggle sw_quote.
    /// </summary>
    private int skip_qute = 0;
    private int sw_quote = 0;
    /// <summary>
    /// level is the nesting depth and now_level the depth of the matched item or -1; structure is
    /// parsed only while level does not exceed now_level, so deeper content is copied as text.
    /// </summary>
    private int level = 0;
    private int now_level = -1;
    /// <summary>
    /// Indexes of the matched element or JSON key and of the matched XML attribute, or -1 when
    /// nothing matched.
    /// </summary>
    private int name_cnt = -1;
    private int name2_cnt = -1;

    public ii_xml_json_l(ii_z_l z_ni, string s_si, int xml_json_begin_ii) {
        z_p = z_ni;
        xml_json_s = s_si;
        xml_json_begin = xml_json_begin_ii;
    }

    /**
	* xml json value
	*/
    public void xml_json_data_v(string si) {
        // The placeholder keeps the data list as long as the name list, so value_b can set values
        // by index.
        z_p.add_s(s_xml_json_data_a, ""); // ""で予め作成

        z_p.add_s(s_xml_json_name_org_a, si);
        // The stored name is the upper-cased part after the '.'; for JSON it is wrapped in quotes
        // because the key text collected by xml_json_run keeps its quotes.
        z_p.add_s(s_xml_json_name_a, (1 == xml_json_begin ? "\"" : "") + z_p.upper_s(z_p.substring2_s(si, z_p.index2c_i(si, '.') + 1)) + (1 == xml_json_begin ? "\"" : ""));
        z_p.add_i(i_xml_json_sw_a, 0); // 0:未値設定
    }

    /**
	* xml json value 継続
	* @param string s_si 継続分value
	*/
    public void xml_json_continue_v(string s_si) {
        // Keeps only the unread tail and restarts the position, so a token cut off at the end of
        // the previous chunk continues with psw, key_s and value_s as they were.
        xml_json_s = z_p.substring2_s(xml_json_s, xml_json_cnt) + s_si;
        xml_json_cnt = 0;
    }

    /**
	 * XMLとJSONを加工する。
	 * @return 0:正常 0以外:エラー
	 */
    public int xml_json_run() {
        var xml_json_c = ' ';
        if (1 == xml_json) xml_json = 0;

        // At least one name must be registered before a run.
        if (0 == z_p.count_s_i(s_xml_json_data_a)) {
            z_p.err_s = "data not found";
            return 1;
        }

        for (; xml_json_cnt < z_p.length(xml_json_s); xml_json_cnt++) {
            xml_json_c = z_p.at_s_c(xml_json_s, xml_json_cnt);
            if (xml_json_c == '\t') continue; // TABは無視

            // A double quote toggles only while not inside single quotes, and single quotes count
            // only in attribute names or values.
            if (0 == xml_json_begin) {
                if ('\"' == xml_json_c) {
                    if (2 != sw_quote) { // 1と2の状態で2の場合は変化なし
                        sw_quote = sw_quote == 0 ? 1 : 0;
                    }
                } else if ('\'' == xml_json_c && (KEY2 == psw || VALUE2 == psw)) {
                    if (1 != sw_quote) sw_quote = sw_quote == 0 ? 2 : 0;
                }

                if (0 == sw_quote) {
                    if (KEY_CHK == psw) {
                        if (' ' == xml_json_c) continue;
                        psw = VALUE;
                    }

                    // After a '<' inside a value, '/' lowers level and anything else raises it;
                    // level below 1 is the matched element's own end tag. For a matched
                    // <a><b>x</b></a>, level goes 1, 2, 1, 0 and the value becomes <b>x</b>, with
                    // each consumed '<' put back.
                    if (VALUE_CHK == psw) {
                        if (' ' == xml_json_c) continue;
                        if ('/' == xml_json_c) {
                            if (0 < level) level--;
                        } else level++;
                        if (1 > level) {
                            psw = KEY_END;
                            continue;
                        }
                        psw = VALUE;
                        value_s = value_s + "<";
                    }

                    if ('<' == xml_json_c) {
                        if (NOT == psw) {
                            psw = KEY;
                            continue;
                        }
                        if (VALUE == psw) {
                            psw = VALUE_CHK;
                            continue;
                        }
                        if (KEY == psw) continue;
                    }

                    if (!(-1 != now_level && now_level < level)) {
                        // A space ends a tag name: a matched name moves on to attributes at depth
                        // 1, while an unmatched tag is ignored until the next '<'. A space after
                        // an attribute value stores that value.
                        if (' ' == xml_json_c) {
                            if (KEY == psw) {
                                if (key_b()) {
                                    level = now_level = 1;
                                    psw = KEY2;
                                } else {
                                    psw = NOT;
                                    now_level = -1;
                                }
                            } else if (VALUE2 == psw) {
                                value_b(name2_cnt);
                                psw = KEY2;
                            }
                        }

                        if ('=' == xml_json_c) {
                            if (KEY2 == psw) {
                                key2_v();
                                psw = VALUE2;
                                continue;
                            }
                        }

                        if ('>' == xml_json_c) {
                            if (KEY == psw) {
                                if (key_b()) {
                                    level = now_level = 1;
                                    psw = KEY_CHK;
                                }
                                continue;
                            }
                            if (VALUE2 == psw) {
                                value_b(name2_cnt);
                                psw = VALUE;
                                continue;
                            }
                            // The end tag must match the name kept by key_b, otherwise the run
                            // fails with both names in err_s. On a match the value is stored, and
                            // once all items are filled the run returns 0 positioned after the
                            // '>'.
                            if (KEY_END == psw) {
                                psw = NOT;
                                now_level = -1;
                                if (key_end_b()) {
                                    if (value_b(name_cnt)) {
                                        xml_json_cnt++;
                                        return 0;
                                    }
                                } else {
                                    z_p.err_s = "not e <" + (key_keep_s) + ">!=</" + (key_end_keep_s) + ">";
                                    return 1;
                                }
                                continue;
                            }
                        }
                    }
                }
            } else {
                // Spaces outside strings are dropped, so JSON keys keep their quotes but no
                // padding.
                if (0 == sw_quote && ' ' == xml_json_c) continue;
                if (1 == skip_qute) skip_qute = 0;
                else {
                    if ('"' == xml_json_c) {
                        sw_quote = sw_quote == 0 ? 1 : 0;
                    }
                }

                if ('\\' == xml_json_c) skip_qute = 1;

                if (0 == sw_quote) {
                    // Opening brackets raise level before the depth check, so an object or array
                    // under a matched key is copied whole as its value.
                    if ('{' == xml_json_c || '[' == xml_json_c) level++;
                    if (!(-1 != now_level && now_level < level)) {
                        // On a match, now_level records the current depth, so only a ',' or '}' at
                        // that depth ends the value.
                        if (':' == xml_json_c) {
                            if (KEY == psw) {
                                psw = VALUE;
                                if (key_b()) now_level = level;
                                else now_level = -1;
                            }
                            continue;
                        }
                        if (',' == xml_json_c || '}' == xml_json_c) {
                            if (VALUE == psw) {
                                if ('}' == xml_json_c) {
                                    psw = NOT;
                                    level--;
                                } else psw = KEY;
                                if (value_b(name_cnt)) {
                                    xml_json_cnt++;
                                    return 0;
                                }
                            }
                            continue;
                        }
                        if ('{' == xml_json_c) {
                            if (NOT == psw) psw = KEY;
                            continue;
                        }
                        // An array under an unmatched key returns to NOT, so objects inside it are
                        // still searched for keys through '{'.
                        if ('[' == xml_json_c) {
                            if (VALUE == psw) {
                                if (-1 == now_level) psw = NOT;
                            }
                        }
                    }

                    // Lowers level for ']' and for '}' inside nested content, so the matched depth
                    // is reached again.
                    if ('}' == xml_json_c || ']' == xml_json_c) level--;
                }
            }

            // Characters not consumed above go to the buffer of the current state; in NOT and the
            // check states they are dropped.
            if (VALUE == psw || VALUE2 == psw) {
                value_s = value_s + z_p.to_c_s(xml_json_c);
            } else if (KEY == psw) {
                key_s = key_s + z_p.to_c_s(xml_json_c);
            } else if (KEY2 == psw) {
                key2_s = key2_s + z_p.to_c_s(xml_json_c);
            } else if (KEY_END == psw) {
                key_end_s = key_end_s + z_p.to_c_s(xml_json_c);
            }
        }

        // The input ran out, so the status is refreshed; with xml_json at 0 or 2, more input can
        // be fed with xml_json_continue_v.
        vml_json_v();
        return 0;
    }

    /// <summary>
    /// Unescapes the end tag name, keeps it for the error message and compares it with the start
    /// tag name ignoring case, clearing the buffer either way.
    /// </summary>
    private bool key_end_b() {
        key_end_s = replace_s(key_end_s);
        key_end_keep_s = key_end_s;
        if (z_p.e2s_b(z_p.upper_s(key_keep_s), z_p.upper_s(key_end_s))) { // key keepと一致
            key_end_s = "";
            return true;
        } else {
            key_end_s = "";
            return false;
        }
    }

    /// <summary>
    /// Searches from the last name down, so for a duplicate name only the higher index is filled;
    /// the lower index keeps switch 0, and the status then never reaches 1. Leaves name_cnt at -1
    /// when nothing matches.
    /// </summary>
    private bool key_b() {
        key_s = replace_s(key_s);
        key_keep_s = key_s;
        name_cnt = z_p.count_s_i(s_xml_json_name_a) - 1;
        for (; -1 < name_cnt; name_cnt--) if (z_p.e2s_b(z_p.upper_s(key_s), z_p.at_s(s_xml_json_name_a, name_cnt))) break; // データ存在をチェック
        key_s = "";
        return (-1 == name_cnt ? 0 : 1) != 0;
    }

    /// <summary>
    /// Same search for an XML attribute name, trimmed first; name2_cnt stays -1 when nothing
    /// matches, and value_b then discards the value.
    /// </summary>
    private void key2_v() {
        key2_s = replace_s(key2_s);
        name2_cnt = z_p.count_s_i(s_xml_json_name_a) - 1;
        for (; -1 < name2_cnt; name2_cnt--) if (z_p.e2s_b(z_p.upper_s(z_p.trim_s(key2_s)), z_p.at_s(s_xml_json_name_a, name2_cnt))) break; // データ存在をチェック
        key2_s = "";
    }

    /// <summary>
    /// A value with index -1 is only discarded. A quoted value loses its outer quotes and is
    /// unescaped, &lt;...&gt; or {...} values stay as they are, and other values are unescaped. A
    /// repeat in one record is appended after a comma, e.g. two tel items give 1,2.
    /// </summary>
    private bool value_b(int name_cnt_ii) {
        if (-1 < name_cnt_ii) { // 項目一致している場合
            if (z_p.starts_with_b(z_p.trim_s(value_s), "\"") && z_p.ends_with_b(z_p.trim_s(value_s), "\"")) {
                value_s = z_p.substring3_s(z_p.trim_s(value_s), 1, z_p.length(z_p.trim_s(value_s)) - 2);
                value_s = replace_s(value_s);
            } else if (!(z_p.starts_with_b(z_p.trim_s(value_s), "<") && z_p.ends_with_b(z_p.trim_s(value_s), ">") || z_p.starts_with_b(z_p.trim_s(value_s), "{") && z_p.ends_with_b(z_p.trim_s(value_s), "}"))) {
                value_s = replace_s(value_s);
            }
            if (1 == z_p.at_i(i_xml_json_sw_a, name_cnt_ii)) { // 複数パターン
                z_p.set_s_v(s_xml_json_data_a, name_cnt_ii, z_p.at_s(s_xml_json_data_a, name_cnt_ii) + "," + value_s);
            } else {
                z_p.set_s_v(s_xml_json_data_a, name_cnt_ii, value_s);
                z_p.set_i_v(i_xml_json_sw_a, name_cnt_ii, 1);

                vml_json_v();
                // Resets every switch, so the next record replaces values instead of appending to
                // them.
                if (1 == xml_json) { // 全項目設定済みの場合は切り替えスイッチを戻す
                    for (int com_cnt = 0; com_cnt < z_p.count_i_i(i_xml_json_sw_a); com_cnt++) z_p.set_i_v(i_xml_json_sw_a, com_cnt, 0);
                }
            }
        }
        value_s = "";
        return (1 == xml_json ? 1 : 0) != 0;
    }

    /// <summary>
    /// not_cnt and sw_cnt only record whether any switch is 0 or 1; with no items registered both
    /// stay 0 and the status becomes 0.
    /// </summary>
    private void vml_json_v() {
        var com_cnt = 0;
        var not_cnt = 0;
        var sw_cnt = 0;
        for (com_cnt = 0; com_cnt < z_p.count_i_i(i_xml_json_sw_a); com_cnt++) {
            if (0 == z_p.at_i(i_xml_json_sw_a, com_cnt)) not_cnt = 1;
            else sw_cnt = 1;
        }
        if (0 == sw_cnt) xml_json = 0; // 全項目未設定
        else if (0 == not_cnt) xml_json = 1; // 全項目設定済み
        else xml_json = 2; // 一部設定済み
    }

    /// <summary>
    /// The XML branch decodes &amp;amp; last, so &amp;amp;lt; becomes the text &amp;lt; rather than
    /// '&lt;'. The JSON branch decodes only \", \/ and \\.
    /// </summary>
    private string replace_s(string si) {
        if (0 == xml_json_begin)
            return
            z_p.replace_s_s(
            z_p.replace_s_s(
            z_p.replace_s_s(
            z_p.replace_s_s(
            z_p.replace_s_s(si, "&apos;", "'"), // &apos;は'に置き換え
            "&quot;", "\""), // &quot;は"に置き換え
            "&lt;", "<"), // &lt;は<に置き換え
            "&gt;", ">"), // &gt;は>に置き換え
            "&amp;", "&"); // &amp;は&に置き換え
        else
            return
            z_p.replace_s_s(
            z_p.replace_s_s(
            z_p.replace_s_s(si, "\\\"", "\""), // \"は"に置き換え
            "\\/", "/"), // \/ は/に置き換え
            "\\\\", "\\"); // \\は\に置き換え
    }
}
