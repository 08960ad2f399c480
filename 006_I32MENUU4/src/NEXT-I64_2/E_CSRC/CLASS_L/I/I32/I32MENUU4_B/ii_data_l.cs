/*
 * Holds one named data item: its text value, type code, position, length limits, font and brushes.
 * Every constructor except the copy constructor goes through init_v, which binds the ii_z_l
 * helper. All string, number and brush work in the other methods goes through that helper.
 * set_color_Brush_n turns an "RnGnBn" spec or a one-letter code into a brush for color_v and
 * org_color_v. set_i checks a new value against type1_s, length1 and length2, stores it in data_s
 * and leaves any message in the helper's err_s.
 */
using System.Drawing;
using I32MENUU4;

public class ii_data_l
{
	/// <summary>
	/// Set once by init_v or by the copy constructor; every method depends on it being non-null.
	/// </summary>
	private		ii_z_l				z_p				;
	public		Font				Font_n			;
	public		Brush				Brush_n			;
	public		Brush				org_Brush_n		;
	public		Brush				save_Brush_n	;
	public		string				font_s			;
	public		string				data_s			= "";
	public		string				data_save_s		= "";
	public		string				name_s			= "";
	public		string				title_s			= "";
	public		string				select_s		= "";
	public		string				section1_s		= "";
	public		string				section2_s		= "";
	public		string				check_s			= "";
	public		string				check2_s		= "";
	public		string				click_s			= "";
	public		string				message_s		= "";
	/// <summary>
	/// Its first character selects how set_i parses a value ("+" or "-" decimal, "F" double,
	/// anything else plain text) and is passed to the helper's compare.
	/// </summary>
	public		string				type1_s			= " ";
	public		string				alias_s			= "";
	public		string				where_s			= "";
	public		int					line			= 0;
	public		int					column			= 0;
	public		int					length0			= 0;
	/// <summary>
	/// In set_i, length1 is the maximum width (0 turns the check off) and length2 the number of
	/// fractional digits a decimal may keep.
	/// </summary>
	public		int					length1			= 0;
	public		int					length2			= 0;
	public		int					filler			= 1;
	public		int					left_cnt		= -1;
	public		char				mark1_c			= ' ';
	public		char				mark2_c			= ' ';
	public		string				mark3_s			= "";
	public		string				mark4_s			= "";
	public		int					mark5			= 0;
	public		string				dictionary_check_s="";
	public		string				dictionary_table_s="";
	public		string				dictionary_left_s="";
	public		string				input_s			= "";
	public		char				type2_c			= ' ';

	public		ii_data_l( ii_z_l z_ni )
	{
		init_v( z_ni );
	}

	public		ii_data_l( string s_si, ii_z_l z_ni )
	{
		init_v( z_ni );
		name_s = z_p.upper_s( s_si );
	}

	public		ii_data_l( string s1_si, string s2_si, string s_si, ii_z_l z_ni )
	{
		init_v( z_ni );
		name_s = z_p.upper_s( s1_si );
		data_s = s2_si;
		// An empty type becomes a single space, so at_s_c( type1_s, 0 ) always has a character to
		// read.
		type1_s = ( !z_p.e2s_b( s_si, "" ) ) ? s_si : " ";
	}

	public		ii_data_l( string s1_si, string s2_si, string s_si,
						int line_ii, int column_ii, int length0_ii, int length1_ii, int length2_ii, ii_z_l z_ni )
	{
		init_v( z_ni );
		name_s = z_p.upper_s( s1_si );
		data_s = s2_si;
		type1_s = ( !z_p.e2s_b( s_si, "" ) ) ? s_si : " ";
		line = line_ii;
		column = column_ii;
		length0 = length0_ii;
		length1 = length1_ii;
		length2 = length2_ii;
	}

