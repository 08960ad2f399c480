using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// the programs start as a user starts them (mono <exe> ...)
public class ProgramTests {
    [Theory]
    [InlineData("I32MENUU4.exe", "VERSION_MENU.TXT")]
    [InlineData("I32TIMEU4.exe", "VERSION_TIME.TXT")]
    public void Version_writes_the_version_file(string exe_s, string file_s) {
        string path_s = "/home/I/TMP/" + file_s;
        Directory.CreateDirectory("/home/I/TMP");
        File.Delete(path_s);
        Process p_n = Process.Start(new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe_s) + " VERSION VERSION") { UseShellExecute = false });
        Assert.True(p_n.WaitForExit(60000));
        Assert.StartsWith("32\t1", File.ReadAllText(path_s).TrimStart('\uFEFF'));
    }
}
