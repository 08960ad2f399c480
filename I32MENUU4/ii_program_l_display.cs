using System;
using System.Collections;

public partial class ii_program_l {

/***** For DATA *****/
	public void display_page_v() {
z_p.t_v(z_p.PR,"display_page_v(");
		msg_data_n.org_Brush_n=z_p.Brush_n('N');
		// The layout is "{page now(line)/max records/max}{length1,length2,type}{check}title". The
		// page part is left empty when page_s is empty.
		msg_data_n.data_s=
			"{"		+
			(z_p.e2s_b(page_s,"")?"":page_s
			+ " " + z_p.to_i_s(page_now) + "(" + z_p.to_i_s(line_now) + ")/" + z_p.to_i_s(page_max)
			+ " " + z_p.to_i_s(record_cnt) + "/" + z_p.to_i_s(record_max)
			)
			+ "}{"		+
			  z_p.to_i_s(da_now_p.length1) +
			  ","		+
			  (z_p.e2i_b(da_now_p.length2,0)?"":z_p.to1_i_s(da_now_p.length2))	+
			  ","		+
			  da_now_p.type1_s	+ ( ' ' == da_now_p.type2_c ?"":(","+z_p.to_c_s(da_now_p.type2_c)) )
			+ "}{"		+
			  z_mt_p.edit_s(da_now_p.check_s)+
			  "}"		+
			  da_now_p.title_s		;
		// Appends spaces until the width measured by z_p.form_length reaches 80.
		for(int i=80-z_p.form_length(msg_data_n.data_s); 0<i; i--) msg_data_n.data_s+=" ";

		// Edit 0 skips numeric and date editing.
		display_v(0,msg_data_n,3,1);
z_p.t_v(z_p.PR,"display_page_v)");
	}
	public void display_v(int edit_ii,ii_data_l data_ni, String kind_si) {
		// Only kinds DATA and START are offset by the current line and column; other kinds use the
		// item's own position.
		display_v(edit_ii,data_ni,z_p.e3s_b(kind_si,"DATA","START")?line:0,z_p.e3s_b(kind_si,"DATA","START")?column:0);
	}
	public void display_v(string s_si,int line_ii,int column_ii,int length0_ii,char color_ci) {
		paint_list_n.add_v(s_si,line_ii,column_ii,length0_ii,z_p.font_s,z_p.Font_n,z_p.Brush_n(color_ci));
	}
	public void display_v(int edit_ii) {
		display_v(edit_ii,da_now_p,line,column);
	}
	public void display_v(int edit_ii,ii_data_l data_ni,int line_ii,int column_ii) {
z_p.t_v(z_p.PR,"display_v(");
		int i;
		if(null==data_ni) {
z_p.t_v(z_p.PR,"display_v)1");
			return;
		}
		String s=data_ni.data_s;
		// An item whose mark2_c is 'N' is not queued.
		if('N'==data_ni.mark2_c){
z_p.t_v(z_p.PR,"display_v)2");
			return;
		}

		if(0!=edit_ii && !z_p.e2s_b(s,"")) {
		if(z_p.e3s_b(data_ni.type1_s,"+","-")) {
		if(!z_p.e3c_b(data_ni.type2_c,'Z','E')) {
			// Unless type2_c is 'Z' or 'E', a value made only of '0', '.' and '-' is blanked, so
			// "-0.00" shows as spaces.
			for(i=0; i<z_p.length(s) && z_p.e4c_b(z_p.at_s_c(s,i),'0','.','-');  i++);
			if(i==z_p.length(s)) s="";
		}
		if(!z_p.e2s_b(s,"")) {
			i=z_p.last_index2c_i(s,'.');
			// With length2 2, "12.5" is padded to "12.50" and "12.345" is cut to "12.34" without
			// rounding.
			if(0!=data_ni.length2) {
				if(-1==i) {						// . アリ
					i=z_p.length(s);				// .の位置
					s+=".";						// .を追加
				}
				if(z_p.length(s) - i - 1 < data_ni.length2) //切捨て+の時、.にはセットしてくれない->強制
					s+=z_p.pad_end_s("",data_ni.length2 - (z_p.length(s) - i - 1),'0');	// 小数部充填
				else if(z_p.length(s) - i - 1 > data_ni.length2) // 小数部は切り上げない
					s=z_p.substring3_s(s,0,data_ni.length2+i+1);
			}
			else {								// .ナシ
				// With no decimals the fraction is dropped, and i ends as the integer-part length.
				if(-1!=i)	s=z_p.substring3_s(s,0,i);		// 小数部なし
				else		i=z_p.length(s);				// .の位置
			}
			// Thousands separators are added only if length0 has room for all of them. For
			// "1234567.5", i=7 gives 2 commas and a first group of 1, giving "1,234,567.5". A
			// leading '-' is not counted.
			if(!z_p.e3c_b(data_ni.type2_c,'C','E')) {
				if(1<z_p.length(s) && '-'==z_p.at_s_c(s,0)) i--;
				int j=(i-1)/3;
				if(0<j && data_ni.length0 - z_p.length(s) >= j) {
					j = i%3 ==0 ?3 :i%3;
					String tmp=s;
					s="";
					for(i=0; i<z_p.length(tmp); i++) {
						s+=z_p.at_s_c(tmp,i);
						if(i+1 == z_p.length(tmp) || '.'==z_p.at_s_c(tmp,i+1)) j=-1;
						if(-1!=j && '-'!=z_p.at_s_c(tmp,i)) j--;
						if(0==j) {
							s+=",";
							j=3;
						}
					}
				}
			}
		}
			// Right-aligns to length0; a value that is still too long becomes all '?'.
			s=z_p.pad_start_s(s,data_ni.length0);
			if(data_ni.length0<z_p.length(s)) s=z_p.pad_start_s("",data_ni.length0,'?');
			if(0==data_ni.length2 && -1!=(i=z_p.last_index2c_i(s,'.'))) {
				for(i=z_p.length(s)-1; 0<i; i--) {
					if('0'==z_p.at_s_c(s,i)) s=z_p.substring3_s(s,0,i);
					else if('.'==z_p.at_s_c(s,i)) {
						s=z_p.substring3_s(s,0,i);
						break;
					}
					else break;
				}
			}
		}
			// For an 8-digit value kind_i is 1 when length0 is at least 10. For 12, 14 and 17
			// digits it needs at least 16, 19 and 23.
			if(z_p.e4s_b(data_ni.type1_s,"D","T","E") && z_p.e5i_b(z_p.length(s),8,12,14,17)) {
				int kind_i=0;
				if(z_p.e2s_b(data_ni.type1_s,"D") && 17==z_p.length(s)) s=z_p.substring3_s(s,0,8);
				if( !( (8!=z_p.length(s) || 10>data_ni.length0) &&
				    (12!=z_p.length(s) || 16>data_ni.length0) &&
				    (14!=z_p.length(s) || 19>data_ni.length0) &&
				    (17!=z_p.length(s) || 23>data_ni.length0) ) )
					kind_i=1;
				s=z_p.date_time_edit_s(s,kind_i);
			}
		}
		// Edit 2 keeps the current brush; other edits restore a copy of org_Brush_n.
		if(2!=edit_ii) data_ni.Brush_n=(System.Drawing.Brush)((System.Drawing.Brush)data_ni.org_Brush_n).Clone();
		if(z_p.length(s)>data_ni.length0) {
			s=z_p.substring3_s(s,0,data_ni.length0);
		}
		paint_list_n.add_v(z_p.set_display_s(data_ni.type2_c, s),
				line_ii + data_ni.line,
				column_ii + data_ni.column,
				data_ni.length0,data_ni.font_s,data_ni.Font_n,data_ni.Brush_n);
z_p.t_v(z_p.PR,"display_v)3");
	}
	void s_join_after_v() {
z_p.t_v(z_p.PR,"s_join_after_v(");
		String add_s=" ON  ";
		// A non-blank entry of join_key_s replaces the other-side key at the same position; a
		// blank entry keeps it.
		sx=z_p.split_sx(join_key_s,',');
		for(i=0; i<z_p.count_sx_i(sx); i++) {
			if(!z_p.e2s_b(z_p.trim_s(sx[i]),"")) {
				z_p.remove_s_v((ArrayList)s_join_key_othor_a,i);
				z_p.insert_s_v((ArrayList)s_join_key_othor_a,i,z_p.trim_s(sx[i]));
			}
		}

		j=z_p.count_s_i(s_join_alias_my_a) - 1;
		String tmp_alias_other_s=z_p.at_s(s_join_alias_my_a,j);
		// A trailing "2" is stripped, so "LEFT2" gives "LEFT OUTER JOIN". The suffix also
		// suppresses the Z_CANCEL condition.
		w_s_n.s=z_p.ends_with_b(join_cmd_s,"2")?
			z_p.substring3_s(join_cmd_s,0,z_p.length(join_cmd_s)-1):
			join_cmd_s;
		w_s_n.s=(z_p.e2s_b(join_cmd_s,"COMMA")?","
			:( w_s_n.s		+
			    (z_p.e2s_b(w_s_n.s,"INNER")?	"":	" OUTER")       +
				   " JOIN "
			  ))+
			join_table_s+
			" "+
			tmp_alias_other_s+
			z_p.new_line_s()	;

		if(!z_p.e2s_b(join_cmd_s,"COMMA"))  {
			for(i=0; i<z_p.count_s_i(s_join_key_my_a); i++) {
				// The first condition gets ON and the later ones AND. Both alias lists are read at
				// the last index j.
				w_s_n.s +=			add_s					+
					z_p.at_s(s_join_alias_my_a,j)			+ "." +
					z_p.at_s(s_join_key_my_a,i)			+ "=" +
					z_p.at_s(s_join_alias_other_a,j)		+ "." +
					z_p.at_s(s_join_key_othor_a,i)			+ z_p.new_line_s();
				add_s=" AND ";
			}
			if(!z_p.e2s_b(z_p.trim_s(join_on_s),"")) {
				w_s_n.s+=		add_s						+
				"(" +
				join_on_s							+
				")" +
				z_p.new_line_s();
				add_s=" AND ";
			}
			if(!z_p.ends_with_b(join_cmd_s,"2")) {
				w_s_n.s+=	add_s + z_p.at_s(s_join_alias_my_a,j) + ".Z_CANCEL=' '" + z_p.new_line_s();
			}
		}
		z_p.add_s(s_join_a,w_s_n.s);
		// The alias lists and s_join_a are kept.
		join_cmd_s="";
		join_key_s="";
		join_on_s="";
		z_p.clear_s_v(s_join_key_my_a);
		z_p.clear_s_v(s_join_key_othor_a);
	}
}
