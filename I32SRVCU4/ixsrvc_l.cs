using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;

[RunInstaller(true)]
public class installer : Installer
{
  private ServiceInstaller
  service;
  private ServiceProcessInstaller
  process;

  public installer()
  {
    process = new ServiceProcessInstaller();
    service = new ServiceInstaller();

    process.Account = ServiceAccount.LocalSystem;
    service.StartType = ServiceStartMode.Automatic;
    service.ServiceName = "ixsrvc_l";
    Installers.Add(service);
    Installers.Add(process);
  }
}

//*************************************************** ixsrvc_l.cs

public class ixsrvc_l : ServiceBase
{
  private System.ComponentModel.Container components = null;
  ii_z_l
  z_n;
  ii_z_l
  z_p;
  Thread
  Thread_6_n;
  ii_srvc_l
  srvc_6_n;
  Thread
  Thread_4_n;
  ii_srvc_l
  srvc_4_n;

  public ixsrvc_l()
  {
    z_n = new ii_z_l("SRVC");
    z_p = z_n;
    components = new System.ComponentModel.Container();
    AutoLog = false;
    ServiceName = z_p.service_name_s;
    z_p.srvc_log_file_v(0, "Begin");
    try
    {
      srvc_6_n = new ii_srvc_l(z_p, 6);
      Thread_6_n = new Thread(srvc_6_n.go_v);
    }
    catch(Exception e)
    {
      z_p.srvc_log_file_v(9, "Thread(6)new thread" +
                            z_p.message_s(e));
    }
    try
    {
      srvc_4_n = new ii_srvc_l(z_p, 4);
      Thread_4_n = new Thread(srvc_4_n.go_v);
    }
    catch(Exception e)
    {
      z_p.srvc_log_file_v(9, "Thread(4)new thread" +
                            z_p.message_s(e));
    }
  }

  public static void Main()
  {
    ServiceBase[]
    ServicesToRun = new ServiceBase[] { new ixsrvc_l() };
    Run(ServicesToRun);
  }

  protected override void Dispose(bool disposing_bi)
  {
    if (disposing_bi)
    {
      if (components != null)
        components.Dispose();
    }
    base.Dispose( disposing_bi );
  }

  protected override void OnStop()
  {
    z_p.srvc_log_file_v(1, "Stop");
    try
    {
      srvc_6_n.abort();
      Thread_6_n.Abort();
    }
    catch(Exception e)
    {
      z_p.srvc_log_file_v(9, "Abort(4)" +
                            z_p.message_s(e));
    }
    try
    {
      srvc_4_n.abort();
      Thread_4_n.Abort();
    }
    catch(Exception e)
    {
      z_p.srvc_log_file_v(9, "Abort(6)" +
                            z_p.message_s(e));
    }
  }

  protected override void OnStart(string[] args)
  {
    z_p.sleep_v(3000);
    z_p.srvc_log_file_v(1, "Start");
    try
    {
      Thread_6_n.Start();
    }
    catch(Exception e)
    {
      z_p.srvc_log_file_v(9, "Start(4)" +
                            z_p.message_s(e));
    }
    try
    {
      Thread_4_n.Start();
    }
    catch(Exception e)
    {
      z_p.srvc_log_file_v(9, "Start(6)" +
                            z_p.message_s(e));
    }
  }
}

class ii_srvc_l
{
  private Socket Socket_n = null;
  private ii_z_l z_p;
  private int ip46;
  private Thread t;

  public ii_srvc_l(ii_z_l z_ni, int ip46_i)
  {
    z_p = z_ni; ip46 = ip46_i;
  }

  public void go_v()
  {
    try
    {
      IPEndPoint end_point;
      end_point = new IPEndPoint(4 == ip46 ? IPAddress.Any : IPAddress.IPv6Any, z_p.SERVICE_PORT_NO);
      Socket_n = new Socket(end_point.Address.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
      Socket_n.ExclusiveAddressUse = false;
      Socket_n.Bind(end_point);
      Socket_n.Listen(System.Int32.MaxValue);
    }
    catch (Exception e)
    {
      z_p.srvc_log_file_v(9, "Socket(" + ip46 + ")Listen/" +
                          z_p.message_s(e));
      return;
    }
    while (true)
    {
      try
      {
        Socket socket_n = Socket_n.Accept();
        ii_srvc2_l x = new ii_srvc2_l(socket_n, new ii_z_l("SRVC")); // a request's fields for its thread alone
        t = new Thread(new ThreadStart(x.go_v));
        t.Start();
      }
      catch (Exception e)
      {
        z_p.srvc_log_file_v(9, "Socket(" + ip46 + ")start/" +
                            z_p.message_s(e));
      }
    }
  }

  public void abort()
  {
    try
    {
      Socket_n.Shutdown(SocketShutdown.Both);
      Socket_n.Close();
      t.Abort();
    }
    catch (Exception) {}
  }
}

class ii_srvc2_l
{
  private Socket Socket_n = null;
  private byte zero_y;
  private int put_length = 1;
  private byte[] put_yx, get_yx;
  private int get_length;
  private ii_z_l z_p;
  private ii_socket_l socket_n;