	/// <summary>
	/// Font and Brush fields are assigned by reference here, so the copy shares those objects with
	/// the source instead of cloning them as init_v does.
	/// </summary>
	public		ii_data_l( ii_data_l da_ni )					// Copy Constructor
	{
		this.z_p			= da_ni.z_p				;
		this.data_s			= da_ni.data_s			;
		this.data_save_s	= da_ni.data_save_s		;
		this.name_s			= da_ni.name_s			;
		this.title_s		= da_ni.title_s			;
		this.select_s		= da_ni.select_s		;
		this.section1_s		= da_ni.section1_s		;
		this.section2_s		= da_ni.section2_s		;
		this.check_s		= da_ni.check_s			;
		this.check2_s		= da_ni.check2_s		;
		this.click_s		= da_ni.click_s			;
		this.message_s		= da_ni.message_s		;
		this.type1_s		= da_ni.type1_s			;
		this.alias_s		= da_ni.alias_s			;
		this.where_s		= da_ni.where_s			;
		this.Font_n			= da_ni.Font_n			;
		this.Brush_n		= da_ni.Brush_n			;
		this.org_Brush_n	= da_ni.org_Brush_n		;
		this.save_Brush_n	= da_ni.save_Brush_n	;
		this.font_s			= da_ni.font_s			;
		this.line			= da_ni.line			;
		this.column			= da_ni.column			;
		this.length0		= da_ni.length0			;
		this.length1		= da_ni.length1			;
		this.length2		= da_ni.length2			;
		this.filler			= da_ni.filler			;
		this.left_cnt		= da_ni.left_cnt		;
		this.mark1_c		= da_ni.mark1_c			;
		this.mark2_c		= da_ni.mark2_c			;
		this.mark3_s		= da_ni.mark3_s			;
		this.mark4_s		= da_ni.mark4_s			;
		this.mark5			= da_ni.mark5			;
		this.dictionary_check_s = da_ni.dictionary_check_s;
		this.dictionary_table_s = da_ni.dictionary_table_s;
		this.dictionary_left_s = da_ni.dictionary_left_s;
		this.input_s		= da_ni.input_s			;
		this.type2_c		= da_ni.type2_c			;
	}

	private		void		init_v( ii_z_l z_ni )
	{
		z_p = z_ni;
		font_s = z_p.font_s;
		// Each instance gets its own Font and two separate clones of the helper's 'W' brush, so
		// replacing one item's brush does not touch the helper's copy.
		Font_n = new Font( z_p.Font_n, FontStyle.Regular );
		Brush_n = (Brush)z_p.Brush_n('W').Clone();
		org_Brush_n = (Brush)z_p.Brush_n('W').Clone();
	}

	/// <summary>
	/// Parses text such as "R10G20B300" into a SolidBrush, capping each component at 255 to give
	/// (10,20,255). Letters are matched after upper_s, so "r1g2b3" is read the same way. Any
	/// failure falls back to the helper's brush for the first character.
	/// </summary>
	public		Brush		set_color_Brush_n( string s_si )
	{
		int		chk_color;
		int		chk_color_st;
		int		R_color;
		int		G_color;
		int		B_color;

		chk_color = 0;
		chk_color_st = 0;
		R_color = 255;
		G_color = 255;
		B_color = 255;

		// Text of five characters or fewer skips parsing and goes straight to the one-letter
		// lookup.
		if (5 < z_p.length( s_si ))
		{
			for (int t=0; t<=z_p.length( s_si ); t++)
			{
				if (t == z_p.length( s_si )				)
				{
					// Reaching the end counts only when R, G and B were all seen in that order.
					if (chk_color != 3) break;
					B_color = z_p.to_int1s_i(
								z_p.substring3_s( s_si, chk_color_st, t-chk_color_st) );
					if (255 < B_color											)
					{
						B_color = 255;
					}
					return new SolidBrush( Color.FromArgb( R_color, G_color, B_color) );
				}
				else if (z_p.at_s_c( z_p.upper_s( s_si ), t ) == 'R'						)
				{
					// chk_color enforces the order R, G, B; a letter out of order abandons
					// parsing.
					if (chk_color != 0) break;
					chk_color = chk_color + 1;
					chk_color_st = (t+1);
				}
				else if (z_p.at_s_c( z_p.upper_s( s_si ), t ) == 'G'						)
				{
					if (chk_color != 1) break;
					R_color = z_p.to_int1s_i(
								z_p.substring3_s( s_si, chk_color_st, t-chk_color_st) );
					if (255 < R_color											)
					{
						R_color = 255;
					}
					chk_color = chk_color + 1;
					chk_color_st = (t+1);
				}
				else if (z_p.at_s_c( z_p.upper_s( s_si ), t ) == 'B'						)
				{
					if (chk_color != 2) break;
					G_color = z_p.to_int1s_i(
								z_p.substring3_s( s_si, chk_color_st, t-chk_color_st) );
					if (255 < G_color											)
					{
						G_color = 255;
					}
					chk_color = chk_color + 1;
					chk_color_st = (t+1);
				}
				else if (z_p.at_s_c( s_si, t ) < '0' || z_p.at_s_c( s_si, t ) > '9')
				{
					break;
				}
			}
		}
		// Empty input looks up the brush for ' '.
		return (Brush)z_p.Brush_n(
											( !z_p.e2s_b( s_si, "" ) ) ?
										(z_p.at_s_c( s_si, 0 ))	: ' ').Clone();
	}

