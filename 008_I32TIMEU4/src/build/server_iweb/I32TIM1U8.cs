/*
 * Script commands that work on named data items and on tables. compute does arithmetic into items,
 * read and write move a record's CSV fields to and from items, output and edit_opt_b gather item
 * values, and replace and insert build SQL text that is run through z_mt_p.sql_n.sql_usr2.
 * ichart_iprint_v runs chart or print queries into temp files and starts an external program with
 * them. Most methods read their arguments through edit_word_b, which fills a holder with the next
 * word and leaves the delimiter that ended it in edit_c, so loops stop when edit_c is '}'. Target
 * items are made current in w_data_n by w_set_name_b and written through w_set_data, and integer
 * results use 0 for success and mostly 5 or 9 for failures.
 */
using System;
using System.Collections;

public partial class ii_section_l
{
    /// <summary>
    /// Evaluates a chain of assignments from the command text, each storing left operand, operator,
    /// right operand into a target item. Returns 0 only when '}' ends the chain, 5 when a number
    /// cannot be converted, calculated or stored, and 9 for any parse or name failure.
    /// compute_cut_ii 0 rounds decimal results, 1 truncates them to the target's decimal places,
    /// and any other value leaves them as computed.
    /// </summary>
    private int compute(int compute_cut_ii)
    {
        z_p.t_v(z_p.SE,"compute(");

        ii_zz_l s_n=new ii_zz_l();
        ii_zz_l v_n = new ii_zz_l();
        ii_zz_l v2_n = new ii_zz_l();

        char aa_c=' ';
        decimal n_num=z_p.decimal_d(0),n2_num=z_p.decimal_d(0);
        double f_num=0,f2_num=0;
        char d_c=' ';
        int n_add_num=0;
        int return_i=9;

	    // The first word, ending at an operator or '=', names the target; w_set_name_b makes it
	    // current in w_data_n, which every step below reads and w_set_data writes.
	    if(edit_word_b(s_n, "+-*=/%") && w_set_name_b(s_n.s))
	    {
		    for(;;)
		    {
			    //+-符号セット
			    if(z_p.e3s_b(w_data_n.type1_s, "+", "-"))
			    {
				    //+-符号
				    d_c=z_p.at_s_c(w_data_n.type1_s, 0);
				    // For signed targets length2 gives the decimal places used below for rounding
				    // and truncation, and d_c passes the sign character to the decimal conversion.
				    n_add_num=w_data_n.length2;
			    }
			    else
			    {
				    n_add_num=0;
				    // Unsigned targets turn off rounding and truncation; compute_cut_ii is not
				    // restored, so later targets in the same chain are neither rounded nor
				    // truncated. Type "F" selects double arithmetic, anything else decimal.
				    compute_cut_ii=-1;
				    if(z_p.e2s_b(w_data_n.type1_s, "F"))
				    d_c=z_p.at_s_c(w_data_n.type1_s, 0);
				    else
				    d_c='+';
			    }

			    //前のデータ取得
			    if(edit_c == '=')
			    {
				    // When the target name ended with '=', the left operand is the next word up to
				    // an operator, resolved through get_data_b.
				    if(!edit_word_b(s_n, "+*-/%"))
				    {
					    return_i=9;
					    break;
				    }

				    //引数からデータ名の内容をセット
				    if(!get_data_b(s_n, v2_n, s_n.s))
				    {
					    return_i=9;
					    break;
				    }
			    }
			    else
			    {
				    // Otherwise the target name ended with an operator, so its own current value
				    // is the left operand and edit_left_b("=") must succeed before going on.
				    s_n.s=w_data_n.data_s;
				    if(!edit_left_b("="))
				    {
					    return_i=9;
					    break;
				    }
			    }
			    aa_c=edit_c;//演算子＝*/などを記憶
			    //演算子*+/%
			    if(d_c=='F')
			    {
				    // Both conversions report failure through z_p.return_b and not by an
				    // exception, so it is checked right after each call.
				    f_num=z_p.to_double_o(s_n.s, '-', 1, 0);
				    if(!z_p.return_b)
				    {
					    return_i=5;
					    break;
				    }
			    }
			    else
			    {
				    n_num=z_p.to_decimal_d(s_n.s, d_c, z_p.decimal_d(0), 1);
				    if(!z_p.return_b)
				    {
					    return_i=5;
					    break;
				    }
			    }

			    //後のデータ取得
			    if(!edit_word_b(s_n, ",}"))
			    {
				    return_i=9;
				    break;
			    }

			    //引数からデータ名の内容をセット
			    if(!get_data_b(s_n, v2_n, s_n.s))
			    {
				    return_i=9;
				    break;
			    }			
			
			    if(d_c=='F')
			    {
				    f2_num=z_p.to_double_o(s_n.s, '-', 1, 0);
				    if(!z_p.return_b)
				    {
					    return_i=5;
					    break;
				    }

				    // Double arithmetic does not throw, so dividing by zero gives Infinity or NaN
				    // and no error 5.
				    if(aa_c=='+')
					    f_num+=f2_num; //*＋／％
				    else if(aa_c=='-')
					    f_num-=f2_num;
				    else if(aa_c=='*')
					    f_num*=f2_num;
				    else if(aa_c=='/')
					    f_num/=f2_num;
				    else if(aa_c=='%')
					    f_num%=f2_num;
				    v_n.s=z_p.to_o_s(f_num);
			    }
			    else
			    {
			    //小数点データ変換＋判定
				    n2_num=z_p.to_decimal_d(s_n.s, '-', z_p.decimal_d(0), 1);
				    if(!z_p.return_b)
				    {
					    return_i=5;
					    break;
				    }

                    int index_i;
				    // Decimal overflow and division or modulo by zero throw here; the message goes
				    // to z_p.err_s and the method returns 5.
				    try{
					    if(aa_c=='+')
						    n_num += n2_num; //*＋／％
					    else if(aa_c=='-')
						    n_num -= n2_num;
					    else if(aa_c=='*')
						    n_num *= n2_num;
					    else if(aa_c=='/')
						    n_num /= n2_num;
					    else if(aa_c=='%')
						    n_num %= n2_num;
				    }
				    catch(Exception e)
				    {
					    z_p.err_s=z_p.message_s(e);
					    return_i=5;
					    break;
				    }

				    // decimal.Round uses banker's rounding: with n_add_num 2, 2.345 becomes 2.34
				    // and 2.355 becomes 2.36.
				    if(compute_cut_ii == 0)
					    n_num=decimal.Round(n_num, n_add_num);

				    v_n.s=z_p.to_d_s(n_num);
				    if(compute_cut_ii == 1)
				    {
					    // Truncation cuts the text after the decimal point: for "12.3456" with two
					    // places the point is at 2, the kept length becomes 5 and "12.34" remains;
					    // with zero places the kept length is 2, leaving "12".
					    if((index_i=z_p.index2c_i(v_n.s, '.')) != -1)
					    {
						    //小数点が含まれてる場合
						    if(0 < n_add_num)
							    index_i += n_add_num+1;
						    v_n.s=z_p.substring3_s(v_n.s, 0, index_i);
					    }
				    }
			    }

			    if(w_set_data(v_n.s) != 0)
			    {
				    return_i=5;
				    break;
			    }

			    if(edit_c=='}')
			    {
				    return_i=0;
				    break;
			    }
			    // The next word ends at an operator or '='; if none can be read the method returns
			    // 9, since only '}' sets 0.
			    if(!edit_word_b(s_n, "+*-/%="))//=は無視
				    break;
			    // A non-empty word starts a new target; an empty one keeps the current target,
			    // whose new value is then the next left operand unless '=' follows.
			    if(!z_p.e2s_b(s_n.s, "")){
				    if(!w_set_name_b(s_n.s)){
					    return_i=9;
					    break;
				    }
			    }
		    }
	    }

	    z_p.t_v(z_p.SE,"compute)");

	    return return_i;
    }

