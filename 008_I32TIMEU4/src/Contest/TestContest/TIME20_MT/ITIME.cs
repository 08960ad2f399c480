/*
 * Runs one job group, started either from the command line or as a CGI web request. Main reads
 * positional arguments, or with fewer than three arguments and non-empty path info it lets
 * ii_cgi_l.begin_b parse the request. It then builds a four-part menu code and queries the menu
 * table for matching job rows. Each row is run in turn through the program reader and its BEGIN
 * section: batch mode logs START and STOP and sends status notices, while CGI mode checks
 * passwords and ends with an HTML form. Every return from Main first enters the chain err_v →
 * fin_v → err99_v → fine_v at some step. ii_cgi_l tracks page progress in sw_cgi on the shared
 * ii_z_l object: 0 no CGI, 1 header written, 2 body open, 3 page closed.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// Keeps the run state of one process in static fields, so Main and the error helpers share menu
/// parts, option and messages without passing them.
/// </summary>
class ixtime_l
{
	/// <summary>
	/// z_mt_n is built on z_n, and z_p is set to the same object as z_n, so all three see the same
	/// settings.
	/// </summary>
	private static ii_z_l           z_n;
	private static ii_z_l           z_p;
	private static ii_z_mt_l        z_mt_n;
	/// <summary>
	/// i is reused: first as the length of the job argument, later as the row offset into s_menu_a,
	/// which advances by three.
	/// </summary>
	private static int              i = 0;
	/// <summary>
	/// rc becomes 9 only on paths that end in err9_v; err99_v writes the error file only when rc is
	/// nonzero, so failures reported through err_v leave rc at 0 and write no file.
	/// </summary>
	private static int              rc = 0;
	/// <summary>
	/// Set when a fourth menu part is known (job argument longer than nine characters, or always in
	/// CGI mode); without it the menu query matches every SYSTEM_MENU3 above '00'.
	/// </summary>
	private static bool             sw_menu3_b = false;
	private static string           menu0_s = "????";                              // 1234
	private static string           menu1_s = "??";                                // XX
	private static string           menu2_s = "??";                                // XX
	private static string           menu3_s = "  ";                                // XX
	private static string           jobg_s = "" ;
	/// <summary>
	/// step_s is placed before '=' in the SYSTEM_MENU3 filter: "&gt;" yields "&gt;=", so the run
	/// starts at menu3 and continues through later rows, while "" yields "=" for a single row.
	/// </summary>
	private static string           step_s = "";                                   // '>' or ''
	private static string           opt_s = "ALL";                                // S_time_option ALL,ONE,RUN,TIME
	/// <summary>
	/// end_s and net_send_s switch to "ERROR" in err_v; fin_v uses end_s to decide whether to clear
	/// the error text, and puts net_send_s first in the message.
	/// </summary>
	private static string           end_s = " ";
	/// <summary>
	/// Target of the MSG command in fin_v; empty means no message is sent.
	/// </summary>
	private static string           client_s = "";                                // netsend trace
	private static string           time_job_s = "??-??";                          // time(HH:MM)
	private static string           work_s = "";
	private static string           net_send_s = "End";
	private static string           w_err_s = "";

	/// <summary>
	/// Receives the menu query as a flat list with three entries per row: SYSTEM_MENU3, SYSTEM_MENU
	/// and SYSTEM_SECURITY.
	/// </summary>
	private static ArrayList        s_menu_a = new ArrayList();
	/// <summary>
	/// Receives the time-table lookup; only its first entry is used, as the job code that replaces
	/// argument 8.
	/// </summary>
	private static ArrayList        s_time_a = new ArrayList();


	/********************
	 *
	 * main
	 *
	 ********************/

	public static int Main(string[] arg_sxi)
	{
		// Arguments are read by position: 0 language in batch mode, 1 and 2 timeouts (defaults 30
		// and 600 passed to to_int_check), 3 REAL/TEST, 4 system, 6 and 7 hour and minute, 8 job
		// code or "/", 9 option, 10 message target. Argument 5 is not read here.
		z_n  = new ii_z_l("TIME", arg_sxi);
		z_p  = z_n;
		z_mt_n     = new ii_z_mt_l(z_n);

		bool sw_first = true;
		// The group start time is taken first, so the END and ERROR notices cover the whole run.
		z_mt_n.jobg_begin_time_s = z_n.date_time_s(z_n.date_time_now_s(),0);

		if( z_n.version_n.version_b(z_n.s_arg_a) )                                 // -v
		{
			fine_v();
			return 0;
		}

		z_n.person_s = " (TIME)";
		z_mt_n.common_counter_v();
		Assembly execAssembly = Assembly.GetEntryAssembly();
		string execLocation = execAssembly.Location;

		// With fewer than three arguments the process is treated as a possible CGI call; the
		// system name comes from the executable path, then from argument 0 if present.
		if( z_n.count_s_i(z_n.s_arg_a) < 3 )
		{
			z_n.job_s = "CGI";
			int ii = -1;
			string[] system_sx;
			if( z_n.length(execLocation) > 7 )
			{
				// Finds dir_s + "I." in the path and takes the text after it up to the next
				// separator. The offset of 3 skips a one-character dir_s plus "I.", so with "\" as
				// dir_s, "...\I.ABC\run.exe" gives system "ABC".
				if( (ii = z_n.index2s_i(execLocation, z_n.dir_s+"I.")) != -1 )
				{
					system_sx = z_n.split_sx(z_n.substring2_s(execLocation, ii+3), z_n.at_s_c(z_n.dir_s,0));
					if( !z_n.e2s_b(system_sx[0], "") )  z_n.system_s = system_sx[0];
				}
			}

			if( z_n.count_s_i(z_n.s_arg_a) > 0 )  z_n.system_s = z_n.at_s(z_n.s_arg_a,0);
			if( !z_mt_n.option_b(z_n.server_name_s + "_" + z_n.system_s + ".I") )
			{
				rc = 9;
				err9_v();
				return 0;
			}

			// Path info comes from PATH_INFO, then FILEPATH_INFO, then argument 1; a null
			// environment value counts as empty.
			string path_info_s = z_n.environment_s("PATH_INFO");
			if( path_info_s == null )  path_info_s = "";
			if( z_n.e2s_b(path_info_s,"") )  path_info_s = z_n.environment_s("FILEPATH_INFO");
			if( path_info_s == null )  path_info_s = "";
			if( z_n.e2s_b(path_info_s,"") && z_n.count_s_i(z_n.s_arg_a) > 1 )  path_info_s = z_n.at_s(z_n.s_arg_a,1);
			if( !z_n.e2s_b(path_info_s,"") )
			{
				z_mt_n.cgi_n = new ii_cgi_l(z_n, z_mt_n);
				// begin_b writes the HTML header and parses the request; if it fails, the page is
				// closed through fin_v.
				if( !z_mt_n.cgi_n.begin_b(path_info_s) )
				{
					fin_v();
					return 0;
				}
			}
		}

		z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
		z_mt_n.program_c = 'T';

		if( z_n.sw_cgi == 0 && z_n.count_s_i(z_n.s_arg_a) > 0 )  z_n.lang_s = z_n.lang_system_s = z_n.upper_s(z_n.at_s(z_n.s_arg_a,0));
		if( z_n.count_s_i(z_n.s_arg_a) > 1 )  z_n.timeout_connect = z_n.to_int_check(z_n.at_s(z_n.s_arg_a,1),'+',30,0);
		if( z_n.count_s_i(z_n.s_arg_a) > 2 )  z_n.timeout_sql = z_n.to_int_check(z_n.at_s(z_n.s_arg_a,2),'+',600,0);

		if( z_n.count_s_i(z_n.s_arg_a) > 3 )  z_n.test_s = z_n.upper_s(z_n.at_s(z_n.s_arg_a,3));
		// Any value other than REAL, including a missing argument, selects TEST mode.
		if( !z_n.e2s_b(z_n.test_s, "REAL") )  z_n.test_s = "TEST";
		if( z_n.count_s_i(z_n.s_arg_a) > 4 )  z_n.system_s = z_n.upper_s(z_n.at_s(z_n.s_arg_a,4));

		if( z_n.sw_cgi == 0 && !z_mt_n.option_b(z_n.server_name_s + "_" + z_n.system_s + ".I") )                  // for cgi check later!
		{
			rc = 9;
			err9_v();
			return 0;
		}

		if( z_n.count_s_i(z_n.s_arg_a) > 6 )  z_n.hh_s = z_n.upper_s(z_n.at_s(z_n.s_arg_a,6));
		if( z_n.count_s_i(z_n.s_arg_a) > 7 )  z_n.mm_s = z_n.upper_s(z_n.at_s(z_n.s_arg_a,7));

		if( z_n.count_s_i(z_n.s_arg_a) > 8 )
		{
			// A job code of "/" is looked up in the time table by hour and minute. It must match
			// exactly one uncancelled row, and that row's first column replaces argument 8.
			if( z_n.e2s_b(z_n.at_s(z_n.s_arg_a,8),"/") )
			{
				work_s = "SELECT "
					   + z_mt_n.db_n.cl_s + "SYSTEM_MENU0"
						+ z_mt_n.db_n.c_s + "SYSTEM_MENU1"
						+ z_mt_n.db_n.c_s + "SYSTEM_MENU2" + z_mt_n.db_n.cr_s
						+ " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE"
						+ " WHERE SYSTEM_HH='" + sql_value_s(z_n.hh_s) + "'"
					+  " AND  SYSTEM_MIN='" + sql_value_s(z_n.mm_s) + "'"
					+  " AND SYSTEM_TEST IN(' '" + (!z_n.e2s_b(z_n.test_s, "TEST") ? ")" : ",'TEST')")
					+  " AND Z_CANCEL=' '";

				if( z_mt_n.sql_n.sql_dbo_zzzz2(s_time_a, work_s) != 0 )
				{
					z_n.job_s = "????????";
					err_v();
					return 0;
				}
				else if( z_n.db_record_cnt != 1 )
				{
					z_n.job_s = "????????";
					z_n.err_s = "TIME (" + z_n.hh_s + ":" + z_n.mm_s + ") Error";
					err_v();
					return 0;
				}
				z_n.set_s_v(z_n.s_arg_a, 8, z_n.at_s(s_time_a,0));
			}

			// The job code is split by position into menu0 (4 characters) and menu1, menu2, menu3
			// (2 each); a code shorter than 4 is left-padded with 'Z'. For example, "ABCD5001"
			// gives ABCD/50/01 with menu3 unset, and "AB" gives menu0 "ZZAB".
			i = z_n.length(z_n.at_s(z_n.s_arg_a,8));
			if( i > 3 )      menu0_s = z_n.upper_s(z_n.substring3_s(z_n.at_s(z_n.s_arg_a,8),0,4));
			else if( i == 3 )  menu0_s = "Z" + z_n.upper_s(z_n.at_s(z_n.s_arg_a,8));
			else if( i == 2 )  menu0_s = "ZZ" + z_n.upper_s(z_n.at_s(z_n.s_arg_a,8));
			else if( i == 1 )  menu0_s = "ZZZ" + z_n.upper_s(z_n.at_s(z_n.s_arg_a,8));

			if( i > 5 )  menu1_s = z_n.upper_s(z_n.substring3_s(z_n.at_s(z_n.s_arg_a,8),4,2));
			if( i > 7 )  menu2_s = z_n.upper_s(z_n.substring3_s(z_n.at_s(z_n.s_arg_a,8),6,2));
			if( i > 9 )
			{
				menu3_s = z_n.upper_s(z_n.substring3_s(z_n.at_s(z_n.s_arg_a,8),8,2));
				sw_menu3_b = true;
			}
			z_mt_n.jobg_job_s = z_n.at_s(z_n.s_arg_a,8);
		}

		if( z_n.count_s_i(z_n.s_arg_a) > 9 )  opt_s = z_n.upper_s(z_n.at_s(z_n.s_arg_a,9));
		// "-" or "--" means no message target; otherwise the first character is dropped, so
		// "XHOST" becomes "HOST", which also names the trace file.
		if( z_n.count_s_i(z_n.s_arg_a) > 10 && !z_n.e3s_b(z_n.at_s(z_n.s_arg_a,10),"-","--") )
		{
			client_s = z_n.upper_s(z_n.substring2_s(z_n.at_s(z_n.s_arg_a,10),1));
			z_n.trace_file_s = "_TRACE_" + client_s + ".TXT";
		}

		// Batch mode builds the group code from the parsed parts. In CGI mode job_s already holds
		// the ten-character code checked by job_b, so it is split back into the four parts and
		// menu3 is always used.
		if( z_n.sw_cgi == 0 )
		{
			jobg_s = z_n.job_s = menu0_s + menu1_s + menu2_s + menu3_s;
			time_job_s = z_n.hh_s + "-" + z_n.mm_s;
		}
		else
		{
			menu0_s = z_n.substring3_s(z_n.job_s, 0, 4);
			menu1_s = z_n.substring3_s(z_n.job_s, 4, 2);
			menu2_s = z_n.substring3_s(z_n.job_s, 6, 2);
			menu3_s = z_n.substring3_s(z_n.job_s, 8, 2);
			sw_menu3_b = true;
			opt_s = !z_n.e2s_b(z_n.test_s, "TEST") ? "ONE" : "TRACE";
		}

		if( !z_mt_n.program_p.read_etc_b() )
		{
			rc = 9;
			err9_v();
			return 0;
		}

		if( z_n.e2s_b(opt_s,"TRACE") || z_n.e2s_b(z_n.test_s,"TEST") )
		{
			z_n.sw_trace_s = "1";
			z_mt_n.trace_v(0,"TIME_TRACE(" + z_n.job_s + ")");
		}

		// ALL and AT run from menu3 onward, and ONE and TRACE run one row; any other option, TIME
		// and RUN included, ends with an error.
		if( z_n.e3s_b(opt_s, "ALL","AT") )  step_s = ">";
		else if( z_n.e3s_b(opt_s, "ONE","TRACE") )  step_s = "";
		else
		{
			if( z_n.e3s_b(opt_s, "TIME","RUN") )
			{
				z_n.err_s = "STATUS(" + opt_s + ") Error";
				step_s = "*";
			}
			else if( z_n.e2s_b(opt_s, "START_TIME") )
			{
				z_n.err_s = "[START TIME < NOW+2]";
			}
			else
			{
				z_n.err_s = "OPTION(" + opt_s + ") Error";
			}
			err_v();
			return 0;
		}

		// menu1 must start with a character at or above '5' in character order, so "49" is
		// rejected while "50" and "80" pass.
		if( z_n.at_s_c(menu1_s,0) < '5' )
		{
			z_n.err_s = "menu1<'50'";
			err_v();
			return 0;
		}

		// Values are escaped with sql_value_s. Except under TRACE, REAL runs see only rows whose
		// SYSTEM_TEST is blank, while TEST runs also see TEST and REAL rows.
		work_s = "SELECT SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE"
				+  " WHERE SYSTEM_LANG='" + sql_value_s(z_n.lang_s) + "'"
				+  " AND SYSTEM_MENU0='" + sql_value_s(menu0_s) + "'"
				+  " AND  SYSTEM_MENU1='" + sql_value_s(menu1_s) + "'"
				+  " AND SYSTEM_MENU2='" + sql_value_s(menu2_s) + "'"
				+  " AND SYSTEM_MENU3" + z_n.DUMMY_S
				+  (!sw_menu3_b ? ">'00'" : step_s + "='" + sql_value_s(menu3_s) + "' ") + z_n.DUMMY_S
				+  ( !z_n.e2s_b(opt_s, "TRACE") ? " AND SYSTEM_TEST IN(' '" + z_n.DUMMY_S + (!z_n.e2s_b(z_n.test_s, "TEST") ? ")" : ",'TEST','REAL')" ) : "") + z_n.DUMMY_S
				+  " AND Z_CANCEL=' '";

		if( z_mt_n.sql_n.sql_dbo_zzzz2(s_menu_a, work_s) != 0 )
		{
			err_v();
			return 0;
		}
		else if( z_n.db_record_cnt == 0 )
		{
			z_n.err_s = "JOB NOT FOUND(" + z_n.job_s + ")";
			err_v();
			return 0;
		}
		i = 0;

		// Each pass handles one three-entry row; i advances by 3 only after the output files are
		// closed.
		while( z_n.count_s_i(s_menu_a) > i )
		{
			z_mt_n.begin_time_s = z_n.date_time_s(z_n.date_time_now_s(),0);
			// The last program-list entry is replaced for every row.
			z_mt_n.program_list_n.del_last_v();
			z_mt_n.program_list_n.add_last_v();

			z_n.real_test_s = z_n.test_s;
			z_n.job_s = menu0_s + menu1_s + menu2_s + z_n.at_s(s_menu_a,i);
			z_n.job_name_s = z_n.at_s(s_menu_a,i+1);
			if( z_n.sw_cgi == 1 )
			{
				z_n.menu_security_s = z_n.at_s(s_menu_a,i+2);
				z_mt_n.cgi_n.password_v();
			}
			else
			{
				// The first job of the group is remembered once, for group-level reporting.
				if( z_n.e2s_b(z_mt_n.jobg_begin_job_s,"") )
				{
					z_mt_n.jobg_begin_job_s = z_n.job_s;
					z_mt_n.jobg_begin_menu_s = z_n.job_name_s;
				}
				z_mt_n.update_time("RUN","");                          // S_time_write_flag
				// BEGIN is sent once per group, before the first START log entry.
				if( sw_first )
				{
					sw_first = false;
					z_mt_n.time_send_v("",z_mt_n.jobg_job_s,"BEGIN",opt_s);
				}
				z_mt_n.insert_time_log("",z_n.job_s,"START",z_n.job_name_s);
			}

			// Each row must read its program, fetch it, and have its BEGIN section return 0; any
			// failure ends the whole group through err_v.
			if( !z_mt_n.read_program_b() )
			{
				err_v();
				return 0;
			}
			if( !z_mt_n.program_p.fetch_b() )
			{
				err_v();
				return 0;
			}
			else if( z_mt_n.program_p.section("BEGIN", z_mt_n.program_p.BEGIN_0) != 0 )
			{
				err_v();
				return 0;
			}

			z_mt_n.use_job(1);
			if( z_n.sw_cgi == 0 )
			{
				z_mt_n.insert_time_log(z_mt_n.begin_time_s,z_n.job_s,"STOP",z_n.job_name_s);
				// In batch mode, an option other than ALL/AT stops after the first row, before
				// read_write_all_close_v; CGI mode runs every returned row.
				if( !z_n.e3s_b(opt_s, "ALL","AT") )  break;
			}

			z_mt_n.read_write_all_close_v();
			i += 3;
		}

		// Batch runs restore the group code before the final update and END notice, then clear
		// err_s. CGI pages with security J, P or A end with the login form.
		if( z_n.sw_cgi == 0 )
		{
			z_n.job_s = jobg_s;
			z_mt_n.update_time("","");                      // S_time_write_flag
			z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s,z_n.job_s,"END",opt_s);
			z_n.err_s = "";
		}
		else if( z_n.e4s_b(z_n.menu_security_s,"J","P","A") )
		{
			z_mt_n.cgi_n.form_v("");
		}
		fin_v();
		return 0;
	}


	/// <summary>
	/// Doubles each single quote so a value stays inside its SQL string literal, e.g. O'K becomes
	/// O''K; null yields "".
	/// </summary>
	private static string sql_value_s(string s_si)
	{
		return s_si == null ? "" : s_si.Replace("'", "''");
	}


	/// <summary>
	/// Builds w_err_s from err_s, err2_s and err3_s, passed through set_form_length_s with 200. It
	/// then marks the time entry ERROR, traces it, sends the ERROR notice with the group start
	/// time, and continues to fin_v.
	/// </summary>
	private static void err_v()
	{
		z_mt_n.end_time_s = z_n.date_time_s(z_n.date_time_now_s(),0);
		w_err_s = z_n.set_form_length_s(z_n.err_s + " " + z_n.err2_s + " " + z_n.err3_s, 200);
		z_mt_n.update_time("ERROR", w_err_s);

		end_s = "ERROR";
		net_send_s = "ERROR";
		z_mt_n.trace_v(1, "*?(ERROR)?*" + w_err_s);
		z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s, z_n.job_s, "ERROR", w_err_s);
		fin_v();
	}


	/// <summary>
	/// Sends a one-line notice to client_s, if set, then goes on to err99_v; on a non-error end the
	/// error fields are cleared first.
	/// </summary>
	private static void fin_v()
	{
		if( !z_n.e2s_b(client_s, "") )
		{
			if( !z_n.e2s_b(end_s, "ERROR") )  z_n.err_s = z_n.err2_s = z_n.err3_s = "";
			work_s = "MSG * /SERVER:" + client_s + " /TIME:0 (I) "
				+ net_send_s + " " + z_n.server_name_s + "/" + z_n.system_s
				+ " " + time_job_s + "/" + z_n.job_s + " " + w_err_s;

			// '>', '<', '|' and '&' become '?' so the command line carries no redirection, pipe or
			// chaining character. The text is then cut to 120 characters and run only when os_c is
			// 'W'.
			work_s = z_n.replace_c_s(z_n.replace_c_s(z_n.replace_c_s(z_n.replace_c_s(work_s,'>','?'),'<','?'),'|','?'),'&','?');
			if( z_n.length(work_s) > 120 )  work_s = z_n.substring3_s(work_s, 0, 120);
			if( z_n.os_c == 'W' )  z_n.command(work_s);
		}
		err99_v();
	}


	/// <summary>
	/// Formats the error text like err_v but skips the time-table update, trace and notice, going
	/// straight to logging and page close; used for failures in option and setup checks.
	/// </summary>
	private static void err9_v()
	{
		w_err_s = z_n.set_form_length_s(z_n.err_s + " " + z_n.err2_s + " " + z_n.err3_s, 200);
		err99_v();
	}


	/// <summary>
	/// When rc is nonzero, appends "ERROR(job)" plus w_err_s to a file named after the job, then
	/// closes the page.
	/// </summary>
	private static void err99_v()
	{
		if( rc != 0 )  z_n.log_file_v(0, "ERROR(" + z_n.job_s + ")" + w_err_s, "ERROR_"+z_n.job_s+".TXT");
		fine_v();
	}


	/// <summary>
	/// Closes the HTML page only when a CGI handler exists; batch runs do nothing here.
	/// </summary>
	private static void fine_v()
	{
		if( z_mt_n.cgi_n != null )  z_mt_n.cgi_n.end_v();
	}
}


