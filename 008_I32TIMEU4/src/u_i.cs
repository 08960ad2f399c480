/*
 * Holds per-run state beside one shared ii_z_l object and builds SQL text, permission checks and
 * process arguments from it. set_v gives db_n, sql_n, url_n, zip_n, get_name_data_n and socket_n
 * the same z_p, and must run before any other method that dereferences z_p or those helpers. Check
 * methods write their reason into z_p.err_s and return false. job_program_b loads the menu row and
 * builds the program query, which read_program_b then runs. The remaining methods turn z_p
 * settings and program_p fields into WHERE conditions, quoted literals, audit column lists and
 * work names.
 */
using System;

public class ii_z_mt_l {

  /// <summary>
  /// Set by get_name3_b to the entry it found or added, and set to null after a failed lookup
  /// without add. set_name_data_b reads it right after get_name_b, so no other lookup may run in
  /// between.
  /// </summary>
  public ii_data_l get_name_data_n;
  public ii_program_list_l program_list_n;
  public ii_db_l db_n;
  public ii_sql_l sql_n;
  public ii_url_l url_n;
  public ii_zip_l zip_n;
  public ii_z_l z_p;
  /// <summary>
  /// Created on the first random_s call and reused after that.
  /// </summary>
  private Random random_n = null;

  /// <summary>
  /// Open readers; read_write_all_close_v closes each one and then empties this list together with
  /// s_read_name_a.
  /// </summary>
  public System.Collections.ArrayList re_read_a  = new System.Collections.ArrayList(); // ii_read_l
  public System.Collections.ArrayList s_read_name_a  = new System.Collections.ArrayList();
  public System.Collections.ArrayList s_write_name_a  = new System.Collections.ArrayList();
  public System.Collections.ArrayList wr_write_a     = new System.Collections.ArrayList(); // ii_write_l
  public ii_program_l program_p     = null;
  public char        program_c          = 'M';
  public int sw_err = 0;
  public int sw_exit = 0;
  /// <summary>
  /// use_job does nothing while both this flag and its argument are 0, and resets the flag to 0
  /// whenever it proceeds.
  /// </summary>
  public int sw_use_job = 0;
  public string window_s = "00";
  public string pass_date_s = "";
  public string restore_db_s = "";
  public ii_socket_l socket_n = null;
  public string status_s = "";
  public string message_s = "";
  /// <summary>
  /// get_tmp_file_s treats a name that contains any of these characters as already carrying a path.
  /// </summary>
  private readonly string CC_S = ":\\/";

  /// <summary>
  /// Every helper receives the same z_p; sql_n and url_n also receive this object so they can call
  /// back into it.
  /// </summary>
  private void set_v( ii_z_l z_ni ) {
    z_p     = z_ni;
    db_n = new ii_db_l( z_p );
    sql_n = new ii_sql_l( z_p, this );
    url_n = new ii_url_l( z_p, this );
    zip_n = new ii_zip_l( z_p );
    get_name_data_n = new ii_data_l( z_p );
    //socket
    socket_n = new ii_socket_l(z_p);
    }

  /// <summary>
  /// Readers and writers are closed before the lists are cleared, so no handle is dropped while
  /// still open; the name lists are emptied as well.
  /// </summary>
  public void read_write_all_close_v() {
    for ( int i = 0; i < z_p.count_re_i( re_read_a ); i++ )
      z_p.at_re( re_read_a, i ).read_close_v();
    for ( int i = 0; i < z_p.count_wr_i( wr_write_a ); i++ )
      z_p.at_wr( wr_write_a, i ).write_close_v();
    z_p.clear_re_v( re_read_a );
    z_p.clear_s_v( s_read_name_a );
    z_p.clear_wr_v( wr_write_a );
    z_p.clear_s_v( s_write_name_a );
  }

  public string get_tmp_file_s( string si ) {
    // Example: "a.txt" contains none of the CC_S characters, so the temp path for z_p.dir_s is put
    // in front; "c:\a.txt" contains ':' and is returned unchanged.
    return ( z_p.index3sc_i( si, CC_S, 0 ) == -1 ? z_p.get_tmp_path_s( z_p.dir_s ) : "" ) + si;}

