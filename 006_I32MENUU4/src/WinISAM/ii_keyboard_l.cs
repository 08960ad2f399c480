/*
 * Edits one input field at a time from keyboard events. keyboard_v binds an ii_data_l item and
 * loads its text. key_press_v and auto_v insert or overwrite characters, and key_down_v handles
 * editing and cursor keys and decides when the field is left. Each edit is made on the working
 * list c_w_a, taken from the committed list c_key_a, and is copied back only when check_key_s and
 * check_length_b pass, so a rejected key leaves c_key_a as it was. The cursor is tracked both as a
 * character index (unicode) and as a display offset (form), and caret_v redraws the character
 * under it. keyboard_ok_v writes the result to data_p.data_s, usually after fin_check_b and, for
 * types D, T and E, date_time_b have checked and possibly rewritten the text.
 */
using System.Collections ;

public class ii_keyboard_l
{
  private ii_z_l z_p ;
  private ii_z_mt_l z_mt_p ;
  /// <summary>
  /// Field definition being edited; set by keyboard_v, so display_v, the length checks and the
  /// caret code need keyboard_v to have run first.
  /// </summary>
  private ii_data_l data_p=null ;
  /// <summary>
  /// Insert mode, toggled by the Insert key and reset to overwrite by keyboard_v; caret_v draws the
  /// caret dark gray instead of black while it is on.
  /// </summary>
  private bool sw_insert_b=false ;
  /// <summary>
  /// Screen position of the field: keyboard_v adds the field's own line and column to the caller's
  /// offsets.
  /// </summary>
  private int line=0 ;
  private int column=0 ;
  /// <summary>
  /// Display offset of the cursor from column, the sum of form_length over the characters before
  /// it; caret_v draws at column+form.
  /// </summary>
  private int form=0 ;
  /// <summary>
  /// Total display length of the text, adjusted by key_press_v and the delete keys and recomputed
  /// by set_key_s.
  /// </summary>
  private int form_length=0 ;
  /// <summary>
  /// form_length of the character under the cursor, set by caret_v and 0 past the end; key_press_v,
  /// Right and Delete read 0 as no character to overwrite or delete.
  /// </summary>
  private int form_old=0 ;
  /// <summary>
  /// Cursor as an index into c_key_a; cursor moves step over a surrogate pair, and over the UNION_0
  /// characters that follow a character, as one unit.
  /// </summary>
  private int unicode=0 ;
  /// <summary>
  /// Per-position type codes; get_type_s reuses the last code for positions beyond its length.
  /// </summary>
  private string type_s ;
  /// <summary>
  /// Committed text, the only list drawn by display_v and caret_v.
  /// </summary>
  private ArrayList c_key_a=new ArrayList() ;
  /// <summary>
  /// Working copy that each edit changes; copied to c_key_a by key_from_w_v only after the checks
  /// pass, and reset from c_key_a by w_from_key_v before the next edit.
  /// </summary>
  private ArrayList c_w_a=new ArrayList() ;
  /// <summary>
  /// Start index of a Shift+Right or Shift+End selection, -1 when there is none; other keys redraw
  /// the field to clear the highlight and reset it.
  /// </summary>
  private int key_copy_start=-1 ;
  /// <summary>
  /// form value at the selection start, used as the x offset when the highlight is drawn.
  /// </summary>
  private int key_copy_form=0 ;
  /// <summary>
  /// Scratch values for the numeric and text conversions in check_length_b and fin_check_b.
  /// </summary>
  private decimal w_d ;
  private double w_o ;
  private string w_s ;
  /// <summary>
  /// Eight-character date buffer assembled by date_time_b.
  /// </summary>
  private char[] today_c8=new char[8] ;
  /// <summary>
  /// 1 after display_err has shown a message; the next key_press_v or key_down_v calls
  /// display_msg_v(1) and resets it.
  /// </summary>
  private int sw_err=0 ;
  /// <summary>
  /// First half of a pair, held between two key_press_v calls while sw_surrogate is 1.
  /// </summary>
  private char surrogate_c=' ' ;
  public int sw_surrogate=0 ;
/*
**	ii_keyboard_l()
*/
public ii_keyboard_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
  {
   z_p =z_ni ;
   z_mt_p =z_mt_ni ;
   w_from_key_v() ;
  }
/*
**	display()
*/
private void display_v()
  {
   z_p.t_v( z_p.KE,"display_v(" ) ;
   // Draws the committed text c_key_a, passed through set_display_s with the field's type2_c, at
   // the field position; the working copy is never drawn.
   z_mt_p.program_p.paint_list_n.add_v( z_p.set_display_s(data_p.type2_c,z_p.to_ca_s(c_key_a)),line,column,data_p.length0,data_p.font_s,data_p.Font_n,data_p.Brush_n ) ;
   z_p.t_v( z_p.KE,"display_v)" ) ;
  }
/*
**	key_from_w()
*/
private void key_from_w_v()
  {
   // Commits the working copy; callers reach this only after the checks have passed.
   c_key_a=z_p.to_ca_ca( c_w_a ) ;
  }
/*
**	w_from_key()
*/
private void w_from_key_v()
  {
   c_w_a=z_p.to_ca_ca( c_key_a ) ;
  }
/*
**	auto()
*/
public void auto_v( int sw_ii, string s_si )
  {
   z_p.t_v( z_p.KE,"auto_v(" + s_si ) ;
   // sw_ii 1 empties the field first and commits the result afterwards; other values add to the
   // existing text at the current cursor.
   if( 1==sw_ii )
     {
      z_p.clear_c_v( c_w_a ) ;
      key_from_w_v() ;
      form_old=form_length=form=unicode=0 ;
     }
   // For type 'J' the whole string goes through full_size_s before the per-character checks.
   if( z_p.e2s_b( type_s,"J" ) )
      s_si=z_p.full_size_s( s_si ) ;
   for( int i=0; z_p.length(s_si)>i; i++ )
     {
      char c=z_p.at_s_c( s_si,i ) ;
      // For type2_c 'R' the letter case is inverted before the key is fed.
      if( 'R'==data_p.type2_c )
        {
         if( z_p.is_lower_b( c ) )
            c=z_p.to_upper_c( c ) ;
         else if( z_p.is_upper_b( c ) )
            c=z_p.to_lower_c( c ) ;
        }
      // Characters below a space are fed as '?'; feeding stops at the first return other than 2,
      // that is when the field filled up, was committed or rejected a character.
      if( 2!=key_press_v(' '<=c ? c : '?') )
         break ;
     }
   // Resets c_w_a to the committed text so that keyboard_ok_v stores nothing from a rejected last
   // character.
   w_from_key_v() ;
   // Commits and zeroes the cursor counters so the next session starts at the beginning of the
   // field.
   if( 1==sw_ii )
     {
      keyboard_ok_v() ;
      form_old=form_length=form=unicode=0 ;
     }
   display_v() ;
  }
/*
**	全桁の種類の再チェック
*/
private bool check_change_type_all_b()
  {
   z_p.t_v( z_p.KE,"check_change_type_all_b(" ) ;
   // With a single type code every position obeys the same rule, so only multi-code types need a
   // recheck after a deletion shifts characters to new positions.
   if( 1 < z_p.length(type_s) )
     {
      ii_zz_l z=new ii_zz_l() ;
      for( int i=0; z_p.count_c_i(c_w_a)>i; i++ )
        {
         z.c=z_p.at_c( c_w_a,i ) ;
         // check_key_s may rewrite the character (case, full or half width), and the rewritten
         // form is stored back; the first rejection fails the whole check.
         if( 0!=check_key_s( z,get_type_s(i),i,data_p ) )
            return false ;
         z_p.set_c_v( c_w_a,i,z.c ) ;
        }
     }
   return true ;
  }
/*
**	長さのチェック
*/
private bool check_length_b()
  {
   z_p.t_v( z_p.KE,"check_length_b(" ) ;
   // Fails when the display width of the working text exceeds length0; '+' and '-' types then
   // check the number's digits, and other types compare the character count with length1.
   w_s=z_p.to_ca_s( c_w_a ) ;
   if( data_p.length0<z_p.form_length( w_s ) )
     {
      z_p.t_v( z_p.KE,"check_length_b)1" ) ;
      return false ;
     }
   if( z_p.e3s_b( type_s,"-","+" ) )
     {
      if( z_p.e2s_b(w_s,"") )
        {
         z_p.t_v( z_p.KE,"check_length_b)2" ) ;
         return true ;
        }
      // A trailing '.' or '-' is a partial entry, so a '0' is appended to let it parse, e.g. '12.'
      // is checked as '12.0'.
      if( z_p.ends_with_b( w_s,"." ) || z_p.ends_with_b( w_s,"-" ) ) w_s+="0" ;
      // A failed conversion, reported through z_p.return_b, rejects the key.
      w_d=z_p.to_decimal_d( w_s,'-',z_p.decimal_d(0),0 ) ;
      if( !z_p.return_b )
        {
         z_p.t_v( z_p.KE,"check_length_b)3" ) ;
         return false ;
        }
      w_s=z_p.to_d_s( w_d ) ;
      // b is the index of the point in the reformatted number, -1 if there is none; with length2
      // set, more than length2 digits after it fail, e.g. length2 2 and '123.456' gives 7-3-1=3
      // digits and is rejected.
      int b=z_p.index2c_i( w_s,'.' ) ;
      if( 0!=data_p.length2 && -1!=b && data_p.length2<z_p.length(w_s)-b-1 )
        {
         z_p.t_v( z_p.KE,"check_length_b)4" ) ;
         return false ;
        }
      // d counts the integer digits, leaving out a leading minus, which e=1 also skips in the
      // substring below.
      int d ;
      if( -1==b )
         d=z_p.length( w_s ) ;
      else
         d=b ;
      int e ;
      if( z_p.starts_with_b( w_s,"-" ) )
        {
         d-- ;
         e=1 ;
        }
      else
         e=0 ;
      // Example: length1 5 and length2 2 allow three integer digits, so '1234.5' fails; when
      // length1 equals length2 the integer part may only be '0', so '0.25' passes and '1.25'
      // fails.
      if( d>data_p.length1-data_p.length2 )
        {
         if( 0!=(data_p.length1-data_p.length2) )
           {
            z_p.t_v( z_p.KE,"check_length_b)5" ) ;
            return false ;
           }
         if( !z_p.e2s_b(z_p.substring3_s( w_s,e,d ),"0") )
           {
            z_p.t_v( z_p.KE,"check_length_b)6" ) ;
            return false ;
           }
        }
      z_p.t_v( z_p.KE,"check_length_b)7" ) ;
      return true ;
     }
   // Non-numeric types compare the character count with length1.
   if( z_p.length(w_s)>data_p.length1 )
     {
      z_p.t_v( z_p.KE,"check_length_b)8" ) ;
      return false ;
     }
   z_p.t_v( z_p.KE,"check_length_b)9" ) ;
   return true ;
  }
/*
**	種類の取得
*/
private char get_type_s( int i_ii )
  {
   // Example: type_s 'MN' gives 'M' for index 0 and 'N' for index 1 and every later index.
   return( i_ii>=z_p.length(type_s) ? z_p.at_s_c( type_s,z_p.length(type_s)-1 ) : z_p.at_s_c( type_s,i_ii ) ) ;
  }
/*
**	key_press()
*/
public int key_press_v( char c_ci )
  {
   z_p.t_v( z_p.KE,"key_press_v(" ) ;
   // cc_i is the overwrite index; the UNION_0 cleanup after the loop continues from it.
   int cc_i=0 ;
   if( 1==sw_err )
     {
      z_mt_p.program_p.display_msg_v( 1 ) ;
      sw_err=0 ;
     }
   int kind_i=z_p.kind_code( c_ci ) ;
   // Return codes: 2 more input is taken, 1 the field is full but stays open for this program
   // step, 0 the field was completed and committed, -1 the key was rejected.
   int sw_ii=2 ;
   // Cursor changes are made on these copies and stored only if the key is accepted.
   int unicodex_i=unicode ;
   int formx_i=form ;
   // The first SURROGATE_4 character is only remembered and 2 is returned; the next call places
   // both halves.
   if( 0==sw_surrogate && z_p.SURROGATE_4==kind_i )
     {
      surrogate_c=c_ci ;
      sw_surrogate=1 ;
      z_p.t_v( z_p.KE,"key_press_v)1" ) ;
      return sw_ii ;
     }
   int cnt_i ;
   // sw_before_i 9 rejects the key; 0 and 1 accept it subject to the length and completion checks,
   // and 1 also drops UNION_0 characters at cc_i; 5 accepts it with the cursor already advanced.
   int sw_before_i=9 ;
   ii_zz_l c=new ii_zz_l() ;
   c.c=c_ci ;
   // The loop runs once and is left by break as soon as one case has handled the key.
   while( true )
     {
      // A held first half followed by a character that is not SURROGATE_4 leaves sw_before_i at 9,
      // so the key is rejected.
      if( 1==sw_surrogate && z_p.SURROGATE_4!=kind_i )
         break ;
      // Typing clears any selection highlight.
      if( -1!=key_copy_start )
        {
         display_v() ;
         key_copy_start=-1 ;
        }
      // Validation may change c.c, so the rest of the method uses c.c and not c_ci.
      if( 0!=check_key_s( c,get_type_s(unicodex_i),unicodex_i,data_p ) )
         break ;
      w_from_key_v() ;
      // Insert mode inserts only when the cursor is on a character (form_old not 0); at the end
      // the append path below is used. The held first half is inserted at the same index after the
      // key, so it ends up in front of it.
      if( sw_insert_b && 0!=form_old )
        {
         z_p.insert_c_v( c_w_a,unicodex_i,c.c ) ;
         if( 1==sw_surrogate ) z_p.insert_c_v( c_w_a,unicodex_i,surrogate_c ) ;
         if( !check_length_b() )
            break ;
         formx_i+=z_p.form_length( c.c ) ;
         unicodex_i++ ;
         if( 1==sw_surrogate ) unicodex_i++ ;
         sw_before_i=5 ;
         break ;
        }
      // A UNION_0 character cannot start the field; it is inserted at the cursor after the
      // preceding character. If the list then holds more than length0 entries, the character
      // pushed to the next index is removed, with its pair half and any UNION_0 characters after
      // it.
      if( z_p.UNION_0==kind_i )
        {
         if( 0==unicodex_i )
            break ;
         if( unicodex_i>=z_p.count_c_i(c_w_a) )
            z_p.add_c( c_w_a,c.c ) ;
         else
           {
            z_p.insert_c_v( c_w_a,unicodex_i,c.c ) ;
            if( z_p.count_c_i(c_w_a)>data_p.length0 )
              {
               cnt_i=unicodex_i+1 ;
               if( z_p.SURROGATE_4==z_p.kind_code(z_p.at_c(c_w_a,cnt_i)) )
                  z_p.remove_c_v( c_w_a,cnt_i++ ) ;
               if( cnt_i<z_p.count_c_i(c_w_a) )
                  z_p.remove_c_v( c_w_a,cnt_i++ ) ;
               for( ; cnt_i<z_p.count_c_i(c_w_a); cnt_i++ )
                 {
                  if( z_p.UNION_0==z_p.kind_code(z_p.at_c(c_w_a,cnt_i) ) )
                     z_p.remove_c_v( c_w_a,cnt_i ) ;
                  else
                     break ;
                 }
              }
           }
         // w_i collects the sequence from the nearest non-UNION_0 character up to the new one; the
         // key is rejected when that character is SURROGATE_4 or when font_width measures the
         // sequence wider than substring3_s(w_i,1,1).
         string w_i="" ;
         cnt_i=unicodex_i ;
         for( ; -1<cnt_i; cnt_i-- )
           {
            w_i=z_p.at_c( c_w_a,cnt_i )+w_i ;
            if( z_p.UNION_0!=z_p.kind_code(z_p.at_c(c_w_a,cnt_i)) ) break ;
           }
         if( z_p.SURROGATE_4==z_p.kind_code(z_p.at_c(c_w_a,cnt_i)) ) break ;
         if( z_mt_p.font_width(w_i)>z_mt_p.font_width(z_p.substring3_s(w_i,1,1)) ) break ;
         sw_before_i=0 ;
         break ;
        }
      // With the cursor at or past the end the key is appended, preceded by a held first half.
      if( unicodex_i>=z_p.count_c_i(c_w_a) )
        {
         if( 1==sw_surrogate )
            z_p.add_c( c_w_a,surrogate_c ) ;
         z_p.add_c( c_w_a,c.c ) ;
         sw_before_i=0 ;
         break ;
        }
      // Overwrite at the committed cursor: cc_kind_i is the kind of the character being replaced,
      // with UNION_0 and KANA_3 counted as HALF_1. UNION_0 characters after it are removed first,
      // so next_kind_i is the kind of the next remaining character, or -1 at the end.
      cc_i=unicode ;
      int cc_kind_i=z_p.kind_code( z_p.at_c(c_w_a,cc_i) ) ;
      if( z_p.e3i_b(cc_kind_i,z_p.UNION_0,z_p.KANA_3) ) cc_kind_i=z_p.HALF_1 ;
      int next_kind_i=-1 ;
      while( true )
        {
         if( cc_i+1<z_p.count_c_i(c_w_a) )
           {
            next_kind_i=z_p.kind_code( z_p.at_c(c_w_a,cc_i+1) ) ;
            if( z_p.UNION_0==next_kind_i )
               z_p.remove_c_v( c_w_a,cc_i+1 ) ;
            else
               break ;
           }
         else
           {
            next_kind_i=-1 ;
            break ;
           }
        }
      if( z_p.KANA_3==next_kind_i ) next_kind_i=z_p.HALF_1 ;
      // The replaced slot gets the key, or the held first half for a pair; the cases below place
      // the rest.
      z_p.set_c_v( c_w_a,cc_i++,z_p.SURROGATE_4!=kind_i ? c.c : surrogate_c ) ;
      // A HALF_1 key over a HALF_1 character is a plain replacement; over a FULL_2 character a ' '
      // is inserted after it unless nothing follows; over any other kind the following slot is set
      // to ' '.
      if( z_p.HALF_1==kind_i )
        {
         if( z_p.HALF_1==cc_kind_i )
           {
            sw_before_i=1 ;
            break ;
           }
         if( z_p.FULL_2==cc_kind_i )
           {
            if( -1==next_kind_i )
              {
               sw_before_i=1 ;
               break ;
              }
            z_p.insert_c_v( c_w_a,cc_i++,' ' ) ;
            sw_before_i=1 ;
            break ;
           }
         z_p.set_c_v( c_w_a,cc_i,' ' ) ;
         sw_before_i=0 ;
         break ;
        }
      // A FULL_2 key over a HALF_1 character replaces it at the end, also removes a following
      // HALF_1, and turns a following FULL_2 into ' '; before other kinds it sets the next slot to
      // ' ' and removes the slot after. Over FULL_2 it replaces; over other kinds the next slot is
      // removed.
      if( z_p.FULL_2==kind_i )
        {
         if( z_p.HALF_1==cc_kind_i )
           {
            if( -1==next_kind_i )
              {
               sw_before_i=1 ;
               break ;
              }
            if( z_p.HALF_1==next_kind_i )
              {
               z_p.remove_c_v( c_w_a,cc_i ) ;
               sw_before_i=1 ;
               break ;
              }
            z_p.set_c_v( c_w_a,cc_i++,' ' ) ;
            if( z_p.FULL_2==next_kind_i )
              {
               sw_before_i=1 ;
               break ;
              }
            z_p.remove_c_v( c_w_a,cc_i ) ;
            sw_before_i=0 ;
            break ;
           }
         if( z_p.FULL_2==cc_kind_i )
           {
            sw_before_i=1 ;
            break ;
           }
         z_p.remove_c_v( c_w_a,cc_i ) ;
         sw_before_i=0 ;
         break ;
        }
      // For other key kinds, such as a pair's second half, c.c goes after the slot just written:
      // it is appended at the end, otherwise written over the next slot, with a ' ' inserted
      // before a following FULL_2 or written into the slot after for other kinds.
      if( z_p.HALF_1==cc_kind_i )
        {
         if( -1==next_kind_i )
           {
            z_p.add_c( c_w_a,c.c ) ;
            sw_before_i=1 ;
            break ;
           }
         z_p.set_c_v( c_w_a,cc_i++,c.c ) ;
         if( z_p.HALF_1==next_kind_i )
           {
            sw_before_i=1 ;
            break ;
           }
         if( z_p.FULL_2==next_kind_i )
           {
            if( cc_i==z_p.count_c_i(c_w_a) )
              {
               sw_before_i=1 ;
               break ;
              }
            z_p.insert_c_v( c_w_a,cc_i++,' ' ) ;
            sw_before_i=1 ;
            break ;
           }
         z_p.set_c_v( c_w_a,cc_i,' ' ) ;
         sw_before_i=0 ;
         break ;
        }
      // Over a FULL_2 character c.c is appended or inserted after the written slot; over other
      // kinds it overwrites the next slot.
      if( z_p.FULL_2==cc_kind_i )
        {
         if( -1==next_kind_i )
           {
            z_p.add_c( c_w_a,c.c ) ;
            sw_before_i=1 ;
            break ;
           }
         z_p.insert_c_v( c_w_a,cc_i++,c.c ) ;
         sw_before_i=1 ;
         break ;
        }
      z_p.set_c_v( c_w_a,cc_i,c.c ) ;
      sw_before_i=0 ;
      break ;
     }
   // Drops UNION_0 characters left at cc_i from the replaced character.
   if( 1==sw_before_i )
     {
      while( cc_i<z_p.count_c_i(c_w_a) )
        {
         if( z_p.UNION_0==z_p.kind_code(z_p.at_c(c_w_a,cc_i++)) )
            z_p.remove_c_v( c_w_a,--cc_i ) ;
         else
            break ;
        }
     }
   // The cursor advances while the text still fits. Example: length0 5, formx_i 3 and a key of
   // width 1 give 3+1<5, so the cursor moves on; at formx_i 4 the sum reaches 5 and the field
   // completes through fin_check_b, except in a DATA, JUDGE or SET step whose item has mark2_c
   // '/', where 1 is returned without a commit.
   if( 1==sw_before_i || 0==sw_before_i )
     {
      if( !check_length_b() )
         sw_before_i=9 ;
      else
        {
         if( formx_i+z_p.form_length(c.c)<data_p.length0 )
           {
            // sw_surrogate+1 steps over both halves of a pair.
            unicodex_i+=sw_surrogate+1 ;
            formx_i+=z_p.form_length( c.c ) ;
            sw_ii=2 ;
           }
         else if( !fin_check_b(c_w_a) )
            sw_before_i=9 ;
         else if( '/'==z_p.at_da(z_mt_p.program_p.da_now_ap,z_mt_p.program_p.now_cnt).mark2_c && z_p.e4s_b(z_mt_p.program_p.now_kind_s,"DATA","JUDGE","SET") )
           {
            sw_ii=1 ;
            sw_before_i=5 ;
           }
         else
           {
            keyboard_ok_v() ;
            sw_ii=0 ;
           }
        }
     }
   // Accepted keys copy c_w_a into c_key_a and store the new cursor; rejected ones leave c_key_a
   // untouched, so the next w_from_key_v discards the failed edit.
   if( 9!=sw_before_i )
     {
      // form_length changes by the key's width minus form_old.
      form_length+=z_p.form_length( c.c )-form_old ;
      key_from_w_v() ;
      form=formx_i ;
      unicode=unicodex_i ;
      display_v() ;
      sw_surrogate=0 ;
     }
   else
     {
      z_p.beep_v() ;
      display_err() ;
      sw_surrogate=0 ;
      sw_ii=-1 ;
     }
   z_p.t_v( z_p.KE,"key_press_v)2" ) ;
   return sw_ii ;
  }
/*
**	display
*/
private void display_err()
  {
   // Sets a generic input error if none is pending, shows it through display_msg_v(1), clears the
   // shared error state and sets sw_err so that the next key event calls display_msg_v(1) again.
   if( z_p.SW_OFF_0==z_mt_p.sw_err )
      z_mt_p.sw_err=z_p.SW_ERROR_5 ;
   if( z_p.e2s_b(z_p.err_s,"") )
      z_p.err_s="*(input)*" ;
   if( z_p.SW_ERROR_5==z_mt_p.sw_err )
     {
      z_mt_p.program_p.display_msg_v( 1 ) ;
      z_mt_p.sw_err=z_p.SW_OFF_0 ;
      z_p.err_s="" ;
      sw_err=1 ;
     }
  }
/*
**	種類のチェック
*/
public int check_key_s( ii_zz_l c_ni,char type_ci,int i_ii,ii_data_l data_ni )
  {
   // Returns 0 when the character is allowed at position i_ii under type code type_ci and 1
   // otherwise. The holder c_ni lets the check rewrite the character for the caller. The loop is a
   // breakable block in which sw_ii stays 9 (reject) unless a rule sets 0.
   z_p.t_v( z_p.KE,"check_key_s(" ) ;
   int sw_ii=9 ;
   while( true )
     {
      if( 'R'==data_ni.type2_c )
        {
         if( z_p.is_lower_b( c_ni.c ) )
            c_ni.c=z_p.to_upper_c( c_ni.c ) ;
         else if( z_p.is_upper_b( c_ni.c ) )
            c_ni.c=z_p.to_lower_c( c_ni.c ) ;
        }
      if( 'X'==data_ni.type2_c && z_p.e3c_b( c_ni.c,'{','}' ) )
         break ;
      if( 'I'==data_ni.type2_c && z_p.e5c_b( c_ni.c,'I','O','i','o' ) )
         break ;
      if( '!'==type_ci )
        {
         sw_ii=0 ;
         break ;
        }
      // HALF_1 characters under 'J' pass only in '!'..'~' and are shifted by 0xfee0 to the
      // full-width forms U+FF01..U+FF5E, e.g. 'A' (0x41) becomes 0xFF21.
      if( z_p.HALF_1==z_p.kind_code(c_ni.c) )
        {
         if( 'J'==type_ci )
           {
            if( ('!'<=c_ni.c && '~'>=c_ni.c) )
              {
               c_ni.c=(char) (z_p.to_c_i(c_ni.c)+0xfee0) ;
               sw_ii=0 ;
               break ;
              }
            break ;
           }
        }
      else if( z_p.KANA_3!=z_p.kind_code(c_ni.c) )
        {
         // Characters neither HALF_1 nor KANA_3: 'J' accepts them; outside the EN language '*' and
         // '/' accept any of them, and 'N' and ':' accept FULL_2. Full-width U+FF01..U+FF5E is
         // shifted down by 0xfee0 and then goes through the ASCII rules below; anything else is
         // rejected.
         if( 'J'==type_ci )
           {
            sw_ii=0 ;
            break ;
           }
         if( !z_p.e2s_b(z_p.lang_s,"EN") )
           {
            if( z_p.find_char_b( type_ci,"*/" ) )
              {
               sw_ii=0 ;
               break ;
              }
            if( z_p.FULL_2==z_p.kind_code(c_ni.c) && z_p.find_char_b( type_ci,"N:" ) )
              {
               sw_ii=0 ;
               break ;
              }
           }
         if( (0xff01<=c_ni.c && 0xff5e>=c_ni.c) )
           {
            c_ni.c=(char) (z_p.to_c_i(c_ni.c)-0xfee0) ;
           }
         else
            break ;
        }
      else
        {
         // KANA_3 characters pass only when type2_c is 'K'.
         if( 'K'==data_ni.type2_c )
           {
            sw_ii=0 ;
            break ;
           }
         break ;
        }
      // Type ':' rejects a space and the characters \ / : * ? " < > | ' and accepts everything
      // else.
      if( ':'==type_ci )
        {
         if( z_p.find_char_b(c_ni.c," \\/:*?\"<>|'") )
            break ;
         else
           {
            sw_ii=0 ;
            break ;
           }
        }
      // Digits are rejected by 'Z' and, at position 0, by 'M' and 'N', and accepted otherwise;
      // types '9', 'D' and 'T' reject everything that is not a digit.
      if( z_p.is_digit_b(c_ni.c) )
        {
         if( 0==i_ii && z_p.find_char_b(type_ci,"MN") )
            break ;
         if( 'Z'==type_ci )
            break ;
         sw_ii=0 ;
         break ;
        }
      if( z_p.find_char_b(type_ci,"9DT") )
         break ;
      // '.' is allowed for '+' and '-' only when length2 is not 0, and for 'F'; '-' only at
      // position 0 for '-' and anywhere for 'F'; 'E', 'e' and '+' for 'F'; '+', '-' and 'F' reject
      // everything else.
      if( '.'==c_ni.c )
        {
         if( z_p.find_char_b(type_ci,"+-") )
           {
            if( 0!=data_ni.length2 )
              {
               sw_ii=0 ;
               break ;
              }
            break ;
           }
         else if( 'F'==type_ci )
           {
            sw_ii=0 ;
            break ;
           }
        }
      if( '-'==c_ni.c )
        {
         if( '-'==type_ci )
           {
            if( 0==i_ii )
              {
               sw_ii=0 ;
               break ;
              }
            break ;
           }
         else if( '+'==type_ci )
            break ;
         else if( 'F'==type_ci )
           {
            sw_ii=0 ;
            break ;
           }
        }
      if( 'E'==z_p.to_upper_c(c_ni.c) || '+'==c_ni.c )
        {
         if( 'F'==type_ci )
           {
            sw_ii=0 ;
            break ;
           }
        }
      if( z_p.find_char_b(type_ci,"+-F") )
         break ;
      // Lowercase letters stay as typed for type2_c 'L', 'R' or '#'; otherwise letters are
      // accepted and uppercased for the listed type codes and rejected for the rest.
      if( z_p.is_letter_b(c_ni.c) )
        {
         if( z_p.is_lower_b(c_ni.c) )
           {
            if( z_p.find_char_b(type_ci,"!") || z_p.e4c_b(data_ni.type2_c,'L','R','#') )
              {
               sw_ii=0 ;
               break ;
              }
           }
         if( z_p.find_char_b(type_ci," ABCHIMNSUVZ/*#") )
           {
            sw_ii=0 ;
            c_ni.c=z_p.to_upper_c( c_ni.c ) ;
           }
         break ;
        }
      // Other characters: 'A' and 'Z' reject; ' ', 'S' and 'U' reject ] ` ~ { }; 'M' and 'N'
      // accept only '_' after position 0; 'C' only '-'; 'B' only - . space $ / + %; 'I' rejects
      // the same set as ':'; 'U' and 'V' reject a space; the remaining codes accept.
      if( z_p.find_char_b(type_ci,"AZ") )
         break ;
      if( z_p.find_char_b(type_ci," SU") && z_p.find_char_b(c_ni.c,"]`~{}") )
         break ;
      if( z_p.find_char_b(type_ci,"MN") )
        {
         if( '_'==c_ni.c && 0!=i_ii )
           {
            sw_ii=0 ;
            break ;
           }
         break ;
        }
      if( 'C'==type_ci )
        {
         if( '-'==c_ni.c )
           {
            sw_ii=0 ;
            break ;
           }
         break ;
        }
      if( 'B'==type_ci )
        {
         if( z_p.find_char_b(c_ni.c,"-. $/+%") )
           {
            sw_ii=0 ;
            break ;
           }
         break ;
        }
      if( 'I'==type_ci && z_p.find_char_b(c_ni.c," \\/:*?\"<>|'") )
         break ;
      if( ' '==c_ni.c && z_p.find_char_b(type_ci,"UV") )
         break ;
      sw_ii=0 ;
      break ;
     }
   // When input_s is set, an accepted character is also passed to the field's INPUT section
   // through z_p.input_c, and an error raised there rejects it.
   if( 0==sw_ii )
     {
      if( !z_p.e2s_b(data_p.input_s,"") )
        {
         z_p.input_c=c_ni.c ;
         z_mt_p.program_p.section_n.section( "INPUT",data_p,0 ) ;
         if( z_p.SW_ERROR_5==z_mt_p.sw_err )
           {
            z_p.t_v( z_p.KE,"check_key_s)1" ) ;
            return 1 ;
           }
         z_p.t_v( z_p.KE,"check_key_s)2" ) ;
         return 0 ;
        }
      z_p.t_v( z_p.KE,"check_key_s)3" ) ;
      return 0 ;
     }
   // A rejection records the character in err_s for display_err unless an error is already
   // pending.
   if( z_p.SW_OFF_0==z_mt_p.sw_err )
     {
      z_mt_p.sw_err=z_p.SW_ERROR_5 ;
      z_p.err_s=z_p.to_c_s(c_ni.c)+" *(input)*" ;
     }
   z_p.t_v( z_p.KE,"check_key_s)4" ) ;
   return 1;
  }
/*
**	key_down()
*/
public int key_down_v( System.Windows.Forms.Keys Keys_ni,bool shift_bi,bool control_bi )
  {
   z_p.t_v( z_p.KE,"key_down_v(" ) ;
   if( 1==sw_err )
     {
      z_mt_p.program_p.display_msg_v( 1 ) ;
      sw_err=0 ;
     }
   // Only Shift with Right, Left or End keeps the selection highlight; any other key redraws the
   // field without it.
   if( (Keys_ni!=System.Windows.Forms.Keys.Right && Keys_ni!=System.Windows.Forms.Keys.Left && Keys_ni!=System.Windows.Forms.Keys.End) || !shift_bi )
     {
      if( -1!=key_copy_start )
        {
         display_v() ;
         key_copy_start=-1 ;
        }
     }
   // sw_ii 1 means the key leaves the field, otherwise 1 is returned and editing goes on;
   // before_si marks a Backspace that has moved left and now deletes.
   int sw_ii=0 ;
   int before_si=0 ;
   System.Windows.Forms.Keys Keys_i=Keys_ni ;
   if( z_p.e3k_b(Keys_i,System.Windows.Forms.Keys.Back,System.Windows.Forms.Keys.Delete) )
     {
      // Backspace at position 0 does nothing.
      if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.Back) && 0!=unicode )
        {
         if( control_bi )
           {
            // Ctrl+Backspace deletes everything before the cursor; for 'M' and 'N' it is skipped
            // when the character that would become first is '_' or a digit, since check_key_s
            // rejects those at position 0.
            if( z_p.find_char_b(get_type_s(unicode),"MN") && '_'!=z_p.at_c(c_w_a,unicode) && !z_p.is_digit_b(z_p.at_c(c_w_a,unicode)) )
              {
               w_from_key_v() ;
               z_p.remove_range_c_v( c_w_a,0,unicode ) ;
               if( check_length_b() && check_change_type_all_b() )
                 {
                  key_from_w_v() ;
                  form_length=z_p.form_length(z_p.to_ca_s(c_w_a)) ;
                  form=unicode=0 ;
                  display_v() ;
                 }
              }
           }
         else
           {
            // Plain Backspace moves one character left, two for a surrogate pair, and falls into
            // the delete step with form_old set to the width of that character.
            unicode-- ;
            form-=z_p.form_length( z_p.at_c(c_key_a,unicode) ) ;
            if( z_p.is_surrogate_b(z_p.at_c( c_key_a,unicode )) && 0<unicode )
               unicode-- ;
            form_old=z_p.form_length( z_p.at_c(c_key_a,unicode) ) ;
            before_si=1 ;
           }
        }
      if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.Delete) || 1==before_si )
        {
         // Delete needs a character under the cursor; for 'M' and 'N' at position 0 it is refused
         // when the second character, which would move to the front, is '_' or a digit.
         if( 0!=form_old )
           {
            if( !z_p.find_char_b(get_type_s(unicode),"MN") || 0!=unicode || 1>=z_p.count_c_i(c_w_a) || ('_'!=z_p.at_c(c_w_a,1) && !z_p.is_digit_b(z_p.at_c(c_w_a,1))) )
              {
               w_from_key_v() ;
               if( !control_bi )
                 {
                  // Removes both halves of a pair, then any UNION_0 characters that followed.
                  if( z_p.is_surrogate_b(z_p.at_c(c_w_a,unicode)) )
                     z_p.remove_c_v( c_w_a,unicode ) ;
                  z_p.remove_c_v( c_w_a,unicode ) ;
                  for( ; ; )
                    {
                     if( unicode<z_p.count_c_i(c_w_a) && z_p.UNION_0==z_p.kind_code(z_p.at_c(c_w_a,unicode)) )
                        z_p.remove_c_v( c_w_a,unicode ) ;
                     else
                        break ;
                    }
                  form_length-=form_old ;
                 }
               else
                 {
                  // Ctrl+Delete removes everything from the cursor to the end.
                  z_p.remove_range_c_v( c_w_a,unicode,z_p.count_c_i(c_w_a)-unicode ) ;
                  form_length=z_p.form_length(z_p.to_ca_s(c_w_a)) ;
                 }
               // Deletion moves characters to new positions, so each one is rechecked; when a
               // check fails c_key_a keeps the old text.
               if( check_length_b() && check_change_type_all_b() )
                 {
                  key_from_w_v() ;
                  display_v() ;
                 }
              }
           }
        }
     }
   else if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.Left) )
     {
      // Left at position 0 leaves the field; otherwise it steps back over a pair's second half and
      // over UNION_0 characters to the start of the previous character.
      if( 0==unicode )
         sw_ii=1 ;
      else
        {
         unicode-- ;
         if( z_p.is_surrogate_b(z_p.at_c( c_key_a,unicode )) && 0<unicode )
            unicode-- ;
         for( ; ; )
           {
            if( 0<unicode && z_p.UNION_0==z_p.kind_code(z_p.at_c(c_key_a,unicode)) )
               unicode-- ;
            else
               break ;
           }
         form-=z_p.form_length( z_p.at_c(c_key_a,unicode) ) ;
         if( shift_bi )
            key_copy_v(0) ;
        }
     }
   else if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.Right) )
     {
      // Right leaves the field at the end, or when the next step would reach length0, unless Shift
      // is held; Shift starts a selection at the current position.
      if( 0==form_old || form+form_old>=data_p.length0 )
        {
         if( !shift_bi )
            sw_ii=1 ;
        }
      else
        {
         if( shift_bi && -1==key_copy_start )
           {
            key_copy_start=unicode ;
            key_copy_form=form ;
           }
         if( z_p.is_surrogate_b(z_p.at_c( c_key_a,unicode )) )
            unicode++ ;
         form+=form_old ;
         unicode++ ;
         for( ; ; )
           {
            if( unicode<z_p.count_c_i(c_key_a) && z_p.UNION_0==z_p.kind_code(z_p.at_c(c_key_a,unicode)) )
               unicode++ ;
            else
               break ;
           }
         if( shift_bi )
            key_copy_v(0) ;
        }
     }
   else if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.Insert) )
     {
      if( !sw_insert_b )
         sw_insert_b=true ;
      else
         sw_insert_b=false ;
     }
   else if( z_p.e3k_b(Keys_i,System.Windows.Forms.Keys.PageDown,System.Windows.Forms.Keys.PageUp) )
     {
     }
   else if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.Home) )
     {
      // Home and End leave the field in a START step; otherwise Home moves the cursor to position
      // 0.
      if( z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START") )
         sw_ii=1 ;
      else if( 0!=z_p.count_c_i(c_key_a) && 0!=unicode )
         unicode=form=0 ;
     }
   else if( z_p.e2k_b(Keys_i,System.Windows.Forms.Keys.End) )
     {
      if( z_p.e2s_b(z_mt_p.program_p.now_kind_s,"START") )
         sw_ii=1 ;
      else if( 0!=z_p.count_c_i(c_key_a) )
        {
         if( shift_bi && -1==key_copy_start )
           {
            key_copy_start=unicode ;
            key_copy_form=form ;
           }
         // End moves to the last character, then one past it if its width still fits within
         // length0; Shift+End highlights through the last character (key_copy_v(1)).
         unicode=z_p.count_c_i(c_key_a)-1 ;
         form=z_p.form_length(z_p.to_ca_s(c_key_a),unicode) ;
         if( form+z_p.form_length(z_p.at_c(c_key_a,unicode))<data_p.length0 )
           {
            form+=z_p.form_length(z_p.at_c(c_key_a,unicode)) ;
            unicode++ ;
           }
         if( shift_bi )
            key_copy_v(1) ;
        }
     }
   else
      sw_ii=1 ;
   // Each key that does not leave the field returns 1 here.
   if( 1!=sw_ii )
      return 1 ;
   w_from_key_v() ;
   // Left, Escape, Up and Shift+Tab leave without fin_check_b. For date types with date_ymd_s not
   // 'Y', the first eight characters are put back from display order into stored order, undoing
   // set_key_s: with 'M' the display order s4 s5 s6 s7 s0 s1 s2 s3 becomes s0..s7 again.
   if( System.Windows.Forms.Keys.Left==Keys_ni || System.Windows.Forms.Keys.Escape==Keys_ni || System.Windows.Forms.Keys.Up==Keys_ni || (System.Windows.Forms.Keys.Tab==Keys_ni && false!=shift_bi) )
     {
      if( z_p.e4s_b(type_s,"D","T","E") && !z_p.e2s_b(z_p.date_ymd_s,"Y") && 7<z_p.count_c_i(c_key_a) )
        {
         z_p.set_c_v( c_w_a,0,z_p.at_c(c_key_a,4) ) ;
         z_p.set_c_v( c_w_a,1,z_p.at_c(c_key_a,5) ) ;
         z_p.set_c_v( c_w_a,2,z_p.at_c(c_key_a,6) ) ;
         z_p.set_c_v( c_w_a,3,z_p.at_c(c_key_a,7) ) ;
         if( z_p.e2s_b(z_p.date_ymd_s,"D") )
           {
            z_p.set_c_v( c_w_a,4,z_p.at_c(c_key_a,2) ) ;
            z_p.set_c_v( c_w_a,5,z_p.at_c(c_key_a,3) ) ;
            z_p.set_c_v( c_w_a,6,z_p.at_c(c_key_a,0) ) ;
            z_p.set_c_v( c_w_a,7,z_p.at_c(c_key_a,1) ) ;
           }
         else
           {
            z_p.set_c_v( c_w_a,4,z_p.at_c(c_key_a,0) ) ;
            z_p.set_c_v( c_w_a,5,z_p.at_c(c_key_a,1) ) ;
            z_p.set_c_v( c_w_a,6,z_p.at_c(c_key_a,2) ) ;
            z_p.set_c_v( c_w_a,7,z_p.at_c(c_key_a,3) ) ;
           }
        }
      keyboard_ok_v() ;
      return 0 ;
     }
   // In a DATA, JUDGE or SET step whose item has mark2_c '/', only Enter may leave the field here.
   if( '/'==z_p.at_da(z_mt_p.program_p.da_now_ap,z_mt_p.program_p.now_cnt).mark2_c && z_p.e4s_b(z_mt_p.program_p.now_kind_s,"DATA","JUDGE","SET") && System.Windows.Forms.Keys.Enter!=Keys_ni)
     {
      z_p.beep_v() ;
      display_err() ;
      return 1 ;
     }
   // Enter and the other exit keys commit only if fin_check_b accepts the text.
   if( fin_check_b(c_w_a) )
     {
      keyboard_ok_v() ;
      return 0 ;
     }
   z_p.beep_v() ;
   display_err() ;
   return 1 ;
  }