/********************
 *
 *  CGI for C#
 *
 ********************/

public class ii_cgi_l
{
	/// <summary>
	/// The handler keeps its results (sw_cgi, job, language, test mode, credentials) on these
	/// shared objects rather than in itself.
	/// </summary>
	private ii_z_l      cgi_z_p;
	private ii_z_mt_l   cgi_z_mt_p;

	/// <summary>
	/// begin is the index just after the last '/' in the path; form_b makes form_v write its form
	/// at most once.
	/// </summary>
	private int          begin = 0;
	private bool         form_b = false;

	public ii_cgi_l( ii_z_l z_ni, ii_z_mt_l cgi_z_mt_pi ) {
		cgi_z_p = z_ni;
		cgi_z_mt_p = cgi_z_mt_pi;
	}


	/*
	 *
	 *  CGI
	 *
	 */
	public void console_write_v(string si)
	{
		Console.WriteLine(si);
	}
	
	/*
	 * CGI (Common Gateway Interface)
	 *
	 * https://host.example/app.cgi/real_ja_YYYYYYYYYY ........ for job
	 * https://host.example/app.cgi/test_ja_YYYYYYYYYY ........ for test-job
	 *
	 */
	public bool begin_b(string s_si)
	{
		// Expects the last path segment as "real_" or "test_", two language letters, '_', a
		// ten-character job code, then a '.'. For "/app/real_ja_ABCD801234.x", begin is 5, the job
		// is ABCD801234, language JA and mode REAL. Each failed check leaves the loop with a
		// reason for abort_v.
		bool sw_b = true;

		cgi_z_p.cgi_info_s = s_si;
		begin= cgi_z_p.last_index2c_i(s_si,'/');
		begin++;
		
		int        i, ip;
		int        index = cgi_z_p.last_index2c_i(s_si, '.');

		// The header and styles are written once as sw_cgi goes from 0 to 1; standard output is
		// rewrapped with AutoFlush so each line leaves at once.
		if( cgi_z_p.sw_cgi == 0 )
		{
			cgi_z_p.sw_cgi = 1;
			cgi_z_p.person_s = "CGI";
			var _stdout = new System.IO.StreamWriter(
			  System.Console.OpenStandardOutput()
			);
			_stdout.AutoFlush = true;
			System.Console.SetOut(_stdout);

			console_write_v("Content-Type: text/html;");
			console_write_v("");
			// Page language is taken from the two letters after the prefix when the path is long
			// enough, else "ja".
			console_write_v("<!DOCTYPE html>"
			         + "<html lang=\"" + (cgi_z_p.length(s_si) <= begin+7 ? "ja" : System.Net.WebUtility.HtmlEncode(cgi_z_p.lower_s(cgi_z_p.substring3_s(s_si,begin+5,2)))) + "\">"
				     + "<head>"
				     + "<meta charset=\"UTF-8\">");
				     
			console_write_v("<style type=\"text/css\"><!--");
			console_write_v(".bold,.BOLD{font-weight:bold}");
			console_write_v(".black,.BLACK{color:white;background:black}");
			console_write_v(".silver,.SILVER{color:black;background:silver}");
			console_write_v(".gray,.GRAY{color:white;background:gray}");
			console_write_v(".white,.WHITE{color:black;background:white}");
			console_write_v(".maroon,.MAROON{color:white;background:maroon}");
			console_write_v(".red,.RED{color:white;background:red}");
			console_write_v(".purple,PURPLE{color:white;background:purple}");
			console_write_v(".fuchsia,.FUCHSIA{color:black;background:fuchsia}");
			console_write_v(".green,.GREEN{color:white;background:green}");
			console_write_v(".lime,.LIME{color:black;background:lime}");
			console_write_v(".olive,.OLIVE{color:white;background:olive}");
			console_write_v(".yellow,.YELLOW{color:black;background:yellow}");
			console_write_v(".navy,.NAVY{color:white;background:navy}");
			console_write_v(".blue,.BLUE{color:white;background:blue}");
			console_write_v(".teal,.TEAL{color:white;background:teal}");
			console_write_v(".aqua,.AQUA{color:black;background:aqua}");
			console_write_v("--></style>");
		}

		string work_s = "???";
		cgi_z_p.person_s = " (CGI)";

		// The loop runs at most once; break serves as a jump to the shared abort at the end.
		while( true )
		{
			if( index == -1 )  break;

			// At least 18 characters must lie between begin and the last '.': 5 prefix, 2
			// language, 1 underscore, 10 job.
			if( begin + 18 > index )
			{
				work_s = "length(over 18)";
				break;
			}

			cgi_z_p.cgi_info_begin_s    = cgi_z_p.substring3_s(s_si,0,begin+8);
			cgi_z_p.cgi_info_job_s      = cgi_z_p.upper_s(cgi_z_p.substring3_s(s_si,begin+8,10));
			cgi_z_p.cgi_info_end_s      = cgi_z_p.substring2_s(s_si,index);

			if( cgi_z_p.e2s_b("real_",cgi_z_p.substring3_s(cgi_z_p.cgi_info_begin_s,begin,5)) )
				cgi_z_p.test_s = "REAL";
			else if( cgi_z_p.e2s_b("test_",cgi_z_p.substring3_s(cgi_z_p.cgi_info_begin_s,begin,5)) )
				cgi_z_p.test_s = "TEST";
			else
			{
				work_s = "real_/test_";
				break;
			}

			if( cgi_z_p.at_s_c(cgi_z_p.cgi_info_begin_s, begin+7 ) != '_' )
			{
				work_s = "not(_,8)";
				break;
			}

			cgi_z_p.lang_s  = cgi_z_p.upper_s(cgi_z_p.substring3_s(cgi_z_p.cgi_info_begin_s, begin+5, 2));
			if( !this.job_b(cgi_z_p.cgi_info_job_s) )
			{
				work_s = "not found job";
				break;
			}
			
			string post_s = "";
			
			// GET data comes from QUERY_STRING. Other methods read the number of characters given
			// by CONTENT_LENGTH from standard input, and an exception keeps whatever was read so
			// far.
			string request_s = cgi_z_p.environment_s("REQUEST_METHOD");
			if( request_s == null )  request_s = "";
			
			if( cgi_z_p.e2s_b(request_s,"GET") )
			{
				// http://host.example/app.cgi/real_ja_TIME______8000?ccc=%B0160%83I

		 		post_s = cgi_z_p.environment_s("QUERY_STRING");
		 		if( post_s == null )  post_s = "";
			}
			else
			{
				// http://host.example/app.cgi/real_ja_TIME______8000 ccc=%B0160%83I
				string leng_s = cgi_z_p.environment_s("CONTENT_LENGTH");
				if( leng_s == null )  leng_s = "";
				if( !cgi_z_p.e2s_b(leng_s,"") )
				{
					int leng_i = cgi_z_p.to_int1s_i(leng_s);
					try
					{
						for( i = 0; i < leng_i; i++ )
						{
							post_s += (char)Console.Read();
						}
					}
					catch(Exception)
					{
					}
				}
			}
			if( !cgi_z_p.e2s_b(post_s,"") )
			{
				// post_sxi :=
				// '#_PERSON=ccc&#_PASSWORD=ccc&#_JOB=IDENTIFICATION/30&PIN_NO=%B0160%83I&PLACE_NO=ccc&TABLE_NO=1&NUMBER=ccc&PERSON_NO=ccc&PASSWORD=ccc&Pccc=PRODUC&Occc=#RE&Occc=#DEc&ccc=201703031536_JP83CE03_0_001&CUT_ccc=ccc&line=1'

				string[]  post_sxi = cgi_z_p.split_sx(post_s,'&');

				ii_zz_l   name_n     = new ii_zz_l();
				ii_zz_l   value_n    = new ii_zz_l();
				string[]  name_dec_si_sx;

				// Each '&'-separated pair is split, then its name and value are percent-decoded;
				// the first pair that fails stops the loop and makes the method return false.
				for( i = 0; i < cgi_z_p.count_sx_i(post_sxi); i++ )
				{
					if( !cgi_z_mt_p.name_value_b(name_n, value_n, post_sxi[i]) )
					{
						abort_v("NAME=VALUE["+post_sxi[i]+"]");
						sw_b = false;
						break;
					}

					if( !decode_b(name_n, name_n.s) )
					{
						abort_v("ENCODE NAME["+post_sxi[i]+"]");
						sw_b = false;
						break;
					}

					if( !decode_b(value_n, value_n.s) )
					{
						abort_v("ENCODE VALUE["+post_sxi[i]+"]");
						sw_b = false;
						break;
					}

					// A decoded name without '=' is stored in upper case; a name holding '=' is
					// split on ',' into further name=value pairs stored as they are. A failed
					// store makes the result false, but parsing continues.
					if( cgi_z_p.index2c_i(name_n.s,'=') == -1 )                  // to_array
					{
						if( !common_set_data_n(cgi_z_p.upper_s(name_n.s), value_n.s) )  sw_b = false;
					}
					else
					{
						name_dec_si_sx = cgi_z_p.split_sx(name_n.s, ',');

						for( ip = 0; ip < cgi_z_p.count_sx_i(name_dec_si_sx); ip++ )
						{
							cgi_z_mt_p.name_value_b(name_n, value_n, name_dec_si_sx[ip]);
							if( !common_set_data_n(name_n.s, value_n.s) )  sw_b = false;
						}
					}
				}
				return sw_b;
			}
			// A request without form data is accepted as is.
			return true;
		}
		abort_v("PATH_INFO(" + work_s + ")");
		return false;
	}


