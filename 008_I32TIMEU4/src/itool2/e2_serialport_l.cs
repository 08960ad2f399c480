//20230210☆
using System;
using System.IO.Ports;    //SerialPort

/// <summary>
/// Drives one serial port for the caller and reports every failure through z_p.err_s instead of
/// throwing. open_b parses a comma-separated settings string, builds and opens the port, and only
/// on success sets sw_SerialPort to 1. write_b and read do nothing until that flag is set. An
/// exception in open, write or read calls close_v, which disposes the port and clears the flag, so
/// the caller must call open_b again before more I/O.
/// </summary>
public class ii_serialport_l
{
  ii_z_l  z_p;
  /// <summary>
  /// 0 means closed and 1 means open; only the last step of a successful open_b sets 1.
  /// </summary>
  int sw_SerialPort=0;
  SerialPort SerialPort_n = null;
  public ii_serialport_l( ii_z_l z_ni )
  {
    z_p = z_ni;
  }
  ////////////////////////////////////////////////////////////////////////
  public bool write_b( string data_si )
  {
    if ( sw_SerialPort == 0 )
    {
      z_p.err_s="not open serialport";return false;
    }
    try
    {
      SerialPort_n.Write(data_si);
    }
    catch (Exception err1)
    {
      z_p.err_s = z_p.message_s(err1);
      // The port is closed after a failed write, so each later call fails with "not open
      // serialport" until open_b succeeds again.
      close_v();return false;
    }
    return true;
  }
  ////////////////////////////////////////////////////////////////////////
  public string data_s="";
  /// <summary>
  /// Returns 0 on success or 5 on failure; the characters read are left in data_s.
  /// </summary>
  public int read( int i_ii )
  {
    //0:OK,5:シリアルポートが未使用,
    if ( sw_SerialPort == 0 )
    {
      z_p.err_s = "not open serialport";return 5;
    }
    try
    {
      // The buffer is sized to the requested count i_ii, and the whole buffer is passed to
      // z_p.to_cx_s.
      char [] data_c = new char[i_ii];
      SerialPort_n.Read(data_c, 0/*offset*/, i_ii/*count*/);
      data_s = z_p.to_cx_s(data_c,i_ii);

    }
    catch (Exception err1)
    {
      z_p.err_s = z_p.message_s(err1);
      close_v();return 5;
    }
    return 0;
  }
  ////////////////////////////////////////////////////////////////////////
  public string file_s = "";
  public bool open_b( string s1_si, string s2_si )
  {
    //s1_si
    //COM
    //COM,
    //COM,Baud
    //COM,Baud,Parity
    //COM,Baud,Parity,DataBit
    //COM,Baud,Parity,DataBit,StopBit

    //s2_si
    //Encoding
    if ( sw_SerialPort != 0 )
    {
         z_p.err_s="alread open serialport";return false;
    }
    // Example: "COM3,19200,EVEN" gives port COM3, 19200 baud and even parity, with the defaults of
    // 8 data bits and one stop bit.
    String [] p1_s = z_p.split_sx(s1_si,',');
    file_s = p1_s[0];
    int    baud_i = 9600;
    if ( 1 < z_p.count_sx_i( p1_s ) )
    {
      baud_i = z_p.to_int_check( p1_s[1],'-',0,1 );
      // If the number check fails, open_b returns before any port is created.
      if ( z_p.return_b == false ) return false;
    }
    Parity parity;

    // A missing parity field defaults to NONE.
    String s_s = ( 2 < z_p.count_sx_i( p1_s) ) ? z_p.upper_s( p1_s[2] ) : "NONE" ;
    if      ( z_p.e2s_b( s_s,"EVEN")  ) parity = Parity.Even;
    else if ( z_p.e2s_b( s_s,"MARK")  ) parity = Parity.Mark;
    else if ( z_p.e2s_b( s_s,"NONE")  ) parity = Parity.None;
    else if ( z_p.e2s_b( s_s,"ODD")   ) parity = Parity.Odd;
    else if ( z_p.e2s_b( s_s,"SPACE") ) parity = Parity.Space;
    else
    {
      z_p.err_s="(Parity=" + p1_s[2] + ")(EVEN,MARK,NONE,ODD,SPACE) error";
      return false;
    }

    int     dataBit_i = 8;
    if ( 3 < z_p.count_sx_i( p1_s ) )
    {
      dataBit_i = z_p.to_int_check( p1_s[3],'-',0,1 );
      if ( z_p.return_b == false ) return false;
    }
    // A missing stop-bit field defaults to ONE.
    s_s = ( 4 < z_p.count_sx_i( p1_s) ) ? z_p.upper_s(p1_s[4]) : "ONE";
    StopBits stopbit;
    if      ( z_p.e2s_b( s_s,"NONE")         ) stopbit = StopBits.None;
    else if ( z_p.e2s_b( s_s,"ONE")          ) stopbit = StopBits.One;
    else if ( z_p.e2s_b( s_s,"ONEPOINTFIVE") ) stopbit = StopBits.OnePointFive;
    else if ( z_p.e2s_b( s_s,"TWO")          ) stopbit = StopBits.Two;
    else
    {
      z_p.err_s="(StopBits=" + p1_s[4] + ")(NONE,ONE,ONEPOINTFIVE,TWO) Error";
      return false;
    }
    try
    {
      SerialPort_n
       = new SerialPort( file_s,baud_i, parity, dataBit_i, stopbit );

      // The value "/" keeps the SerialPort default encoding; any other value is handed to
      // z_p.encoding_n.
      if ( z_p.e2s_b( s2_si,"/") == false ) SerialPort_n.Encoding = z_p.encoding_n(s2_si);

      SerialPort_n.Open();
      SerialPort_n.DtrEnable = true;
      SerialPort_n.RtsEnable = true;
    }
    catch(Exception err1)
    {
      z_p.err_s=z_p.message_s(err1);
      // The port may already be constructed here, so close_v is called to dispose it.
      close_v();return false;
    }
    sw_SerialPort=1;
    return true;
  }
  /// <summary>
  /// Any exception is swallowed, including the one from a port that was never created, and the flag
  /// is cleared in every case.
  /// </summary>
  public void close_v()
  {
    try
    {
      SerialPort_n.Close();
      SerialPort_n.Dispose();
    }
    catch(Exception){}
    sw_SerialPort=0;
  }
  ////////////////////////////////////////////////////////////////////////
}