/*
**	keyboard_ok()
*/
private void keyboard_ok_v()
  {
   z_p.t_v( z_p.KE,"keyboard_ok_v(" ) ;
   // Stores the working copy, which fin_check_b may have trimmed, draws the caret in its off
   // state, then clears sw_keyboard so caret_v stops drawing.
   data_p.data_s=z_p.to_ca_s( c_w_a ) ;
   caret_v(0) ;
   z_mt_p.sw_keyboard=0 ;
   z_p.t_v( z_p.KE2,"z_mt_p.sw_keyboard=0;keyboard_ok_v()" ) ;
  }
/*
**	最終チェック
*/
private bool fin_check_b( ArrayList c_a_ai )
  {
   z_p.t_v( z_p.KE,"fin_check_b(" ) ;
   string dd_s="" ;
   int len_i=z_p.length(z_p.to_ca_s(c_a_ai)) ;
   // For '+' and '-' leading zeros of the integer part are removed, keeping one digit before the
   // point, then trailing zeros after a point and a trailing point: '-007.50' becomes '-7.5' and
   // '0.0' becomes '0'. These removals are made on c_a_ai, which callers pass as c_w_a.
   if( z_p.e3s_b(type_s,"-","+") )
     {
      int dot ;
      dot=z_p.index2ac_i( c_a_ai,'.' ) ;
      if( -1==dot ) dot=z_p.count_c_i( c_a_ai ) ;
      dot-- ;
      int cnt_i=0 ;
      for( ; dot>cnt_i; cnt_i++ )
        {
         if( '-'==z_p.at_c(c_a_ai,cnt_i) ) continue ;
         if( '0'==z_p.at_c(c_a_ai,cnt_i) )
           {
            z_p.remove_c_v( c_a_ai,cnt_i ) ;
            cnt_i-- ;
            dot-- ;
           }
         else
            break ;
        }
      if( -1!=z_p.index2ac_i(c_a_ai,'.') )
        {
         cnt_i=z_p.count_c_i(c_a_ai)-1 ;
         for( ; 0<=cnt_i; cnt_i-- )
           {
            if( '0'==z_p.at_c(c_a_ai,cnt_i) )
               z_p.remove_c_v( c_a_ai,cnt_i ) ;
            else
               break ;
           }
        }
      if( 0<z_p.count_c_i(c_a_ai) && '.'==z_p.at_c(c_a_ai,z_p.count_c_i(c_a_ai)-1 ) ) z_p.remove_c_v( c_a_ai,z_p.count_c_i(c_a_ai)-1 ) ;
      len_i=z_p.length(z_p.to_ca_s(c_a_ai)) ;
     }
   int sw_ii=9 ;
   while( true )
     {
      // '-' type: a leading minus needs a digit 1-9 somewhere after it, so '-0' is refused.
      if( z_p.e2s_b(type_s,"-") && 0<len_i && '-'==z_p.at_c(c_a_ai,0) )
        {
         for( int cnt_i=0; cnt_i<z_p.count_c_i(c_a_ai); cnt_i++ )
           {
            char c_i=z_p.at_c(c_a_ai,cnt_i) ;
            if( '1'<=c_i && '9'>=c_i )
              {
               sw_ii=0 ;
               break ;
              }
           }
         if( 0==sw_ii )
            break ;
         return false ;
        }
      // '+' type refuses any minus sign.
      if( z_p.e2s_b(type_s,"+") )
        {
         for( int cnt_i=0; cnt_i<z_p.count_c_i(c_a_ai); cnt_i++ )
            if( '-'==z_p.at_c(c_a_ai,cnt_i) )
               return false ;
        }
      // 'F': empty text passes; otherwise it must parse as a double, and its reformatted text must
      // fit in length0.
      if( z_p.e2s_b(type_s,"F") )
        {
         dd_s=z_p.to_ca_s( c_a_ai ) ;
         if( z_p.e2s_b(dd_s,"") )
            return true ;
         w_o=z_p.to_double_o( dd_s,'-',0,0 ) ;
         if( !z_p.return_b ) return false ;
         dd_s=z_p.to_o_s( w_o ) ;
         if( z_p.length(dd_s)>data_p.length0 )
            return false ;
         return true ;
        }
      sw_ii=0 ;
      break ;
     }
   // For text types length2 acts as a minimum length, e.g. length2 3 refuses 'AB'.
   if( data_p.length2>len_i && !z_p.e7s_b(type_s,"+","-","F","D","T","E") )
      return false ;
   if( !z_p.e4s_b(type_s,"D","T","E") )
      return true ;
   return date_time_b( len_i,c_a_ai ) ;
  }
