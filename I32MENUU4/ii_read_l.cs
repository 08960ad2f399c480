/*
 * Reads a text file one line at a time through a StreamReader over a FileStream, and reports
 * errors in the err_s field of the ii_z_l instance it was given. Callers open a file with open_b,
 * then call read repeatedly until it returns 1 at end of file or 5 on error. read_close_v releases
 * both streams, so the same object can open another file.
 */
using System;
using System.IO;
using System.Text;

public class ii_read_l {
    private ii_z_l read_z_p;
    private FileStream read_FileStream_n = null;
    private StreamReader StreamReader_n = null;
    public string read_file_s = "";
    public string read_data_s = "";
    public string read_name_s = "";
    public ii_read_l(ii_z_l z_ni) {
        read_z_p = z_ni;
    }
    /// <summary>
    /// Returns 0 with the line in read_data_s, 1 at end of file with read_data_s set to empty, or 5
    /// when nothing is open or the read fails; a failure also closes the file.
    /// </summary>
    public int read() {
        if (read_FileStream_n == null) {
            read_z_p.err_s = "not open read";
            return 5;
        }
        try {
            for (;;) {
                read_data_s = StreamReader_n.ReadLine();
                if (read_data_s == null) {
                    read_data_s = "";
                    return 1;
                }
                // A line made only of the character 0x1a is skipped, and the loop reads the next
                // line instead.
                if (read_z_p.length(read_data_s) == 1 && read_z_p.at_s_c(read_data_s, 0) == 0x1a) {
                    continue;
                }
                break;
            }
        }
        catch (Exception e) {
            read_z_p.err_s = read_z_p.message_s(e);
            read_close_v();
            return 5;
        }
        return 0;
    }
    public bool open_b(string file_si, string encoding_si) {
        if (read_FileStream_n != null) {
            read_z_p.err_s = "already open read";
            return false;
        }
        try {
            read_file_s = file_si;
            Encoding enc_n = read_z_p.encoding_n(encoding_si);
            if (enc_n == null) {
                read_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
                return false;
            }
            // FileShare.ReadWrite lets the file open even while other processes hold it open for
            // reading or writing.
            read_FileStream_n = File.Open(read_file_s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            // An empty encoding name, or "/" when os_c is not 'W', uses the StreamReader default
            // instead of enc_n.
            if (read_z_p.e2s_b(encoding_si, "") || (read_z_p.e2s_b(encoding_si, "/") && read_z_p.os_c != 'W')) {
                StreamReader_n = new StreamReader(read_FileStream_n);
            }
            else {
                StreamReader_n = new StreamReader(read_FileStream_n, enc_n);
            }
        }
        catch (Exception e) {
            read_z_p.err_s = read_z_p.message_s(e);
            read_close_v();
            return false;
        }
        return true;
    }
    public void read_close_v() {
        try {
            if (StreamReader_n != null) {
                StreamReader_n.Close();
            }
        }
        catch (Exception) {
        }
        try {
            if (read_FileStream_n != null) {
                read_FileStream_n.Close();
            }
        }
        catch (Exception) {
        }
        // Setting both fields to null lets open_b accept a new file afterwards; errors from
        // closing are ignored.
        StreamReader_n = null;
        read_FileStream_n = null;
    }
}
