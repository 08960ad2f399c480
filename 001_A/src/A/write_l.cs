/*
 * Writes text records to a file, adding the line end chosen in open_b to each string passed to
 * write_b. open_b must succeed before write_b is called. Any write failure closes the file, and
 * write_close_v closes it on request so that another open_b can follow. Errors land in the shared
 * ii_z_l object's err_s.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Text;
using System.Web;
using System.Windows.Forms;

public class ii_write_l {
	private readonly string UNIX_RECORD_END_S    = "\n";
	private readonly string WINDOWS_RECORD_END_S = "\r\n";
	private string record_end_s;

	private ii_z_l write_z_p;

	public string write_file_s = "";
	public string write_name_s = "";
	private System.IO.FileStream write_FileStream_n = null;
	private System.IO.StreamWriter StreamWriter_n = null;

	public ii_write_l(ii_z_l z_ni) {
		write_z_p = z_ni;
	}

	public bool write_b(string data_si) {
		if (null==write_FileStream_n) {
			write_z_p.err_s = "not open write";
			return false;
		}
		try {
			StreamWriter_n.Write(data_si + record_end_s);
		}
		catch(Exception e) {
			write_z_p.err_s = write_z_p.message_s(e);
			write_close_v();
			return false;
		}
		return true;
	}

	public bool open_b(string file_si, string append_si,string encoding_si) {
		string[] work_ai;
		string crlf_case_s = "";

		// An encoding argument such as "UTF-8,U" carries a line-end choice after the comma, and
		// that second part is trimmed and upper-cased.
		work_ai = write_z_p.split_sx(encoding_si,',');
		if (1 < write_z_p.count_sx_i(work_ai)) {
			encoding_si = write_z_p.trim_s(work_ai[0]);
			crlf_case_s = write_z_p.trim_s(write_z_p.upper_s(work_ai[1]));
		}

		if (!(null==write_FileStream_n)) {
			write_z_p.err_s = "already open write";
			return false;
		}
		// "U" gives "\n", and an empty choice gives "\n" unless os_c is 'W'. Anything else, such
		// as "W", gives "\r\n".
		record_end_s = (write_z_p.e2s_b(crlf_case_s,"") && 'W'!=write_z_p.os_c || 
				   write_z_p.e2s_b(crlf_case_s,"U")) ? UNIX_RECORD_END_S : WINDOWS_RECORD_END_S;
		write_file_s = file_si;
		System.Text.Encoding encoding_li = write_z_p.encoding_n(encoding_si);
		if (null==encoding_li) {
			write_z_p.err_s = "Bad Encoding(" + encoding_si + ")";
			return false;
		}
		try {
			// ADD appends to the file and OT creates or truncates it. Any other value uses
			// CreateNew, which throws if the file exists, so open_b returns false.
			if (write_z_p.e2s_b(append_si,"ADD")) write_FileStream_n = 
								 System.IO.File.Open(write_file_s,System.IO.FileMode.Append,
								 	 	    System.IO.FileAccess.Write,System.IO.FileShare.Read);
			else if (write_z_p.e2s_b(append_si,"OT")) write_FileStream_n = 
								 System.IO.File.Open(write_file_s,System.IO.FileMode.Create,
								 	 	    System.IO.FileAccess.Write,System.IO.FileShare.Read);
			else write_FileStream_n = System.IO.File.Open(write_file_s,System.IO.FileMode.CreateNew,
							      System.IO.FileAccess.Write,System.IO.FileShare.Read);
			if (write_z_p.e2s_b(encoding_si,"") || (write_z_p.e2s_b(encoding_si,"/") && 'W'!=write_z_p.os_c)) 
				 StreamWriter_n = new System.IO.StreamWriter(write_FileStream_n);
			else StreamWriter_n = new System.IO.StreamWriter(write_FileStream_n,encoding_li);
		}
		catch(Exception e) {
			write_z_p.err_s = write_z_p.message_s(e);
			write_close_v();
			return false;
		}
		return true;
	}

	public void write_close_v() {
		// Each close has its own try, so a failure on the writer still lets the stream close, and
		// both fields are nulled for reuse.
		try { if (!(null==StreamWriter_n)) StreamWriter_n.Close(); } catch(Exception) {}
		try { if (!(null==write_FileStream_n)) write_FileStream_n.Close(); } catch(Exception) {}
		StreamWriter_n = null;
		write_FileStream_n = null;
	}
}