/*
**	日付／時刻のチェック
*/
private bool date_time_b( int len_i,ArrayList c_a_ai )
  {
   z_p.t_v( z_p.KE,"date_time_b(" ) ;
   int cnt_i=0 ;
   int ym_s=-1 ;
   int day1_s=-1 ;
   int day2_s=-1 ;
   int time_s=-1 ;
   string date_ymd_s ;
   // Date-only fields (D, or E with length1 under 17) accept 0, 2, 4 or 8 characters and start
   // from sql_date_s; other fields also accept 12, 14 or 17 and start from sql_time_s.
   if( z_p.e2s_b(type_s,"D") || 17>data_p.length1 && z_p.e2s_b(type_s,"E") )
     {
      if( !z_p.e5i_b(len_i,0,2,4,8) ) return false ;
      date_ymd_s=z_mt_p.sql_n.sql_date_s() ;
     }
   else
     {
      if( !z_p.e8i_b(len_i,0,2,4,8,12,14,17) ) return false ;
      date_ymd_s=z_mt_p.sql_n.sql_time_s() ;
     }
   // Empty input stays empty for D and T with length2 0; otherwise it is replaced by the whole
   // sql_date_s or sql_time_s string.
   if( 0==len_i )
     {
      if( 0==data_p.length2 && z_p.e3s_b(type_s,"D","T") ) return true ;
      z_p.clear_c_v( c_a_ai ) ;
      for( cnt_i=0; z_p.length(date_ymd_s)>cnt_i; cnt_i++ )
         z_p.add_c( c_a_ai,z_p.at_s_c(date_ymd_s,cnt_i) ) ;
     }
   else
     {
      time_s=day2_s=day1_s=ym_s=-1 ;
      // Partial input overlays two-character pieces on the first eight characters of that string,
      // at offsets set by len_i and date_ymd_s: with date_ymd_s not 'D' and input '0315', '03'
      // goes to today_c8[4..5] and '15' to [6..7], while [0..3] keep the string's characters.
      for( cnt_i=0; 8>cnt_i; cnt_i++ )
         today_c8[cnt_i]=z_p.at_s_c( date_ymd_s,cnt_i ) ;
      if( 2==len_i )
         time_s=0 ;
      else if( 4==len_i )
        {
         if( !z_p.e2s_b(z_p.date_ymd_s,"D") )
           {
            day2_s=0 ;
            time_s=2 ;
           }
         else
           {
            time_s=0 ;
            day2_s=2 ;
           }
        }
      else if( 6==len_i )
        {
         if( z_p.e2s_b(z_p.date_ymd_s,"Y") )
           {
            day1_s=0 ;
            day2_s=2 ;
            time_s=4 ;
           }
         else if( z_p.e2s_b(z_p.date_ymd_s,"M") )
           {
            day2_s=0 ;
            time_s=2 ;
            day1_s=4 ;
           }
         else
           {
            time_s=0 ;
            day2_s=2 ;
            day1_s=4 ;
           }
        }
      else if( 8<=len_i )
        {
         if( z_p.e2s_b(z_p.date_ymd_s,"Y") )
           {
            ym_s=0 ;
            day1_s=2 ;
            day2_s=4 ;
            time_s=6 ;
           }
         else if( z_p.e2s_b(z_p.date_ymd_s,"M") )
           {
            day2_s=0 ;
            time_s=2 ;
            ym_s=4 ;
            day1_s=6 ;
           }
         else
           {
            time_s=0 ;
            day2_s=2 ;
            ym_s=4 ;
            day1_s=6 ;
           }
        }
      if( -1!=ym_s )
         for( cnt_i=0; 2>cnt_i; cnt_i++ )
            today_c8[cnt_i]=z_p.at_c( c_a_ai,ym_s++ ) ;
      if( -1!=day1_s )
         for( cnt_i=2; 4>cnt_i; cnt_i++ )
            today_c8[cnt_i]=z_p.at_c( c_a_ai,day1_s++ ) ;
      if( -1!=day2_s )
         for( cnt_i=4; 6>cnt_i; cnt_i++ )
            today_c8[cnt_i]=z_p.at_c( c_a_ai,day2_s++ ) ;
      if( -1!=time_s )
         for( cnt_i=6; 8>cnt_i; cnt_i++ )
            today_c8[cnt_i]=z_p.at_c( c_a_ai,time_s++ ) ;
      // The eight assembled characters must come back unchanged from date_good_s; they then
      // replace or extend the first eight entries of c_a_ai.
      string ccx_i=z_p.to_cx_s( today_c8,8 ) ;
      if( !z_p.e2s_b(ccx_i,z_p.date_good_s(ccx_i,0)) )
         return false ;
      for( cnt_i=0; 8>cnt_i; cnt_i++ )
         if( z_p.count_c_i(c_a_ai)>cnt_i )
            z_p.set_c_v( c_a_ai,cnt_i,today_c8[cnt_i] ) ;
         else
            z_p.add_c( c_a_ai,today_c8[cnt_i] ) ;
     }
   // Date-time fields are padded with '0' to 17 characters and must equal what date_time_good_s
   // returns for them.
   if( z_p.e2s_b(type_s,"T") || 16<data_p.length1 && z_p.e2s_b(type_s,"E") )
     {
      cnt_i=z_p.count_c_i( c_a_ai ) ;
      for( ; 17>cnt_i; cnt_i++ )
         z_p.add_c( c_a_ai,'0' ) ;
      string ccx_i=z_p.to_ca_s( c_a_ai ) ;
      if( !z_p.e2s_b(ccx_i,z_p.date_time_good_s(ccx_i)) )
         return false ;
     }
   return true ;
  }
