/*
 * Downloads the body of a URL into a file in a temporary directory, through an optional proxy and
 * with optional POST form data, and returns 0 on success or 1 on failure. Before each risky step
 * it stores a step label in url_z_p.err_s. If that step throws, the exception text is appended to
 * the label, so err_s names the failing step. When no file name is given, one is taken from the
 * URL.
 */
using System;
using System.Text;
// httpwebrequest
using System.IO;
using System.Net;

#pragma warning disable 0162		// can't reach
#pragma warning disable 0168		// is not used

//=============================================================================
// Class : ii_url_l
// Description :
//=============================================================================
public class ii_url_l
{
	private ii_z_l				url_z_p;
	private ii_z_mt_l			url_z_mt_p;
	private int					url_rc = 0;

	public ii_url_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni )
	{
		url_z_p					= z_ni;
		url_z_mt_p				= z_mt_ni;

		// ServicePointManager is static, so this sets the allowed TLS versions for every later
		// request in the process, not only for this instance.
		System.Net.ServicePointManager.SecurityProtocol
				= SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
	}

	public int url
	(
		String		file_si
	,	String		proxy_si
	,	String		url_si
	,	String		parameter_si
	,	String		get_post_si			// GET or POST
	)
	{
		if( url_z_p.e2s_b( file_si, "" ) )
		{
			String s_s	= url_z_p.substring2_s(
							  url_si
							, url_z_p.last_index2s_i( url_si, "/" ) + 1
							);
			if( url_z_p.e2s_b( s_s, "" )
			||  url_z_p.index2c_i( s_s, '?' ) != -1 )
			{
				file_si	= "INDEX.HTML";
			} else
			{
				file_si	= s_s;
			}
		}
		// The chosen name is recorded before the download, so it is set even when the download
		// fails.
		url_z_mt_p.program_p.url_s	= file_si;

		String file_s	= "" +  url_z_p.get_tmp_path_s( url_z_p.dir_s ) + file_si;
		url_rc			= 0;

		byte[] buffer	= new byte[1024 * 2];
		try
		{
			url_z_p.err_s = "WebRequest.Create(" + url_si + ")";
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url_si);

			if( !url_z_p.e2s_b( proxy_si, "" ) )
			{
				url_z_p.err_s = "WebProxy(" + proxy_si + ")";
				// The second argument true makes requests to local addresses bypass the proxy.
				WebProxy proxy =new WebProxy( proxy_si, true );
				request.Proxy = proxy;
			}

			// proxy configuration end *
			if( url_z_p.e2s_b( get_post_si, "POST" ) )
			{
				// POST方式
				request.Method			= "POST";
				request.ContentType	= "application/x-www-form-urlencoded";
				byte[] bytes				= System.Text.Encoding.UTF8.GetBytes( parameter_si );
				// ContentLength has to be set before GetRequestStream, because the body is written
				// through that stream.
				request.ContentLength	= bytes.Length;
				Stream s				= request.GetRequestStream();
				s.Write( bytes, 0, bytes.Length );
				s.Close();
			}
																		// 응답 처리.
			url_z_p.err_s = "GetResponse()";
			HttpWebResponse response	= (HttpWebResponse)request.GetResponse();
			url_z_p.err_s = "GetResponseStream()";
			Stream fromStream			= response.GetResponseStream();
			url_z_p.err_s = "FileStream(" + file_s + ")";
			// FileMode.Create overwrites any existing file of the same name.
			FileStream toStream		= new FileStream( file_s, FileMode.Create );
			int count;																		// fromStream ==> toStream
			url_z_p.err_s = "Read & Write";
			while( true )
			{
				// Copies in 2 KB chunks until Read returns 0 at end of stream.
				count = fromStream.Read( buffer, 0, 1024 * 2 );
				if( count == 0 )
					break;
				toStream.Write( buffer, 0, count );
			}

			url_z_p.err_s = "Colse()";

			fromStream.Close();
			response.Close();
			toStream.Close();
		}
		catch( System.Exception e_n )
		{
			url_z_p.err_s			+= ":" + url_z_p.message_s( e_n );
			url_rc					= 1;
		}
		return url_rc;
	}
}
