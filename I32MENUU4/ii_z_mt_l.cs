using System;
using System.Drawing;
using System.Windows.Forms;

//[ ii_z_mt_l ]

public partial class ii_z_mt_l
{

	public ii_data_l get_name_data_n;
	public ii_program_list_l program_list_n;
	public ii_db_l db_n;
	public ii_sql_l sql_n;
	public ii_url_l url_n;
	public ii_zip_l zip_n;
	public ii_z_l z_p;
	public ii_menu_l menu_p;
	public ixmenu_l ixmenu_p;

	//-------------------------------------------------------------------
	// set_v
	//-------------------------------------------------------------------
	private void set_v( ii_z_l z_ni )
	{

		z_p = z_ni;

		db_n = new ii_db_l( z_p );
		sql_n = new ii_sql_l( z_p, this );
		url_n = new ii_url_l( z_p, this );
		zip_n = new ii_zip_l( z_p );

		get_name_data_n = new ii_data_l( z_p );

		socket_n = new ii_socket_l( z_p );

	}

	//-------------------------------------------------------------------
	// ii_z_mt_l
	//-------------------------------------------------------------------
	public ii_z_mt_l( ii_menu_l menu_ni, ixmenu_l ixmenu_ni, ii_z_l z_pi )
	{

		set_v( z_pi );

		StringFormat_n = new StringFormat();

		window_write_n = new ii_write_l( z_p );

		format_n = new ii_format_l( z_p, this );

		form_x_desktop = z_p.X_MAX;
		form_y_desktop = z_p.Y_MAX;

		menu_p = menu_ni;
		ixmenu_p = ixmenu_ni;

	}

	//-------------------------------------------------------------------
	// read_write_all_close_v
	//-------------------------------------------------------------------
	public void read_write_all_close_v()
	{

		for( int i=0; i<z_p.count_re_i(re_read_a); i++ )
		{

			z_p.at_re(re_read_a,i).read_close_v();

		}

		for( int i=0; i<z_p.count_wr_i(wr_write_a); i++ )
		{

			z_p.at_wr(wr_write_a,i).write_close_v();

		}

		z_p.clear_re_v(re_read_a);
		z_p.clear_s_v(s_read_name_a);
		z_p.clear_wr_v(wr_write_a);
		z_p.clear_s_v(s_write_name_a);

	}

	//-------------------------------------------------------------------
	// window_size_v
	//-------------------------------------------------------------------
	public void window_size_v( int x, int y )
	{

		x_window_size = x + z_p.lang_x_geta + z_p.lang_x_offset + 1;
		y_window_size = y + z_p.lang_y_geta + 1;

		ixmenu_p.ClientSize = new Size( x_window_size, y_window_size );

	}

	//-------------------------------------------------------------------
	// x_desktop_size
	//-------------------------------------------------------------------
	public int x_desktop_size()
	{

		return SystemInformation.PrimaryMonitorMaximizedWindowSize.Width;

	}

	//-------------------------------------------------------------------
	// y_desktop_size
	//-------------------------------------------------------------------
	public int y_desktop_size()
	{

		return SystemInformation.PrimaryMonitorMaximizedWindowSize.Height;

	}

	//-------------------------------------------------------------------
	// text_renderer_b
	//-------------------------------------------------------------------
	public bool text_renderer_b( Graphics Graphics_ni, string s_si, int x_ii, int y_ii,
									Font Font_ni, Color Color_Color_ni, Brush Brush_ni,
									float left_fi, float top_fi, int len_ii )
	{
		return text_renderer_b( Graphics_ni, 0, s_si, x_ii, y_ii,
									Font_ni, Color_Color_ni, Brush_ni,
									left_fi, top_fi, len_ii,
									z_p.lang_x_width, z_p.lang_y_high );
	}

	//-------------------------------------------------------------------
	// text_renderer_b
	//-------------------------------------------------------------------
	public bool text_renderer_b( Graphics Graphics_ni, int printer_ii, string s_si, int x_ii, int y_ii,
									Font Font_ni, Color Color_Color_ni, Brush Brush_ni,
									float left_fi, float top_fi, int len_ii,
									int xx_ii, int yy_ii )
	{

		float x_left_text_f=(x_ii-1)*xx_ii+left_fi;
		float y_top_text_f=(y_ii-1)*yy_ii+top_fi;
		float y_top_text_org_f=y_top_text_f;
		float x_len_f,x_left_fill_f;

		int len_i=z_p.form_length(s_si);
		bool b=true;
		int length_len_i,x_move_i;
		string s_s;
		int t_len;

		if( 0==len_ii )
		{
			x_left_fill_f=xx_ii*(x_ii-1)+xx_ii/2-2+left_fi;
			x_len_f=xx_ii*(0==len_i?1:len_i);
		}
		else
		{
			x_left_fill_f=xx_ii*(x_ii-1)-1+left_fi;
			x_len_f=xx_ii*(len_ii+1)-1;
		}

		fill_rect_geta_v( Graphics_ni,Brush_ni,x_left_fill_f,y_top_text_f,x_len_f,yy_ii-1 );

		if( z_p.e2s_b(s_si,"") )
			return true;

		x_move_i=0;
		length_len_i=0;

		t_len=1;

		for( ; z_p.length(s_si)>length_len_i; )
		{

			t_len=z_p.draw_string_len(s_si,length_len_i);

			s_s=z_p.substring3_s(s_si,length_len_i,t_len);

			len_i=z_p.form_length(s_s);

			if( 1<len_i || z_p.e2s_b(s_s," ") )
				x_move_i=0;
			else
			{
				x_move_i=(xx_ii-font_width(s_s))/2;
				if( 0>x_move_i )
					x_move_i=0;
			}

			if( 0==printer_ii )
				b=text_renderer2_b( Graphics_ni,
										s_s,
										x_left_text_f+x_move_i,
										y_top_text_org_f,
										Font_ni,
										Color_Color_ni );
			else
				draw_string_geta_v( Graphics_ni,s_s,Font_ni,Brushes.Black,x_left_text_f+x_move_i,y_top_text_org_f );

			x_left_text_f+=xx_ii*len_i;

			length_len_i+=t_len;
			t_len=1;

		}

		return b;

	}

	//-------------------------------------------------------------------
	// text_renderer2_b
	//-------------------------------------------------------------------
	public bool text_renderer2_b( Graphics Graphics_ni, string s_si, float x_left_text_fi, float y_top_text_fi,
									Font Font_ni, Color Color_Color_ni )
	{
		try
		{
			if( 'W'!=z_p.os_c )
				Graphics_ni.DrawString( s_si,Font_ni,
										Color.Black==Color_Color_ni ? Brushes.Black : Brushes.White,
										x_left_text_fi+z_p.lang_x_offset,y_top_text_fi+z_p.lang_y_offset,
										StringFormat_n );
			else
				TextRenderer.DrawText( Graphics_ni,
										s_si,
										Font_ni,
										new Point((int)x_left_text_fi+z_p.lang_x_offset, (int)(y_top_text_fi+z_p.lang_y_offset)),
										Color_Color_ni,
										TextFormatFlags.NoPrefix);

			return true;
		}
		catch( Exception )
		{
			return false;
		}
	}

	//-------------------------------------------------------------------
	// fill_rect_geta_v
	//-------------------------------------------------------------------
	public void fill_rect_geta_v( Graphics Graphics_ni, Brush Brush_ni,
									float x_left_fi, float y_left_fi,
									float x_len_fi, float y_len_fi )
	{

		z_p.fill_rect_v( Graphics_ni,Brush_ni,
						x_left_fi+z_p.lang_x_offset+z_p.get_x_offset2_f(),
						y_left_fi+z_p.lang_y_offset+z_p.get_y_offset2_f(),
						x_len_fi,y_len_fi );

	}

	//-------------------------------------------------------------------
	// draw_string_geta_v
	//-------------------------------------------------------------------
	public void draw_string_geta_v( Graphics Graphics_ni, string s_si, Font Font_ni, Brush Brush_ni,
									float x_left_fi, float y_left_fi )
	{
		try
		{
			Graphics_ni.DrawString( ( s_si ),Font_ni,Brush_ni,
									x_left_fi+z_p.lang_x_offset,y_left_fi+z_p.lang_y_offset,
									StringFormat_n );
		}
		catch( Exception )
		{
		}
	}

