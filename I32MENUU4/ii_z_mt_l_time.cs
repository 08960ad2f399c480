// ii_z_mt_l: the TIME program's members (moved from u_i.cs)
public partial class ii_z_mt_l {

  private string old_jobg_begin_time_s = "";
  private string old_jobg_begin_job_s = "";
  private string old_jobg_begin_menu_s = "";
  private string old_end_time_s = "";
  private string old_end_job_s = "";
  private string old_end_menu_s = "";
  private string old_message_s = "*";
  public ii_cgi_l cgi_n = null;
  public string jobg_begin_time_s = "";
  public string jobg_begin_job_s = "";
  public string jobg_begin_menu_s = "";
  public string begin_time_s = "";
  public string end_time_s = "";
  private string now_time = "";
  public string jobg_job_s = "";
  private int countup = 0;
  public ii_z_mt_l( ii_z_l z_ni ) { set_v( z_ni ); }

  public int insert_time_log( string start_time_si, string job_si, string mark_si, string log_si ) {
    now_time = z_p.date_time_s( z_p.date_time_now_s(), 0 );
      if ( z_p.e2s_b( z_p.test_s, "TEST" ) || z_p.sw_cgi != 0 ) {
        return 0;
      } else {
        return sql_n.sql_dbo_zzzz1( "INSERT INTO " + sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_LOG_TABLE(" +
                                    z_insert_name_s() + ",SYSTEM_NOW_TIME,SYSTEM_HH,SYSTEM_MIN,SYSTEM_MENU0,SYSTEM_COUNT,SYSTEM_BEGIN_TIME,SYSTEM_START_TIME,SYSTEM_JOB,SYSTEM_MARK,SYSTEM_LOG)" +
                                    "VALUES(" + z_insert_value_s() + ",'" + now_time + "','" + z_p.hh_s + "'," +
                                    sql_char_s( z_p.mm_s ) + ",'" + z_p.substring3_s( job_si, 0, 4 ) + "'," + ( ++countup ) + "," +
                                    sql_char_s( jobg_begin_time_s ) + "," + sql_char_s( start_time_si ) +
                                    ",'" + job_si + "'," +  sql_char_s( mark_si ) + "," +
                                    sql_nchar_s( log_si ) + ")" );
    }
  }

  public int update_time( string status_si, string message_si ) {
    if ( z_p.sw_cgi != 0 ) {
      if ( z_p.e2s_b( status_si, "ERROR" ) )
        cgi_n.abort_v( message_si );
      return 0;
    }
    string s = "UPDATE " + sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE SET SYSTEM_" + z_p.test_s + "_STATUS=" + sql_char_s( status_si );
    if ( !z_p.e2s_b( old_jobg_begin_time_s, jobg_begin_time_s ) ) {
      old_jobg_begin_time_s = jobg_begin_time_s;    
      s = s + ",SYSTEM_" + z_p.test_s + "_BEGIN_TIME=" + sql_char_s( jobg_begin_time_s );
    }
    if ( !z_p.e2s_b( old_jobg_begin_job_s, jobg_begin_job_s ) ) {
      old_jobg_begin_job_s = jobg_begin_job_s;  
      s = s + ",SYSTEM_" + z_p.test_s + "_BEGIN_JOB=" + sql_char_s( jobg_begin_job_s );
    }
    if ( !z_p.e2s_b( old_jobg_begin_menu_s, jobg_begin_menu_s ) ) { 
      old_jobg_begin_menu_s = jobg_begin_menu_s;  
      s = s + ",SYSTEM_" + z_p.test_s + "_BEGIN_MENU=" + sql_nchar_s( jobg_begin_menu_s );
    }
    if ( !z_p.e2s_b( old_end_time_s, end_time_s ) ) {
      old_end_time_s = end_time_s;  
      s = s + ",SYSTEM_" + z_p.test_s + "_END_TIME=" + sql_char_s( end_time_s );
    }
    if ( z_p.e2s_b( old_end_job_s, z_p.job_s ) == false ) {
      old_end_job_s = z_p.job_s;  
      s = s + ",SYSTEM_" + z_p.test_s + "_END_JOB=" + sql_char_s( z_p.job_s );
    }
    if ( z_p.e2s_b( old_end_menu_s, z_p.job_name_s ) == false ) {
      old_end_menu_s = z_p.job_name_s;  
      s = s + ",SYSTEM_" + z_p.test_s + "_END_MENU=" + sql_nchar_s( z_p.job_name_s );
    }
    if ( z_p.e2s_b( old_message_s, message_si ) == false ) {
      old_message_s = message_si;  
      s = s + ",SYSTEM_" + z_p.test_s + "_MESSAGE=" + sql_nchar_s( message_si );
    }
    return sql_n.sql_dbo_zzzz1( s + " WHERE SYSTEM_HH=" + sql_char_s( z_p.hh_s ) + " AND SYSTEM_MIN=" + sql_char_s( z_p.mm_s ) );
  }

  public void time_send_v( string start_time_si, string job_si, string mark_si, string log_si ) {
    insert_time_log( start_time_si, job_si, mark_si, log_si );
    if ( z_p.sw_cgi != 0 )
      return;
    socket_n.send( "99", "", log_si );
    z_p.sleep_v( 3000 );
  }

}