/*
**	caret_set()
*/
public void caret_set_v()
  {
   z_p.t_v( z_p.KE,"caret_set_v(" ) ;
   // When either flag is set, draws the caret and moves the state from sw_on_keyboard to
   // sw_keyboard 1.
   if( 0!=z_mt_p.sw_keyboard || z_p.SW_OFF_0!=z_mt_p.sw_on_keyboard )
     {
      caret_v() ;
      z_mt_p.sw_on_keyboard=z_p.SW_OFF_0 ;
      z_mt_p.sw_keyboard=1 ;
      z_p.t_v( z_p.KE2,"z_mt_p.sw_on_keyboard=0;caret_set_v()" ) ;
      z_p.t_v( z_p.KE2,"z_mt_p.sw_keyboard=1;caret_set_v()" ) ;
     }
   z_p.t_v( z_p.KE,"caret_set_v)" ) ;
  }
/*
**	caret()
*/
public void caret_v()
  {
   // The caret is drawn off when focus is FOCUS_OFF_M1 or when neither keyboard flag is set.
   caret_v( (z_p.FOCUS_OFF_M1==z_mt_p.sw_focus || (z_p.SW_OFF_0==z_mt_p.sw_on_keyboard && 0==z_mt_p.sw_keyboard) ? z_p.SW_OFF_0 : z_p.SW_ON_1) ) ;
  }