    /// <summary>
    /// Reads without skipping any names.
    /// </summary>
    private int read(ii_read_l read_n)
    {
        return read(read_n,0);
    }
    /// <summary>
    /// Fetches one record with read_n.read and spreads its CSV fields over the comma-separated
    /// names in w_s_n. A read result of 1 is returned as is and any other non-zero result as 5
    /// before any name is parsed; otherwise the result is 0, or 9 when a name cannot be parsed,
    /// selected or stored.
    /// </summary>
    private int read(ii_read_l read_n,int skip_i)
    {
        z_p.t_v(z_p.SE,"read(");
      
    int return_i=0;
    int rc_i=0;

    if((rc_i=read_n.read()) != 0)
    {
        if(rc_i == 1)
        return 1;
        return 5;
    }

    ii_zz_l v_n=new ii_zz_l();
    ArrayList a_a=new ArrayList();
    z_p.csv_in_v(a_a, read_n.read_data_s, read_n.read_file_s);

    int index_i=0;
    for(;;){
	    if(!edit_word_b(w_s_n, ",}"))
	    {
		    return_i=9;
		    break;
	    }
	    // The first skip_i names are passed over without using up fields, so the first kept name
	    // still receives field 0.
	    if(0 < skip_i)
	    {
		    //ＤＡＴＡをスキップＳＩＴＥ用
		    if(edit_c=='}')
			    break;
		    skip_i--;
		    continue;
	    }

	    //ＤＡＴＡセット
	    if(!z_p.e2s_b(w_s_n.s, ""))
	    {
		    if(!w_set_name_b(w_s_n.s))
		    {
			    return_i=9;
			    break;
		    }
            // Names beyond the last field receive an empty string and do not fail.
            if (index_i < z_p.count_s_i(a_a))
            {
                v_n.s = z_p.at_s(a_a, index_i);
            }
		      else
              v_n.s = "";

		    if(w_set_data(v_n.s) != 0)
		    {
			    return_i=9;
			    break;
		    }
	    }

	    if(edit_c=='}')
		    break;

	    index_i++;
    }

    	z_p.t_v(z_p.SE,"read)");
      
	    return return_i;
    }

