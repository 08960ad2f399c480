/*
 * Reads text files line by line, listens for one UDP datagram with a fixed-layout header, and
 * wraps a Windows Forms scroll bar. Each class reports errors through err_s on the shared ii_z_l
 * object. An ii_read_l must be opened with open_b before read is called, and read_close_v releases
 * it on error or when done. ii_receive_l.go_v binds a socket, waits for one accepted datagram,
 * copies its fields into ii_z_l, notifies the menu through timer_udp_v and then closes.
 * ii_scroll_l adds or removes its bar on the menu and forwards scroll events to the program
 * object.
 */
using System;
using System.Resources;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Security.Cryptography;
using System.Web;

public class ii_read_l
{
  ii_z_l read_z_p;
  /// <summary>
  /// A null stream means nothing is open; both read and open_b test this field.
  /// </summary>
  System.IO.FileStream read_FileStream_n = null;
  System.IO.StreamReader StreamReader_n = null;

  public string read_file_s = "";
  public string read_data_s = "";
  public string read_name_s = "";

  public ii_read_l(ii_z_l z_ni)
  {
    read_z_p = z_ni;
  }

  /// <summary>
  /// Returns 0 when read_data_s holds the next line and 1 at end of file, with read_data_s set to
  /// "". It returns 5 when no file is open or a read fails, and a failed read also closes the file.
  /// </summary>
  public int read()
  {
    if (read_FileStream_n == null) {
      read_z_p.err_s = "not open read";
      return 5;
    }
    try {
      while (true) {
        read_data_s = StreamReader_n.ReadLine();
        if (read_data_s == null) {
          read_data_s = "";
          return 1;
        }
        // A line whose only character has code 26 is skipped, and the next line is read instead.
        if (read_z_p.length(read_data_s) != 1 || read_z_p.at_s_c(read_data_s,0) != 26) break;
      }
    } catch(Exception e) {
      read_z_p.err_s = read_z_p.message_s(e);
      read_close_v();
      return 5;
    }
    return 0;
  }
  
  /// <summary>
  /// Returns false if a file is already open, if the encoding name resolves to null, or if the open
  /// fails; read may be called only after it returns true.
  /// </summary>
  public bool open_b(string file_si,string encoding_si)
  {
    if (read_FileStream_n != null) {
      read_z_p.err_s = "already open read";
      return false;
    }
    read_file_s = file_si;
    try {
      Encoding encoding = read_z_p.encoding_n(encoding_si);
      if (encoding == null) {
        read_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
        return false;
      }
      read_FileStream_n = File.Open(read_file_s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
      // An empty encoding name, or "/" when os_c is not 'W', uses the StreamReader default of
      // UTF-8 with byte order mark detection. The resolved encoding must still be non-null to get
      // here.
      if (read_z_p.e2s_b(encoding_si,"") || (read_z_p.e2s_b(encoding_si,"/") && read_z_p.os_c != 'W')) {
        StreamReader_n = new StreamReader(read_FileStream_n);
      } else {
        StreamReader_n = new StreamReader(read_FileStream_n, encoding);
      }
    } catch(Exception e) {
      read_z_p.err_s = read_z_p.message_s(e);
      read_close_v();
      return false;
    }
    return true;
  }

  /// <summary>
  /// Each close is caught on its own, so a failure on the reader still lets the stream close. Both
  /// fields are nulled so open_b can open a file again.
  /// </summary>
  public void read_close_v()
  {
    try {
      if (StreamReader_n != null) {
        StreamReader_n.Close();
      }
    } catch(Exception) {
    }
    try {
      if (read_FileStream_n != null) {
        read_FileStream_n.Close();
      }
    } catch(Exception) {
    }
    
    StreamReader_n    = null;
    read_FileStream_n = null;
  }

}

public class ii_receive_l
{
  ii_z_l z_p;
  ii_z_mt_l z_mt_p;
  int receive_port = 0;

  public System.Net.Sockets.Socket Socket_n;
  public int rc = 0;
  public int ip46 = 0;

  /// <summary>
  /// An ip46 of 4 binds the IPv4 any-address; any other value binds the IPv6 any-address.
  /// </summary>
  public ii_receive_l(int receive_port_ii, ii_z_l z_ni, ii_z_mt_l z_mt_ni, int ip46_ii)
  {
    Socket_n = null;
    receive_port = receive_port_ii;
    z_p = z_ni;
    z_mt_p = z_mt_ni;
    ip46 = ip46_ii;
  }