	//-------------------------------------------------------------------
	// font_width
	//-------------------------------------------------------------------
	public int font_width( string s_si )
	{
		return z_p.x_font_size( s_si+s_si )
				-z_p.x_font_size( s_si );
	}

	//-------------------------------------------------------------------
	// lang_b
	//-------------------------------------------------------------------
	public bool lang_b()
	{

		ii_read_l read_n=new ii_read_l( z_p );

		int index_i;
		string total_file_s,err_s1,err_s3;
		string[] a;

		total_file_s=z_p.get_bin_path_s( )+z_p.iv_s+"LANG"+z_p.lang_s+z_p.to_c_s(z_p.os_c)+".TXT";

		err_s1="Tool lang file not found(";
		err_s3="=) ";

		if( !read_n.open_b( total_file_s,"" ) )
			return false;

		int read_sw_i;
		while( 0 == ( read_sw_i=read_n.read() ) )
		{
			if( -1 != ( index_i=z_p.index2c_i(read_n.read_data_s,'=') ) )
			{
				z_p.add_s( z_p.s_lang_name_a,z_p.substring3_s(read_n.read_data_s,0, index_i) );
				z_p.add_s( z_p.s_lang_a,z_p.substring2_s(read_n.read_data_s,index_i+1) );
			}
		}

		read_n.read_close_v();

		if( 1 != read_sw_i )
			return false;

		if( -1 == ( index_i=z_p.index3as_i(z_p.s_lang_name_a,"CS",0) )
		&& -1 == ( index_i=z_p.index3as_i(z_p.s_lang_name_a,"JA",0) )
		&& -1 == ( index_i=z_p.index3as_i(z_p.s_lang_name_a,"CP",0) )
		&&  -1 == ( index_i=z_p.index3as_i(z_p.s_lang_name_a,"*",0) ) )
			;
		else
			if( -1 != ( index_i=z_p.index3as_i(z_p.s_lang_name_a,"CS",0) ) )
			{
				a=z_p.split_sx(z_p.at_s(z_p.s_lang_a,index_i),',');

				if( 0 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[0]),"") )
					z_p.lang_font_org_s=z_p.trim_s(a[0]);

