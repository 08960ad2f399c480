/*
 * Writes text records to one open file, adding a line ending after each, with the ending and the
 * encoding chosen when the file is opened. open_b must succeed before write_b. A second open_b
 * fails until write_close_v has cleared the streams. A failed open or write closes the file.
 * Errors return false and leave a message in write_z_p.err_s.
 */
using System;
using System.IO;
using System.Text;

#pragma warning disable 0168		// catch name is not used.

//=================================================================================
// Class Name : ii_write_l
//=================================================================================
public class ii_write_l
{
	private String			record_end_s;
	private ii_z_l			write_z_p;

	private readonly String	UNIX_RECORD_END_S	= "\n";			// UNIX			0x0a
	private readonly String	WINDOWS_RECORD_END_S	= "\r\n";		// WINDOWS		0x0d0a

	public String			write_file_s	= "";
	public String			write_name_s	= "";
	private System.IO.FileStream   	FileStream_n	= null;
	private System.IO.StreamWriter	StreamWriter_n	= null;

	public ii_write_l( ii_z_l z_ni )
	{
		write_z_p				= z_ni;
	}

	public bool write_b( String data_si )
	{
		if( null == FileStream_n )
		{
			write_z_p.err_s = "not open write";
			return false;
		}

		try
		{
			StreamWriter_n.Write( data_si + record_end_s );
		}
		catch( System.Exception e_n )
		{
			// The file is closed here, so later write_b calls report "not open write" until open_b
			// is called again.
			write_z_p.err_s = write_z_p.message_s( e_n );
			write_close_v();
			return false;
		}
		return true;
	}

	// encoding_si:エンコードの形式の名前。
	public bool open_b(
		String		file_si
	,	String		append_si
	,	String		encoding_si
	)
	{
		// encoding_si may carry a line-ending flag after a comma, e.g. "UTF-8,U" gives encoding
		// "UTF-8" and flag "U".
		String[] list_sx	=	write_z_p.split_sx( encoding_si, ',' );
		String upper_s		= "";
		if( 1 < write_z_p.count_sx_i( list_sx ) )
		{
			encoding_si		= write_z_p.trim_s( list_sx[ 0 ] );
			upper_s			= write_z_p.trim_s(
			  write_z_p.upper_s(
				  list_sx[ 1 ] ) );
		}

		if( null != FileStream_n )
		{
			write_z_p.err_s = "already open write";
			return false;
		}

		// A flag of "U" always gives LF. Any other non-empty flag gives CRLF. With no flag, CRLF
		// is used only when os_c is 'W'.
		record_end_s			= (!write_z_p.e2s_b( upper_s, "" ) || write_z_p.os_c=='W')
					&& !write_z_p.e2s_b( upper_s, "U" )
								 ? WINDOWS_RECORD_END_S : UNIX_RECORD_END_S;


		write_file_s			= file_si;
		System.Text.Encoding encoding_n = write_z_p.encoding_n( encoding_si );
		if( null == encoding_n )
		{
			write_z_p.err_s		= "Bad Encoding(" + encoding_si + ")";
			return false;
		}

		try
		{
		// append_si "ADD" appends and "OT" overwrites. Any other value uses CreateNew, which
		// throws if the file exists. FileShare.Read lets other readers open the file meanwhile.
		FileStream_n	= File.Open(
			   write_file_s
/* bool.. start	*/
			,  !write_z_p.e2s_b( append_si, "ADD" )
			 ? !write_z_p.e2s_b( append_si, "OT" )
				? System.IO.FileMode.CreateNew
				: System.IO.FileMode.Create
			: System.IO.FileMode.Append	/* ADD=Append */
/* bool.. end	*/
			, System.IO.FileAccess.Write
			, System.IO.FileShare.Read );
		// An empty name, or "/" when os_c is not 'W', uses StreamWriter's default encoding,
		// although the lookup above must still have returned non-null.
		if( write_z_p.e2s_b( encoding_si, "" )	// "/"
		|| (  write_z_p.e2s_b( encoding_si, "/" )
		   && write_z_p.os_c != 'W' ) )
		{
			StreamWriter_n = new System.IO.StreamWriter( FileStream_n );
		}
		else
		{
			StreamWriter_n = new System.IO.StreamWriter( FileStream_n, encoding_n );
		}

		}
		catch( System.Exception e_n )
		{
			write_z_p.err_s = write_z_p.message_s( e_n );
			write_close_v();
			return false;
		}
		return true;
	}

	public void write_close_v()
	{
		// Each close has its own try, so a failing writer close still closes the stream. Nulling
		// both fields allows a new open_b.
		try { if( null != StreamWriter_n ) StreamWriter_n.Close();
			}	catch( System.Exception  e_n ) {}
		try { if( null != FileStream_n ) FileStream_n.Close();
			}	catch( System.Exception  e_n ) {}
		StreamWriter_n	= null;
		FileStream_n	= null;

	}
}
