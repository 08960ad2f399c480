/*
 * Converts between a zip archive and a directory: a name ending in ".zip" is extracted to the same
 * path without the extension, and any other name is packed into that name plus ".zip". Failures
 * set err_s on the shared z_p object and return 1, and success returns 0.
 */
using System;
public class ii_zip_l
{	ii_z_l z_p;
	int zip_rc = 0;
	string name_s = null;
	public ii_zip_l(ii_z_l z_ni)
	{	z_p = z_ni;
	}
	public int zip(string name_si)
	{	zip_rc = 0;
		name_s = name_si;
		if (z_p.ends_with_b(z_p.lower_s(name_s),".zip")) return zip_to_dir(); else return dir_to_zip();
	}
	int zip_to_dir()
	{	string d = z_p.substring3_s(name_s,0,z_p.length(name_s)-4);
		try
		{	if (!System.IO.File.Exists(name_s))
			{	z_p.err_s = "not file (" + name_s + ")";
				return 1;
			}
			// Clears the target first, since extraction fails when its files already exist.
			if (System.IO.Directory.Exists(d)) System.IO.Directory.Delete(d,true);
			System.IO.Compression.ZipFile.ExtractToDirectory(name_s,d);
			return 0;
		}
		catch (Exception exn)
		{	z_p.err_s = z_p.message_s(exn);
			zip_rc = 1;
		}
		return zip_rc;
	}
	int dir_to_zip()
	{	string f = name_s + ".zip";
		try
		{	if (!System.IO.Directory.Exists(name_s))
			{	z_p.err_s = "not directory (" + name_s + ")";
				return 1;
			}
			// Removes an old archive first, because CreateFromDirectory throws if the file exists.
			if (System.IO.File.Exists(f)) System.IO.File.Delete(f);
			System.IO.Compression.ZipFile.CreateFromDirectory(name_s,f);
			return 0;
		}
		catch (Exception exn)
		{	z_p.err_s = z_p.message_s(exn);
			zip_rc = 1;
		}
		return zip_rc;
	}
}
public class ii_zz_l
{	public char c = ' ';
	public decimal d = 0;
	public double o = 0;
	public float f = 0;
	public int i = 0;
	public string s = "";
	public ii_zz_l()
	{
	}
}
