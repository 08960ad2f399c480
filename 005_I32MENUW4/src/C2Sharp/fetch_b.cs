/*
 * Parses the statements held in z_p.s_program_a, three entries each (program id, sequence, text),
 * into sections, switches, join tables and data items on the partial class. It then lays out the
 * SET area and the form, and hands control to begin2_v or to a login prompt. One for(;;) loop acts
 * as a jump table: ii_Ix_c names the block to resume at, and each statement flows through
 * condition prefixes, command dispatch and item parsing before program_cnt advances by three.
 * COPY, NAME and REPEAT redirect program_cnt through stacks and counters. Errors break out with
 * ii_Ix_c at IxW or above and set err_s, err2_s and sw_err before returning false.
 */
using C2Sharp;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace C2Sharp
{
	public partial class ii_program_l
	{
		/// <summary>
		/// Returns true in three cases: after the screen is laid out and either begin2_v or the
		/// password prompt has run; once parsing ends when the main program is TIME; or when the
		/// script has fewer PROGRAM= sections than the program list, with z_p.sw_program then set
		/// to the list's last index. Returns false when form_data_b fails or any parse or layout
		/// error is met.
		/// </summary>
		public bool fetch_b()
		{
			z_p.t_v(z_p.PR, "fetch_b(");//DEBUG

			// Jump labels for the loop below. A block runs when ii_Ix_c is at most its label, so
			// setting ii_Ix_c and continuing resumes at that block and then runs on into the
			// blocks after it. IxW and every label after it are error exits; each one breaks the
			// loop with ii_Ix_c at or above IxW so the ERR region can pick its message.
			int IxA =  1;
			int IxB =  2;
			int IxC =  3;
			int IxD =  4;
			int IxE =  5;
			int IxF =  6;
			int IxG =  7;
			int IxH =  8;
			int IxK =  9;
			int IxL = 10;
			int IxM = 11;
			int IxN = 12;
			int IxO = 13;
			int IxP = 14;
			int IxQ = 15;
			int IxR = 16;
			int IxS = 17;
			int IxT = 18;
			int IxU = 19;
			int IxV = 20;
			int IxW = 21;
			int IxX = 22;
			int IxY = 23;
			int IxZ = 24;
			int IxAa = 25;
			int IxAb = 26;

			string name_dot_s = "";
			int or_sw = 0;
			string program_id_s = "";
			string work_s = "";
			int ii_u_iw = 0;
			int ii_ni_w = 0;
			// Parse and layout fields are reset so each call starts at statement 0 with no section
			// or REPEAT state. -1 marks a position not found yet, and 0 marks no open NAME or
			// REPEAT block, because a real start is always program_cnt + 3.
			z_p.prog_save_s = "";
			sw_data = SW_NON_0;
			sw_comment = 0;
			sw_comment2 = 0;
			column = 0;
			line = begin_line;
			name_start = 0;
			name2_start = 0;
			repeat_start = 0;
			repeat_max = 0;
			repeat_cnt = 0;
			repeat2_start = 0;
			repeat2_max = 0;
			repeat2_cnt = 0;
			repeat0_start = 0;
			repeat0_max = 0;
			repeat0_cnt = 0;
			program_cnt = 0;
			set_input_start = 0;
			keyboard_start_cnt = keyboard_cnt = -1;
			now_cnt = 0;
			sw_program_next = 0;
			// -1 tells the code after parsing that no key item or input item was recorded for DATA
			// or SET; the last input item's mark is only rewritten when these hold an index.
			data_key_cnt = data_input_end_cnt = set_input_end_cnt = -1;
			set_input_start = 0;
			// The click bounds stay -1 until the SET layout records its first and last lines; a
			// top still at -1 after that layout means no SET field was drawn, and both become 2.
			click_set_top =
			click_set_bottom =
			click_data_top =
			click_data_bottom = -1;
			sw_x_scroll = 0;
			line_start = 4;
			line_occurs = 0;
			line_offset = 1;
			column_max = 0;
			column_occurs = 0;
			form_column_offset = 0;
			column_offset = 0;
			scroll_cnt_start = 0;
			scroll_x_line_top =
			scroll_y_line_top = z_p.max_value();
			record_max =
			sw_y_scroll = 0;
			record_cnt =
			record_start_cnt = 1;
			sw_set_input_b = false;
			sw_set_key_input_b = false;
			page_now = 0;
			page_max = 0;
			line_now = 1;
			// Form size starts at the Y_MAX/X_MAX limits. form_width_v and form_high_v are called
			// when the form outgrows these, and the fixed layout may shrink form_y_max to the
			// lines actually used.
			form_y_max = line_max = z_p.Y_MAX;
			scroll_cnt_max = form_x_max = form_right_max = column_max = z_p.X_MAX;
			program_s = "";
			w_data_dummy_s_n.s = "";
			wmi_s =
			drive_free_s =
			drive_type_s =
			code39_s =
			digit11_s =
			jan_s =
			full_size_s =
			page_s = "";
			// -1 leaves no follow-up program; only the end block changes it, when fewer PROGRAM=
			// sections exist than entries in the program list.
			z_p.sw_program = -1;
			int ii_ec_u = 0;
			int ii_sx3_i = 0;
			int ii_ac1_u = 0;
			string mark_s = "";
			string equal_s = "";
			string wmsi = "";
			int ii_im = 0;
			int ii_ia_u = 0;
			int ii_uo = 0;
			int set_column = 1;
			int set_line = 4;
			// With these flags, the first CHECK=, CHECK2=, TITLE= or MESSAGE= statement replaces
			// the section's text and later ones append. In a MENU program the item step clears
			// them on each DATA= or SET= header, so each new section starts over.
			int check_sw = 0;
			int check2_sw = 0;
			int title_sw = 0;
			int message_sw = 0;
			bool ii_up_b = false;
			int ii_Ix_y_v = 0;
			int ii_ss_u = 0;
			char c1_c = ' ';
			int ii_Ix_b = 0;
			bool wbs = false;
			int pad_cnt = 0;
			int form_column = 0;
			int ii_an = 0;
			int set_len = 0;
			int digit_cnt = 0;
			string wmm_s = "";
			ii_data_l form_data_p = null;
			sw_resize_b = false;
			sw_form = 0;
			sw_caret_keep = 0;
			// -1 until FORM0= or the first "@" field marks the form line where the repeating part
			// of a list begins.
			form_occurs_start = -1;
			// The fixed layout draws data items from index data_start, so item 0 is skipped unless
			// PROGRAM=INPUT sets this to 0.
			data_start = 1;
			set_start = 0;

			// 'M' and 'T' programs reject PROGRAM=, so they start as program 1 with program_s
			// "NOT". This lets commands that need a program kind run from the first statement.
			if (z_p.e3c_b(z_mt_p.program_c, 'M', 'T'))
			{
				program_no = 1;
				program_s = "NOT";
			}
			else
			{
				program_no = 0;
			}

			//DEBUG 時間系工作より
			if ('T' == z_mt_p.program_c)
			{
				// A time job cannot use PROGRAM=, PERMISSION= or JOB_PART=, so it takes the menu
				// permission and part here, and "=" lines go to the BEGIN section from the start.
				sql_permission_s = job_permission_s = job_permission_default_s = z_p.menu_permission_s;
				job_part_s = z_p.part_s;

				sw_data = SW_ETC_9;
				da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, BEGIN_0);
				program_s = "NOT";
			}

			// 0 is below every label, so the first pass starts at the IxA block.
			int ii_Ix_c = 0;
			for (;;)
			{
				z_p.t_v(z_p.PR2, "pr/fetch_b(for sw=" + z_p.to_i_s(ii_Ix_c));//DEBUG

				// IxA loads the statement at program_cnt, or ends the script. It resets or_sw so
				// an OR group never spans statements.
				if (IxA >= ii_Ix_c)
				{
					or_sw = 0;
					// Statements fetched by COPY=@ are appended after z_p.program_a_max, so the
					// end of the script is taken only while no COPY is active. A join still open
					// is closed first, and clearing the id and text keeps the ERR region from
					// naming a statement.
					if (0 == z_p.count_i_i(i_copy_end_a) && z_p.program_a_max <= program_cnt)
					{
						if (!z_p.e2s_b(join_cmd_s, ""))
						{
							s_join_after_v();
						}

						z_p.prog_s_n.s =
						seq_s =
						program_id_s = "";
						ii_Ix_c = IxU;

						continue;
					}

					// Running past the array inside a COPY goes to IxP, so the +3 and the IxQ
					// check can return to the statement after the COPY=.
					if (z_p.count_s_i(z_p.s_program_a) <= program_cnt)
					{
						ii_Ix_c = IxP;

						continue;
					}

					// Each statement takes three consecutive entries: program id at program_cnt,
					// sequence at +1 and text at +2; sequence and text are trimmed.
					program_id_s = z_p.at_s(z_p.s_program_a, program_cnt);
					seq_s = z_p.trim_s(z_p.at_s(z_p.s_program_a, program_cnt + 1));
					z_p.prog_s_n.s = z_p.trim_s(z_p.at_s(z_p.s_program_a, program_cnt + 2));

					// Loop placeholders are filled before parsing. "$$", "$-" and "$+" take the
					// REPEAT0 counter, or the REPEAT2 counter when no REPEAT0 loop runs, and that
					// value minus and plus one. "##", "#-" and "#+" do the same with the REPEAT
					// counter. With repeat_cnt 3, "F##_#+" becomes "F3_4".
					if (0 != repeat0_cnt) z_p.prog_s_n.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.prog_s_n.s, "$$", z_p.to_i_s(repeat0_cnt)), "$-", z_p.to_i_s(repeat0_cnt - 1)), "$+", z_p.to_i_s(repeat0_cnt + 1));
					else if (0 != repeat2_cnt) z_p.prog_s_n.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.prog_s_n.s, "$$", z_p.to_i_s(repeat2_cnt)), "$-", z_p.to_i_s(repeat2_cnt - 1)), "$+", z_p.to_i_s(repeat2_cnt + 1));
					if (0 != repeat_cnt) z_p.prog_s_n.s = z_p.replace_s_s(z_p.replace_s_s(z_p.replace_s_s(z_p.prog_s_n.s, "##", z_p.to_i_s(repeat_cnt)), "#-", z_p.to_i_s(repeat_cnt - 1)), "#+", z_p.to_i_s(repeat_cnt + 1));
					// prog_n.i is the read cursor that prog_left_b and prog_word_b move through
					// the text.
					z_p.prog_n.i = 0;
				}

				// IxB is re-entered after every true condition prefix, so comment markers and "="
				// continuations may follow conditions on the same statement.
				if (IxB >= ii_Ix_c)
				{
					// A statement starting with "*" is a remark and is skipped.
					if (z_p.prog_left_b("*"))
					{
						ii_Ix_c = IxP;

						continue;
					}

					if (z_p.prog_left_b("COMMENT_BEGIN"))
					{
						sw_comment = 1;
						ii_Ix_c = IxP;

						continue;
					}

					if (z_p.prog_left_b("COMMENT2_BEGIN"))
					{
						sw_comment2 = 1;
						ii_Ix_c = IxP;

						continue;
					}

					// COMMENT_END closes both comment kinds; COMMENT2_END closes only the second.
					if (z_p.prog_left_b("COMMENT_END"))
					{
						sw_comment = 0;
						sw_comment2 = 0;
						ii_Ix_c = IxP;

						continue;
					}

					if (z_p.prog_left_b("COMMENT2_END"))
					{
						sw_comment2 = 0;
						ii_Ix_c = IxP;

						continue;
					}

					// Inside a comment block the statement still goes through the condition
					// prefixes, so a conditional COMMENT_END can end the block; whatever is left
					// falls to IxP in the IxC block.
					if (1 == sw_comment
					 || 1 == sw_comment2)
					{
						ii_Ix_c = IxC;

						continue;
					}

					// A statement starting with "=" continues the current section. The rest of the
					// text plus a newline is added to section2_s of da_work_section_p, and under
					// BEGIN_END also to the END section. Before PROGRAM= it is ignored.
					if (z_p.prog_left_b("="))
					{
						if (z_p.e2s_b(program_s, ""))
						{
							ii_Ix_c = IxP;

							continue;
						}

						// SW_NON_0 means no section has been opened yet, so there is nothing to
						// continue.
						if (SW_NON_0 == sw_data)
						{
							z_p.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
							ii_Ix_c = IxW;

							break;///for
						}

						da_work_section_p.section2_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i) + z_p.new_line_s();
						if (SW_BEGIN_END_8 == sw_data) z_p.at_da(da_etc_a, END_3).section2_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i) + z_p.new_line_s();

						ii_Ix_c = IxP;

						continue;
					}
				}

				// IxC tries condition prefixes: the first that applies sends a true result to IxD
				// and a false one to IxE. With none, the statement goes on to command dispatch or
				// is skipped.
				if (IxC >= ii_Ix_c)
				{
					// A "%name" prefix tests a switch from z_p.da_sw_a. ii_u_iw is where
					// index3sc_i finds PM_S from the cursor; no match, or a match at the cursor
					// (an empty name), is an error.
					if (z_p.prog_left_b("%"))
					{
						ii_u_iw = z_p.index3sc_i(z_p.prog_s_n.s, PM_S, z_p.prog_n.i);
						if (z_p.e3i_b(ii_u_iw, -1, z_p.prog_n.i))
						{
							ii_Ix_c = IxW;

							break;///for
						}

						work_s = z_p.substring3_s(z_p.prog_s_n.s, z_p.prog_n.i, ii_u_iw - z_p.prog_n.i);
						// A missing switch, or any value other than "-", counts as "+". The
						// condition is true when the character at ii_u_iw equals the first
						// character of that value, and the cursor moves past it.
						if (z_mt_p.get_name_b(z_p.da_sw_a, work_s))
						{
							work_s = z_mt_p.get_name_data_n.data_s;
							if (!z_p.e2s_b(work_s, "-")) work_s = "+";
						}
						else
						{
							work_s = "+";
						}

						z_p.prog_n.i = ii_u_iw + 1;
						if (z_p.at_s_c(z_p.prog_s_n.s, ii_u_iw) == z_p.at_s_c(work_s, 0))
						{
							ii_Ix_c = IxD;
						}
						else
						{
							ii_Ix_c = IxE;
						}
					}
					else
					{
						// A run of leading digits tests the REPEAT counter. The digit count and
						// the counter formatted by to2_i_s go to sw_check_b, whose 2 routes to IxD
						// and 1 to IxE; any other result leaves the statement to the next tests.
						ii_u_iw = z_p.prog_n.i;
						while (z_p.length(z_p.prog_s_n.s) > ii_u_iw && '0' <= z_p.at_s_c(z_p.prog_s_n.s, ii_u_iw) && '9' >= z_p.at_s_c(z_p.prog_s_n.s, ii_u_iw)) ii_u_iw++;

						if (ii_u_iw != z_p.prog_n.i)
						{
							if (2 == (ii_u_iw = sw_check_b(ii_u_iw - z_p.prog_n.i, z_p.to2_i_s(repeat_cnt, ii_u_iw - z_p.prog_n.i), "")))
							{
								ii_Ix_c = IxD;

								continue;
							}

							if (1 == ii_u_iw)
							{
								ii_Ix_c = IxE;

								continue;
							}
						}

						// A "$" followed by digits does the same with the REPEAT0 counter, or with
						// the REPEAT2 counter when REPEAT0 is idle.
						if (z_p.prog_left_b("$"))
						{
							ii_u_iw = z_p.prog_n.i;
							while (z_p.length(z_p.prog_s_n.s) > ii_u_iw && '0' <= z_p.at_s_c(z_p.prog_s_n.s, ii_u_iw) && '9' >= z_p.at_s_c(z_p.prog_s_n.s, ii_u_iw)) ii_u_iw++;

							if (ii_u_iw != z_p.prog_n.i)
							{
								if (0 != repeat0_cnt)
								{
									if (2 == (ii_u_iw = sw_check_b(ii_u_iw - z_p.prog_n.i, z_p.to2_i_s(repeat0_cnt, ii_u_iw - z_p.prog_n.i), "")))
									{
										ii_Ix_c = IxD;

										continue;
									}
								}
								else
								{
									if (2 == (ii_u_iw = sw_check_b(ii_u_iw - z_p.prog_n.i, z_p.to2_i_s(repeat2_cnt, ii_u_iw - z_p.prog_n.i), "")))
									{
										ii_Ix_c = IxD;

										continue;
									}
								}

								if (1 == ii_u_iw)
								{
									ii_Ix_c = IxE;

									continue;
								}
							}
						}

						// The remaining prefixes are tried in this fixed order through sw_check_b
						// kinds 1 to 6, 10 and 11. They are compared against the OS and DB
						// characters, the language, program_s, the test mode and "MENU_" plus the
						// menu kind. The first kind that answers 2 or 1 decides.
						if (2 == (ii_u_iw = sw_check_b(1, z_p.to_c_s(z_p.os_c), z_p.to_c_s(z_p.db_c))))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(2, z_p.lang_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(3, program_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(4, z_p.test_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(5, program_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(6, program_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(10, "MENU_" + z_p.menu_kind_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (2 == (ii_u_iw = sw_check_b(11, "MENU_" + z_p.menu_kind_s, "")))
						{
							ii_Ix_c = IxD;
						}
						else if (1 == ii_u_iw)
						{
							ii_Ix_c = IxE;
						}
						else if (1 != sw_comment
						 && 1 != sw_comment2
						 && 1 != or_sw)
						{
							ii_Ix_c = IxF;
						}
						else
						{
							ii_Ix_c = IxP;
						}
					}
				}
				else
				{
					// IxD handles a true condition. A following "|" sets or_sw to 2, so the rest
					// of the OR group cannot make the statement fail; otherwise the group ends.
					// Spaces are skipped and parsing resumes at IxB.
					if (IxD >= ii_Ix_c)
					{
						if (z_p.prog_left_b("|"))
						{
							or_sw = 2;
						}
						else
						{
							or_sw = 0;
						}

						while (z_p.prog_n.i < z_p.length(z_p.prog_s_n.s))
						{
							if (' ' != z_p.at_s_c(z_p.prog_s_n.s, z_p.prog_n.i)) break;

							z_p.prog_n.i++;
						}

						ii_Ix_c = IxB;
					}
					else
					{
						// IxE handles a false condition. A following "|" tries the next
						// alternative and sets or_sw to 1 unless an earlier one was true; with no
						// "|", the statement survives only if or_sw is 2. Example "A|B X=1": A
						// false sets or_sw to 1, then B false skips the line, while B true clears
						// or_sw and X=1 runs.
						if (IxE >= ii_Ix_c)
						{
							if (z_p.prog_left_b("|"))
							{
								if (0 == or_sw) or_sw = 1;

								while (z_p.prog_n.i < z_p.length(z_p.prog_s_n.s))
								{
									if (' ' != z_p.at_s_c(z_p.prog_s_n.s, z_p.prog_n.i)) break;

									z_p.prog_n.i++;
								}

								ii_Ix_c = IxB;
							}
							else
							{
								if (2 == or_sw)
								{
									or_sw = 0;
									ii_Ix_c = IxB;

									continue;
								}

								ii_Ix_c = IxP;
							}
						}
						else
						{
							// IxF dispatches a command. Each branch either consumes the statement
							// and goes to IxP, starts an item definition at IxH, or breaks with an
							// error.
							if (IxF >= ii_Ix_c)
							{
								// Section keywords are recognised only in MENU main programs after
								// PROGRAM=. Because prog_left_b matches prefixes, STOP_BEFORE is
								// tested before STOP and BEGIN_END before BEGIN; a bare STOP opens
								// the STOP_AFTER section.
								if (z_p.e2s_b(z_p.main_program_s, "MENU")
								 && !z_p.e2s_b(program_s, ""))
								{
									if (z_p.prog_left_b("START"))
									{
										// START is the one section kept in da_data_a; MESSAGE= is
										// the only line command that accepts it as a target.
										sw_data = SW_START_5;
										da_work_data_p = da_work_section_p = z_p.at_da(da_data_a, START_0);
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.prog_left_b("STOP_BEFORE"))
									{
										sw_data = SW_ETC_9;
										da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, STOP_BEFORE_1);
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.prog_left_b("STOP_AFTER")
									 || z_p.prog_left_b("STOP"))
									{
										sw_data = SW_ETC_9;
										da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, STOP_AFTER_2);
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.prog_left_b("BEGIN_END"))
									{
										sw_data = SW_BEGIN_END_8;
										da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, BEGIN_0);
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.prog_left_b("BEGIN"))
									{
										sw_data = SW_ETC_9;
										da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, BEGIN_0);
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.prog_left_b("END"))
									{
										sw_data = SW_ETC_9;
										da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, END_3);
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.prog_left_b("COLOR"))
									{
										sw_data = SW_ETC_9;
										da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, COLOR_5);
										ii_Ix_c = IxP;

										continue;
									}
								}

								// The command is the word before "="; text without "=" goes to the
								// bad-command check at IxG once a program is selected.
								ii_up_b = z_p.prog_word_b(w_s_n, "=");
								cmd_s = w_s_n.s;
								if (!ii_up_b)
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									ii_Ix_c = IxG;

									continue;
								}

								cmd_s = z_p.upper_s(cmd_s);
								// JOIN_KEY= lines are accepted only after a join command other
								// than COMMA. Keys accumulate over lines and may not outnumber the
								// key columns found for the index on that join.
								if (z_p.e2s_b(cmd_s, "JOIN_KEY"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.e3s_b(join_cmd_s, "", "COMMA"))
									{
										z_p.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
										ii_Ix_c = IxW;

										break;///for
									}

									join_key_s += z_p.trim_s(z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i));
									sx = z_p.split_sx(join_key_s, ',');
									if (z_p.count_sx_i(sx) > z_p.count_s_i(s_join_key_my_a))
									{
										z_p.err_s = "over (index) (" + z_p.to_i_s(z_p.count_sx_i(sx)) + ">" + z_p.to_i_s(z_p.count_s_i(s_join_key_my_a)) + ")";
										ii_Ix_c = IxW;

										break;///for
									}

									ii_Ix_c = IxP;

									continue;
								}

								// JOIN_ON= and JOIN_WHERE= lines are joined with newlines into one
								// condition for the open join.
								if (z_p.e3s_b(cmd_s, "JOIN_ON", "JOIN_WHERE"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.e3s_b(join_cmd_s, "", "COMMA"))
									{
										z_p.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
										ii_Ix_c = IxW;

										break;///for
									}

									join_on_s += (z_p.e2s_b(join_on_s, "") ? "" : z_p.new_line_s()) + z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_Ix_c = IxP;

									continue;
								}

								// Any other command closes the open join through s_join_after_v,
								// so JOIN_KEY=, JOIN_ON= and JOIN_WHERE= must directly follow
								// their join command.
								if (!z_p.e2s_b(join_cmd_s, ""))
								{
									s_join_after_v();
								}

								// IxF is kept as the default, so a command that matches no branch
								// below reaches the bad-command check at IxG.
								ii_Ix_c = IxF;

								// COPY= splices a named block into the statement stream and jumps
								// to its start. The block's start and end come from s_name_a; for
								// an "@" name they come from a cached or freshly fetched set of
								// statements.
								if (z_p.e2s_b(cmd_s, "COPY"))
								{
									if (!data_set_b(w_name_copy_s_n, 2))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									if (z_p.e2s_b(w_name_copy_s_n.s, ""))
									{
										z_p.err_s = "COPY is null";
										ii_Ix_c = IxW;

										break;///for
									}

									if (-1 == (ii_u_iw = z_p.index2as_i(s_name_a, w_name_copy_s_n.s)))
									{
										if (z_p.starts_with_b(w_name_copy_s_n.s, "@"))
										{
											if (-1 == (ii_u_iw = z_p.index2as_i(z_p.s_copy_etc_name_a, w_name_copy_s_n.s)))
											{
												// The query returns three columns per row (a fixed
												// '9', five characters of SYSTEM_KEY2 from position
												// 26, and SYSTEM_ETC), matching the id, sequence and
												// text layout, so the rows can be appended as
												// statements. The name after "@" must equal the
												// trimmed first 25 characters of SYSTEM_KEY2; quotes
												// in it are doubled, and only rows with a blank
												// Z_CANCEL count.
												if (0 != z_mt_p.sql_n.sql_dbo_zzzz1("SELECT '9'," + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "26" + z_mt_p.db_n.for_s + "5),SYSTEM_ETC FROM "
												 + z_mt_p.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND "
												 + ('F' == z_p.db_c ? "" : "R") + "TRIM(" + z_mt_p.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_p.db_n.from_s + "1" + z_mt_p.db_n.for_s + "25))='"
												 + z_p.replace_s_s(z_p.substring2_s(w_name_copy_s_n.s, 1), "'", "''") + "' AND Z_CANCEL=' ' ORDER BY 2"))
												{
													z_p.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_p.substring2_s(w_name_copy_s_n.s, 1) + ")";
													ii_Ix_c = IxW;

													break;///for
												}

												if (0 == z_p.count_s_i(z_mt_p.sql_n.s_sql_a))
												{
													z_p.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_p.substring2_s(w_name_copy_s_n.s, 1) + ")";
													ii_Ix_c = IxW;

													break;///for
												}

												// The fetched rows are appended to s_program_a, and
												// their start and end indexes are cached under the
												// "@" name, so a later COPY of the same name reuses
												// them without another query.
												z_p.add_s(z_p.s_copy_etc_name_a, w_name_copy_s_n.s);
												z_p.add_i(z_p.i_copy_etc_start_a, z_p.count_s_i(z_p.s_program_a));
												for (ii_u_iw = 0; ii_u_iw < z_p.count_s_i(z_mt_p.sql_n.s_sql_a); ii_u_iw++) z_p.add_s(z_p.s_program_a, z_p.at_s(z_mt_p.sql_n.s_sql_a, ii_u_iw));

												z_p.clear_s_v(z_mt_p.sql_n.s_sql_a);
												z_p.add_i(z_p.i_copy_etc_end_a, z_p.count_s_i(z_p.s_program_a));
												ii_u_iw = z_p.count_i_i(z_p.i_copy_etc_end_a) - 1;
											}

											// The block is then registered like a NAME= block;
											// ii_u_iw becomes its index in the name lists.
											z_p.add_s(s_name_a, z_p.at_s(z_p.s_copy_etc_name_a, ii_u_iw));
											z_p.add_i(i_name_start_a, z_p.at_i(z_p.i_copy_etc_start_a, ii_u_iw));
											z_p.add_i(i_name_end_a, z_p.at_i(z_p.i_copy_etc_end_a, ii_u_iw));
											ii_u_iw = z_p.count_i_i(i_name_end_a) - 1;
										}
										else
										{
											z_p.err_s = "not found (NAME? =" + w_name_copy_s_n.s + ")";
											ii_Ix_c = IxW;

											break;///for
										}
									}

									// A block with no statements is skipped.
									if (z_p.at_i(i_name_end_a, ii_u_iw) <= z_p.at_i(i_name_start_a, ii_u_iw))
									{
										ii_Ix_c = IxP;

										continue;
									}

									// The statement after COPY= is pushed as the return point and
									// the block end as its limit; IxQ pops both when program_cnt
									// reaches the limit, so COPY blocks can nest. Jumping to IxA
									// rather than IxP keeps the +3 from skipping the block's first
									// statement.
									z_p.add_i(i_copy_save_a, program_cnt + 3);
									z_p.add_i(i_copy_end_a, z_p.at_i(i_name_end_a, ii_u_iw));
									program_cnt = z_p.at_i(i_name_start_a, ii_u_iw);
									ii_Ix_c = IxA;

									continue;
								}

								if (z_p.e2s_b(cmd_s, "DICTIONARY"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if (!data_set_b(w_s_n))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									// Dictionary definitions are loaded into da_table_a; any
									// non-zero result from set_dictionary_da_i is an error.
									if (0 != z_mt_p.sql_n.set_dictionary_da_i(da_table_a, w_s_n.s, z_p.inp_out_s, job_permission_s))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									ii_Ix_c = IxP;

									continue;
								}

								// FORM=, FORM0= and FORM1= add one form line each to s_form_a.
								// FORM0= also marks the current line count as the start of the
								// repeating part, the first time only.
								if (z_p.e4s_b(cmd_s, "FORM0", "FORM", "FORM1"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if (z_p.e2s_b(cmd_s, "FORM0"))
									{
										if ('T' == z_mt_p.program_c)
										{
											z_p.err_s = "not use (time-job)";
											ii_Ix_c = IxW;

											break;///for
										}

										if (-1 == form_occurs_start) form_occurs_start = z_p.count_s_i(s_form_a);
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									z_p.add_s(s_form_a, z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i));
									// sw_form lets exactly one FORM2= follow to extend this same
									// line.
									sw_form = 1;
									ii_Ix_c = IxP;

									continue;
								}

								// FORM2= appends its text to the last form line and clears
								// sw_form, so a second FORM2= in a row is an error.
								if (z_p.e2s_b(cmd_s, "FORM2"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (1 != sw_form)
									{
										z_p.err_s = "not after (FORM0=,FORM1=)";
										ii_Ix_c = IxW;

										break;///for
									}

									z_p.set_s_v(s_form_a, z_p.count_s_i(s_form_a) - 1, z_p.at_s(s_form_a, z_p.count_s_i(s_form_a) - 1) + z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i));
									sw_form = 0;
									ii_Ix_c = IxP;

									continue;
								}

								// LINE= sets line_default, which later caps the number of records
								// the list layout shows.
								if (z_p.e2s_b(cmd_s, "LINE"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!data_set_b(w_s_n, 2))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									line_default = z_p.to_int_check(w_s_n.s, '0', 0, 1);
									if (!z_p.return_b)
									{
										ii_Ix_c = IxW;

										break;///for
									}

									ii_Ix_c = IxP;

									continue;
								}

								// NAME= ends the open NAME2 block and the open NAME block,
								// registering each as the statement range from its start up to,
								// but not including, this statement. It then opens a new block at
								// the next statement. Example: NAME=A at index 30 opens at 33;
								// NAME=B at 60 stores A as 33 to 60 and opens B at 63. An empty
								// NAME= only closes.
								if (z_p.e2s_b(cmd_s, "NAME"))
								{
									if (0 != name2_start)
									{
										// An equal start and program_cnt means the block holds no
										// statement.
										if (name2_start == program_cnt)
										{
											z_p.err_s = "program is null(NAME2=" + w_name2_name_n.s + ")";
											ii_Ix_c = IxW;

											break;///for
										}

										z_p.add_s(s_name_a, w_name2_name_n.s);
										z_p.add_i(i_name_start_a, name2_start);
										z_p.add_i(i_name_end_a, program_cnt);
										name2_start = 0;
									}

									if (0 != name_start)
									{
										if (name_start == program_cnt)
										{
											z_p.err_s = "program is null(NAME=" + w_name_name_n.s + ")";
											ii_Ix_c = IxW;

											break;///for
										}

										z_p.add_s(s_name_a, w_name_name_n.s);
										z_p.add_i(i_name_start_a, name_start);
										z_p.add_i(i_name_end_a, program_cnt);
										name_start = 0;
									}

									if (!data_set_b(w_name_name_n, 1))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									// Block names must be unique across NAME=, NAME2= and fetched
									// COPY names.
									if (-1 != z_p.index2as_i(s_name_a, w_name_name_n.s))
									{
										z_p.err_s = "same (NAME) (NAME?=" + w_name_name_n.s + ")";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_p.e2s_b(w_name_name_n.s, "")) name_start = program_cnt + 3;

									ii_Ix_c = IxP;

									continue;
								}

								// NAME2= blocks may sit inside a NAME block, since only the open
								// NAME2 is closed here; they are ignored while a COPY is running.
								if (z_p.e2s_b(cmd_s, "NAME2"))
								{
									if (0 < z_p.count_i_i(i_copy_save_a))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if (0 != name2_start)
									{
										if (name2_start == program_cnt)
										{
											z_p.err_s = "program is null(NAME2=" + w_name2_name_n.s + ")";
											ii_Ix_c = IxW;

											break;///for
										}

										z_p.add_s(s_name_a, w_name2_name_n.s);
										z_p.add_i(i_name_start_a, name2_start);
										z_p.add_i(i_name_end_a, program_cnt);
										name2_start = 0;
									}

									if (!data_set_b(w_name2_name_n, 1))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									// A new NAME2 name must not be registered yet and must differ
									// from the open NAME name.
									if (-1 == z_p.index2as_i(s_name_a, w_name2_name_n.s)
									 && (z_p.e2s_b(w_name2_name_n.s, "")
									 ||  !z_p.e2s_b(w_name_name_n.s, w_name2_name_n.s)))
									{
										if (!z_p.e2s_b(w_name2_name_n.s, "")) name2_start = program_cnt + 3;
									}
									else
									{
										z_p.err_s = "find (same name) (NAME?=" + w_name2_name_n.s + ")";
										ii_Ix_c = IxW;

										break;///for
									}

									ii_Ix_c = IxP;

									continue;
								}

								if (z_p.e2s_b(cmd_s, "JOB_PART"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									// JOB_PART= is rejected in menu files and time jobs, and must
									// pass check_part_b.
									if ('M' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (i?_menu.txt)";
										ii_Ix_c = IxW;

										break;///for
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!data_set_b(w_s_n, 2))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_mt_p.check_part_b(w_s_n.s, cmd_s + "="))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									job_part_s = w_s_n.s;
									ii_Ix_c = IxP;

									continue;
								}

								// PERMISSION= and JOB_PERMISSION= replace all three permission
								// strings together once check_permission_b accepts the value.
								if (z_p.e3s_b(cmd_s, "PERMISSION", "JOB_PERMISSION"))
								{
									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									if ('M' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (i?_menu.txt)";
										ii_Ix_c = IxW;

										break;///for
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!data_set_b(w_s_n, 2))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_mt_p.check_permission_b(w_s_n.s, cmd_s + "="))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									sql_permission_s = job_permission_s = job_permission_default_s = w_s_n.s;
									ii_Ix_c = IxP;

									continue;
								}

								// FROM= sets the base table from "alias, table" and must come
								// before any TABLE= or join command, which fill s_keep_alias_a;
								// with fewer than two fields it does nothing.
								if (z_p.e2s_b(cmd_s, "FROM"))
								{
									if ('M' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (i?_menu.txt)";
										ii_Ix_c = IxW;

										break;///for
									}

									if ('J' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (MENU)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (0 < z_p.count_s_i(s_keep_alias_a))
									{
										z_p.err_s = "only one (FROM)";
										ii_Ix_c = IxW;

										break;///for
									}

									sx = z_p.split_sx(z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i), ',');
									if (1 < z_p.count_sx_i(sx))
									{
										table_alias_s = z_mt_p.alias_s(z_p.trim_s(sx[0]));
										table_s = z_p.trim_s(sx[1]);

										if (!set_table_b())
										{
											ii_Ix_c = IxW;

											break;///for
										}
									}

									ii_Ix_c = IxP;

									continue;
								}

								// PROGRAM= sections are counted in program_no, and only the one
								// whose number equals the program list size is parsed. An earlier
								// one is skipped, and a later one ends parsing with
								// sw_program_next set. With two programs listed, the first
								// PROGRAM= is skipped, the second is parsed and a third stops the
								// loop.
								if (z_p.e2s_b(cmd_s, "PROGRAM"))
								{
									if ('M' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (i?_menu.txt)";
										ii_Ix_c = IxW;

										break;///for
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (program_no == z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
									{
										sw_program_next = 1;
										ii_Ix_c = IxU;

										continue;
									}

									program_no++;
									if (program_no < z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
									{
										ii_Ix_c = IxP;

										continue;
									}

									// Each parsed section starts from the menu permission and
									// part.
									sql_permission_s = job_permission_s = job_permission_default_s = z_p.menu_permission_s;
									job_part_s = z_p.part_s;

									// The first field is the program kind; it defaults to the menu
									// kind and must be OUTPUT, INPUT or NOT. Optional second and
									// third fields give the base table alias and name.
									sx = z_p.split_sx(z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i), ',');
									program_s = z_p.upper_s(z_p.trim_s(sx[0]));
									if (z_p.e2s_b(program_s, "")) program_s = z_p.menu_kind_s;
									if (!z_p.e4s_b(program_s, "OUTPUT", "INPUT", "NOT"))
									{
										z_p.err_s = z_p.e_err_s;
										ii_Ix_c = IxW;

										break;///for
									}

									// INPUT programs also draw data item 0.
									if (z_p.e2s_b(program_s, "INPUT")) data_start = 0;
									sw_data = SW_ETC_9;
									da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, BEGIN_0);
									sel_s = z_p.inp_out_s;
									// OUTPUT gets Z_CANCEL_SELECT "-" and Z_CANCEL_WHERE "+", the
									// other kinds the opposite, and every ZZZZZZ_SQL_ switch
									// starts at "+"; PLUS= and MINUS= can change them later.
									z_mt_p.set_name_data_b(z_p.da_sw_a, "Z_CANCEL_SELECT", z_p.e2s_b(program_s, "OUTPUT") ? "-" : "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "Z_CANCEL_WHERE", z_p.e2s_b(program_s, "OUTPUT") ? "+" : "-");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_SELECT", "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_FROM", "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_LEFT", "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_WHERE", "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_GROUP", "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_HAVING", "+");
									z_mt_p.set_name_data_b(z_p.da_sw_a, "ZZZZZZ_SQL_ORDER", "+");

									if (2 < z_p.count_sx_i(sx))
									{
										table_alias_s = z_mt_p.alias_s(z_p.trim_s(sx[1]));
										table_s = z_p.trim_s(sx[2]);

										if (!set_table_b())
										{
											ii_Ix_c = IxW;

											break;///for
										}
									}

									ii_Ix_c = IxP;

									continue;
								}

								// REPEAT= also ends the loop before it. An unfinished REPEAT2 or
								// REPEAT loop jumps back for another pass; only when both are done
								// does the statement open a new REPEAT loop at the next statement.
								// With repeat_set_cnt 1 and repeat_set_max 3, the body runs with
								// repeat_cnt 1, 2 and 3, and on the third arrival the loop is
								// reset and the statement's own values are read.
								if (z_p.e2s_b(cmd_s, "REPEAT"))
								{
									if (repeat2_cnt < repeat2_max)
									{
										ii_Ix_c = IxT;

										continue;
									}

									repeat2_cnt = repeat2_max = 0;
									repeat2_start = 0;

									if (repeat_cnt < repeat_max)
									{
										ii_Ix_c = IxR;

										continue;
									}

									repeat_cnt = repeat_max = 0;
									repeat_start = 0;

									if (!repeat_set_b())
									{
										ii_Ix_c = IxW;

										break;///for
									}

									// When repeat_set_b yields a count above its maximum, no loop
									// opens, so the statement only closes the previous one.
									if (repeat_set_cnt <= repeat_set_max)
									{
										repeat_max = repeat_set_max;
										repeat_cnt = repeat_set_cnt;
										repeat_start = program_cnt + 3;
									}

									ii_Ix_c = IxP;

									continue;
								}

								// REPEAT0 is the outermost level: it first finishes any REPEAT2
								// and REPEAT loops, then its own, before opening a new one.
								if (z_p.e2s_b(cmd_s, "REPEAT0"))
								{
									if (repeat2_cnt < repeat2_max)
									{
										ii_Ix_c = IxT;

										continue;
									}

									repeat2_cnt = repeat2_max = 0;
									repeat2_start = 0;

									if (repeat_cnt < repeat_max)
									{
										ii_Ix_c = IxR;

										continue;
									}

									repeat_cnt = repeat_max = 0;
									repeat_start = 0;

									if (repeat0_cnt < repeat0_max)
									{
										ii_Ix_c = IxS;

										continue;
									}

									repeat0_cnt = repeat0_max = 0;
									repeat0_start = 0;

									if (!repeat_set_b())
									{
										ii_Ix_c = IxW;

										break;///for
									}

									if (repeat_set_cnt <= repeat_set_max)
									{
										repeat0_max = repeat_set_max;
										repeat0_cnt = repeat_set_cnt;
										repeat0_start = program_cnt + 3;
									}

									ii_Ix_c = IxP;

									continue;
								}

								// REPEAT2 is the innermost level and closes only itself. Loops
								// still open at the end of the script are completed by the IxU
								// block.
								if (z_p.e2s_b(cmd_s, "REPEAT2"))
								{
									if (repeat2_cnt < repeat2_max)
									{
										ii_Ix_c = IxT;

										continue;
									}

									repeat2_cnt = repeat2_max = 0;
									repeat2_start = 0;

									if (!repeat_set_b())
									{
										ii_Ix_c = IxW;

										break;///for
									}

									if (repeat_set_cnt <= repeat_set_max)
									{
										repeat2_max = repeat_set_max;
										repeat2_cnt = repeat_set_cnt;
										repeat2_start = program_cnt + 3;
									}

									ii_Ix_c = IxP;

									continue;
								}

								// TABLE= and the join commands add a table given as "alias,
								// table[, other alias[, index]]". Every alias must be unique, and
								// the table is loaded into da_table_a under "&alias". A join also
								// records the alias it joins to and the key columns.
								if (z_p.e10s_b(cmd_s, "FULL", "FULL2", "LEFT", "LEFT2", "RIGHT", "RIGHT2", "INNER2", "INNER", "COMMA")
								 || z_p.e2s_b(cmd_s, "TABLE"))
								{
									if (!z_p.e2s_b(cmd_s, "TABLE"))
									{
										if (z_p.e2s_b(program_s, ""))
										{
											ii_Ix_c = IxP;

											continue;
										}

										// join_cmd_s marks the open join that the next other
										// command passes to s_join_after_v. A join needs a base
										// table alias from PROGRAM= or FROM=.
										join_cmd_s = cmd_s;
										if (z_p.e2s_b(table_alias_s, ""))
										{
											z_p.err_s = "not after(PROGRAM=...TABLE)";
											ii_Ix_c = IxW;

											break;///for
										}
									}

									if (z_p.e2s_b(program_s, ""))
									{
										ii_Ix_c = IxP;

										continue;
									}

									sx = z_p.split_sx(z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i), ',');
									if (2 > z_p.count_sx_i(sx))
									{
										z_p.err_s = "not found (,)";
										ii_Ix_c = IxW;

										break;///for
									}

									w_s_n.s = z_mt_p.alias_s(z_p.trim_s(sx[0]));
									for (ii_u_iw = 0; ii_u_iw < z_p.count_s_i(s_keep_alias_a); ii_u_iw++)
									{
										if (z_p.e2s_b(w_s_n.s, z_p.at_s(s_keep_alias_a, ii_u_iw)))
										{
											z_p.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
											ii_Ix_c = IxW;

											// This break only leaves the alias scan; the check
											// after it breaks the main loop.
											break;
										}
									}

									if (IxW <= ii_Ix_c) break;///for

									z_p.add_s(s_keep_alias_a, w_s_n.s);
									z_p.add_s(s_keep_table_a, z_p.trim_s(sx[1]));
									if (0 != z_mt_p.sql_n.set_table_da_i(da_table_a, "&" + w_s_n.s, z_mt_p.edit_s(z_p.trim_s(sx[1])), z_p.inp_out_s, 0))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_p.e2s_b(join_cmd_s, ""))
									{
										for (ii_u_iw = 0; ii_u_iw < z_p.count_s_i(s_join_alias_my_a); ii_u_iw++)
										{
											if (z_p.e2s_b(w_s_n.s, z_p.at_s(s_join_alias_my_a, ii_u_iw)))
											{
												z_p.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
												ii_Ix_c = IxW;

												break;
											}
										}

										if (IxW <= ii_Ix_c) break;///for

										z_p.add_s(s_join_alias_my_a, w_s_n.s);
										join_table_s = z_p.trim_s(sx[1]);
										// An empty or missing other alias joins to the first alias
										// in s_join_alias_my_a; a named one must already be in
										// that list.
										w_s_n.s = 2 < z_p.count_sx_i(sx) ? z_mt_p.alias_s(z_p.trim_s(sx[2])) : "";
										if (z_p.e2s_b(w_s_n.s, ""))
										{
											w_s_n.s = z_p.at_s(s_join_alias_my_a, 0);
										}
										else
										{
											for (ii_u_iw = 0; ii_u_iw < z_p.count_s_i(s_join_alias_my_a) && !z_p.e2s_b(w_s_n.s, z_p.at_s(s_join_alias_my_a, ii_u_iw)); ii_u_iw++) ;
											if (ii_u_iw == z_p.count_s_i(s_join_alias_my_a))
											{
												z_p.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
												ii_Ix_c = IxW;

												break;///for
											}
										}
										z_p.add_s(s_join_alias_other_a, w_s_n.s);

										// The index field defaults to "0", and "*" or a COMMA join
										// takes no key columns. Otherwise it must be a whole
										// number up to 9. Each triple in s_index_a whose first
										// entry equals it adds its third entry as a key column on
										// both sides.
										w_s_n.s = 3 < z_p.count_sx_i(sx) ? z_p.trim_s(sx[3]) : "0";
										if (!z_p.e2s_b(w_s_n.s, "*")
										 && !z_p.e2s_b(join_cmd_s, "COMMA"))
										{
											if (z_p.e2s_b(w_s_n.s, "")) w_s_n.s = "0";

											ii_u_iw = z_p.to_int_check(w_s_n.s, '+', 0, 0);
											if (!z_p.return_b)
											{
												z_p.err_s = "bad (index not plus) index2c_i(" + w_s_n.s + ")";
												ii_Ix_c = IxW;

												break;///for
											}

											if (ii_u_iw > 9)
											{
												z_p.err_s = "over (index) (" + w_s_n.s + ">9)";
												ii_Ix_c = IxW;

												break;///for
											}

											for (ii_u_iw = 0; ii_u_iw < z_p.count_s_i(z_mt_p.sql_n.s_index_a); ii_u_iw += 3)
											{
												if (z_p.e2s_b(w_s_n.s, z_p.at_s(z_mt_p.sql_n.s_index_a, ii_u_iw)))
												{
													z_p.add_s(s_join_key_my_a, z_p.at_s(z_mt_p.sql_n.s_index_a, ii_u_iw + 2));
													z_p.add_s(s_join_key_othor_a, z_p.at_s(z_mt_p.sql_n.s_index_a, ii_u_iw + 2));
												}
											}

											if (0 == z_p.count_s_i(s_join_key_my_a))
											{
												z_p.err_s = "not found (index) (" + w_s_n.s + ")";
												ii_Ix_c = IxW;

												break;///for
											}
										}
									}

									ii_Ix_c = IxP;

									continue;
								}

								// MINUS= and PLUS= take "%name" and set that switch to "-" or "+"
								// for later "%" conditions; a value shorter than two characters or
								// without a leading "%" fails.
								if (z_p.e2s_b(cmd_s, "MINUS"))
								{
									if (!data_set_b(w_s_n, 2))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									w_s_n.s = z_mt_p.space_cut_s(w_s_n.s);
									if (2 > z_p.length(w_s_n.s)
									 || '%' != z_p.at_s_c(w_s_n.s, 0))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									z_mt_p.set_name_data_b(z_p.da_sw_a, z_p.substring2_s(w_s_n.s, 1), "-");
									ii_Ix_c = IxP;

									continue;
								}

								if (z_p.e2s_b(cmd_s, "PLUS"))
								{
									if (!data_set_b(w_s_n, 2))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									w_s_n.s = z_mt_p.space_cut_s(w_s_n.s);
									if (2 > z_p.length(w_s_n.s)
									 || '%' != z_p.at_s_c(w_s_n.s, 0))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									z_mt_p.set_name_data_b(z_p.da_sw_a, z_p.substring2_s(w_s_n.s, 1), "+");
									ii_Ix_c = IxP;

									continue;
								}

								// The commands below need a program kind; before PROGRAM= they are
								// skipped.
								if (z_p.e2s_b(program_s, ""))
								{
									ii_Ix_c = IxP;

									continue;
								}

								// WORK= defines a work item in da_work_a without changing the
								// current section, so section commands after it still reach the
								// previous DATA= or SET=. sw_data is restored when the item is
								// done.
								if (z_p.e2s_b(cmd_s, "WORK"))
								{
									sw_data_save = sw_data;

									sw_data = SW_WORK_3;
									da_work_data_p = z_p.add_da(da_work_a, new ii_data_l(z_p));
									ii_Ix_c = IxH;
								}
								else if (z_p.e3s_b(cmd_s, "CHECK", "CHECK1"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									// CHECK, CHECK2, CLICK, INPUT and TITLE each need an open
									// DATA=, SET= or WORK= section.
									if (!z_p.e4i_b(sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3))
									{
										z_p.err_s = "not after (DATA=,SET=)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (0 == check_sw)
									{
										check_sw = 1;
										da_work_section_p.check_s = "";
									}

									// OUTPUT programs keep checks only in SET sections. CHECK= and
									// CHECK2= exclude each other: adding to one clears the other.
									if (!z_p.e2s_b(program_s, "OUTPUT") || SW_SET_2 == sw_data)
									{
										da_work_section_p.check_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
										da_work_section_p.check2_s = "";
									}

									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "CHECK2"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_p.e4i_b(sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3))
									{
										z_p.err_s = "not after (DATA=,SET=)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (0 == check2_sw)
									{
										check2_sw = 1;
										da_work_section_p.check2_s = "";
									}

									if (!z_p.e2s_b(program_s, "OUTPUT") || SW_SET_2 == sw_data)
									{
										// CHECK2 lines join with a newline once the text starts
										// with "SELECT ", otherwise with a space, or with nothing
										// when the new part starts with ",". Example: "A=1" then
										// ",B=2" gives "A=1,B=2"; "SELECT X" then "FROM T" gives
										// two lines.
										da_work_section_p.check2_s += (z_p.starts_with_b(z_p.upper_s(da_work_section_p.check2_s), "SELECT ") ? z_p.new_line_s() : (!z_p.starts_with_b(z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i), ",") && !z_p.e2s_b(da_work_section_p.check2_s, "")) ? " " : "") + z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
										da_work_section_p.check_s = "";
									}

									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "CLICK"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_p.e4i_b(sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3))
									{
										z_p.err_s = "not after (DATA=,SET=)";
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_section_p.click_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "DATA"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									sw_data = SW_DATA_1;
									da_work_data_p = da_work_section_p = z_p.add_da(da_data_a, new ii_data_l(z_p));
									ii_Ix_c = IxH;
								}
								else if (z_p.e2s_b(cmd_s, "INPUT"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_p.e4i_b(sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3))
									{
										z_p.err_s = "not after (DATA=,SET=)";
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_section_p.input_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "SET"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									sw_data = SW_SET_2;
									da_work_data_p = da_work_section_p = z_p.add_da(da_set_a, new ii_data_l(z_p));
									ii_Ix_c = IxH;
								}
								else if (z_p.e2s_b(cmd_s, "SQL"))
								{
									if ('M' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (i?_menu.txt)";
										ii_Ix_c = IxW;

										break;///for
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									// SQL= lines accumulate in sql_s and make the SQL section the
									// target for "=" lines.
									sql_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i) + z_p.new_line_s();
									sw_data = SW_ETC_9;
									da_work_data_p = da_work_section_p = z_p.at_da(da_etc_a, SQL_4);
									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "SQL_SELECT"))
								{
									if ('M' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (i?_menu.txt)";
										ii_Ix_c = IxW;

										break;///for
									}

									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									sql_select_s += (z_p.e2s_b(sql_select_s, "") ? "" : z_p.new_line_s()) + z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "CONTROL"))
								{
									z_mt_p.edit_b(z_p.prog_s_n, z_p.prog_s_n.s);

									z_p.prog_word_b(w_s_n, "\t");

									sx = z_p.split_sx(z_p.upper_s(w_s_n.s), ',');
									for (ii_u_iw = 0; ii_u_iw < z_p.count_sx_i(sx); ii_u_iw++)
									{
										if (z_p.e2s_b(z_p.trim_s(sx[ii_u_iw]), "")) continue;

										if (-1 == (ii_ni_w = z_p.index2sx_i(CONTROL_SX, z_p.trim_s(sx[ii_u_iw]))))
										{
											z_p.err_s = "bad (control) (" + z_p.trim_s(sx[ii_u_iw]) + ")";
											ii_Ix_c = IxW;

											// Breaks only the flag loop; the check below ends the
											// main loop.
											break;
										}

										CONTROL_IX[ii_ni_w] = 1;
										if (z_p.e7i_b(ii_ni_w, C_SQL_DBO_16, C_SQL_D_17, C_SQL_OUT_18, C_SQL_O_19, C_SQL_LOGIN_20, C_SQL_TEST_21))
										{
											if (!z_mt_p.menu_check_b("CONTROL=" + z_p.trim_s(sx[ii_u_iw])))
											{
												ii_Ix_c = IxW;

												break;
											}

											if (z_p.e3i_b(ii_ni_w, C_SQL_DBO_16, C_SQL_D_17))
											{
												sel_s = "DBO";
											}
											else if (z_p.e3i_b(ii_ni_w, C_SQL_OUT_18, C_SQL_O_19))
											{
												sel_s = "OUT";
											}
											else if (ii_ni_w == C_SQL_LOGIN_20)
											{
												sel_s = "LOGIN";
											}
											else if (ii_ni_w == C_SQL_TEST_21)
											{
												sel_test_s = "TEST";
											}
										}
									}

									if (IxW <= ii_Ix_c) break;///for

									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "MESSAGE"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									// MESSAGE= also accepts the START section.
									if (!z_p.e5i_b(sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3, SW_START_5))
									{
										z_p.err_s = "not after (DATA=,SET=,START)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (0 == message_sw)
									{
										message_sw = 1;
										da_work_section_p.message_s = "";
									}

									da_work_section_p.message_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "TITLE"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (!z_p.e4i_b(sw_data, SW_DATA_1, SW_SET_2, SW_WORK_3))
									{
										z_p.err_s = "not after (DATA=,SET=)";
										ii_Ix_c = IxW;

										break;///for
									}

									if (0 == title_sw)
									{
										title_sw = 1;
										da_work_section_p.title_s = "";
									}

									da_work_section_p.title_s += z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_zz_l title_n = new ii_zz_l();
									title_n.s = da_work_section_p.title_s;
									// The whole accumulated title is passed through edit_b again
									// after each line.
									z_mt_p.edit_b(title_n, da_work_section_p.title_s);
									da_work_section_p.title_s = title_n.s;
									ii_Ix_c = IxP;
								}
								else if (z_p.e2s_b(cmd_s, "SELECT"))
								{
									if ('T' == z_mt_p.program_c)
									{
										z_p.err_s = "not use (time-job)";
										ii_Ix_c = IxW;

										break;///for
									}

									// SELECT= lines join with newlines and are allowed only in
									// DATA= and SET= sections.
									if (!z_p.e3i_b(sw_data, SW_DATA_1, SW_SET_2))
									{
										z_p.err_s = "not after (DATA=,SET=)";
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_section_p.select_s += (z_p.e2s_b(da_work_section_p.select_s, "") ? "" : z_p.new_line_s()) + z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									ii_Ix_c = IxP;
								}
							}

							// IxG: text without "=" or an unmatched command is an error unless
							// cmd_s is empty or at_s_i gives 0 for its first character.
							if (IxG >= ii_Ix_c)
							{
								if (!z_p.e2s_b(cmd_s, "")
								 && (0 >= z_p.length(cmd_s)
								 ||  0 != z_p.at_s_i(cmd_s, 0)))
								{
									z_p.err_s = "bad (command) (" + cmd_s + ")";
									ii_Ix_c = IxW;

									break;///for
								}

								ii_Ix_c = IxP;

								continue;
							}

							// IxH starts an item. An optional "{marks, alias, filler, color}"
							// comes first, then "name{length1[, length2[, type1[, type2]]]}", up
							// to six optional brace groups or a "{{...}}" block, and a trailing
							// title.
							if (IxH >= ii_Ix_c)
							{
								if (z_p.e2s_b(z_p.main_program_s, "MENU") && !z_p.e2s_b(cmd_s, "WORK"))
								{
									message_sw = 0;
									title_sw = 0;
									check2_sw = 0;
									check_sw = 0;
								}

								z_mt_p.edit_b(z_p.prog_s_n, z_p.prog_s_n.s);

								if (!z_p.prog_left_b("{"))
								{
									// With no leading group, sx is split from an empty string, so
									// the mark, alias, filler and color steps have nothing to set.
									sx = z_p.split_sx("", ',');
									ii_Ix_c = IxK;

									continue;
								}

								if (!z_p.prog_word_b(w_s_n, "}"))
								{
									ii_Ix_c = IxW;

									break;///for
								}

								if (!z_mt_p.edit_b(w_s_n, w_s_n.s))
								{
									ii_Ix_c = IxW;

									break;///for
								}

								sx = z_p.split_sx(w_s_n.s, ',');
							}

							// Each mark character fills one slot, once: K or * the key mark; O, N,
							// /, ! or # the display mark (O also sets color "L"); G mark4; a digit
							// 1 to 9 mark5. The comparison mark takes <, L, I, E, A, C or D alone,
							// ">" after nothing or "<", and "=" after nothing, "<" or ">", so
							// "<>", "<=" and ">=" build up. A repeated slot or any other character
							// is a bad mark.
							if (IxK >= ii_Ix_c)
							{
								w_s_n.s = z_p.replace_s_s(z_p.upper_s(z_p.trim_s(sx[0])), " ", "");
								if (!z_p.e2s_b(z_p.trim_s(sx[0]), ""))
								{
									for (ii_u_iw = 0; ii_u_iw < z_p.length(w_s_n.s); ii_u_iw++)
									{
										if (z_p.e3c_b(z_p.at_s_c(w_s_n.s, ii_u_iw), 'K', '*'))
										{
											if (' ' == da_work_data_p.mark1_c)
											{
												da_work_data_p.mark1_c = z_p.at_s_c(w_s_n.s, ii_u_iw);
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else if (z_p.e6c_b(z_p.at_s_c(w_s_n.s, ii_u_iw), 'O', 'N', '/', '!', '#'))
										{
											if (' ' == da_work_data_p.mark2_c)
											{
												da_work_data_p.mark2_c = z_p.at_s_c(w_s_n.s, ii_u_iw);
												if ('O' == z_p.at_s_c(w_s_n.s, ii_u_iw)) da_work_data_p.org_color_v("L");
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else if ('=' == z_p.at_s_c(w_s_n.s, ii_u_iw))
										{
											if (z_p.e4s_b(da_work_data_p.mark3_s, "", "<", ">"))
											{
												da_work_data_p.mark3_s += z_p.at_s_c(w_s_n.s, ii_u_iw);
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else if ('>' == z_p.at_s_c(w_s_n.s, ii_u_iw))
										{
											if (z_p.e3s_b(da_work_data_p.mark3_s, "", "<"))
											{
												da_work_data_p.mark3_s += z_p.at_s_c(w_s_n.s, ii_u_iw);
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else if (z_p.e8c_b(z_p.at_s_c(w_s_n.s, ii_u_iw), '<', 'L', 'I', 'E', 'A', 'C', 'D'))
										{
											if (z_p.e2s_b(da_work_data_p.mark3_s, ""))
											{
												da_work_data_p.mark3_s += z_p.at_s_c(w_s_n.s, ii_u_iw);
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else if ('G' == z_p.at_s_c(w_s_n.s, ii_u_iw))
										{
											if (z_p.e2s_b(da_work_data_p.mark4_s, ""))
											{
												da_work_data_p.mark4_s += z_p.at_s_c(w_s_n.s, ii_u_iw);
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else if ('1' <= z_p.at_s_c(w_s_n.s, ii_u_iw) && '9' >= z_p.at_s_c(w_s_n.s, ii_u_iw))
										{
											if (0 == da_work_data_p.mark5)
											{
												da_work_data_p.mark5 = z_p.to_int_c_i(z_p.at_s_c(w_s_n.s, ii_u_iw));
											}
											else
											{
												ii_Ix_c = IxAa;

												break;
											}
										}
										else
										{
											ii_Ix_c = IxAa;

											break;
										}
									}
								}

								if (IxW <= ii_Ix_c) break;///for

								// order_count keeps the index of the latest DATA item in a MENU
								// program that is a key without comparison C, or has comparison A
								// or D.
								if (z_p.e2s_b(z_p.main_program_s, "MENU")
								 && SW_DATA_1 == sw_data
								 && (('K' == da_work_data_p.mark1_c && !z_p.e2s_b(da_work_data_p.mark3_s, "C"))
								 ||  z_p.e3s_b(da_work_data_p.mark3_s, "A", "D")))
								{
									order_count = z_p.count_da_i(da_data_a) - 1;
								}

								if (1 < z_p.count_sx_i(sx)
								 && !z_p.e2s_b(z_p.trim_s(sx[1]), ""))
								{
									da_work_data_p.alias_s = z_p.trim_s(sx[1]);
								}

								if (2 < z_p.count_sx_i(sx)
								 && !z_p.e2s_b(z_p.trim_s(sx[2]), ""))
								{
									// The filler must be a number of at least 1, otherwise IxAb
									// reports it; the SET layout adds it to the gap after the
									// field.
									da_work_data_p.filler = z_p.to_int_check(z_p.trim_s(sx[2]), '+', 0, 1);
									if (!z_p.return_b)
									{
										ii_Ix_c = IxAb;

										break;///for
									}
								}

								if (3 < z_p.count_sx_i(sx)
								 && !z_p.e2s_b(z_p.trim_s(sx[3]), ""))
								{
									da_work_data_p.org_color_v(z_p.trim_s(sx[3]));
								}

								// The item name runs to the next "{", or to the end of the text if
								// there is none.
								if (!z_p.prog_word_b(w_s_n, "{"))
								{
									if (z_p.length(z_p.prog_s_n.s) > z_p.prog_n.i)
									{
										w_s_n.s = z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
										z_p.prog_n.i = z_p.length(z_p.prog_s_n.s);
									}
								}

								w_s_n.s = z_p.upper_s(w_s_n.s);
								// A name may not start with a digit or contain "-" anywhere; the
								// error gives the 1-based position, so "1AB" fails at [1].
								for (ii_Ix_y_v = 0, ii_ss_u = 0; ii_ss_u < z_p.length(w_s_n.s); ii_ss_u++)
								{
									if ((0 == ii_Ix_y_v && '0' <= z_p.at_s_c(w_s_n.s, ii_ss_u) && '9' >= z_p.at_s_c(w_s_n.s, ii_ss_u))
									 || '-' == z_p.at_s_c(w_s_n.s, ii_ss_u))
									{
										z_p.err_s = "bad (data name) [" + z_p.to_i_s(ii_ss_u + 1) + "]='" + z_p.to_c_s(z_p.at_s_c(w_s_n.s, ii_ss_u)) + "'";
										ii_Ix_c = IxW;

										break;
									}
									else
									{
										ii_Ix_y_v = 1;
									}
								}

								if (IxW <= ii_Ix_c) break;///for

								// Names starting with these reserved prefixes are refused.
								if (z_p.starts_with_b(w_s_n.s, "_")
								 || z_p.starts_with_b(w_s_n.s, "#")
								 || z_p.starts_with_b(w_s_n.s, "&")
								 || z_p.starts_with_b(w_s_n.s, "@")
								 || z_p.starts_with_b(w_s_n.s, "!")
								 || z_p.starts_with_b(w_s_n.s, "^"))
								{
									z_p.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
									ii_Ix_c = IxW;

									break;///for
								}

								// A "$name" item takes its value from set_old_data_data_b. It is
								// refused in DATA of a program kind other than NOT, and when the
								// lookup fails with more than one program listed. A found value is
								// also queued in the BEGIN section as "SET{name=$name};".
								if (z_p.starts_with_b(w_s_n.s, "$"))
								{
									w_s_n.s = z_p.trim_s(z_p.substring2_s(w_s_n.s, 1));
									if (!z_p.e2s_b(program_s, "NOT") && z_p.e2s_b(cmd_s, "DATA"))
									{
										ii_Ix_c = IxX;

										break;///for
									}

									ii_up_b = set_old_data_data_b(w_s_n.s);
									da_work_data_p.data_s = set_data_data_s;
									if (!ii_up_b)
									{
										if (1 < z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
										{
											ii_Ix_c = IxX;

											break;///for
										}
									}
									else
									{
										z_p.at_da(da_etc_a, BEGIN_0).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
									}
								}

								if (z_p.e2s_b(w_s_n.s, ""))
								{
									z_p.err_s = "data name is null";
									ii_Ix_c = IxW;

									break;///for
								}

								// Item names must be unique, as checked by find_name_b.
								if (find_name_b(w_s_n.s))
								{
									z_p.err_s = "same (data name) \"" + w_s_n.s + "\"";
									ii_Ix_c = IxW;

									break;///for
								}

								da_work_data_p.name_s = w_s_n.s;
								// The title defaults to the dotted name after its first "_":
								// "Z_CODE" gives "CODE", and a name without "_" keeps its whole
								// text because the -1 index plus one is 0.
								name_dot_s = z_p.dot_string_s(da_work_data_p.name_s);
								ii_u_iw = z_p.index2c_i(name_dot_s, '_');
								da_work_data_p.title_s = z_p.substring2_s(name_dot_s, ii_u_iw + 1);
								if (!z_p.prog_word_b(w_s_n, "}"))
								{
									ii_Ix_c = IxW;

									break;///for
								}

								if (!z_mt_p.edit_b(w_s_n, w_s_n.s))
								{
									ii_Ix_c = IxW;

									break;///for
								}

								sx = z_p.split_sx(w_s_n.s, ',');
								// Size fields starting with "$" are replaced by the value
								// get_data_b finds for them.
								for (ii_u_iw = 0; ii_u_iw < z_p.count_sx_i(sx); ii_u_iw++)
								{
									w_s_n.s = z_p.trim_s(sx[ii_u_iw]);
									if (!z_p.e2s_b(w_s_n.s, "")
									 && '$' == z_p.at_s_c(w_s_n.s, 0))
									{
										ii_zz_l data_n = new ii_zz_l();
										ii_zz_l dictionary_n = new ii_zz_l();
										ii_up_b = get_data_b(data_n, dictionary_n, w_s_n.s);
										sx[ii_u_iw] = data_n.s;
										if (!ii_up_b)
										{
											ii_Ix_c = IxW;

											break;
										}
									}
								}

								if (IxW <= ii_Ix_c) break;///for

								da_work_data_p.length1 = z_p.to_int_check(z_p.trim_s(sx[0]), '+', 0, 1);
								if (!z_p.return_b)
								{
									ii_Ix_c = IxW;

									break;///for
								}

								if (1 < z_p.count_sx_i(sx))
								{
									da_work_data_p.length2 = z_p.to_int_check(z_p.trim_s(sx[1]), '+', 0, 1);
									if (!z_p.return_b)
									{
										ii_Ix_c = IxW;

										break;///for
									}
								}

								if (2 < z_p.count_sx_i(sx))
								{
									// An empty type1 becomes " ". A type1 longer than one
									// character may not contain +, -, D, F, T or E.
									da_work_data_p.type1_s = z_p.e2s_b(z_p.trim_s(sx[2]), "") ? " " : z_p.trim_s(sx[2]);
									if (1 < z_p.length(da_work_data_p.type1_s))
									{
										if (-1 != z_p.index2c_i(da_work_data_p.type1_s, '+'))
										{
											ii_Ix_c = IxY;

											break;///for
										}

										if (-1 != z_p.index2c_i(da_work_data_p.type1_s, '-'))
										{
											ii_Ix_c = IxY;

											break;///for
										}

										if (-1 != z_p.index2c_i(da_work_data_p.type1_s, 'D'))
										{
											ii_Ix_c = IxY;

											break;///for
										}

										if (-1 != z_p.index2c_i(da_work_data_p.type1_s, 'F'))
										{
											ii_Ix_c = IxY;

											break;///for
										}

										if (-1 != z_p.index2c_i(da_work_data_p.type1_s, 'T'))
										{
											ii_Ix_c = IxY;

											break;///for
										}

										if (-1 != z_p.index2c_i(da_work_data_p.type1_s, 'E'))
										{
											ii_Ix_c = IxY;

											break;///for
										}
									}
								}

								if (3 < z_p.count_sx_i(sx))
								{
									w_s_n.s = z_p.upper_s(z_p.trim_s(sx[3]));
									if (!z_p.e2s_b(w_s_n.s, ""))
									{
										// For + and - types, type2 may be C, Z or E; for other
										// types it may be I, L, K, X, *, # or R. Anything else
										// goes to IxZ.
										if (z_p.e3s_b(da_work_data_p.type1_s, "+", "-"))
										{
											if (z_p.e4s_b(w_s_n.s, "C", "Z", "E"))
											{
												da_work_data_p.type2_c = z_p.at_s_c(w_s_n.s, 0);
											}
											else
											{
												ii_Ix_c = IxZ;

												break;///for
											}
										}
										else if (z_p.e8s_b(w_s_n.s, "I", "L", "K", "X", "*", "#", "R"))
										{
											da_work_data_p.type2_c = z_p.at_s_c(w_s_n.s, 0);
										}
										else
										{
											ii_Ix_c = IxZ;

											break;///for
										}
									}
								}

								if ('K' == da_work_data_p.mark1_c)
								{
									z_p.t_v(z_p.PR2, "da_work_data_p.name_s=" + da_work_data_p.name_s);//DEBUG
								}

								if ('K' == da_work_data_p.mark1_c)
								{
									// foreign_s keeps the name of the first key item.
									if (z_p.e2s_b(foreign_s, ""))
									{
										foreign_s = da_work_data_p.name_s;
									}
								}

								// length1 grows by the digit mark and length0, the display width,
								// starts from it. The width is capped at 80 unless the item is
								// hidden (N), then widened for numeric and date types. Example:
								// type1 "-", length1 7, length2 2 and blank type2 give 7 + 1 sign
								// + 1 point + (7-1-2)/3 = 1 separator = 10.
								da_work_data_p.length1 += da_work_data_p.mark5;
								da_work_data_p.length0 = da_work_data_p.length1;
								// A zero width skips the widening and goes straight to the
								// optional brace groups.
								if (0 == da_work_data_p.length0)
								{
									ii_Ix_c = IxL;

									continue;
								}

								if ('N' != da_work_data_p.mark2_c && 80 < da_work_data_p.length1)
								{
									da_work_data_p.length0 = 80;
								}

								c1_c = z_p.at_s_c(da_work_data_p.type1_s, 0);
								if (z_p.e3c_b(c1_c, '-', '+'))
								{
									if (z_p.e2c_b(c1_c, '-'))
									{
										da_work_data_p.length0 += 1;///C1 = '-'
									}

									if (0 < da_work_data_p.length2)
									{
										da_work_data_p.length0 += 1;///C2 > 0
									}

									if (!z_p.e3c_b(da_work_data_p.type2_c, 'C', 'E'))
									{
										da_work_data_p.length0 += (da_work_data_p.length1 - 1 - da_work_data_p.length2) / 3;///INT
									}

									// When length1 equals length2, one more column is added.
									if (da_work_data_p.length1 == da_work_data_p.length2)
									{
										da_work_data_p.length0 += 1;///C1 = . = C2
									}
								}
								else if (z_p.e2c_b(c1_c, 'D'))
								{
									// D widths of 8 or 9 become 10.
									if (7 < da_work_data_p.length0 && 10 > da_work_data_p.length0) da_work_data_p.length0 = 10;
								}
								else if (z_p.e3c_b(c1_c, 'E', 'T'))
								{
									// For E and T, widths 8 or 9 become 10, 12 or 13 become 16, 14
									// to 16 become 19, and 17 to 22 become 23.
									if (7 < da_work_data_p.length0 && 10 > da_work_data_p.length0) da_work_data_p.length0 = 10;

									if (11 < da_work_data_p.length0 && 14 > da_work_data_p.length0)
									{
										da_work_data_p.length0 = 16;
									}
									else if (13 < da_work_data_p.length0 && 17 > da_work_data_p.length0)
									{
										da_work_data_p.length0 = 19;
									}
									else if (16 < da_work_data_p.length0 && 23 > da_work_data_p.length0)
									{
										da_work_data_p.length0 = 23;
									}
								}
							}

							// IxL reads up to six optional "{...}" groups in fixed order into
							// check_s, check2_s, message_s, dictionary_check_s, dictionary_table_s
							// and dictionary_left_s. A "{{" at any point starts the section1 block
							// at IxM instead. The cursor is saved after the first "{" and restored
							// when a second one is absent.
							if (IxL >= ii_Ix_c)
							{
								if (z_p.prog_left_b("{"))
								{
									ii_ac1_u = z_p.prog_n.i;
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}

									z_p.prog_n.i = ii_ac1_u;
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_data_p.check_s = w_s_n.s;
								}

								if (z_p.prog_left_b("{"))
								{
									ii_ac1_u = z_p.prog_n.i;
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}

									z_p.prog_n.i = ii_ac1_u;
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_data_p.check2_s = w_s_n.s;
								}

								if (z_p.prog_left_b("{"))
								{
									ii_ac1_u = z_p.prog_n.i;
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}

									z_p.prog_n.i = ii_ac1_u;
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_data_p.message_s = w_s_n.s;
								}

								if (z_p.prog_left_b("{"))
								{
									ii_ac1_u = z_p.prog_n.i;
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}

									z_p.prog_n.i = ii_ac1_u;
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_data_p.dictionary_check_s = w_s_n.s;
								}

								if (z_p.prog_left_b("{"))
								{
									ii_ac1_u = z_p.prog_n.i;
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}

									z_p.prog_n.i = ii_ac1_u;
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_data_p.dictionary_table_s = w_s_n.s;
								}

								if (z_p.prog_left_b("{"))
								{
									ii_ac1_u = z_p.prog_n.i;
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}

									z_p.prog_n.i = ii_ac1_u;
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									da_work_data_p.dictionary_left_s = w_s_n.s;
								}

								// After the six groups only "{{" is looked for; the cursor is
								// restored so the rest becomes the title at IxO.
								ii_ac1_u = z_p.prog_n.i;

								if (z_p.prog_left_b("{"))
								{
									if (z_p.prog_left_b("{"))
									{
										ii_Ix_c = IxM;

										continue;
									}
								}

								z_p.prog_n.i = ii_ac1_u;
								ii_Ix_c = IxO;
							}
							else
							{
								// Entering at IxM records where the section1 text starts, right
								// after "{{"; a re-entry at IxN keeps that position.
								if (IxM >= ii_Ix_c) ii_ac1_u = z_p.prog_n.i;

								// IxN reads to each "}" until one is directly followed by another,
								// then takes the text from ii_ac1_u up to just before that pair.
								// Example: "{{A}B}}" gives "A}B".
								if (IxN >= ii_Ix_c)
								{
									if (!z_p.prog_word_b(w_s_n, "}"))
									{
										ii_Ix_c = IxW;

										break;///for
									}

									ii_ec_u = z_p.prog_n.i;
									if (!z_p.prog_left_b("}"))
									{
										ii_Ix_c = IxN;

										continue;
									}

									da_work_data_p.section1_s = z_p.trim_s(z_p.substring3_s(z_p.prog_s_n.s, ii_ac1_u, ii_ec_u - ii_ac1_u - 1));
								}

								// IxO finishes the item: any text left becomes its title, and the
								// item enters the key, data and input-end bookkeeping.
								if (IxO >= ii_Ix_c)
								{
									if (z_p.length(z_p.prog_s_n.s) > z_p.prog_n.i)
									{
										da_work_data_p.title_s = z_p.substring2_s(z_p.prog_s_n.s, z_p.prog_n.i);
									}

									// Z_ items without a key mark become "*" items, shown with
									// display mark O.
									if (' ' == da_work_data_p.mark1_c && z_p.starts_with_b(name_dot_s, "Z_"))
									{
										da_work_data_p.mark1_c = '*';
										if (' ' == da_work_data_p.mark2_c) da_work_data_p.mark2_c = 'O';
									}

									// Key items other than WORK add their dotted name to
									// program_name_key_s; for DATA, the last key's index goes to
									// data_key_cnt.
									if ('K' == da_work_data_p.mark1_c && !z_p.e2s_b(cmd_s, "WORK"))
									{
										if (z_p.e2s_b(cmd_s, "DATA"))
										{
											data_key_cnt = z_p.count_da_i(da_data_a) - 1;
										}

										program_name_key_s += program_name_key_sep_s + name_dot_s;
										program_name_key_sep_s = ",";
									}
									else if (' ' == da_work_data_p.mark1_c && z_p.e2s_b(cmd_s, "DATA"))
									{
										// A DATA item without a key mark joins program_name_data_s
										// and turns a CONTROL_IX[C_3] value of 2 back to 0.
										program_name_data_s += program_name_data_sep_s + name_dot_s;
										program_name_data_sep_s = ",";
										if (2 == CONTROL_IX[C_3]) CONTROL_IX[C_3] = 0;
									}

									if (z_p.e2s_b(cmd_s, "DATA"))
									{
										// Every DATA item is listed in data_all_s, and its column
										// name from set_alias_column_name_s in data_all_sql_s.
										data_all_s += (z_p.e2s_b(data_all_s, "") ? "" : ",") + da_work_data_p.name_s;
										data_all_sql_s += (z_p.e2s_b(data_all_sql_s, "") ? "" : ",") + z_mt_p.set_alias_column_name_s(da_work_data_p.name_s);
									}

									// Items with display mark blank, /, ! or # update the index of
									// the last input item for DATA or SET; after parsing, a blank
									// mark on that item becomes "/" or "#".
									if (z_p.e5c_b(da_work_data_p.mark2_c, ' ', '/', '!', '#'))
									{
										if (z_p.e2s_b(cmd_s, "DATA"))
										{
											data_input_end_cnt = z_p.count_da_i(da_data_a) - 1;
										}
										else if (z_p.e2s_b(cmd_s, "SET"))
										{
											set_input_end_cnt = z_p.count_da_i(da_set_a) - 1;
										}
									}

									ii_Ix_b = 0;
									// alias_s returns the item's alias into z_p.x_s and fills the
									// four holders whose .i values steer the choices below.
									z_p.x_s = z_mt_p.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, da_work_data_p);
									ii_zz_l table_n = new ii_zz_l();
									ii_zz_l table2_n = new ii_zz_l();
									ii_zz_l table3_n = new ii_zz_l();
									ii_zz_l table_dictionary_n = new ii_zz_l();
									// For dictionary checks of SECTION1, SECTION2, SELECT or
									// LISTBOX, section1, check and check2 are cleared when
									// w_amp_n.i is 0, or when the dictionary table equals the main
									// table and CONTROL C_SAME_13 is not set. Otherwise the
									// alias's table must equal the dictionary table.
									if (z_p.e3s_b(da_work_data_p.dictionary_check_s, "SECTION1", "SECTION2") || z_p.starts_with_b(da_work_data_p.dictionary_check_s, "SELECT") || z_p.starts_with_b(da_work_data_p.dictionary_check_s, "LISTBOX"))
									{
										z_mt_p.edit_b(table_n, da_work_data_p.dictionary_table_s);
										z_mt_p.edit_b(table2_n, table_s);

										if ((z_p.e2s_b(table_n.s, table2_n.s) && 0 == CONTROL_IX[C_SAME_13]) || 0 == w_amp_n.i)
										{
											ii_Ix_b = 9;
											da_work_data_p.section1_s = "";
										}
										else
										{
											if (get_data_b(table3_n, table_dictionary_n, "&" + z_p.x_s + ".TABLE"))
											{
												z_mt_p.edit_b(table2_n, table3_n.s);
												if (!z_p.e2s_b(table_n.s, table2_n.s))
												{
													z_p.err_s = "not e (table name) (&" + z_p.x_s + ")!='" + z_p.dot_string_s(table_n.s) + "'";
													ii_Ix_c = IxW;

													break;///for
												}

												if (0 != w_ast_n.i || 0 != w_sya_n.i
												 || z_p.e3c_b(da_work_data_p.mark2_c, 'O', 'N'))
												{
													// With any of those flags, or display mark O or N, a
													// SELECT or LISTBOX check or an O/N item drops
													// section1. A SECTION2 check keeps "SQL_SET{" and
													// everything from the first "}", so "SQL_SET{X=1}Y"
													// becomes "SQL_SET{}Y".
													if (z_p.starts_with_b(da_work_data_p.dictionary_check_s, "SELECT")
													 || z_p.starts_with_b(da_work_data_p.dictionary_check_s, "LISTBOX")
													 || z_p.e3c_b(da_work_data_p.mark2_c, 'O', 'N'))
													{
														da_work_data_p.section1_s = "";
													}
													else
													{
														if (z_p.e2s_b(da_work_data_p.dictionary_check_s, "SECTION2"))
														{
															if (z_p.starts_with_b(da_work_data_p.section1_s, "SQL_SET{")
															 && 7 < (ii_sx3_i = z_p.index2c_i(da_work_data_p.section1_s, '}')))
															{
																da_work_data_p.section1_s = z_p.substring3_s(da_work_data_p.section1_s, 0, 8) + z_p.substring2_s(da_work_data_p.section1_s, ii_sx3_i);
															}
														}
													}
												}
											}
										}
									}
									else
									{
										// Without a dictionary check, a CHECK2 query starting with
										// "SELECT " is dropped, and a non-zero w_at_n.i clears
										// section1 and both checks.
										if (z_p.starts_with_b(z_p.trim_s(z_p.upper_s(da_work_data_p.check2_s)), "SELECT "))
										{
											da_work_data_p.check2_s = "";
										}

										if (0 != w_at_n.i)
										{
											da_work_data_p.section1_s =
											da_work_data_p.check_s =
											da_work_data_p.check2_s = "";
										}
									}

									if (9 == ii_Ix_b)
									{
										da_work_data_p.check_s =
										da_work_data_p.check2_s =
										da_work_data_p.section1_s = "";
									}

									// A WORK item leaves sw_data as it was before WORK=.
									if (z_p.e2s_b(cmd_s, "WORK")) sw_data = sw_data_save;
								}

								// IxP moves to the next statement.
								if (IxP >= ii_Ix_c) program_cnt += 3;

								// IxQ returns from a finished COPY block to its saved statement
								// and checks again, so several nested copies that end at once all
								// unwind.
								if (IxQ >= ii_Ix_c)
								{
									if (0 < z_p.count_i_i(i_copy_end_a))
									{
										if (z_p.at_i(i_copy_end_a, z_p.count_i_i(i_copy_end_a) - 1) <= program_cnt)
										{
											program_cnt = z_p.at_i(i_copy_save_a, z_p.count_i_i(i_copy_save_a) - 1);
											z_p.remove_i_v(i_copy_end_a, z_p.count_i_i(i_copy_end_a) - 1);
											z_p.remove_i_v(i_copy_save_a, z_p.count_i_i(i_copy_save_a) - 1);
											ii_Ix_c = IxQ;

											continue;
										}
									}

									ii_Ix_c = IxA;
								}
								else if (IxR >= ii_Ix_c)
								{
									// IxR, IxS and IxT start the next pass of a REPEAT, REPEAT0 or
									// REPEAT2 loop at its first statement.
									repeat_cnt++;
									program_cnt = repeat_start;
									ii_Ix_c = IxA;
								}
								else if (IxS >= ii_Ix_c)
								{
									repeat0_cnt++;
									program_cnt = repeat0_start;
									ii_Ix_c = IxA;
								}
								else if (IxT >= ii_Ix_c)
								{
									repeat2_cnt++;
									program_cnt = repeat2_start;
									ii_Ix_c = IxA;
								}
								else
								{
									// IxU runs at the end of the script or after a later PROGRAM=.
									// Open loops are finished first, innermost REPEAT2 first, then
									// the screen is built.
									if (IxU >= ii_Ix_c)
									{
										if (repeat2_cnt < repeat2_max)
										{
											ii_Ix_c = IxT;

											continue;
										}

										if (repeat_cnt < repeat_max)
										{
											ii_Ix_c = IxR;

											continue;
										}

										if (repeat0_cnt < repeat0_max)
										{
											ii_Ix_c = IxS;

											continue;
										}

										// TIME programs stop after parsing without building a
										// screen.
										if (z_p.e2s_b(z_p.main_program_s, "TIME")) return true;

										// When there are fewer PROGRAM= sections than programs
										// listed, z_p.sw_program is set to the list's last index
										// and no screen is built.
										if (program_no < z_p.count_pr_i(z_mt_p.program_list_n.pr_a))
										{
											z_p.sw_program = z_p.count_pr_i(z_mt_p.program_list_n.pr_a) - 1;
											return true;
										}

										// SET items from index 1 are laid out left to right as
										// "title mark equal" labels, each followed by its field.
										for (ii_u_iw = 1; ii_u_iw < z_p.count_da_i(da_set_a); ii_u_iw++)
										{
											da_work_data_p = z_p.at_da(da_set_a, ii_u_iw);
											if ('K' == da_work_data_p.mark1_c && 'O' != da_work_data_p.mark2_c)
											{
												sw_set_key_input_b = true;
											}

											// The label ends in "+" for key items and "*"
											// otherwise, then "#" for input items or "=" for
											// display items. Hidden N items are skipped, and get
											// width 80 when none was given.
											if ('K' == da_work_data_p.mark1_c)
											{
												mark_s = "+";
											}
											else
											{
												mark_s = "*";
											}

											if (z_p.e5c_b(da_work_data_p.mark2_c, ' ', '!', '/', '#'))
											{
												sw_set_input_b = true;
												equal_s = "#";
												if (0 == set_start) set_input_start = ii_u_iw;
												set_start = 1;
											}
											else if ('N' == da_work_data_p.mark2_c)
											{
												if (0 == da_work_data_p.length0)
												{
													da_work_data_p.length0 = 80;
												}

												continue;
											}
											else
											{
												equal_s = "=";
											}

											ii_zz_l set_title_n = new ii_zz_l();
											z_mt_p.edit_b(set_title_n, da_work_data_p.title_s);
											da_work_data_p.title_s = set_title_n.s;
											wmsi = da_work_data_p.title_s + mark_s + equal_s;
											set_len = z_p.form_length(wmsi);
											// Numeric items default to type2 Z, and C becomes E.
											if (z_p.e3s_b(da_work_data_p.type1_s, "+", "-"))
											{
												if (' ' == da_work_data_p.type2_c)
												{
													da_work_data_p.type2_c = 'Z';
												}
												else if ('C' == da_work_data_p.type2_c)
												{
													da_work_data_p.type2_c = 'E';
												}
											}

											// A zero width fills the rest of the line: at column 1
											// with a 6-column label it is 80 - 7 = 73. If that is
											// below 1, 79 minus the label width is used.
											if (0 == da_work_data_p.length0)
											{
												ii_ni_w = 80 - (set_column + set_len);
												if (1 > ii_ni_w) ii_ni_w = 79 - set_len;
												da_work_data_p.length0 = ii_ni_w;
												da_work_data_p.length1 = ii_ni_w;
											}

											if (-1 == click_set_top) click_set_top = set_line;

											// Wrap before the label when label and field would
											// pass column 80; a field whose label plus width is 81
											// or more is left out of this test. Example: column
											// 60, label 6 and width 20 give 86, so the label moves
											// to the next line.
											if (80 < set_column + set_len + (81 > set_len + da_work_data_p.length0 ? da_work_data_p.length0 : 0))
											{
												set_line++;
												set_column = 1;
											}

											display_v(wmsi, set_line, set_column, set_len, 'N');
											set_column += set_len;
											// A field that no longer fits after its label starts
											// at column 1 of the next line.
											if (80 < set_column + da_work_data_p.length0)
											{
												set_line++;
												set_column = 1;
											}

											if (13 < set_line)
											{
												z_p.err_s = "over (display 10 line SET=)";
												ii_Ix_c = IxW;

												break;
											}

											// The field starts one column after the label unless
											// it wrapped to column 1. The next label starts after
											// the field plus one column and the filler. Example: a
											// label of width 6 at column 1 and a field of width 10
											// put the field at 8 and the next label at 18.
											da_work_data_p.line = set_line;
											da_work_data_p.column = set_column + (1 == set_column ? 0 : 1);
											set_column += da_work_data_p.length0;
											set_column += 1 + da_work_data_p.filler;

											click_set_bottom = set_line;
										}

										if (IxW <= ii_Ix_c) break;///for

										// If no SET field was drawn, both click bounds become 2.
										if (-1 == click_set_top) click_set_top = click_set_bottom = 2;
										// The last input item of DATA gets mark "/" and that of
										// SET gets "#", when it had no display mark.
										if (-1 != data_input_end_cnt
										 && ' ' == z_p.at_da(da_data_a, data_input_end_cnt).mark2_c)
										{
											z_p.at_da(da_data_a, data_input_end_cnt).mark2_c = '/';
										}

										if (-1 != set_input_end_cnt
										 && ' ' == z_p.at_da(da_set_a, set_input_end_cnt).mark2_c)
										{
											z_p.at_da(da_set_a, set_input_end_cnt).mark2_c = '#';
										}

										wbs = true;
										pad_cnt = 0;
										// pad_cnt is the minimum indent of the first form line
										// that holds a field: 13 for INPUT, 2 for OUTPUT with
										// CONTROL C_0, otherwise none.
										if (z_p.e2s_b(program_s, "INPUT")) pad_cnt = 13;
										else if (z_p.e2s_b(program_s, "OUTPUT") && 1 == CONTROL_IX[C_0]) pad_cnt = 2;

										// Each form line is scanned for "@" runs, which become
										// data fields taken in order from da_data_a, and for the
										// literal text between them, which becomes display items
										// in da_form_data_a.
										for (ii_u_iw = ii_ni_w = ii_im = 0; ii_u_iw < z_p.count_s_i(s_form_a); ii_u_iw++)
										{
											form_column = 1;
											ii_ia_u = 0;
											wmm_s = z_p.replace_c_s(z_p.at_s(s_form_a, ii_u_iw), '\t', ' ');
											work_s = "";
											// Each "@" run is rewritten as a tab followed by a
											// character whose code is the run length, so it passes
											// through edit_b: "No @@@@@ x" becomes "No ", a tab,
											// char 5 and " x".
											for (ii_ia_u = ii_uo = 0; ii_ia_u < z_p.length(wmm_s);)
											{
												if (-1 == (ii_uo = z_p.index3c_i(wmm_s, '@', ii_ia_u)))
												{
													work_s += z_p.substring2_s(wmm_s, ii_ia_u);
													break;
												}

												for (ii_ni_w = ii_uo; ii_ni_w < z_p.length(wmm_s) && '@' == z_p.at_s_c(wmm_s, ii_ni_w); ii_ni_w++) ;
												work_s += z_p.substring3_s(wmm_s, ii_ia_u, ii_uo - ii_ia_u) + '\t' + (char)(ii_ni_w - ii_uo);
												ii_ia_u = ii_ni_w;
											}

											ii_zz_l line_n = new ii_zz_l();
											z_mt_p.edit_b(line_n, work_s);
											work_s = line_n.s;
											// ii_uo is the next field marker or the line end;
											// form_column tracks the screen column while ii_ia_u
											// walks the text.
											for (ii_ia_u = ii_uo = 0; ii_ia_u < z_p.length(work_s);)
											{
												if (-1 == (ii_uo = z_p.index3c_i(work_s, '\t', ii_ia_u))) ii_uo = z_p.length(work_s);
												else
												{
													if (-1 == form_occurs_start) form_occurs_start = ii_u_iw;
													// On the form's first field, item 0 is placed on
													// this line and the line is indented to pad_cnt. A
													// first non-space at 4 with pad_cnt 13 gets 9
													// spaces, and the marker index moves with it.
													if (wbs)
													{
														wbs = false;
														if (0 < pad_cnt)
														{
															z_p.at_da(da_data_a, 0).line = ii_u_iw;
															for (ii_ss_u = 0; ii_ss_u < z_p.length(work_s); ii_ss_u++)
															{
																if (' ' == z_p.at_s_c(work_s, ii_ss_u)) continue;

																if (ii_ss_u < pad_cnt)
																{
																	ii_ss_u = pad_cnt - ii_ss_u;
																	work_s = z_p.pad_end_s("", ii_ss_u, ' ') + work_s;
																	ii_uo += ii_ss_u;
																}

																break;
															}

															pad_cnt = 0;
														}
													}
												}

												for (; z_p.length(work_s) > ii_ia_u && ' ' == z_p.at_s_c(work_s, ii_ia_u); ii_ia_u++) form_column++;

												// Text before the marker becomes a display item at
												// form_column; it is trimmed at its end and dropped
												// when empty, and one more column is counted when it
												// touches the marker.
												if (ii_ia_u < ii_uo)
												{
													form_data_p = new ii_data_l(z_p);
													form_data_p.data_s = z_p.substring3_s(work_s, ii_ia_u, ii_uo - ii_ia_u);
													form_data_p.line = ii_u_iw;
													form_data_p.column = form_column;
													if (0 < ii_uo && ' ' != z_p.at_s_c(work_s, ii_uo - 1)) form_column++;
													form_column += z_p.form_length(form_data_p.data_s);
													form_data_p.data_s = z_p.trim_end_s(form_data_p.data_s);
													form_data_p.length0 = z_p.form_length(form_data_p.data_s);
													form_data_p.length1 = z_p.form_length(form_data_p.data_s);
													form_data_p.org_color_v("N");
													if (0 < form_data_p.length0)
													{
														z_p.add_da(da_form_data_a, new ii_data_l(form_data_p));
													}
													if (form_x_max < form_column) form_width_v(form_column);
												}

												if (ii_uo == z_p.length(work_s)) break;

												// The marker goes to the next data item that is not
												// hidden (N); when none is left, the rest of the
												// form is ignored.
												for (ii_im++; ii_im < z_p.count_da_i(da_data_a) && 'N' == z_p.at_da(da_data_a, ii_im).mark2_c; ii_im++) ;
												if (ii_im >= z_p.count_da_i(da_data_a)) break;

												if (0 == z_p.at_da(da_data_a, ii_im).line) z_p.at_da(da_data_a, ii_im).line = ii_u_iw;
												if (0 == z_p.at_da(da_data_a, ii_im).column) z_p.at_da(da_data_a, ii_im).column = form_column;
												// ii_an is the run length read back from the
												// character after the tab; a line or column the item
												// already has is kept.
												ii_an = z_p.to_c_i(z_p.at_s_c(work_s, ii_uo + 1));
												// An item without a width takes the run length, and
												// numeric types then lower length1 by the sign,
												// point and separator columns. Example: type1 "-",
												// length2 2, run 10 and blank type2 give 1 + 1 +
												// (10-2-2)/4 = 3, so length1 is 7.
												if (0 == z_p.at_da(da_data_a, ii_im).length0)
												{
													z_p.at_da(da_data_a, ii_im).length0 = ii_an;
													z_p.at_da(da_data_a, ii_im).length1 = z_p.at_da(da_data_a, ii_im).length0;
													if (z_p.e3c_b(z_p.at_s_c(z_p.at_da(da_data_a, ii_im).type1_s, 0), '+', '-'))
													{
														digit_cnt = 0;
														if ('-' == z_p.at_s_c(z_p.at_da(da_data_a, ii_im).type1_s, 0)) digit_cnt++;
														if (0 < z_p.at_da(da_data_a, ii_im).length2) digit_cnt++;
														if (!z_p.e3c_b(z_p.at_da(da_data_a, ii_im).type2_c, 'C', 'E')) digit_cnt += (z_p.at_da(da_data_a, ii_im).length1 - digit_cnt - z_p.at_da(da_data_a, ii_im).length2) / 4;
														z_p.at_da(da_data_a, ii_im).length1 = z_p.at_da(da_data_a, ii_im).length1 - digit_cnt;
													}
												}

												// The cursor skips the tab and the length character.
												// A run longer than the item's width advances
												// form_column by the difference, so later text keeps
												// its place. A shorter run consumes up to the
												// missing number of following spaces, and one gap
												// column is added when text follows at once.
												ii_ia_u = ii_uo + 2;
												form_column += z_p.at_da(da_data_a, ii_im).length0;
												if (ii_an > z_p.at_da(da_data_a, ii_im).length0) form_column += ii_an - z_p.at_da(da_data_a, ii_im).length0;
												else
												{
													ii_ni_w = z_p.at_da(da_data_a, ii_im).length0 - ii_an;
													for (; 0 < ii_ni_w && ii_ia_u < z_p.length(work_s) && ' ' == z_p.at_s_c(work_s, ii_ia_u); ii_ni_w--) ii_ia_u++;
													if (ii_ia_u < z_p.length(work_s) && ' ' != z_p.at_s_c(work_s, ii_ia_u)) form_column++;
												}

												if (form_x_max < form_column) form_width_v(form_column);
											}
										}

										// Data items that no "@" run reached each get an empty
										// form line appended: the first at column pad_cnt + 1, the
										// rest at column 1. The first such item also places item 0
										// when no field was seen.
										if (0 != z_p.count_s_i(s_form_a))
										{
											for (ii_im++; ii_im < z_p.count_da_i(da_data_a); ii_im++)
											{
												if ('N' == z_p.at_da(da_data_a, ii_im).mark2_c) continue;

												if (wbs)
												{
													wbs = false;
													z_p.at_da(da_data_a, 0).line = ii_u_iw;
													if (-1 == form_occurs_start) form_occurs_start = ii_u_iw;
												}

												if (0 == z_p.at_da(da_data_a, ii_im).line) z_p.at_da(da_data_a, ii_im).line = ii_u_iw;
												if (0 == z_p.at_da(da_data_a, ii_im).column) z_p.at_da(da_data_a, ii_im).column = pad_cnt + 1;
												pad_cnt = 0;
												z_p.add_s(s_form_a, "");
												ii_u_iw++;
											}
										}

										// With no FORM lines, format_n.format lays out the screen.
										// Menu files and NOT programs draw the form once at fixed
										// positions; other kinds build a scrolling list.
										if (0 == z_p.count_s_i(s_form_a))
										{
											z_mt_p.format_n.format();
										}
										else
										{
											if ('M' == z_mt_p.program_c || z_p.e2s_b(program_s, "NOT"))
											{
												scroll_y_line_top = 4;
												for (ii_u_iw = 0; ii_u_iw < z_p.count_da_i(da_form_data_a); ii_u_iw++)
												{
													display_v(1, z_p.at_da(da_form_data_a, ii_u_iw), line_offset + line_start - 1, column_offset);
												}

												// line_max is the last form line. A taller form is
												// enlarged with form_high_v, and a shorter one
												// shrinks form_y_max unless CONTROL C_HIGH_23 is
												// set.
												line_max = line_start + z_p.count_s_i(s_form_a) - 1;
												if (line_max > form_y_max)
												{
													form_high_v(line_max);
												}
												else if (0 == CONTROL_IX[C_HIGH_23])
												{
													form_y_max = line_max;
													sw_resize_b = true;
												}

												for (ii_u_iw = data_start; ii_u_iw < z_p.count_da_i(da_data_a); ii_u_iw++)
												{
													display_v(1, z_p.at_da(da_data_a, ii_u_iw), line_offset + line_start - 1, column_offset);
												}
											}
											else
											{
												sw_y_scroll = 2;
												sw_resize_b = true;
												y_largechange = 0;
												y_maximum = 0;
												if (-1 == line_start)
												{
													line_offset = 1;
													line_start = 3;
												}
												else
												{
													line_offset = z_p.count_s_i(s_form_a) - form_occurs_start;
													if (4 > click_set_bottom)
													{
														line_start = 5;
													}
													else
													{
														line_start = click_set_bottom + 2;
													}

													click_data_top = line_start - 1;
													if (0 != line_offset && !z_p.e2s_b(program_s, "NOT"))
													{
														line_occurs = ((0 == CONTROL_IX[C_HIGH_23] ? z_mt_p.form_y_desktop : form_y_max) - click_data_top - 1 - form_occurs_start) / line_offset;
														if (0 != line_default && line_occurs > line_default) line_occurs = line_default;
													}

													if (0 < form_occurs_start) form_display_v(0, form_occurs_start - 1, line_start);
													// At least one record is drawn.
													if (0 == line_occurs) line_occurs = 1;

													for (ii_im = line_start, ii_u_iw = 0; ii_u_iw < line_occurs; ii_u_iw++)
													{
														form_display_v(form_occurs_start, z_p.count_s_i(s_form_a), ii_im);
														ii_im += line_offset;
													}

													// Lines of "=" across the full width mark the top
													// and bottom of the record area.
													w_s_n.s = z_p.pad_end_s("", z_p.X_MAX, '=');
													paint_list_n.add_v(w_s_n.s, click_data_top, 1, z_p.X_MAX, z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
													ii_im += form_occurs_start;
													form_y_max = ii_im + 1;
													click_data_bottom = ii_im;
													paint_list_n.add_v(w_s_n.s, click_data_bottom, 1, z_p.X_MAX, z_p.font_s, z_p.Font_n, z_p.Brush_nx[z_mt_p.BACKCOLOR]);
													column_occurs = 1;
												}
											}
										}

										// A form_data_b failure returns false with no error
										// message set here.
										if (!form_data_b(0))
										{
											return false;
										}

										// Each SET field that is shown gets an empty painted box
										// at its position.
										for (ii_Ix_y_v = 1; ii_Ix_y_v < z_p.count_da_i(da_set_a); ii_Ix_y_v++)
										{
											da_work_data_p = z_p.at_da(da_set_a, ii_Ix_y_v);
											if ('N' != da_work_data_p.mark2_c && 0 != da_work_data_p.length0)
											{
												paint_list_n.add_v("", da_work_data_p.line, da_work_data_p.column, da_work_data_p.length0, da_work_data_p.font_s, da_work_data_p.Font_n, da_work_data_p.org_Brush_n);
											}
										}

										// form_max is the number of records on one screen.
										form_max = line_occurs * column_occurs;
										record_limit =
										record_down_limit = 0;
										z_p.clear_s_v(s_sql0_a);

										// INPUT allocates per-record buffers: form_max + 1 message
										// slots of -1 and, per slot, three strings per data item
										// plus three more. With form_max 7 and 4 items, that is 8
										// slots and 120 strings. record_down_limit is set only
										// when neither CONTROL C_2 nor C_MAX_9 is set.
										if (z_p.e2s_b(program_s, "INPUT"))
										{
											z_p.at_da(da_data_a, 0).column = 12;
											z_p.clear_i_v(i_msg_a);
											record_limit = form_max;
											if (0 == CONTROL_IX[C_2] && 0 == CONTROL_IX[C_MAX_9])
											{
												record_down_limit = record_limit;
											}

											sql_column_cnt_ix[0] = z_p.count_da_i(da_data_a);
											cancel = z_p.count_da_i(da_data_a);
											line_cnt = 1;
											record_cnt = 1;
											record_start_cnt = 1;
											column_cnt = 1;
											page_now = 1;
											line_now = 1;
											for (ii_u_iw = 0; ii_u_iw < form_max + 1; ii_u_iw++)
											{
												z_p.add_i(i_msg_a, -1);
												for (ii_ni_w = 0; ii_ni_w < (z_p.count_da_i(da_data_a) + 1) * 3; ii_ni_w++) z_p.add_s(s_sql0_a, "");
											}
										}
										else z_p.at_da(da_data_a, 0).column = 1;

										// Item 0 is the one-column "_START" field.
										z_p.at_da(da_data_a, 0).length0 = 1;
										z_p.at_da(da_data_a, 0).length1 = 1;
										z_p.at_da(da_data_a, 0).title_s = "_START";

										// For scroll paging, y_maximum is rounded up to a whole
										// number of pages, minus one. With line_max 50, top 4 and
										// height 30, a page is 27 lines and 47 rounds to 53.
										if (1 == sw_y_scroll)
										{
											sw_resize_b = true;
											scroll_y_line_top = 4;
											if (0 == CONTROL_IX[C_HIGH_23]) form_y_max = z_mt_p.form_y_desktop;
											y_largechange = form_max = form_y_max - scroll_y_line_top + 1;
											y_maximum = line_max - scroll_y_line_top + 1;
											y_maximum = (y_maximum / y_largechange + (y_maximum % y_largechange == 0 ? 0 : 1)) * y_largechange - 1;
											scroll_cnt_start = 0;
											scroll_cnt_max = line_max - form_y_max;
										}

										if (sw_resize_b) z_mt_p.menu_p.resize_v(1);

										z_mt_p.title_bar_v();

										// The header shows a TEST banner or the person name, then
										// the menu title or job name in the same header color.
										if (z_p.e2s_b(z_p.test_s, "TEST"))
										{
											display_v("****[ TEST ]****", 1, 1, 16, 'R');
											z_p.head_c = 'R';
										}
										else
										{
											display_v(z_p.person_name_s, 1, 1, 16, 'N');
											z_p.head_c = 'N';
										}

										display_v('M' == z_mt_p.program_c ? "[" + z_p.title_s + "]" : "(" + z_p.job_name_s + ")", 1, 28, 32, z_p.head_c);

										// Only the first program of a job, outside menu and F
										// programs and unless security is X, goes through the
										// password step.
										if (!z_p.e2s_b(z_p.menu_security_s, "X")
										 && 'M' != z_mt_p.program_c
										 && 'F' != z_mt_p.program_c
										 && 1 == program_no)
										{
											// A pass date that differs from the first eight
											// characters of the current date_time_s value drops
											// the stored person security.
											if (z_p.e2s_b(z_mt_p.pass_date_s, "")
											 || !z_p.e2s_b(z_mt_p.pass_date_s, z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 0, 8)))
											{
												z_p.person_security_s = "";
											}

											// Unless security is A, a stored person security lets
											// password_b(1) skip the prompt and go to IxV.
											if (!z_p.e2s_b(z_p.menu_security_s, "A")
											 && !z_p.e2s_b(z_p.person_security_s, ""))
											{
												if (password_b(1))
												{
													ii_Ix_c = IxV;

													continue;
												}
											}

											// Otherwise the person and password prompt is drawn,
											// the cursor is placed on the person item filled with
											// z_p.person_s, and main_v starts input; begin2_v is
											// not called on this path.
											column = line = 0;
											display_v(z_p.at_s(z_p.s_lang_a, z_mt_p.txt_person), 2, 4, z_mt_p.txt_person_cnt, 'N');
											display_v(z_p.at_s(z_p.s_lang_a, z_mt_p.txt_password), 2, 14 + z_mt_p.txt_person_cnt, z_mt_p.txt_password_cnt, 'N');
											da_now_ap = z_p.da_security_a;
											now_kind_s = "PASSWORD";
											da_now_p = z_p.at_da(z_p.da_security_a, PASSWORD_1);
											da_now_p.data_s = "";
											display_v(2);
											now_cnt = PERSON_0;
											da_now_p = z_p.at_da(da_now_ap, now_cnt);
											da_now_p.data_s = z_p.person_s;
											display_v(2);
											main_v(System.Windows.Forms.Keys.None, false, 0);

											return true;
										}
									}

									// IxV: the screen is ready and begin2_v takes over.
									if (IxV >= ii_Ix_c)
									{
										begin2_v();
										return true;
									}

									if (IxW <= ii_Ix_c) break;///for
								}
							}
						}
					}
				}
			}

			#region ERR
			// These error exits get their own message; other exits at IxW or above keep whatever
			// err_s the failing step set.
			if (IxX == ii_Ix_c) z_p.err_s = "bad name \"" + w_s_n.s + "\"";
			else if (IxY == ii_Ix_c) z_p.err_s = "bad type1 \"" + z_p.trim_s(sx[2]) + "\"";
			else if (IxZ == ii_Ix_c) z_p.err_s = "bad type2 \"" + z_p.trim_s(sx[3]) + "\"";
			else if (IxAa == ii_Ix_c) z_p.err_s = "bad mark \"" + z_p.to_c_s(z_p.at_s_c(sx[0], ii_u_iw)) + "\"";
			else if (IxAb == ii_Ix_c) z_p.err_s = "not numeric or < 1 filler \"" + z_p.trim_s(sx[2]) + "\"";

			if (IxW <= ii_Ix_c)
			{
				// err2_s locates the failing statement as program name, six-digit zero-padded
				// sequence and text; it is empty when no statement was loaded.
				if (z_p.e2s_b(program_id_s, "")) z_p.err2_s = "";
				else
				{
					// A program id that converts to 0 is looked up as 9, and an id outside
					// s_program_name_a gives an empty name.
					ii_u_iw = z_p.to_int1s_i(program_id_s);
					if (0 == ii_u_iw) ii_u_iw = 9;
					z_p.err2_s = (z_p.count_s_i(z_p.s_program_name_a) > ii_u_iw ? z_p.at_s(z_p.s_program_name_a, ii_u_iw) : "") + " [" + z_p.pad_start_s(seq_s, 6, '0') + "] " + z_p.prog_s_n.s;
				}

				z_p.err3_s = "";
				// sw_err is set to SW_ABORT_9 before returning false.
				z_mt_p.sw_err = z_p.SW_ABORT_9;

				return false;
			}
			#endregion

			return false;
		}
	}
}
