/*
 * Holds one named field of a form or record: its value, a saved copy, its type code, its position
 * and lengths, and its font and brushes. Every constructor except the copy constructor first calls
 * init_v, because every later step uses the shared ii_z_l helper z_p. set_i checks and stores a
 * new value by its type code, and reports the result through the return code and z_p.err_s. The
 * color methods turn a text spec into a brush, and compare_save_b compares a value with
 * data_save_s.
 */
using System.Drawing;
using System.Windows.Forms;
using FirebirdSql.Data.FirebirdClient;

using IBM.Data.DB2;

using Fujitsu.Symfoware;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;
using Npgsql;
using Oracle.DataAccess.Client;

public class ii_data_l {
    ii_z_l   z_p;
    public string data_s = "";
    public string data_save_s = "";
    public string name_s = "";
    public string title_s = "";
    public string select_s = "";
    public string section1_s = "";
    public string section2_s = "";
    public string check_s = "";
    public string check2_s = "";
    public string click_s = ""; 
    public string message_s = "";
    public string type1_s = " ";
    public string alias_s = "";
    public string where_s = "";
    public Font Font_n;
    public Brush Brush_n;
    public Brush org_Brush_n;
    public Brush save_Brush_n;
    public string font_s;
    public int line = 0;
    public int column = 0;
    public int length0 = 0;
    public int length1 = 0;
    public int length2 = 0;
    public int filler = 1;
    public int left_cnt = -1;
    public char mark1_c = ' ';
    public char mark2_c = ' ';
    public string mark3_s = "";
    public string mark4_s = "";
    public int mark5 = 0;
    public string dictionary_check_s = "";
    public string dictionary_table_s = "";
    public string dictionary_left_s = "";
    public string input_s = "";
    public char type2_c = ' ';
//////////////////////
    public
    ii_data_l( ii_z_l z_ni ) {
	init_v( z_ni );
    }
    public
    ii_data_l( string s_si, ii_z_l z_ni ) {
	init_v( z_ni );

	// The name is upper-cased so that a name given in any case is stored the same way.
	name_s = z_p.upper_s( s_si );
    }
    public
    ii_data_l( string s1_si, string s2_si, string s_si, ii_z_l z_ni ) {
	init_v( z_ni );

	name_s = z_p.upper_s( s1_si );
	data_s = s2_si;
	// An empty type argument becomes " ", so that at_s_c(type1_s,0) in later methods always has a
	// first character to read.
	type1_s = ( z_p.e2s_b( s_si, "" ) ?
		  " " : s_si );
    }
    public
     ii_data_l( string s1_si, string s2_si, string s_si, int line_ii, int column_ii, int length0_ii, int length1_ii, int length2_ii, ii_z_l z_ni ) {
	init_v( z_ni );

	name_s = z_p.upper_s( s1_si );
	data_s = s2_si;
	type1_s = ( z_p.e2s_b( s_si, "" ) ?
		    " " : s_si );
	line = line_ii;
	column = column_ii;
	length0 = length0_ii;
	length1 = length1_ii;
	length2 = length2_ii;
    }
    public
    ii_data_l( ii_data_l da_ni ) {
	// Reference fields such as Font_n and the brushes are assigned, not cloned, so the copy shares
	// those objects with da_ni.
	z_p = da_ni.z_p;
	data_s = da_ni.data_s;
	data_save_s = da_ni.data_save_s;
	name_s = da_ni.name_s;
	title_s = da_ni.title_s;
	select_s = da_ni.select_s;
	section1_s = da_ni.section1_s;
	section2_s = da_ni.section2_s;
	check_s = da_ni.check_s;
	check2_s = da_ni.check2_s;
	click_s = da_ni.click_s;
	message_s = da_ni.message_s;
	type1_s = da_ni.type1_s;
	alias_s = da_ni.alias_s;
	where_s = da_ni.where_s;

	Font_n = da_ni.Font_n;
	Brush_n = da_ni.Brush_n;
	org_Brush_n = da_ni.org_Brush_n;
	save_Brush_n = da_ni.save_Brush_n;
	font_s = da_ni.font_s;

	line = da_ni.line;
	column = da_ni.column;
	length0 = da_ni.length0;
	length1 = da_ni.length1;
	length2 = da_ni.length2;
	filler = da_ni.filler;
	left_cnt = da_ni.left_cnt;
	mark1_c = da_ni.mark1_c;
	mark2_c = da_ni.mark2_c;
	mark3_s = da_ni.mark3_s;
	mark4_s = da_ni.mark4_s;
	mark5 = da_ni.mark5;
	dictionary_check_s = da_ni.dictionary_check_s;
	dictionary_table_s = da_ni.dictionary_table_s;
	dictionary_left_s = da_ni.dictionary_left_s;
	input_s = da_ni.input_s;
	type2_c = da_ni.type2_c;
    }
    void
    init_v( ii_z_l z_ni ) {
	z_p = z_ni;
	font_s = z_p.font_s;

	// The font and both brushes are new objects, so changing this field's brush does not change
	// the brush kept by z_p.
	Font_n = new Font( z_p.Font_n, FontStyle.Regular );
	Brush_n = (Brush)z_p.Brush_n('W').Clone();
	org_Brush_n = (Brush)z_p.Brush_n('W').Clone();
    }
    public Brush
    set_color_Brush_n( string s_si ) {
	int i = 0, j = 0;
	int r_i = 255, g_i = 255, b_i = 255;
	int k;
/////
	if ( 5 < z_p.length( s_si ) ) {
	    for ( k = 0; k != z_p.length(s_si); k++ ) {
		if ( 'R' == z_p.at_s_c(z_p.upper_s(s_si),k) ) {
		    if ( 0 != i ) break;
		    i++;
		    j = k + 1;
		} else if ( 'G' == z_p.at_s_c(z_p.upper_s(s_si),k) ) {
		    if ( 1 != i ) break;
		    r_i = z_p.to_int1s_i( z_p.substring3_s( s_si, j, k - j ) );
		    if ( 255 < r_i ) r_i = 255;
		    i++;
		    j = k + 1;
		} else if ( 'B' == z_p.at_s_c(z_p.upper_s(s_si),k) ) {
		    if ( 2 != i ) break;
		    g_i = z_p.to_int1s_i( z_p.substring3_s( s_si, j, k - j ) );
		    if ( 255 < g_i ) g_i = 255;
		    i++;
		    j = k + 1;
		} else if ( '0' <= z_p.at_s_c(s_si,k) &&
			    '9' >= z_p.at_s_c(s_si,k) ) {
		} else {
		    break;
		}
	    }
	    if ( 3 == i && k == z_p.length(s_si) ) {
		b_i = z_p.to_int1s_i( z_p.substring3_s( s_si, j, k - j ) );
		if ( 255 < b_i ) b_i = 255;
		return new SolidBrush( Color.FromArgb( r_i, g_i, b_i ) );
	    }
	}
//////
	return (Brush)z_p.Brush_n( z_p.e2s_b( s_si, "" ) ?
				     ' ' : z_p.at_s_c(s_si,0) ).Clone();
    }
    public void
    color_v( string s_si ) {
	Brush_n = set_color_Brush_n( s_si );
    }
    public void
    org_color_v( string s_si ) {
	// The two brushes come from separate parses, so they are different objects.
	org_Brush_n = set_color_Brush_n( s_si );
	color_v( s_si );
    }

