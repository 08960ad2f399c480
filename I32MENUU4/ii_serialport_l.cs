/*
 * Wraps a System.IO.Ports.SerialPort for the host object z_p. open_b configures and opens the
 * port, write_b and read exchange text, and close_v releases it. sw_SerialPort is 1 only after a
 * successful open, and read and write refuse to run otherwise. Any exception during open, read or
 * write closes the port and leaves its message in z_p.err_s.
 */
using System;
using System.IO.Ports;//SerialPort
using System.Text;//Encoding
#pragma warning disable 0219

public class ii_serialport_l
{
    ii_z_l z_p;//親側
    int sw_SerialPort = 0;//1のとき実行中。
    SerialPort SerialPort_n;
    public string file_s = "";
    public string data_s = "";
    public ii_serialport_l(ii_z_l z_ni)//コンストラクタ
    {
        z_p = z_ni;
        SerialPort_n = null;
    }
    /// <summary>
    /// Returns false with z_p.err_s set when the port is not open or Write throws.
    /// </summary>
    public bool write_b(string data_si)
    {
        if (0 == sw_SerialPort)
        {
            z_p.err_s = "not open serialport"; return false;
        }
        try
        {
            SerialPort_n.Write(data_si);
        }
        catch (Exception e)
        {
            z_p.err_s = z_p.message_s(e);
            close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// Fills data_s from a buffer of i_ii characters. Returns 0 on success and 5 for both a closed
    /// port and a read failure.
    /// </summary>
    public int read(int i_ii)
    {
        if (0 == sw_SerialPort)
        {
            z_p.err_s = "not open serialport"; return 5;
        }
        try
        {
            char[] buf = new char[i_ii];
            SerialPort_n.Read(buf, 0, i_ii);
            data_s = z_p.to_cx_s(buf, i_ii);
        }
        catch (Exception e)
        {
            z_p.err_s = z_p.message_s(e);
            close_v();
            return 5;
        }
        return 0;
    }
    /// <summary>
    /// s1_si is port[,baud[,parity[,databits[,stopbits]]]]; missing fields default to 9600, NONE, 8
    /// and ONE. For example, "COM3,19200,EVEN" opens COM3 at 19200 baud with even parity, 8 data
    /// bits and one stop bit. s2_si names the encoding, or "/" keeps the default. A second open
    /// without close_v is refused.
    /// </summary>
    public bool open_b(string s1_si, string s2_si)
    {
        if (0 != sw_SerialPort) { z_p.err_s = "alread open serialport"; return false; }
        string[] par_sx = z_p.split_sx(s1_si, ',');
        file_s = par_sx[0];
        int baud_i = 9600;
        if (1 < z_p.count_sx_i(par_sx))
        {
            // to_int_check reports failure through z_p.return_b, which ends the open.
            baud_i = z_p.to_int_check(par_sx[1], '-', 0, 1); if (!z_p.return_b) return false;
        }
        Parity parity;
        string parity_sx = (2 < z_p.count_sx_i(par_sx)) ? z_p.upper_s(par_sx[2]) : "NONE";
        if (z_p.e2s_b(parity_sx, "EVEN")) parity = Parity.Even;
        else if (z_p.e2s_b(parity_sx, "MARK")) parity = Parity.Mark;
        else if (z_p.e2s_b(parity_sx, "NONE")) parity = Parity.None;
        else if (z_p.e2s_b(parity_sx, "ODD")) parity = Parity.Odd;
        else if (z_p.e2s_b(parity_sx, "SPACE")) parity = Parity.Space;
        else { z_p.err_s = "(Parity=" + par_sx[2] + ")(EVEN,MARK,NONE,ODD,SPACE) error"; return false; }
        int data_bits_i = 8;
        if (3 < z_p.count_sx_i(par_sx))
        {
            data_bits_i = z_p.to_int_check(par_sx[3], '-', 0, 1); if (!z_p.return_b) return false;
        }
        StopBits stopbit;
        string stopbit_sx = (4 < z_p.count_sx_i(par_sx)) ? z_p.upper_s(par_sx[4]) : "ONE";
        if (z_p.e2s_b(stopbit_sx, "NONE")) stopbit = StopBits.None;
        else if (z_p.e2s_b(stopbit_sx, "ONE")) stopbit = StopBits.One;
        else if (z_p.e2s_b(stopbit_sx, "ONEPOINTFIVE")) stopbit = StopBits.OnePointFive;
        else if (z_p.e2s_b(stopbit_sx, "TWO")) stopbit = StopBits.Two;
        else { z_p.err_s = "(StopBits=" + par_sx[4] + ")(NONE,ONE,ONEPOINTFIVE,TWO) Error"; return false; }
        try
        {
            SerialPort_n = new SerialPort(file_s, baud_i, parity, data_bits_i, stopbit);
            if (!z_p.e2s_b(s2_si, "/")) SerialPort_n.Encoding = z_p.encoding_n(s2_si);//読書引数変換規則
            SerialPort_n.Open();
            // DTR and RTS are raised only after Open succeeds.
            SerialPort_n.DtrEnable = true;//重要
            SerialPort_n.RtsEnable = true;//ＤＴＲに設定するか、Ｒｔｓ
        }
        catch (Exception e)
        {
            z_p.err_s = z_p.message_s(e);
            close_v();
            return false;
        }
        sw_SerialPort = 1;
        return true;
    }
    /// <summary>
    /// Exceptions are swallowed, including when no port was ever created. The open flag is cleared
    /// in every case, so open_b can run again.
    /// </summary>
    public void close_v()
    {
        try
        {
            SerialPort_n.Close();
            SerialPort_n.Dispose();
        }
        catch (Exception) { }
        sw_SerialPort = 0;
    }
}
