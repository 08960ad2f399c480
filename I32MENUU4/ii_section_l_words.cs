/*
 * Parses statement words with edit_word_b, whose ending delimiter is left in edit_c, to carry out
 * the section's data commands: arithmetic on named data, reading a record into names, collecting
 * output columns, writing a CSV line, and building SQL for replace and insert. Names are made
 * current with w_set_name_b and stored with w_set_data, which traces each value and, under the
 * MENU main program, displays or keeps it. The word loops stop at the '}' delimiter. Most methods
 * return 0 on success, 1 at end of input, 5 for conversion, arithmetic or I/O failure and 9 for
 * syntax or name failure.
 */
using System;
using System.Collections;

#pragma warning disable 219, 162, 642
// I32MENUW4
// Support for Win32 using main menu
// 'I32MENUW4' version 4.1.2

// --------------------------------
// Interface Module (special edition for MENU)
public partial class ii_section_l
{
	/// <summary>
	/// Evaluates chains of the form name=a op b,...}, storing each result back into the named
	/// target. The target's type selects double arithmetic ('F') or decimal arithmetic.
	/// compute_cut_ii 0 rounds to length2 places and 1 truncates to length2 digits after the point.
	/// Types other than '+' or '-' force it to -1, so neither applies. Returns 0 only when the
	/// chain ends on '}'.
	/// </summary>
	private int compute(int compute_cut_ii)
	{
		z_p.t_v(z_p.SE,"compute("); 
		
		ii_zz_l name1_n = new ii_zz_l();
		ii_zz_l name2_n = new ii_zz_l();
		ii_zz_l work_n = new ii_zz_l();
		char ope_c;
		decimal wk1_d = z_p.decimal_d(0);
		decimal wk2_d = z_p.decimal_d(0);
		double wk1_o = 0.0;
		double wk2_o = 0.0;
		char type_c = ' ';
		int length_ii, k_ii;
		int stat_i = 9;
		// Reads the target name up to an operator or '=', and edit_c records which delimiter ended
		// it.
		bool isok = edit_word_b(name1_n, "+-*=/%");
		if (isok) isok = w_set_name_b(name1_n.s); // set new data

		if (isok)
		{
			for (;;)
			{
				// Only signed types keep their length for rounding; any type other than 'F' is
				// converted as '+'.
				if (z_p.e3s_b(w_data_n.type1_s, "+", "-")) 
				{
					type_c = z_p.at_s_c(w_data_n.type1_s, 0);
					length_ii = w_data_n.length2;
				}
				else 
				{
					length_ii = 0;
					compute_cut_ii = -1;
					if (z_p.e2s_b(w_data_n.type1_s, "F")) type_c = z_p.at_s_c(w_data_n.type1_s, 0);
					else type_c = '+';
				}
				// After '=' the left operand is its own word, resolved through get_data_b;
				// otherwise the target's current value is the left operand.
				if ('=' == edit_c)
				{
					isok = edit_word_b(name1_n, "+*-/%"); // OK,OK not(',}')
					if (!isok) {stat_i = 9; break;}
					isok = get_data_b(name1_n, name2_n, name1_n.s);
					if (!isok) {stat_i = 9; break;}
				}
				else 
				{
					name1_n.s = w_data_n.data_s; // set current data
					isok = edit_left_b("="); 
					if (!isok) {stat_i = 9; break;}
				}
				// The operator is saved because the next edit_word_b overwrites edit_c.
				ope_c = edit_c;
				if ('F' == type_c)
				{
					wk1_o = z_p.to_double_o(name1_n.s, '-', 1.0, 0);
					if (!z_p.return_b) {stat_i = 5; break;}
				}
				else // ZZ_0 = decimal(22.feb.16 remainder calculation problem)
				{
					wk1_d = z_p.to_decimal_d(name1_n.s, type_c, z_p.decimal_d(0), 1);
					if (!z_p.return_b) {stat_i = 5; break;}
				}
				isok = edit_word_b(name1_n, ",}");
				if (!isok) {stat_i = 9; break;}
				isok = get_data_b(name1_n, name2_n, name1_n.s);
				if (!isok) {stat_i = 9; break;}
				if ('F' == type_c)
				{
					wk2_o = z_p.to_double_o(name1_n.s, '-', 1.0, 0);
					if (!z_p.return_b) {stat_i = 5; break;}
					// An operator outside this list leaves wk1_o unchanged, so the left operand is
					// stored as is.
					if ('+' == ope_c) wk1_o += wk2_o;
					else if ('-' == ope_c) wk1_o -= wk2_o;
					else if ('*' == ope_c) wk1_o *= wk2_o;
					else if ('/' == ope_c) wk1_o /= wk2_o;
					else if ('%' == ope_c) wk1_o %= wk2_o;
					work_n.s = z_p.to_o_s(wk1_o); // no length
				}
				else // ZZ_0
				{
					wk2_d = z_p.to_decimal_d(name1_n.s, '-', z_p.decimal_d(0), 1);
					if (!z_p.return_b) {stat_i = 5; break;}
					// Decimal division or remainder by zero and overflow throw; the message goes
					// to err_s and status 5 is returned.
					try
					{
						if ('+' == ope_c) wk1_d += wk2_d;
						else if ('-' == ope_c) wk1_d -= wk2_d;
						else if ('*' == ope_c) wk1_d *= wk2_d;
						else if ('/' == ope_c) wk1_d /= wk2_d;
						else if ('%' == ope_c) wk1_d %= wk2_d; 
					}catch (System.Exception fe_n) {z_p.err_s = z_p.message_s(fe_n);
					 stat_i = 5; break;};
					if (0 == compute_cut_ii)
					{
						// Example: length 2, 10/3 gives 3.3333... and becomes 3.33; decimal.Round
						// rounds halves to even, so 2.345 becomes 2.34.
						wk1_d = decimal.Round(wk1_d, length_ii);
					}
					work_n.s = z_p.to_d_s(wk1_d);
					if (1 == compute_cut_ii) // integer
					{
						if (-1 != (k_ii = z_p.index2c_i(work_n.s, '.')))
						{
							// Example: "3.3333" with length 2 puts '.' at 1, k becomes 1+2+1=4 and
							// "3.33" is kept; with length 0, "3" is kept.
							if (0 < length_ii) k_ii += length_ii + 1;
							work_n.s = z_p.substring3_s(work_n.s, 0, k_ii); // cut
						}
					}
				}
				if (0 != w_set_data(work_n.s))  {stat_i = 5; break;} // set updated data
				if ('}' == edit_c) {stat_i = 0; break;} // exit for normal(mapper)
				isok = edit_word_b(name1_n, "+*-/%="); // OK,OK not(',}')
				// stat_i is still 9 here, since only the '}' exit sets 0.
				if (!isok) break;
				// An empty name keeps the current target, so the next pass chains on its current
				// value.
				if (!z_p.e2s_b(name1_n.s, ""))
				{
					isok = w_set_name_b(name1_n.s); // set new data
					if (!isok) {stat_i = 9; break;}
				}
			}
		}
	
		z_p.t_v(z_p.SE,"compute)"); 
		return stat_i;
	}
	
