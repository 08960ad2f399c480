/*
 * Helper classes that share one ii_z_l object for string, date and encoding helpers and report
 * failures by setting its err_s instead of throwing. They cover listing a directory's files or
 * subdirectories, deriving and checking fixed-length password strings, line-oriented text reading
 * and writing, and moving a file over a connected Socket in acknowledged chunks. They also include
 * a copyable print-command record and a writer for a program version file. The reader, writer and
 * directory lister are stateful: call open_b, then read or write or next_b repeatedly, then the
 * close method. open_b refuses a second open while a stream is still held.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.ServiceProcess;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;

//*************************************************** ii_dir_l.cs
public class ii_dir_l
{
  public string dir_file_s = "", last_write_time_s = "";
  private ii_z_l dir_z_p;
  private string[] dir_file_sx;
  private char dir_file_c;
  /// <summary>
  /// sw is 1 only between a successful open_b and the next close_v, cnt is the index of the next
  /// entry to return, and dir is the length of the directory prefix to strip from each entry.
  /// </summary>
  private int sw = 0, cnt = 0, dir = 0;

  public ii_dir_l(ii_z_l z_ni)
  {
    dir_z_p = z_ni;
  }

  /// <summary>
  /// Returns false and resets the lister when it was never opened or every entry has been returned,
  /// so a loop over next_b ends with the lister already closed.
  /// </summary>
  public bool next_b()
  {
    if (0 == sw || cnt >= dir_z_p.count_sx_i(dir_file_sx))
    {
      close_v();
      return false;
    }
    // dir_file_s receives the entry with the first dir characters removed, giving a name relative
    // to the opened directory; last_write_time_s is formatted by date_time_s with mode 0.
    dir_file_s = dir_z_p.substring2_s(dir_file_sx[cnt], dir);
    last_write_time_s = dir_z_p.date_time_s(Directory.GetLastWriteTime(dir_file_sx[cnt]), 0);
    cnt++;

    return true;
  }

  /// <summary>
  /// Any earlier listing is closed first, so one instance can be reused for several directories in
  /// turn.
  /// </summary>
  public bool open_b(string dir_si, char dir_file_ci)
  {
    dir_file_c = dir_file_ci;
    close_v();
    // A separator is appended when the path is empty or does not already end with dir_s, so dir
    // counts the separator as well. For example, with dir_s as a backslash, "C:\data" becomes
    // "C:\data\" and dir is 8.
    if (0 == dir_z_p.length(dir_si) ||
        dir_z_p.at_s_c(dir_z_p.dir_s, 0) != dir_z_p.at_s_c(dir_si, dir_z_p.length(dir_si) - 1)) dir_si += dir_z_p.dir_s;
    dir = dir_z_p.length(dir_si);
    try
    {
      // 'F' lists files, and any other character lists subdirectories.
      if ('F' == dir_file_c) dir_file_sx = Directory.GetFiles(dir_si, "*");
      else dir_file_sx = Directory.GetDirectories(dir_si, "*");
    }
    catch(Exception ex)
    {
      dir_z_p.err_s = dir_z_p.message_s(ex);
      return false;
    }
    // sw is set only after the listing succeeds; on an exception err_s holds the message and
    // next_b keeps returning false.
    sw = 1;
    return true;
  }

  /// <summary>
  /// Does nothing when the lister is not open.
  /// </summary>
  public void close_v()
  {
    if (0 != sw)
    {
      cnt = 0;
      sw = 0;
      dir = 0;
      dir_file_sx.Initialize();
      dir_file_s = "";
      last_write_time_s = "";
    }
  }
}
//*************************************************** ii_obfuscate_l.cs
public class ii_obfuscate_l
{
  public readonly string
  s = "";
}
//*************************************************** ii_password_l.cs
public class ii_password_l
{
  ii_z_l password_z_p;

  public ii_password_l(ii_z_l z_ni)
  {
    password_z_p = z_ni;
  }

  /// <summary>
  /// An empty s_si is rejected with "NG" here, so building a new 64-character string is reachable
  /// only through the three-argument overload.
  /// </summary>
  public string pwd64_s(string s_si)
  {
    if (password_z_p.e2s_b(s_si, "")) return "NG";
    return(pwd64_s(s_si, password_z_p.setup_s, password_z_p.server_name_s));
  }

  /// <summary>
  /// Works in two modes. With s_si empty it returns a 64-character string derived from compa_si and
  /// compu_si. Otherwise it rebuilds the same sequence and returns "NG" at the first character that
  /// differs from s_si, or "OK" if all 64 match.
  /// </summary>
  public string pwd64_s
      (string s_si, string compa_si, string compu_si)
  {
    string dumy = compa_si + "peLOr" + compa_si + "wirandoS";
    string dumy2 = compu_si + "fuRes" + compu_si + "bolEMa";
    char c;
    int i, d = 0, dumyi = 8, dumyi2 = 31, dd, dd2, ji = 0;
    string ss = "";

         // Each padded seed string is folded into its own running integer, weighted by position
         // and by the running value itself. This makes the result depend on both the content and
         // the order of the characters.
         for(i = 0; 0 < password_z_p.length(dumy) - i; i++)
             dumyi += password_z_p.at_s_i(dumy, i) * (i + 8 + dumyi);
         for(i = 0; 0 < password_z_p.length(dumy2) - i; i++)
             dumyi2 += password_z_p.at_s_i(dumy2, i) * (i + 24 + dumyi2);
         ji = 0;
         for(i = 0; 64 > i; i++)
         {
             // ji stays 0, so a negative running value is replaced by its negation before it is
             // used with the modulo operator.
             if(0 > dumyi )
                 dumyi = ji - dumyi;
             if(0 > dumyi2 )
                 dumyi2 = ji - dumyi2;
             // Each integer picks a character from the other seed string, and the two values are
             // then recomputed from those characters.
             dd  = dumyi2 % password_z_p.length(dumy );
             dd2 = dumyi % password_z_p.length(dumy2);
             dumyi2 = password_z_p.at_s_i(dumy, dd) * (i + dumyi2 + 11) + (i * 8 + dd * 24);
             dumyi  = password_z_p.at_s_i(dumy2, dd2) * (i + dumyi + 6) + i * 8 + dd2 * 31;
             // The mask 4064 keeps bits 5 to 11, and the shift brings them down to 0..127. For
             // example, a product of 2016 gives 63, which is '?'. A result below '!' is moved up
             // by 48 through to_c_i, and 127 becomes a space.
             c = (char)((((4 * dumyi + 11 * i) * (3 * dumyi2 + 6 * i)) & 4064) >> 5);
             if('!' > c) c = (char)(password_z_p.to_c_i(c) + 48);
             if(127 == c) c = ' ';
             if(password_z_p.e2s_b(s_si, ""))
               ss += password_z_p.to_c_s(c);
             else if(c !=password_z_p.at_s_i(s_si, i)) return "NG";
         }
    // In check mode ss is never appended to, so it is still empty after 64 matches and is turned
    // into "OK".
    if(!password_z_p.e2s_b(s_si, "") && password_z_p.e2s_b(ss, "")) ss = "OK";
    return ss;
  }

  /// <summary>
  /// Seeds pwd15_s with setup_s wrapped in fixed prefixes and suffixes, so the result changes
  /// whenever setup_s changes.
  /// </summary>
  public string pwd15_setup_s(string i_s)
  {
    return(pwd15_s("Z0" + password_z_p.setup_s + "9A",
                   password_z_p.setup_s + "A90Z", i_s));
  }

  public string pwd15_server_name_s(string i_s)
  {
    return(pwd15_s("wirandos",
                   password_z_p.server_name_s, i_s));
  }

  /// <summary>
  /// Derives a 15-character string from s_si, keyed by two work strings. The result is built from
  /// three weighted integer tables that are mixed together and then mapped into printable
  /// characters.
  /// </summary>
  public string pwd15_s(string work1_si, string work2_si, string s_si)
  {
  int[] tmp1i = new int[15];
  int[] tmp2i = new int[15];
  int[] st2i = new int[15];
  int[] val1i = new int[15];
  char[] tmp2c = new char[15];
  int i, j;
  int add1 = 9, add2 = 15, add3 = 5, l = 0;

       for(i = 0; 15 > i; i++)
       {
         tmp2i[i] = 0;
         st2i[i] = 0;
       }
       // The padding keeps every string non-empty, and s_si is at least 16 characters long, so the
       // loop below always wraps at least once.
       work1_si += "selvano";
       s_si += "gorunesta0000000";
       work2_si += "brimet";
       for(l = i = j = 0; 0 < (password_z_p.length(s_si) - i); i++, j++)
       {
         // Only tmp2i slots 0 to 9 are filled. On the first pass the last factor is j, so slot 0
         // gets 0. After the wrap, each slot is multiplied by its previous value plus 2.
         if( 9 < j)
         {
           j = 0;  l = 1;
         }
         tmp2i[j] = password_z_p.at_s_i(s_si, i) * (j + 1) * (i + 2) * (0 == l ? j : tmp2i[j] + 2);
         add1 += tmp2i[j] * (i + 3);
       }

       for(i = j = 0; 15 > j; j++, i++)
       {
         // Resetting i cycles the work string across all 15 slots. For example, a 7-character
         // string supplies indices 0..6, 0..6, 0.
         if(0 == (password_z_p.length(work1_si) - i)) i = 0;
         tmp1i[j] = password_z_p.at_s_i(work1_si, i) * (j + 4) * (i + 5);
         add2 += tmp1i[j] * (6 + i);
       }
       for(i = j = 0; 15 > j; j++, i++)
       {
         if(0 == (password_z_p.length(work2_si) - i))i = 0;
         st2i[j] += password_z_p.at_s_i(work2_si, i) * (j + 7) * (i + 8);
         add3 += st2i[i] - j - i;
       }

       // For each output slot the sum runs over all 15 table entries. The three add accumulators
       // keep changing inside the loop, so each slot depends on every slot computed before it.
       for(i = 0; 15 > i; i++)
         for(j = 0; 15 > j; j++)
         {
           val1i[i] = (tmp1i[j] * (add1 + j) / 5 -
                       tmp2i[j] * (add2 + i) / 6 +
                       st2i[j] * (add3 + i + j) / 7);
           add1 += tmp2i[j] * (-i - j + 3);
           add3 += st2i[j] * (i - j + 4);
           add2 += tmp1i[j] * (i + j + 5);
         }
         for(i = 0; 15 > i; i++)
         {
       // Each value is reduced to 0..127. Values below 32 are raised by 32, 127 repeats the
       // previous character (126 for slot 0), and a backslash becomes 'y'. For example, 300 gives
       // 44, then 22, then 54, which is '6'.
       val1i[i] = (val1i[i] & 255) >> 1;
       if(32 > val1i[i])
         val1i[i] += 32;
       if(127 == val1i[i])
     val1i[i] = 0 < i ? val1i[i - 1] : 126;

         tmp2c[i] = (char)val1i[i];
         if('\\' == tmp2c[i]) tmp2c[i] = 'y';
         }
  return(password_z_p.to_cx_s(tmp2c, 15));
  }
}
//*************************************************** ii_print_l.cs
public class ii_print_l
{
  public string
    command_s = "",
    data_s = "",
    etc_s = "";
  public int
    data = 0,
    index = 0,
    cnt = 0;
  public float
    x = 0f,
    y = 0f,
    x2 = 0f,
    y2 = 0f,
    etc1 = 0f,
    etc2 = 0f,
    etc3 = 0f;

  public ii_print_l(){}
  /// <summary>
  /// Copies every field, so the new record can be changed without affecting p_ni.
  /// </summary>
  public ii_print_l(ii_print_l p_ni)
  {
    command_s = p_ni.command_s;
    data = p_ni.data;
    data_s = p_ni.data_s;
    etc_s = p_ni.etc_s;
    index = p_ni.index;
    cnt = p_ni.cnt;
    x = p_ni.x;
    y = p_ni.y;
    x2 = p_ni.x2;
    y2 = p_ni.y2;
    etc1 = p_ni.etc1;
    etc2 = p_ni.etc2;
    etc3 = p_ni.etc3;
  }
}
//*************************************************** ii_read_l.cs
    public class ii_read_l
    {
      private ii_z_l
        read_z_p;
      private FileStream
        read_FileStream_n = null;
      private StreamReader
        StreamReader_n = null;
      public  string
        read_file_s = "",
        read_data_s = "",
        read_name_s = "";

      public ii_read_l(ii_z_l z_ni)
      {
        read_z_p = z_ni;
      }

      /// <summary>
      /// Returns 0 with the next line in read_data_s, 1 at end of stream with read_data_s set to
      /// empty, or 5 on error. A read exception also closes the file.
      /// </summary>
      public int read()
      {
        if(null == read_FileStream_n) {
          read_z_p.err_s = "not open read";
          return(5);
        }
        try
        {
          while (true)
          {
            read_data_s = StreamReader_n.ReadLine();
            if (null == (object)read_data_s) {
              read_data_s = ""; return(1);
            }
            // A line that consists only of the single character with code 26 is skipped, and
            // reading continues with the next line.
            if(1 != read_z_p.length(read_data_s) ||
               26 != read_z_p.at_s_c(read_data_s, 0)) break;
          }
        }
        catch (Exception ex)
        {
          read_z_p.err_s = read_z_p.message_s(ex);
                read_close_v();
          return(5);
        }
        return(0);
      }

      /// <summary>
      /// The encoding name must resolve through encoding_n even in the cases where the default
      /// StreamReader is used in the end. The file is opened with FileShare.ReadWrite, so other
      /// processes may keep writing to it.
      /// </summary>
      public bool open_b(string file_si, string encoding_si)
      {
        if(null != read_FileStream_n)
        {
          read_z_p.err_s = "already open read";
          return false;
        }
        read_file_s = file_si;
        try
        {
          System.Text.Encoding encoding_n = read_z_p.encoding_n(encoding_si);
          if(null == encoding_n)
          {
            read_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
            return false;
          }
          read_FileStream_n = File.Open(read_file_s, FileMode.Open,
                                   FileAccess.Read, FileShare.ReadWrite);
          // The named encoding is used unless encoding_si is empty, or it is "/" and os_c is not
          // 'W'. In those two cases the StreamReader's own default applies.
          if(!read_z_p.e2s_b(encoding_si, "") &&
            (!read_z_p.e2s_b(encoding_si, "/") ||
             'W' == read_z_p.os_c))
            StreamReader_n = new StreamReader(read_FileStream_n, encoding_n);
          else
            StreamReader_n = new StreamReader(read_FileStream_n);
        }
        catch (Exception ex)
        {
          read_z_p.err_s = read_z_p.message_s(ex);
                read_close_v();
          return false;
        }
        return true;
      }

      /// <summary>
      /// Each close is guarded separately, so a failure closing the reader still lets the
      /// FileStream close. Clearing both fields is what allows open_b to be called again.
      /// </summary>
      public void read_close_v()
      {
        try
        {
          if (null != StreamReader_n) StreamReader_n.Close();
      }
        catch (Exception) {}
        try
        {
          if (null != read_FileStream_n) read_FileStream_n.Close();
        }
        catch (Exception) {}
              StreamReader_n = null;
              read_FileStream_n = null;
      }
    }
//*************************************************** ii_socket_l.cs
public class ii_socket_l
{
  private ii_z_l z_p;

  public ii_socket_l(ii_z_l z_ni)
  {
    z_p = z_ni;
  }

  /// <summary>
  /// Sends a file in packets made of the byte 48 followed by up to 1024 file bytes, and waits for a
  /// reply after each packet. Returns 0 on success, -1 for a local file error, or 1 for a socket
  /// error or a rejecting reply. If the file cannot be opened, nothing is sent.
  /// </summary>
  public int read(Socket Socket_ni, string file_si)
  {
    FileStream FileStream_n = null;
    BinaryReader BinaryReader_n = null;
    byte[] get_yx = new byte[1026];
    byte[] put_yx = new byte[1026];
    byte zero_y = 48;
    put_yx[0] = zero_y;
    int get_length;
    int put_length = 1;
    int rc = 0;
    bool open_err = false;
    try
    {
      FileStream_n = File.Open(file_si, FileMode.Open,
                               FileAccess.Read, FileShare.Read);
      BinaryReader_n = new BinaryReader(FileStream_n);
    }
    catch (Exception e)
    {
      z_p.err_s = z_p.message_s(e);
      rc = -1;
      open_err = true;
    }
    while (!open_err)
    {
      try
      {
        // put_length is 1 only at end of file, so the last packet carries just the leading 48 and
        // marks the end of the transfer.
        put_length = BinaryReader_n.Read(put_yx, 1, 1024) + 1;
      }
      catch (Exception e)
      {
        z_p.err_s = z_p.message_s(e);
        rc = -1;
        break;
      }
      try
      {
        Socket_ni.Send(put_yx, put_length, SocketFlags.None);
        get_length = Socket_ni.Receive(get_yx, get_yx.Length, SocketFlags.None);
      }
      catch (Exception e)
      {
        z_p.err_s = z_p.message_s(e);
        rc = 1;
        break;
      }
      // A reply that does not start with 48 is a refusal; any bytes after the first are decoded
      // with to_utf8_s into err_s.
      if (zero_y != get_yx[0])
      {
        if (1 < get_length) z_p.err_s = z_p.to_utf8_s(get_yx, 1, get_length - 1);
        else z_p.err_s = "";
        rc = 1;
        break;
      }
      // The loop stops only after the empty end packet has been acknowledged.
      if (1 == put_length) break;
    }
    try
    {
      if (null != BinaryReader_n) BinaryReader_n.Close();
      if (null != FileStream_n) FileStream_n.Close();
    }
    catch (Exception) {}
    return rc;
  }

  /// <summary>
  /// The receiving side of read: each packet must start with 48, its remaining bytes are appended
  /// to the file, and a one-byte 48 is sent back as the acknowledgement. Return codes follow read:
  /// -1 for file errors, 1 for socket errors or a rejecting packet.
  /// </summary>
  public int write(Socket Socket_ni, string file_si)
  {
    FileStream FileStream_n = null;
    BinaryWriter BinaryWriter_n = null;
    byte[] get_yx = new byte[1026];
    byte[] put_yx = new byte[1026];
    byte zero_y = 48;
    put_yx[0] = zero_y;
    int get_length;
    int rc = 0;
    int put_length = 1;
    bool created = false;
    while (0 == rc)
    {
      try
      {
        get_length = Socket_ni.Receive(get_yx, get_yx.Length, SocketFlags.None);
      }
      catch (Exception e)
      {
        z_p.err_s = z_p.message_s(e);
        rc = 1;
        break;
      }
      if (zero_y != get_yx[0])
      {
        if (1 < get_length) z_p.err_s = z_p.to_utf8_s(get_yx, 1, get_length - 1);
        else z_p.err_s = "";
        rc = 1;
        break;
      }
      // The file is created or truncated on the first valid packet, so even an empty transfer
      // leaves an empty file.
      if (null == FileStream_n)
      {
        try
        {
          FileStream_n = new FileStream(file_si, FileMode.Create,
                                        FileAccess.Write, FileShare.Read);
          BinaryWriter_n = new BinaryWriter(FileStream_n);
        }
        catch (Exception e)
        {
          z_p.err_s = z_p.message_s(e);
          rc = -1;
          break;
        }
        created = true;
      }
      // A packet holding only the 48 byte ends the transfer, and no acknowledgement is sent for
      // it.
      if (1 >= get_length) break;
      try
      {
        BinaryWriter_n.Write(get_yx, 1, get_length - 1);
      }
      catch (Exception e)
      {
        z_p.err_s = z_p.message_s(e);
        rc = -1;
        break;
      }
      try
      {
        Socket_ni.Send(put_yx, put_length, SocketFlags.None);
      }
      catch (Exception e)
      {
        z_p.err_s = z_p.message_s(e);
        rc = 1;
        break;
      }
    }
    try
    {
      if (null != BinaryWriter_n) BinaryWriter_n.Close();
      if (null != FileStream_n) FileStream_n.Close();
      // A file created by this call is deleted when the transfer fails, so a partial file does not
      // remain.
      if (0 != rc && created) z_p.delete_file_b(file_si, "");
    }
    catch (Exception) {}
    return rc;
  }
}

//*************************************************** ii_version_l.cs
    public class ii_version_l
    {
      private ii_z_l z_p;
  public readonly int
    VERSION2 = 1,
    VERSION1 = 32,
    VERSION_PRINT = 11,
    VERSION_CHART = 1;

      public ii_version_l(ii_z_l z_ni)
      {
        z_p = z_ni;
      }

      /// <summary>
      /// Returns true only for exactly two arguments that both read "VERSION" after upper_s. In
      /// that case it writes the version file and returns true even if the file could not be
      /// opened.
      /// </summary>
      public bool version_b(ArrayList s_arg_ai)
      {
        if(2 != z_p.count_s_i(s_arg_ai))
          return false;
        if(!z_p.e2s_b(z_p.upper_s(z_p.at_s(s_arg_ai, 0)), "VERSION") ||
           !z_p.e2s_b(z_p.upper_s(z_p.at_s(s_arg_ai, 1)), "VERSION"))
          return false;

    // The path is built from os_drive_s, dir_s and main_program_s. For example, with a backslash
    // dir_s it ends in "\I\TMP\VERSION_IPRINT.TXT" for main_program_s "IPRINT".
    string path = z_p.os_drive_s + z_p.dir_s + "I" + z_p.dir_s +
          "TMP" + z_p.dir_s + "VERSION_" + z_p.main_program_s + ".TXT";
        ii_write_l d = new ii_write_l(z_p);
        if(d.open_b(path, "OT", "/"))
        {
          // ICHART writes "1", IPRINT writes "11", and any other program writes "32", a tab, then
          // "1". "OT" mode replaces any earlier file.
          if(z_p.e2s_b(z_p.main_program_s, "ICHART"))
          d.write_b(z_p.to_i_s(VERSION_CHART));
          else
      d.write_b(z_p.e2s_b(z_p.main_program_s, "IPRINT") ?
          z_p.to_i_s(VERSION_PRINT) : z_p.to_i_s(VERSION1) + "\t" + z_p.to_i_s(VERSION2));
          d.write_close_v();
        }
        return true;
      }
    }
//*************************************************** ii_write_l.cs
public class ii_write_l
{
  private FileStream
                    write_FileStream_n = null;
  private StreamWriter
                    StreamWriter_n = null;
  private readonly string
                       UNIX_RECORD_END_S = "\n",
                       WINDOWS_RECORD_END_S = "\r\n";
  private string
                 record_end_s;
  public  string
                 write_file_s = "",
                 write_name_s = "";
  private ii_z_l
                 write_z_p;

  public ii_write_l(ii_z_l z_ni)
  {
    write_z_p = z_ni;
  }

  /// <summary>
  /// Every call writes exactly one record followed by the record end chosen in open_b. A write
  /// failure closes the file, so later calls return false with "not open write".
  /// </summary>
  public bool write_b(string data_si)
  {
    if(null == write_FileStream_n)
    {
      write_z_p.err_s = "not open write";
      return false;
    }
    try
    {
      StreamWriter_n.Write(data_si + record_end_s);
    }
    catch (Exception ex)
    {
      write_z_p.err_s = write_z_p.message_s(ex);
          write_close_v();
          return false;
    }
    return true;
  }

  /// <summary>
  /// encoding_si may be an encoding name alone or a name, a comma, then a record-end code.
  /// append_si "ADD" appends, "OT" truncates or creates, and any other value uses CreateNew, which
  /// fails if the file exists.
  /// </summary>
  public bool open_b(string file_si, string append_si, string encoding_si)
  {
    string[] encoding_ax = write_z_p.split_sx(encoding_si, ',');
    string record_end_si = "";
    System.Text.Encoding encoding_n;
    if(1 < write_z_p.count_sx_i(encoding_ax))
    {
      encoding_si = write_z_p.trim_s(encoding_ax[0]);
      record_end_si = write_z_p.trim_s(write_z_p.upper_s(encoding_ax[1]));
    }
    if(null != write_FileStream_n)
    {
      write_z_p.err_s = "already open write";
      return false;
    }
// "U" selects "\n". No code selects "\n" unless os_c is 'W'. Anything else, such as "W", selects
// "\r\n". For example, "UTF-8,u" is uppercased to "U" and gives "\n".
record_end_s = ((write_z_p.e2s_b(record_end_si, "") && ('W' != write_z_p.os_c)) ||
  write_z_p.e2s_b(record_end_si, "U")) ? UNIX_RECORD_END_S : WINDOWS_RECORD_END_S;
    write_file_s = file_si;
    encoding_n = write_z_p.encoding_n(encoding_si);
    if(null == encoding_n)
    {
      write_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
      return false;
    }
    try
    {
      write_FileStream_n = File.Open(write_file_s,
                   write_z_p.e2s_b(append_si, "ADD") ? FileMode.Append :
                   write_z_p.e2s_b(append_si, "OT") ? FileMode.Create :
                FileMode.CreateNew, FileAccess.Write, FileShare.Read);
      // The same rule as in the reader: an empty or "/" encoding on a non-'W' os_c leaves the
      // StreamWriter default in place.
      if(!write_z_p.e2s_b(encoding_si, "") &&
        (!write_z_p.e2s_b(encoding_si, "/") ||
         'W' == write_z_p.os_c))
        StreamWriter_n = new StreamWriter(write_FileStream_n, encoding_n);
      else
        StreamWriter_n = new StreamWriter(write_FileStream_n);
    }
    catch (Exception ex)
    {
      write_z_p.err_s = write_z_p.message_s(ex);
          write_close_v();
          return false;
    }
    return true;
  }

  /// <summary>
  /// Closing the StreamWriter flushes buffered records; both fields are then cleared so open_b can
  /// be used again.
  /// </summary>
  public void write_close_v()
  {
    try
    {
      if (null != StreamWriter_n) StreamWriter_n.Close();
        }
    catch (Exception) {}
    try
    {
      if (null != write_FileStream_n) write_FileStream_n.Close();
    }
    catch (Exception) {}
        StreamWriter_n = null;
        write_FileStream_n = null;
  }
}
