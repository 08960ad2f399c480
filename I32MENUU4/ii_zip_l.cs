/*
 * Converts between a zip archive and a directory with the same base name, using
 * System.IO.Compression.ZipFile. A name whose lower_s form ends in ".zip" is extracted into a
 * folder named without the extension; any other name is packed from that directory into the name
 * plus ".zip". Both directions delete an existing target first, then return 0 on success or 1 with
 * err_s set.
 */
using System;

public class ii_zip_l {
    private ii_z_l z_p;
    private int zip_rc = 0;
    private string name_s = null;
    public ii_zip_l(ii_z_l z_ni) {
        z_p = z_ni;
    }
    public int zip(string name_si) {
        zip_rc = 0;
        name_s = name_si;
        if (z_p.ends_with_b(z_p.lower_s(name_s), ".zip")) {
            return zip_to_dir();
        }
        return dir_to_zip();
    }
    private int zip_to_dir() {
        // Drops the last four characters, so "data.ZIP" extracts into "data".
        string path = z_p.substring3_s(name_s, 0, z_p.length(name_s) - 4);
        try {
            if (!System.IO.File.Exists(name_s)) {
                z_p.err_s = "not file (" + name_s + ")";
                return 1;
            }
            if (System.IO.Directory.Exists(path)) {
                System.IO.Directory.Delete(path, true);
            }
            System.IO.Compression.ZipFile.ExtractToDirectory(name_s, path);
            return 0;
        }
        catch (Exception e) {
            z_p.err_s = z_p.message_s(e);
            zip_rc = 1;
        }
        return zip_rc;
    }
    private int dir_to_zip() {
        string path = name_s + ".zip";
        try {
            if (!System.IO.Directory.Exists(name_s)) {
                z_p.err_s = "not directory (" + name_s + ")";
                return 1;
            }
            if (System.IO.File.Exists(path)) {
                System.IO.File.Delete(path);
            }
            System.IO.Compression.ZipFile.CreateFromDirectory(name_s, path);
            return 0;
        }
        catch (Exception e) {
            z_p.err_s = z_p.message_s(e);
            zip_rc = 1;
        }
        return zip_rc;
    }
}