  /// <summary>
  /// Passes at once when menu_permission_s is "ZZZZ". Otherwise only a "MENU" main program whose
  /// menu_security_s is "A" passes. Every failure puts op_si into err_s so the caller can tell
  /// which operation was refused.
  /// </summary>
  public bool menu_check_b( string op_si ) {
    if ( !z_p.e2s_b( z_p.menu_permission_s, "ZZZZ" ) ) {
      if ( z_p.e2s_b( z_p.main_program_s, "MENU" ) ) {
        if ( !z_p.e2s_b( z_p.menu_security_s, "A" ) ) {
          z_p.err_s = "(" + op_si + ") _MENU_SECURITY!='A'";
          return false;
        }
      } else {
        z_p.err_s = "(" + op_si + ") _MENU_PERMISSION!='ZZZZ'";
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// Checks run in order and the first failure sets err_s: the menu permission must be "ZZZZ",
  /// part_si must be exactly two characters, and a MENU program with security "X" is refused.
  /// </summary>
  public bool check_part_b( string part_si, string op_s ) {
    if ( !z_p.e2s_b( z_p.menu_permission_s, "ZZZZ" ) ) {
      z_p.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
      return false;
    }
    if ( z_p.length( part_si ) != 2 ) {
      z_p.err_s = "(" + op_s + ") @LENGTH!=2 (" + part_si + ")";
      return false;
    }
    if ( z_p.e2s_b( z_p.main_program_s, "MENU" ) && z_p.e2s_b( z_p.menu_security_s, "X" ) ) {
      z_p.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
      return false;
    }
    return true;
  }

  /// <summary>
  /// Outside a MENU program, any four-character code passes once the menu permission is "ZZZZ".
  /// Inside MENU, security "X" is refused, and a requested code other than "ZZZZ" passes only when
  /// person_permission_s is "ZZZZ" or equals that code.
  /// </summary>
  public bool check_permission_b( string permission_si, string op_s ) {
    if ( !z_p.e2s_b( z_p.menu_permission_s, "ZZZZ" ) ) {
      z_p.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
      return false;
    }
    if ( z_p.length( permission_si ) != 4 ) {
      z_p.err_s = "(" + op_s + ") @LENGTH!=4 (" + permission_si + ")";
      return false;
    }
    if ( z_p.e2s_b( z_p.main_program_s, "MENU" ) ) {
      if ( z_p.e2s_b( z_p.menu_security_s, "X" ) ) {
        z_p.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
        return false;
      }
      if ( !z_p.e2s_b( permission_si, "ZZZZ" ) &&
           !z_p.e3s_b( z_p.person_permission_s, "ZZZZ", permission_si ) ) {
        z_p.err_s = "(" + op_s + ") _PERSON_PERMISSION!='" + permission_si + "'";
        return false;
      }
    }
    return true;
  }

  /// <summary>
  /// The program lists are reset first so that nothing from an earlier job is left behind.
  /// program_a_max stays 0 on every failure path.
  /// </summary>
  public bool read_program_b() {
    z_p.clear_s_v( z_p.s_program_name_a );
    z_p.clear_s_v( z_p.s_program_a );
    z_p.program_a_max = 0;
    z_p.clear_s_v( z_p.s_copy_etc_name_a );
    z_p.clear_i_v( z_p.i_copy_etc_start_a );
    z_p.clear_i_v( z_p.i_copy_etc_end_a );
    // job_program_b fills s_program_name_a and z_p.sql_program_s, which the next call runs into
    // s_program_a.
    if ( job_program_b() == false )
      return false;
    if ( sql_n.sql_dbo_zzzz2( z_p.s_program_a, z_p.sql_program_s ) != 0 )
      return false;
    // A query that succeeds but returns no rows still counts as failure.
    if ( z_p.count_s_i( z_p.s_program_a ) == 0 ) {
      z_p.err_s = "program is null";
      return false;
    }
    z_p.program_a_max = z_p.count_s_i( z_p.s_program_a );
    return true;
  }

  /// <summary>
  /// Removes one leading '&amp;' and one trailing '.', if present; "&amp;T1." gives "T1" and "T1"
  /// is returned unchanged.
  /// </summary>
  public string alias_s( string alias_si ) {
    int start0_i = 0;
    int end0_i = 0;
    if ( z_p.starts_with_b( alias_si, "&" ) )
      start0_i = 1;
    if ( z_p.ends_with_b( alias_si, "." ) )
      end0_i = 1;
    return z_p.substring3_s( alias_si, start0_i, z_p.length( alias_si ) - start0_i - end0_i );
  }

  /// <summary>
  /// Splits on '.'. With exactly two parts and a trimmed first part of three characters starting
  /// with S, E or T, the alias is that part without its first character: "SAB.COL" gives "AB". With
  /// more parts, the second-to-last part is used: "X.Y.COL" gives "Y". A name without a dot, or an
  /// empty result, falls back to program_p.table_alias_s.
  /// </summary>
  public string set_alias_s( string name_si ) {
    string[] ss = z_p.split_sx( name_si, '.' );
    string result = "";
    if ( 1 < z_p.count_sx_i( ss ) )
      result = z_p.count_sx_i( ss ) == 2 && z_p.length( z_p.trim_s( ss[0] ) ) == 3 &&
               ( z_p.starts_with_b( z_p.trim_s( ss[0] ), "S" ) || z_p.starts_with_b( z_p.trim_s( ss[0] ), "E" ) || z_p.starts_with_b( z_p.trim_s( ss[0] ), "T" ) ) ?
               z_p.substring2_s( z_p.trim_s( ss[0] ), 1 ) : z_p.trim_s( ss[z_p.count_sx_i( ss ) - 2] );
    return z_p.e2s_b( result, "" ) == false ? result : program_p.table_alias_s;
  }

  public string set_alias_column_name_s( string name_si ) {
    string alias0_s = set_alias_s( name_si );
    // The '.' separator is added only when an alias was found, so an empty alias yields just the
    // dot_string_s result.
    return alias0_s + ( z_p.e2s_b( alias0_s, "" ) == false ? "." : "" ) + z_p.dot_string_s( name_si );
  }

  public string set_column_names_s( string names_si ) {
    return set_column_names_s( names_si, 0 );
  }

  /// <summary>
  /// skip_ii drops that many leading entries before each remaining entry goes through dot_string_s
  /// and the results are joined with commas. Example: "A,B,C" with skip 1 gives dot_string_s("B") +
  /// "," + dot_string_s("C"). Input that is empty after trimming gives "".
  /// </summary>
  public string set_column_names_s( string names_si, int skip_ii ) {
    names_si = z_p.trim_s( names_si );
    if ( z_p.e2s_b( names_si, "" ) )
      return "";
    string[] z = z_p.split_sx( names_si, ',' );
    string result = "";
    string separate = "";
    for ( int i = skip_ii; i < z_p.count_sx_i( z ); i++ ) {
      result = result + separate + z_p.dot_string_s( z[i] );
      separate = ",";
    }
    return result;
  }

  /// <summary>
  /// "REAL" selects password_real_s, "TEST" selects password_test_s, and any other value selects
  /// password_link_s. The label passed along is "_PASSWORD_" followed by ltr_si.
  /// </summary>
  public string password_s( string ltr_si ) {
    return z_p.password_n.pwddb_s( z_p.e2s_b( ltr_si, "REAL" ) == false ? ( z_p.e2s_b( ltr_si, "TEST" ) == false ? z_p.password_link_s : z_p.password_test_s ) : z_p.password_real_s,
                                   "_PASSWORD_" + ltr_si, "OUT" );
  }

  /// <summary>
  /// Counts the leading marker characters @, *, &amp; and # in any order into the four holders and
  /// stops at the first other character. The rest, minus one trailing '.', is the alias. Example:
  /// "@@&amp;T1." sets at to 2 and amp to 1 and returns "T1". When nothing is left, the alias is
  /// derived from data_ni.name_s through set_alias_s.
  /// </summary>
  public string alias_s( ii_zz_l sya_ni, ii_zz_l at_ni, ii_zz_l ast_ni, ii_zz_l amp_ni, ii_data_l data_ni ) {
    int i;

    // The holders are reset so that counts from an earlier call do not carry over.
    sya_ni.i = ast_ni.i = at_ni.i = amp_ni.i = 0;
    for ( i = 0; z_p.length( data_ni.alias_s ) > i; i++ ) {
      if ( z_p.at_s_c( data_ni.alias_s, i ) == '@' )
        at_ni.i++;
      else if ( z_p.at_s_c( data_ni.alias_s, i ) == '*' )
        ast_ni.i++;
      else if ( z_p.at_s_c( data_ni.alias_s, i ) == '&' )
        amp_ni.i++;
      else if ( z_p.at_s_c( data_ni.alias_s, i ) == '#' )
        sya_ni.i++;
      else
        break;
    }
    string ret = z_p.substring3_s( data_ni.alias_s, i, z_p.length( data_ni.alias_s ) - i - ( !z_p.ends_with_b( data_ni.alias_s, "." ) ? 0 : 1 ) );
    return !z_p.e2s_b( ret, "" ) ? ret : set_alias_s( data_ni.name_s );
  }

  /// <summary>
  /// Builds a single "column operator value" condition. The default operator depends on the first
  /// character of type1_s: '+', '-' and 'F' use &gt;= with an empty value taken as 0. 'E' uses
  /// &gt;=; a value shorter than 8 characters is replaced by a default, and when db_c is 'I' the
  /// value is reformatted, so "12345678" becomes "1234-56-78 00:00:00". Every other type uses LIKE
  /// with mark3 "L", which sql_data_s turns into a trailing wildcard.
  /// </summary>
  public string set_where_s( ii_data_l data_ni ) {
    string mark;
    string mark3;
    string data_s = data_ni.data_s;
    if ( z_p.e4c_b( z_p.at_s_c( data_ni.type1_s, 0 ), '+', '-', 'F' ) ) {
      mark = ">=";
      if ( z_p.e2s_b( data_s, "" ) )
        data_s = "0";
      mark3 = "";
    } else if ( z_p.at_s_c( data_ni.type1_s, 0 ) == 'E' ) {
      if ( z_p.length( data_s ) < 8 )
        data_s = "17530101";
      if ( z_p.db_c == 'I' )
        data_s = z_p.substring3_s( data_s, 0, 4 ) + "-" + z_p.substring3_s( data_s, 4, 2 ) + "-" + z_p.substring3_s( data_s, 6, 2 ) + " 00:00:00";
      mark  = ">=";
      mark3 = "";
    } else {
      mark  = " LIKE ";
      mark3 = "L";
    }
    // Later steps override earlier ones. mark2_c 'O' or mark1_c 'K' forces an exact match, and a
    // non-empty mark3_s is then used as the operator itself.
    if ( data_ni.mark2_c == 'O' || data_ni.mark1_c == 'K' ) {
      mark  = "=";
      mark3 = "";
    }
    if ( z_p.e2s_b( data_ni.mark3_s, "" ) == false ) {
      mark  = data_ni.mark3_s;
      mark3 = "";
    }
    // "L", "I" and "E" are not operators but LIKE patterns, so they are passed on to sql_data_s to
    // place the % wildcards.
    if ( z_p.e4s_b( data_ni.mark3_s, "L", "I", "E" ) ) {
      mark  = " LIKE ";
      mark3 = data_ni.mark3_s;
    }
    // A non-empty select_s replaces the column expression after edit_s fills in its ?name?
    // placeholders. Pattern "E" puts a leading % on the value and wraps the column in RTRIM, so
    // the pattern is matched against the trimmed column value.
    return ( !z_p.e2s_b( data_ni.select_s, "" ) ? edit_s( data_ni.select_s ) :
    ( !z_p.e2s_b( data_ni.mark3_s, "E" ) ? "" : "RTRIM(" ) + set_alias_column_name_s( data_ni.name_s ) + ( !z_p.e2s_b( data_ni.mark3_s, "E" ) ? "" : ")" ) ) + mark + sql_data_s( data_ni, mark3 );
  }

  public string check_and_s( string check_si, string check63_si, string check64_si, string check65_si, string check66_si ) {
    // check63_si is left out when check_si starts with SECTION2, SELECT2 or LISTBOX2.
    string check_s = z_p.trim_s( ( !z_p.starts_with_b( check_si, "SECTION2" ) && !z_p.starts_with_b( check_si, "SELECT2" ) && !z_p.starts_with_b( check_si, "LISTBOX2" ) ? check63_si : "" ) + check64_si + check65_si + check66_si );
    // A non-empty result becomes " AND(...)" plus a newline, except the marker "?_AND_SPACE?",
    // which is passed through with only the newline added. An empty result gives "".
    return !z_p.e2s_b( check_s, "" ) ? ( !z_p.e2s_b( check_s, "?_AND_SPACE?" ) ? " AND(" + check_s + ")" : check_s ) + z_p.new_line_s() : "";
  }

  public void common_counter_v() {
    // The entry at index 0 is configured next, so this expects da_common_a to be empty when it is
    // called.
    z_p.add_da( z_p.da_common_a, new ii_data_l( "_COUNTER", z_p ) );
    z_p.at_da( z_p.da_common_a, 0 ).length0 = 3;
    z_p.at_da( z_p.da_common_a, 0 ).length1 = 3;
    z_p.at_da( z_p.da_common_a, 0 ).type1_s = "+";
  }

  /// <summary>
  /// Sets the data of the first entry whose name equals s1_si; when none matches, the loop ends
  /// with i equal to the count, and a new entry is appended and selected instead. The entry that
  /// was updated or added is returned.
  /// </summary>
  public ii_data_l common_set_data_n( string s1_si, string s2_si ) {
    int i;

    for ( i = 0; z_p.count_da_i( z_p.da_common_a ) > i; i++ ) {
      if ( z_p.e2s_b( s1_si, z_p.at_da( z_p.da_common_a, i ).name_s ) ) {
        z_p.at_da( z_p.da_common_a, i ).data_s = s2_si;
        break;
      }
    }
    if ( z_p.count_da_i( z_p.da_common_a ) <= i ) {
      z_p.add_da( z_p.da_common_a, new ii_data_l( s1_si, s2_si, "", z_p ) );
      i = z_p.count_da_i( z_p.da_common_a ) - 1;
    }
    return z_p.at_da( z_p.da_common_a, i );
  }

  /// <summary>
  /// Splits at the first '=', so the value may itself contain '='. Example: " a = b=c " gives name
  /// "#A", value "b=c" and true. Without '=', the whole trimmed, upper-cased text becomes the name,
  /// the value is empty and the result is false.
  /// </summary>
  public bool name_value_b( ii_zz_l name_ni, ii_zz_l value_ni, string s_si ) {
    int from_i;
    if ( ( from_i = z_p.index2c_i( s_si, '=' ) ) == -1 ) {
      name_ni.s = "#" + z_p.upper_s( z_p.trim_s( s_si ) );
      value_ni.s = "";
      return false;
    }
    name_ni.s = "#" + z_p.upper_s( z_p.trim_s( z_p.substring3_s( s_si, 0, from_i ) ) );
    value_ni.s = z_p.trim_s( z_p.substring2_s( s_si, from_i + 1 ) );
    return true;
  }

  /// <summary>
  /// The success flag is dropped. On failure the result still holds the text, with any unresolved
  /// ?name? placeholders left as they were.
  /// </summary>
  public string edit_s( string s_si ) {
    ii_zz_l s = new ii_zz_l();
    edit_b( s, s_si );
    return s.s;
  }

  /// <summary>
  /// Replaces each ?name? placeholder with the value from program_p.get_data_b. A quote counter
  /// tracks whether the scan is inside single quotes; values inside quotes go through sql_string_s,
  /// so "X='?A?'" with A = "O'K" gives "X='O''K'". Only the first error message is kept and copied
  /// to z_p.err_s when the method returns false.
  /// </summary>
  public bool edit_b( ii_zz_l s_ni, string s_si ) {
    bool ret = true;
    int start_i = 0;
    int i;
    int sw_sq_i = 0;
    string name_s = "";
    string message_s = "";
    ii_zz_l data_n = new ii_zz_l();
    ii_zz_l type1_n = new ii_zz_l();
    s_ni.s = "";
    for ( i = 0; z_p.length( s_si ) > i; i++ ) {
      if ( z_p.at_s_c( s_si, i ) == '\'' ) {
        if ( sw_sq_i == 0 )
          sw_sq_i = 1;
        else
          sw_sq_i = 0;
      } else if ( z_p.at_s_c( s_si, i ) == '?' ) {
        s_ni.s += z_p.substring3_s( s_si, start_i, i - start_i );
        start_i = i;
        // A '?' with no closing partner stops the scan. start_i still points at it, so the code
        // after the loop appends the rest of the text unchanged.
        if ( ( i = z_p.index3c_i( s_si, '?', start_i + 1 ) ) == -1 ) {
          if ( z_p.e2s_b( message_s, "" ) )
            message_s = "? not Even";
          ret = false;
          break;
        }
        name_s = z_p.substring3_s( s_si, start_i + 1, i - start_i - 1 );
        // An empty or unknown name marks failure but keeps the placeholder text, and scanning goes
        // on, so every other placeholder is still substituted.
        if ( z_p.e2s_b( name_s, "" ) || !program_p.get_data_b( data_n, type1_n, name_s ) ) {
          if ( z_p.e2s_b( message_s, "" ) ) {
            if ( z_p.e2s_b( name_s, "" ) )
              message_s = "data name is space";
            else
              message_s = z_p.err_s;
          }
          ret = false;
          s_ni.s += z_p.substring3_s( s_si, start_i, i - start_i + 1 );
        } else {
          // An empty value for a '+' or '-' type becomes "0", so the SQL keeps a number in that
          // spot.
          if ( z_p.e2s_b( data_n.s, "" ) && z_p.e3c_b( type1_n.c, '+', '-' ) )
            data_n.s = "0";
          // An empty value that sits directly between two quotes becomes one space, so "''" comes
          // out as "' '".
          if ( z_p.e2s_b( data_n.s, "" ) && 0 < z_p.length( s_ni.s ) && z_p.at_s_c( s_ni.s, z_p.length( s_ni.s ) - 1 ) == '\'' && i + 1 < z_p.length( s_si ) && z_p.at_s_c( s_si, i + 1 ) == '\'' )
            data_n.s = " ";
          s_ni.s += ( sw_sq_i != 1 ? data_n.s : sql_string_s( data_n.s ) );
        }
        // Scanning continues after the closing '?'; the loop stops once that position is past the
        // end of the text.
        start_i = i + 1;
        if ( start_i >= z_p.length( s_si ) )
          break;
      }
    }
    if ( start_i < z_p.length( s_si ) )
      s_ni.s += z_p.substring2_s( s_si, start_i );
    if ( ret == false )
      z_p.err_s = message_s;
    return ret;
  }

  /// <summary>
  /// Returns false only when an existing entry already holds data_si, so callers can tell whether
  /// anything changed. After an append, get_name_data_n remains null from the failed lookup, not
  /// the new entry.
  /// </summary>
  public bool set_name_data_b( System.Collections.ArrayList da_ai, string name_si, string data_si ) {
    if ( get_name_b( da_ai, name_si ) ) {
      if ( z_p.e2s_b( data_si, get_name_data_n.data_s ) )
        return false;
      get_name_data_n.data_s = data_si;
      return true;
    }
    z_p.add_da( da_ai, new ii_data_l( name_si, data_si, "", z_p ) );
    return true;
  }

  public bool get_name_add_b( System.Collections.ArrayList da_ai, string name_si ) {
    return get_name3_b( da_ai, name_si, 1 );
  }

  public bool get_name_b( System.Collections.ArrayList da_ai, string name_si ) {
    return get_name3_b( da_ai, name_si, 0 );
  }

  /// <summary>
  /// A linear search where the first exact name match wins. sw_ii 1 appends an entry with empty
  /// data on a miss and selects it; sw_ii 0 selects null.
  /// </summary>
  private bool get_name3_b( System.Collections.ArrayList da_ai, string name_si, int sw_ii ) {
    for ( int i = 0; z_p.count_da_i( da_ai ) > i; i++ ) {
      if ( z_p.e2s_b( name_si, z_p.at_da( da_ai, i ).name_s ) ) {
        get_name_data_n = z_p.at_da( da_ai, i );
        return true;
      }
    }
    if ( sw_ii == 1 ) {
      z_p.add_da( da_ai, get_name_data_n = new ii_data_l( name_si, "", "", z_p ) );
      return true;
    }
    get_name_data_n = null;
    return false;
  }

  /// <summary>
  /// Any non-zero status from select_etc counts as failure, both here and in init_fix_b.
  /// </summary>
  public bool init_sw_b() {
    if ( sql_n.select_etc( z_p.da_sw_a, "%" ) != 0)
      return false;
    return true;
  }

  public bool init_fix_b() {
    if ( sql_n.select_etc( z_p.da_fix_a, "@" ) != 0 )
      return false;
    return true;
  }

  /// <summary>
  /// Looks up the menu row for z_p.job_s, whose characters are split 4+2+2+2 into SYSTEM_MENU0 to
  /// SYSTEM_MENU3. The position of each selected column matters: 0 to 4 are the copy columns, 5 is
  /// the permission, 6 the part, 7 the security, 8 the kind and 9 the menu name. In test mode, rows
  /// marked TEST and REAL are matched as well as blank ones.
  /// </summary>
  public bool job_program_b() {
    z_p.sql_program_s = "";
    string seq_s = "";
    // For db_c 'D', SYSTEM_PERMISSION is cast to VARCHAR(4).
    string s = "SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3," + 
                "SYSTEM_COPY4,SYSTEM_COPY5" + z_p.DUMMY_S + "," + z_p.DUMMY_S + ( z_p.db_c != 'D' ? "" : "CAST(" ) + z_p.DUMMY_S + "SYSTEM_PERMISSION" +
                 z_p.DUMMY_S + ( z_p.db_c != 'D' ? "" : " AS VARCHAR(4))" ) + z_p.DUMMY_S + ",SYSTEM_PART,SYSTEM_SECURITY,"+
                "SYSTEM_PROGRAM_KIND,SYSTEM_MENU" + z_p.DUMMY_S +
                " FROM " + sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE" +
                " WHERE SYSTEM_LANG=" + sql_char_s( z_p.lang_s ) +
                " AND SYSTEM_MENU0='" + z_p.substring3_s( z_p.job_s, 0, 4 ) + "'" +
                " AND SYSTEM_MENU1='" + z_p.substring3_s( z_p.job_s, 4, 2 ) + "'" +
                " AND SYSTEM_MENU2='" + z_p.substring3_s( z_p.job_s, 6, 2 ) + "'" +
                " AND SYSTEM_MENU3='" + z_p.substring3_s( z_p.job_s, 8, 2 ) + "'"  +
                z_p.DUMMY_S + " AND SYSTEM_TEST IN(" + "' '" + z_p.DUMMY_S +
                ( !z_p.e2s_b( z_p.test_s, "TEST" ) ? "" : ",'TEST','REAL'" ) +
                z_p.DUMMY_S + ") AND Z_CANCEL=' '";
    if ( sql_n.sql_dbo_zzzz1( s ) != 0 )
      return false;
    if ( z_p.db_record_cnt == 0 ) {
      z_p.err_s = "not found menu (" + z_p.job_s + ")";
      return false;
    }
    // The permission also seeds program_p.job_permission_default_s, so program_p must already be
    // set.
    z_p.menu_permission_s = program_p.job_permission_default_s = z_p.at_s( sql_n.s_sql_a, 5 );
    z_p.part_s = z_p.at_s( sql_n.s_sql_a, 6 );
    z_p.menu_security_s = z_p.at_s( sql_n.s_sql_a, 7 );
    z_p.menu_kind_s = z_p.at_s( sql_n.s_sql_a, 8 );
    // inp_out_s is "INP" only when the kind is exactly "INPUT"; any other kind gives "OUT".
    z_p.inp_out_s = z_p.e2s_b( z_p.menu_kind_s, "INPUT" ) == false ? "OUT" : "INP";
    z_p.job_name_s = z_p.at_s( sql_n.s_sql_a, 9 );
    z_p.add_s( z_p.s_program_name_a, z_p.job_s );
    int i = 0;
    // While the second copy column holds "ZZZZZZZZZZ", the row only points elsewhere: its first
    // copy column names another job, that job's row replaces s_sql_a, and the name is added to
    // s_program_name_a. The count check runs after each fetch, so five jumps are allowed and a
    // sixth fails, which also stops a loop of menus that point back to each other.
    while ( z_p.e2s_b( z_p.at_s( sql_n.s_sql_a, 1 ), "ZZZZZZZZZZ" ) ) { // copy only menu
      string name0_s = z_p.trim_s( z_p.at_s( sql_n.s_sql_a, 0 ) );
      z_p.add_s( z_p.s_program_name_a, name0_s );
      s = "SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5" +
       z_p.DUMMY_S + "," + z_p.DUMMY_S + ( z_p.db_c != 'D' ? "" : " CAST(" ) + z_p.DUMMY_S + "SYSTEM_PERMISSION" + z_p.DUMMY_S +
       ( z_p.db_c != 'D' ? "" : " AS VARCHAR(4))" ) + z_p.DUMMY_S +
       ",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU" + z_p.DUMMY_S +
       " FROM " + sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE" + " WHERE SYSTEM_LANG=" + sql_char_s( z_p.lang_s ) +
       " AND SYSTEM_MENU0='" + z_p.substring3_s( name0_s, 0, 4 ) + "'" +
       " AND SYSTEM_MENU1='" + z_p.substring3_s( name0_s, 4, 2 ) + "'" +
       " AND SYSTEM_MENU2='" + z_p.substring3_s( name0_s, 6, 2 ) + "'" +
       " AND SYSTEM_MENU3='" + z_p.substring3_s( name0_s, 8, 2 ) + "'" +
       z_p.DUMMY_S + " AND SYSTEM_TEST IN(" + "' '" + ( !z_p.e2s_b( z_p.test_s, "TEST" ) ? "" : ",'TEST','REAL'" ) + ") AND Z_CANCEL=' '";
      if ( sql_n.sql_dbo_zzzz1( s ) != 0 )
        return false;
      if ( z_p.db_record_cnt == 0 ) {
        z_p.err_s = "not found copy menu (" + name0_s + "(" + z_p.job_s + "))";
        return false;
      }
      if ( 5 <= i ) {
        z_p.err_s = "over (5) menu 'ZZZZZZZZZZ'(" + name0_s + "(" + z_p.job_s + "))";
        return false;
      }
      i++;
    }
    // The five copy columns of the final row are added even when blank; the next loop skips the
    // blank ones.
    for ( i = 0; i < 5; i++ )
      z_p.add_s( z_p.s_program_name_a, z_p.trim_s( z_p.at_s( sql_n.s_sql_a, i ) ) );
    // Builds a UNION with one SELECT for each non-blank name. Each SELECT is tagged with the
    // name's position, so ORDER BY 1,2 groups rows by that tag and then by SYSTEM_SEQ. Programs
    // whose names start with '*' are excluded.
    for ( i = 0; i < z_p.count_s_i( z_p.s_program_name_a ); i++ ) {
      if ( !z_p.e2s_b( z_p.at_s( z_p.s_program_name_a, i ), "" ) ) {
        z_p.sql_program_s = z_p.sql_program_s + seq_s +
                          "SELECT '" + i + "',SYSTEM_SEQ,SYSTEM_PROGRAM FROM " + sql_n.m_real_dbo_zzzzzz_s () + "_I_PROGRAM_TABLE WHERE SYSTEM_JOB='" +
                          z_p.at_s( z_p.s_program_name_a, i ) + "' AND Z_CANCEL=' ' AND SYSTEM_PROGRAM NOT LIKE '*%'";
        seq_s = " UNION ";
      }
    }
    z_p.sql_program_s = z_p.sql_program_s + " ORDER BY 1,2";
    return true;
  }

  public void error_log_v( string msg_si ) {
    // Tracing always happens, with line breaks turned into spaces. The table insert happens only
    // when test_s is "REAL".
    trace_v( 0, z_p.replace_c_s( z_p.replace_c_s( msg_si, '\r', ' ' ), '\n', ' ' ) );
    if ( !z_p.e2s_b( z_p.test_s, "REAL" ) )
      return;
    int s_i = 0;
    ii_zz_l i_n = new ii_zz_l();
    // Adds up form_length for each character and stops before the total would pass 49998. The loop
    // index then gives the length of the prefix that is stored.
    for ( i_n.i = 0; i_n.i < z_p.length( msg_si ); i_n.i++ ) {
      if ( 49998 < s_i + z_p.form_length( i_n, z_p.at_s_c( msg_si, i_n.i ) ) )
        break;
      s_i = s_i + z_p.form_length( i_n, z_p.at_s_c( msg_si, i_n.i ) );
    }
    // The insert's status is ignored, so a failed error-log write is not reported.
    sql_n.sql_dbo_zzzz1( "INSERT INTO " + sql_n.m_real_dbo_zzzzzz_s() + "_I_ERROR_TABLE(" + z_insert_name_s() +
    ",SYSTEM_TIME,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_ERROR) VALUES(" + z_insert_value_s() + "," +
         db_n.now17_s + "," + sql_char_s( z_p.job_s ) + "," + sql_char_s( z_p.computer_s ) + "," + sql_nchar_s( z_p.substring3_s( msg_si, 0, i_n.i ) ) + ")" );
  }

  /// <summary>
  /// Reads one line from the named file in the bin path. It must have exactly 11 tab-separated
  /// fields: fields 0 to 6 are trimmed settings, field 3 goes through set_db_soft_v, fields 7 to 9
  /// are stored untrimmed, and field 10 must pass pwd32check_b. Fields are stored before that
  /// check, so they stay set even when it fails.
  /// </summary>
  public bool option_b ( string s2_si ) {
    ii_read_l r_n = new ii_read_l( z_p );
    z_p.exe_option_s = z_p.exe_param_s + " " + s2_si;
    if ( !r_n.open_b( z_p.get_bin_path_s() + s2_si, "" ) )
      return false;
    // Failures to open or read return false without setting err_s here; only a wrong field count
    // or a failed check sets it, at the end.
    if ( r_n.read() != 0 ) {
      r_n.read_close_v();
      return false;
    }
    r_n.read_close_v();
    string[] ss = z_p.split_sx( r_n.read_data_s, '\t' );
    if ( z_p.count_sx_i( ss ) == 11 ) {
      z_p.lang_system_s = z_p.trim_s( ss[0] );
      z_p.server_name_s = z_p.trim_s( ss[1] );
      z_p.system_s      = z_p.trim_s( ss[2] );
      set_db_soft_v( z_p.trim_s( ss[3] ) );
      z_p.setup_s   = z_p.trim_s( ss[4] );
      z_p.instance_s = z_p.trim_s( ss[5] );
      z_p.system_name_s = z_p.trim_s( ss[6] );
      z_p.password_real_s = ss[7];
      z_p.password_test_s = ss[8];
      z_p.password_link_s = ss[9];
      if ( z_p.password_n.pwd32check_b( ss[10] ) )
        return true;
    }
    z_p.err_s = z_p.get_bin_path_s() + s2_si + " Error";
    return false;
  }

  public void java_exe_name_v() {
  }

  /// <summary>
  /// When os_c is 'U', mono is started with the executable as its first argument. The arguments
  /// follow in a fixed order: language, exe_option_s, s1_si, test_si, then the person arguments,
  /// then s2_si. The person arguments appear only when person_security_s is non-empty; their pass
  /// value is pass_menu_s applied to six characters from offset 8 of the current date-time string,
  /// with s1_si appended.
  /// </summary>
  public int process_i( string s1_si, string s2_si, string test_si ) {
    return z_p.process( z_p.os_c != 'U' ? z_p.exe_name_s : "mono",
                        ( z_p.os_c != 'U' ? "" : z_p.exe_name_s + " " ) + z_p.lang_s + " " + z_p.exe_option_s + " " + s1_si + " " + test_si + " " +
                        z_p.DUMMY_S + ( !z_p.e2s_b( z_p.person_security_s, "" ) ? "ZZZZZZ_ARG_PERSON=" + z_p.arg_set_s( z_p.person_s ) + " ZZZZZZ_ARG_PERMISSION=" + z_p.arg_set_s( z_p.person_permission_s )+ " ZZZZZZ_ARG_PERSON_NAME=" + z_p.arg_set_s( z_p.person_name_s ) + " ZZZZZZ_ARG_SECURITY=" + z_p.person_security_s + " ZZZZZZ_ARG_PASS=" + z_p.arg_set_s( pass_menu_s( z_p.person_security_s, z_p.substring3_s( z_p.date_time_s( z_p.date_time_now_s(), 0 ), 8, 6 ) ) + s1_si ) + " " : "" ) + s2_si, false );
  }

  /// <summary>
  /// Nests two pwd15_s calls, so the result depends on person_permission_s, setup_s, computer_s,
  /// system_s, person_s, pass_date_s and i2_s.
  /// </summary>
  public string pass_menu_s( string i1_s, string i2_s ) {
    return z_p.password_n.pwd15_s( z_p.person_permission_s + i1_s, z_p.setup_s,
                                   z_p.password_n.pwd15_s( z_p.computer_s, z_p.system_s, z_p.person_s + pass_date_s + i2_s ) );
  }

  public void set_db_soft_v( string db_soft_si ) {
    z_p.db_soft_s = db_soft_si;
    // An empty db_soft_s gives 'M', names starting with MYSQL or MRDB give 'L', names starting
    // with SYMF give 'F', and any other name gives its first character; "P90", for example, gives
    // 'P'.
    z_p.db_c =  z_p.length(z_p.db_soft_s) != 0 ?
                ( !z_p.starts_with_b( z_p.db_soft_s, "MYSQL" ) && !z_p.starts_with_b( z_p.db_soft_s, "MRDB" ) ?
                  ( !z_p.starts_with_b( z_p.db_soft_s, "SYMF" ) ? z_p.at_s_c(z_p.db_soft_s, 0) : 'F' ) : 'L' ) : 'M';
    set_db_v();
  }

  public void set_db_v() {
    db_n.set_b( z_p.db_c, z_p.system_s, z_p.db_soft_s );
    // After db_n is reconfigured, sql_n is closed with z_p.COMMIT.
    sql_n.sql_close_v( z_p.COMMIT, 0 );
  }

  public string sql_nchar_s( string s_si ) {
    return db_n.n_s + sql_char_s( s_si ); 
  }

  public string sql_string_s( string s_si ) {
    // Single quotes are always doubled. Backslashes are doubled too when db_soft_s is "P90",
    // starts with "P8", or db_c is 'L'. Example: a'b\c gives a''b\c, or a''b\\c for those cases.
    return ( !z_p.e2s_b( z_p.db_soft_s, "P90" ) && !z_p.starts_with_b( z_p.db_soft_s, "P8" ) && z_p.db_c != 'L' ) ?
            z_p.replace_s_s( s_si, "'", "''" ) : z_p.replace_s_s( z_p.replace_s_s( s_si, "'", "''" ), "\\", "\\\\");
  }

  /// <summary>
  /// Without a LIKE pattern, types "+", "-" and "F" are written without quotes. A value made only
  /// of 0, +, - and . becomes "0", so "-00.0" gives 0 while "+012" stays as it is. Type "E" is
  /// reformatted by date_time_edit_s and quoted even when a pattern is given. Empty text without a
  /// pattern becomes " ", and all other text is escaped.
  /// </summary>
  public string sql_data_s( ii_data_l data_ni, string s_si ) {
    int i = 0;
    string mark_s = "'";
    string s = data_ni.data_s;
    if ( z_p.e2s_b( s_si, "" ) && z_p.e4s_b( data_ni.type1_s, "+", "-", "F" ) ) {
      mark_s = "";
      if ( z_p.e2s_b( data_ni.data_s, "" ) )
        s = "0";
      i = 0;
      while ( i < z_p.length( s ) &&
              ( z_p.at_s_c( s, i ) == '0' || z_p.at_s_c( s, i ) == '+' ||
                z_p.at_s_c( s, i ) == '-'     || z_p.at_s_c( s, i ) == '.' ) )
        i++;
      if ( i == z_p.length( s ) )
        s = "0";
    } else if ( z_p.e2s_b( data_ni.type1_s, "E" ) ) {
      s = z_p.date_time_edit_s( s, 2 );
      mark_s = "'";
    } else if ( z_p.e2s_b( s_si, "" ) && z_p.e2s_b( data_ni.data_s, "" ) )
      s = " ";
    else {
      s = sql_string_s( s );
    }
    // Patterns "I" and "E" put % in front and "L" and "I" put % after, so "I" matches anywhere.
    // The n_s prefix is added only to a quoted value whose type sql_nchar_s accepts.
    return ( z_p.e2s_b( mark_s, "'" ) && !z_p.e2s_b( sql_nchar_s( data_ni ), "" ) ? db_n.n_s : "" ) + mark_s + ( !z_p.e3s_b( s_si, "I", "E" ) ? "" : "%" ) + s + ( !z_p.e3s_b( s_si, "L", "I" ) ? "" : "%" ) + mark_s;
  }

  public string sql_nchar_s( ii_data_l data_ni ) {
    // Gives db_n.n_s when the first character of type1_s is in TYPE1_NCHAR_S or type2_c is in
    // TYPE2_NCHAR_S, and "" otherwise.
    return z_p.index2c_i( z_p.TYPE1_NCHAR_S, z_p.at_s_c( data_ni.type1_s, 0 ) ) != -1 ||
           z_p.index2c_i( z_p.TYPE2_NCHAR_S, data_ni.type2_c ) != -1 ? db_n.n_s : "";
  }

  public string sql_permission_s() {
    // Any exception raised while reading the field, such as a NullReferenceException when
    // program_p is null, leads to "ZZZZ".
    try {
      return program_p.job_permission_s;
    }
    catch ( Exception ) {
    }
    return "ZZZZ";
  }

  public void trace_v( int sw_ii, string s_si ) {
    // Nothing is written when sw_cgi is non-zero. sw_trace_s "1" writes every message, and "0"
    // writes only calls made with sw_ii 1.
    if ( z_p.sw_cgi == 0 ) {
      if ( z_p.e2s_b( z_p.sw_trace_s, "1" ) || ( z_p.e2s_b( z_p.sw_trace_s, "0" ) && sw_ii == 1 ) ) {
        z_p.write_b( z_p.get_tmp_path_s( z_p.dir_s ) + z_p.trace_file_s,
                    z_p.trace_add_s, "UTF-8,W", s_si );
        // The first write uses whatever mode trace_add_s held before; after it the mode is "ADD"
        // for later writes.
        z_p.trace_add_s = "ADD";
      }
    }
  }

  /// <summary>
  /// Counts uses for each month, job, computer and person. Returns 0 when skipped or done and 5 on
  /// any SQL failure. An empty person is stored as "?".
  /// </summary>
  public int use_job( int sw_ii ) {
    string w_s;
    string t_s = sql_n.m_real_dbo_zzzzzz_s() + "_I_USE_TABLE";
    if ( sw_ii == 0 && sw_use_job == 0 )
      return 0;
    sw_use_job = 0;
    if ( z_p.e2s_b( z_p.test_s, "TEST" ) )
      return 0;
    w_s = " WHERE SYSTEM_YEAR_MONTH=" + db_n.sql_yyyymm_s + " AND SYSTEM_JOB=" + sql_char_s( z_p.job_s )  +
          " AND SYSTEM_COMPUTER=" + sql_char_s( z_p.computer_s ) + " AND SYSTEM_PERSON=" + sql_char_s( !z_p.e2s_b( z_p.person_s, "" ) ? z_p.person_s : "?" );
    // Inserts a row with a count of 0 only when none exists yet; for db_c 'L' the NOT EXISTS guard
    // is left out. The '*' in from_dual_s is replaced by system_s plus the first character of
    // real_test_s.
    if ( sql_n.sql_dbo_zzzz1( "INSERT INTO  " + t_s + "(Z_ADD,SYSTEM_YEAR_MONTH,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_PERSON,SYSTEM_USE)" +
                              "SELECT " + db_n.now17_s + "," + db_n.sql_yyyymm_s + "," + sql_char_s( z_p.job_s ) + "," +
                              sql_char_s( z_p.computer_s ) + "," +
                              sql_char_s( !z_p.e2s_b( z_p.person_s, "" ) ? z_p.person_s : "?" ) + ",0 " +
                               z_p.replace_s_s( db_n.from_dual_s, "*", z_p.system_s + z_p.substring3_s( z_p.real_test_s, 0, 1 ) ) +
                               ( z_p.db_c != 'L' ? " WHERE NOT EXISTS(" + "SELECT SYSTEM_YEAR_MONTH FROM " + t_s + w_s + ")" : "" ) ) != 0 )
      return 5;
    // The update runs after the insert so that a new row ends at 1; it also clears Z_CANCEL.
    if ( sql_n.sql_dbo_zzzz1( "UPDATE " + t_s + " SET SYSTEM_USE=SYSTEM_USE+1,Z_CANCEL=' '" + w_s ) != 0 )
      return 5;
    return 0;
  }

  public string z_create_s() {
 	// Z_CANCEL, Z_CHANGE and Z_ADD are CHAR(17), each with a CHAR(8) _PERSON column, followed by
 	// Z_LAST_COMPUTER CHAR(15) and Z_LAST_JOB CHAR(10), all defaulting to a space and NOT NULL.
 	return z_create_s( "CANCEL" ) + "," + z_create_s( "CHANGE" ) + "," +
     z_create_s( "ADD" ) + ",Z_LAST_COMPUTER" + z_char_s( "15" ) + ",Z_LAST_JOB" + z_char_s( "10" );
  }

  private string z_char_s( string s_si ) {
    return " CHAR(" + s_si + ") DEFAULT ' ' NOT NULL";
  }

  public string z_insert_name_s() {
 	// The names must stay in the same order as the values from z_insert_value_s: time, person,
 	// computer, job.
 	return z_z_s( "ADD", "" ) + "," + z_last_s( "" );
  }

  public string z_insert_value_s() {
    return db_n.now17_s + "," + sql_char_s( z_p.person_s ) + "," + sql_char_s( z_p.computer_s ) + "," + sql_char_s( z_p.job_s );
  }

  /// <summary>
  /// "ADD_CHANGE1" gives only the column names, "ADD_CHANGE2" only the values, and any other
  /// "ADD_CHANGE..." gives name=value pairs. The CASE keeps the add stamps and sets the change
  /// stamps to now when the existing row's Z_CANCEL is blank; otherwise it sets fresh add stamps
  /// and keeps the old change stamps. Any other s_si, such as "CHANGE", gives Z_CHANGE=now and
  /// Z_CHANGE_PERSON=person, and "ADD" also blanks Z_CHANGE and Z_CANCEL. The last-computer and
  /// last-job pairs follow in every mode.
  /// </summary>
  public string z_update_s( string s_si, string head_si, string out_alias_si ) {
    int n_i = 0;
    string op_s = "=";
    if ( z_p.e2s_b( s_si, "ADD_CHANGE1" ) ) {
      n_i = 1;
      op_s = "";
    } else if ( z_p.e2s_b( s_si, "ADD_CHANGE2" ) ) {
      n_i = 2;
      op_s = "";
    } else if ( z_p.starts_with_b( s_si, "ADD_CHANGE" ) )
      n_i = 3;
    return ( n_i != 0 ? ( n_i != 2 ? out_alias_si + "Z_ADD" : "" ) + op_s +
             ( n_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + head_si + "Z_ADD ELSE " + db_n.now17_s + " END" : "" ) + "," +
             ( n_i != 2 ? out_alias_si + "Z_ADD_PERSON" : "" ) + op_s +
             ( n_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + head_si + "Z_ADD_PERSON ELSE " + sql_char_s( z_p.person_s ) + " END" : "" ) + "," +
             ( n_i != 2 ? out_alias_si + "Z_CHANGE" : "" ) + op_s +
             ( n_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + db_n.now17_s + " ELSE " + head_si + "Z_CHANGE END" : "" ) + "," +
             ( n_i != 2 ? out_alias_si + "Z_CHANGE_PERSON" : "" ) + op_s +
             ( n_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + sql_char_s( z_p.person_s ) + " ELSE " + head_si + "Z_CHANGE_PERSON END" : "" ) + "," +
             ( n_i != 2 ? out_alias_si + "Z_CANCEL" : "" ) + op_s + ( n_i != 1 ? "CAST(' ' AS CHAR(17))" : "" )
             :
             (
                  out_alias_si + "Z_" + s_si + "=" + db_n.now17_s + "," + 
                  out_alias_si + "Z_" + s_si + "_PERSON=" + sql_char_s( z_p.person_s )
             + ( !z_p.e2s_b( s_si, "ADD" ) ? "" : "," + out_alias_si + "Z_CHANGE=CAST(' ' AS CHAR(17)),"+out_alias_si+ "Z_CANCEL=CAST(' ' AS CHAR(17))") ) )
      + "," + ( n_i != 2 ? out_alias_si + "Z_LAST_COMPUTER" : "" ) + op_s + ( n_i != 1 ? sql_char_s( z_p.computer_s ) : "" ) +
              "," + ( n_i != 2 ? out_alias_si + "Z_LAST_JOB" : "" ) + op_s + ( n_i != 1 ? sql_char_s( z_p.job_s ) : "" );
  }

  private string z_last_s( string sep_si ) {
 	return sep_si + "Z_LAST_COMPUTER" + sep_si +
     "," + sep_si + "Z_LAST_JOB" + sep_si;
  }

  private string z_z_s( string s_si, string sep_si ) {
 	return sep_si + "Z_" + s_si + sep_si + "," + sep_si + "Z_" + s_si + "_PERSON" + sep_si;
  }

  public string z_all_name_s( string sep_si ) {
  	// Wraps each of the eight audit names in sep_si, in the order CANCEL, CHANGE, ADD, last
  	// computer, last job; with a double quote as sep_si, the list starts "Z_CANCEL".
  	return z_z_s( "CANCEL", sep_si ) + "," + z_z_s( "CHANGE", sep_si ) + "," +
  		z_z_s( "ADD", sep_si ) + "," + z_last_s( sep_si );
  }

  private string z_create_s( string s_si ) {
    return "Z_" + s_si + " " + z_char_s( "17" ) + ",Z_" + s_si + "_PERSON" +  z_char_s( "8" );
  }

  public string sql_char_s( string s_si ) {
    // Empty input gives "' '", and "O'K" gives "'O''K'".
    return "'" + ( !z_p.e2s_b( s_si, "" ) ? sql_string_s( s_si ) : " " ) + "'";
  }

  public string space_cut_s( string s_i ) {
    int i = 0;
    // Cuts at the first space: "AB CD" gives "AB", and text without a space is returned whole.
    if ( ( i = z_p.index2c_i( s_i, ' ' ) ) != -1 )
      return z_p.substring3_s( s_i, 0, i );
    return s_i;
  }

  public string bat_param_s() {
    return ' ' + z_p.iv_s + ' ' + z_p.lang_system_s + ' ' + z_p.real_test_s + ' ' + z_p.system_s + ' ' + work_s() + ' ';
  }

  public string work_table_s() {
    return program_p._pmx_s( "_WX", z_p.real_test_s, z_p.inp_out_s, program_p.job_permission_s, program_p.job_part_s ) + work_s();
  }

  public string work_s() {
    // Example: permission "ABCD", inp_out_s "INP", job "J1", hh "10" and mm "05" give
    // "ABCD__ITJ11005".
    return program_p.job_permission_s + "__" + z_p.substring3_s( z_p.inp_out_s, 0, 1 ) + work_mt_s();
  }

  public string work_mt_s() {
    return "T" + z_p.job_s + z_p.hh_s + z_p.mm_s;
  }
  
  public string random_s( int i_i ) {
    if ( i_i < 1 ) {
      i_i = 1;
    }
    if (random_n == null) random_n = new Random();
    // Next(i_i) yields 0 to i_i-1, so adding 1 gives 1 to i_i; the return expression keeps the
    // result within that range.
    int random_i = random_n.Next( i_i ) + 1;
    return z_p.to_i_s( 1 <=random_i? i_i>=random_i? random_i:i_i: 1 );
  }
}