	/// <summary>
	/// Handles the reserved names: #_JOB is upper-cased, must pass job_b and becomes the job;
	/// #_PERSON and #_PASSWORD are kept for password_v. Any other name goes to
	/// cgi_z_mt_p.common_set_data_n, and only the job check can fail.
	/// </summary>
	private bool common_set_data_n(string name_si, string value_si)
	{
		if( cgi_z_p.e2s_b(name_si, "#_JOB") )
		{
			value_si = cgi_z_p.upper_s(value_si);
			if( !job_b(value_si) )
			{
				abort_v("_JOB[" + value_si + "]");
				return false;
			}
			cgi_z_p.job_cgi_s = cgi_z_p.job_s = value_si;
		}
		else if( cgi_z_p.e2s_b(name_si, "#_PERSON") )
		{
			cgi_z_p.person_cgi_s = value_si;
		}
		else if( cgi_z_p.e2s_b(name_si, "#_PASSWORD") )
		{
			cgi_z_p.password_cgi_s = value_si;
		}
		else
		{
			cgi_z_mt_p.common_set_data_n(name_si,value_si);
		}
		return true;
	}


	/// <summary>
	/// Besides the pattern, a first letter W, X or Y is refused by the range test before the loop;
	/// ABCD801234 passes. On success the code becomes both job_s and job_cgi_s.
	/// </summary>
	public bool job_b(string s_si)                  // JOB(10) == [A-Z]{4} + "80" + [0-9]{4}
	{
		int i = 0;

		if( cgi_z_p.length(s_si) != 10 )  return false;

		if( 'V' < cgi_z_p.at_s_c(s_si, 0) && 'Z' > cgi_z_p.at_s_c(s_si, 0) )  return false;

		for( i = 0; i < 4; i++ )
		{
			if( 'A' > cgi_z_p.at_s_c(s_si, i) || 'Z' < cgi_z_p.at_s_c(s_si, i) )  return false;
		}
		if( cgi_z_p.at_s_c(s_si, 4) != '8' || cgi_z_p.at_s_c(s_si, 5) != '0' )  return false;
		for( i = 6; i < 10; i++ )
		{
			if( '0' > cgi_z_p.at_s_c(s_si, i) || '9' < cgi_z_p.at_s_c(s_si, i) )  return false;
		}
		cgi_z_p.job_cgi_s = cgi_z_p.job_s = s_si;
		return true;
	}