    public bool
    compare_save_b( string s_si ) {
	ii_zz_l zz = new ii_zz_l();

	// The result is true only when z_p.compare returns 0 under this field's type code.
	int w = z_p.compare( zz, s_si, z_p.at_s_c(type1_s,0),
			     0, 1, 0, data_save_s );
	if ( 0 == w ) return true;
	else return false;
    }
    int
    under_flow( string s_si ) {
	z_p.err_s = "under flow (" + name_s + "{," + z_p.to_i_s( length2 ) + "}) \"" + s_si + "\"";
	return 5;
    }
    /// <summary>
    /// Returns 0 when the value is accepted and 9 when a number fails to parse, leaving data_s
    /// unchanged. It returns 5 for a length problem, after data_s has already been updated. The
    /// while block runs only once, so that the text branch can return early while the numeric
    /// branches fall through to the width check.
    /// </summary>
    public int
    set_i( string s_si ) {
	int w = 0, t = 0;
	while ( true ) {
	    if ( z_p.e3s_b( type1_s, "+", "-" ) ) {
		decimal decimal_i = z_p.to_decimal_d( s_si, z_p.at_s_c(type1_s,0), z_p.decimal_d(0), 1 );
		if ( !z_p.return_b ) return 9;
		data_s = z_p.numeric_revision_s( z_p.to_d_s( decimal_i ) );
		// w is the count of characters before the decimal point. For example, with length2=2,
		// "123.456" is cut to "123.45" and reports underflow.
		if ( -1 == (w=z_p.index2c_i(data_s,'.')) ) {
		    w = z_p.length( data_s );
		} else if ( 0 == length2 ) {
		    data_s = z_p.substring3_s( data_s, 0, w );
		    t = under_flow( s_si );
		} else if ( length2 < z_p.length(data_s) - (w+1) ) {
		    data_s = z_p.substring3_s( data_s, 0, w + length2 + 1 );
		    t = under_flow( s_si );
		}
	    } else if ( z_p.e2s_b( type1_s, "F" ) ) {
		double double_i = z_p.to_double_o( s_si, '-', 0, 1 );
		if ( !z_p.return_b ) return 9;
		data_s = z_p.to_o_s( double_i );
	    } else {
		data_s = s_si;
		if ( 0 == length1 ) return 0;
		data_s = z_p.set_form_length_s( s_si, length1 );
		if ( !z_p.e2s_b( s_si, data_s ) ) {
		    z_p.err_s = "over length (" + name_s + "{" +
			z_p.to_i_s( length1 ) + "}<" +
			z_p.form_length( s_si ) + ") \"" + s_si + "\"";
		    return 5;
		}
		return 0;
	    }
	    break;
	}
	// Total width is integer digits plus length2, with one taken off for a leading minus. For
	// "123.456" with length1=5, w is 5, so it passes and the underflow code 5 is returned.
	if ( 0 != length2 ) w += length2;
	if ( z_p.starts_with_b( s_si, "-" ) ) w--;
	if ( 0 != length1 && w > length1 ) {
	    z_p.err_s = "over flow (" + name_s + "{" +
		z_p.to_i_s( length1 ) + "}) \"" + s_si + "\"";
	    return 5;
	}
///////
	return t;
    }
}
