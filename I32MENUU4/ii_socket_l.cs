/*
 * Networking for the host object z_p: UDP notices to named hosts, starting and cancelling
 * background listeners, and a TCP client that sends a command to z_p.server_name_s and then
 * uploads or downloads a file. File packets hold up to 1026 bytes and start with the marker byte
 * 48, the character '0'. Any other first byte means the rest of the packet is error text from the
 * peer. The receive and send ports are "654" followed by the caller's number. Errors are left in
 * z_p.err_s.
 */
using System;
using System.Net;

using System.Net.Sockets;
using System.Threading;
using System.Text;//Encoding
using System.IO;

public class ii_socket_l
{
    ii_z_l z_p;
    /// <summary>
    /// The listener pair, their threads and the port are kept in fields so receive_cancel can stop
    /// an earlier pair before a new one starts.
    /// </summary>
    Thread Thread_receive6_n, Thread_receive4_n;
    ii_receive_l receive6_n, receive4_n;
    int sw_receive6 = 0, receive_port = 0;
    string computer_name_s = "";
    public ii_socket_l(ii_z_l z_ni)//コンストラクタ
    {
        z_p = z_ni;
        Thread_receive4_n = null;
    }
    /// <summary>
    /// Closes each listener and aborts its thread, then drops the references. sw_receive6 guards
    /// the first listener and a non-null receive4_n guards the second.
    /// </summary>
    public int receive_cancel()
    {
        if (0 != sw_receive6) { receive6_n.close_v(); sw_receive6 = 0; Thread_receive6_n.Abort(); }
        if (null != receive4_n) { receive4_n.close_v(); Thread_receive4_n.Abort(); }
        receive_port = 0;
        receive6_n = null; receive6_n = null;
        receive4_n = null; receive4_n = null;
        return 0;
    }
    /// <summary>
    /// Starts two ii_receive_l listeners, with last argument 6 and 4, on the same port, each on its
    /// own thread. For example, no2_si "01" gives port 65401.
    /// </summary>
    public int receive(string no2_si, ii_z_mt_l z_mt_ni)
    {
        ii_z_mt_l z_mt_p = z_mt_ni;
        receive_cancel();
        receive_port = z_p.to_int_check("654" + no2_si, '-', 0, 0);
        if (!z_p.return_b) { z_p.err_s = "receive no ?(" + no2_si + ")"; return 1; }
        receive6_n = new ii_receive_l(receive_port, z_p, z_mt_p, 6);
        sw_receive6 = 1;
        Thread_receive6_n = new Thread(new ThreadStart(receive6_n.go_v));
        Thread_receive6_n.Start();
        receive4_n = new ii_receive_l(receive_port, z_p, z_mt_p, 4);
        Thread_receive4_n = new Thread(new ThreadStart(receive4_n.go_v));
        Thread_receive4_n.Start();
        int rc = 99;
        // After 100 ms each listener's rc is checked, and a failed listener is closed and its
        // thread aborted. The result is nonzero only when both fail, and then it is receive4_n.rc.
        // If one fails while the other started, the method still returns 0.
        z_p.sleep_v(100);//(急ぐ処理が不適)
        if (0 != receive6_n.rc)
        {
            receive6_n.close_v();
            Thread_receive6_n.Abort();
            rc = receive6_n.rc;
        }
        else rc = 0;
        if (0 != receive4_n.rc)
        {
            receive4_n.close_v();
            Thread_receive4_n.Abort();
            if (0 != rc) rc = receive4_n.rc;
        }
        else rc = 0;

        return rc;
    }
    // 送信側
    public int send(string no2_si, string name_si, string message_si)
    {
        // name_si lists hosts separated by ';', and an empty name means the local host. Every host
        // is tried even after a failure. Each failure appends "(host)" and the message to
        // z_p.err_s and sets the result to 1, so 0 means every send went out.
        int i_i = 0, rc_i = 0;
        Socket client_n = null;
        byte[] message_byte = new byte[1026];
        byte FUNC_SERVER_UNICAST = 48;//0 ユニキャスト
        message_byte[0] = FUNC_SERVER_UNICAST;
        string message_sx = "";
        int n2_i = 0;
        string[] name_sx = z_p.split_sx(name_si, ';');
        z_p.err_s = "";
        IPEndPoint remoteEP_n = null;
        while (true)
        {
            bool skip_b = false;
            computer_name_s = z_p.trim_s(name_sx[i_i]);
            try
            {
                n2_i = z_p.to_int1s_i("654" + no2_si);
                IPHostEntry ip_host_n = Dns.GetHostEntry((z_p.e2s_b(computer_name_s, "")) ? Dns.GetHostName() : computer_name_s);
                // Addresses are tried from last to first. A UDP Connect only fixes the remote end,
                // so the first address that reports Connected is used.
                int k_i = ip_host_n.AddressList.Length - 1;
                while (0 <= k_i)
                {
                    remoteEP_n = new IPEndPoint(ip_host_n.AddressList[k_i], n2_i);
                    Socket sock_n = new Socket(remoteEP_n.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
                    sock_n.Connect(remoteEP_n);
                    if (sock_n.Connected) { client_n = sock_n; break; }
                    k_i--;
                }
            }
            catch (Exception e) { z_p.err_s = z_p.err_s + "(" + computer_name_s + ")" + z_p.message_s(e); rc_i = 1; skip_b = true; }//Dns.GetHostEntry
            if (!skip_b && !(null != client_n && client_n.Connected))
            {
                z_p.err_s = z_p.err_s + "(" + computer_name_s + ")send{} Connect()"; rc_i = 1; skip_b = true;
            }
            // The notice is lang, test, system, job, person, upper-cased machine name and message,
            // passed with lengths 2, 4, 8, 10, 8, 15 and 128. The pwd15_setup_s value of that text
            // is put in front before UTF-8 encoding.
            if (!skip_b)
            {
                //◆サーバー宛送信データの作成
                message_sx = z_p.fix_form_length_s(z_p.lang_s, 2) + 
                z_p.fix_form_length_s(z_p.test_s, 4) + 
                z_p.fix_form_length_s(z_p.system_s, 8) + 
                z_p.fix_form_length_s(z_p.job_s, 10) + 
                z_p.fix_form_length_s(z_p.person_s, 8) + 
                z_p.fix_form_length_s(z_p.upper_s(z_p.machine_name_s()), 15) + 
                z_p.set_form_length_s(message_si, 128);
                message_sx = z_p.password_n.pwd15_setup_s(message_sx) + message_sx;
                message_byte = z_p.to_utf8_yx(message_sx);//fs_s全長
                try
                {client_n.Send(message_byte, message_byte.Length, SocketFlags.None);}
                catch (Exception e) { z_p.err_s = z_p.err_s + "(" + computer_name_s + ")" + z_p.message_s(e); rc_i = 1; skip_b = true; }
                if (!skip_b && null != client_n) client_n.Shutdown(SocketShutdown.Both);//データ送受信の中止//通信をシャットダウン
            }
            // The socket is closed for each host, so the next host starts with none.
            if (null != client_n) { client_n.Close(); client_n = null; }
            if (++i_i >= z_p.count_sx_i(name_sx)) break;
        }
        return rc_i;
    }
    /// <summary>
    /// Sends the file file_si through the socket. Each packet is the marker plus up to 1024 file
    /// bytes, and each must be answered by a packet starting with the marker. A marker-only packet
    /// ends the transfer; for example, a 2500-byte file goes as packets of 1025, 1025, 453 and 1
    /// bytes. Returns 0 on success, -1 when the file cannot be opened or read, and 1 on a socket
    /// error or an unexpected reply.
    /// </summary>
    public int read(Socket Socket_ni, string file_si)
    {
        FileStream fs_r = null;
        BinaryReader r_r = null;
        byte[] read_byte = new byte[1026];
        byte[] write_byte = new byte[1026];
        byte DATA = 48;
        write_byte[0] = DATA;
        int size_i;
        int write_n_i = 1, return_i = 0, sw_file_i = 0;
        try
        {
            fs_r = File.Open(file_si, FileMode.Open, FileAccess.Read, FileShare.Read);
            r_r = new BinaryReader(fs_r);
        }
        catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = -1; sw_file_i = 1; }
        // sw_file_i is set only when opening fails, and that skips the loop entirely.
        while (0 >= sw_file_i)
        {
            try
            {
                write_n_i = r_r.Read(write_byte, 1, 1024) + 1;
            }
            catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = -1; break; }
            try
            {
                Socket_ni.Send(write_byte, write_n_i, SocketFlags.None);
                size_i = Socket_ni.Receive(read_byte, 1026, SocketFlags.None);
            }
            catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = 1; break; }
            if (DATA != read_byte[0])
            {
                if (1 < size_i) z_p.err_s = z_p.to_utf8_s(read_byte, 1, size_i - 1); else z_p.err_s = "";
                return_i = 1;// サーバ側のエラー
                break;//想定外データ
            }
            if (1 == write_n_i) break;
        }
        try
        {
            if (null != r_r) r_r.Close();
            if (null != fs_r) fs_r.Close();
        }
        catch (Exception) { }
        return return_i;
    }
    /// <summary>
    /// Receives into file_si. Each packet must start with the marker; its remaining bytes are
    /// appended and acknowledged with a single marker byte. A packet of one byte or less ends the
    /// transfer. Returns 0 on success, 1 for socket or peer errors, and -1 for local file errors.
    /// </summary>
    public int write(Socket Socket_ni, string file_si)
    {
        FileStream fs_w = null;
        BinaryWriter r_w = null;
        byte[] read_byte = new byte[1026];
        byte[] write_byte = new byte[1026];
        byte DATA = 48;
        write_byte[0] = DATA;
        int size_i, return_i = 0;
        int i_n = 1, sw_file_i = 0;
        while (0 == return_i)
        {
            try { size_i = Socket_ni.Receive(read_byte, 1026, SocketFlags.None); }
            catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = 1; break; }
            if (DATA != read_byte[0])
            {
                if (1 < size_i) z_p.err_s = z_p.to_utf8_s(read_byte, 1, size_i - 1); else z_p.err_s = "";
                return_i = 1;// サーバ側のエラー
                break;//想定外データ
            }
            // The file is created only on the first valid packet, so an immediate peer error
            // leaves no file behind.
            if (null == fs_w)
            {
                try
                {
                    fs_w = new FileStream(file_si, FileMode.Create, FileAccess.Write, FileShare.Read);
                    r_w = new BinaryWriter(fs_w);
                }
                catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = -1; break; }
                sw_file_i = 1;
            }
            if (1 >= size_i) break;
            try { r_w.Write(read_byte, 1, size_i - 1); }
            catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = -1; break; }
            try { Socket_ni.Send(write_byte, i_n, SocketFlags.None); }
            catch (Exception e) { z_p.err_s = z_p.message_s(e); return_i = 1; break; }
        }
        try
        {
            if (null != r_w) r_w.Close();
            if (null != fs_w) fs_w.Close();
            // If anything fails after the file was created, the partial file is deleted.
            if (0 != return_i && 0 < sw_file_i) z_p.delete_file_b(file_si, "");
        }
        catch (Exception) { }
        return return_i;
    }
    /// <summary>
    /// Connects by TCP to z_p.server_name_s on SERVICE_PORT_NO and sends the command line. For
    /// SERVER_PUT it then uploads the temp-directory file file_si with read; SERVER_BAT only waits
    /// for acceptance; other commands download into that file with write. Returns 0, 1, or -1 when
    /// the local file failed.
    /// </summary>
    public int client(string cmd_si, string path_si, string file_si, ii_z_mt_l z_mt_ni)
    {
        ii_z_mt_l z_mt_p = z_mt_ni;
        /* TCPの場合 */
        Socket client_n = null;
        byte[] read_byte = new byte[1026];
        byte[] write_byte = new byte[1026];
        byte DATA = 48;
        write_byte[0] = DATA;
        string read_file_sx = "", message_sx = "";
        IPHostEntry host_n = null;
        int i_i = 0, rc_i = 0;
        bool connected_b = false;
        computer_name_s = z_p.server_name_s;
        try
        {
            host_n = Dns.GetHostEntry(computer_name_s);
            i_i = host_n.AddressList.Length - 1;
            // Addresses are tried from last to first, and one whose Connect throws is skipped; i_i
            // below 0 afterwards means none connected.
            while (0 <= i_i)
            {
                IPEndPoint remoteEP_n = new IPEndPoint(host_n.AddressList[i_i], z_p.SERVICE_PORT_NO);
                Socket sock_n = new Socket(remoteEP_n.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                try { sock_n.Connect(remoteEP_n); }
                catch (Exception) { i_i--; continue; }
                if (sock_n.Connected) { client_n = sock_n; break; }
                i_i--;
            }
            if (0 > i_i)
            {
                z_p.err_s = "Connect(" + computer_name_s + ")"; rc_i = 1;
            }
        }
        catch (Exception e) { z_p.err_s = z_p.message_s(e); rc_i = 1; }//Dns.GetHostEntry
        if (0 == rc_i && (null == client_n || !client_n.Connected))
        {
            z_p.err_s = "Connected(" + host_n.AddressList[i_i] + ")"; rc_i = 1;
        }
        if (0 == rc_i)
        {
            connected_b = true;
            // The line is "0", cmd_si, a space, path_si, bat_param_s() and file_si. It is then
            // prefixed with "0" and the pwd15_server_name_s value of the line plus six characters
            // from offset 8 of sql_time_s().
            message_sx = "0" + cmd_si + " " + path_si + z_mt_p.bat_param_s() + file_si;//cmd多目的,**送信通信文**;
            message_sx = "0" + z_p.password_n.pwd15_server_name_s(message_sx + z_p.substring3_s(z_mt_p.sql_n.sql_time_s(), 8, 6)) + message_sx;
            write_byte = z_p.to_utf8_yx(message_sx);//fs_s全長
            try
            {client_n.Send(write_byte, write_byte.Length, SocketFlags.None);}
            catch (Exception e) { z_p.err_s = z_p.message_s(e); rc_i = 1; }
        }
        // SERVER_PUT and SERVER_BAT first need one reply starting with the marker before any
        // transfer.
        if (0 == rc_i && z_p.e3s_b(cmd_si, "SERVER_PUT", "SERVER_BAT"))//受信送信通信文
        {
            try
            {i_i = client_n.Receive(read_byte, 1026, SocketFlags.None);}
            catch (Exception e) { z_p.err_s = z_p.message_s(e); rc_i = 1; }
            if (0 == rc_i && DATA != read_byte[0])
            {
                if (1 < i_i) z_p.err_s = z_p.to_utf8_s(read_byte, 1, i_i - 1); else z_p.err_s = "";
                rc_i = 1;// サーバ側のエラー
            }
        }
        if (0 == rc_i && !z_p.e2s_b(cmd_si, "SERVER_BAT"))
        {
            read_file_sx = z_p.get_tmp_path_s(z_p.dir_s) + file_si;//フルパスの出力ファイル
            if (z_p.e2s_b(cmd_si, "SERVER_PUT")) rc_i = read(client_n, read_file_sx); else rc_i = write(client_n, read_file_sx);
            // A local file error is reported to the server as "9" plus the message. The -1 result
            // is kept unless that send fails.
            if (-1 == rc_i)
            {
                message_sx = "9" + z_p.err_s;//エラーチェック＝９
                write_byte = z_p.to_utf8_yx(message_sx);//fs_s全長
                try
                { client_n.Send(write_byte, write_byte.Length, SocketFlags.None); }
                catch (Exception e) { z_p.err_s = z_p.message_s(e); rc_i = 1; }
            }
            else if (z_p.e2s_b(cmd_si, "SERVER_PUT"))
            {
                // After an upload the server must confirm with one more packet starting with the
                // marker.
                bool received_b = true;
                try
                {i_i = client_n.Receive(read_byte, 1026, SocketFlags.None);}
                catch (Exception e) { z_p.err_s = z_p.message_s(e); rc_i = 1; received_b = false; }
                if (received_b && DATA != read_byte[0])
                {
                    if (1 < i_i) z_p.err_s = z_p.to_utf8_s(read_byte, 1, i_i - 1); else z_p.err_s = "";
                    rc_i = 1;// サーバ側のエラー
                }
            }
        }
        // Shutdown runs only if the command was sent; Close runs whenever a socket exists, and
        // errors from both are ignored.
        if (connected_b)
        {
            try
            { client_n.Shutdown(SocketShutdown.Both); }
            catch (Exception) { } //データ送受信の中止//通信をシャットダウン
        }
        try
        {
            if (null != client_n) { client_n.Close(); client_n = null; }
        }
        catch (Exception) { }
        return rc_i;
    }
}