	/// <summary>
	/// '+' becomes a space, "%hh" becomes one byte, and other characters are cut to their low byte.
	/// The bytes are then read as UTF-8 and trimmed into s_ni.s, so "a%41+b" gives "aA b".
	/// </summary>
	private bool decode_b(ii_zz_l s_ni, string s_si)
	{
		int              i = 0;
		int              j;
		byte[]           z_bx;

		System.Text.Encoding enc = System.Text.Encoding.GetEncoding("UTF-8");

		ArrayList        dec_si_ax = new ArrayList();

		i = 0;
		while( i < cgi_z_p.length(s_si) )
		{
			if( cgi_z_p.at_s_c(s_si, i) != '%' )
			{
				cgi_z_p.add_b(dec_si_ax, (byte)(cgi_z_p.at_s_c(s_si, i) == '+' ? 32 : cgi_z_p.at_s_c(s_si, i)));
				i++;
			}
			else
			{
				// i first jumps past '%' and both hex digits, so i-2 is the first digit; if the
				// jump passes the end, the escape is incomplete, so "%4" returns false.
				i += 3;
				if( i <= cgi_z_p.length(s_si) )  cgi_z_p.add_b(dec_si_ax, (byte)cgi_z_p.to_int2s_i(cgi_z_p.substring3_s(s_si, i-2, 2), 16));
				else  return false;
			}
		}
		z_bx = new byte[cgi_z_p.count_b_i(dec_si_ax)];
		for( j = 0; j < cgi_z_p.count_b_i(dec_si_ax); j++ )  z_bx[j] = cgi_z_p.at_b(dec_si_ax,j);
		s_ni.s = cgi_z_p.trim_s(enc.GetString(z_bx));
		return true;
	}