	private int read(ii_read_l read_n)
	{
		return read(read_n, 0);
	}
	/// <summary>
	/// Reads one record and splits it with csv_in_v. Each later name word then gets the field at
	/// the same position, or "" when fields run out. Skipped words do not advance the field index.
	/// An empty name word uses up a field without storing it.
	/// </summary>
	private int read(ii_read_l read_n, int skip_i)
	{
		z_p.t_v(z_p.SE,"read("); 
		
		int status_i = 0, k_ii = 0;
		ii_zz_l wk_n;
		ArrayList ar_n;
		bool isok = 0 == (status_i = read_n.read());
		if (!isok) 
		{
			// Status 1 from read_n.read() marks end of input and is passed on; any other non-zero
			// becomes 5.
			if (1 == status_i) return 1; // for read 'end'
			return 5; // 'read error etc'
		}
		wk_n = new ii_zz_l();
		ar_n = new ArrayList();
		z_p.csv_in_v(ar_n , read_n.read_data_s, read_n.read_file_s);

		for (;;)
		{
			isok = edit_word_b(w_s_n , ",}");
			if (!isok) {status_i = 9; break;}
			if (0 < skip_i)
			{
				// A '}' while still skipping ends the statement with status 0.
				if ('}' == edit_c) break;
				skip_i -= 1;
			}
			else
			{
				if (!z_p.e2s_b(w_s_n.s, ""))
				{
					isok = w_set_name_b(w_s_n.s); // set new data
					if (!isok) {status_i = 9; break;}
					if (k_ii < z_p.count_s_i(ar_n)) wk_n.s = z_p.at_s(ar_n, k_ii);
					else wk_n.s = "";
					if (0 != w_set_data(wk_n.s)) {status_i = 9; break;}
				}
				if ('}' == edit_c) break;
				k_ii += 1;
			}
		}

		z_p.t_v(z_p.SE,"read)"); 
		return status_i;
	}
	