/*
**	caret()
*/
public void caret_v( int on_ii )
  {
   z_p.t_v( z_p.KE,"caret_v(" ) ;
   // Nothing is drawn outside keyboard mode, or when scroll_set_b rejects the position
   // x=column+form, y=line.
   if( 0==z_mt_p.sw_keyboard && z_p.SW_OFF_0==z_mt_p.sw_on_keyboard )
     {
      z_p.t_v( z_p.KE,"caret_v)1" ) ;
      return ;
     }
   string c_s ;
   ii_zz_l x=new ii_zz_l(), y=new ii_zz_l() ;
   x.i=column+form ;
   y.i=line ;
   if( !z_mt_p.program_p.scroll_set_b(x,y) )
     {
      z_p.t_v( z_p.KE,"caret_v)2" ) ;
      return ;
     }
   // c_s takes the character under the cursor with its surrogate partner or trailing UNION_0
   // characters, so the whole glyph is redrawn; form_old gets the width of its first character, or
   // 0 past the end, where a space is drawn.
   if( z_p.count_c_i(c_key_a)>unicode )
     {
      c_s=z_p.to_c_s(z_p.at_c(c_key_a,unicode)) ;
      if( z_p.is_surrogate_b(z_p.at_c(c_key_a,unicode)) && z_p.count_c_i(c_key_a)>(unicode+1) )
         c_s+=z_p.at_c(c_key_a,unicode+1) ;
      else
        {
         int after_unicode_i=unicode+1 ;
         for( ; ; )
           {
            if( after_unicode_i<z_p.count_c_i(c_key_a) && z_p.UNION_0==z_p.kind_code(z_p.at_c(c_key_a,after_unicode_i)) )
               c_s+=z_p.at_c(c_key_a,after_unicode_i) ;
            else
               break ;
            after_unicode_i++ ;
           }
        }
      form_old=z_p.form_length( z_p.at_s_c(c_s,0) ) ;
     }
   else
     {
      c_s=" " ;
      form_old=0 ;
     }
   try
     {
      // On: white text on black, or on dark gray in insert mode; off: black text on the field's
      // own brush. Exceptions thrown while drawing are caught and ignored.
      if( null!=data_p )
         z_mt_p.text_renderer_b( z_p.Graphics_n,z_p.set_display_s(data_p.type2_c,c_s),x.i,y.i,data_p.Font_n,(1==on_ii ? System.Drawing.Color.White : System.Drawing.Color.Black),(1==on_ii ? z_p.Brush_nx[(!sw_insert_b ? z_p.BLACK : z_p.DARKGRAY)] : data_p.Brush_n),0.0f,0.0f,0 ) ;
     }
   catch( System.Exception )
     {
      ;
     }
   z_p.t_v( z_p.KE,"caret_v)3" ) ;
  }
