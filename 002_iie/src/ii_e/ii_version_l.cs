/// <summary>
/// When given exactly two arguments that both equal "VERSION" after upper_s, writes one version
/// line to VERSION_&lt;main_program_s&gt;.TXT under I/TMP on the OS drive: VERSION_CHART for
/// ICHART, VERSION_PRINT for IPRINT, otherwise VERSION1 and VERSION2 separated by a tab. Returns
/// true even if the file could not be opened.
/// </summary>
public class ii_version_l {
    private ii_z_l z_p;
    public readonly int VERSION2 = 1, VERSION1 = 32, VERSION_PRINT = 11, VERSION_CHART = 1;
    public ii_version_l(ii_z_l z_ni) {
        z_p = z_ni;
    }
    public bool version_b(System.Collections.ArrayList s_arg_ai) {
        if (z_p.count_s_i(s_arg_ai) != 2) {
            return false;
        }
        if (!z_p.e2s_b(z_p.upper_s(z_p.at_s(s_arg_ai, 0)), "VERSION") || !z_p.e2s_b(z_p.upper_s(z_p.at_s(s_arg_ai, 1)), "VERSION")) {
            return false;
        }
        string file_s = z_p.os_drive_s + z_p.dir_s + "I" + z_p.dir_s + "TMP" + z_p.dir_s + "VERSION_" + z_p.main_program_s + ".TXT";
        var write_l = new ii_write_l(z_p);
        // "OT" makes open_b create or truncate the file, and "/" selects StreamWriter's default
        // encoding except on Windows.
        if (write_l.open_b(file_s, "OT", "/")) {
            if (z_p.e2s_b(z_p.main_program_s, "ICHART")) {
                write_l.write_b(z_p.to_i_s(VERSION_CHART));
            }
            else if (z_p.e2s_b(z_p.main_program_s, "IPRINT")) {
                write_l.write_b(z_p.to_i_s(VERSION_PRINT));
            }
            else {
                write_l.write_b(z_p.to_i_s(VERSION1) + "\t" + z_p.to_i_s(VERSION2));
            }
            write_l.write_close_v();
        }
        return true;
    }
}
