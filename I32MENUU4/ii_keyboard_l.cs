/*
 * Edits one form field in place: it loads the field's stored value, lets typed characters and
 * navigation keys change it within a fixed display width, checks each character and the whole
 * value against the field's type codes, and writes the result back to data_p.data_s. Edits are
 * tried on the working list c_w_a and reach c_key_a, the list that is drawn, only through
 * key_from_w_v after check_length_b and, where used, check_change_type_all_b pass. The caret is
 * tracked twice: unicode is an index into c_key_a and form is the display width before it, with
 * form_old the width of the character under it. keyboard_v must run first to bind data_p and
 * type_s; key_press_v and key_down_v then drive editing and report whether input goes on, and
 * keyboard_ok_v ends it.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

/*keyboard入力ライブラリ*/
public class ii_keyboard_l {

  private ii_z_l z_p;
  private ii_z_mt_l z_mt_p;

  /*入力文字を解析して入力文字変数を作る*/
  public void
    auto_v(int sw_ii, string s_si){
    // Feeds s_si through key_press_v one character at a time, as if typed. With sw_ii 1 the field
    // is emptied first and the result is stored with keyboard_ok_v at the end; otherwise
    // characters go in at the current caret and input stays open.
    z_p.t_v(z_p.KE,"auto_v("+s_si);
    int i;
    char c;

    if(1==sw_ii){
      z_p.clear_c_v(c_w_a);
      key_from_w_v();
      unicode=form=form_length=form_old=0;
    }
    // For type "J" the string is converted with z_p.full_size_s before the characters are checked.
    if(z_p.e2s_b(type_s,"J"))s_si=z_p.full_size_s(s_si);
    for(i=0;i<z_p.length(s_si);i++){
      c=z_p.at_s_c(s_si,i);
      if('R'==data_p.type2_c){
        if(z_p.is_lower_b(c))c=z_p.to_upper_c(c);
        else if(z_p.is_upper_b(c))c=z_p.to_lower_c(c);
      }
      // Control characters below a space are passed as '?'. Any result other than 2 (finished,
      // rejected or held by a '/' mark) stops the loop, so characters after a full field are
      // dropped.
      if(2!=key_press_v(' '>c?'?':c))break;
    }
    // Resyncs c_w_a from c_key_a before drawing, because a rejected character can leave partial
    // edits in c_w_a.
    w_from_key_v();
    if(1==sw_ii){
      keyboard_ok_v();
      unicode=form=form_length=form_old=0;
    }
    display_v();
  }
  /*全角か半角か統一する*/
  private bool
    check_change_type_all_b(){
    // Needed only when type_s holds more than one type: each character of c_w_a is run through
    // check_key_s again with the type of its present position and written back in its converted
    // form, since an insert or delete moves characters to positions with other types. Returns
    // false at the first character its new position refuses; a one-character type_s always passes.
    z_p.t_v(z_p.KE,"check_change_type_all_b(");
    int i;
    ii_zz_l c=new ii_zz_l();

    if(1<z_p.length(type_s))
      for(i=0;i<z_p.count_c_i(c_w_a);i++){
        c.c=z_p.at_c(c_w_a,i);
        if(0!=check_key_s(c,get_type_s(i),i,data_p))return false;
        z_p.set_c_v(c_w_a,i,c.c);
      }
    return true;
  }
  /*文字数チェック 結果w_s,w_d使用*/
  private bool
    check_length_b(){
    // Checks the whole working text and leaves it in w_s (for numbers, the parsed value in w_d).
    // The display width may never exceed length0; types "-" and "+" also need a parsable decimal
    // whose digits fit length1 and length2; other types only limit the character count to length1.
    z_p.t_v(z_p.KE,"check_length_b(");
    w_s=z_p.to_ca_s(c_w_a);
    int i,ii,iii;

    if(data_p.length0<z_p.form_length(w_s)){
      z_p.t_v(z_p.KE,"check_length_b)1");
      return false;
    }else if(z_p.e3s_b(type_s,"-","+")){
      if(z_p.e2s_b(w_s,"")){
        z_p.t_v(z_p.KE,"check_length_b)2");
        return true;
      }
      // A trailing "." or "-" is a half-typed number; appending "0" lets it parse, so "12." is
      // checked as "12.0".
      if(z_p.ends_with_b(w_s,".")||z_p.ends_with_b(w_s,"-"))w_s+="0";
      w_d=z_p.to_decimal_d(w_s,'-',z_p.decimal_d(0),0);
      if(!z_p.return_b){
        z_p.t_v(z_p.KE,"check_length_b)3");
        return false;
      }
      // The digit counts below are taken from the text z_p.to_d_s makes of the parsed value, not
      // from the raw typing.
      w_s=z_p.to_d_s(w_d);
      i=z_p.index2c_i(w_s,'.');

      // A length2 of 0 puts no limit on the fraction here; for these types check_key_s already
      // refuses '.' when length2 is 0.
      if(0!=data_p.length2)
        if(-1!=i&&data_p.length2<z_p.length(w_s)-i-1){
          z_p.t_v(z_p.KE,"check_length_b)4");
          return false;
        }
      // ii counts integer digits without the sign. Example: length1 5 and length2 2 allow 3
      // integer digits, so "-123.45" passes (ii 3, 2 decimals) and "1234.5" fails (ii 4).
      if(-1==i)ii=z_p.length(w_s);else ii=i;
      if(z_p.starts_with_b(w_s,"-")){
        ii--;
        iii=1;
      }else iii=0;
      if(ii>data_p.length1-data_p.length2){
        // When length1 equals length2 no integer digit is allowed unless the integer part is just
        // "0", as in "0.25".
        if(0!=data_p.length1-data_p.length2){
          z_p.t_v(z_p.KE,"check_length_b)5");
          return false;
        }else if(!z_p.e2s_b(z_p.substring3_s(w_s,iii,ii),"0")){
          z_p.t_v(z_p.KE,"check_length_b)6");
          return false;
        }
      }
      z_p.t_v(z_p.KE,"check_length_b)7");
      return true;
    }else{
      // Other types count characters, not display width, against length1.
      if(z_p.length(w_s)>data_p.length1){
        z_p.t_v(z_p.KE,"check_length_b)8");
        return false;
      }
      z_p.t_v(z_p.KE,"check_length_b)9");
      return true;
    }
  }
  /*typeを一文字にする*/
  private char
    get_type_s(int i_ii){
    // Picks the type for position i_ii: its own character of type_s, or the last one once the text
    // is longer, so "N9" means N at position 0 and 9 at every later position.
    return i_ii<z_p.length(type_s)?
      z_p.at_s_c(type_s,i_ii):z_p.at_s_c(type_s,z_p.length(type_s)-1);
  }
  /*入力文字チェック type_ciが!は全文字可,戻値=0:OK,1:error*/
  public int
    check_key_s(ii_zz_l c_ni,char type_ci,int i_ii,ii_data_l data_ni){
    // Checks one character c_ni.c against type code type_ci at position i_ii and may rewrite it in
    // place (case change, upper-casing, or shifting between ASCII and its full-width form by
    // 65248, the distance from '!' to '！'). Returns 0 when accepted, 1 when refused. An accepted
    // character is also handed to the program's "INPUT" section when data_p.input_s is set, and
    // that section can still refuse it through sw_err.
    z_p.t_v(z_p.KE,"check_key_s(");
    // i stays 9, meaning refused, unless a rule sets it to 0; the while(true) is a block left by
    // break as soon as one rule decides.
    int i=9;

    while(true){
      // Type2 'R' swaps the case of every letter.
      if('R'==data_ni.type2_c)
        if(z_p.is_lower_b(c_ni.c))c_ni.c=z_p.to_upper_c(c_ni.c);
        else if(z_p.is_upper_b(c_ni.c))c_ni.c=z_p.to_lower_c(c_ni.c);
      if('X'==data_ni.type2_c&&z_p.e3c_b(c_ni.c,'{','}'))break;
      if('I'==data_ni.type2_c&&z_p.e5c_b(c_ni.c,'I','O','i','o'))break;
      if('!'==type_ci){
        i=0;
        break;
      }
      // Half-width characters: type "J" takes only printable ASCII, turned into its full-width
      // form; for other types they go on to the rules below.
      if(z_p.HALF_1==z_p.kind_code(c_ni.c)){
        if('J'==type_ci){
          if('!'<=c_ni.c&&'~'>=c_ni.c){
            c_ni.c=(char)(z_p.to_c_i(c_ni.c)+65248);
            i=0;
          }
          break;
        }
      }else if(z_p.KANA_3!=z_p.kind_code(c_ni.c)){
        if('J'==type_ci){
          i=0;
          break;
        }
        if(!z_p.e2s_b(z_p.lang_s,"EN")
        &&(z_p.find_char_b(type_ci,"*/")
        ||(z_p.FULL_2==z_p.kind_code(c_ni.c)
        &&z_p.find_char_b(type_ci,"N:")))){
          i=0;
          break;
        }
        if('！'<=c_ni.c&&'～'>=c_ni.c)c_ni.c=(char)(z_p.to_c_i(c_ni.c)-65248);
        else break;
      }else{
        // Kana is accepted only when type2 is 'K'.
        if('K'==data_ni.type2_c)i=0;
        break;
      }
      // ':' refuses space and the listed punctuation and takes every other character.
      if(':'==type_ci){
        if(z_p.find_char_b(c_ni.c," \\/:*?\"<>|'"))break;
        i=0;
        break;
      }
      // Digits are refused at position 0 for 'M' and 'N' and always for 'Z'; every other type
      // takes them.
      if(z_p.is_digit_b(c_ni.c)){
        if(0==i_ii&&z_p.find_char_b(type_ci,"MN"))break;
        if('Z'==type_ci)break;
        i=0;
        break;
      }
      // '9', 'D' and 'T' take nothing but digits.
      if(z_p.find_char_b(type_ci,"9DT"))break;
      // For "+" and "-" a decimal point needs length2 above 0; 'F' always takes it.
      if('.'==c_ni.c){
        if(z_p.find_char_b(type_ci,"+-")){
          if(0!=data_ni.length2)i=0;
          break;
        }
        if('F'==type_ci){
          i=0;
          break;
        }
      }
      // A minus sign is allowed for type "-" only at position 0, never for "+", and anywhere for
      // 'F'.
      if('-'==c_ni.c){
        if('-'==type_ci){
          if(0==i_ii)i=0;
          break;
        }
        if('+'==type_ci)break;
        if('F'==type_ci){
          i=0;
          break;
        }
      }
      // 'F' also takes 'E', 'e' and '+' for exponent notation.
      if('E'==z_p.to_upper_c(c_ni.c)||'+'==c_ni.c){
        if('F'==type_ci){
          i=0;
          break;
        }
      }
      // Every other character is refused for the numeric types.
      if(z_p.find_char_b(type_ci,"+-F"))break;
      // Lower-case letters are kept as typed for type2 'L', 'R' or '#'; otherwise the types in the
      // listed set take letters upper-cased, and all other types refuse letters.
      if(z_p.is_letter_b(c_ni.c)){
        if(z_p.is_lower_b(c_ni.c)){
          if(z_p.find_char_b(type_ci,"!")
          ||z_p.e4c_b(data_ni.type2_c,'L','R','#')){
            i=0;
            break;
          }
        }
        if(z_p.find_char_b(type_ci," ABCHIMNSUVZ/*#")){
          i=0;
          c_ni.c=z_p.to_upper_c(c_ni.c);
        }
        break;
      }
      // From here the character is neither letter nor digit: 'A' and 'Z' refuse it, and ' ', 'S'
      // and 'U' refuse ] ` ~ { }.
      if(z_p.find_char_b(type_ci,"AZ"))break;
      if(z_p.find_char_b(type_ci," SU")
      &&z_p.find_char_b(c_ni.c,"]`~{}"))break;
      // 'M' and 'N' take only '_', and not at position 0; 'C' takes only '-'; 'B' takes only - .
      // space $ / + %.
      if(z_p.find_char_b(type_ci,"MN")){
        if('_'==c_ni.c&&0!=i_ii)i=0;
        break;
      }
      if('C'==type_ci){
        if('-'==c_ni.c)i=0;
        break;
      }
      if('B'==type_ci){
        if(z_p.find_char_b(c_ni.c,"-. $/+%"))i=0;
        break;
      }
      // 'I' refuses the same characters as ':', and 'U' and 'V' refuse a space; any case left over
      // is accepted.
      if('I'==type_ci
      &&z_p.find_char_b(c_ni.c," \\/:*?\"<>|'"))break;
      if(' '==c_ni.c&&z_p.find_char_b(type_ci,"UV"))break;
      i=0;
      break;
    }
    // With an INPUT handler set, the accepted character is exposed as z_p.input_c and the section
    // runs; if it leaves sw_err at SW_ERROR_5 the character counts as refused.
    if(0==i){
      if(!z_p.e2s_b(data_p.input_s,"")){
        z_p.input_c=c_ni.c;
        z_mt_p.program_p.section_n.section("INPUT",data_p,0);
        if(z_p.SW_ERROR_5==z_mt_p.sw_err){
          z_p.t_v(z_p.KE,"check_key_s)1");
          return 1;
        }
        z_p.t_v(z_p.KE,"check_key_s)2");
        return 0;
      }
      z_p.t_v(z_p.KE,"check_key_s)3");
      return 0;
    }
    // The refused character becomes the error text only when no error is already pending, so the
    // first cause is the one shown.
    if(z_p.SW_OFF_0==z_mt_p.sw_err){
      z_mt_p.sw_err=z_p.SW_ERROR_5;
      z_p.err_s=z_p.to_c_s(c_ni.c)+" *(input)*";
    }
    z_p.t_v(z_p.KE,"check_key_s)4");
    return 1;
  }
  /*キーボードが押されたとき*/
  public int
    key_down_v(Keys Keys_ni,bool shift_bi,bool control_bi){
    // Handles non-character keys. Returns 1 while the field stays in input and 0 once the value
    // has been stored with keyboard_ok_v. Editing keys set i to 1 only when the caret should leave
    // the field; every other key, such as Return or Tab, asks to leave.
    z_p.t_v(z_p.KE,"key_down_v(");
    int i,ii;
    Keys keys;

    // A message shown for the previous error is cleared on the next key.
    if(1==sw_err){
      z_mt_p.program_p.display_msg_v(1);
      sw_err=0;
    }
    // Any key other than Shift with Left, Right or End ends a selection, and the field is redrawn
    // to remove its highlight.
    if(!((Keys.Right==Keys_ni||Keys.Left==Keys_ni||Keys.End==Keys_ni)
    &&shift_bi))if(-1!=key_copy_start){
      display_v();
      key_copy_start=-1;
    }
    i=0;
    ii=0;
    keys=Keys_ni;
    if(z_p.e3k_b(keys,Keys.Back,Keys.Delete)){
      if(z_p.e2k_b(keys,Keys.Back))
        if(0!=unicode)
          if(control_bi){
            // Ctrl+Back at an 'M' or 'N' position deletes everything before the caret, but not
            // when the caret is on '_' or a digit, since that character would then be first, where
            // check_key_s refuses it for these types.
            if(z_p.find_char_b(get_type_s(unicode),"MN"))
              if('_'!=z_p.at_c(c_w_a,unicode)
              &&!z_p.is_digit_b(z_p.at_c(c_w_a,unicode))){
                w_from_key_v();
                z_p.remove_range_c_v(c_w_a,0,unicode);
                // The deletion is kept only if the shortened text passes both checks; the caret
                // then goes back to the start.
                if(check_length_b())if(check_change_type_all_b()){
                  key_from_w_v();
                  form_length=
                    z_p.form_length(z_p.to_ca_s(c_w_a));
                  unicode=form=0;
                  display_v();
                }
              }
          }else{
            // Plain Back steps the caret one character left (two units for a surrogate pair),
            // takes that character's width as form_old and sets ii so the Delete code below
            // removes it.
            unicode--;
            form-=z_p.form_length(z_p.at_c(c_key_a,unicode));
            if(z_p.is_surrogate_b(z_p.at_c(c_key_a,unicode))
            &&0<unicode)unicode--;
            form_old=z_p.form_length(z_p.at_c(c_key_a,unicode));
            ii=1;
          }
      // Nothing is removed when form_old is 0, that is, when the caret is past the last character.
      if((z_p.e2k_b(keys,Keys.Delete)||1==ii)
      &&0!=form_old){
        // For 'M' and 'N', deleting the first character is refused when the second is '_' or a
        // digit, for the same reason as with Ctrl+Back.
        if(!(z_p.find_char_b(get_type_s(unicode),"MN")
        &&(unicode==0&&z_p.count_c_i(c_w_a)>1
        &&('_'==z_p.at_c(c_w_a,1)||z_p.is_digit_b(z_p.at_c(c_w_a,1)))))){
          w_from_key_v();
          // Removes the character at the caret, both units of a surrogate pair, and any combining
          // marks after it; Ctrl+Delete instead removes everything from the caret to the end.
          if(!control_bi){
            if(z_p.is_surrogate_b(z_p.at_c(c_w_a,unicode)))
              z_p.remove_c_v(c_w_a,unicode);
            z_p.remove_c_v(c_w_a,unicode);
            while(true){
              if(unicode<z_p.count_c_i(c_w_a)
              &&z_p.UNION_0==z_p.kind_code(z_p.at_c(c_w_a,unicode)))
                z_p.remove_c_v(c_w_a,unicode);
              else break;
            }
            form_length-=form_old;
          }else{
            z_p.remove_range_c_v(c_w_a,
              unicode,z_p.count_c_i(c_w_a)-unicode);
            form_length=z_p.form_length(z_p.to_ca_s(c_w_a));
          }
          // The change reaches c_key_a and the screen only if both checks pass.
          if(check_length_b()&&check_change_type_all_b()){
            key_from_w_v();
            display_v();
          }
        }
      }
    }else if(z_p.e2k_b(keys,Keys.Left))
      if(0==unicode)i=1;
      else{
        // Left steps over a surrogate pair and any combining marks as one move; form loses the
        // width of the base character landed on. At position 0, Left leaves the field instead.
        unicode--;
        if(z_p.is_surrogate_b(z_p.at_c(c_key_a,unicode))
        &&0<unicode)unicode--;
        while(true){
          if(0<unicode
          &&z_p.UNION_0==z_p.kind_code(z_p.at_c(c_key_a,unicode)))
            unicode--;
          else break;
        }
        form-=z_p.form_length(z_p.at_c(c_key_a,unicode));
        if(shift_bi)key_copy_v(0);
      }
    else if(z_p.e2k_b(keys,Keys.Right))
      if(0==form_old||form+form_old>=data_p.length0){
        if(!shift_bi)i=1;
      }else{
        // Shift opens a selection at the current position if none is open.
        if(shift_bi)if(-1==key_copy_start){
          key_copy_start=unicode;
          key_copy_form=form;
        }
        if(z_p.is_surrogate_b(z_p.at_c(c_key_a,unicode)))unicode++;
        form+=form_old;
        unicode++;
        while(true){
          if(unicode<z_p.count_c_i(c_key_a)
          &&z_p.UNION_0==z_p.kind_code(z_p.at_c(c_key_a,unicode)))
            unicode++;
          else break;
        }
        if(shift_bi)key_copy_v(0);
      }
    else if(z_p.e2k_b(keys,Keys.Insert))sw_insert_b=!sw_insert_b;
    else if(z_p.e3k_b(keys,Keys.Next,Keys.Prior));
    else if(z_p.e2k_b(keys,Keys.Home))
      if(z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START"))i=1;
      else if(0!=z_p.count_c_i(c_key_a)&&0!=unicode)
        unicode=form=0;
      else;
    else if(z_p.e2k_b(keys,Keys.End)){
      // Home and End leave the field when the current kind is "START". End puts the caret after
      // the last character if width remains for it, else on the last character, and with Shift
      // selects through it.
      if(z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START"))i=1;
      else if(0!=z_p.count_c_i(c_key_a)){
        if(shift_bi)
          if(-1==key_copy_start){
            key_copy_start=unicode;
            key_copy_form=form;
        }
        unicode=z_p.count_c_i(c_key_a)-1;
        form=z_p.form_length(z_p.to_ca_s(c_key_a),unicode);
        if(form+z_p.form_length(z_p.at_c(c_key_a,unicode))<data_p.length0){
          form+=z_p.form_length(z_p.at_c(c_key_a,unicode));
          unicode++;
        }
        if(shift_bi)key_copy_v(1);
      }
    }else i=1;
    // The rest runs only when the caret leaves the field.
    if(1!=i)return 1;
    w_from_key_v();
    // Moving back (Left, Escape, Up, Shift+Tab) stores the text without the final checks. A date
    // shown month-first or day-first is first put back into YYYYMMDD: with "D" order the shown
    // DDMMYYYY becomes key[4..7] + key[2..3] + key[0..1].
    if(Keys.Left==Keys_ni||Keys.Escape==Keys_ni||Keys.Up==Keys_ni
    ||(Keys.Tab==Keys_ni&&shift_bi)){
      if(z_p.e4s_b(type_s,"D","T","E")&&!z_p.e2s_b(z_p.date_ymd_s,"Y")
      &&7<z_p.count_c_i(c_key_a)){
        z_p.set_c_v(c_w_a,0,z_p.at_c(c_key_a,4));
        z_p.set_c_v(c_w_a,1,z_p.at_c(c_key_a,5));
        z_p.set_c_v(c_w_a,2,z_p.at_c(c_key_a,6));
        z_p.set_c_v(c_w_a,3,z_p.at_c(c_key_a,7));
        if(z_p.e2s_b(z_p.date_ymd_s,"D")){
          z_p.set_c_v(c_w_a,4,z_p.at_c(c_key_a,2));
          z_p.set_c_v(c_w_a,5,z_p.at_c(c_key_a,3));
          z_p.set_c_v(c_w_a,6,z_p.at_c(c_key_a,0));
          z_p.set_c_v(c_w_a,7,z_p.at_c(c_key_a,1));
        }else{
          z_p.set_c_v(c_w_a,4,z_p.at_c(c_key_a,0));
          z_p.set_c_v(c_w_a,5,z_p.at_c(c_key_a,1));
          z_p.set_c_v(c_w_a,6,z_p.at_c(c_key_a,2));
          z_p.set_c_v(c_w_a,7,z_p.at_c(c_key_a,3));
      }}
      keyboard_ok_v();
      return 0;
    }
    // A '/' mark on the current item in a DATA, JUDGE or SET step blocks leaving by any key but
    // Return.
    if('/'==z_p.at_da(z_mt_p.program_p.da_now_ap,
      z_mt_p.program_p.now_cnt).mark2_c
    &&z_p.e4s_b(z_mt_p.program_p.now_kind_s,"DATA","JUDGE","SET")
    &&Keys_ni!=Keys.Return){
      z_p.beep_v();
      display_err();
      return 1;
    }
    // Leaving forward needs fin_check_b to pass; it may also rewrite c_w_a (zeros, date order),
    // and that form is what keyboard_ok_v stores.
    if(fin_check_b(c_w_a)){
      keyboard_ok_v();
      return 0;
    }
    z_p.beep_v();
    display_err();
    return 1;
  }
  /*入力を終わってデータに収める*/
  private void
    keyboard_ok_v(){
    // Ends input: stores the working text in data_p.data_s, redraws the caret cell in its off
    // colours and clears sw_keyboard.
    z_p.t_v(z_p.KE,"keyboard_ok_v(");
    data_p.data_s=z_p.to_ca_s(c_w_a);
    caret_v(0);
    z_mt_p.sw_keyboard=0;
    z_p.t_v(z_p.KE2,"z_mt_p.sw_keyboard=0;keyboard_ok_v()");
  }
  /*最終文字種類チェック*/
  private bool
    fin_check_b(ArrayList c_a_ai){
    // Final check when input ends; it edits c_a_ai in place, so the caller keeps the rewritten
    // value.
    z_p.t_v(z_p.KE,"fin_check_b(");
    int i,ii,len;
    string s="";

    len=z_p.length(z_p.to_ca_s(c_a_ai));
    // Numbers lose leading zeros of the integer part, keeping at least one digit, and trailing
    // fraction zeros and a bare point. Example: "-007.50" becomes "-7.5" and "10.0" becomes "10".
    if(z_p.e3s_b(type_s,"-","+")){
      ii=z_p.index2ac_i(c_a_ai,'.');
      if(-1==ii)ii=z_p.count_c_i(c_a_ai);
      ii--;
      for(i=0;ii>i;i++)if('-'==z_p.at_c(c_a_ai,i)){
      }else if('0'==z_p.at_c(c_a_ai,i)){
        z_p.remove_c_v(c_a_ai,i);
        i--;
        ii--;
      }else break;
      if(-1!=z_p.index2ac_i(c_a_ai,'.'))
        for(i=z_p.count_c_i(c_a_ai)-1;0<=i;i--)
          if('0'==z_p.at_c(c_a_ai,i))z_p.remove_c_v(c_a_ai,i);
          else break;
      if(0<z_p.count_c_i(c_a_ai))
        if('.'==z_p.at_c(c_a_ai,z_p.count_c_i(c_a_ai)-1))
          z_p.remove_c_v(c_a_ai,z_p.count_c_i(c_a_ai)-1);
      len=z_p.length(z_p.to_ca_s(c_a_ai));
    }
    while(true){
      // Type "-" refuses a negative value with no digit 1 to 9 in it, such as "-0" or "-".
      if(z_p.e2s_b(type_s,"-")&&0<len&&'-'==z_p.at_c(c_a_ai,0)){
        for(i=0;i<z_p.count_c_i(c_a_ai);i++){
          char c=z_p.at_c(c_a_ai,i);
          if('1'<=c&&'9'>=c)break;
        }
        if(i<z_p.count_c_i(c_a_ai))break;
        return false;
      }
      // Type "+" refuses any minus sign.
      if(z_p.e2s_b(type_s,"+"))
        for(i=0;i<z_p.count_c_i(c_a_ai);i++)
          if('-'==z_p.at_c(c_a_ai,i))return false;
      // Type 'F' accepts empty text, else needs a parsable number whose formatted form fits
      // length0.
      if(z_p.e2s_b(type_s,"F")){
        s=z_p.to_ca_s(c_a_ai);
        if(z_p.e2s_b(s,""))return true;
        w_o=z_p.to_double_o(s,'-',0d,0);
        if(!z_p.return_b)return false;
        s=z_p.to_o_s(w_o);
        if(data_p.length0<z_p.length(s))return false;
        return true;
      }
    break;}
    // For text types length2 acts as a minimum length.
    if(data_p.length2>len&&!z_p.e7s_b(type_s,"+","-","F","D","T","E"))
      return false;
    if(!z_p.e4s_b(type_s,"D","T","E"))return true;
    return date_time_b(len,c_a_ai);
  }
  /*最終日付時刻チェック*/
  private bool
    date_time_b(int len_i,ArrayList c_a_ai){
    // Completes and checks a date or date-time in c_a_ai, whose length len_i must be one the type
    // allows. Missing parts come from the current value given by z_mt_p.sql_n, and the date part
    // is rewritten as YYYYMMDD in the first eight places.
    z_p.t_v(z_p.KE,"date_time_b(");
    int i,ii=-1,iii=-1,iv=-1,v=-1;
    string s="";

    if(z_p.e2s_b(type_s,"D")
    ||(17>data_p.length1&&z_p.e2s_b(type_s,"E"))){
      /*日付取込*/
      if(!z_p.e5i_b(len_i,0,2,4,8))return false;
      s=z_mt_p.sql_n.sql_date_s();
    }else{
      /*日付時刻取込*/
      if(!z_p.e8i_b(len_i,0,2,4,8,12,14,17))return false;
      s=z_mt_p.sql_n.sql_time_s();
    }
    // Empty input is kept for "D" and "T" when length2 is 0; otherwise the current date or
    // date-time string is filled in whole.
    if(0==len_i){
      if(z_p.e3s_b(type_s,"D","T")
      &&0==data_p.length2)return true;
      z_p.clear_c_v(c_a_ai);
      for(i=0;z_p.length(s)>i;i++)z_p.add_c(c_a_ai,z_p.at_s_c(s,i));
    }else{
      // today_c8 starts as today's YYYYMMDD; v, iii, ii and iv give where the century, year, month
      // and day digits sit in the input, -1 meaning today's are kept. Example with order "M" and
      // input "0315": ii 0 and iv 2, so the result is today's year followed by 0315.
      v=iv=iii=ii=-1;
      for(i=0;8>i;i++)today_c8[i]=z_p.at_s_c(s,i);
      if(2==len_i)iv=0;
      else if(4==len_i){
        if(z_p.e2s_b(z_p.date_ymd_s,"D")){
          iv=0;
          ii=2;
        }else{
          ii=0;
          iv=2;
      }}else if(6==len_i){
        if(z_p.e2s_b(z_p.date_ymd_s,"Y")){
          iii=0;
          ii=2;
          iv=4;
        }else if(z_p.e2s_b(z_p.date_ymd_s,"M")){
          ii=0;
          iv=2;
          iii=4;
        }else{
          iv=0;
          ii=2;
          iii=4;
      }}else if(8<=len_i){
        if(z_p.e2s_b(z_p.date_ymd_s,"Y")){
          v=0;
          iii=2;
          ii=4;
          iv=6;
        }else if(z_p.e2s_b(z_p.date_ymd_s,"M")){
          ii=0;
          iv=2;
          v=4;
          iii=6;
        }else{
          iv=0;
          ii=2;
          v=4;
          iii=6;
      }}
      if(-1!=v)
        for(i=0;2>i;i++)today_c8[i]=
          z_p.at_c(c_a_ai,v++);
      if(-1!=iii)
        for(i=2;4>i;i++)today_c8[i]=
          z_p.at_c(c_a_ai,iii++);
      if(-1!=ii)
        for(i=4;6>i;i++)today_c8[i]=
          z_p.at_c(c_a_ai,ii++);
      if(-1!=iv)
        for(i=6;8>i;i++)today_c8[i]=
          z_p.at_c(c_a_ai,iv++);
      // The assembled date is refused unless z_p.date_good_s returns the same string.
      s=z_p.to_cx_s(today_c8,8);
      if(!z_p.e2s_b(s,z_p.date_good_s(s,0)))return false;
      for(i=0;8>i;i++)if(z_p.count_c_i(c_a_ai)>i)
        z_p.set_c_v(c_a_ai,i,today_c8[i]);else z_p.add_c(c_a_ai,today_c8[i]);
    }
    // For date-time the text is padded with '0' to 17 characters and must equal what
    // z_p.date_time_good_s returns.
    if(z_p.e2s_b(type_s,"T")
    ||(16<data_p.length1&&z_p.e2s_b(type_s,"E"))){
      for(i=z_p.count_c_i(c_a_ai);17>i;i++)z_p.add_c(c_a_ai,'0');
      s=z_p.to_ca_s(c_a_ai);
      if(!z_p.e2s_b(s,z_p.date_time_good_s(s)))return false;
    }
    return true;
  }
  /*文字位置をセットするサブルーチン文字通過情報をすべて初期化*/
  public void
    caret_set_v(){
    // When input is active or just starting, redraws the caret and turns the starting flag into
    // the active state, sw_keyboard 1.
    z_p.t_v(z_p.KE,"caret_set_v(");
    if(0!=z_mt_p.sw_keyboard
    ||z_p.SW_OFF_0!=z_mt_p.sw_on_keyboard){
      caret_v();
      z_mt_p.sw_on_keyboard=z_p.SW_OFF_0;
      z_mt_p.sw_keyboard=1;
      z_p.t_v(z_p.KE2,"z_mt_p.sw_on_keyboard=0;caret_set_v()");
      z_p.t_v(z_p.KE2,"z_mt_p.sw_keyboard=1;caret_set_v()");
    }
    z_p.t_v(z_p.KE,"caret_set_v)");
  }
  /*文字位置のセット on_ii=1:カーソル表示*/
  public void
    caret_v(){
    // The caret is drawn lit only when focus is not off and input is active or starting.
    caret_v
      (z_p.FOCUS_OFF_M1!=z_mt_p.sw_focus
      &&(z_p.SW_OFF_0!=z_mt_p.sw_on_keyboard
      ||0!=z_mt_p.sw_keyboard)?z_p.SW_ON_1:z_p.SW_OFF_0);
  }
  public void
    caret_v(int on_ii){
    // Draws the cell under the caret, lit (white on black, or on dark gray in insert mode) or in
    // the field's colours, and sets form_old to the width of the character there, 0 past the end;
    // key_press_v, end_position_b and the Right and Delete keys read that form_old.
    z_p.t_v(z_p.KE,"caret_v(");
    string s;
    int i;
    ii_zz_l x=new ii_zz_l(),y=new ii_zz_l();

    if(0==z_mt_p.sw_keyboard&&z_p.SW_OFF_0==z_mt_p.sw_on_keyboard){
      z_p.t_v(z_p.KE,"caret_v)1");
      return;
    }
    x.i=column+form;
    y.i=line;
    // Nothing is drawn when scroll_set_b returns false for the caret position.
    if(!z_mt_p.program_p.scroll_set_b(x,y)){
      z_p.t_v(z_p.KE,"caret_v)2");
      return;
    }
    // A surrogate pair, or a base character with its combining marks, is drawn as one unit.
    if(z_p.count_c_i(c_key_a)>unicode){
      s=z_p.to_c_s(z_p.at_c(c_key_a,unicode));
      if(z_p.is_surrogate_b(z_p.at_c(c_key_a,unicode))
      &&z_p.count_c_i(c_key_a)>unicode+1)
        s+=z_p.at_c(c_key_a,unicode+1);
      else{
        for(i=unicode+1;i<z_p.count_c_i(c_key_a);i++)
          if(z_p.UNION_0==z_p.kind_code(z_p.at_c(c_key_a,i)))
            s+=z_p.at_c(c_key_a,i);
          else break;
      }
      form_old=z_p.form_length(z_p.at_s_c(s,0));
    }else{
      s=" ";
      form_old=0;
    }
    try{
      if(null!=data_p)z_mt_p.text_renderer_b
        (z_p.Graphics_n,z_p.set_display_s(data_p.type2_c,s),
        x.i,y.i,
        data_p.Font_n,
        1==on_ii?Color.White:Color.Black,
        1==on_ii?z_p.Brush_nx[sw_insert_b?z_p.DARKGRAY:z_p.BLACK]:
        data_p.Brush_n,
        0.0F,0.0F,0);
    }catch(System.Exception){
    }
    z_p.t_v(z_p.KE,"caret_v)3");
  }
  /*改行するタイミング*/
  public bool
    end_position_b(){
    z_p.t_v(z_p.KE,"end_position_b(");
    // True when the caret is on the last cell of the field width or past the last character.
    if(form+form_old>=data_p.length0||0==form_old)return true;
    return false;
  }
  public int get_unicode(){
    return unicode;
  }
  public int caret_line(){
    return line;
  }
  public int caret_column(){
    return column;
  }
  /*caret - columnの最後*/
  public int caret_column_end_b(){
    // Screen column just after the field's width.
    return column+data_p.length0;
  }
  public int caret_column_form(){
    return column+form;
  }
  public int caret_length(){
    // Width of the character under the caret, 1 past the end.
    return z_p.count_c_i(c_key_a)>unicode ?
      z_p.form_length(z_p.to_c_s(z_p.at_c(c_key_a,unicode))):1;
  }
  /*input time*/
  public void
    keyboard_v(ii_data_l data_ni,int line_ii,int column_ii,
    int sw_caret_keep_ii,string kind_si){
    // Starts input on a field: binds data_p, places it at line_ii and column_ii plus the item's
    // own offset, loads data_s through set_key_s and shows the caret. A blank type1_s becomes "/"
    // in a SET step and "S" otherwise. The IME is switched off only outside "EN" for types
    // starting with '*' or 'J'.
    z_p.t_v(z_p.KE,"keyboard_v(");
    // Any earlier selection is dropped, and overwrite is the starting mode.
    key_copy_start=-1;
    line=line_ii+data_ni.line;
    column=column_ii+data_ni.column;
    data_p=data_ni;
    sw_insert_b=false;
    type_s=z_p.e3s_b(data_p.type1_s," ","")
      ?(z_p.e2s_b(kind_si,"SET")?"/":"S"):data_p.type1_s;
    set_key_s(data_p.data_s,0,sw_caret_keep_ii);
    if(z_p.e6s_b(type_s,"+","-","D","T","E"))display_v();

    z_mt_p.sw_on_keyboard=z_p.SW_ON_1;
    caret_v();
    z_p.t_v(z_p.KE2,"z_mt_p.sw_on_keyboard=1;keyboard_v()");
    if(z_p.e2s_b(z_p.lang_s,"EN")||!z_p.find_char_b(z_p.at_s_c(type_s,0),"*J"))
      z_mt_p.on_ime_v();
    else z_mt_p.off_ime_v();
    z_p.t_v(z_p.KE,"keyboard_v)");
  }
  /*キー文字列の取り込み*/
  public string
    get_key_s(){
    // Returns the current text; for date types the list from z_p.to_ca_ca is first passed through
    // date_time_b.
    z_p.t_v(z_p.KE,"get_key_s(");
    ArrayList c_a;
    string s;

    if(z_p.e4s_b(type_s,"D","T","E")){
      c_a=new ArrayList();
      c_a=z_p.to_ca_ca(c_key_a);
      date_time_b(z_p.length(z_p.to_ca_s(c_a)),c_a);
      s=z_p.to_ca_s(c_a);
      z_p.t_v(z_p.KE,"get_key_s)");
      return s;
    }
    s=z_p.to_ca_s(c_key_a);
    z_p.t_v(z_p.KE,"get_key_s)");
    return s;
  }
  public void
    set_key_s(string s_si,int unicode_ii,int sw_caret_keep_ii){
    // Loads s_si into c_key_a and c_w_a, cut to length0. A stored date of eight or more characters
    // is shown in the field's order: "M" gives MMDDYYYY, other orders but "Y" give DDMMYYYY, and
    // "T" or "E" keep the time part after it.
    z_p.t_v(z_p.KE,"set_key_s(");
    int i;

    z_p.clear_c_v(c_key_a);
    if(!z_p.e4s_b(type_s,"D","T","E")
    ||z_p.e2s_b(z_p.date_ymd_s,"Y")||8>z_p.length(s_si)){
      for(i=0;z_p.length(s_si)>i&&data_p.length0>i;i++)
        z_p.add_c(c_key_a,z_p.at_s_c(s_si,i));
    }else{
      int ii,iii;
      if(z_p.e2s_b(z_p.date_ymd_s,"M")){
        ii=4;iii=6;
      }else{ii=6;iii=4;}
      for(i=0;2>i;i++)z_p.add_c
        (c_key_a,z_p.at_s_c(s_si,ii++));
      for(i=0;2>i;i++)z_p.add_c
        (c_key_a,z_p.at_s_c(s_si,iii++));
      for(i=0;4>i;i++)z_p.add_c
        (c_key_a,z_p.at_s_c(s_si,i));
      if(z_p.e3s_b(type_s,"T","E")&&8<z_p.length(s_si))
      for(i=8;z_p.length(s_si)>i&&data_p.length0>i;i++)
        z_p.add_c(c_key_a,z_p.at_s_c(s_si,i));
    }
    w_from_key_v();
    // With sw_caret_keep_ii off the caret goes to unicode_ii and form becomes the width of the
    // text before it; otherwise the caret state is kept.
    if(z_p.SW_OFF_0==sw_caret_keep_ii){
      form_length=z_p.form_length(s_si);
      unicode=unicode_ii;
      if(0==unicode)form=0;else
      form=z_p.form_length(s_si,unicode);
    }
    z_p.t_v(z_p.KE,"set_key_s)");
  }
  /*変数定義*/
  private ii_data_l data_p=null;
  /// <summary>
  /// True inserts typed characters, false overwrites; Insert toggles it and caret_v draws the caret
  /// on dark gray while it is on.
  /// </summary>
  private bool sw_insert_b=false;
  /// <summary>
  /// line and column are the field's screen origin; unicode is the caret index in c_key_a and form
  /// the width before it; form_length is the total width; key_copy_start is the selection anchor
  /// index (-1 for none) and key_copy_form its width offset; sw_err is 1 while an input error
  /// message is shown.
  /// </summary>
  private int line=0,column=0,form=0,form_length=0,unicode=0,
		key_copy_start=-1,key_copy_form=0,sw_err=0;
  /// <summary>
  /// Width of the character under the caret, set by caret_v and the Back key, 0 when the caret is
  /// past the end.
  /// </summary>
  private int form_old;
  /// <summary>
  /// Type codes, one per position with the last one repeated; see get_type_s.
  /// </summary>
  private string type_s;
  /// <summary>
  /// Scratch results of check_length_b and fin_check_b.
  /// </summary>
  private decimal w_d;
  private double w_o;
  private string w_s;
  /// <summary>
  /// c_key_a holds the accepted text that is drawn; c_w_a is the working list edits are tried on;
  /// key_from_w_v and w_from_key_v move text between them.
  /// </summary>
  private ArrayList c_key_a=new ArrayList(),c_w_a=new ArrayList();
  /// <summary>
  /// Date buffer in YYYYMMDD order for date_time_b.
  /// </summary>
  private char[] today_c8=new char[8];
  /// <summary>
  /// Holds the first half of a surrogate pair while sw_surrogate is 1, until key_press_v gets the
  /// second half.
  /// </summary>
  private char surrogate_c=' ';
  public int sw_surrogate=0;

  /*コンストラクタ*/
  public ii_keyboard_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni){
    // Keeps the shared helper objects; c_w_a starts from the empty c_key_a.
    z_p=z_ni;
    z_mt_p=z_mt_ni;
    w_from_key_v();
  }
  /*key部分を範囲指定する*/
  public void
    key_copy_v(int i_ii){
    // Selects from key_copy_start to the caret, including the character under the caret when i_ii
    // is 1, draws it highlighted at the anchor's width offset and puts it on the clipboard.
    // Nothing happens with no anchor or an empty range.
    z_p.t_v(z_p.KE,"key_copy_v(");
    int i,ii;
    string s;

    if(-1==key_copy_start||key_copy_start>=unicode+i_ii)return;
    s="";
    for(i=0,ii=key_copy_start;ii<unicode+i_ii&&ii<z_p.count_c_i(c_key_a);ii++){
      s+=z_p.at_c(c_key_a,ii);
      i+=z_p.form_length(z_p.at_c(c_key_a,ii));
    }
    if(z_p.e2s_b(s,""))return;
    if(!z_mt_p.text_renderer_b(z_p.Graphics_n,s,column+key_copy_form,line,
      data_p.Font_n,Color.Black,z_p.Brush_n('D'),
      0.0F,0.0F,0))return;
    z_p.set_clipboard_v(s);
  }
  /*全部押下文字の取り込み*/
  public void
    ctrl_c_v(){
    // Puts the text from the caret to the end on the clipboard.
    z_p.t_v(z_p.KE,"ctrl_c_v(");
    int i,ii;
    string s="";

    ii=0;
    for(i=unicode;i<z_p.count_c_i(c_key_a);i++){
      s+=z_p.at_c(c_key_a,i);
      ii+=z_p.form_length(z_p.at_c(c_key_a,i));
    }
    z_p.set_clipboard_v(s);
  }
  /*文字を表示w=表示文字列*/
  private void
    display_v(){
    // Queues the whole accepted text for repaint over the field width, passed through
    // z_p.set_display_s with type2_c.
    z_p.t_v(z_p.KE,"display_v(");
    z_mt_p.program_p.paint_list_n.add_v
      (z_p.set_display_s(data_p.type2_c,z_p.to_ca_s(c_key_a)),
      line,column,data_p.length0,
      data_p.font_s,data_p.Font_n,
      data_p.Brush_n);
    z_p.t_v(z_p.KE,"display_v)");
  }
  /*入力完了エラーメッセージ*/
  private void
    display_err(){
    // Makes sure an input error with a default text is pending, shows it, clears the shared error
    // state and sets sw_err so the next key removes the message.
    if(z_p.SW_OFF_0==z_mt_p.sw_err)z_mt_p.sw_err=z_p.SW_ERROR_5;
    if(z_p.e2s_b(z_p.err_s,""))z_p.err_s="*(input)*";
    if(z_p.SW_ERROR_5==z_mt_p.sw_err){
      z_mt_p.program_p.display_msg_v(1);
      z_mt_p.sw_err=z_p.SW_OFF_0;
      z_p.err_s="";
      sw_err=1;
    }
  }
  /*入力された文字可否のチェック 戻値=2:入力継続,0:入力完了,-1:文字NG*/
  public int
    key_press_v(char c_ci){
    // Handles one typed character. Returns 2 to keep typing, 0 when the field filled up and passed
    // fin_check_b so input was stored, 1 when it filled up but the item's '/' mark holds input
    // open, and -1 when refused. Work is done on the local uni and form and on c_w_a; the caret
    // and c_key_a change only at the end, when v is not 9.
    z_p.t_v(z_p.KE,"key_press_v(");
    int i=0,ii,iii,form
      =this.form,uni=unicode,iv,v,vi;
    ii_zz_l c=new ii_zz_l();
    string s;

    if(1==sw_err){
      z_mt_p.program_p.display_msg_v(1);
      sw_err=0;
    }
    ii=z_p.kind_code(c_ci);
    /*返り値初期値*/
    iii=2;
    // A first surrogate half is only remembered; the character is handled when its second half
    // arrives.
    if(0==sw_surrogate)if(z_p.SURROGATE_4==ii){
      /*文字の種類がサロゲートの時は2字始めの判定*/
      surrogate_c=c_ci;
      sw_surrogate=1;
      z_p.t_v(z_p.KE,"key_press_v)1");
      return iii;
    }
    v=9;
    c.c=c_ci;
    // v records the outcome of this do-while(false) block: 9 refuses, 0 and 1 are overwrite or
    // append results that still need the length and fill checks, 5 is accepted with those checks
    // skipped. A stored first half followed by a non-surrogate unit is refused.
    do{
      /*sw_surrogate=1ならすでに1字目の追加はある*/
      if(1==sw_surrogate&&z_p.SURROGATE_4!=ii)break;
      /*データに連続性がある場合はコピーをクリアー*/
      if(-1!=key_copy_start){
        display_v();
        key_copy_start=-1;
      }
      /*キーボードチェック*/
      if(0!=check_key_s(c,get_type_s(uni),uni,data_p))break;
      w_from_key_v();
      /*Ins OnのときはInsert*/
      if(sw_insert_b&&0!=form_old){
        // Insert mode inside the text inserts at uni, both surrogate halves in order, and advances
        // the caret if the text still fits; v 5 skips the fill check, so insert mode never
        // completes the field by itself.
        z_p.insert_c_v(c_w_a,uni,c.c);
        if(1==sw_surrogate)z_p.insert_c_v(c_w_a,uni,surrogate_c);
        if(!check_length_b())break;

        form+=z_p.form_length(c.c);
        uni++;
        if(1==sw_surrogate)uni++;
        v=5;break;
      }
      /*文字の種類が結合文字の時*/
      if(z_p.UNION_0==ii){
        // A combining mark needs a character before it. Inserted inside the text it may push the
        // count past length0, and then the character after it, with its surrogate half and
        // combining marks, is dropped.
        if(0==uni)break;
        if(uni>=z_p.count_c_i(c_w_a))z_p.add_c(c_w_a,c.c);
        else{
          z_p.insert_c_v(c_w_a,uni,c.c);
          if(z_p.count_c_i(c_w_a)>data_p.length0){
            iv=uni+1;
            if(z_p.SURROGATE_4==z_p.kind_code(z_p.at_c(c_w_a,iv)))
              z_p.remove_c_v(c_w_a,iv++);
            if(iv<z_p.count_c_i(c_w_a))z_p.remove_c_v(c_w_a,iv++);
            while(iv<z_p.count_c_i(c_w_a)){
              if(z_p.UNION_0==z_p.kind_code(z_p.at_c(c_w_a,iv)))
                z_p.remove_c_v(c_w_a,iv);else break;
              iv++;
            }
          }}
        // s gathers the base character and its marks; the mark is refused when the base is a
        // surrogate or when z_mt_p.font_width of the whole cluster is larger than that of
        // z_p.substring3_s(s,1,1).
        s="";
        for(iv=uni;-1<iv;iv--){
          s=z_p.at_c(c_w_a,iv)+s;
          if(z_p.UNION_0!=z_p.kind_code(z_p.at_c(c_w_a,iv)))break;
        }
        /*サロゲートは両方半角*/
        if(z_p.SURROGATE_4==z_p.kind_code(z_p.at_c(c_w_a,iv)))break;
        /*結合文字を加えて二文字分になる場合*/
        if(z_mt_p.font_width(s)>z_mt_p.font_width(z_p.substring3_s(s,1,1)))break;
        v=0;break;
      }
      /*下記はInsert offまたは、Insert on 文字の最後に足すとき*/
      if(uni>=z_p.count_c_i(c_w_a)){
        // Overwriting at or past the end just appends.
        if(1==sw_surrogate)z_p.add_c(c_w_a,surrogate_c);
        z_p.add_c(c_w_a,c.c);
        v=0;break;
      }
      /*文字位置が中央の時は前の文字との全角半角厳禁*/
      i=unicode;
      vi=z_p.kind_code(z_p.at_c(c_w_a,i));
      /*元の文字の種類*/
      if(z_p.e3i_b(vi,z_p.UNION_0,z_p.KANA_3))vi=z_p.HALF_1;
      iv=-1;
      while(true){
        if(i+1<z_p.count_c_i(c_w_a)){
          iv=z_p.kind_code(z_p.at_c(c_w_a,i+1));
          if(z_p.UNION_0==iv)z_p.remove_c_v(c_w_a,i+1);
          else break;
        }else{iv=-1;break;}
      }
      if(z_p.KANA_3==iv)iv=z_p.HALF_1;
      z_p.set_c_v(c_w_a,i++,z_p.SURROGATE_4==ii?surrogate_c:c.c);
      // A half-width character over a full-width one leaves a space in the second cell unless the
      // old one was last.
      if(z_p.HALF_1==ii){
        if(z_p.HALF_1==vi){
          v=1;break;
        }
        if(z_p.FULL_2==vi){
          if(-1==iv){
            v=1;break;
          }
          z_p.insert_c_v(c_w_a,i++,' ');
          v=1;break;
        }
        z_p.set_c_v(c_w_a,i,' ');
        v=0;break;
      }
      // A full-width character over a half-width one also uses the following cell; a following
      // half-width character is removed.
      if(z_p.FULL_2==ii){
        if(z_p.HALF_1==vi){
          if(-1==iv){
            v=1;break;
          }
          if(z_p.HALF_1==iv){
            z_p.remove_c_v(c_w_a,i);
            v=1;break;
          }
          z_p.set_c_v(c_w_a,i++,' ');
          if(z_p.FULL_2==iv){
            v=1;break;
          }
          z_p.remove_c_v(c_w_a,i);
          v=0;break;
        }
        if(z_p.FULL_2==vi){
          v=1;break;
        }
        z_p.remove_c_v(c_w_a,i);
        v=0;break;
      }
      // Remaining kinds, such as a surrogate pair whose first half was written above, place the
      // unit c.c after it.
      if(z_p.HALF_1==vi){
        if(-1==iv){
          z_p.add_c(c_w_a,c.c);
          v=1;break;
        }
        z_p.set_c_v(c_w_a,i++,c.c);
        if(z_p.HALF_1==iv){
          v=1;break;
        }
        if(z_p.FULL_2==iv){
          if(i==z_p.count_c_i(c_w_a)){
            v=1;break;
          }
          z_p.insert_c_v(c_w_a,i++,' ');
          v=1;break;
        }
        z_p.set_c_v(c_w_a,i,' ');
        v=0;break;
      }
      if(z_p.FULL_2==vi){
        if(-1==iv){
          z_p.add_c(c_w_a,c.c);
          v=1;break;
        }
        z_p.insert_c_v(c_w_a,i++,c.c);
        v=1;break;
      }
      z_p.set_c_v(c_w_a,i,c.c);
      v=0;
    }while(false);
    // Combining marks left right after the new character belonged to the overwritten one and are
    // removed.
    if(1==v){
      while(i<z_p.count_c_i(c_w_a)){
        if(z_p.UNION_0==z_p.kind_code(z_p.at_c(c_w_a,i)))
          z_p.remove_c_v(c_w_a,i);
        else break;
      }
    }
    // The caret advances while width is left; a character that fills the last cell runs
    // fin_check_b and ends input through keyboard_ok_v unless the '/' mark applies. Example:
    // length0 5, form 3 and a width-1 character give 4 < 5, so typing goes on; at form 4 the same
    // character completes the field.
    if(1==v||0==v){
      if(!check_length_b())v=9;
      else if(form+z_p.form_length(c.c)<data_p.length0){
        uni+=1+sw_surrogate;
        form+=z_p.form_length(c.c);
        iii=2;
      }else if(!fin_check_b(c_w_a))v=9;
      else{
        if('/'==z_p.at_da(z_mt_p.program_p.da_now_ap,
            z_mt_p.program_p.now_cnt).mark2_c
          &&z_p.e4s_b(z_mt_p.program_p.now_kind_s,"DATA","JUDGE","SET")){
          iii=1;
          v=5;
        }else{
          keyboard_ok_v();
          iii=0;
        }}}
    // On success form_length changes by the new width minus form_old (0 at the end), the working
    // text is committed and drawn, and the caret moves; on failure c_key_a and the caret stay as
    // they were.
    if(9!=v){
      form_length+=z_p.form_length(c.c)-form_old;
      key_from_w_v();
      this.form=form;
      unicode=uni;
      display_v();
      sw_surrogate=0;
    }else{
      z_p.beep_v();
      display_err();
      sw_surrogate=0;
      iii=-1;
    }
    z_p.t_v(z_p.KE,"key_press_v)2");
    return iii;
  }
  /// <summary>
  /// c_key_a becomes the list z_p.to_ca_ca makes from c_w_a.
  /// </summary>
  private void key_from_w_v(){
    c_key_a=z_p.to_ca_ca(c_w_a);
  }
  /// <summary>
  /// c_w_a becomes the list z_p.to_ca_ca makes from c_key_a, dropping any edits not yet committed.
  /// </summary>
  private void w_from_key_v(){
    c_w_a=z_p.to_ca_ca(c_key_a);
  }
}
