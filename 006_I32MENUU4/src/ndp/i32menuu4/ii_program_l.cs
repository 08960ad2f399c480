/*
 * Handles one key step of a data-entry screen whose fields are of kind PASSWORD, SET, START, DATA
 * or JUDGE, calling section and program routines as fields complete. main_v first resumes a step
 * left pending when section or program_i set z_p.sw_program to -2, then maps the key to an entry
 * stage in two one-shot routing passes. It then runs a stage loop in which each block runs when sw
 * is at most its constant, so one assignment to sw picks where the next pass starts. The commit
 * close at the end is reached only through the loop's break.
 */
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Web;
using System.Web.Configuration;
using System.Web.Security;
using System.Windows.Forms;


public partial class ii_program_l
{
	/// <summary>
	/// sw_ii of 0 takes the restart check in the first routing pass; its value is kept as
	/// sw_caret_keep only on the RE_ENTER_16 path.
	/// </summary>
	public void main_v(
		Keys keys_ni
	, bool shift_bi
	, int sw_ii
	)
	{
		// Every return below is preceded by this same trace call with its own numbered tag, which
		// tells which exit was taken.
		z_p.t_v(z_p.PR,"main_v(");
		int i,i2
		;
		string s;
		// sw holds the entry stage; it stays 0 unless a resume or a key rule picks a stage, and
		// both routing passes run only while it is 0.
		int sw=0
		;
		// Caret keeping is off unless the RE_ENTER_16 stage copies sw_ii into it.
		sw_caret_keep =0;
		//===mode do ri
		if(0<modori_prog)
		{
			section_nld_kind_s ="";
			// A step suspended at a DATA, SET or START field resumes at the section call with the
			// key saved then; the saving happens where section_n.section leaves z_p.sw_program at
			// -2.
			if(z_p.e4s_b(modori_now_kind_s,"DATA","SET","START"))
			{
				keys_ni =modori_keys;
				sw =MODORI_SECTION_2;
			}
			else
			{
				// A BEGIN resume is handled by begin2_v with no stage run; a kind ending in TEST
				// resumes the test run of program_i, where that suffix is appended, and one
				// starting with STOP resumes the real run.
				if(z_p.e2s_b(modori_now_kind_s,"BEGIN"))
				{
					begin2_v();
					z_p.t_v(z_p.PR,"main_v)1");return;
				}
				else
				if(z_p.ends_with_b(modori_now_kind_s,"TEST"))sw =MODORI_STOP_TEST_6;
				else
				if(z_p.starts_with_b(modori_now_kind_s,"STOP"))sw =MODORI_STOP_REAL_8;
			}
			// Any other kind matches no resume stage, so the pending step is dropped and the key
			// is routed normally.
			if(sw==0)
			{
				modori_prog =0;
			}
		}
		if(sw==0)
		{
		// Runs once: every exit is a break, so the loop only lets branches stop early with sw set.
		for(;;)
		{
		z_p.t_v(z_p.PR2,"main_v(1/for(sw="+z_p.to_i_s(sw));
		if(z_mt_p.listbox_n.sw !=0)
		{
			z_mt_p.listbox_n.clear_v();
		}
		// With sw_ii 0 and z_p.sw_return_sql still 2, the flag is consumed and the SET is
		// restarted as if Enter had been pressed; in any other case, or for a NOT program, routing
		// goes straight to FIRST_5.
		if(sw_ii ==0)
		{
			if(z_p.sw_return_sql !=2)
			{
				sw =FIRST_5;break;
			}
			z_p.sw_return_sql =0;
			if(z_p.e2s_b(program_s,"NOT"))
			{
				sw =FIRST_5;break;
			}
			begin_set_b(set_start);
			page_s ="PAGE";
			keys_ni =Keys.Enter;
		}
		display_v(2);
		if(Keys.Enter==keys_ni)
		{
			sw =SECTION_1;break;
		}
		// Escape cancels a DATA entry in an INPUT program; on JUDGE it cancels back to START
		// (INPUT) or restarts data entry when data_input_end_cnt is set; otherwise an M program
		// auto-enters 00 and any other program sets z_p.sw_program to the last program index and
		// returns.
		if(Keys.Escape==keys_ni)
		{
			if(z_p.e2s_b(program_s,"INPUT") && z_p.e2s_b(now_kind_s,"DATA"))
			{
				sw =CANCEL_DATA_11;break;
			}
			if(z_p.e2s_b(now_kind_s,"JUDGE"))
			{
				if(sw_set_input_b || z_p.e2s_b(program_s,"NOT"))
				display_v("",2,1,1,'N');
				if(z_p.e2s_b(program_s,"INPUT"))
				{
					data_cancel_v("DATA");
					sw =INPUT_START_12;break;
				}
				else
				if(-1!=data_input_end_cnt)
				{
					begin_data_v();
					sw =FIRST_5;break;
				}
			}
			if(z_mt_p.program_c=='M')
			{
				keyboard_n.auto_v(1,"00");
				sw =SECTION_1;break;
			}
			z_p.sw_program =z_p.count_pr_i(z_mt_p.program_list_n.pr_a) -1;
		z_p.t_v(z_p.PR,"main_v)2");return;
		}
		// Any non-Escape key at JUDGE goes to the keyboard with no key.
		if(z_p.e2s_b(now_kind_s,"JUDGE")
		)
		{
			sw =KEYBORD_NONE_15;break;
		}
		//tab,さがる等で移動先が明細で、遷移があるときは
		// 当該ボタンを処理したことにして抜ける
		else
		if(keys_ni ==Keys.Tab && !shift_bi
		&& z_p.e3s_b(now_kind_s,"SET","DATA")
		)
		{
			sw =SECTION_1;break;
		}
		// Any other key leaves sw at 0 for the second routing pass.
		break;}
		}
		if(sw==0)
		{
		// Second one-shot pass: routes by field kind the keys the first pass left unrouted.
		for(;;)
		{
		z_p.t_v(z_p.PR2,"main_v(2/for(sw="+z_p.to_i_s(sw));
		s =now_kind_s;
		if(z_p.e3s_b(s,"SET","DATA"))
		{
			if(z_p.e2s_b(s,"SET"))
			{
				// On a SET field with no key or at set_input_start, Up and Down scroll by page
				// unless page_s is LINE or Shift is held, then by line; Left goes back to the
				// START screen when the INPUT or OUTPUT rules find records, else toggles page_s.
				// The break closing this block leaves sw at 0, so the SET/DATA rules below are
				// skipped.
				if(keys_ni ==Keys.None || now_cnt ==set_input_start)
				{
					if(keys_ni ==Keys.Up)
					{
						if(!z_p.e2s_b(page_s,"LINE") && !shift_bi)
						scroll_y_page_up_v(1);
						else
						scroll_y_line_up_v(1);
							if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
					z_p.t_v(z_p.PR,"main_v)3");return;}
						sw =KEYBORD_NONE_15;break;
					}
					else
					if(keys_ni ==Keys.Down)
					{
						if(!z_p.e2s_b(page_s,"LINE") && !shift_bi)
						scroll_y_page_down_v(1);
						else
						scroll_y_line_down_v(1);
							if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
					z_p.t_v(z_p.PR,"main_v)4");return;}
						sw =KEYBORD_NONE_15;break;
					}
					else
					if(keys_ni ==Keys.Left)
					{
						if(z_p.e2s_b(program_s,"INPUT"))
						{
							// Control value 1 in C_2 or C_MAX_9 makes record_max the test;
							// otherwise the first SQL column count is.
							if(z_p.e3i_b(1,CONTROL_IX[C_2],CONTROL_IX[C_MAX_9]))
							{
								if(0<record_max)
								{
									sw =SET_CANCEL_START_13;break;
								}
								else
								{
									sw =KEYBORD_NONE_15;break;
								}
							}
							else
							if(0<sql_column_cnt_ix[0])
							{
								sw =SET_CANCEL_START_13;break;
							}
							else
							{
								sw =KEYBORD_NONE_15;break;
							}
						}
						else
						if(z_p.e2s_b(program_s,"OUTPUT")
						&& CONTROL_IX[C_0]==1
						)
						{
							if(0<record_max)
							{
								sw =SET_CANCEL_START_13;break;
							}
							else
							{
								sw =KEYBORD_NONE_15;break;
							}
						}
						else
						{
							if(z_p.e2s_b(page_s,"LINE"))
							{page_s ="PAGE";}
							else
							page_s ="LINE";
						sw =KEYBORD_NONE_15;break;
						}
					}
					else
					if(keys_ni ==Keys.None)
					{
						sw =KEYBORD_NONE_15;break;
					}
					else
					if(-1 !=keyboard_start_cnt)
					{
						now_cnt =keyboard_start_cnt;
						sw =FIRST_5;break;
					}
					break;
				}
			}
			// For DATA, and SET fields past set_input_start, Up returns to the first keyboard
			// field; Left and Shift+Tab go back to left_cnt, set when moving forward at the
			// keyboard stage, or stay put when it is -1.
			if(
				keys_ni ==Keys.Up
			&& keyboard_start_cnt !=-1
			)
			{
				now_cnt =keyboard_start_cnt;
				sw =FIRST_5;break;
			}
			else
			if(keys_ni ==Keys.Left 
			|| (keys_ni ==Keys.Tab && shift_bi != false)
			)
			{
				if(da_now_p.left_cnt != -1)
				{
					now_cnt =da_now_p.left_cnt;
				}
				sw =KEYBORD_NONE_15;break;
			}
			else
			if(keys_ni ==Keys.None) 
			{
				sw =KEYBORD_NONE_15;break;
			}
			break;}
			if(z_p.e2s_b(s,"START"))
			{
				// On START, no key acts as Enter unless a click is pending; the break leaves sw at
				// 0 so the stage loop runs with Enter.
				if(keys_ni ==Keys.None && !sw_click_program_b)
				{
					keys_ni =Keys.Enter;
					break;
				}
				da_now_p.data_s ="";
				display_v(0);
				if(keys_ni ==Keys.Tab || keys_ni ==Keys.Right)
				{
				if(1<column_occurs)
				{
					if(!shift_bi)
					{
						// Forward wraps to column 1 at the last column, or, for OUTPUT or control
						// 1, when record_cnt + line_occurs passes record_max: with line_occurs 5,
						// record_cnt 6 and record_max 10, column 2 wraps to 1 because column 3
						// would hold record 11.
						if(column_cnt == column_occurs
						|| (
							(
								z_p.e2s_b(program_s,"OUTPUT") 
								//OUTPUTの時だけ判定
								//inputの時は上限の判定行うため判定不要
								||z_p.e3i_b(1,CONTROL_IX[C_2],CONTROL_IX[C_MAX_9]) 
								//縦/流し/頭,ふるまい(1/2/3)
							)
							&& record_cnt + line_occurs > record_max
							)
						) column_cnt =1;
						else
						column_cnt = column_cnt+1;
					}
					else
					{
						if(1<column_cnt)
						column_cnt = column_cnt -1;
						else
						{
							i =column_occurs;
							if(
								z_p.e2s_b(program_s,"OUTPUT") 
								||z_p.e3i_b(1,CONTROL_IX[C_2],CONTROL_IX[C_MAX_9]) 
								//縦/流し/頭(1/2)
							)
							{
								// Backward from column 1 picks the last column still holding a
								// record: column_occurs 3, line_occurs 5, record_cnt 2, record_max
								// 8 gives 12 > 8 at i=3 and 7 at i=2, so column 2; ending on the
								// current column breaks with sw 0.
								i = column_occurs;
								while(record_cnt + line_occurs * (i-column_cnt) 
									> record_max
								) i--;
								if(i==column_cnt)break;
							}
							column_cnt =i;
						}
					}
					set_record_cnt_v();
				}
					sw =KEYBORD_START_14;break;
				}
				else
				if(sw_click_program_b)
				{
					// The click position is used once: the flag is cleared before click_line_cnt
					// and click_column_cnt are taken.
					sw_click_program_b =false;
					line_cnt =click_line_cnt;
					column_cnt =click_column_cnt;
					set_record_cnt_v();
					sw =KEYBORD_START_14;break;
				}
				else
				if(keys_ni ==Keys.Down)
				{
						// Down stops at record_down_limit, else counts one record on and moves
						// down a line, to the top of the next column, or at the last slot scrolls
						// one SQL row while rows remain.
						if(record_down_limit <=record_cnt)
						{
							sw =KEYBORD_NONE_15;break;
						}
						record_cnt =record_cnt +1;
						if(line_cnt < line_occurs)
						{
							line_cnt +=1;
						}
						else 
						if(column_cnt < column_occurs)
						{
							line_cnt =1;
							column_cnt +=1;
						}
						else
						if(sql_cnt_ix[0] + sql_column_cnt_ix[0]
							< z_p.count_s_i(s_sql0_a) -1)
						{
							scroll_y_line_down_v(0);
							if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
					z_p.t_v(z_p.PR,"main_v)5");return;}
						}
					sw =KEYBORD_START_14;break;
				}
				else
				if(keys_ni ==Keys.Up)
				{
						// Up mirrors Down: it stops at record 1 and scrolls back only while
						// sql_cnt_ix[0] is above 0.
						if(record_cnt ==1)
						{
							sw =KEYBORD_NONE_15;break;
						}
						record_cnt =record_cnt -1;
						if(1 < line_cnt)
						{
							line_cnt -= 1;
						}
						else 
						if(1 < column_cnt)
						{
							line_cnt =line_occurs;
							column_cnt -=1;
						}
						else
						if(0<sql_cnt_ix[0])
						{
							scroll_y_line_up_v(0);
								if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
					z_p.t_v(z_p.PR,"main_v)6");return;}
						}
					sw =KEYBORD_START_14;break;
				}
				else
				if(keys_ni ==Keys.Left)
				{
					begin_set_b(set_start);
					page_s ="PAGE";
					sw =KEYBORD_NONE_15;break;
				}
				else
				if(keys_ni ==Keys.Home)
				{
					set_record_cnt_first_v();
					sw =KEYBORD_START_14;break;
				}
				else
				if(keys_ni ==Keys.End)
				{
					record_cnt =form_max * (page_now-1)
					 +line_now +form_max -1;
					if(record_cnt <=record_max || z_p.e2s_b(program_s,"INPUT"))
					{
						line_cnt =line_occurs;
						column_cnt =column_occurs;
					}
					else
					{
						record_cnt =record_max -form_max * (page_now-1)
						 -line_now;
						line_cnt =record_cnt %line_occurs +1;
						column_cnt =record_cnt /line_occurs +1;
						record_cnt =record_max;
					}
					sw =KEYBORD_START_14;break;
				}
				break;
			}
			else
			if(z_p.e2s_b(s,"PASSWORD"))
			{
				// On PASSWORD, Up or Left go back to PERSON_0; any other key but None leaves sw at
				// 0.
				if(keys_ni ==Keys.Up || keys_ni ==Keys.Left)
				{
					now_cnt =PERSON_0;
					sw =KEYBORD_NONE_15;break;
				}
				else
				if(keys_ni ==Keys.None)
				{
					sw =KEYBORD_NONE_15;break;
				}
			}
		break;}
		}//for(sw
		//==loop
		for(;;)
		{
		// Stage loop: each block runs when sw is at most its constant, so a continue with a new sw
		// restarts the pass from that threshold, and an assignment without continue takes effect
		// on the next pass.
		z_p.t_v(z_p.PR2,"main_v(3/for(sw="+z_p.to_i_s(sw));
		if(SECTION_1>=sw)
		{
			// With an error already raised, the section run is skipped and the pass continues at
			// SECTION_SKIP_3.
			if(z_p.SW_OFF_0 !=z_mt_p.sw_err)
			{
				sw =SECTION_SKIP_3;continue;
			}
			//==start
			z_p.err_s ="";
			display_msg_v(0);
			if(z_p.e2s_b(now_kind_s,"START"))
			{
				// START copies the chosen record's row from s_sql0_a into da_data_a from field 1:
				// with sql_column_cnt_ix[0] 4 and record_cnt 3, i2 starts at 8, fields 1 to 4 take
				// entries 8 to 11, and later fields, or any past the list's end, get an empty
				// string.
				i2 =(record_cnt -1) *sql_column_cnt_ix[0];
				for(i=1; z_p.count_da_i(da_data_a)> i ;i++)
				{
					z_p.at_da(da_data_a,i).data_s 
					=sql_column_cnt_ix[0]<i ||z_p.count_s_i(s_sql0_a)<=i2 
					? "" 
					: z_p.at_s(s_sql0_a,i2)
					;
						i2 =i2 +1;
				}
				if( 0 !=section("SQL",SQL_4))
				{
					z_p.t_v(z_p.PR,"main_v)7");return;
				}
				// Field 0 of da_data_a holds the START choice: 2 and 3 save the DATA values, and 1
				// with a table control runs table_1, whose failure aborts or sends the cursor back
				// to the keyboard.
				if(z_p.e3s_b(z_p.at_da(da_data_a,0).data_s,"2","3"))
				{
					data_save_v("DATA");
				}
				// テーブルがあるときは卓班処理 
				if(z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"1") 
				&& CONTROL_IX[C_1_TABLE_25]!=0)
				{
					if(0 !=z_mt_p.sql_n.table_1(program_name_key_s,table_s)){
						if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
					z_p.t_v(z_p.PR,"main_v)8");return;}
						skip_cnt =-1;
						sw =KEYBORD_NONE_15;continue;
					}
				}
			}
			//通常入力欄読込
			z_p.x_s =z_mt_p.alias_s(w_sya_n,w_at_n, w_ast_n, w_amp_n,
				z_p.at_da(da_now_ap,now_cnt));
			// where_s is built only when w_ast_n.i is 0 after alias_s and the field has non-blank
			// data; otherwise it is cleared.
			z_p.at_da(da_now_ap,now_cnt).where_s =
			(w_ast_n.i==0 && !z_p.e2s_b(z_p.trim_s(z_p.at_da(da_now_ap,now_cnt).data_s),""))
			? z_mt_p.set_where_s(z_p.at_da(da_now_ap,now_cnt))
			: ""
			;
		}
		if(MODORI_SECTION_2>=sw)
		{
			//==section
			rc =section_n.section(modori_prog);
			// modori_prog is consumed by this call; if the section leaves z_p.sw_program at -2,
			// the program index, field kind and key are saved so the next main_v call can resume.
			modori_prog =0;
			if(z_p.sw_program ==-2)
			{
				modori_prog =z_p.prog_n.i;
				modori_now_kind_s =now_kind_s;
				modori_keys =keys_ni;
				z_p.t_v(z_p.PR,"main_v)9");return;
			}
			// A failing section aborts, or returns the cursor to the field kept by a sw_exit of 2
			// and waits at the keyboard.
			if(0 !=rc)
			{
				if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
					z_p.t_v(z_p.PR,"main_v)10");return;}
				if(0<exit2_cnt) now_cnt =exit2_cnt;
				exit2_cnt =0;
				skip_cnt =-1;
				sw =KEYBORD_NONE_15;continue;
			}
			exit2_cnt =0;
			//==color
			if(z_p.e2s_b(now_kind_s,"START") 
			&& z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"0")
			&& z_p.SW_OFF_0 ==z_mt_p.sw_err 
			&& z_p.e5i_b(z_mt_p.sw_exit, 0,1,2,3)
			|| z_p.sw_program ==-2
			)
			{
				// After a START choice of 0 with no error and sw_exit 0 to 3, a z_p.sw_program
				// below 0 or equal to the program count is turned into -2 and main_v returns.
				if(0 > z_p.sw_program 
					|| z_p.sw_program ==z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
				{
					z_mt_p.sw_exit =0;
					z_p.sw_program =-2;
		z_p.t_v(z_p.PR,"main_v)11");return;
				}
			}
			if(0 !=section_color())
			{
		z_p.t_v(z_p.PR,"main_v)12");return;
			}
		}//==section <=2
		// For the DATA key field with START choice 2 or none, key controls off, a table set and
		// mark2_c neither O nor N, the Z_CANCEL select runs; a failed query, or found records
		// whose first value is empty, raises SW_ERROR_5, the latter with the txt_ng_find text.
		if(SECTION_SKIP_3 >=sw && data_key_cnt ==now_cnt
		&& z_p.e2s_b(now_kind_s,"DATA")
		&& z_p.e3s_b(z_p.at_da(da_data_a,0).data_s,"2","")
		&& CONTROL_IX[C_2] ==0 
		&& CONTROL_IX[C_2_KEY_24] ==0
		&& !z_p.e2s_b(table_s,"")
		&& !z_p.e3c_b(z_p.at_da(da_now_ap,now_cnt).mark2_c,'O','N')
		)
		{
			if(0!=z_mt_p.sql_n.sql_usr2(get_sql_select_s("Z_CANCEL",0), z_p.inp_out_s))
			{
				z_mt_p.sw_err =z_p.SW_ERROR_5;
			}
			else
			if(0 !=z_p.db_record_cnt
			&& z_p.e2s_b(z_p.at_s(z_mt_p.sql_n.s_sql_a,0),"")
			)
			{
				z_p.err_s = z_p.substring2_s(z_p.at_s(z_p.s_lang_a,
				z_mt_p.txt_ng_find),1);
				z_mt_p.sw_err =z_p.SW_ERROR_5;
			}
		}
		if(NOT_SECTUIN_4 >=sw)
		{
		//==error skip
		if(z_p.SW_ERROR_5 ==z_mt_p.sw_err)
		{
			// An error returns to the last keyboard field for re-entry; without one, an INPUT DATA
			// entry is cancelled, and anything else becomes an abort.
			skip_cnt =-1;
			if(-1 !=keyboard_cnt)
			{
				sw =RE_ENTER_16;continue;
			}
			else
			if(z_p.e2s_b(program_s,"INPUT")
			&& z_p.e2s_b(now_kind_s,"DATA")
			)
			{
				sw =CANCEL_DATA_11;continue;
			}
			z_mt_p.sw_err =z_p.SW_ABORT_9;
		}
		// Any remaining error, or a z_p.sw_program other than -1, ends the step with sw_exit
		// cleared.
		if(z_p.SW_OFF_0 !=z_mt_p.sw_err
		|| z_p.sw_program !=-1)
		{
			z_mt_p.sw_exit =0;
		z_p.t_v(z_p.PR,"main_v)13");return;
		}
		//===program end
		if(0 <= z_p.sw_program
		&& z_p.sw_program != z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
		{
		z_p.t_v(z_p.PR,"main_v)14");return;
		}
		//===NEXT
		if(z_p.e2s_b(now_kind_s,"START"))
		{
			//最終画面
			keyboard_cnt =-1;
			// Leaving START, choice 2 or 3 enters DATA at the next field or exit_cnt and forgets
			// keyboard_start_cnt; choice 1 saves and opens JUDGE offering STOP_1. Either way the
			// pass restarts at FIRST_5.
			if(z_p.e3s_b(z_p.at_da(da_data_a,0).data_s,"2","3"))
			{
				if(sw_y_scroll !=0)
				z_mt_p.menu_p.y_scroll_n.set_max_large_v(0,0);
				now_kind_s ="DATA";
				if(z_mt_p.sw_exit ==0)
					now_cnt =now_cnt+1;
				else
					now_cnt =exit_cnt;
				//START画面情報を残さないように
				keyboard_start_cnt =-1;
			}
			else
			if(z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"1"))
			{
				data_save_v("DATA");
				if(sw_y_scroll !=0)
				z_mt_p.menu_p.y_scroll_n.set_max_large_v(0,0);
				da_now_ap =da_etc_a;
				now_kind_s ="JUDGE";
				line =0;column =0;
				da_now_p =z_p.at_da(da_etc_a,JUDGE_6);
				now_cnt =JUDGE_6;
				da_now_p.check2_s ="1," +z_p.lang_find_s("STOP_1");
				da_now_p.data_s ="";
				if(sw_set_input_b || z_p.e2s_b(program_s,"NOT"))
				display_v("",2,1,1,'W');
			}
			z_mt_p.sw_exit =0;
			sw =FIRST_5;continue;
		}
		exit2_cnt =0;
		// Other fields advance by sw_exit: 0 moves on one field, 1 jumps to exit_cnt and drops the
		// key if already there, 2 keeps the current field in exit2_cnt and reruns the section at
		// exit_cnt, 3 jumps to exit_cnt and keeps sw_exit set for the keyboard stage.
		if(z_mt_p.sw_exit ==0)
		now_cnt =now_cnt+1;
		else
		if(z_mt_p.sw_exit ==1)
		{
			if(now_cnt ==exit_cnt)
			keys_ni =Keys.None;
			now_cnt =exit_cnt;
			z_mt_p.sw_exit =0;
		}
		else
		if(z_mt_p.sw_exit ==2)
		{
			z_mt_p.sw_exit =0;
			exit2_cnt =now_cnt;
			now_cnt =exit_cnt;
			da_now_p =z_p.at_da(da_now_ap,now_cnt);
			z_mt_p.trace_v(0,"*=(" +z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) 
			+"," +now_kind_s +"=" +da_now_p.name_s +")(SECTION_1,EXIT2)=*");
			//section内で「次へ」をすると恒にSETの先頭に戻るため対処
			sw =SECTION_1;continue;
		}
		else 
		if(z_mt_p.sw_exit ==3)
		{
			now_cnt =exit_cnt;
		}
		}
		if(FIRST_5 >=sw)
		{
		// While now_cnt is inside the current field list the field goes to the keyboard stage;
		// past the end, a NOT program with a table and C_PROGRAM_10 at 0 switches to JUDGE.
		if(now_cnt < z_p.count_da_i(da_now_ap))
		{
			sw =KEYBORD_17;continue;
		}
		if(z_p.e2s_b(now_kind_s,"DATA")
		&& z_p.e2s_b(program_s,"NOT")
		&& !z_p.e2s_b(table_s,"")
		&& CONTROL_IX[C_PROGRAM_10]==0
		)
		{
			da_now_ap =da_etc_a;
			now_kind_s ="JUDGE";
			line =0;column =0;
			da_now_p =z_p.at_da(da_etc_a,JUDGE_6);
			now_cnt =JUDGE_6;
			// The JUDGE default is the first of choices 2, 3, 1 whose control is 0, written to
			// field 0 of da_data_a and offered in check2_s; with C_JUDGE_8 at 0 the field is shown
			// and the pass restarts at FIRST_5, now inside da_etc_a.
			if(CONTROL_IX[C_2]==0)
			{
				da_now_p.check2_s ="2," +z_p.lang_find_s("STOP_2");
				z_p.at_da(da_data_a,0).data_s ="2";
			}else if(CONTROL_IX[C_3]==0)
			{
				da_now_p.check2_s ="3," +z_p.lang_find_s("STOP_3");
				z_p.at_da(da_data_a,0).data_s ="3";
			}else if(CONTROL_IX[C_1]==0)
			{
				da_now_p.check2_s ="1," +z_p.lang_find_s("STOP_1");
				z_p.at_da(da_data_a,0).data_s ="1";
			}else
			{
				z_p.at_da(da_data_a,0).data_s ="";
			}
			da_now_p.data_s ="";
			if(CONTROL_IX[C_JUDGE_8]==0)
			{
				display_v(0);
			sw =FIRST_5;continue;
			}
		}
		// Only JUDGE and DATA fields of non-OUTPUT programs run program_i; the rest go to
		// PROGRAM_SKIP_10.
		if(!z_p.e3s_b(now_kind_s,"JUDGE","DATA")
		|| z_p.e2s_b(program_s,"OUTPUT")
		)
		{
		sw =PROGRAM_SKIP_10;continue;
		}
		rc=0;
		if(z_p.e2s_b(now_kind_s,"JUDGE"))
		{
			if(sw_set_input_b || z_p.e2s_b(program_s,"NOT"))
			display_v("",2,1,1,'N');
		}
		// The test run happens only with C_PROGRAM_TEST_12 nonzero and both z_p.test_s and
		// z_p.real_test_s equal to REAL.
		if(CONTROL_IX[C_PROGRAM_TEST_12]==0
		|| !z_p.e2s_b(z_p.test_s,"REAL") 
		|| !z_p.e2s_b(z_p.real_test_s,"REAL") 
		)
		{
			sw =TEST_SKIP_7;continue;
		}
		}
		if(MODORI_STOP_TEST_6 >=sw)
		{
		// A test run asking for suspension appends _TEST to the saved kind so the resume check at
		// the top routes back here by that ending.
		rc =program_i(1,"TEST");
			if(z_p.sw_program ==-2)
			{
				modori_now_kind_s +="_TEST";
		z_p.t_v(z_p.PR,"main_v)15");return;
			}
		if(z_p.SW_OFF_0 !=rc
		&& z_p.SW_ABORT_9 ==z_mt_p.sw_err)
		{z_p.t_v(z_p.PR,"main_v)16");return;}
		}
		// A failed test run skips the real run.
		if(TEST_SKIP_7 >=sw && 0 !=rc)
		{
			sw =REAL_SKIP_9;
		}
		else
		{
		if(MODORI_STOP_REAL_8 >=sw)
		{
			// The real run uses C_PROGRAM_ERROR_11 and z_p.test_s; a failure without abort is
			// recorded as SW_ERROR_5 for the error stage.
			rc =program_i(CONTROL_IX[C_PROGRAM_ERROR_11],z_p.test_s);
			if(z_p.sw_program ==-2)
			{
		z_p.t_v(z_p.PR,"main_v)17");return;
			}
		if(0 !=rc)
		{
		if(z_p.SW_ABORT_9 ==z_mt_p.sw_err){
		z_p.t_v(z_p.PR,"main_v)18");return;}
			if(z_p.SW_OFF_0 ==z_mt_p.sw_err)
			z_mt_p.sw_err =z_p.SW_ERROR_5;
		}
		}
		if(REAL_SKIP_9 >=sw)
		{
			if(z_mt_p.program_c=='J')
			{
				//041001 バッチ項目反映on	
				z_mt_p.sw_use_job =1;
			}
			// The choice is cleared; INPUT returns to START for the next record, otherwise a
			// pending sw_program_next starts a new program via -2, a data_input_end_cnt of -1
			// selects the last program, and otherwise data entry restarts.
			z_p.at_da(da_data_a,0).data_s ="";
			if(z_p.e2s_b(program_s,"INPUT"))
			{
				sw =INPUT_START_12;
			}
			else
			{
				if(sw_program_next !=0)
				{
					//NEW PROGRAM
					z_p.sw_program =-2;
					now_cnt =data_start;
		z_p.t_v(z_p.PR,"main_v)19");return;
				}
				else
				if(-1 ==data_input_end_cnt)
				{
					z_p.sw_program =z_p.count_pr_i(z_mt_p.program_list_n.pr_a)-1;
		z_p.t_v(z_p.PR,"main_v)20");return;
				}
				else
				{
					begin_data_v();
					data_save_v("DATA");
					sw =KEYBORD_17;
				}
			}
		}//KEYBORD_17
		else 
		if(PROGRAM_SKIP_10 >=sw)
		{
			//==keyboard
			if(z_p.e2s_b(now_kind_s,"PASSWORD"))
			{
				// A wrong password sends the cursor back to PERSON_0; a right one runs begin2_v
				// and ends the step.
				if(password_b(0)==false)
				{
					now_cnt =PERSON_0;
					sw =KEYBORD_17;
				}
				else
				{
					begin2_v();
		z_p.t_v(z_p.PR,"main_v)21");return;
				}
			}
			else
			if(z_p.e2s_b(now_kind_s,"SET") 
			&& keys_ni !=Keys.None
			)
			{
				// A SET field with a key runs its SQL, then restarts the SET with no key.
				if(!run_sql_b() && z_p.SW_ABORT_9 ==z_mt_p.sw_err)
				{
		z_p.t_v(z_p.PR,"main_v)22");return;
				}
				if(z_mt_p.program_c=='J')
				{
				//041001 バッチ項目反映on	
				z_mt_p.sw_use_job =1;
				}
				begin_set_b(set_start);
				keys_ni =Keys.None;
				sw =KEYBORD_17;
			}
			else
			{
				now_cnt =set_start;
				sw =KEYBORD_NONE_15;
			}
		}
		else
		{
			// These blocks are plain ifs, so every one whose constant is at least the current sw
			// runs; INPUT_START_12 and KEYBORD_NONE_15 change sw to move that threshold.
			if(CANCEL_DATA_11 >=sw)
			{
				data_cancel_v("DATA");
			} 
			if(INPUT_START_12 >=sw)
			{
				// The START screen works on da_data_a from field 0, with the y scrollbar range
				// restored when in use.
				now_kind_s ="START"; 
				da_now_ap =da_data_a;
				now_cnt =0;
				if(sw_y_scroll !=0)
				z_mt_p.menu_p.y_scroll_n.set_max_large_v(
					y_maximum,
					y_largechange);
				sw =KEYBORD_START_14;
			}
			if(SET_CANCEL_START_13 >=sw)
			{
				// Returning to START from SET cancels the SET values, offers choice 0 when C_0 is
				// nonzero, and shows by line.
				data_cancel_v("SET");
				now_kind_s ="START"; 
				da_now_ap =da_data_a;
				now_cnt =0;
				if(CONTROL_IX[C_0] !=0)
				z_p.at_da(da_now_ap,0).check2_s ="0," +z_p.lang_find_s("START_0");
				page_s ="LINE";
			}
			if(KEYBORD_START_14 >=sw)
			{
				//tab key
				set_line_column_v();
			}
			if(KEYBORD_NONE_15 >=sw)
			{
				keys_ni =Keys.None;
				sw =KEYBORD_17;
			}
			// Re-entry resumes the last keyboard field, keeps the caret mode passed in sw_ii, and
			// turns Down into a plain Tab.
			if(RE_ENTER_16 >=sw)
			{
				z_mt_p.sw_exit =0;
				now_cnt =keyboard_cnt;
				sw_caret_keep =sw_ii;
				if(keys_ni ==Keys.Down)
				{
					keys_ni =Keys.Tab;
					shift_bi =false;
				}
			}
			
				z_mt_p.sw_keyboard =0;
				z_mt_p.sw_on_keyboard =0;
				z_p.t_v(z_p.PR2,"z_mt_p.sw_on_keyboard=0;ii_program/1");
				z_p.t_v(z_p.PR2,"z_mt_p.sw_keyboard=0;ii_program/1");
			
			da_now_p =z_p.at_da(da_now_ap,now_cnt);
			z_mt_p.trace_v(0,"*=(" +z_p.to1_i_s(z_p.count_pr_i(z_mt_p.program_list_n.pr_a)) +"," 
			+now_kind_s +"=" +da_now_p.name_s +")=*");
			// == no ==
			section_nld_kind_s ="";
			z_p.x_s =z_mt_p.alias_s(w_sya_n,w_at_n,w_ast_n,w_amp_n, da_now_p);
			// set_s is S on SET fields and empty elsewhere.
			z_p.set_s =!z_p.e2s_b(now_kind_s,"SET") ? "" : "S";
			// A field whose mark2_c is not blank, !, / or # takes no keyboard input and goes
			// straight to its section unless sw_exit is 3; a K field skips the section when the
			// START choice is 3; the rest wait for keys.
			if((
				z_p.e5c_b(z_p.at_da(da_now_ap,now_cnt).mark2_c,' ','!','/','#')==false
				)
			&& z_mt_p.sw_exit !=3)
			{
				sw =SECTION_1;
			}
			else
			if(z_p.at_da(da_now_ap,now_cnt).mark1_c =='K' 
			&& z_p.e2s_b(z_p.at_da(da_data_a,0).data_s,"3"))
			{
				sw =NOT_SECTUIN_4;
			}
			else
			{
			// On / or # fields Down is dropped, as is every key in an M program.
			if((z_p.e3c_b(da_now_p.mark2_c,'/','#') 
			&& keys_ni ==Keys.Down )
			|| z_mt_p.program_c =='M')
			{
				keys_ni =Keys.None;
			}
			display_msg_v(1);
			// Moving forward records the previous keyboard field as this field's left_cnt, the
			// target of Left and Shift+Tab in the second routing pass.
			if(keyboard_cnt < now_cnt)
			{
				da_now_p.left_cnt =keyboard_cnt;
			}
			if(keyboard_start_cnt ==-1) keyboard_start_cnt =now_cnt;
			keyboard_cnt =now_cnt;
			z_mt_p.sw_err =z_p.SW_OFF_0;
			z_p.err_s ="";
			if(z_mt_p.sw_exit !=0)
			{
				now_cnt =exit_cnt;
				z_mt_p.sw_exit =0;
				sw =SECTION_1;
			}
			else
			{
			// Scroll mode 2 puts the scrollbar at the current line index,
			// (page_now-1)*line_occurs+line_now-1 clamped to 0 and the maximum: page 3,
			// line_occurs 5 and line_now 2 give 11.
			if(sw_y_scroll == 2)
			{
				i =(page_now -1) *line_occurs +line_now -1;
				if(0 > i) 
					i =0;
				else
				if(z_mt_p.menu_p.y_scroll_n.get_max() <i) 
					i =z_mt_p.menu_p.y_scroll_n.get_max();
				z_mt_p.menu_p.y_scroll_n.set_value_v(i);
			}
			display_page_v();
			// A queued message is stored per record in i_msg_a and shown beside the row on INPUT,
			// or in the message area otherwise, then cleared.
			if(sw_msg != -1)
			{
				if(z_p.e2s_b(program_s,"INPUT"))
				{
					z_p.set_i_v(i_msg_a, record_cnt, sw_msg);
					display_v(z_p.substring2_s(z_p.at_s(z_p.s_lang_a,sw_msg),1
					), line+z_p.at_da(da_data_a,0).line, 1+column,10,'L');
					sw_msg =-1;
				}
				else
				{
					msg_data_n.data_s =z_p.substring2_s(z_p.at_s(z_p.s_lang_a,sw_msg),1);
					display_msg_v(-1);
					sw_msg =-1;
				}
			}
			// START options are rebuilt each time with separators tracked in s: 2 when C_2 is 0,
			// and 0, 1 and 3 only when the record's message is -2 or a text starting with 2; &&
			// binds before ||, so the -2 case needs no text.
			if(z_p.e2s_b(now_kind_s,"START") 
				&& z_p.e2s_b(program_s,"INPUT"))
			{
				da_now_p.check2_s ="";
				s="";
				if(z_p.count_i_i(i_msg_a)> record_cnt)
				{
				if(z_p.at_i(i_msg_a,record_cnt) ==-2 
				|| z_p.at_i(i_msg_a,record_cnt) > -1
				&& z_p.at_s_c(z_p.at_s(z_p.s_lang_a,z_p.at_i(i_msg_a,record_cnt)),0 ) =='2'
				)
					{
						if(CONTROL_IX[C_0] !=0){
							da_now_p.check2_s +="0," +z_p.lang_find_s("START_0");
							s =",";
						}
						if(CONTROL_IX[C_1]==0){
							da_now_p.check2_s += s +"1," +z_p.lang_find_s("START_1");
							s =",";
						}
				}
				if(CONTROL_IX[C_2]==0){
					da_now_p.check2_s += s +"2," +z_p.lang_find_s("START_2");
					s =",";
				}
				if(z_p.at_i(i_msg_a,record_cnt) ==-2 
				|| z_p.at_i(i_msg_a,record_cnt) > -1
				&& z_p.at_s_c(z_p.at_s(z_p.s_lang_a,z_p.at_i(i_msg_a,record_cnt)),0 ) =='2'
				)
					{
						if(CONTROL_IX[C_3]==0){
							da_now_p.check2_s += s +"3," +z_p.lang_find_s("START_3");
							s =",";
						}
				}
				}
			}
			// A listbox result of 9 raises SW_ON_1.
			if(z_mt_p.listbox_n.listbox(
				line,column,keys_ni)==9)
			{
				z_mt_p.sw_err =z_p.SW_ON_1;
			}
			keyboard_n.keyboard_v(da_now_p,line,column
			,sw_caret_keep, now_kind_s);
			z_mt_p.menu_p.keyboard_scroll_v();
				z_p.t_v(z_p.PR2,"z_mt_p.listbox_n.sw=" +z_p.to_i_s(z_mt_p.listbox_n.sw) +")");
			// A listbox in state 2 whose entry count equals its offset, with a first entry that
			// fits length1, is auto-entered on DATA and SET fields when length2 is 0 or less, the
			// entry reaches length2, or type1_s is +, - or F.
			if(z_mt_p.listbox_n.sw ==2
			&& z_p.count_s_i(z_mt_p.listbox_n.s_data_a)==z_mt_p.listbox_n.offset
			&& !z_p.e2s_b(z_p.at_s(z_mt_p.listbox_n.s_data_a,0),"\0")
			&& z_p.e3s_b(now_kind_s,"DATA","SET")
			&& da_now_p.length1 >=z_p.length(z_p.at_s(z_mt_p.listbox_n.s_data_a,0))
			)
			{
				if(da_now_p.length2 <= 0 
				|| z_p.length(z_p.at_s(z_mt_p.listbox_n.s_data_a,0)) >=da_now_p.length2
				|| z_p.e4s_b(da_now_p.type1_s,"+","-","F"))
				{
					keyboard_n.caret_v(0);
					keyboard_n.auto_v(1,z_p.at_s(z_mt_p.listbox_n.s_data_a,0));
					z_p.t_v(z_p.PR2,"ii_program_n.auto_v(" +z_p.at_s(z_mt_p.listbox_n.s_data_a,0) +")");
				}
			}
			// The field is left without waiting on: DATA or SET with Down; SET, START, or the
			// first DATA field of a NOT program with Enter; a field before skip_cnt; or a pending
			// sw_exit. keys_ni goes to an open listbox, else Tab (Enter for that first DATA field)
			// to the keyboard, and the section runs only if accepted.
			if(z_p.e3s_b(now_kind_s,"DATA","SET") && keys_ni ==Keys.Down
				||((z_p.e3s_b(now_kind_s,"SET","START")
				||z_p.e2s_b(now_kind_s,"DATA")
				&& z_p.e2s_b(program_s,"NOT")
				&& sw_data_first_b
				) && keys_ni ==Keys.Enter
				||(skip_cnt > now_cnt || z_mt_p.sw_exit !=0)))
			{
				z_mt_p.sw_exit =0;
				Keys keys_wsi =Keys.None;
				keys_wsi =Keys.Tab;
				if(z_p.e2s_b(now_kind_s,"DATA") 
				&& z_p.e2s_b(program_s,"NOT")
				&& sw_data_first_b
				)
				{
					keys_wsi=Keys.Enter;	
					sw_data_first_b =false;
					keyboard_n.caret_v(0);
					z_mt_p.ixmenu_p.repaint_v();
				}
				if(z_mt_p.listbox_n.sw != 0)
				{
					if(!z_mt_p.listbox_n.key_down_b(keys_ni))
					{
						if(z_p.SW_OFF_0 ==z_mt_p.sw_err)
						z_mt_p.listbox_n.listbox(line,column,Keys.None);
						skip_cnt =-1;
		z_p.t_v(z_p.PR,"main_v)23");return;
					}
				}
				else
				if(keyboard_n.key_down_v(keys_wsi,false,false) !=0)
				{
					skip_cnt =-1;
		z_p.t_v(z_p.PR,"main_v)24");return;
				}
				display_v(2);
				z_mt_p.sw_on_keyboard =z_mt_p.sw_keyboard =0;
				z_p.t_v(z_p.PR2,"z_mt_p.sw_on_keyboard=0;ii_program/2");
				z_p.t_v(z_p.PR2,"z_mt_p.sw_keyboard=0;ii_program/2");
				sw =SECTION_1;
			}
			else
			{
				// Otherwise the step waits for the next key: the skip is cleared and only a
				// pending sw_exit keeps the loop going.
				if(z_p.e2s_b(now_kind_s,"DATA"))
				{
					sw_data_first_b =false;
				}
				skip_cnt =-1;
				//=== error like NG 5 limit
				if(z_mt_p.sw_exit !=0)
				{
					z_mt_p.sw_exit =0;
					sw =SECTION_1;
				}
				else
				break;
			}
			}}
		}
		}
		}//for(;;)
	// Only the break that waits for a key leaves the stage loop; every return above skips this
	// commit and close.
	z_mt_p.sql_n.sql_close_v(z_p.COMMIT,1);
	//runを呼ばれたアプリ
	if(z_p.sw_return_sql ==2)
	{
		z_p.sw_return_sql =0;
		main_v(Keys.Enter,false,0);
	}
		z_p.t_v(z_p.PR,"main_v)25");return;
	}
}//main_v