  public ii_srvc2_l(Socket Socket_ni, ii_z_l z_ni)
  {
    z_p = z_ni; Socket_n = Socket_ni;
    get_yx = new byte[1026];
    put_yx = new byte[1026];
    zero_y = 48;
    put_yx[0] = zero_y;
    socket_n = new ii_socket_l(z_p);
  }

  public void go_v()
  {
    string command = "";
    string tmpfile_name = "";
    string value, svd, bat_name, path_s, time;
    int rc = 0;
    do
    {
      try
      {
        get_length = Socket_n.Receive(get_yx, get_yx.Length, SocketFlags.None);
      }
      catch (Exception e)
      {
        z_p.err_s = "receive/" + z_p.message_s(e);
        rc = 1;
        break;
      }
      svd = z_p.to_utf8_s(get_yx, 1, get_length - 1);
      if(z_p.length(svd) < 15)
      {
        z_p.err_s = "Password error(Length)";
        rc = -1;
        break;
      }
      time = z_p.substring3_s(z_p.date_time_s(z_p.date_time_now_s(), 0), 8, 6);

      int time_count;
      for(time_count = 0; 10 > time_count; time_count++)
      {
        if(z_p.e2s_b(z_p.substring3_s(svd, 0, 15),
                z_p.password_n.pwd15_server_name_s(z_p.substring2_s(svd, 15) + time)))
            break;
        time = z_p.before_one_sec_s(time);
      }
      if(10 <= time_count)
      {
        z_p.err_s = "Password error";
        rc = -1;
        break;
      }
      svd  = z_p.substring2_s(svd, 16);
      if(!z_p.dot_dot_check_b(svd))
      {
        z_p.err_s = "../ found";
        rc = -1;
        break;
      }
      if(zero_y != get_yx[0])
      {
        z_p.err_s = z_p.substring2_s(svd, 1);
        rc = -1;
        break;
      }
      string[] s_arg_sx = z_p.split_sx(svd, ' ');
      if(7 > z_p.count_sx_i(s_arg_sx))
      {
        z_p.err_s = z_p.substring2_s(svd, 1);
        rc = -1;
        break;
      }
      command = s_arg_sx[0];
      value = s_arg_sx[1];
      z_p.lang_system_s = s_arg_sx[3];
      z_p.test_s        = s_arg_sx[4];
      z_p.system_s      = s_arg_sx[5];
      bat_name          = s_arg_sx[z_p.count_sx_i(s_arg_sx) - 1]; // the {file} operand
      if(7 < z_p.count_sx_i(s_arg_sx)) tmpfile_name = s_arg_sx[7];
      if(!z_p.e2s_b(command, "SERVER_BAT"))
      {
        path_s = z_p.get_tmp_path_s(z_p.dir_s, "TIME") + tmpfile_name;
        if(z_p.e2s_b(command, "SERVER_GET") && !z_p.e2s_b(value, "TMP"))
        {
          string dir_path;
          if(z_p.starts_with_b(value, "SHARE"))
          {
            dir_path = z_p.server_i_file_path_s() + z_p.dir_s + value;
          }
          else
          dir_path   = z_p.server_file_path_s() +
                      z_p.dir_s           + value + "_" +
                      z_p.test_s;
          path_s = dir_path + z_p.dir_s + tmpfile_name;
        }
        if('U' == z_p.os_c) path_s = z_p.replace_c_s(path_s, '\\', '/');
        else                path_s = z_p.replace_c_s(path_s, '/', '\\');

        if(z_p.e2s_b(command, "SERVER_GET"))
        {
          rc = socket_n.read(Socket_n, path_s);
          break;
        }
        try
        {
          Socket_n.Send(put_yx, put_length, SocketFlags.None);
        }
        catch (Exception e)
        {
          z_p.err_s = "Send/" + z_p.message_s(e);
          rc = 1;
          break;
        }
        rc = socket_n.write(Socket_n, path_s);
        break;
      }

      int i, j;
      for(i = j = 0; z_p.length(svd) > i && 2 > j; i++)
        if(' ' == z_p.at_s_c(svd, i)) j++;
      if(0 != (rc = z_p.server_bat(bat_name, value + " " + z_p.substring2_s(svd, i))))
        rc = -1;
    } while (false);

    if(-1 == rc || z_p.e3s_b(command, "SERVER_PUT", "SERVER_BAT"))
    {
      if(-1 == rc)
      {
        svd = "9" + z_p.err_s;
        put_yx = z_p.to_utf8_yx(svd);
        put_length = put_yx.Length;
      }
      try
      {
        Socket_n.Send(put_yx, put_length, SocketFlags.None);
      }
      catch (Exception e)
      {
        z_p.err_s = "send2/" + z_p.message_s(e);
        rc = 1;
      }
    }
    try
    {
      Socket_n.Shutdown(SocketShutdown.Both);
    }
    catch (Exception) {}
    try
    {
      Socket_n.Close();
    }
    catch (Exception) {}
    if(1 == rc && !z_p.e2s_b(z_p.err_s, ""))
      z_p.srvc_log_file_v(9, z_p.err_s);
  }
}
