/*
 * Handles one key event, or a resumed call, for a form-style program screen by moving a cursor
 * (now_cnt) through field lists of kind START, SET, DATA, JUDGE or PASSWORD, and running field
 * sections, SQL, and the test and real programs. Two pre-loops turn the key and the current kind
 * into a stage number, sw_iix. A third loop then runs stage blocks in sequence; each block is
 * guarded by sw_iix being at or below its constant, and a continue re-enters the loop at a chosen
 * stage. A pass ends by arming the keyboard on the current field and breaking out to wait for the
 * next key, or by returning early. When a section or program call leaves z_p.sw_program at -2, the
 * modori fields keep enough state for the next call to resume at that stage.
 */
using System.Windows.Forms;
public partial class ii_program_l
{
	/// <summary>
	/// A sw_ii of zero marks a keyless call, checked against sw_return_sql below; otherwise its
	/// value reaches keyboard_v as sw_caret_keep when a field is re-entered after an error.
	/// </summary>
	public void main_v(Keys keys_ni, bool shift_bi, int sw_ii)
	{
		z_p.t_v(z_p.PR,"main_v(");

		int		a_i;
		int		b_i;
		string		comma_s;
		// Zero means no stage has been chosen yet; each pre-loop runs only while it stays zero.
		int		sw_iix=0;
		sw_caret_keep=0;
		string		ss_s;
		Keys		next_keys_ni;
		// A previous call suspended inside a section or program, so the stage to resume is chosen
		// from the saved kind, reusing the saved key for field kinds.
		if(modori_prog>0)
		{
			section_nld_kind_s="";
			if(z_p.e4s_b(modori_now_kind_s,"DATA","SET","START")==true)
			{
				keys_ni=modori_keys;
				sw_iix=MODORI_SECTION_2;
			}
			else if(z_p.e2s_b(modori_now_kind_s,"BEGIN")==true)
			{
				begin2_v();
				z_p.t_v(z_p.PR,"main_v)1");return;
			}
			else if(z_p.ends_with_b(modori_now_kind_s,"TEST")==true){
			 sw_iix=MODORI_STOP_TEST_6;}
			else if(z_p.starts_with_b(modori_now_kind_s,"STOP")==true){
					 sw_iix=MODORI_STOP_REAL_8;
			}
			// An unrecognised saved kind drops the resume state, and the key is handled normally.
			if(0==sw_iix){ modori_prog=0;}
		}
		if(0==sw_iix)
		{
		 // First pre-loop: handles the keyless entry, Return, Escape and forward Tab; a break with
		 // sw_iix still zero passes the key to the second loop.
		 for(;;)
		 {
			z_p.t_v(z_p.PR2,"main_v(1/for(sw="+z_p.to_i_s(sw_iix));
			if(0!=z_mt_p.listbox_n.sw){ z_mt_p.listbox_n.clear_v();}

			if(0==sw_ii)
			{
				// Without a pending SQL return, the call just redisplays from the current field;
				// with one, the flag is consumed and the set restarts as if Return was pressed.
				if(2!=z_p.sw_return_sql)
				{
					sw_iix=FIRST_5;
					break;
				}
				z_p.sw_return_sql=0;

				if(z_p.e2s_b(program_s,"NOT")==true)
				{
					sw_iix=FIRST_5;
					break;
				}
				begin_set_b(set_start);
				page_s="PAGE";
				keys_ni=Keys.Return;
			}
			display_v(2);
			 if(Keys.Return==keys_ni)
			 {
				sw_iix=SECTION_1;
				break;
			 }
			// Escape cancels DATA input back to the start list, or leaves JUDGE for the start or
			// data list; failing both, it ends the program.
			if(Keys.Escape==keys_ni)
			{
				if(z_p.e2s_b(program_s,"INPUT")==true && z_p.e2s_b(now_kind_s,"DATA")==true)
				{
					sw_iix=CANCEL_DATA_11;
					break;
				}
				else if(z_p.e2s_b(now_kind_s,"JUDGE")==true)
				{
					if(sw_set_input_b==true	|| z_p.e2s_b(program_s,"NOT")==true)
						display_v("",2,1,1,'N');

					if(z_p.e2s_b(program_s,"INPUT")==true)
					{
						data_cancel_v("DATA");
						sw_iix=INPUT_START_12;
						break;
					}
					if(-1!=data_input_end_cnt)
					{
						begin_data_v();
						sw_iix=FIRST_5;
						break;
					}
				}
				if('M'==z_mt_p.program_c)
				{
					keyboard_n.auto_v(1,"00");
					sw_iix=SECTION_1;
					break;
				}
				// All other Escapes set z_p.sw_program to one less than the program list count and
				// return.
				z_p.sw_program=z_p.count_pr_i(z_mt_p.program_list_n.pr_a)-1;
				z_p.t_v(z_p.PR,"main_v)2");return;
			}

			if(z_p.e2s_b(now_kind_s,"JUDGE")==true)
			{
				sw_iix=KEYBORD_NONE_15;
				break;
			}
			else if(Keys.Tab==keys_ni && false==shift_bi)
			{
					if(z_p.e3s_b(now_kind_s,"SET","DATA")==true)
					{
						sw_iix=SECTION_1;
						break;
					}
			}
			break;
		 }
		}
		// Second pre-loop: handles navigation that depends on now_kind_s.
		if(0==sw_iix)
		{
		 for(;;)
		 {
			z_p.t_v(z_p.PR2,"main_v(2/for(sw="+z_p.to_i_s(sw_iix));
			ss_s=now_kind_s;
			if(z_p.e3s_b(ss_s,"SET","DATA")==true)
			{
			 if(z_p.e2s_b(ss_s,"SET")==true)
			 {
				// On the first SET field, or with no key, Up and Down scroll and Left leaves the
				// set; on other SET fields the shared SET/DATA rules below apply.
				if((int)keys_ni==0 || now_cnt==set_input_start)
				{
					if(Keys.Up==keys_ni)
					{
						// Shift, or LINE mode (set by the Left toggle), scrolls one line;
						// otherwise it scrolls one page.
						if(z_p.e2s_b(page_s,"LINE")==true || shift_bi==true){
							scroll_y_line_up_v(1);
						}else{
							scroll_y_page_up_v(1);}
						if(z_p.SW_ABORT_9==z_mt_p.sw_err)
						{
							z_p.t_v(z_p.PR,"main_v)3");return;
						}
						sw_iix=KEYBORD_NONE_15;
						break;
					}
					else if(Keys.Down==keys_ni)
					{
						if(z_p.e2s_b(page_s,"LINE")==true || shift_bi==true){
							scroll_y_line_down_v(1);
						}else{
							scroll_y_page_down_v(1);}
						if(z_p.SW_ABORT_9==z_mt_p.sw_err)
						{
							z_p.t_v(z_p.PR,"main_v)4");return;
						}
						sw_iix=KEYBORD_NONE_15;
						break;
					}
					else if(Keys.Left==keys_ni)
					{
						if(z_p.e2s_b(program_s,"INPUT")==true)
						{
							// e3i_b tests 1 against CONTROL_IX[C_2] and CONTROL_IX[C_MAX_9]; on a
							// match, leaving the set needs at least one record.
							if(z_p.e3i_b(1,CONTROL_IX[C_2],CONTROL_IX[C_MAX_9])==true)
							{
								if(0<record_max)
								{
									sw_iix=SET_CANCEL_START_13;break;
								}
								else
								{
									sw_iix=KEYBORD_NONE_15;break;
								}
							}
							else if(0<sql_column_cnt_ix[0])
							{
								sw_iix=SET_CANCEL_START_13;break;
							}
							sw_iix=KEYBORD_NONE_15;break;
						}
						else if(z_p.e2s_b(program_s,"OUTPUT")==true
							&& 1==CONTROL_IX[C_0])
						{
							if(0<record_max)
							{
								sw_iix=SET_CANCEL_START_13;break;
							}
							sw_iix=KEYBORD_NONE_15;break;
						}
						else if(z_p.e2s_b(page_s,"LINE")==true){
								page_s="PAGE";
						}else{
								page_s="LINE";
						}
						sw_iix=KEYBORD_NONE_15;break;
					}
					else if(Keys.None==keys_ni)
					{
						sw_iix=KEYBORD_NONE_15;
						break;
					}
					else if(keyboard_start_cnt!=-1)
					{
						// Any other key on this field sends the cursor back to the list's first
						// keyboard field.
						now_cnt=keyboard_start_cnt;
						sw_iix=FIRST_5;
						break;
					}
					// Reached with an unmatched key and no start field; sw_iix stays zero, so the
					// stage loop starts from its first block.
					break;
				}
			 }
			 if(Keys.Up==keys_ni)
			 {
				if(keyboard_start_cnt!=-1)
				{
					now_cnt=keyboard_start_cnt;
					sw_iix=FIRST_5;
					break;
				}
			 }
			 else if(Keys.Left==keys_ni || (Keys.Tab==keys_ni && true==shift_bi))
			 {
				// left_cnt is recorded near the end of this method as the field the cursor came
				// from, so Left and Shift+Tab step back to it.
				if(da_now_p.left_cnt!=-1) now_cnt=da_now_p.left_cnt;

				sw_iix=KEYBORD_NONE_15;break;
			 }
			 else if(Keys.None==keys_ni)
			 {
				sw_iix=KEYBORD_NONE_15;
				break;
			 }
			 break;
			}
			else if(z_p.e2s_b(ss_s,"START")==true)
			{
				// With no key and no pending click, Return is substituted and the START section
				// runs.
				if(Keys.None==keys_ni && false==sw_click_program_b)
				{
					keys_ni=Keys.Return;
					break;
				}
				da_now_p.data_s="";
				display_v(0);
				// Tab and Right move across display columns of the record grid, with column_cnt
				// running from 1 to column_occurs.
				if(Keys.Tab==keys_ni || Keys.Right==keys_ni)
				{
					if(1<column_occurs)
					{
						if(false==shift_bi)
						{
							// Forward movement wraps to column 1 at the last column, or when the
							// next column would pass record_max: record_cnt 15, line_occurs 10 and
							// record_max 20 give 25 > 20, so column 1.
							if
							(
								column_cnt==column_occurs ||
								((z_p.e2s_b(program_s,"OUTPUT") || z_p.e3i_b(1,CONTROL_IX[C_2],CONTROL_IX[C_MAX_9])) &&
								record_cnt+line_occurs>record_max)
							)
							{
								column_cnt=1;
							}
							else {
					
								column_cnt++;
							}
						}
						else
						{
							if(1<column_cnt)
							{
								column_cnt--;}
							else
							{
								// Backward from column 1 wraps to the last column still holding a
								// record: with column_occurs 3, line_occurs 10, record_cnt 5 and
								// record_max 20, 5+20=25 fails and 5+10=15 passes, giving column
								// 2.
								a_i=column_occurs;
								if(true==z_p.e2s_b(program_s,"OUTPUT") || true==z_p.e3i_b(1,CONTROL_IX[C_2],CONTROL_IX[C_MAX_9]) )
								{
									for(a_i=column_occurs;record_cnt+line_occurs*(a_i-column_cnt)>record_max;a_i--){;}

									// No other column holds a record, so the loop is left with
									// sw_iix zero and column_cnt unchanged.
									if(a_i==column_cnt){ break;}
								}
								column_cnt=a_i;
							}
						}
						set_record_cnt_v();
					}
					//----------------
					sw_iix=KEYBORD_START_14;
					break;
				}
				//--------------
				if(true==sw_click_program_b)
				{
					// A mouse click replaces the key, and the clicked line and column become the
					// cursor.
					sw_click_program_b=false;
					line_cnt=click_line_cnt;
					column_cnt=click_column_cnt;
					set_record_cnt_v();
					sw_iix=KEYBORD_START_14;
					break;
				}
				//--------------
				if(Keys.Down==keys_ni)
				{
					// Down stops at record_down_limit; otherwise it takes the next line, then the
					// top of the next column, and at the last column scrolls the SQL rows by one
					// line.
					if(record_down_limit<=record_cnt)
					{
						sw_iix=KEYBORD_NONE_15;break;
					}
					record_cnt++;

					if(line_cnt<line_occurs){	line_cnt++;}
					else
					{
						if(column_cnt<column_occurs)
						{
							line_cnt=1;
							column_cnt++;
						}
						else
						{
							// Scrolling happens only while rows remain in s_sql0_a beyond the
							// displayed window.
							if(sql_cnt_ix[0]+sql_column_cnt_ix[0]<z_p.count_s_i(s_sql0_a)-1)
							{
								scroll_y_line_down_v(0);
								if(z_p.SW_ABORT_9==z_mt_p.sw_err)
								{
									z_p.t_v(z_p.PR,"main_v)5");return;
								}
							}
						}
					}
					//----------------
					sw_iix=KEYBORD_START_14;
					break;
				}
				//--------------
				else if(Keys.Up==keys_ni)
				{
					// Up mirrors Down: it stops at record 1, and at the first column scrolls back
					// while sql_cnt_ix[0] is above zero.
					if(1==record_cnt)
					{
						sw_iix=KEYBORD_NONE_15;break;
					}
					record_cnt--;

					if(1<line_cnt) line_cnt--;
					else
					{
						if(1<column_cnt)
						{
							line_cnt=line_occurs;
							column_cnt--;
						}
						else
						{
							if(0<sql_cnt_ix[0])
							{
								scroll_y_line_up_v(0);
								if(z_p.SW_ABORT_9==z_mt_p.sw_err)
								{
									z_p.t_v(z_p.PR,"main_v)6");return;
								}
							}
						}
					}
					//----------------
					sw_iix=KEYBORD_START_14;
					break;
				}
				//--------------
				else if(Keys.Left==keys_ni)
				{
					// Left returns from the start list to the set fields, in PAGE mode.
					begin_set_b(set_start);
					page_s="PAGE";
					sw_iix=KEYBORD_NONE_15;break;
				}
				//--------------
				else if(Keys.Home==keys_ni)
				{
					set_record_cnt_first_v();
					sw_iix=KEYBORD_START_14;break;
				}
				//--------------
				else if(Keys.End==keys_ni)
				{
					record_cnt=form_max*(page_now-1)+(line_now+form_max-1);
					if(record_cnt<=record_max || true==z_p.e2s_b(program_s,"INPUT"))
					{
						line_cnt=line_occurs; column_cnt=column_occurs;
					}
					else
					{
						record_cnt=record_max-form_max*(page_now-1)-line_now;
						line_cnt=record_cnt%line_occurs+1;//行取り
						column_cnt=record_cnt/line_occurs+1;//桁取り
						record_cnt=record_max;
					}
					sw_iix=KEYBORD_START_14;break;
				}
				break;
			}
			else if(z_p.e2s_b(ss_s,"PASSWORD")==true)
			{
				// On the password field, Up and Left go back to the person field.
				if(Keys.Up==keys_ni ||Keys.Left==keys_ni)
				{
					now_cnt=PERSON_0;
					sw_iix=KEYBORD_NONE_15;
					break;
				}
				else if(Keys.None==keys_ni)
				{
					sw_iix=KEYBORD_NONE_15;
					break;
				}
				break;
			}
			break;
		 }
		}
		// Stage loop: a continue with a new sw_iix runs that stage's block and every later block
		// whose guard it still meets.
		for(;;)
		{
		z_p.t_v(z_p.PR2,"main_v(3/for(sw="+z_p.to_i_s(sw_iix));
		if(sw_iix<=SECTION_1)
		{
			// With an error pending, the section is skipped and the error stage decides what
			// follows.
			if(z_p.SW_OFF_0!=z_mt_p.sw_err)
			{
				sw_iix=SECTION_SKIP_3;continue;
			}

			z_p.err_s="";
			display_msg_v(0);

			if(z_p.e2s_b(now_kind_s,"START")==true)
			{
				// Copies the chosen record's columns from the flat SQL result into data fields
				// from 1 onward. For record_cnt 3 with 4 columns, fields 1 to 4 get entries 8 to
				// 11; fields past the column count or past the result get an empty string.
				b_i=(record_cnt-1)*sql_column_cnt_ix[0];
				for
				(
					a_i=1;
					z_p.count_da_i(da_data_a)>a_i;
					a_i++
				)
				{
					if(sql_column_cnt_ix[0]<a_i || z_p.count_s_i(s_sql0_a)<=b_i)
					{
						z_p.at_da(da_data_a,a_i).data_s="";
					}
					else
					{
						z_p.at_da(da_data_a,a_i).data_s=z_p.at_s(s_sql0_a,b_i);
					}
					b_i++;
				}
				if(0!=section("SQL",SQL_4))
				{
					z_p.t_v(z_p.PR,"main_v)7");return;
				}
				// Start choices 2 and 3 save the fetched data; choice 1 may run table_1 when
				// CONTROL_IX[C_1_TABLE_25] is set.
				if(z_p.e3s_b(z_p.at_da(da_data_a,0).data_s,"2","3")==true){
					data_save_v("DATA");}
				if(z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"1")==true && 0!=CONTROL_IX[C_1_TABLE_25])
				{
					if(0!=z_mt_p.sql_n.table_1(program_name_key_s,table_s))
					{
						if(z_p.SW_ABORT_9==z_mt_p.sw_err)
						{
							z_p.t_v(z_p.PR,"main_v)8");return;
						}
						skip_cnt=-1;
						sw_iix=KEYBORD_NONE_15;continue;
					}
				}
			}
			z_p.x_s=z_mt_p.alias_s(w_sya_n,w_at_n,w_ast_n,w_amp_n,z_p.at_da(da_now_ap,now_cnt));
			// set_where_s fills where_s only when w_ast_n.i is zero and the trimmed data is not
			// blank; otherwise where_s is cleared.
			z_p.at_da(da_now_ap,now_cnt).where_s=!(w_ast_n.i==0 && z_p.e2s_b(z_p.trim_s(z_p.at_da(da_now_ap,now_cnt).data_s),"")==false) ? "" : z_mt_p.set_where_s(z_p.at_da(da_now_ap,now_cnt));
		}
		if(sw_iix<=MODORI_SECTION_2)
		{
			rc=section_n.section(modori_prog);
			modori_prog=0;
			// The section suspended, so the resume point, kind and key are stored and the method
			// returns.
			if(-2==z_p.sw_program)
			{
				modori_prog=z_p.prog_n.i;
		 		modori_now_kind_s=now_kind_s;
				modori_keys=keys_ni;
				z_p.t_v(z_p.PR,"main_v)9");return;
			}
			if(0!=rc)
			{
				if(z_p.SW_ABORT_9==z_mt_p.sw_err)
				{
					z_p.t_v(z_p.PR,"main_v)10");return;
				}
				// On a section failure, the cursor goes back to the field remembered by an EXIT2
				// jump, if any, and waits for input.
				if(0<exit2_cnt){ now_cnt=exit2_cnt;}
				exit2_cnt=0;

				skip_cnt=-1;
				sw_iix=KEYBORD_NONE_15;continue;
			}
			exit2_cnt=0;

			// Choice 0 on the start field, with no error and sw_exit from 0 to 3, ends the program
			// by setting sw_program to -2.
			if(
				((z_p.e2s_b(now_kind_s,"START") && z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"0") && z_p.SW_OFF_0==z_mt_p.sw_err && z_p.e5i_b(z_mt_p.sw_exit,0,1,2,3))
				|| (-2==z_p.sw_program ))
				&& !(0<=z_p.sw_program && z_p.sw_program!=z_p.count_pr_i(z_mt_p.program_list_n.pr_a) )
			)
			{
				z_mt_p.sw_exit=0;
				z_p.sw_program=-2	;
				z_p.t_v(z_p.PR,"main_v)11");return;
			}
			if(0!=section_color())
			{
				z_p.t_v(z_p.PR,"main_v)12");return;
			}
		}
		if(sw_iix<=SECTION_SKIP_3)
		{
			// The Z_CANCEL select runs only on the key field of DATA under these conditions. A
			// failed query, or rows whose first value is blank, sets SW_ERROR_5; the blank case
			// also shows the txt_ng_find text.
			if
			(
				data_key_cnt==now_cnt && z_p.e2s_b(now_kind_s,"DATA") && z_p.e3s_b(z_p.at_da(da_data_a,0).data_s,"2","") && CONTROL_IX[C_2]==0 && 
				CONTROL_IX[C_2_KEY_24]==0 && false==z_p.e2s_b(table_s,"")
				&&
				false==z_p.e3c_b(z_p.at_da(da_now_ap,now_cnt).mark2_c,'O','N') )
			{
				if(0==z_mt_p.sql_n.sql_usr2(get_sql_select_s("Z_CANCEL",0),z_p.inp_out_s))
				{
					if(0!=z_p.db_record_cnt)
					{
						if(true==z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a,0),""))
						{
							z_p.err_s=z_p.substring2_s(z_p.at_s(z_p.s_lang_a,z_mt_p.txt_ng_find),1);
							z_mt_p.sw_err=z_p.SW_ERROR_5;
						}
					}
				}
				else
				{
					z_mt_p.sw_err=z_p.SW_ERROR_5;
				}
			}
		}
		if(sw_iix<=NOT_SECTUIN_4)
		{
			// An error returns to the last keyboard field, cancels DATA input under INPUT, or
			// otherwise becomes an abort.
			if(z_p.SW_ERROR_5==z_mt_p.sw_err)
			{
				skip_cnt=-1;
				if(-1!=keyboard_cnt)
				{
				 sw_iix=RE_ENTER_16;continue;
				}
				 
				if(z_p.e2s_b(program_s,"INPUT") && z_p.e2s_b(now_kind_s,"DATA"))
				{
				 sw_iix=CANCEL_DATA_11;continue;
				}
				z_mt_p.sw_err=z_p.SW_ABORT_9;
			}
			if(z_p.SW_OFF_0!=z_mt_p.sw_err || -1!=z_p.sw_program)
			{
				z_mt_p.sw_exit=0;
				z_p.t_v(z_p.PR,"main_v)13");return;
			}
			if(0<=z_p.sw_program && z_p.sw_program!=z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
			{
				z_p.t_v(z_p.PR,"main_v)14");return;
			}
			// Leaving the start field: choices 2 and 3 enter the data list, and choice 1 saves and
			// moves to JUDGE offering option 1.
			if(z_p.e2s_b(now_kind_s,"START")==true)
			{
				keyboard_cnt=-1;

				if(z_p.e3s_b(z_p.at_da(da_data_a,0).data_s,"2","3")==true)
				{
					if(0!=sw_y_scroll)
					{
						z_mt_p.menu_p.y_scroll_n.set_max_large_v(0,0);
					}			
					now_kind_s="DATA";
					if(0==z_mt_p.sw_exit)
					{
						now_cnt++;
					}else{
						now_cnt=exit_cnt;
						}
					keyboard_start_cnt=-1;
				}
				else if(z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"1")==true)
				{
						data_save_v("DATA");
						if(0!=sw_y_scroll)
						{
							z_mt_p.menu_p.y_scroll_n.set_max_large_v(0,0);
						}			
						da_now_ap=da_etc_a;now_kind_s="JUDGE";line=0;column=0;
						da_now_p=z_p.at_da(da_etc_a,JUDGE_6);now_cnt=JUDGE_6;
						da_now_p.check2_s="1,"+z_p.lang_find_s("STOP_1");
						da_now_p.data_s="";
						if(sw_set_input_b==true || z_p.e2s_b(program_s,"NOT")==true)
							display_v("",2,1,1,'W');
				}
				z_mt_p.sw_exit=0;
				sw_iix=FIRST_5;continue;
			}

			exit2_cnt=0;
			// The cursor advances by sw_exit. 0 steps forward; 1 jumps to exit_cnt; 2 jumps there,
			// keeps the old field in exit2_cnt and runs the target's section. 3 jumps but keeps
			// sw_exit set, so the exit check in the keyboard stage runs the target's section.
			if(0==z_mt_p.sw_exit){now_cnt++;
			}else if(1==z_mt_p.sw_exit){
				//	セクション書戻りのとき
				if(now_cnt==exit_cnt){ keys_ni=Keys.None;}
				now_cnt=exit_cnt;
				z_mt_p.sw_exit=0;
			}else if(2==z_mt_p.sw_exit){
				//	セクション書戻りのとき
				z_mt_p.sw_exit=0;
				exit2_cnt=now_cnt;
				now_cnt=exit_cnt;
				da_now_p=z_p.at_da(da_now_ap,now_cnt);
				z_mt_p.trace_v(0,"*=("+z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a))+","+now_kind_s+"="+da_now_p.name_s+")(SECTION_1,EXIT2)=*");
				sw_iix=SECTION_1;
				continue;
			}else if(3==z_mt_p.sw_exit){
				//	セクション書戻りのとき
				now_cnt=exit_cnt;
			}
		}
		//
		//
		if(sw_iix<=FIRST_5)
		{
			// While the cursor is inside the current list, control goes to the keyboard stage.
			if(now_cnt<z_p.count_da_i(da_now_ap))
			{
				sw_iix=KEYBORD_17;continue;
			}
			// Past the last DATA field of a NOT program, the cursor moves to JUDGE; the default
			// choice is the first of 2, 3 and 1 whose control entry is zero.
			if
			(
				z_p.e2s_b(now_kind_s,"DATA") && z_p.e2s_b(program_s,"NOT") && false==z_p.e2s_b(table_s,"") &&
				0==CONTROL_IX[C_PROGRAM_10]
			)
			{
				da_now_ap=da_etc_a;now_kind_s="JUDGE";line=0;column=0;
				da_now_p=z_p.at_da(da_etc_a,JUDGE_6);now_cnt=JUDGE_6;
				if(0==CONTROL_IX[C_2])
				{
					da_now_p.check2_s="2,"+z_p.lang_find_s("STOP_2");
					z_p.at_da(da_data_a,0).data_s="2";
				}
				else if(0==CONTROL_IX[C_3])
				{
					da_now_p.check2_s="3,"+z_p.lang_find_s("STOP_3");
					z_p.at_da(da_data_a,0).data_s="3";
				}
				else if(0==CONTROL_IX[C_1])
				{
					da_now_p.check2_s="1,"+z_p.lang_find_s("STOP_1");
					z_p.at_da(da_data_a,0).data_s="1";
				}
				else
				{
					z_p.at_da(da_data_a,0).data_s="";
				}
				da_now_p.data_s="";
				if(0==CONTROL_IX[C_JUDGE_8])
				{
					display_v(0);
					sw_iix=FIRST_5;continue;
				}
			}
			// Only the end of JUDGE or DATA outside OUTPUT runs the programs; other list ends go
			// to the SET/PASSWORD stage.
			if(false==z_p.e3s_b(now_kind_s,"JUDGE","DATA") || true==z_p.e2s_b(program_s,"OUTPUT"))
			{
				sw_iix=PROGRAM_SKIP_10;continue;
			}
			// rc is zeroed so that skipping the test run leaves the real run enabled.
			rc=0;
			if(z_p.e2s_b(now_kind_s,"JUDGE"))
			{
				if(sw_set_input_b==true || z_p.e2s_b(program_s,"NOT")==true)
				{
					display_v("",2,1,1,'N');
				}
			}
			// The test run needs CONTROL_IX[C_PROGRAM_TEST_12] set and both test_s and real_test_s
			// equal to REAL.
			if(!(CONTROL_IX[C_PROGRAM_TEST_12]!=0 && z_p.e2s_b(z_p.test_s,"REAL") && z_p.e2s_b(z_p.real_test_s,"REAL")))
			{
				sw_iix=TEST_SKIP_7;continue;
			}
		}
		if(sw_iix<=MODORI_STOP_TEST_6)
		{
			rc=program_i(1,"TEST");
			if(-2==z_p.sw_program)
			{
				modori_now_kind_s+="_TEST";
				z_p.t_v(z_p.PR,"main_v)15");return;
			}
			if(z_p.SW_OFF_0!=rc)
			{
				if(z_p.SW_ABORT_9==z_mt_p.sw_err)
				{
					z_p.t_v(z_p.PR,"main_v)16");return;
				}
			}
		}
		if(sw_iix<=TEST_SKIP_7)
		{
			// A failed test run skips the real run.
			if(0!=rc)
			{
				sw_iix=REAL_SKIP_9;continue;
			}
		}
		if(sw_iix<=MODORI_STOP_REAL_8)
		{
			rc=program_i(CONTROL_IX[C_PROGRAM_ERROR_11],z_p.test_s);
			if(-2==z_p.sw_program)
			{
				z_p.t_v(z_p.PR,"main_v)17");return;
			}
			if(0!=rc)
			{
				if(z_p.SW_ABORT_9==z_mt_p.sw_err)
				{
					z_p.t_v(z_p.PR,"main_v)18");return;
				}
				if(z_p.SW_OFF_0==z_mt_p.sw_err)
				{
					// A real-run failure without a pending error becomes SW_ERROR_5.
					z_mt_p.sw_err=z_p.SW_ERROR_5;
				}
			}
		}
		if(sw_iix<=REAL_SKIP_9)
		{
			if('J'==z_mt_p.program_c){z_mt_p.sw_use_job=1;}

			z_p.at_da(da_data_a,0).data_s="";
			if(z_p.e2s_b(program_s,"INPUT"))
			{
				// INPUT programs return to the start list for the next record.
				sw_iix=INPUT_START_12;continue;
			}
			// A chained program ends this one, with the cursor back at data_start.
			if(0!=sw_program_next)
			{
				z_p.sw_program=-2;
				now_cnt=data_start;
				z_p.t_v(z_p.PR,"main_v)19");return;
			}
			// Without a data-input end field, the program is left as on Escape; otherwise the data
			// list restarts.
			if(-1==data_input_end_cnt)
			{
				z_p.sw_program=z_p.count_pr_i(z_mt_p.program_list_n.pr_a)-1;
				z_p.t_v(z_p.PR,"main_v)20");return;
			}
			begin_data_v();data_save_v("DATA");
			sw_iix=KEYBORD_17;continue;
		}
		if(sw_iix<=PROGRAM_SKIP_10)
		{
			// End of the password list: a rejected password returns to the person field, and an
			// accepted one calls begin2_v.
			if(z_p.e2s_b(now_kind_s,"PASSWORD"))
			{
				if(false==password_b(0))
				{
					now_cnt=PERSON_0;
					sw_iix=KEYBORD_17;continue;
				}
				begin2_v();
				z_p.t_v(z_p.PR,"main_v)21");return;
			}
			// End of the set list with a key runs the set's SQL and restarts the set; otherwise
			// the cursor waits at set_start.
			if(z_p.e2s_b(now_kind_s,"SET") && Keys.None!=keys_ni)
			{
				if(false==run_sql_b() && z_p.SW_ABORT_9==z_mt_p.sw_err)
				{
					z_p.t_v(z_p.PR,"main_v)22");return;
				}
				if('J'==z_mt_p.program_c){z_mt_p.sw_use_job=1;}

				begin_set_b(set_start);
				keys_ni=Keys.None;
				sw_iix=KEYBORD_17;
			}
			else
			{
				now_cnt=set_start;
				sw_iix=KEYBORD_NONE_15;
			}
			continue;
		}
		if(sw_iix<=CANCEL_DATA_11)
		{
			// Discards DATA input, then falls into the next block to show the start list.
			data_cancel_v("DATA");
		}
		if(sw_iix<=INPUT_START_12)
		{
			now_kind_s="START";
			da_now_ap=da_data_a;now_cnt=0;
			if(0!=sw_y_scroll)
			{
				z_mt_p.menu_p.y_scroll_n.set_max_large_v(y_maximum,y_largechange);
			}
			// Sets sw_iix so that the SET-cancel block is passed over.
			sw_iix=KEYBORD_START_14;
		}
		//
		if(sw_iix<=SET_CANCEL_START_13)
		{
			// Leaving the set for the start list, offering option 0 when CONTROL_IX[C_0] is set.
			data_cancel_v("SET");
			now_kind_s="START";
			da_now_ap=da_data_a;now_cnt=0;
			if(0!=CONTROL_IX[C_0])
			{
				z_p.at_da(da_now_ap,0).check2_s="0,"+z_p.lang_find_s("START_0");
			}
			page_s="LINE";
		}
		if(sw_iix<=KEYBORD_START_14)
		{
			set_line_column_v();
		}
		if(sw_iix<=KEYBORD_NONE_15)
		{
			keys_ni=Keys.None;sw_iix=KEYBORD_17;
		}
		if(sw_iix<=RE_ENTER_16)
		{
			// Error re-entry returns to the last keyboard field; Down becomes Tab so the cursor
			// then moves forward.
			z_mt_p.sw_exit=0;
			now_cnt=keyboard_cnt;
			sw_caret_keep=sw_ii;
			if(Keys.Down==keys_ni)
			{
				keys_ni=Keys.Tab;shift_bi=false;
			}
		}
		// Keyboard stage: arms the current field as da_now_p.
		z_mt_p.sw_keyboard=z_mt_p.sw_on_keyboard=0;
		z_p.t_v(z_p.PR2,"z_mt_p.sw_on_keyboard=0;ii_program/1");
		z_p.t_v(z_p.PR2,"z_mt_p.sw_keyboard=0;ii_program/1");
		da_now_p=z_p.at_da(da_now_ap,now_cnt);
		z_mt_p.trace_v(0,"*=("+z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a))+","+now_kind_s+"="+da_now_p.name_s+")=*");
		section_nld_kind_s="";
		z_p.x_s=z_mt_p.alias_s(w_sya_n,w_at_n,w_ast_n,w_amp_n,da_now_p);
		z_p.set_s=(z_p.e2s_b(now_kind_s,"SET")) ? "S" : "";
		// Fields whose mark2 is not space, !, / or # take no typing, and their section runs at
		// once, unless sw_exit is 3.
		if(false==z_p.e5c_b(z_p.at_da(da_now_ap,now_cnt).mark2_c,' ','!','/','#') && 3!=z_mt_p.sw_exit)
		{
			sw_iix=SECTION_1;continue;
		}
		// A K field is skipped when the start choice is 3.
		if('K'==z_p.at_da(da_now_ap,now_cnt).mark1_c && z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"3"))
		{
			sw_iix=NOT_SECTUIN_4;continue;
		}
		if((z_p.e3c_b(da_now_p.mark2_c,'/','#') && Keys.Down==keys_ni)
			|| 'M'==z_mt_p.program_c)
		{
			keys_ni=Keys.None;
		}
		display_msg_v(1);
		// Records where the cursor came from, for Left, and the list's first keyboard field, for
		// Up.
		if(keyboard_cnt<now_cnt) da_now_p.left_cnt=keyboard_cnt;
		if(-1==keyboard_start_cnt){keyboard_start_cnt=now_cnt;}
		keyboard_cnt=now_cnt;
		z_mt_p.sw_err=z_p.SW_OFF_0;z_p.err_s="";
		if(0!=z_mt_p.sw_exit)
		{
			now_cnt=exit_cnt;z_mt_p.sw_exit=0;
			sw_iix=SECTION_1;continue;
		}
		if(2==sw_y_scroll)
		{
			// With sw_y_scroll 2, the scroll bar follows the current row, clamped to 0..get_max():
			// page_now 2, line_occurs 10 and line_now 3 give 12.
			int naka_i=(page_now-1)*line_occurs+line_now-1;
			if(0>naka_i)
			{	naka_i=0;}
			else if(z_mt_p.menu_p.y_scroll_n.get_max()<naka_i)
			{
				naka_i=z_mt_p.menu_p.y_scroll_n.get_max();
			}
			z_mt_p.menu_p.y_scroll_n.set_value_v(naka_i);
		}		
		display_page_v();
		// A pending message is shown once, beside the record's row under INPUT (where i_msg_a also
		// keeps it per record), and in the message field otherwise.
		if(-1!=sw_msg)
		{
			if(true==z_p.e2s_b(program_s,"INPUT"))
			{
				z_p.set_i_v(i_msg_a,record_cnt,sw_msg);
				display_v(z_p.substring2_s(z_p.at_s(z_p.s_lang_a,sw_msg),1),line+z_p.at_da(da_data_a,0).line,1+column,10,'L');
				sw_msg=-1;
			}
			else
			{
				msg_data_n.data_s=z_p.substring2_s(z_p.at_s(z_p.s_lang_a,sw_msg),1);
				display_msg_v(-1);
				sw_msg=-1;
			}
		}
		// Builds the start field's choices as code,text pairs. 2 depends only on CONTROL_IX[C_2];
		// 0, 1 and 3 also need the record's message to be -2 or to have text beginning with 2.
		// With C_0 set, C_1, C_2 and C_3 zero and message -2, the list is 0,1,2,3.
		if(z_p.e2s_b(now_kind_s,"START") && z_p.e2s_b(program_s,"INPUT"))
		{
			da_now_p.check2_s="";
			comma_s="";
			if(z_p.count_i_i(i_msg_a)>record_cnt)
			{
				if(-2==z_p.at_i(i_msg_a,record_cnt) || (-1<z_p.at_i(i_msg_a,record_cnt) && '2'==z_p.at_s_c(z_p.at_s(z_p.s_lang_a,z_p.at_i(i_msg_a,record_cnt)),0)))
				{
					if(0!=CONTROL_IX[C_0])
					{
						da_now_p.check2_s+="0,"+z_p.lang_find_s("START_0");
						comma_s=",";
					}
					if(0==CONTROL_IX[C_1])
					{
						da_now_p.check2_s+=comma_s+"1,"+z_p.lang_find_s("START_1");
						comma_s=",";
					}
				}
				if(0==CONTROL_IX[C_2])
				{
					da_now_p.check2_s+=comma_s+"2,"+z_p.lang_find_s("START_2");
					comma_s=",";
				}
				if(-2==z_p.at_i(i_msg_a,record_cnt) || (-1<z_p.at_i(i_msg_a,record_cnt) && '2'==z_p.at_s_c(z_p.at_s(z_p.s_lang_a,z_p.at_i(i_msg_a,record_cnt)),0)))
				{
					if(0==CONTROL_IX[C_3])
					{
						da_now_p.check2_s+=comma_s+"3,"+z_p.lang_find_s("START_3");
						comma_s=",";
					}
				}
			}
		}
		// A listbox result of 9 sets SW_ON_1.
		if(9==z_mt_p.listbox_n.listbox(line,column,keys_ni))
		{
			z_mt_p.sw_err=z_p.SW_ON_1;
		}

		keyboard_n.keyboard_v(da_now_p,line,column,sw_caret_keep,now_kind_s);
		z_mt_p.menu_p.keyboard_scroll_v();
		z_p.t_v(z_p.PR2,"z_mt_p.listbox_n.sw="+z_p.to_i_s(z_mt_p.listbox_n.sw)+")");
		// In listbox mode 2, with the offset at the end of the entries, the first entry is filled
		// in if it fits length1 and, except for types +, - and F, meets length2.
		if(2==z_mt_p.listbox_n.sw && z_p.count_s_i(z_mt_p.listbox_n.s_data_a)==z_mt_p.listbox_n.offset
			&& false==z_p.e2s_b(z_p.at_s(z_mt_p.listbox_n.s_data_a,0),"\0")
			&& z_p.e3s_b(now_kind_s,"DATA","SET")==true
			&& !(da_now_p.length1<z_p.length(z_p.at_s(z_mt_p.listbox_n.s_data_a,0)) ||
			(da_now_p.length2>0 && z_p.length(z_p.at_s(z_mt_p.listbox_n.s_data_a,0))<da_now_p.length2
			&& false==z_p.e4s_b(da_now_p.type1_s,"+","-","F")) )
			)
		{
			keyboard_n.caret_v(0);
			keyboard_n.auto_v(1,z_p.at_s(z_mt_p.listbox_n.s_data_a,0));
			z_p.t_v(z_p.PR2,"ii_program_n.auto_v("+z_p.at_s(z_mt_p.listbox_n.s_data_a,0)+")");
		}
		// In auto-advance cases, a key is replayed into the field instead of waiting for input.
		if
		(
			(z_p.e3s_b(now_kind_s,"DATA","SET")==true && Keys.Down==keys_ni) ||
			((z_p.e3s_b(now_kind_s,"SET","START")==true ||
			(z_p.e2s_b(now_kind_s,"DATA") && z_p.e2s_b(program_s,"NOT") && sw_data_first_b==true)) && Keys.Return==keys_ni)
			||
			skip_cnt>now_cnt || 0!=z_mt_p.sw_exit
		)
		{
			z_mt_p.sw_exit=0;
			// The replayed key is Tab, or Return for the first data field of a NOT program.
			next_keys_ni=Keys.Tab;
			if(z_p.e2s_b(now_kind_s,"DATA") && z_p.e2s_b(program_s,"NOT") && sw_data_first_b==true)
			{
				next_keys_ni=Keys.Return;
				sw_data_first_b=false;
				keyboard_n.caret_v(0);
				z_mt_p.ixmenu_p.repaint_v();
			}
			//
			if(0!=z_mt_p.listbox_n.sw)
			{
				// A refused listbox key, or a nonzero key_down_v, ends the call; otherwise the
				// field's section runs.
				if(false==z_mt_p.listbox_n.key_down_b(keys_ni))
				{
					if(z_p.SW_OFF_0==z_mt_p.sw_err){				z_mt_p.listbox_n.listbox(line,column,Keys.None);}
					skip_cnt=-1;z_p.t_v(z_p.PR,"main_v)23");return;
				}
			}else{
				if(0!=keyboard_n.key_down_v(next_keys_ni,false,false))
				{
					skip_cnt=-1;z_p.t_v(z_p.PR,"main_v)24");return;
				}
			}
			display_v(2);
			z_mt_p.sw_on_keyboard=z_mt_p.sw_keyboard=0;
			z_p.t_v(z_p.PR2,"z_mt_p.sw_on_keyboard=0;ii_program/2");
			z_p.t_v(z_p.PR2,"z_mt_p.sw_keyboard=0;ii_program/2");
			sw_iix=SECTION_1;continue;
		}
		if(z_p.e2s_b(now_kind_s,"DATA")==true)
		{
			sw_data_first_b=false;
		}
		// No auto-advance: unless sw_exit is set, the loop is left to wait for the next key.
		skip_cnt=-1;
		if(0!=z_mt_p.sw_exit)
		{
			z_mt_p.sw_exit=0;
			sw_iix=SECTION_1;continue;
		}
		break;
		}
	// Commits and closes the SQL connection; the early returns above skip this.
	z_mt_p.sql_n.sql_close_v(z_p.COMMIT,1);
	if(2==z_p.sw_return_sql)
	{
		z_p.sw_return_sql=0;

		// Re-enters once with Return. Since the flag was cleared, the nested call goes straight to
		// FIRST_5 unless a resume is pending.
		main_v(Keys.Return,false,0);
	}
	z_p.t_v(z_p.PR,"main_v)25");
	}
}