	/// <summary>
	/// Marks non-REAL pages with a purple banner; end_v calls it again so it appears at both top
	/// and bottom.
	/// </summary>
	public void test_v()
	{
		if( !cgi_z_p.e2s_b(cgi_z_p.test_s,"REAL") )
		{
			console_write_v("<div class=\"purple\">");
			console_write_v("*(test)*(test)*(test)*<br>");
			console_write_v("*(test)*(test)*(test)*</div>");
		}
	}


	/// <summary>
	/// Moves sw_cgi from 1 to 2 by closing the head and opening the body; later calls do nothing,
	/// so every writer can call it first.
	/// </summary>
	public void body_v()
	{
		if( cgi_z_p.sw_cgi == 1 )
		{
			cgi_z_p.sw_cgi = 2;
			console_write_v("</head><body>");
			test_v();
		}
	}


	/// <summary>
	/// Opens the body if needed, then closes the page once as sw_cgi goes from 2 to 3; fine_v
	/// reaches this on every exit of a CGI run.
	/// </summary>
	public void end_v()
	{
		body_v();
		if( cgi_z_p.sw_cgi == 2 )
		{
			cgi_z_p.sw_cgi = 3;
			test_v();
			console_write_v("</body></html>");
		}
	}


	public void error_v(string s_si)
	{
		body_v();
		console_write_v("<div class=\"red\">*ERROR* " + s_si + "</div>");
	}