  public void go_v()
  {
    // Receive fills at most 1024 bytes of this buffer.
    byte[] receive_byte_a = new byte[1026];
    string receive_buff_s = "";
    int recbytes = 0;

    System.Net.IPEndPoint endPoint = null;
    try {
      endPoint = new System.Net.IPEndPoint((ip46 == 4 ? System.Net.IPAddress.Any : System.Net.IPAddress.IPv6Any),receive_port);
      Socket_n = new System.Net.Sockets.Socket(endPoint.Address.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
      Socket_n.Bind(endPoint);
    } catch(Exception e) {
      z_p.err_s = z_p.message_s(e);
      rc        = 1;
      close_v();
      return;
    }
    // A datagram that fails a check continues the wait for the next one. An accepted datagram or
    // an exception breaks out, so at most one datagram is acted on per call.
    while (true) {
      try {
        recbytes = Socket_n.Receive(receive_byte_a, 1024, SocketFlags.None);
        if (0 < recbytes) {
          receive_buff_s = z_p.to_utf8_s(receive_byte_a,0,recbytes);
        } else {
          receive_buff_s = "";
        }
        // The first 15 characters must equal pwd15_setup_s applied to the rest of the text, or the
        // datagram is dropped.
        if (z_p.e2s_b(z_p.substring3_s(receive_buff_s,0,15),z_p.password_n.pwd15_setup_s(z_p.substring2_s(receive_buff_s,15))) == false) continue;
        receive_buff_s = z_p.substring2_s(receive_buff_s,15);
        // After those 15 characters are stripped, characters 2 to 5 must match test_s. The
        // remaining fields are 0–1 lang, 6–13 system, 14–23 job, 24–31 person, 32–46 computer
        // name, and the payload from 47 on; for example, a 50-character body leaves a 3-character
        // receive_s.
        if (z_p.e2s_b(z_p.test_s,z_p.substring3_s(receive_buff_s,2,4)) == false) continue;

        z_p.receive_lang_s = z_p.substring3_s(receive_buff_s,0,2);
        z_p.receive_system_s = z_p.substring3_s(receive_buff_s,6,8);
        z_p.receive_job_s = z_p.substring3_s(receive_buff_s,14,10);
        z_p.receive_person_s = z_p.trim_s(z_p.substring3_s(receive_buff_s,24,8));
        z_p.receive_computer_name_s = z_p.trim_s(z_p.substring3_s(receive_buff_s,32,15));
        z_p.receive_s = z_p.substring2_s(receive_buff_s,47);
        // The flag is set only after every field is stored, and then the menu is notified.
        z_p.receive_sw_s = "1";
        
        z_mt_p.menu_p.timer_udp_v();

      } catch(Exception e) {
        z_p.err_s = z_p.message_s(e);
        rc        = 1;
      }
      break;
    }
    close_v();
  }

  /// <summary>
  /// sw_beep is reset only when it is 2. A failed Shutdown is ignored so that Close still runs, and
  /// Socket_n is nulled either way.
  /// </summary>
  public void close_v()
  {
    if (z_p.sw_beep == 2) z_p.sw_beep = 0;
    try {
      if (Socket_n != null) {
        try {
          Socket_n.Shutdown(SocketShutdown.Both);
        } catch(Exception) {
        }
        Socket_n.Close();
  }
    } catch(Exception) {
    }
    Socket_n = null;
  }
}

public class ii_scroll_l
{
  public ii_z_mt_l scroll_z_mt_p;
  ii_z_l scroll_z_p;
  /// <summary>
  /// 'X' gives a horizontal bar anchored to the bottom; any other value gives a vertical bar
  /// anchored to the right.
  /// </summary>
  char xy_c;
  public ScrollBar scroll_n;

  public ii_scroll_l(char xy_ci, ii_z_mt_l z_mt_ni, ii_z_l z_ni)
  {
    xy_c = xy_ci;
    scroll_z_mt_p = z_mt_ni;
    scroll_z_p = z_ni;
    if (xy_c == 'X') {
      scroll_n = new System.Windows.Forms.HScrollBar();
      scroll_n.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
    } else {
      scroll_n = new System.Windows.Forms.VScrollBar();
      scroll_n.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
    }
    scroll_n.Scroll += new ScrollEventHandler(scroll_v);
  }

  public void show_v()
  {
    scroll_z_mt_p.menu_p.Controls.Add(scroll_n);
  }
  /// <summary>
  /// Maximum and LargeChange are zeroed after the bar is removed, and any exception is swallowed.
  /// </summary>
  public void hide_v()
  {
    try {
      scroll_z_mt_p.menu_p.Controls.Remove(scroll_n);
      scroll_n.LargeChange = 0;
      scroll_n.Maximum     = 0;
    } catch(Exception) {
    }
  }

  public void set_value_v(int ii)
  {
    scroll_n.Value = ii;
  }

  public void set_max_large_v(int max_ii, int large_ii)
  {
    scroll_n.Maximum     = max_ii;
    scroll_n.LargeChange = large_ii;
  }
  
  public int get_value()
  {
    return scroll_n.Value;
  }
  public int get_large()
  {
    return scroll_n.LargeChange;
  }
  public int get_max()
  {
    return scroll_n.Maximum;
  }

  /// <summary>
  /// Horizontal scrolls pass the raw value. Vertical scrolls pass the value plus 1, with 2 as the
  /// second argument, so a value of 0 becomes 1, and they end the menu through fin_v when sw_err
  /// equals SW_ABORT_9.
  /// </summary>
  void scroll_v(object o_ni, ScrollEventArgs e_ni)
  {
    if (xy_c == 'X') {
      scroll_z_mt_p.program_p.scroll_x_v(get_value());
    } else {
      scroll_z_mt_p.program_p.scroll_y_v(get_value() + 1,2);
      if (scroll_z_p.SW_ABORT_9 == scroll_z_mt_p.sw_err) {
        scroll_z_mt_p.menu_p.fin_v();
      }
    }
  }
}