	public		void		color_v( string s_si )
	{
		Brush_n = set_color_Brush_n( s_si );
	}

	public		void		org_color_v( string s_si )
	{
		org_Brush_n = set_color_Brush_n( s_si );
		// Sets the original brush and the current brush from the same spec.
		color_v( s_si );
	}

	/// <summary>
	/// True when the helper's compare, using the type character, reports s_si equal to data_save_s.
	/// </summary>
	public		bool		compare_save_b( string s_si )
	{
		ii_zz_l			z_z = new ii_zz_l();
		int				w_i;

		w_i = z_p.compare( z_z, s_si, z_p.at_s_c( type1_s, 0 ), 0, 1, 0, data_save_s );
	
		if (w_i == 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Records the value that had more fractional digits than length2 allows; 5 is the length-error
	/// code set_i returns.
	/// </summary>
	private		int			under_flow( string s_si )
	{
		z_p.err_s = "under flow (" + name_s + "{," + z_p.to_i_s( length2 ) + "}) \"" + s_si + "\"";
		return 5;
	}

	/// <summary>
	/// Returns 0 on success, 5 on a length error with err_s set, and 9 when the helper's parse
	/// fails (return_b false).
	/// </summary>
	public		int			set_i( string s_si )
	{
		int				w2_i = 0,	ret_i;
		decimal			decimal_d;
		double			double_d;

		// The loop runs at most once; break moves on to the width check below, while plain text
		// returns from inside.
		while (true)
		{
			ret_i = 0;
			if (z_p.e3s_b( type1_s, "+", "-" ))
			{
				decimal_d = z_p.to_decimal_d( s_si, z_p.at_s_c( type1_s, 0 ), z_p.decimal_d( 0 ), 1 );
				if (!z_p.return_b) 
				{
					return 9;
				}
				data_s = z_p.numeric_revision_s( z_p.to_d_s( decimal_d ) );
				// Without a decimal point, w2_i becomes the whole length of the text.
				if ((w2_i = z_p.index2c_i( data_s, '.' )) == -1)
				{
					w2_i = z_p.length( data_s );
					break;
				}
				// Extra fractional digits are cut off, but data_s keeps the truncated value and
				// ret_i reports 5.
				if (length2 == 0)
				{
					data_s = z_p.substring3_s( data_s, 0, w2_i );
					ret_i = under_flow( s_si );
				}
				else if (length2 < (z_p.length( data_s ) - (w2_i+1))		)
				{
					data_s = z_p.substring3_s( data_s, 0, w2_i + length2 + 1 );
					ret_i = under_flow( s_si );
				}
				break;
			}
			if (z_p.e2s_b( type1_s, "F" ))
			{
				double_d = z_p.to_double_o( s_si, '-', (double)0, 1 );
				if (!z_p.return_b) 
				{
					return 9;
				}
				data_s = z_p.to_o_s( double_d );
				break;
			}
			data_s = s_si;

			if (length1 == 0)
			{
				return 0;
			}
			data_s = z_p.set_form_length_s( s_si, length1 );
			if (!z_p.e2s_b( s_si, data_s ))
			{
				z_p.err_s = "over length (" + name_s + "{" + z_p.to_i_s( length1 ) + "}<" + z_p.form_length( s_si ) + ") \"" + s_si + "\"";
				return 5;
			}
			return 0;
		}

		// For type "+", length1 5 and length2 2, the text "123.456" becomes "123.45" with code 5.
		// The point sits at 3, so 3+2 is 5 and not over 5, and 5 is still returned.
		if (length2 != 0)
		{
			w2_i += length2;		// floting point & decimal point
		}

		if (z_p.starts_with_b( s_si, "-" ))
		{
			w2_i--;					// '-'
		}
		if (length1 != 0 && w2_i > length1)
		{
			z_p.err_s = "over flow (" + name_s + "{" + z_p.to_i_s( length1 ) + "}) \"" + s_si + "\"";
			return 5;
		}
		return ret_i;		// err
	}
}
