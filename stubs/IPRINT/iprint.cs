// Stand-in for IPRINT, the print program: its code is not in the first commit (only ii_print_l, a record, and its
// version number). The IPRINT statement starts it as "IPRINTU4.EXE [<mode>] <data file> <print definition file>";
// this reads the two files and, instead of printing, writes what it read (the mode and each file's line count,
// TAB-separated) to IPRINT_STUB.TXT in the data file's folder, then exits.
using System.IO;

public class iprint_l {
    public static void Main(string[] arg_sx) {
        int n_i = arg_sx.Length;
        string data_s = arg_sx[n_i - 2], print_s = arg_sx[n_i - 1];
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(data_s), "IPRINT_STUB.TXT"), (2 < n_i ? arg_sx[0] : "") + "\t" + File.ReadAllLines(data_s).Length + "\t" + File.ReadAllLines(print_s).Length + "\n");
    }
}