				if( 1 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[1]),"") )
					z_p.lang_font_org=z_p.to_int1s_i(z_p.trim_s(a[1]));
				if( 2 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[2]),"") )
					z_p.lang_x_width=z_p.to_int1s_i(z_p.trim_s(a[2]));
				if( 3 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[3]),"") )
					z_p.lang_y_high=z_p.to_int1s_i(z_p.trim_s(a[3]));

				if( 4 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[4]),"") )
					z_p.lang_x_offset=z_p.to_int1s_i(z_p.trim_s(a[4]));
				if( 5 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[5]),"") )
					z_p.lang_y_offset=z_p.to_int1s_i(z_p.trim_s(a[5]));
				if( 6 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[6]),"") )
					z_p.lang_x_offset2=z_p.to_int1s_i(z_p.trim_s(a[6]));
				if( 7 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[7]),"") )
					z_p.lang_y_offset2=z_p.to_int1s_i(z_p.trim_s(a[7]));

				if( 8 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[8]),"") )
					z_p.lang_x_geta=z_p.to_int1s_i(z_p.trim_s(a[8]));
				if( 9 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[9]),"") )
					z_p.lang_y_geta=z_p.to_int1s_i(z_p.trim_s(a[9]));

				if( 10 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[10]),"") )
					z_p.lang_x_mouse=z_p.to_int1s_i(z_p.trim_s(a[10]));
				if( 11 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[11]),"") )
					z_p.lang_y_mouse=z_p.to_int1s_i(z_p.trim_s(a[11]));

				if( 12 < z_p.count_sx_i(a) && !z_p.e2s_b(z_p.trim_s(a[12]),"") && 0==z_p.form_percent )
					z_p.form_percent=z_p.to_int1s_i(z_p.trim_s(a[12]));
			}

		z_p.add_da( z_p.da_security_a,new ii_data_l( "SYSTEM_PERSON","","S",2,0,8,8,1,z_p ) );
		z_p.add_da( z_p.da_security_a,new ii_data_l( "SYSTEM_PASSWORD","","S",2,0,16,16,1,z_p ) );
		z_p.at_da(z_p.da_security_a,1).type2_c='*';

		if( -1 == ( txt_start_0=index_i=z_p.index2as_i(z_p.s_lang_name_a,"START_0") ) )
		{
			z_p.err_s=err_s1+"SATRT_0"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_start_1=index_i=z_p.index2as_i(z_p.s_lang_name_a,"START_1") ) )
		{
			z_p.err_s=err_s1+"SATRT_1"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_start_2=index_i=z_p.index2as_i(z_p.s_lang_name_a,"START_2") ) )
		{
			z_p.err_s=err_s1+"SATRT_2"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_start_3=index_i=z_p.index2as_i(z_p.s_lang_name_a,"START_3") ) )
		{
			z_p.err_s=err_s1+"SATRT_3"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_xx_1=index_i=z_p.index2as_i(z_p.s_lang_name_a,"XX_1") ) )
		{
			z_p.err_s=err_s1+"XX_1"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ok_0=index_i=z_p.index2as_i(z_p.s_lang_name_a,"OK_0") ) )
		{
			z_p.err_s=err_s1+"OK_0"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ok_1=index_i=z_p.index2as_i(z_p.s_lang_name_a,"OK_1") ) )
		{
			z_p.err_s=err_s1+"OK_1"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ok_2=index_i=z_p.index2as_i(z_p.s_lang_name_a,"OK_2") ) )
		{
			z_p.err_s=err_s1+"OK_2"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ok_3=index_i=z_p.index2as_i(z_p.s_lang_name_a,"OK_3") ) )
		{
			z_p.err_s=err_s1+"OK_3"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ng_1=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NG_1") ) )
		{
			z_p.err_s=err_s1+"NG_1"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_xx_none=index_i=z_p.index2as_i(z_p.s_lang_name_a,"XX_NONE") ) )
		{
			z_p.err_s=err_s1+"XX_NONE"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ng_none=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NG_NONE") ) )
		{
			z_p.err_s=err_s1+"NG_NONE"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ng_same=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NG_SAME") ) )
		{
			z_p.err_s=err_s1+"NG_SAME"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ng_xxxx=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NG_XXXX") ) )
		{
			z_p.err_s=err_s1+"NG_XXXX"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ng_find=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NG_FIND") ) )
		{
			z_p.err_s=err_s1+"NG_FIND"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_ng_data=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NG_DATA") ) )
		{
			z_p.err_s=err_s1+"NG_DATA"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_run=index_i=z_p.index2as_i(z_p.s_lang_name_a,"RUN") ) )
		{
			z_p.err_s=err_s1+"RUN"+err_s3+total_file_s;
			return false;
		}

		if( -1 == ( txt_person=index_i=z_p.index2as_i(z_p.s_lang_name_a,"PERSON") ) )
		{
			z_p.err_s=err_s1+"PERSON"+err_s3+total_file_s;
			return false;
		}
		txt_person_cnt=( 0 <= txt_person ? z_p.form_length( z_p.at_s(z_p.s_lang_a,txt_person)) : 0 );
		z_p.at_da(z_p.da_security_a,0).column=txt_person_cnt+5;
		if( -1 == ( txt_password=index_i=z_p.index2as_i(z_p.s_lang_name_a,"PASSWORD") ) )
		{
			z_p.err_s=err_s1+"PASSWORD"+err_s3+total_file_s;
			return false;
		}
		txt_password_cnt=( 0 <= txt_password ? z_p.form_length( z_p.at_s(z_p.s_lang_a,txt_password)) : 0 );
		z_p.at_da(z_p.da_security_a,1).column=txt_person_cnt+txt_password_cnt+15;

		if( -1 == ( txt_not_found=index_i=z_p.index2as_i(z_p.s_lang_name_a,"NOT_FOUND") ) )
		{
			z_p.err_s=err_s1+"NOT_FOUND"+err_s3+total_file_s;
			return false;
		}

		return true;

	}

	//-------------------------------------------------------------------
	// title_bar_v
	//-------------------------------------------------------------------
	public void title_bar_v()
	{

		string s_s=z_p.exe_name_s;

		int err_i=z_p.last_index2c_i(z_p.exe_name_s,z_p.at_s_c(z_p.dir_s,0));

		int descendant_i=z_p.last_index2c_i(z_p.exe_name_s,' ');

		if( err_i<descendant_i )
			err_i=descendant_i;

		if( 0 < err_i )
			s_s=z_p.substring2_s(z_p.exe_name_s,err_i+1);

		text_s=window_s
				+" "
				+z_p.to1_i_s(z_p.count_pr_i(program_list_n.pr_a))
				+"/"+z_p.job_s+"/"+z_p.system_s+"/"+z_p.server_name_s
				+( z_p.e2s_b(z_p.instance_s,"") || 'D'==z_p.db_c ? "" : "\\"+z_p.instance_s )
				+"/"+z_p.lang_s+" "
				+( z_p.e2s_b(z_p.job_name_s,"") ? "" : "("+z_p.job_name_s+")" )
				+( z_p.e2s_b(z_p.title_s,"") ? "" : "["+z_p.title_s+"]" )
				+" I "+z_p.version_s+" "+s_s;

		try
		{
			ixmenu_p.Text=text_s;
		}
		catch( Exception )
		{
		}
	}

	//-------------------------------------------------------------------
	// window_begin_b
	//-------------------------------------------------------------------
	public bool window_begin_b()
	{
		int ii;
		string file_s,cnt_s;
		ii_zz_l name_n=new ii_zz_l();

		bool b=false;

		for( ii=0; 100>ii; ii++ )
		{
			cnt_s=z_p.to2_i_s( ii,2 );
			file_s=z_p.get_tmp_path_s( z_p.dir_s )+"$WINDOW"+cnt_s+"$.$$$";

			if( 1<z_p.read(file_s,"",name_n) )
				if( window_write_n.open_b(file_s,"","" ) )
				{
					window_s=cnt_s;
					window_file_s=file_s;
					b=true;
					break;
				}
		}

		if( !b )
		{
			z_p.err_s="over (99) window";

			sw_err=9;

		}

		return b;

	}

	//-------------------------------------------------------------------
	// window_end_v
	//-------------------------------------------------------------------
	public void window_end_v()
	{
		socket_n.receive_cancel();

		if( !z_p.e2s_b(window_file_s,"") )
		{
			window_write_n.write_close_v();
			z_p.delete_file_b( window_write_n.write_file_s,"" );
		}
	}


	//-------------------------------------------------------------------
	// write_b
	//-------------------------------------------------------------------
	public bool write_b( string file_si,string append_si,string encoding_si,string data_si )
	{
		bool b;
		ii_write_l write_n=new ii_write_l( z_p );

		if( !write_n.open_b(file_si,append_si,encoding_si ) )
			return false;

		b=write_n.write_b(data_si);

		write_n.write_close_v();

		return b;
	}

	//-------------------------------------------------------------------
	// on_ime_v
	//-------------------------------------------------------------------
	public void on_ime_v()
	{

		menu_p.ImeMode=ImeMode.On;

	}

	//-------------------------------------------------------------------
	// off_ime_v
	//-------------------------------------------------------------------
	public void off_ime_v()
	{
		menu_p.ImeMode=ImeMode.Off;
	}

	//-------------------------------------------------------------------
	// get_tmp_file_s
	//-------------------------------------------------------------------
	public string get_tmp_file_s( string si )
	{
		return ( -1!=z_p.index3sc_i(si,CC_S,0) ? "" : z_p.get_tmp_path_s( z_p.dir_s ) ) +si;
	}

	//-------------------------------------------------------------------
	// menu_check_b
	//-------------------------------------------------------------------
	public bool menu_check_b( string op_si )
	{

		if( !z_p.e2s_b(z_p.menu_permission_s,"ZZZZ") )
		{
			if( z_p.e2s_b(z_p.main_program_s,"MENU") )
			{
				if( !z_p.e2s_b(z_p.menu_security_s,"A") )
				{
					z_p.err_s="("+op_si+") _MENU_SECURITY!='A'";
					return false;
				}
			}
			else
			{
				z_p.err_s="("+op_si+") _MENU_PERMISSION!='ZZZZ'";
				return false;
			}

		}

		return true;

	}

	//-------------------------------------------------------------------
	// check_part_b
	//-------------------------------------------------------------------
	public bool check_part_b( string part_si,string op_s )
	{

		if( !z_p.e2s_b(z_p.menu_permission_s,"ZZZZ") )
		{
			z_p.err_s="("+op_s+") _MENU_PERMISSION!='ZZZZ'";
			return false;
		}

		if( 2 != z_p.length(part_si) )
		{
			z_p.err_s="("+op_s+") @LENGTH!=2 ("+part_si+")";
			return false;
		}

		if( z_p.e2s_b(z_p.main_program_s,"MENU") )
		{
			if( z_p.e2s_b(z_p.menu_security_s,"X") )
			{
				z_p.err_s="("+op_s+") _MENU_SECURITY='X'";
				return false;
			}
		}

		return true;

	}

	//-------------------------------------------------------------------
	// check_permission_b
	//-------------------------------------------------------------------
	public bool check_permission_b( string permission_si,string op_s )
	{

		if( !z_p.e2s_b(z_p.menu_permission_s,"ZZZZ") )
		{
			z_p.err_s="("+op_s+") _MENU_PERMISSION!='ZZZZ'";
			return false;
		}

		if( 4 != z_p.length(permission_si) )
		{
			z_p.err_s="("+op_s+") @LENGTH!=4 ("+permission_si+")";
			return false;
		}

		if( z_p.e2s_b(z_p.main_program_s,"MENU") )
		{
			if( z_p.e2s_b(z_p.menu_security_s,"X") )
			{
				z_p.err_s="("+op_s+") _MENU_SECURITY='X'";
				return false;
			}

			if( !z_p.e2s_b(permission_si,"ZZZZ")
			&&  !z_p.e3s_b( z_p.person_permission_s,"ZZZZ",permission_si ) )
			{
				z_p.err_s="("+op_s+") _PERSON_PERMISSION!='"+permission_si+"'";
				return false;
			}

		}

		return true;

	}

	//-------------------------------------------------------------------
	// read_program_b
	//-------------------------------------------------------------------
	public bool read_program_b()
	{

		z_p.clear_s_v(z_p.s_program_name_a);
		z_p.clear_s_v(z_p.s_program_a);
		z_p.program_a_max=0;

		z_p.clear_s_v(z_p.s_copy_etc_name_a);
		z_p.clear_i_v(z_p.i_copy_etc_start_a);
		z_p.clear_i_v(z_p.i_copy_etc_end_a);

		if( z_p.e2s_b(z_p.main_program_s,"MENU")
		&&  'M'==program_c )
		{
			z_p.inp_out_s="OUT";
			if( !menu_p.program_b( z_p.get_bin_path_s()+z_p.iv_s+"_MENU.TXT" ) )
				return false;
		}
		else
		{
			if( !job_program_b() )
				return false;

			if( 0 != sql_n.sql_dbo_zzzz2(z_p.s_program_a,z_p.sql_program_s ) )
				return false;
		}

		if( 0 == z_p.count_s_i(z_p.s_program_a) )
		{
			z_p.err_s="program is null";
			return false;
		}

		z_p.program_a_max=z_p.count_s_i(z_p.s_program_a);

		return true;

	}

	//-------------------------------------------------------------------
	// alias_s
	//-------------------------------------------------------------------
	public string alias_s( string alias_si )
	{
		int a_i=0;
		int c_i=0;

		if( z_p.starts_with_b(alias_si,"&") )
			a_i=1;

		if( z_p.ends_with_b(alias_si,".") )
			c_i=1;

		return z_p.substring3_s(alias_si,a_i,z_p.length(alias_si)-a_i-c_i);

	}

	//-------------------------------------------------------------------
	// set_alias_s
	//-------------------------------------------------------------------
	public string set_alias_s( string name_si )
	{

		string[] a;

		string alias_s="";

		a=z_p.split_sx(name_si,'.');
		if( 1<z_p.count_sx_i(a) )
			alias_s= ( 2==z_p.count_sx_i(a) && 3==z_p.length(z_p.trim_s(a[0]))
						&& ( z_p.starts_with_b(z_p.trim_s(a[0]),"S")
							 || z_p.starts_with_b(z_p.trim_s(a[0]),"E")
							 || z_p.starts_with_b(z_p.trim_s(a[0]),"T") ) )
						? z_p.substring2_s(z_p.trim_s(a[0]),1)
						: z_p.trim_s(a[z_p.count_sx_i(a)-2]);

		return ( z_p.e2s_b(alias_s, "") ? program_p.table_alias_s : alias_s );

	}

	//-------------------------------------------------------------------
	// set_alias_column_name_s
	//-------------------------------------------------------------------
	public string set_alias_column_name_s( string name_si )
	{

		string alias_s=set_alias_s( name_si );
		return alias_s+( z_p.e2s_b( alias_s, "" ) ? "" : "." )
				+ z_p.dot_string_s( name_si );

	}

	//-------------------------------------------------------------------
	// set_column_names_s
	//-------------------------------------------------------------------
	public string set_column_names_s( string names_si )
	{

		return set_column_names_s( names_si, 0 );

	}

	//-------------------------------------------------------------------
	// set_column_names_s
	//-------------------------------------------------------------------
	public string set_column_names_s( string names_si, int skip_ii )
	{

		names_si = z_p.trim_s(names_si);
		if( z_p.e2s_b( names_si, "" ) )
			return "";

		string[] a = z_p.split_sx( names_si, ',' );

		string column_names_s="";
		string comma_s="";

		for( int i=skip_ii; i<z_p.count_sx_i(a); i++ )
		{

			column_names_s+= comma_s + z_p.dot_string_s( a[i] );
			comma_s=",";

		}

		return column_names_s;

	}

	//-------------------------------------------------------------------
	// password_s
	//-------------------------------------------------------------------
	public string password_s( string ltr_si )
	{
		return z_p.password_n.pwddb_s(
			( z_p.e2s_b(ltr_si,"REAL" ) ? z_p.password_real_s :
				z_p.e2s_b( ltr_si,"TEST" ) ? z_p.password_test_s :
						z_p.password_link_s
			), "_PASSWORD_"+ltr_si, "OUT" );
	}

	//-------------------------------------------------------------------
	// alias_s
	//-------------------------------------------------------------------
	public string alias_s(	ii_zz_l sya_ni,
								ii_zz_l at_ni,
								ii_zz_l ast_ni,
								ii_zz_l amp_ni, ii_data_l data_ni )
	{

		string alias_s;

		sya_ni.i = amp_ni.i = ast_ni.i = at_ni.i = 0;

		int i;

		for( i=0; z_p.length(data_ni.alias_s)>i; i++ )
		{
			if( '@'==z_p.at_s_c(data_ni.alias_s,i) )
				at_ni.i++;
			else if( '*'==z_p.at_s_c(data_ni.alias_s,i) )
				ast_ni.i++;
			else if( '&'==z_p.at_s_c(data_ni.alias_s,i) )
				amp_ni.i++;
			else if( '#'==z_p.at_s_c(data_ni.alias_s,i) )
				sya_ni.i++;
			else
				break;
		}

		alias_s=z_p.substring3_s(data_ni.alias_s,
									i,
									z_p.length(data_ni.alias_s)-i-( z_p.ends_with_b(data_ni.alias_s,".") ? 1 : 0 ) );

		if( z_p.e2s_b( alias_s, "" ) )
			alias_s=set_alias_s( data_ni.name_s );

		return ( z_p.e2s_b( alias_s, "" ) ? set_alias_s( data_ni.name_s ) : alias_s );

	}

	//-------------------------------------------------------------------
	// set_where_s
	//-------------------------------------------------------------------
	public string set_where_s( ii_data_l data_ni )
	{
		string mark_s;
		string data_s=data_ni.data_s;

		string sql_like_s="";

		if( z_p.e4c_b( z_p.at_s_c(data_ni.type1_s,0),'+','-','F' ) )
		{
			mark_s=">=";
			if( z_p.e2s_b( data_s, "" ) )
				data_s="0";
		}
		else if( 'E'==z_p.at_s_c( data_ni.type1_s,0 ) )
		{
			if( 8>z_p.length( data_s ) )
				data_s="17530101";

			if( 'I'==z_p.db_c )
				data_s=z_p.substring3_s(data_s,0,4)+"-"+z_p.substring3_s(data_s,4,2)+"-"+z_p.substring3_s(data_s,6,2)+" 00:00:00";

			mark_s=">=";
		}
		else
		{
			mark_s=" LIKE ";
			sql_like_s="L";
		}

		if( 'O'==data_ni.mark2_c
		|| 'K'==data_ni.mark1_c )
		{
			mark_s="=";
			sql_like_s="";
		}

		if( !z_p.e2s_b( data_ni.mark3_s, "" ) )
		{
			mark_s=data_ni.mark3_s;
			sql_like_s="";
		}

		if( z_p.e4s_b( data_ni.mark3_s, "L","I","E" ) )
		{
			mark_s=" LIKE ";
			sql_like_s=data_ni.mark3_s;
		}

		return ( z_p.e2s_b( data_ni.select_s, "" ) ?
				(z_p.e2s_b( data_ni.mark3_s, "E" ) ? "RTRIM(" : "")
				+set_alias_column_name_s( data_ni.name_s )
				+(z_p.e2s_b( data_ni.mark3_s, "E" ) ? ")" : "") :
					edit_s(data_ni.select_s) )+mark_s+sql_data_s(data_ni,sql_like_s);
	}

	//-------------------------------------------------------------------
	// check_and_s
	//-------------------------------------------------------------------
	public string check_and_s(	string check_si,
									string check63_si,
									string check64_si,
									string check65_si,
									string check66_si )
	{
		string check_all_s=z_p.trim_s( (
										(z_p.starts_with_b( check_si,"SECTION2" ) || z_p.starts_with_b( check_si,"SELECT2" ) || z_p.starts_with_b( check_si,"LISTBOX2" )
									 ) ? "" : check63_si )
									+ check64_si
									+ check65_si
									+ check66_si );

		return ( z_p.e2s_b( check_all_s, "" ) ? "" : (
					z_p.e2s_b( check_all_s, "?_AND_SPACE?" ) ? check_all_s : ( " AND("+check_all_s+")")
					) + z_p.new_line_s() );
	}

	//-------------------------------------------------------------------
	// common_counter_v
	//-------------------------------------------------------------------
	public void common_counter_v()
	{
		z_p.add_da(z_p.da_common_a,new ii_data_l("_COUNTER",z_p));
		z_p.at_da(z_p.da_common_a,0).length0=3;
		z_p.at_da(z_p.da_common_a,0).length1=3;
		z_p.at_da(z_p.da_common_a,0).type1_s="+";
	}

	//-------------------------------------------------------------------
	// common_set_data_n
	//-------------------------------------------------------------------
	public ii_data_l common_set_data_n(
											string s1_si,
											string s2_si )

	{

		int i;

		for( i=0; z_p.count_da_i(z_p.da_common_a)>i; i++ )
			if( z_p.e2s_b(s1_si,z_p.at_da(z_p.da_common_a,i).name_s) )
			{
				z_p.at_da(z_p.da_common_a,i).data_s=s2_si;
				break;
			}

		if( z_p.count_da_i(z_p.da_common_a)<=i )
		{
			z_p.add_da(z_p.da_common_a,new ii_data_l( s1_si, s2_si, "", z_p ) );
			i=z_p.count_da_i(z_p.da_common_a)-1;
		}

		return z_p.at_da( z_p.da_common_a,i );

	}

	//-------------------------------------------------------------------
	// name_value_b
	//-------------------------------------------------------------------
	public bool name_value_b(	ii_zz_l name_ni,
							ii_zz_l value_ni,
							string s_si )
	{

		int index_i;

		if( -1==( index_i=z_p.index2c_i(s_si,'=') ) )
		{
			name_ni.s="#"+z_p.upper_s(z_p.trim_s( s_si ));
			value_ni.s="";

			return false;
		}

		name_ni.s="#"+z_p.upper_s( z_p.trim_s( z_p.substring3_s(s_si,0,index_i) ));
		value_ni.s=z_p.trim_s(z_p.substring2_s(s_si,index_i+1));

		return true;
	}

	//-------------------------------------------------------------------
	// edit_s
	//-------------------------------------------------------------------
	public string edit_s( string s_si )
	{

		ii_zz_l s_n=new ii_zz_l();

		edit_b( s_n, s_si );
		return s_n.s;

	}

	//-------------------------------------------------------------------
	// edit_b
	//-------------------------------------------------------------------
	public bool edit_b( ii_zz_l s_ni, string s_si )
	{
		bool b=true;
		int start_i=0;
		int j;
		int quote_sw_i=0;

		string data_name_s="";
		string error_s="";

		s_ni.s="";

		ii_zz_l type_n;
		ii_zz_l out_data_n;

		type_n=new ii_zz_l();
		out_data_n=new ii_zz_l();


		for( j=0; z_p.length(s_si)>j; j++ )
		{

			if( '\''==z_p.at_s_c(s_si,j) )
			{
				if( 0==quote_sw_i )
					quote_sw_i=1;
				else
					quote_sw_i=0;
			}
			else
				if( '?'==z_p.at_s_c(s_si,j) )
				{

				s_ni.s += z_p.substring3_s(s_si,start_i,j-start_i);

				start_i=j;

				if( -1==(j=z_p.index3c_i(s_si,'?',start_i+1)) )
				{
					if( z_p.e2s_b(error_s,"") )
						error_s="? not Even";

					b=false;

					break;
				}

				data_name_s=z_p.substring3_s(s_si,start_i+1,j-start_i-1);

				if( z_p.e2s_b(data_name_s,"")
				||  !program_p.get_data_b(out_data_n,type_n,data_name_s) )
				{
					if( z_p.e2s_b(error_s,"") )
					{
						if( z_p.e2s_b(data_name_s,"") )
							error_s="data name is space";
						else
							error_s=z_p.err_s;
					}

					b=false;
					s_ni.s+=z_p.substring3_s(s_si,start_i,j-start_i+1);
				}
				else
				{
					if( z_p.e2s_b(out_data_n.s,"") )
						if( z_p.e3c_b(type_n.c,'+','-') )
							out_data_n.s="0";

					if( z_p.e2s_b(out_data_n.s,"") )
						if( 0<z_p.length(s_ni.s) )
							if( '\''==z_p.at_s_c(s_ni.s,z_p.length(s_ni.s)-1) )
								if( j+1<z_p.length(s_si) )
									if( '\''==z_p.at_s_c(s_si,j+1) )
										out_data_n.s=" ";

					s_ni.s+=1==quote_sw_i ? sql_string_s(out_data_n.s) : out_data_n.s;
				}

				start_i=j+1;

				if( start_i>=z_p.length(s_si) )
					break;

			}


		}

		if( start_i<z_p.length(s_si) )
			s_ni.s += z_p.substring2_s(s_si,start_i);

		if( !b )
			z_p.err_s=error_s;

		return b;
	}


	//-------------------------------------------------------------------
	// set_name_data_b
	//-------------------------------------------------------------------
	public bool set_name_data_b( System.Collections.ArrayList da_ai, string name_si, string data_si )
	{

		if( get_name_b(da_ai,name_si) )
		{
			if( z_p.e2s_b(data_si,get_name_data_n.data_s) )
				return false;

			get_name_data_n.data_s=data_si;

			return true;
		}

		z_p.add_da( da_ai,new ii_data_l( name_si,data_si,"",z_p ) );

		return true;
	}

	//-------------------------------------------------------------------
	// get_name_add_b
	//-------------------------------------------------------------------
	public bool get_name_add_b( System.Collections.ArrayList da_ai, string name_si )
	{

		return get_name3_b( da_ai,name_si,1 );

	}

	//-------------------------------------------------------------------
	// get_name_b
	//-------------------------------------------------------------------
	public bool get_name_b( System.Collections.ArrayList da_ai, string name_si )
	{

		return get_name3_b( da_ai,name_si,0 );

	}

	//-------------------------------------------------------------------
	// get_name3_b
	//-------------------------------------------------------------------
	private bool get_name3_b( System.Collections.ArrayList da_ai, string name_si, int sw_ii )
	{

		for( int i=0; z_p.count_da_i(da_ai)>i; i++ )
			if( z_p.e2s_b( name_si,z_p.at_da(da_ai,i).name_s ) )
			{
				get_name_data_n=z_p.at_da(da_ai,i);
				return true;
			}

		if( 1==sw_ii )
		{
			z_p.add_da( da_ai,get_name_data_n=new ii_data_l( name_si,"","",z_p ) );
			return true;
		}

		get_name_data_n=null;

		return false;

	}

	//-------------------------------------------------------------------
	// init_sw_b
	//-------------------------------------------------------------------
	public bool init_sw_b()
	{

		if( 0 != sql_n.select_etc( z_p.da_sw_a,"%") )
			return false;

		return true;

	}


	//-------------------------------------------------------------------
	// init_fix_b
	//-------------------------------------------------------------------
	/// <summary>
	/// init_fix_b
	/// </summary>
	public bool init_fix_b()
	{
		if( 0 != sql_n.select_etc( z_p.da_fix_a,"@"))
			return false;

		return true;

	}


	//-------------------------------------------------------------------
	// job_program_b
	//-------------------------------------------------------------------
	/// <summary>
	/// job_program_b
	/// </summary>
	public bool job_program_b()
	{

		z_p.sql_program_s="";
		string union_s="";

		string sql_s="SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5"
						+z_p.DUMMY_S+","
						+z_p.DUMMY_S+( 'D'==z_p.db_c ? "CAST(" : "" )
						+z_p.DUMMY_S+"SYSTEM_PERMISSION"
						+z_p.DUMMY_S+( 'D'==z_p.db_c ? " AS VARCHAR(4))" : "" )
						+z_p.DUMMY_S+",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU"
						+z_p.DUMMY_S+" FROM "
						+sql_n.m_real_dbo_zzzzzz_s()+"_I_MENU_TABLE "
						+"WHERE SYSTEM_LANG="
						+sql_char_s(z_p.lang_s)
						+" AND SYSTEM_MENU0='"+sql_string_s(z_p.substring3_s(z_p.job_s,0,4))+"'"
						+" AND SYSTEM_MENU1='"+sql_string_s(z_p.substring3_s(z_p.job_s,4,2))+"'"
						+" AND SYSTEM_MENU2='"+sql_string_s(z_p.substring3_s(z_p.job_s,6,2))+"'"
						+" AND SYSTEM_MENU3='"+sql_string_s(z_p.substring3_s(z_p.job_s,8,2))+"'"
						+z_p.DUMMY_S+" AND SYSTEM_TEST IN(' '"
						+z_p.DUMMY_S+(z_p.e2s_b(z_p.test_s,"TEST") ? ",'TEST','REAL'" : "" )
						+z_p.DUMMY_S+") AND Z_CANCEL=' '";

		if( 0 != sql_n.sql_dbo_zzzz1( sql_s ) )
			return false;

		if( 0 == z_p.db_record_cnt )
		{
			z_p.err_s="not found menu ("+z_p.job_s+")";
			return false;
		}

		program_p.job_permission_default_s=z_p.menu_permission_s=z_p.at_s( sql_n.s_sql_a,5 );
		z_p.part_s=z_p.at_s( sql_n.s_sql_a,6 );

		z_p.menu_security_s=z_p.at_s( sql_n.s_sql_a,7 );

		z_p.menu_kind_s=z_p.at_s( sql_n.s_sql_a,8 );

		z_p.inp_out_s= ( z_p.e2s_b( z_p.menu_kind_s, "INPUT" ) ? "INP" : "OUT" );

		z_p.job_name_s = z_p.at_s( sql_n.s_sql_a,9 );

		z_p.add_s(z_p.s_program_name_a, z_p.job_s );

		//----------
		for( int j=0; z_p.e2s_b( z_p.at_s( sql_n.s_sql_a,1 ), "ZZZZZZZZZZ" ); j++ )
		{
			string copy_s=z_p.trim_s( z_p.at_s( sql_n.s_sql_a,0 ) );

			z_p.add_s(z_p.s_program_name_a, copy_s );

			sql_s="SELECT SYSTEM_COPY1,SYSTEM_COPY2,SYSTEM_COPY3,SYSTEM_COPY4,SYSTEM_COPY5"
					+z_p.DUMMY_S+","
					+z_p.DUMMY_S+( 'D'==z_p.db_c ? " CAST(" : "" )
					+z_p.DUMMY_S+"SYSTEM_PERMISSION"
					+z_p.DUMMY_S+( 'D'==z_p.db_c ? " AS VARCHAR(4))" : "" )
					+z_p.DUMMY_S+",SYSTEM_PART,SYSTEM_SECURITY,SYSTEM_PROGRAM_KIND,SYSTEM_MENU"
					+z_p.DUMMY_S+" FROM "
					+sql_n.m_real_dbo_zzzzzz_s()+"_I_MENU_TABLE "
					+"WHERE SYSTEM_LANG="
					+sql_char_s(z_p.lang_s)
					+" AND SYSTEM_MENU0='"+sql_string_s(z_p.substring3_s(copy_s,0,4))+"'"
					+" AND SYSTEM_MENU1='"+sql_string_s(z_p.substring3_s(copy_s,4,2))+"'"
					+" AND SYSTEM_MENU2='"+sql_string_s(z_p.substring3_s(copy_s,6,2))+"'"
					+" AND SYSTEM_MENU3='"+sql_string_s(z_p.substring3_s(copy_s,8,2))+"'"
					+z_p.DUMMY_S+" AND SYSTEM_TEST IN(' '"
					+(z_p.e2s_b(z_p.test_s,"TEST") ? ",'TEST','REAL'" : "" )
					+") AND Z_CANCEL=' '";

			if( 0 != sql_n.sql_dbo_zzzz1( sql_s ) )
				return false;

			if( 0 == z_p.db_record_cnt )
			{
				z_p.err_s="not found copy menu ("+copy_s+"("+z_p.job_s+"))";
				return false;
			}

			if( 5<=j )
			{
				z_p.err_s="over (5) menu 'ZZZZZZZZZZ'("+copy_s+"("+z_p.job_s+"))";
				return false;
			}

		}

		for( int k=0; 5>k; k++ )
			z_p.add_s(z_p.s_program_name_a,z_p.trim_s( z_p.at_s( sql_n.s_sql_a,k ) ) );

		for( int i=0; i<z_p.count_s_i(z_p.s_program_name_a); i++ )
			if( !z_p.e2s_b( z_p.at_s(z_p.s_program_name_a,i),"" ) )
			{
				z_p.sql_program_s += union_s+"SELECT '"+i+"',SYSTEM_SEQ,SYSTEM_PROGRAM "
										+"FROM "
										+sql_n.m_real_dbo_zzzzzz_s()+"_I_PROGRAM_TABLE "
										+"WHERE SYSTEM_JOB='"+sql_string_s(z_p.at_s(z_p.s_program_name_a,i))+"'"
										+" AND Z_CANCEL=' ' AND SYSTEM_PROGRAM NOT LIKE '*%'";
				union_s=" UNION ";
			}

		z_p.sql_program_s += " ORDER BY 1,2";

		return true;

	}

	//-------------------------------------------------------------------
	// error_log_v
	//-------------------------------------------------------------------
	public void error_log_v(string msg_si)
	{

		trace_v( 0,z_p.replace_c_s(z_p.replace_c_s(msg_si,'\r',' '),'\n',' ') );

		int i_i;
		ii_zz_l n = new ii_zz_l();

		if( !z_p.e2s_b(z_p.test_s,"REAL") )
			return ;

		i_i=0;

		for( n.i=0; n.i<z_p.length(msg_si); n.i++)
		{
			if( 49998<i_i+z_p.form_length( n,z_p.at_s_c(msg_si,n.i) ) )
				break;

			i_i+=z_p.form_length( n,z_p.at_s_c(msg_si,n.i) );
		}

		sql_n.sql_dbo_zzzz1("INSERT INTO "
							+sql_n.m_real_dbo_zzzzzz_s()+"_I_ERROR_TABLE("+z_insert_name_s()+",SYSTEM_TIME"
							+",SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_ERROR) "
							+"VALUES("+z_insert_value_s()+","
							+db_n.now17_s+","
							+sql_char_s(z_p.job_s)+","
							+sql_char_s(z_p.computer_s)+","
							+sql_nchar_s(z_p.substring3_s(msg_si,0,n.i))+")");

	}

	//-------------------------------------------------------------------
	// option_b
	//-------------------------------------------------------------------
	/// <summary>
	/// option_b
	/// </summary>
	public bool option_b( string s2_si )
	{

		string[] a;
		ii_read_l read_n=new ii_read_l( z_p );

		z_p.exe_option_s=z_p.exe_param_s+" "+s2_si;

		if( !read_n.open_b( z_p.get_bin_path_s()+s2_si,"") )
			return false;

		if( 0!=read_n.read() )
		{
			read_n.read_close_v();
			return false;
		}

		read_n.read_close_v();
		a=z_p.split_sx( read_n.read_data_s,'\t' );

		if( 11==z_p.count_sx_i(a) )
		{
			z_p.lang_system_s=z_p.trim_s(a[0]);
			z_p.server_name_s=z_p.trim_s(a[1]);
			z_p.system_s=z_p.trim_s(a[2]);
			set_db_soft_v(z_p.trim_s(a[3]));
			z_p.setup_s=z_p.trim_s(a[4]);
			z_p.instance_s=z_p.trim_s(a[5]);
			z_p.system_name_s=z_p.trim_s(a[6]);
			z_p.password_real_s=a[7];
			z_p.password_test_s=a[8];
			z_p.password_link_s=a[9];
			if( z_p.password_n.pwd32check_b(a[10]) )
				return true;
		}
		z_p.err_s=z_p.get_bin_path_s()+s2_si+" Error";
		return false;
	}

	//-------------------------------------------------------------------
	// option_write_b
	//-------------------------------------------------------------------
	/// <summary>
	/// option_write_b: the setup mode's values as the line that option_b reads, into the option file
	/// that exe_option_s names (_SYSTEM sets it)
	/// </summary>
	public bool option_write_b()
	{

		string file_s=z_p.get_bin_path_s()+z_p.substring2_s( z_p.exe_option_s,z_p.last_index2c_i(z_p.exe_option_s,' ')+1 );

		trace_v( 1,"*(OPTION)*"+file_s );
		return z_p.write_b( file_s,"OT","",string.Join( "\t",new string[] { z_p.lang_system_s,z_p.server_name_s,z_p.system_s,z_p.db_soft_s,
			z_p.setup_s,z_p.instance_s,z_p.system_name_s,z_p.password_real_s,z_p.password_test_s,z_p.password_link_s,
			z_p.password_n.pwd32set_s( z_p.password_n.pwd64_s("",z_p.setup_s,z_p.server_name_s) ) } ) );
	}


	//-------------------------------------------------------------------
	// java_exe_name_v
	//-------------------------------------------------------------------
	/// <summary>
	/// java_exe_name_v
	/// </summary>
	public void java_exe_name_v()
	{
	}

	//-------------------------------------------------------------------
	// process_i
	//-------------------------------------------------------------------
	public int process_i(string s1_si, string s2_si, string test_si)
	{

		string exe_name_s=( 'U'==z_p.os_c ? "mono" : z_p.exe_name_s );

		string param_s =
			( 'U'==z_p.os_c ? z_p.exe_name_s+" " : "")+z_p.lang_s+" "+z_p.exe_option_s+" "+s1_si+" "
			+test_si+" "+z_p.DUMMY_S
			+( z_p.e2s_b(z_p.person_security_s,"") ? "" :
				"ZZZZZZ_ARG_PERSON="+z_p.arg_set_s(z_p.person_s)
				+" ZZZZZZ_ARG_PERMISSION="+z_p.arg_set_s(z_p.person_permission_s)
				+" ZZZZZZ_ARG_PERSON_NAME="+z_p.arg_set_s(z_p.person_name_s)
				+" ZZZZZZ_ARG_SECURITY="+z_p.person_security_s
				+" ZZZZZZ_ARG_PASS="
				+z_p.arg_set_s(pass_menu_s(z_p.person_security_s,
									z_p.substring3_s(z_p.date_time_s(
										z_p.date_time_now_s(),0 ),8,6 ) )+s1_si )
				+" ")+s2_si;

		return z_p.process(exe_name_s, param_s, false);

	}

	//-------------------------------------------------------------------
	// pass_menu_s
	//-------------------------------------------------------------------
	public string pass_menu_s( string i1_s, string i2_s )
	{
		return
			z_p.password_n.pwd15_s(
				z_p.person_permission_s+i1_s,
				z_p.setup_s,
				z_p.password_n.pwd15_s( z_p.computer_s,z_p.system_s,z_p.person_s+pass_date_s+i2_s ) );
	}

	//-------------------------------------------------------------------
	// set_db_soft_v
	//-------------------------------------------------------------------
	public void set_db_soft_v( string db_soft_si )
	{

		z_p.db_soft_s=db_soft_si;
		z_p.db_c= 0==z_p.length( z_p.db_soft_s ) ? 'M' :
					( z_p.starts_with_b( z_p.db_soft_s,"MYSQL" ) || z_p.starts_with_b( z_p.db_soft_s,"MRDB" ) ) ? 'L' :
					z_p.starts_with_b( z_p.db_soft_s,"SYMF" ) ? 'F' :
					z_p.at_s_c( z_p.db_soft_s,0 );
		set_db_v();
	}

	//-------------------------------------------------------------------
	// set_db_v
	//-------------------------------------------------------------------
	public void set_db_v()
	{
		db_n.set_b( z_p.db_c, z_p.system_s, z_p.db_soft_s );
		sql_n.sql_close_v(z_p.COMMIT,0);
	}

	//-------------------------------------------------------------------
	// sql_nchar_s
	//-------------------------------------------------------------------
	public string sql_nchar_s( string s_si )
	{
		return db_n.n_s+sql_char_s( s_si );
	}

	//-------------------------------------------------------------------
	// sql_string_s
	//-------------------------------------------------------------------
	public string sql_string_s( string s_si )
	{
		return (
				z_p.e2s_b( z_p.db_soft_s,"P90" ) ||
				z_p.starts_with_b( z_p.db_soft_s,"P8" ) || 'L'==z_p.db_c
					? z_p.replace_s_s( z_p.replace_s_s( s_si, "'", "''" ), "\\", "\\\\" )
					: z_p.replace_s_s( s_si, "'", "''" )
				);
	}

	//-------------------------------------------------------------------
	// sql_data_s
	//-------------------------------------------------------------------
	public string sql_data_s( ii_data_l data_ni,string s_si )
	{

		int i=0;
		string like_s="'";
		string data_s=data_ni.data_s;

		if( z_p.e2s_b( s_si, "" ) && z_p.e4s_b( data_ni.type1_s, "+", "-", "F" ) )
		{
			like_s="";

			if( z_p.e2s_b( data_ni.data_s, "" ) )
				data_s="0";

			for( i=0; z_p.length(data_s)>i; i++ )
				if( '0'!=z_p.at_s_c(data_s,i) && '+'!=z_p.at_s_c(data_s,i) && '-'!=z_p.at_s_c(data_s,i) && '.'!=z_p.at_s_c( data_s,i ) )
					break;

			if( i==z_p.length(data_s) )
				data_s="0";

		}
		else
		{
			if( z_p.e2s_b( data_ni.type1_s, "E" ) )
			{
				data_s=z_p.date_time_edit_s(data_s,2);
				like_s="'";
			}
			else
			{
				if( z_p.e2s_b( s_si, "" ) && z_p.e2s_b( data_ni.data_s, "" ) )
					data_s=" ";
				else
					data_s=sql_string_s( data_s );
			}
		}

		return
			( ( z_p.e2s_b( like_s, "'" ) && !z_p.e2s_b( sql_nchar_s( data_ni ), "" ) )
							? db_n.n_s : "" )
				+like_s+( z_p.e3s_b(s_si, "I","E") ? "%" : "" )
				+data_s+( z_p.e3s_b(s_si, "L","I") ? "%" : "" )
				+like_s;

	}

	//-------------------------------------------------------------------
	// sql_nchar_s
	//-------------------------------------------------------------------
	public string sql_nchar_s(ii_data_l data_ni)
	{

		return ( -1 == z_p.index2c_i( z_p.TYPE1_NCHAR_S,z_p.at_s_c(data_ni.type1_s,0) )
			&& -1 == z_p.index2c_i( z_p.TYPE2_NCHAR_S,data_ni.type2_c )
			? "" : db_n.n_s );

	}

	//-------------------------------------------------------------------
	// sql_permission_s
	//-------------------------------------------------------------------
	public string sql_permission_s( )
	{

		try
		{
			return program_p.job_permission_s;
		}
		catch( Exception )
		{
			return "ZZZZ";
		}
	}

	//-------------------------------------------------------------------
	// trace_v
	//-------------------------------------------------------------------
	public void trace_v( int sw_ii, string s_si )
	{

		if( 0 == z_p.sw_cgi )
		{
			if( z_p.e2s_b( z_p.sw_trace_s, "1")
			||  z_p.e2s_b( z_p.sw_trace_s, "0") && 1 == sw_ii )
			{
				z_p.write_b( z_p.get_tmp_path_s(z_p.dir_s)+z_p.trace_file_s, z_p.trace_add_s, "UTF-8,W", s_si );
				z_p.trace_add_s="ADD";
			}
		}

	}

	//-------------------------------------------------------------------
	// use_job
	//-------------------------------------------------------------------
	public int use_job( int sw_ii )
	{

		string a_s;

		string table_s=sql_n.m_real_dbo_zzzzzz_s()+"_I_USE_TABLE";

		if( 0 == sw_ii && 0 == sw_use_job )
			return 0;
		sw_use_job=0;

		if( z_p.e2s_b(z_p.test_s,"TEST") )
			return 0;

		a_s=" WHERE SYSTEM_YEAR_MONTH="+db_n.sql_yyyymm_s
					+" AND SYSTEM_JOB="+sql_char_s( z_p.job_s )
					+" AND SYSTEM_COMPUTER="+sql_char_s( z_p.computer_s )
					+" AND SYSTEM_PERSON='"+( z_p.e2s_b( z_p.person_s, "" ) ? "?" : sql_string_s( z_p.person_s ) )+"'";

		int err_i=0;

		if( err_i != sql_n.sql_dbo_zzzz1(
			"INSERT INTO  "+table_s+"(Z_ADD,SYSTEM_YEAR_MONTH,SYSTEM_JOB,SYSTEM_COMPUTER,SYSTEM_PERSON,SYSTEM_USE)"
			+"SELECT "+db_n.now17_s+","+db_n.sql_yyyymm_s+","
			+sql_char_s(z_p.job_s)+","
			+sql_char_s(z_p.computer_s)+",'"+( z_p.e2s_b( z_p.person_s, "" ) ? "?" : sql_string_s( z_p.person_s ) )+"',0 "
			+z_p.replace_s_s(db_n.from_dual_s,"*",z_p.system_s+z_p.substring3_s(z_p.real_test_s,0,1) )
			+( 'L'==z_p.db_c ? " FROM DUAL" : "" )+" WHERE NOT EXISTS(SELECT SYSTEM_YEAR_MONTH FROM "+table_s+a_s+")" )
			)
			return 5;

		if( 0 != sql_n.sql_dbo_zzzz1( "UPDATE "+table_s
			+" SET SYSTEM_USE=SYSTEM_USE+1,Z_CANCEL=' '"+a_s
			) )
			return 5;

		return 0;

	}

	//-------------------------------------------------------------------
	// z_create_s
	//-------------------------------------------------------------------
	public string z_create_s()
	{
		return
			z_create_s( "CANCEL" )+","+
			z_create_s( "CHANGE" )+","+
			z_create_s( "ADD" )
			+",Z_LAST_COMPUTER"+z_char_s("15")
			+",Z_LAST_JOB"+z_char_s("10");
	}

	//-------------------------------------------------------------------
	// z_char_s
	//-------------------------------------------------------------------
	private string z_char_s( string s_si )
	{
		return " CHAR("+s_si+") DEFAULT ' ' NOT NULL";
	}

	//-------------------------------------------------------------------
	// z_insert_name_s
	//-------------------------------------------------------------------
	public string z_insert_name_s()
	{

		return z_z_s("ADD","")+","+z_last_s("");

	}

	//-------------------------------------------------------------------
	// z_insert_value_s
	//-------------------------------------------------------------------
	public string z_insert_value_s()
	{
		return db_n.now17_s+","+sql_char_s(z_p.person_s)+","
								+sql_char_s(z_p.computer_s)+","
								+sql_char_s(z_p.job_s);
	}

	//-------------------------------------------------------------------
	// z_update_s
	//-------------------------------------------------------------------
	public string z_update_s( string s_si, string head_si, string out_alias_si )
	{

		int add_ii = 0;
		string w_s="=";
		string z_s;

		if( z_p.e2s_b( s_si,"ADD_CHANGE1" ) )
		{
			add_ii=1;
			w_s="";
		}
		else
			if( z_p.e2s_b( s_si,"ADD_CHANGE2" ) )
			{
				add_ii=2;

				w_s="";
			}
			else
				if( z_p.starts_with_b( s_si,"ADD_CHANGE" ) )
					add_ii=3;

		if( 0 != add_ii )
		{

			z_s=
				( 2==add_ii ? "" : out_alias_si+"Z_ADD" )+w_s
									+( 1==add_ii ? "" :
										"CASE WHEN "+head_si+"Z_CANCEL=' ' THEN "
										+head_si+"Z_ADD"
										+" ELSE "+db_n.now17_s+" END" )
				+","+( 2==add_ii ? "" : out_alias_si+"Z_ADD_PERSON" )+w_s
									+( 1==add_ii ? "" :
										"CASE WHEN "+head_si+"Z_CANCEL=' ' THEN "+head_si+"Z_ADD_PERSON"
										+" ELSE "+sql_char_s(z_p.person_s)+" END" )
				+","+( 2==add_ii ? "" : out_alias_si+"Z_CHANGE" )+w_s
									+( 1==add_ii ? "" :
										"CASE WHEN "+head_si+"Z_CANCEL=' ' THEN "+db_n.now17_s
										+" ELSE "+head_si+"Z_CHANGE END" )
				+","+( 2==add_ii ? "" : out_alias_si+"Z_CHANGE_PERSON" )+w_s
									+( 1==add_ii ? "" :
										"CASE WHEN "+head_si+"Z_CANCEL=' ' THEN "+sql_char_s(z_p.person_s)
										+" ELSE "+head_si+"Z_CHANGE_PERSON END" )
				+","+( 2==add_ii ? "" : out_alias_si+"Z_CANCEL" )+w_s
									+( 1==add_ii ? "" : "CAST(' ' AS CHAR(17))" );
		}
		else
			z_s=
				out_alias_si+"Z_"+s_si+"="+db_n.now17_s
				+","+out_alias_si+"Z_"+s_si+"_PERSON="+sql_char_s(z_p.person_s)
				+( z_p.e2s_b(s_si,"ADD") ?
					","+out_alias_si+"Z_CHANGE=CAST(' ' AS CHAR(17))"
					+","+out_alias_si+"Z_CANCEL=CAST(' ' AS CHAR(17))" : "" );

		return
			z_s
				+","+( 2==add_ii ? "" : out_alias_si+"Z_LAST_COMPUTER" )+w_s
					+( 1==add_ii ? "" : sql_char_s(z_p.computer_s) )
				+","+( 2==add_ii ? "" : out_alias_si+"Z_LAST_JOB" )+w_s
					+( 1==add_ii ? "" : sql_char_s(z_p.job_s) );

	}

	//-------------------------------------------------------------------
	// z_last_s
	//-------------------------------------------------------------------
	private string z_last_s(string sep_si)
	{
		return sep_si+"Z_LAST_COMPUTER"+sep_si+","+sep_si+"Z_LAST_JOB"+sep_si;
	}

	//-------------------------------------------------------------------
	// z_z_s
	//-------------------------------------------------------------------
	private string z_z_s(string s_si,string sep_si)
	{
		return sep_si+"Z_"+s_si+sep_si+","+sep_si+"Z_"+s_si+"_PERSON"+sep_si;
	}

	//-------------------------------------------------------------------
	// z_all_name_s
	//-------------------------------------------------------------------
	public string z_all_name_s(string sep_si)
	{
		return z_z_s("CANCEL",sep_si)+","+z_z_s("CHANGE",sep_si)+","+z_z_s("ADD",sep_si)+","+z_last_s(sep_si);
	}

	//-------------------------------------------------------------------
	// z_create_s
	//-------------------------------------------------------------------
	private string z_create_s( string s_si )
	{
		return "Z_"+s_si+" "+z_char_s("17")+",Z_"+s_si+"_PERSON"+z_char_s("8");
	}

	//-------------------------------------------------------------------
	// sql_char_s
	//-------------------------------------------------------------------
	public string sql_char_s( string s_si )
	{
		return "'"+( z_p.e2s_b(s_si,"") ? " " : sql_string_s(s_si) )+"'";
	}

	//-------------------------------------------------------------------
	// space_cut_s
	//-------------------------------------------------------------------
	public string space_cut_s(string s_i)
	{
		int i = 0;

		if( -1!=(i=z_p.index2c_i(s_i,' ')))
			return z_p.substring3_s(s_i,0,i);

		return s_i;

	}

	//-------------------------------------------------------------------
	// bat_param_s
	//-------------------------------------------------------------------
	public string bat_param_s( )
	{
		return
			" "+z_p.iv_s+" "+z_p.lang_system_s+" "
			+z_p.real_test_s+" "+z_p.system_s+" "+work_s()+" ";
	}

	//-------------------------------------------------------------------
	// work_table_s
	//-------------------------------------------------------------------
	public string work_table_s()
	{
		return program_p._pmx_s("_WX",
				z_p.real_test_s,
				z_p.inp_out_s,
				program_p.job_permission_s,
				program_p.job_part_s)
			+work_s();
	}

	//-------------------------------------------------------------------
	// work_s
	//-------------------------------------------------------------------
	public string work_s()
	{
		return
			program_p.job_permission_s
				+"__"+z_p.substring3_s(z_p.inp_out_s,0,1)+work_mt_s();
	}

	//-------------------------------------------------------------------
	// work_mt_s
	//-------------------------------------------------------------------
	public string work_mt_s()
	{
		return 'T'==program_c ? "T"+z_p.job_s+z_p.hh_s+z_p.mm_s : "M"+z_p.computer_s+window_s;
	}


	//-------------------------------------------------------------------
	// random_s
	//-------------------------------------------------------------------
	public string random_s( int i_i)
	{
		int i;

		if( 1>i_i )
			i_i=1;

		if(null == random_n )
			random_n=new Random();

		i=random_n.Next( i_i )+1;

		return z_p.to_i_s( 1>i ? 1 : i_i<i ? i_i : i);
	}

	//========

	private Random random_n=null;

	public System.Collections.ArrayList re_read_a=new System.Collections.ArrayList();
	public System.Collections.ArrayList s_read_name_a=new System.Collections.ArrayList();
	public System.Collections.ArrayList s_write_name_a=new System.Collections.ArrayList();
	public System.Collections.ArrayList wr_write_a=new System.Collections.ArrayList();

	ii_write_l window_write_n;


	public ii_program_l program_p=null;

	public char program_c='M';

	public int sw_err=0;

	public int sw_exit=0;

	public int sw_use_job=0;

	public string window_s="00";

	public string pass_date_s="";

	public ii_listbox_l listbox_n;
	public ii_format_l format_n;

	StringFormat StringFormat_n;

	public string restore_db_s="";

	public ii_socket_l socket_n=null;

	public bool sw_font_fix=false;

	public bool sw_on_listbox_b=false;

	public ii_paint_l mouse_paint_p=null;

	public int sw_focus=-2;
	public int sw_keyboard=0;
	public int sw_on_keyboard=0;

	public int font_height;

	public int form_x_desktop;
	public int form_y_desktop;

	public readonly int WHITE			=0;
	public readonly int LIGHTGRAY		=1;
	public readonly int BACKCOLOR		=2;
	public readonly int DARKGRAY		=3;
	public readonly int BLACK			=4;
	public readonly int YELOW			=5;
	public readonly int RED				=6;
	public readonly int GREEN			=7;
	public readonly int BLUE			=8;

	public int txt_start_0=0;
	public int txt_start_1=0;
	public int txt_start_2=0;
	public int txt_start_3=0;

	public int txt_xx_1=0;
	public int txt_ok_0=0,
				txt_ok_1=0,
				txt_ok_2=0,
				txt_ok_3=0;


	public int txt_ng_1=0;
	public int txt_xx_none=0,txt_ng_none=0,txt_ng_same=0,txt_ng_xxxx=0,txt_ng_find=0,txt_ng_data=0;

	public int txt_person=0,txt_person_cnt=0;
	public int txt_password=0,txt_password_cnt=0;
	public int txt_run=0;
	public int txt_not_found=0;

	public int db_attr_cnt=0;
	public int db_reacord_cnt=0;


	public int x_window_size=0;
	public int y_window_size=0;

	public string text_s="";
	public string time_s="";

	public string menu0_s="ZZZZ";
	public string menu1_s="00";
	public string menu2_s="00";
	public string menu3_s="00";

	string window_file_s="";

	public int x_window_point=0;
	public int y_window_point=0;

	private readonly string CC_S=":\\/";

	public void window_point_v()
	{
		System.Drawing.Point c;

		try
		{
			c=ixmenu_p.DesktopLocation;
		}
		catch( Exception )
		{
			c=new System.Drawing.Point(0,0);
		}

		x_window_point=c.X;
		y_window_point=c.Y;
	}
}
