/*
 * Wraps one FileStream and StreamWriter for record-oriented text output. open_b must succeed
 * before write_b, and each write_b appends record_end_s to its data. Failures store a message in
 * the shared err_s and close both streams.
 */
using System.Text;
using System.IO;

public class ii_write_l {
    private string record_end_s;
    private ii_z_l write_z_p;
    private readonly string UNIX_RECORD_END_S = "\n", WINDOWS_RECORD_END_S = "\r\n";
    public string write_file_s = "";
    public string write_name_s = "";
    private FileStream write_FileStream_n = null;
    private StreamWriter StreamWriter_n = null;
    public ii_write_l(ii_z_l z_ni) {
        write_z_p = z_ni;
    }
    public bool write_b(string data_si) {
        if (write_FileStream_n == null) {
            write_z_p.err_s = "not open write";
            return false;
        }
        try {
            StreamWriter_n.Write(data_si + record_end_s);
        }
        catch (System.Exception e) {
            write_z_p.err_s = write_z_p.message_s(e);
            write_close_v();
            return false;
        }
        return true;
    }
    public bool open_b(string file_si, string append_si, string encoding_si) {
        // encoding_si may be "encoding,newline": "UTF-8,u" gives encoding "UTF-8" and newline "U",
        // while a value without a comma leaves newline empty.
        string[] split_ss = write_z_p.split_sx(encoding_si, ',');
        string newline_s = "";
        if (1 < write_z_p.count_sx_i(split_ss)) {
            encoding_si = write_z_p.trim_s(split_ss[0]);
            newline_s = write_z_p.trim_s(write_z_p.upper_s(split_ss[1]));
        }
        if (write_FileStream_n != null) {
            write_z_p.err_s = "already open write";
            return false;
        }
        // Newline "U" gives "\n", an empty newline gives "\n" unless os_c is 'W', and any other
        // value gives "\r\n".
        record_end_s = (write_z_p.e2s_b(newline_s, "") && write_z_p.os_c != 'W') || write_z_p.e2s_b(newline_s, "U") ? UNIX_RECORD_END_S : WINDOWS_RECORD_END_S;
        write_file_s = file_si;
        Encoding enc_n = write_z_p.encoding_n(encoding_si);
        if (enc_n == null) {
            write_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
            return false;
        }
        try {
            // "ADD" appends, "OT" truncates, and anything else uses CreateNew, which throws if the
            // file exists.
            write_FileStream_n = File.Open(write_file_s, write_z_p.e2s_b(append_si, "ADD") ? FileMode.Append : (write_z_p.e2s_b(append_si, "OT") ? FileMode.Create : FileMode.CreateNew), FileAccess.Write, FileShare.Read);
            if (write_z_p.e2s_b(encoding_si, "") || (write_z_p.e2s_b(encoding_si, "/") && write_z_p.os_c != 'W')) {
                StreamWriter_n = new StreamWriter(write_FileStream_n);
            }
            else {
                StreamWriter_n = new StreamWriter(write_FileStream_n, enc_n);
            }
        }
        catch (System.Exception e) {
            write_z_p.err_s = write_z_p.message_s(e);
            write_close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// Closing the writer first flushes buffered text, and nulling both fields lets open_b run
    /// again.
    /// </summary>
    public void write_close_v() {
        try {
            if (StreamWriter_n != null) {
                StreamWriter_n.Close();
            }
        }
        catch (System.Exception) {
        }
        try {
            if (write_FileStream_n != null) {
                write_FileStream_n.Close();
            }
        }
        catch (System.Exception) {
        }
        StreamWriter_n = null;
        write_FileStream_n = null;
    }
}
