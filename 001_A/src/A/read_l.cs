/*
 * Reads a text file line by line through a FileStream and StreamReader pair that open_b creates
 * and read_close_v releases, and reports errors through the shared ii_z_l object's err_s. Each
 * read call stores the next line in read_data_s, so open_b must succeed first.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Web;
using System.Windows.Forms;

public class ii_read_l {
	private ii_z_l read_z_p;
	private System.IO.FileStream read_FileStream_n = null;
	private System.IO.StreamReader StreamReader_n = null;

	public string read_file_s = "";
	public string read_data_s = "";
	public string read_name_s = "";

	public ii_read_l(ii_z_l z_ni) {
		read_z_p = z_ni;
	}

	/// <summary>
	/// Returns 0 with a line in read_data_s, 1 at end of file with read_data_s emptied, and 5 on
	/// error. A read failure also closes the file, so later calls return 5 until it is reopened.
	/// </summary>
	public int read() {
		if (null==read_FileStream_n) {
			read_z_p.err_s = "not open read";
			return 5;
		}
		try {
			for(;;) {
				read_data_s = StreamReader_n.ReadLine();
				if (null==read_data_s) {
					read_data_s = "";
					return 1;
				}
				// A line of exactly one character whose code at_s_c gives as 26 is skipped, and
				// the loop reads the next line.
				if (1==read_z_p.length(read_data_s) && 26==read_z_p.at_s_c(read_data_s,0)) continue;
				break;
			}
		}
		catch(Exception e) {
			read_z_p.err_s = read_z_p.message_s(e);
			read_close_v();
			return 5;
		}
		return 0;
	}

	public bool open_b(string file_si, string encoding_si) {
		if (!(null==read_FileStream_n)) {
			read_z_p.err_s = "already open read";
			return false;
		}
		read_file_s = file_si;
		try {
			System.Text.Encoding encoding_li = read_z_p.encoding_n(encoding_si);
			if (null==encoding_li) {
				read_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
				return false;
			}
			read_FileStream_n = System.IO.File.Open(read_file_s, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
			if (read_z_p.e2s_b(encoding_si,"") || (read_z_p.e2s_b(encoding_si,"/") && 'W'!=read_z_p.os_c)) StreamReader_n = new System.IO.StreamReader(read_FileStream_n);
			else StreamReader_n = new System.IO.StreamReader(read_FileStream_n,encoding_li);
		}
		catch(Exception e) {
			read_z_p.err_s = read_z_p.message_s(e);
			read_close_v();
			return false;
		}
		return true;
	}

	public void read_close_v() {
		try { if (!(null==StreamReader_n)) StreamReader_n.Close(); } catch(Exception) {}
		try { if (!(null==read_FileStream_n)) read_FileStream_n.Close(); } catch(Exception) {}
		StreamReader_n = null;
		read_FileStream_n = null;
	}
}
