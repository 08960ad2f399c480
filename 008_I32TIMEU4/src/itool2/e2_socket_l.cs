//20230212☆
using System;
using System.IO;
using System.Net;         //IPHostEntry,IPEndPoint
using System.Net.Sockets; //Socket
using System.Text;        //Encoding

/// <summary>
/// Moves short messages and whole files over sockets. send fires one UDP datagram at each host in a
/// semicolon-separated list. client opens a TCP connection to z_p.server_name_s, sends a command
/// line, and then, depending on cmd_si, hands the socket to read to upload a file or to write to
/// download one. read and write share a block protocol: each message starts with a status byte, '0'
/// for OK, followed by up to 1024 data bytes, and the receiver answers each block with a one-byte
/// '0'. A message holding only the status byte marks end of file. The return codes are 0 for
/// success, 1 for a network or remote error and -1 for a local file error.
/// </summary>
public class ii_socket_l
{
  ii_z_l z_p;
  string computer_name_s = "";
  public ii_socket_l( ii_z_l z_ni )
  {
    z_p = z_ni;
  }
  /// <summary>
  /// Returns 0 if every host was sent the datagram and 1 if any host failed. Errors from all hosts
  /// are appended to err_s, each tagged with the host name in parentheses, and the loop keeps going
  /// after a failure.
  /// </summary>
  public int send(string no2_si,string name_si,string message_si)
  {
      Socket Socket_n=null;
      byte [] rcv_yx = new byte[1026];
      rcv_yx[0]=(byte)'0';

      String key_s="";
      int w_i=0;
      int s_i=0;
      int port_i = 0;
      String [] name_sx = z_p.split_sx(name_si,';');
      z_p.err_s = "";
      do
      {
        bool ok_b = true;
        computer_name_s = z_p.trim_s( name_sx[s_i] );
        try
        {
          // The port number is the text "654" followed by no2_si.
          port_i = z_p.to_int1s_i("654" + no2_si);
          // An empty host name is replaced by the local machine name.
          IPHostEntry IPHostEntry_ni = Dns.GetHostEntry(
               z_p.e2s_b(computer_name_s,"") ? Dns.GetHostName() : computer_name_s );

          // Addresses are tried from last to first. For UDP, Connect only sets the default remote
          // endpoint, so Connected becomes true without contacting the peer.
          for (int r_i = IPHostEntry_ni.AddressList.Length - 1; r_i >= 0; r_i--)
          {
            IPEndPoint IPEndPoint_ni = new IPEndPoint(IPHostEntry_ni.AddressList[r_i],port_i);

            Socket Socket_ni
              = new Socket( IPEndPoint_ni.AddressFamily, SocketType.Dgram, ProtocolType.Udp );
            Socket_ni.Connect( IPEndPoint_ni );
            if ( Socket_ni.Connected )
            {
              Socket_n = Socket_ni;
              break;
            }
          }
        }
        catch(Exception err1)
        {
          z_p.err_s=z_p.err_s + "(" + computer_name_s + ")" + z_p.message_s(err1);
          w_i=1;
          ok_b=false;
        }
        if ( ok_b && ( Socket_n == null || Socket_n.Connected == false ) )
        {
          z_p.err_s=z_p.err_s + "(" + computer_name_s + ")send{} Connect()";
          w_i=1;
          ok_b=false;
        }
        if ( ok_b )
        {
          // The fields are passed to z_p helpers with widths of 2, 4, 8, 10, 8, 15 and 128.
          key_s = z_p.fix_form_length_s(z_p.lang_s,2)
                + z_p.fix_form_length_s(z_p.test_s,4)
                + z_p.fix_form_length_s(z_p.system_s,8)
                + z_p.fix_form_length_s(z_p.job_s,10)
                + z_p.fix_form_length_s(z_p.person_s,8)
                + z_p.fix_form_length_s(z_p.upper_s( z_p.machine_name_s()),15)
                + z_p.set_form_length_s(message_si,128);

          // A prefix computed by pwd15_setup_s from the assembled fields is placed in front of
          // them.
          key_s = z_p.password_n.pwd15_setup_s(key_s)
                + key_s;

          rcv_yx = z_p.to_utf8_yx(key_s);
          try
          {
            Socket_n.Send(rcv_yx,rcv_yx.Length,0);
          }
          catch(Exception err1)
          {
            z_p.err_s=z_p.err_s + "(" + computer_name_s + ")" + z_p.message_s(err1);
            w_i=1;
            ok_b=false;
          }
        }
        if ( ok_b && Socket_n != null )
        {
          Socket_n.Shutdown(SocketShutdown.Both);
        }
        // Socket_n is reset to null so that the check for the next host does not see this host's
        // socket.
        if ( Socket_n != null )
        {
          Socket_n.Close();
          Socket_n=null;
        }
      } while ( ++s_i < z_p.count_sx_i(name_sx) );

      return w_i;
  }
  ////////////////////////////////////////////////////////////////////////
  public int read(Socket Socket_ni,string file_si)
  {
      FileStream FileStream_ni = null;
      BinaryReader BinaryReader_ni = null;
      byte [] tmp_yx = new byte[1026];
      byte [] snd_yx = new byte[1026];

      // snd_yx[0] keeps the '0' status for every block, and the file data always goes from index
      // 1.
      snd_yx[0]=(byte)'0';

      int tmp_i=0;
      int r_i=1;
      int w_i=0;
      int endr_i=0;

      try
      {	FileStream_ni = File.Open(file_si,FileMode.Open,FileAccess.Read,FileShare.Read);
        BinaryReader_ni = new BinaryReader( FileStream_ni );
      }
      catch( Exception error1 )
      {
        z_p.err_s = z_p.message_s(error1);
        w_i = -1;
        // Setting endr_i skips the loop, so a file that cannot be opened returns -1 without
        // sending anything.
        endr_i=1;
      }
      while ( 0 >= endr_i )
      {
        try
        {
      	    // r_i counts the data plus the status byte. At end of file Read returns 0, so r_i is 1
      	    // and the one-byte end marker is sent.
      	    r_i=BinaryReader_ni.Read(snd_yx, 1, 1024) + 1;
        }
        catch( Exception error1 )
        {
          z_p.err_s = z_p.message_s(error1);
          w_i=-1;
          break;
        }
        try
        {
          Socket_ni.Send(snd_yx,r_i,0);
          tmp_i=Socket_ni.Receive(tmp_yx,1026,0);
        }
        catch(Exception err1)
        {
          z_p.err_s = z_p.message_s(err1);
          w_i=1;
          break;
        }
        // A reply that does not start with '0' carries the peer's error text after its first byte.
        // For example, the reply "9disk full" sets err_s to "disk full".
        if ( snd_yx[0] != tmp_yx[0] )
        {
          if ( 1 < tmp_i )
          {
            z_p.err_s=z_p.to_utf8_s(tmp_yx,1,tmp_i-1);
          }
          else
          {
            z_p.err_s="";
          }
          w_i=1;
          break;
        }
        // The transfer stops once the one-byte end marker has been acknowledged.
        if ( r_i == 1 )  break;
      }
      try
      {
        if ( BinaryReader_ni != null ) BinaryReader_ni.Close();
        if ( FileStream_ni   != null ) FileStream_ni.Close();
      }
      catch( Exception ){}
      return w_i;
    }
  ////////////////////////////////////////////////////////////////////////
  public int write(Socket Socket_ni,string file_si)
  {
      FileStream FileStream_ni = null;
      BinaryWriter BinaryWriter_ni = null;
      byte [] tmp_yx =  new byte[1026];
      byte [] snd_yx =  new byte[1026];

      snd_yx[0]=(byte)'0';

      int r_i=0;
      int w_i=0;
      // sw_b records that this call created the file, so only a file created here is deleted on
      // failure.
      bool sw_b=false;
      while ( w_i == 0 )
      {
        try
        {
      	    r_i=Socket_ni.Receive(tmp_yx,1026,0);
        }
        catch(Exception err1)
        {
          z_p.err_s = z_p.message_s(err1);
          w_i=1;
          break;
        }
        if ( snd_yx[0] != tmp_yx[0] )
        {
          if ( 1 < r_i )
          {
            z_p.err_s =  z_p.to_utf8_s(tmp_yx,1,r_i-1);
          }
          else
          {
            z_p.err_s = "";
          }
          w_i=1;
          break;
        }
        // The file is created only when the first '0' message arrives, so a transfer that is
        // rejected at once creates no file. FileShare.Read lets other readers open the file while
        // it is being written.
        if ( FileStream_ni == null )
        {
       	//http://microsoft.public.jp.dotnet.framework.clr.narkive.com/GvHZl4ho/ single use of file
	try
        {
          FileStream_ni = new FileStream(file_si,FileMode.Create,FileAccess.Write,FileShare.Read);
          BinaryWriter_ni = new BinaryWriter(FileStream_ni);
        }
        catch(Exception error1)
        {
          z_p.err_s = z_p.message_s(error1);
          w_i=-1;
          break;
        }
	sw_b=true;
      }
      // A one-byte end marker, or 0 bytes after the peer closes, ends the transfer with w_i still
      // 0; the end marker gets no acknowledgement.
      if ( 1 >= r_i ) break;
      try
      {
        // Skips the status byte and writes only the data.
        BinaryWriter_ni.Write(tmp_yx, 1, r_i-1);
      }
      catch (Exception error1)
      {
        z_p.err_s = z_p.message_s(error1);
        w_i=-1;
        break;
      }
      try
      {
        Socket_ni.Send(snd_yx,1,0);
      }
      catch(Exception err1)
      {
        z_p.err_s = z_p.message_s(err1);
        w_i=1;
        break;
      }
    }
      try
      {
        if ( BinaryWriter_ni != null ) BinaryWriter_ni.Close();
        if ( FileStream_ni != null )   FileStream_ni.Close();
        // On any failure the partly written file is removed.
        if ( w_i != 0 )
        {
          if ( sw_b ) z_p.delete_file_b( file_si, "" );
        }
      }
      catch (Exception){}
      return w_i;
    }
    /// <summary>
    /// Returns 0 on success, 1 on a connection or remote failure, and -1 when the local file step
    /// fails.
    /// </summary>
    public int client(String cmd_si,String path_si,String file_si, ii_z_mt_l z_mt_ni)
    {
      ii_z_mt_l  w_mt_p= z_mt_ni;

      Socket Socket_n=null;

      byte [] r_dt=new byte[1026];
      byte [] s_dt=new byte[1026];
      s_dt[0]=(byte)'0';

      String w_s="";
      String s_s="";

      int rcv_i=0;
      int have_ip_i=0;
      IPHostEntry IPHostEntry_n=null;
      int r_i=0;
      int cc_i=0;
      // The states stored in r_i are cc_i=0 for connected, ss_i=1 for a session in progress and
      // oo_i=2 for no usable connection. The shutdown at the end runs only for states 0 and 1.
      int ss_i=1;
      int oo_i=2;
      int w_i=0;

      // The loop body runs once; each break is a structured exit that leaves r_i and w_i set.
      while(true)
      {
          computer_name_s = z_p.server_name_s;
          try
          {
            IPHostEntry_n=Dns.GetHostEntry(computer_name_s);

            for(have_ip_i=IPHostEntry_n.AddressList.Length-1;0 <= have_ip_i;have_ip_i=have_ip_i-1)
            {
              IPEndPoint IPEndPoint_ni = new IPEndPoint( IPHostEntry_n.AddressList[have_ip_i],z_p.SERVICE_PORT_NO);

              Socket Socket_ni= new Socket(IPEndPoint_ni.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
              try
              {
                Socket_ni.Connect(IPEndPoint_ni);
              }
              catch(Exception err1)
              {
                // Inside the loop have_ip_i is never negative, so a failed Connect moves on to the
                // next address.
                if ( 0 <= have_ip_i ) continue;
                z_p.err_s=z_p.message_s(err1);
                w_i = 1;
                r_i=oo_i;
                break;
              }
              if ( Socket_ni.Connected )
              {
                Socket_n=Socket_ni;
                r_i=cc_i;
                break;
              }
            }
            if ( cc_i != r_i )  break;          //ExitWhile
            // Every address was tried without a connection.
            if ( 0 > have_ip_i )
            {
              z_p.err_s="Connect(" + computer_name_s + ")";
              w_i=1;
              r_i=oo_i;
              break;
            }
          }
          catch(Exception err2)
          {
            z_p.err_s=z_p.message_s(err2);
            w_i=1;
            r_i=oo_i;
            break;
          }
          if ( Socket_n == null || Socket_n.Connected == false )
          {
            z_p.err_s="Connected(" + IPHostEntry_n.AddressList[have_ip_i] + ")";
            w_i=1;
            r_i=oo_i;
            break;
          }
          // Example: cmd "GET", path "/a/" and file "x.txt" give "0GET /a/" followed by the
          // bat_param_s text and then "x.txt".
          w_s = "0"
              + cmd_si + " "
              + path_si +  w_mt_p.bat_param_s() + file_si;

          // The text from pwd15_server_name_s is computed over the command plus
          // z_p.substring3_s(sql_time_s(),8,6). The leading "0" makes the sent message start with
          // an OK status byte.
          w_s = "0"
              + z_p.password_n.pwd15_server_name_s(w_s + z_p.substring3_s(w_mt_p.sql_n.sql_time_s(),8,6))
              + w_s;

          s_dt = z_p.to_utf8_yx(w_s);
          try
          {
            Socket_n.Send(s_dt,s_dt.Length,0);
          }
          catch(Exception err1)
          {
            z_p.err_s=z_p.message_s(err1);
            w_i=1;
            r_i=ss_i;
            break;
          }

	  // SERVER_PUT and SERVER_BAT wait for the server's acknowledgement first. SERVER_BAT ends
	  // after it without any file transfer.
	  if ( z_p.e3s_b(cmd_si,"SERVER_PUT","SERVER_BAT") )
	  {
	    try
	    {
            rcv_i=Socket_n.Receive(r_dt,1026,0);
            }
	    catch(Exception err1)
	    {
	      z_p.err_s=z_p.message_s(err1);
	      w_i=1;
	      r_i=ss_i;
	      break;
            }
            if ( s_dt[0] != r_dt[0] )
            {
              if ( 1 < rcv_i )
              {
                z_p.err_s=z_p.to_utf8_s(r_dt,1,rcv_i-1);
	      }
              else
              {
                z_p.err_s="";
	      }
              w_i=1;
              r_i=ss_i;
              break;
            }
	    if ( z_p.e2s_b(cmd_si,"SERVER_BAT") )
	    {
	      r_i=ss_i;
	      break;
	    }
	  }

          // The local file lives in the temp path built from z_p.dir_s.
          s_s=  z_p.get_tmp_path_s( z_p.dir_s) + file_si;

	  // SERVER_PUT uploads the local file through read; every other command downloads into it
	  // through write.
	  if ( z_p.e2s_b(cmd_si,"SERVER_PUT")==false )
          {
            w_i=write(Socket_n,s_s);
          }
          else
	  {
	    w_i=read(Socket_n,s_s);
          }

          if ( w_i == -1 )
	  {
	    // A local file error is reported to the server as status '9' plus the text. This matches
	    // the non-'0' check in read and write on the other side.
	    w_s="9"+z_p.err_s;
            s_dt = z_p.to_utf8_yx(w_s);
            try
            {
              Socket_n.Send(s_dt,s_dt.Length,0);
            }
            catch(Exception err1)
            {
              z_p.err_s=z_p.message_s(err1);
              w_i=1;
              r_i=ss_i;
              break;
            }
          }
  	  else
	  {
	    // After an upload, SERVER_PUT waits for one more acknowledgement from the server.
	    if ( z_p.e2s_b(cmd_si,"SERVER_PUT") )
            {
              try
              {
                rcv_i=Socket_n.Receive(r_dt,1026,0);
              }
	      catch(Exception err1)
	      {
	        z_p.err_s=z_p.message_s(err1);
	        w_i=1;
	        r_i=ss_i;
	        break;
              }
              if ( s_dt[0] != r_dt[0] )
              {
                if ( 1 < rcv_i )
                {
                  z_p.err_s=z_p.to_utf8_s(r_dt,1,rcv_i-1);
	        }
                else
                {
                  z_p.err_s="";
	        }
                w_i=1;
                r_i=ss_i;
                break;
              }
            }
	  }
          r_i=ss_i;
          break;
      }//_loop
      if ( ss_i >= r_i )
      {
          try
          {
        	Socket_n.Shutdown(SocketShutdown.Both);
          }
	  catch(Exception){}
      }
      try
      {
        if ( Socket_n != null )
        {
          Socket_n.Close();
          Socket_n=null;
        }
      }
      catch(Exception){}
      return w_i;
  }
}