	/// <summary>
	/// Writes the HTML-encoded message in a red block and also passes it to error_log_v.
	/// </summary>
	public void abort_v(string s_si)
	{
		body_v();
		console_write_v("<div class=\"red\">");
		console_write_v("********************************************************************************<br>");
		console_write_v("**********************( program error )********************************************<br>");
		console_write_v(System.Net.WebUtility.HtmlEncode(s_si) + "<br>");
		console_write_v("********************************************************************************<br>");
		console_write_v("********************************************************************************</div>");

		cgi_z_mt_p.error_log_v(s_si);
	}


	/// <summary>
	/// Writes a form that posts back to the last path segment with the job in a hidden field;
	/// person and password inputs appear only for security J, P or A.
	/// </summary>
	public void form_v(string s_si)
	{
		if( form_b )  return;
		form_b = true;

		body_v();
		console_write_v("<form action=\"" + System.Net.WebUtility.HtmlEncode(cgi_z_p.substring2_s(cgi_z_p.cgi_info_s,begin)) + "\" method=\"post\">");          // temporary
		console_write_v("<input type=\"hidden\" name=\"_job\" value=\"" + cgi_z_p.lower_s(cgi_z_p.job_cgi_s) + "\">");
		console_write_v("<br>" + s_si);
		if( cgi_z_p.e4s_b(cgi_z_p.menu_security_s,"J","P","A") )
		{
			console_write_v("<br>PERSON <input type=\"text\" name=\"_person\" size=\"8\" maxlength=\"8\"");
			console_write_v(" value=\"" + System.Net.WebUtility.HtmlEncode(cgi_z_p.person_cgi_s) + "\">");
			console_write_v("PASSWORD <input type=\"password\" name=\"_password\" size=\"16\" maxlength=\"16\">");
		}
		else console_write_v("<br><br>");
		console_write_v("<input type=\"submit\" value=\"EXECUTION\"></form>");
	}


	/// <summary>
	/// For security J, P or A, checks credentials with password_b(0); on failure it shows an error
	/// and clears cgi_password_b, but the caller carries on.
	/// </summary>
	public void password_v()
	{
		if( cgi_z_p.e4s_b(cgi_z_p.menu_security_s,"J","P","A") && !cgi_z_mt_p.program_p.password_b(0) )
		{
			error_v("PERSON OR PASSWORD");                                    // $Z2_MENU
			cgi_z_p.cgi_password_b = false;
		}
	}
}