/*
**	ending_position()
*/
public bool end_position_b()
  {
   z_p.t_v( z_p.KE,"end_position_b(" ) ;
   // True when the cursor is on no character or the character under it reaches length0; Right in
   // key_down_v uses the same test.
   if( form+form_old>=data_p.length0 || 0==form_old ) return true ;
   return false ;
  }
/*
**	get_unicode()
*/
public int get_unicode()
  {
   return unicode ;
  }
/*
**	カレット行(line)
*/
public int caret_line()
  {
   return line ;
  }
/*
**	カレット桁(column)
*/
public int caret_column()
  {
   return column ;
  }
/*
**	カレット桁(column)最終
*/
public int caret_column_end_b()
  {
   // Screen column just past the field.
   return column+data_p.length0 ;
  }
/*
**	カレット桁(column+form)
*/
public int caret_column_form()
  {
   return column+form ;
  }
/*
**	現在桁の長さ
*/
public int caret_length()
  {
   // Width of the character under the cursor, or 1 past the end.
   return( z_p.count_c_i(c_key_a)<=unicode ? 1 : z_p.form_length(z_p.to_c_s(z_p.at_c(c_key_a,unicode)))) ;
  }
/*
**	keyboard()
*/
public void keyboard_v( ii_data_l data_ni,int line_ii,int column_ii,int sw_caret_keep_ii,string kind_si )
  {
   z_p.t_v( z_p.KE,"keyboard_v(" ) ;
   // Each call starts a fresh session: no selection, overwrite mode, and the position set from the
   // caller's offsets.
   key_copy_start=-1 ;
   line=line_ii+data_ni.line ;
   column=column_ii+data_ni.column ;
   data_p=data_ni ;
   sw_insert_b=false ;
   // A blank or empty type1_s becomes '/' in a SET step and 'S' otherwise.
   type_s=( z_p.e3s_b(data_p.type1_s," ","") ? (z_p.e2s_b(kind_si,"SET") ? "/" : "S") : data_p.type1_s) ;
   set_key_s( data_p.data_s,0,sw_caret_keep_ii ) ;
   if( z_p.e6s_b(type_s,"+","-","D","T","E") ) display_v() ;
   z_mt_p.sw_on_keyboard=z_p.SW_ON_1 ;
   caret_v() ;
   z_p.t_v( z_p.KE2,"z_mt_p.sw_on_keyboard=1;keyboard_v()" ) ;
   // The IME is turned on for type codes starting with '*' or 'J' when the language is not EN, and
   // turned off otherwise.
   if( !z_p.e2s_b(z_p.lang_s,"EN") && z_p.find_char_b(z_p.at_s_c(type_s,0),"*J") )
      z_mt_p.on_ime_v() ;
   else
      z_mt_p.off_ime_v() ;
   z_p.t_v( z_p.KE,"keyboard_v)" ) ;
  }
