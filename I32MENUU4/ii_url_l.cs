/*
 * Downloads a URL into a file in the temp directory, optionally through a proxy and optionally as
 * a form-encoded UTF-8 POST. The file name defaults to the URL's last path segment. err_s is set
 * to each step before it runs, so an exception message is prefixed with the failing step. Returns
 * 0 on success and 1 on any exception.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

public class ii_url_l
{
	private ii_z_l			url_z_p;
	private ii_z_mt_l		url_z_mt_p;
	private int				url_rc;

	public ii_url_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni)
	{
		url_z_p			= z_ni;
		url_z_mt_p		= z_mt_ni;
		url_rc			= 0;
		// ServicePointManager is static, so this protocol setting applies to every later request
		// in the process.
		System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls|SecurityProtocolType.Tls11|SecurityProtocolType.Tls12;
	}
 	public  int url( String file_si, String proxy_si, String url_si, String parameter_si, String get_post_si)
	{
		if( url_z_p.e2s_b( file_si,""))
		{
			String sw_s = url_z_p.substring2_s( url_si,url_z_p.last_index2s_i( url_si,"/")+ 1);
			file_si = url_z_p.e2s_b( sw_s,"") || -1 != url_z_p.index2c_i( sw_s,'?')? "INDEX.HTML" : sw_s;
		}
		url_z_mt_p.program_p.url_s    = file_si;
		String file_path_s =			url_z_p.get_tmp_path_s( url_z_p.dir_s) + file_si;
		url_rc			= 0;
        byte[]	buf		= new byte[ 2048];
		try
		{
	  		// The loop runs once and leaves by the break after the copy or through the catch.
	  		while( true)
			{
				url_z_p.err_s				= "WebRequest.Create(" + url_si + ")";
	    	  	HttpWebRequest	request		= (HttpWebRequest)WebRequest.Create( url_si);
				if( !url_z_p.e2s_b( proxy_si,""))
				{
					url_z_p.err_s				= "WebProxy(" + proxy_si + ")";
					// The true argument bypasses the proxy for local addresses.
					WebProxy	proxy_data	= new WebProxy( proxy_si,true);
					request.Proxy			= proxy_data;
				}
				if( url_z_p.e2s_b( get_post_si, "POST")){
				request.Method          = "POST";
				request.ContentType     = "application/x-www-form-urlencoded";
				byte[] buffer = Encoding.UTF8.GetBytes ( parameter_si );
				// リクエスト送信
				request.ContentLength   = buffer.Length;
				Stream requestStream    = request.GetRequestStream();
				requestStream.Write(buffer, 0, buffer.Length);
				requestStream.Close();
				}
				url_z_p.err_s				= "GetResponse()";
	    	  	HttpWebResponse response			= (HttpWebResponse)request.GetResponse();
				url_z_p.err_s				= "GetResponseStream()";
	    	  	Stream res					= response.GetResponseStream();
				url_z_p.err_s				= "FileStream(" + file_path_s + ")";
	    	  	// FileMode.Create overwrites an existing file.
	    	  	FileStream fs				= new FileStream( file_path_s, FileMode.Create);
				url_z_p.err_s				= "Read & Write";
	    	  	while( true) 
				{
					// Copies in 2048-byte chunks until Read returns 0 at end of stream.
					int count		= res.Read(buf, 0, 2048);
		    	  	if( count == 0)break;
		    	  	fs.Write( buf, 0, count);
				}
				url_z_p.err_s				= "Colse()";
				res.Close();
				response.Close();
				fs.Close();
				break;
			}
		}
		catch (System.Exception e_ni) {url_z_p.err_s = url_z_p.err_s + ":" + url_z_p.message_s( e_ni); url_rc = 1;}
		return url_rc;
	}
}