	/// <summary>
	/// Builds and runs up to three SQL statements, joined on the opt3 key columns, against output
	/// table opt1 and input table opt2 (alias I). Step 1 updates output rows by key existence, step
	/// 2 updates rows whose opt4 columns differ, and step 3 inserts input rows with missing keys.
	/// cmd2_s chooses which steps run, and db_c chooses the UPDATE syntax. opt5 adds a condition on
	/// output rows and opt6 on input rows.
	/// </summary>
	private int replace(string opt1_si, string opt2_si, string opt3_si, string opt4_si,
	 string opt5_si, string opt6_si)
	{
		z_p.t_v(z_p.SE, "replace(");
		string[] wk1_sa, wk2_sa;
		string op4_s = "", op5_s = "";;
		string wk_s = "", wk4_s = "O";
		int stat_i = 0, k_ii; 
		ii_zz_l w_s_n;
		string wk5_s, wk7_s;
		// o_o_s is the output column prefix: "O." by default, the full table name for 'P', and the
		// last dotted part of the name for 'F'.
		if (z_p.db_c == 'P') wk4_s = opt1_si;
		z_mt_p.program_p.o_o_s = wk4_s + ".";
		if ('F' == z_p.db_c) // Firebird
		{
			ArrayList ar_n = new ArrayList();
			z_p.split_s_v(ar_n, opt1_si, '.');
			z_mt_p.program_p.o_o_s = z_p.at_s(ar_n, z_p.count_s_i(ar_n) - 1) + ".";
		}
		// The *O*. marker in opt5 becomes that prefix.
		opt5_si = z_p.replace_s_s(opt5_si, "*O*.", z_mt_p.program_p.o_o_s);
		if (z_p.e2s_b(opt1_si, ""))
		{
			z_p.err_s = "output table name is null";
			return 1;
		}
		if (z_p.e2s_b(opt2_si, ""))
		{
			z_p.err_s = "input table name is null";
			return 1;
		}
		if (z_p.e2s_b(opt3_si, ""))
		{
			z_p.err_s = "keys name is null";
			return 1;
		}
		wk1_sa = z_p.split_sx(opt3_si, ',');
		wk2_sa = z_p.split_sx(opt4_si, ',');
		if (!z_p.e2s_b(opt5_si, "")) op4_s = " AND (" + opt5_si + ")";
		if (!z_p.e2s_b(opt6_si, "")) op5_s = " AND (" + opt6_si + ")";
		w_s_n = new ii_zz_l();
		// Update-only commands skip step 1; REPLACE_PART_CANCEL returns right after it.
		if (!z_p.e6s_b(cmd2_s, "REPLACE_PART2", "REPLACE_PART_ADD", "REPLACE_PART_ADD2",
		 "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2")) // other than update
		{
			// step 1 : update old record. user cancel = ' '
			wk7_s = "UPDATE " + ('M' == z_p.db_c ? "" : opt1_si + " ") + (z_p.e3c_b(z_p.db_c, 'P', 'F') 
			 ? "" : "O ") + " SET "
			 + z_mt_p.z_update_s("CANCEL", "", "") 
			 + ('M' == z_p.db_c ? " FROM " + opt1_si + " O" : "")
			 + " WHERE" + (z_p.e3s_b(cmd2_s, "REPLACE_ALL", "REPLACE_ALL2") ? " NOT" 
			 : "") + " EXISTS(SELECT " + z_p.dot_string_s(wk1_sa[0]) + " FROM "
			 + opt2_si + " I";
			// REPLACE_ALL variants use NOT EXISTS and affect output rows whose key has no input
			// match; the others affect rows that do match.
			w_s_n.s = " WHERE ";
			// Example: keys "A,B" give WHERE O.A=I.A AND O.B=I.B when dot_string_s leaves them
			// unchanged.
			for (k_ii = 0; k_ii < z_p.count_sx_i(wk1_sa); k_ii++)
			{
				wk_s = wk1_sa[k_ii];
				wk7_s += w_s_n.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk_s) + "="
				 + "I." + z_p.dot_string_s(wk_s);
				w_s_n.s = " AND ";
			}
			if (z_p.e3s_b(cmd2_s, "REPLACE_PART", "REPLACE_PART_CANCEL")) 
			{
				wk7_s += " AND I.Z_CANCEL<>' '"; 
			}
			else if (z_p.e2s_b(cmd2_s, "REPLACE_ALL")) 
			{
				wk7_s += " AND I.Z_CANCEL=' '";
			} 
			wk7_s += op5_s + ")AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL=' '" + op4_s;
			stat_i = z_mt_p.sql_n.sql_usr2(wk7_s, usr_s);
			if (0 != stat_i || z_p.e2s_b(cmd2_s, "REPLACE_PART_CANCEL")) return stat_i;
		}
		// step 2 : update added or changed record
		wk4_s = "";
		wk5_s = "";
		// Only 'M' joins the output table as O in this FROM; other dialects refer to it from the
		// outer UPDATE.
		w_s_n.s = " FROM " + ('M' != z_p.db_c ? "" : opt1_si + " O,") + opt2_si + " I WHERE ";
		// for 'Z_CANCEL' = ' '
		for (k_ii = 0; k_ii < z_p.count_sx_i(wk1_sa); k_ii++)
		{
			wk_s = wk1_sa[k_ii];
			wk4_s += w_s_n.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk_s) + "="
			 + "I." + z_p.dot_string_s(wk_s);
			w_s_n.s = " AND ";
		}
		// wk5_s keeps only the key join plus opt6, for the per-column subqueries in the last
		// dialect branch.
		wk5_s = wk4_s + op5_s;
		// A row counts as changed when any value column differs, including NULL on one side only,
		// or when the output Z_CANCEL is not blank; with no value columns only the Z_CANCEL test
		// is used.
		if (!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
		{
			w_s_n.s = " AND(";
			for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
			{
				wk_s = wk2_sa[k_ii];
				wk4_s += w_s_n.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk_s) + "<>"
				 + "I." + z_p.dot_string_s(wk_s) 
				 + " OR " + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk_s) 
				 + " IS NULL AND I." + z_p.dot_string_s(wk_s) + " IS NOT NULL OR " 
				 + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk_s) + " IS NOT NULL AND I." 
				 + z_p.dot_string_s(wk_s) + " IS NULL";
				w_s_n.s = " OR ";
			}
			wk4_s += " OR " + z_mt_p.program_p.o_o_s + "Z_CANCEL<>' ')";
		}
		else
		{
			wk4_s += " AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL<>' '";					
		}
		// Commands ending in "2" also take input rows whose Z_CANCEL is not blank.
		if (!z_p.ends_with_b(cmd2_s, "2"))
		{
			wk4_s += " AND I.Z_CANCEL=' '";
		} 
		// Dialects other than M, P, L and F close the EXISTS parenthesis here; L and F close it
		// after wk4_s.
		wk4_s += op5_s + (z_p.e5c_b(z_p.db_c, 'M', 'P', 'L', 'F') ? "" : ")") + op4_s;	
		if (z_p.e3s_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2")) 
			wk4_s += " AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL=' '";
		else if (z_p.e3s_b(cmd2_s, "REPLACE_PART_ADD", "REPLACE_PART_ADD2"))
			wk4_s += " AND " + z_mt_p.program_p.o_o_s + "Z_CANCEL<>' '"; // ZZ_0
		// 'M' names the table only in FROM, and 'P' and 'F' leave out the O alias.
		wk_s = "UPDATE " + ('M' == z_p.db_c ? "" : opt1_si) + (z_p.e3c_b(z_p.db_c, 'P', 'F') ? "" : " O") + " SET ";
		if (z_p.e3c_b(z_p.db_c, 'M', 'P'))
		{
			wk_s += z_mt_p.z_update_s("ADD_CHANGE", z_mt_p.program_p.o_o_s, "");
			if (!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
			{
				for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
				{
					wk_s += "," + z_p.dot_string_s(wk2_sa[k_ii]) + "=I." + z_p.dot_string_s(wk2_sa[k_ii]); // NOT 'O' // ZZ_0
				}
			}
		}
		else
		{
			if (z_p.e3c_b(z_p.db_c, 'O', 'I'))
			{
				wk_s += "(" + z_mt_p.z_update_s("ADD_CHANGE1", z_mt_p.program_p.o_o_s, "");
				if (!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
				{
					for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
					{
						wk_s += "," + z_p.dot_string_s(wk2_sa[k_ii]);
					}
				}
				wk_s += ")=(SELECT " + z_mt_p.z_update_s("ADD_CHANGE2", z_mt_p.program_p.o_o_s, "");
				if (!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
				{
					for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
					{
						wk_s += ",I." + z_p.dot_string_s(wk2_sa[k_ii]);
					}
				}
				w_s_n.s = " FROM " + opt2_si + " I WHERE ";
				for (k_ii = 0; k_ii < z_p.count_sx_i(wk1_sa); k_ii++)
				{
					wk_s += w_s_n.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk1_sa[k_ii]) + "="
					 + "I." + z_p.dot_string_s(wk1_sa[k_ii]);
					w_s_n.s = " AND ";
				}
				wk_s += op5_s + ")";
			}
			else
			{
				wk_s += z_mt_p.z_update_s("ADD_CHANGE", z_mt_p.program_p.o_o_s, ""); // 'ZZ' = 'O'
				if (!z_p.e2s_b(z_p.trim_s(opt4_si), ""))
				{
					for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
					{
						wk_s += "," + z_p.dot_string_s(wk2_sa[k_ii]) + "=(SELECT "
						 + "I." + z_p.dot_string_s(wk2_sa[k_ii]) + wk5_s + ")";
					}
				}
			}
			wk_s += " WHERE EXISTS(SELECT 'X' ";
		}
		wk_s += wk4_s ;
		if (z_p.e3c_b(z_p.db_c, 'L', 'F'))
		{
			wk_s += ")";
		}
		stat_i = z_mt_p.sql_n.sql_usr2(wk_s, usr_s);
		// Change-only commands stop after step 2.
		if (0 != stat_i || z_p.e4s_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", 
		"REPLACE_PART_CANCEL")) return stat_i;
		// step 3 : insert new record
	    wk_s = "INSERT INTO " + opt1_si + "(" + z_mt_p.z_insert_name_s();
		// Column order is standard columns, then keys, then value columns, and the SELECT list
		// repeats the same order.
		for (k_ii = 0; k_ii < z_p.count_sx_i(wk1_sa); k_ii++)
		{
			wk_s += "," + z_p.dot_string_s(wk1_sa[k_ii]);
		}
		if (!z_p.e2s_b(opt4_si, ""))
		{
			for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
			{
				wk_s += "," + z_p.dot_string_s(wk2_sa[k_ii]);
			}
		}
		wk_s += ")SELECT " + z_mt_p.z_insert_value_s();
		for (k_ii = 0; k_ii < z_p.count_sx_i(wk1_sa); k_ii++)
		{
			wk_s += "," + z_p.dot_string_s(wk1_sa[k_ii]);
		}
		if (!z_p.e2s_b(opt4_si, ""))
		{
			for (k_ii = 0; k_ii < z_p.count_sx_i(wk2_sa); k_ii++)
			{
				wk_s += "," + z_p.dot_string_s(wk2_sa[k_ii]);
			}
		}
		wk_s += " FROM " + opt2_si + " I WHERE NOT EXISTS(SELECT " 
		 + z_p.dot_string_s(wk1_sa[0]) + " FROM " + opt1_si;
		// 'P' leaves out the O alias before DUMMY_S in the NOT EXISTS subquery.
		w_s_n.s = (z_p.db_c == 'P' ? "" : " O") + z_p.DUMMY_S + " WHERE ";
		for (k_ii = 0; k_ii < z_p.count_sx_i(wk1_sa); k_ii++)
		{
			wk_s += w_s_n.s + z_mt_p.program_p.o_o_s + z_p.dot_string_s(wk1_sa[k_ii]) + "=" 
			 + "I." + z_p.dot_string_s(wk1_sa[k_ii]);
			w_s_n.s = " AND ";
		}
		wk_s += ")";
		if (!z_p.ends_with_b(cmd2_s, "2"))
			wk_s += "AND I.Z_CANCEL=' '";
		wk_s += op5_s;
		stat_i = z_mt_p.sql_n.sql_usr2(wk_s, usr_s);
		return stat_i;
	}

	// --------------------------------
	// Others
	private int w_set_data(string s_si)
	{
		z_p.t_v(z_p.SE,"w_set_data("); 
		
		int stat_i = 0; 
		stat_i = w_data_n.set_i(s_si);
		z_mt_p.trace_v(0, ":" + w_name_top_s + w_data_n.name_s + "=\"" + w_data_n.data_s + "\"" );
		if (z_p.e2s_b(z_p.main_program_s, "MENU")) // for 'MENU Organizer'
		{
			if (9 != stat_i)
			{
				if (!z_p.e3s_b(w_kind_s, "WORK", "KEEP")) z_mt_p.program_p.display_v(2, w_data_n, w_kind_s); 
				if (z_p.e2s_b(w_kind_s, "SET") && !z_p.e2s_b(z_mt_p.program_p.now_kind_s, "SET")) w_data_n.data_save_s = w_data_n.data_s; // 'SET'
				if (z_p.e2s_b(w_kind_s, "KEEP")) // 'KEEP+X'
				{
					if (!z_mt_p.program_p.set_keep_b(z_p.substring2_s(w_data_n.name_s, 1), s_si)) stat_i = 9;
				}
			}
		}
		z_p.t_v(z_p.SE,"w_set_data)"); 
		return stat_i;
	}
	/// <summary>
	/// Resets the record and column counters and empties s_sql0_a; always returns 0.
	/// </summary>
	private int output_clear_v()
	{
		z_p.t_v(z_p.SE,"output_clear_v("); 

		z_mt_p.program_p.output_record_cnt = 0;
		z_mt_p.program_p.output_column_cnt = 0;
		z_p.clear_s_v(z_mt_p.program_p.s_sql0_a);
		z_p.t_v(z_p.SE,"output_clear_v)"); 
		return 0;
	}
	/// <summary>
	/// Appends each resolved word up to '}' to s_sql0_a and counts columns. One record is counted
	/// after the loop even when a word failed.
	/// </summary>
	private int output()
	{
		z_p.t_v(z_p.SE,"output("); 

		ii_zz_l w_s_n, name2_n, w_s1_n;
		int stat_i = 0;
		bool isok;
		w_s_n = new ii_zz_l();
		name2_n = new ii_zz_l();
		w_s1_n = new ii_zz_l();
		z_mt_p.program_p.output_column_cnt = 0;
		for (;;)
		{
			isok = edit_word_b(w_s_n, ",}");
			if (!isok) {stat_i = 9; break;}
			isok = get_data_b(w_s1_n, name2_n, w_s_n.s);
			if (!isok) {stat_i = 9; break;}
			z_p.add_s(z_mt_p.program_p.s_sql0_a, w_s1_n.s);
			z_mt_p.program_p.output_column_cnt++;
			if ('}' == edit_c) break; // for normal(mapper)
		}
		z_mt_p.program_p.output_record_cnt++; 
		z_p.t_v(z_p.SE,"output)"); 
		return stat_i;
	}
	private int write(ii_write_l write_ni)
	{
		return write(write_ni, 0);
	}
	/// <summary>
	/// Builds one CSV line from the resolved words after skip_i skipped ones. csv_out_s leaves in
	/// w_s3_n the text placed before the next field, so nothing trails the last one. The line is
	/// written even after a parse failure, and a write failure sets status 5.
	/// </summary>
	private int write(ii_write_l write_ni, int skip_i)
	{
		z_p.t_v(z_p.SE,"write("); 

		ii_zz_l w_s_n, w_s2_n, name2_n, w_s1_n, w_s3_n, pre_n;
		int stat_i = 0;
		bool isok;
		w_s_n = new ii_zz_l();
		w_s2_n = new ii_zz_l();
		name2_n = new ii_zz_l();
		w_s1_n = new ii_zz_l();
		w_s3_n = new ii_zz_l();
		pre_n = new ii_zz_l();
		for (;;)
		{
			isok = edit_word_b(w_s_n, ",}");
			if (!isok) {stat_i = 9; break;}
			if (0 < skip_i)
			{
				if ('}' == edit_c) break;
				skip_i -= 1;
			}
			else
			{
				isok = get_data_b(w_s2_n, name2_n, w_s_n.s);
				if (!isok) {stat_i = 9; break;}
				w_s1_n.s += pre_n.s + z_p.csv_out_s(w_s3_n, w_s2_n.s, write_ni.write_file_s);
				pre_n.s = w_s3_n.s;
				if ('}' == edit_c) break;
			}
		}
		isok = write_ni.write_b(w_s1_n.s);
		if (!isok) stat_i = 5;
		z_p.t_v(z_p.SE,"write)"); 
		return stat_i;
	}
	/// <summary>
	/// Concatenates resolved values up to '}' onto s_ni.s with no separator; an empty word sets
	/// err_s and returns false.
	/// </summary>
	private bool edit_opt_b(ii_zz_l s_ni)
	{
		ii_zz_l w_s_n, name2_n, work_n;
		bool isok;
		w_s_n = new ii_zz_l();
		name2_n = new ii_zz_l();
		work_n = new ii_zz_l();
		isok = true;
		for (;;)
		{
			isok = edit_word_b(w_s_n, ",}");
			if (!isok) {isok = false; break;}
			if (z_p.e2s_b(w_s_n.s, ""))
			{
				z_p.err_s = "data name is null";
				isok = false; break;
			}
			isok = get_data_b(work_n, name2_n, w_s_n.s);
			if (!isok) {isok = false; break;}
			s_ni.s += work_n.s;
			if ('}' == edit_c) break; // normal(mapper)
		}
		return isok; // status
	}
	private void table_found_v(string s_si)
	{
		z_p.err_s = "table (" + s_si + ") found";
		z_p.db_error_s = z_mt_p.db_n.found_s;
	}
	/// <summary>
	/// Each comma-listed name is looked up as data. The first missing name returns 9 before any SQL
	/// runs; otherwise sql_usr2's status is returned.
	/// </summary>
	public int insert(string table_si, string datas_si)
	{
		z_p.t_v(z_p.SE,"insert("); 
		string[] wk_sa;
		string wk_s;
		wk_s = "INSERT INTO " + table_si + "(" + z_mt_p.z_insert_name_s();
		wk_sa = z_p.split_sx(datas_si, ',');
		int k_ii;
		for (k_ii = 0; k_ii < z_p.count_sx_i(wk_sa); k_ii++)
		{
			wk_s += "," + z_p.dot_string_s(wk_sa[k_ii]);
		}
		wk_s += ")VALUES(" + z_mt_p.z_insert_value_s();
		for (k_ii = 0; k_ii < z_p.count_sx_i(wk_sa); k_ii++)
		{
			if (!z_mt_p.program_p.find_name_b(z_p.trim_s(wk_sa[k_ii])))
			{
				z_p.err_s = "data name (" + z_p.trim_s(wk_sa[k_ii]) + ") not found";
				z_p.t_v(z_p.SE,"insert)1"); 
				return 9;
			}
			// find_name_b leaves the found item in da_find_name_data_p, which sql_data_s formats
			// for the VALUES list.
			wk_s += "," + z_mt_p.sql_data_s(z_mt_p.program_p.da_find_name_data_p, "");
		}
		wk_s += ")";
		z_p.t_v(z_p.SE,"insert)2"); 
		return z_mt_p.sql_n.sql_usr2(wk_s, usr_s);
	}
}
#pragma warning restore 219, 162, 642