/*
**	get_key()
*/
public string get_key_s()
  {
   z_p.t_v( z_p.KE,"get_key_s(" ) ;
   // Date types return a copy put back into stored order by date_time_b, leaving c_key_a in
   // display order; the boolean result of date_time_b is not used.
   if( z_p.e4s_b(type_s,"D","T","E") )
     {
      ArrayList ca1_a ;
      string cc= "" ;
      ca1_a=new ArrayList() ;
      ca1_a=z_p.to_ca_ca( c_key_a ) ;
      date_time_b( z_p.length(z_p.to_ca_s(ca1_a)),ca1_a ) ;
      cc=z_p.to_ca_s( ca1_a ) ;
      z_p.t_v( z_p.KE,"get_key_s)" ) ;
      return cc ;
     }
   string cc2=z_p.to_ca_s( c_key_a ) ;
   z_p.t_v( z_p.KE,"get_key_s)" ) ;
   return cc2 ;
  }
/*
**	set_key()
*/
public void set_key_s( string s_si,int unicode_ii,int sw_caret_keep_ii )
  {
   z_p.t_v( z_p.KE,"set_key_s(" ) ;
   z_p.clear_c_v( c_key_a ) ;
   int cnt_i ;
   // Unless date_ymd_s is 'Y', date text of eight or more characters is reordered for display:
   // with 'M' characters 4-7 come first, otherwise 6-7 then 4-5, followed by 0-3, and for T and E
   // any part after the eighth character follows; other text is cut to length0 characters.
   if( !z_p.e4s_b(type_s,"D","T","E") || z_p.e2s_b(z_p.date_ymd_s,"Y") || 8>z_p.length(s_si) )
      for( cnt_i=0; z_p.length(s_si)>cnt_i && data_p.length0>cnt_i; cnt_i++ )
         z_p.add_c( c_key_a,z_p.at_s_c(s_si,cnt_i) ) ;
   else
     {
      int day1_i ;
      int day2_i ;
      if( z_p.e2s_b(z_p.date_ymd_s,"M") )
        {
         day1_i=4 ;
         day2_i=6 ;
        }
      else
        {
         day1_i=6 ;
         day2_i=4 ;
        }
      for( cnt_i=0; 2>cnt_i; cnt_i++ )
         z_p.add_c( c_key_a,z_p.at_s_c(s_si,day1_i++) ) ;
      for( cnt_i=0; 2>cnt_i; cnt_i++ )
         z_p.add_c( c_key_a,z_p.at_s_c(s_si,day2_i++) ) ;
      for( cnt_i=0; 4>cnt_i; cnt_i++ )
         z_p.add_c( c_key_a,z_p.at_s_c(s_si,cnt_i) ) ;
      if( z_p.e3s_b(type_s,"T","E") && 8<z_p.length(s_si) )
         for( cnt_i=8; z_p.length(s_si)>cnt_i && data_p.length0>cnt_i; cnt_i++ )
            z_p.add_c( c_key_a,z_p.at_s_c(s_si,cnt_i) ) ;
     }
   w_from_key_v() ;
   // Unless the caller keeps the caret, the cursor moves to unicode_ii and form becomes
   // form_length of s_si up to it.
   if( z_p.SW_OFF_0==sw_caret_keep_ii )
     {
      form_length=z_p.form_length( s_si ) ;
      unicode=unicode_ii ;
      form=(0==unicode ? 0 : z_p.form_length(s_si,unicode)) ;
     }
   z_p.t_v( z_p.KE,"set_key_s)" ) ;
  }