    /// <summary>
    /// Merges input table opt2_si into output table opt1_si, matching rows on the key columns in
    /// opt3_si and copying the columns in opt4_si, in up to three statements: cancel output rows,
    /// update changed or cancelled rows, insert unmatched rows. cmd2_s picks the stages and how
    /// Z_CANCEL is compared with a single blank, z_p.db_c picks the SQL dialect, opt5_si filters
    /// output rows and opt6_si is added to each input lookup. Returns 1 for a missing table or key
    /// name, else the first non-zero SQL result or the last one.
    /// </summary>
    private int replace(string opt1_si,string opt2_si,string opt3_si,string opt4_si,string opt5_si,string opt6_si)
    {
        z_p.t_v(z_p.SE,"replace(");
      

        string[] a,a2;
        string w;
        string where_s=null,andwhere_s=null;
        int rc_i=0;

        // o_o_s is the output column prefix: "O." for every dialect but P, which uses opt1_si
        // itself; F uses the last dot-separated part, so "LIB.T1" gives "T1.". Any "*O*." in
        // opt5_si is rewritten to it.
        z_mt_p.program_p.o_o_s=((z_p.db_c != 'P')?"O":opt1_si)+".";
        if(z_p.db_c == 'F')
        {
            ArrayList at_a=new ArrayList();
            z_p.split_s_v(at_a, opt1_si, '.');
            z_mt_p.program_p.o_o_s=z_p.at_s(at_a, z_p.count_s_i(at_a)-1)+".";
        }
        opt5_si=z_p.replace_s_s(opt5_si, "*O*.", z_mt_p.program_p.o_o_s);

        if(z_p.e2s_b(opt1_si, ""))
        {
            z_p.err_s="output table name is null";
            return 1;
        }
        if(z_p.e2s_b(opt2_si, ""))
        {
            z_p.err_s="input table name is null";
            return 1;
        }
        if(z_p.e2s_b(opt3_si, ""))
        {
            z_p.err_s="keys name is null";
            return 1;
        }

        // The first key, a[0], is what every EXISTS subquery selects.
        a=z_p.split_sx(opt3_si,',');
        a2=z_p.split_sx(opt4_si,',');

        // Both filters go in parentheses after AND; when empty they stay null, which string
        // concatenation treats as empty text.
        if(!z_p.e2s_b(opt5_si, ""))
            where_s=" AND ("+opt5_si+")";
        if(!z_p.e2s_b(opt6_si, ""))
            andwhere_s=" AND ("+opt6_si+")";
    
        //
        //提起相当分を取消し２
        //
        ii_zz_l v_n=new ii_zz_l();

        int i_i;
        string q_s;
        // The cancel stage runs for every command but REPLACE_PART2 and the ADD and CHANGE
        // variants. It cancels output rows with a matching input row, or for REPLACE_ALL and
        // REPLACE_ALL2 without one, and touches only output rows whose Z_CANCEL is blank.
        if(!z_p.e6s_b(cmd2_s,
	        "REPLACE_PART2",
	        "REPLACE_PART_ADD",
	        "REPLACE_PART_ADD2",
	        "REPLACE_PART_CHANGE",
	        "REPLACE_PART_CHANGE2"))
        {
        /*
	        out:データを取消し
		        主キー
	*/
	        w=
		        "UPDATE "+
                (z_p.db_c != 'M' ? opt1_si + " " : "") +
		        (!z_p.e3c_b(z_p.db_c, 'P', 'F') ? "O " : "")+
		        " SET "+
                z_mt_p.z_update_s("CANCEL", "", "")+
                (z_p.db_c != 'M' ? "" : " FROM "+ opt1_si+ " O")+
                " WHERE"+
		        	(!z_p.e3s_b(cmd2_s, "REPLACE_ALL", "REPLACE_ALL2") ? "" : " NOT")+
		        " EXISTS(SELECT "+
                z_p.dot_string_s(a[0])+
                " FROM "+
                opt2_si+
			    " I";
        	// With keys K1,K2 this appends " WHERE O.K1=I.K1 AND O.K2=I.K2", each name first
        	// passed through dot_string_s.
        	v_n.s=" WHERE ";
	        for(i_i=0;i_i < z_p.count_sx_i(a);i_i++)
	        {
		        q_s=a[i_i];
		        w +=v_n.s+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+"=I."+z_p.dot_string_s(q_s);
		        v_n.s=" AND ";
	        }

	        // REPLACE_PART and REPLACE_PART_CANCEL follow only cancelled input rows; REPLACE_ALL
	        // cancels output rows that lack a match whose Z_CANCEL is blank.
	        if(z_p.e3s_b(cmd2_s, "REPLACE_PART", "REPLACE_PART_CANCEL"))
	        {
            //更新或は取消し
			    w +=" AND I.Z_CANCEL<>' '";
	        }
	        else if(z_p.e2s_b(cmd2_s, "REPLACE_ALL"))
	        {
            //全て登録
			    w +=" AND I.Z_CANCEL=' '";
	        }

            w += andwhere_s +
			    ")"+
			    "AND "+z_mt_p.program_p.o_o_s+"Z_CANCEL=' '"+where_s;

	        // REPLACE_PART_CANCEL ends after this stage, and any SQL failure returns its code at
	        // once.
	        if((rc_i=z_mt_p.sql_n.sql_usr2(w, usr_s)) != 0 || z_p.e2s_b(cmd2_s, "REPLACE_PART_CANCEL"))
	        {
		        return rc_i;
	        }
        }

        //
        //追加修正分
        //
        string at_s="",at2_s="";

        // at_s becomes the join and row filter for the update; at2_s keeps only the key join plus
        // opt6_si for per-column subqueries. Dialect M joins the output table in the FROM list as
        // O.
        v_n.s=" FROM "+(z_p.db_c == 'M' ? opt1_si+" O," : "")+opt2_si+" I WHERE ";
        for(i_i=0;i_i < z_p.count_sx_i(a);i_i++)
        {
	        q_s=a[i_i];
	        at_s +=v_n.s+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+"=I."+z_p.dot_string_s(q_s);
	        v_n.s=" AND ";
        }
        at2_s = at_s + andwhere_s;
        // With copy columns a row qualifies when any column differs, a NULL on only one side
        // counting as a difference, or when the output row is cancelled; without them only
        // cancelled output rows qualify.
        if(!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
        {
	        v_n.s=" AND(";
	        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
	        {
		        q_s=a2[i_i];
		        at_s +=v_n.s+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+"<>I."+z_p.dot_string_s(q_s)
			        +" OR "+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+" IS NULL AND I."+z_p.dot_string_s(q_s)+" IS NOT NULL"
			        +" OR "+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+" IS NOT NULL AND I."+z_p.dot_string_s(q_s)+" IS NULL";
		        v_n.s=" OR ";
	        }
	        at_s += " OR "+z_mt_p.program_p.o_o_s+"Z_CANCEL<>' ')";
        }
        else
        {
	        //ｋｅｙ項目で他に更新するＤＢがない場合
	        at_s += " AND "+z_mt_p.program_p.o_o_s+"Z_CANCEL<>' '";
        }
        // Commands ending in 2 also take cancelled input rows, here and in the insert.
        if(!z_p.ends_with_b(cmd2_s, "2"))
	        at_s += " AND I.Z_CANCEL=' '";
        // Outside dialects M, P, L and F this parenthesis closes the WHERE EXISTS( opened below,
        // so where_s and the CHANGE or ADD test apply to the outer UPDATE; L and F close it at the
        // end instead.
        at_s += andwhere_s+(!z_p.e5c_b(z_p.db_c, 'M', 'P', 'L', 'F') ? ")" : "")+where_s;
        // CHANGE variants only rewrite output rows that are not cancelled; ADD variants only
        // revive cancelled ones.
        if(z_p.e3s_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2"))
        {
	        at_s += " AND "+z_mt_p.program_p.o_o_s+"Z_CANCEL=' '";
        }
        else if(z_p.e3s_b(cmd2_s, "REPLACE_PART_ADD", "REPLACE_PART_ADD2"))
        {
        //追加
	        at_s += " AND "+z_mt_p.program_p.o_o_s+"Z_CANCEL<>' '";
        }

        // Dialect M writes UPDATE O and names the table in the FROM of at_s; P and F name the
        // table without alias; the rest name it with alias O.
        w=
	        "UPDATE "+(z_p.db_c != 'M' ? opt1_si : "")+(!z_p.e3c_b(z_p.db_c, 'P', 'F') ? " O" : "")+
	        " SET ";

        if(z_p.e3c_b(z_p.db_c, 'M', 'P'))
        {
	        w += z_mt_p.z_update_s("ADD_CHANGE", z_mt_p.program_p.o_o_s, "");
	        if(!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
	        {
		        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
		        {
			        q_s=a2[i_i];
			        w +=","+z_p.dot_string_s(q_s)+"=I."+z_p.dot_string_s(q_s);
		        }
	        }
        }
        else
        {
	        if(z_p.e3c_b(z_p.db_c, 'O', 'I'))
	        {
    			//オラクルのみ副問合せにoracle終わりスペース無しエラー有
		        w +=
			        "("+z_mt_p.z_update_s("ADD_CHANGE1", z_mt_p.program_p.o_o_s, "");

		        if(!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
		        {
			        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
			        {
				        q_s=a2[i_i];
				        w +=","+z_p.dot_string_s(q_s);
			        }
		        }
		        w +=")=(SELECT "+z_mt_p.z_update_s("ADD_CHANGE2", z_mt_p.program_p.o_o_s, "");

		        if(!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
		        {
			        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
			        {
				        q_s=a2[i_i];
				        w +=",I."+z_p.dot_string_s(q_s);
			        }
		        }

		        v_n.s=" FROM "+opt2_si+" I WHERE ";
		        for(i_i=0;i_i < z_p.count_sx_i(a);i_i++)
		        {
			        q_s=a[i_i];
			        w +=v_n.s+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+"=I."+z_p.dot_string_s(q_s);
			        v_n.s=" AND ";
		        }

		        w +=andwhere_s+")";
	        }
	        else
	        {
		        // Other dialects fill each copy column with its own scalar subquery over at2_s.
		        w += z_mt_p.z_update_s("ADD_CHANGE", z_mt_p.program_p.o_o_s, "");
		        if(!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
		        {
			        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
			        {
				        q_s=a2[i_i];
				        w +=","+z_p.dot_string_s(q_s)+"=(SELECT I."+z_p.dot_string_s(q_s)+at2_s+")";
			        }
		        }
	        }

	        // The subquery only tests existence, so it selects a constant.
	        w +=" WHERE EXISTS(SELECT 'X' ";
        }

        w += at_s;

        if(z_p.e3c_b(z_p.db_c, 'L', 'F'))
        {
	        w +=")";
        }

        // CHANGE variants and REPLACE_PART_CANCEL stop after the update.
        if((rc_i=z_mt_p.sql_n.sql_usr2(w, usr_s)) != 0 || z_p.e4s_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", "REPLACE_PART_CANCEL"))
        {
	        return rc_i;
        }

        //
        //全件登録
        //

        w="INSERT INTO "+opt1_si+"("+z_mt_p.z_insert_name_s();
        // The insert lists the standard columns from z_insert_name_s, then the keys, then the copy
        // columns, and selects the values in the same order from I.
        for(i_i=0;i_i < z_p.count_sx_i(a);i_i++)
        {
	        w +=","+z_p.dot_string_s(a[i_i]);
        }
        if(!z_p.e2s_b(opt4_si, ""))
        {
	        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
	        {
		        w +=","+z_p.dot_string_s(a2[i_i]);
	        }
        }
        w +=")SELECT "+z_mt_p.z_insert_value_s();
        for(i_i=0;i_i < z_p.count_sx_i(a);i_i++)
        {
	        w +=","+z_p.dot_string_s(a[i_i]);
        }
        if(!z_p.e2s_b(opt4_si, ""))
        {
	        for(i_i=0;i_i < z_p.count_sx_i(a2);i_i++)
	        {
		        w +=","+z_p.dot_string_s(a2[i_i]);
	        }
        }
        // Only input rows with no output row on the same keys are inserted, whatever that output
        // row's Z_CANCEL is.
        w +=
	        " FROM "+opt2_si+" I"+
	        " WHERE "+
		        "NOT EXISTS("+
			        "SELECT "+
				        z_p.dot_string_s(a[0])+
			        " FROM "+
				        opt1_si;

        v_n.s=((z_p.db_c != 'P') ? " O" : "")+z_p.DUMMY_S+" WHERE ";
        for(i_i=0;i_i < z_p.count_sx_i(a);i_i++)
        {
	        q_s=a[i_i];
	        w +=v_n.s+z_mt_p.program_p.o_o_s+z_p.dot_string_s(q_s)+"=I."+z_p.dot_string_s(q_s);
	        v_n.s=" AND ";
        }
        w +=")";

        if(!z_p.ends_with_b(cmd2_s, "2"))
	        w +="AND I.Z_CANCEL=' '";//提起取消は含まれない

        w +=andwhere_s;
      
        rc_i=z_mt_p.sql_n.sql_usr2(w, usr_s);
        return rc_i;
     }

    /// <summary>
    /// Stores s_si in the current item, traces name and value, and returns set_i's code unchanged.
    /// </summary>
    private int w_set_data(string s_si){
	    z_p.t_v(z_p.SE,"w_set_data(");
      
	    int return_i=0;

	    return_i=w_data_n.set_i(s_si);
	    z_mt_p.trace_v(0, ":"+w_name_top_s+w_data_n.name_s+"=\""+w_data_n.data_s+"\"");

	    z_p.t_v(z_p.SE,"w_set_data)");
      
	    return return_i;
    }

    //outputｿｰﾄ用
    private int output_clear_v(){
	    // Resets both counters and empties s_sql0_a; output only appends, so this is what starts a
	    // fresh set.
	    z_p.t_v(z_p.SE,"output_clear_v(");
      
	    z_mt_p.program_p.output_record_cnt=0;
	    z_mt_p.program_p.output_column_cnt=0;
	    z_p.clear_s_v(z_mt_p.program_p.s_sql0_a);
      
	    z_p.t_v(z_p.SE,"output_clear_v)");
      
	    return 0;
    }

    /// <summary>
    /// Appends the value of each name up to '}' to s_sql0_a as one record. output_column_cnt counts
    /// this call's values, and output_record_cnt rises once per call, even when a failure stops it
    /// with 9 after some values were added.
    /// </summary>
    private int output()
    {
	    z_p.t_v(z_p.SE,"output(");
      
	    int return_i=0;

	    ii_zz_l s_n=new ii_zz_l();
	    ii_zz_l v_n=new ii_zz_l(), org_v_n=new ii_zz_l();

	    z_mt_p.program_p.output_column_cnt=0;
        for(; ;){
		    if(!edit_word_b(s_n, ",}"))
		    {
			    return_i=9;
			    break;
		    }

		    //引数からデータ名の内容をセット
		    if(!get_data_b(v_n, org_v_n, s_n.s))
		    {
			    return_i=9;
			    break;
		    }

		    z_p.add_s(z_mt_p.program_p.s_sql0_a, v_n.s);
		    z_mt_p.program_p.output_column_cnt++;

		    if(edit_c=='}')
			    break;
	    }
	    z_mt_p.program_p.output_record_cnt++;
      
	    z_p.t_v(z_p.SE,"output)");
      
	    return return_i;
    }

    /// <summary>
    /// Writes without skipping names.
    /// </summary>
    private int write(ii_write_l write_ni)
    {
        return write(write_ni,0);
    }
    /// <summary>
    /// Resolves each name after the skip_i skipped ones and joins the values into one CSV line,
    /// written by a single write_b call; 9 means a name could not be parsed or resolved, 5 a failed
    /// write.
    /// </summary>
    private int write(ii_write_l write_ni,int skip_i)
    {
	    z_p.t_v(z_p.SE,"write(");

	    int return_i=0;

	    ii_zz_l s_n=new ii_zz_l();
	    ii_zz_l v_n=new ii_zz_l();
	    ii_zz_l org_v_n=new ii_zz_l();
	    ii_zz_l csv_n=new ii_zz_l();
	    ii_zz_l csv_dq_n=new ii_zz_l();
	    ii_zz_l csv_dq_tmp_n=new ii_zz_l();

	    for(;;)
	    {
		    if(!edit_word_b(s_n, ",}"))
		    {
			    return_i=9;
			    break;
		    }
		    if(0 < skip_i)
		    {
			    //ＤＡＴＡをスキップＳＩＴＥ用
			    if(edit_c=='}')
				    break;
			    skip_i--;
			    continue;
		    }

		    //引数からデータ名の内容をセット
		    if(!get_data_b(v_n, org_v_n, s_n.s))
		    {
			    return_i=9;
			    break;
		    }

		    //csv出力
		    csv_dq_n.s += (csv_n.s + z_p.csv_out_s(csv_dq_tmp_n, v_n.s, write_ni.write_file_s));
		    // The text csv_out_s leaves in csv_dq_tmp_n is written in front of the next field, so
		    // it falls between fields and never after the last.
		    csv_n.s=csv_dq_tmp_n.s;

		    if(edit_c=='}')
			    break;
	    }

	    // This runs even after a 9, writing the fields gathered so far; a failed write then turns
	    // the result into 5.
	    if(!write_ni.write_b(csv_dq_n.s))
		    return_i=5;

	    z_p.t_v(z_p.SE,"write)");

	    return return_i;
    }

    /// <summary>
    /// Appends the values of the names up to '}' to s_ni.s with no separator, so {A,B} with A "x"
    /// and B "y" adds "xy". Unlike read and write, an empty name is an error.
    /// </summary>
    private bool edit_opt_b(ii_zz_l s_ni)
    {
	    ii_zz_l s_n=new ii_zz_l();
	    ii_zz_l v_n=new ii_zz_l();
	    ii_zz_l org_v_n=new ii_zz_l();
	    bool return_b=true;
	    for(;;)
	    {
		    if(!edit_word_b(s_n, ",}"))
		    {
			    return_b=false;
			    break;
		    }

		    if(z_p.e2s_b(s_n.s, ""))
		    {
			    z_p.err_s="data name is null";
			    return_b=false;
			    break;
		    }

		    //引数からデータ名の内容をセット
		    if(!get_data_b(v_n, org_v_n, s_n.s))
		    {
			    return_b=false;
			    break;
		    }

		    s_ni.s +=v_n.s;

		    if(edit_c=='}')
			    break;
	    }

	    return return_b;
    }

    //****************************************************************

    private void table_found_v(string s_si)
    {
	    // Records the error as a found table, with db_error_s taken from db_n.found_s.
	    z_p.err_s = "table ("+s_si+") found";
	    z_p.db_error_s=z_mt_p.db_n.found_s;
    }

/// <summary>
/// Builds INSERT INTO table_si(standard columns, datas_si columns)VALUES(standard values, each
/// named value as SQL text) and returns the SQL result, or 9 with z_p.err_s set when a name is
/// unknown.
/// </summary>
public int insert(string table_si,string datas_si)
{
    z_p.t_v(z_p.SE,"insert(");
  
	string[] a;
	string w;

	w="INSERT INTO "+table_si+"("+z_mt_p.z_insert_name_s();
	a=z_p.split_sx(datas_si, ',');
	for(int i_i=0;i_i < z_p.count_sx_i(a);i_i++)
		w +=","+z_p.dot_string_s(a[i_i]);
	w +=")VALUES("+z_mt_p.z_insert_value_s();

	for(int i_i=0;i_i < z_p.count_sx_i(a);i_i++)
	{
		// find_name_b leaves the found item in da_find_name_data_p, which the next statement
		// formats; names are trimmed for lookup but not in the column list.
		if(!z_mt_p.program_p.find_name_b(z_p.trim_s(a[i_i])))
		{
			z_p.err_s="data name ("+z_p.trim_s(a[i_i])+") not found";
			z_p.t_v(z_p.SE,"insert)1");
			return 9;
		}
		w +=
			","+z_mt_p.sql_data_s(z_mt_p.program_p.da_find_name_data_p, "");
	}
	w +=")";

	z_p.t_v(z_p.SE,"insert)2");
    
	return z_mt_p.sql_n.sql_usr2(w, usr_s);
}

    /// <summary>
    /// Runs the queries behind ICHART or IPRINT into numbered temp files and starts a matching
    /// external program with them. The result lands in rc, and sw is set to CHECK_RC_10 on every
    /// path.
    /// </summary>
    private void ichart_iprint_v(string opt1_si, string opt2_si, string opt3_si, string opt4_si)
    {
	    bool chart_showcase_b=false;
	    bool version_setting_b=false;

	    // Restores the saved SQL row limit and clears the saved copy.
	    z_p.sql_limit=z_mt_p.program_p.sql_limit_org;
	    z_mt_p.program_p.sql_limit_org=0;

	    int mode_i=4, ai_i=0;
	    string key_s="", s="", tmp_s="";

	    // For IPRINT, PRINT or REAL select print mode with key PRINT, while DISPLAY and TEST pass
	    // their own name as key.
	    if(z_p.e2s_b(cmd2_s, "IPRINT"))
	    {
		    if(z_p.e3s_b(opt2_si, "PRINT", "REAL"))
		    {
			    mode_i=1;
			    key_s="PRINT";
		    }
		    else if(z_p.e3s_b(opt2_si, "DISPLAY", "TEST"))
		    {
			    mode_i=1;
			    key_s=opt2_si;
		    }
	    }
	    // Otherwise VERSION or SETTING passes the option twice as key, for example "SETTING
	    // SETTING", and HELP runs with no files; DATA and TEST_DATA use sample chart data; any
	    // other non-empty option is an error.
	    if(1 < mode_i)
	    {
		    if(z_p.e3s_b(opt2_si, "VERSION", "SETTING"))
		    {
			    mode_i=0;
			    version_setting_b=true;
			    key_s=opt2_si+" "+opt2_si;
		    }
		    else if(z_p.e2s_b(opt2_si, "HELP"))
		    {
			    mode_i=0;
		    }
		    else if(z_p.e3s_b(opt2_si, "DATA", "TEST_DATA"))
		    {
			    chart_showcase_b=true;
			    key_s=(!z_p.e2s_b(cmd2_s, "IPRINT")) ? "" : opt2_si;
		    }
		    else if(!z_p.e2s_b(opt2_si, ""))
		    {
			    z_p.err_s=cmd2_s+"{,"+opt2_si+"}";
			    rc = z_p.SW_ERROR_5;
			    sw = CHECK_RC_10;
			    return;
		    }
	    }

	    if(0 < mode_i)
	    {
		    // name_s goes into a quoted SQL literal, so single quotes are doubled: O'K becomes
		    // O''K.
		    string name_s=(opt1_si ?? "").Replace("'", "''");
		    if(z_p.e2s_b(cmd2_s, "ICHART"))
		    {
			    mode_i=1;

			    // Each chart row becomes one text line: keys joined by '.', then '=', the custom
			    // properties and another '=' when present, then the data values joined by ','.
			    // Rows whose second key is CHART_TYPE sort first under the same first key.
			    s="SELECT  "
				    +z_mt_p.db_n.cl_s
				    +"RTRIM(SYSTEM_CHART_KEY1)"+z_mt_p.db_n.c_s
				    +"CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_KEY2)"+z_mt_p.db_n.c_s
				    +"CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_KEY3)"+z_mt_p.db_n.c_s
				    +"'='"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)"+z_mt_p.db_n.c_s
				    +"CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_DATA1)"+z_mt_p.db_n.c_s
				    +"CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_DATA2)"+z_mt_p.db_n.c_s
				    +"CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_DATA3)"+z_mt_p.db_n.c_s
				    +"CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END"+z_mt_p.db_n.c_s
				    +"RTRIM(SYSTEM_CHART_DATA4)"+z_mt_p.db_n.cr_s
				    +" FROM "+z_mt_p.program_p._pmx_s("_MP_",  z_p.real_test_s,z_p.inp_out_s,  "ZZZZ", "ZZ")+"ZZ_CHART_TABLE"
				    +" WHERE SYSTEM_CHART='"+name_s+"' AND Z_CANCEL=' '  "
				    +"ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
		    }
		    else
		    {
			    mode_i=2;
			    s="SELECT SYSTEM_PRINT_DATA"
				    +" FROM "+z_mt_p.program_p._pmx_s("_MP_",  z_p.real_test_s,z_p.inp_out_s,  "ZZZZ", "ZZ")+"ZZ_PRINT_TABLE"
				    +" WHERE SYSTEM_PRINT='"+name_s+"' AND Z_CANCEL=' '";
			    s +=" ORDER BY SYSTEM_SEQ";
		    }
		    // The query writes to the file numbered by mode_i, which then moves on: ICHART writes
		    // file 1 and IPRINT file 2. Zero rows is an error.
		    if(!z_p.e2s_b(opt1_si, ""))
		    {
			    rc = z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE",
				    z_p.real_test_s,
				    usr_s,
				    "",
				    s,
				    z_p.get_tmp_path_s(z_p.dir_s)
					    +z_p.job_s+z_mt_p.window_s+cmd2_s+opt3_si+z_p.to_i_s(mode_i++)+".TXT",
				    "OT",
				    "",
				    "");
			    if(rc != 0)
			    {
				    rc = z_p.SW_ERROR_5;
				    sw = CHECK_RC_10;
				    return;
			    }
			    if(z_p.db_record_cnt== 0)
			    {
				    z_p.err_s=cmd2_s+"{"+opt1_si+"} zero count";
				    rc = z_p.SW_ERROR_5;
				    sw = CHECK_RC_10;
				    return;
			    }
		    }

		    if(z_p.e2s_b(cmd2_s, "ICHART"))
		    {
			    ai_i=0;
			    int start_i=0, i_i=0;

			    if(chart_showcase_b)
			    {
				    // Sample data is a five-row SELECT built on db_n.from_dual_s and ended by ';'.
				    s=z_p.replace_s_s(z_mt_p.db_n.from_dual_s, "*", z_p.system_s+z_p.substring3_s(z_p.real_test_s, 0, 1));

				    s="SELECT            1,1,2,3,4 "+s+" "+
				    "UNION ALL SELECT 2,4,3,2,1 "+s+" "+
				    "UNION ALL SELECT 3,5,1,9,9 "+s+" "+
				    "UNION ALL SELECT 4,9,1,9,1 "+s+" "+
				    "UNION ALL SELECT 5,2,8,2,8 "+s+";";
				    // s += s+s+s+s leaves five copies, so five statements.
				    s +=s+s+s+s;
			    }
			    else
			    {
				    s=opt4_si;
			    }

			    // Splits s at each ';' outside single quotes; i_i flips on every quote, so a
			    // doubled quote in a literal leaves it unchanged. Each non-blank piece runs into
			    // the next numbered file, so after the chart query in file 1 the sample statements
			    // fill files 2 to 6.
			    while(ai_i < z_p.length(s))
			    {
				    for(;ai_i < z_p.length(s);ai_i++)
				    {
					    if(z_p.at_s_c(s, ai_i) == '\'')
					    {
						    if(i_i == 0)
							    i_i=1;
						    else
							    i_i=0;
					    }
					    else if(i_i == 0 && z_p.at_s_c(s, ai_i) == ';')
					    {
						    break;
					    }
				    }

				    //ＳＱＬ空白は無効
				    if(!z_p.e2s_b(z_p.trim_s(z_p.substring3_s(s, start_i, (ai_i)-(start_i)-1)), ""))
				    {
					    if(z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE",
						    z_p.real_test_s,
						    usr_s,
						    "",
						    z_p.substring3_s(s, start_i, (ai_i)-(start_i)),
						    z_p.get_tmp_path_s(z_p.dir_s)
							    +z_p.job_s+z_mt_p.window_s+cmd2_s+opt3_si+z_p.to_i_s(mode_i++)+".TXT",
						    "OT",
						    "",
						    "") != 0)
					    {
						    rc = z_p.SW_ERROR_5;
						    sw = CHECK_RC_10;
						    break;
					    }
				    }
				    // Steps past the ';' so the next statement starts after it.
				    ai_i++;
				    if(rc == z_p.SW_ERROR_5)
					    break;
				    start_i=ai_i;
			    }
			    if(rc == z_p.SW_ERROR_5)
			    {
				    return;
			    }
		    }
		    else
		    {
			    // IPRINT passes files 1 and 2; opt4_si, when given outside sample mode, runs into
			    // file 1.
			    mode_i=3;

			    if(!chart_showcase_b)
			    {
				    if(!z_p.e2s_b(opt4_si, "") &&
					    z_mt_p.sql_n.sql(z_mt_p.sql_n.s_sql_a, "FILE",
						    z_p.real_test_s,
						    usr_s,
						    "",
						    opt4_si,
						    z_p.get_tmp_path_s(z_p.dir_s)
							    +z_p.job_s+z_mt_p.window_s+cmd2_s+opt3_si+"1.TXT",
						    "OT",
						    "",
						    "") != 0)
				    {
					    rc = z_p.SW_ERROR_5;
					    sw = CHECK_RC_10;
					    return;
				    }
			    }
		    }
	    }

	    // Lists files 1 to mode_i-1, each followed by a space; these names carry z_p.mm_s between
	    // the window and command parts.
	    for(ai_i=1;ai_i < mode_i;ai_i++)
	    {
		    tmp_s +=z_p.get_tmp_path_s(z_p.dir_s)
			    +z_p.job_s+z_mt_p.window_s+z_p.mm_s+cmd2_s+opt3_si+z_p.to_i_s(ai_i)
			    +".TXT ";
	    }

	    // Unless os_c is 'U' the program path runs directly; with 'U' it runs under mono with that
	    // path as first argument, followed by the key and the file list.
	    rc = z_p.process((z_p.os_c != 'U') ?
        	z_p.get_bin_path_s()+cmd2_s+z_p.os_c+z_p.FRAMEWORK_C+".EXE" :
        	"mono",
		    ((z_p.os_c != 'U') ?
		    ""
		     : z_p.get_bin_path_s()+cmd2_s+z_p.os_c+z_p.FRAMEWORK_C+".EXE ")
        	    +key_s+" "+tmp_s, version_setting_b);
	    sw = CHECK_RC_10;
	    return;
    }
}
