/*
 * Waits on a UDP port for one datagram that passes two header checks, splits it into fixed-width
 * fields stored on z_p, and signals the menu through timer_udp_v. go_v creates the socket for IPv4
 * or IPv6 according to ip46, binds it on first use, and keeps receiving while datagrams fail the
 * checks. The first accepted datagram, or any exception, ends the loop, and close_v then releases
 * the socket. Errors are reported through z_p.err_s, with rc set to 1.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
public class ii_receive_l
{
    public Socket Socket_n;
    private ii_z_l z_p;
    private ii_z_mt_l z_mt_p;
    public int rc = 0;
    public int ip46 = 0;
    int receive_port = 0;
    //=============
    public ii_receive_l(int receive_port_ii, ii_z_l z_ni, ii_z_mt_l z_mt_ni, int ip46_ii)
    //=============
    {
        Socket_n = null;
        receive_port = receive_port_ii;
        z_p = z_ni;
        z_mt_p = z_mt_ni;
        ip46 = ip46_ii;
    }
    //======
    public void go_v()
    //======
    {
        String receive_ss = "";
        int size_ii;
        byte[] data_n = new byte[1024 + 2];
        IPEndPoint remote_n = null;
        try
        {
            // Any ip46 value other than 4 selects the IPv6 wildcard address.
            remote_n = new IPEndPoint((4 == ip46) ? IPAddress.Any : IPAddress.IPv6Any, receive_port);
            Socket_n = new Socket(remote_n.Address.AddressFamily,
                                SocketType.Dgram,
                                ProtocolType.Udp);
        }
        catch (Exception e)
        {
            z_p.err_s = z_p.message_s(e);
            rc = 1;
            close_v();
            return;
        }
        while (true)
        {
            try
            {
                // Binding only when unbound lets rejected datagrams loop back here without binding
                // again.
                if (!Socket_n.IsBound)
                    Socket_n.Bind(remote_n);
                size_ii = Socket_n.Receive(data_n, 1024, SocketFlags.None);
                if (0 < size_ii)
                    receive_ss = z_p.to_utf8_s(data_n, 0, size_ii);
                else
                    receive_ss = "";
                // The first 15 characters must equal pwd15_setup_s applied to the rest of the
                // text; otherwise the datagram is dropped and the next one awaited.
                if (z_p.e2s_b(z_p.substring3_s(receive_ss, 0, 15),
                        z_p.password_n.pwd15_setup_s(z_p.substring2_s(receive_ss, 15))) == false)
                    continue;
                receive_ss = z_p.substring2_s(receive_ss, 15);
                if (z_p.e2s_b(z_p.test_s, z_p.substring3_s(receive_ss, 2, 4)) == false)
                    continue;
                // Offsets count from the text after the 15-character prefix: 0-1 lang, 2-5 test,
                // 6-13 system, 14-23 job, 24-31 person, 32-46 computer name, 47 onward payload.
                z_p.receive_lang_s = z_p.substring3_s(receive_ss, 0, 2);
                z_p.receive_system_s = z_p.substring3_s(receive_ss, 6, 8);
                z_p.receive_job_s = z_p.substring3_s(receive_ss, 14, 10);
                z_p.receive_person_s = z_p.trim_s(z_p.substring3_s(receive_ss, 24, 8));
                z_p.receive_computer_name_s = z_p.trim_s(z_p.substring3_s(receive_ss, 32, 15));
                z_p.receive_s = z_p.substring2_s(receive_ss, 47);
                z_p.receive_sw_s = "1";
                z_mt_p.menu_p.timer_udp_v();
            }
            catch (Exception e)
            {
                z_p.err_s = z_p.message_s(e);
                rc = 1;
            }
            // Reached only after an accepted datagram or an exception, so each go_v call handles
            // at most one message.
            break;
        }
        close_v();
    }
    //============
    public void close_v()
    //============
    {
        if (2 == z_p.sw_beep)
            z_p.sw_beep = 0;

        try
        {
            if (null != Socket_n)
            {
                try { Socket_n.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                Socket_n.Close();
            }
        }
        catch (Exception) { }
        Socket_n = null;
    }
}