/*
**	key_copy()
*/
public void key_copy_v(int i_ii)
  {
   z_p.t_v( z_p.KE,"key_copy_v(" ) ;
   // Highlights the characters from key_copy_start to the cursor and copies them to the clipboard,
   // including the one under the cursor when i_ii is 1; nothing happens without a selection or
   // when text_renderer_b fails.
   if( -1==key_copy_start || key_copy_start>=unicode+i_ii ) return ;
   string copy_s="" ;
   int form_i=0 ;
   int i ;
   for( i=key_copy_start; i<unicode+i_ii && i<z_p.count_c_i(c_key_a); i++ )
     {
      copy_s+=z_p.at_c( c_key_a,i ) ;
      form_i+=z_p.form_length(z_p.at_c(c_key_a,i)) ;
     }
   if( z_p.e2s_b(copy_s,"") ) return ;
   if( !z_mt_p.text_renderer_b( z_p.Graphics_n,copy_s,column+key_copy_form,line,data_p.Font_n,System.Drawing.Color.Black,z_p.Brush_n('D'),0.0f,0.0f,0 ) )
      return ;
   z_p.set_clipboard_v( copy_s ) ;
  }
/*
**	ctrl_c()
*/
public void ctrl_c_v()
  {
   z_p.t_v( z_p.KE,"ctrl_c_v(" ) ;
   string copy_s="" ;
   int form_i=0 ;
   int i ;
   // Copies from the cursor to the end of the text, whatever the selection.
   for( i=unicode; i<z_p.count_c_i(c_key_a); i++ )
     {
      copy_s+=z_p.at_c( c_key_a,i ) ;
      form_i+=z_p.form_length(z_p.at_c(c_key_a,i)) ;
     }
   z_p.set_clipboard_v( copy_s ) ;
  }
}
