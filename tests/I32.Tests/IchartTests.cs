// ICHART's jobs, each through ichart_l.Main as the user starts it, each in a fresh application domain
// (ichart_l keeps static fields, as one run per process does). Files are in /home/I/TMP, named relatively.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

public class IchartTests
{
  const string TMP = "/home/I/TMP/";

  // in its own domain: runs Main; whenever the program waits, notes each shown form (a chart's series and points,
  // or the text of Mono's message box) and closes it
  public class Runner : MarshalByRefObject
  {
    public string Main_s (string [] arg_sx)
    {
      string r = "";
      EventHandler idle_n = (o, e) =>
      {
        foreach (Form f in Application.OpenForms.Cast<Form> ().Where (f => f.Visible).ToArray ())
        {
          Chart c = f.Controls.OfType<Chart> ().FirstOrDefault ();
          r += null != c
            ? string.Join (";", c.Series.Select (s => s.ChartType + ":" + s.LegendText + ":"
                             + string.Join (",", s.Points.Select (p => p.XValue + "/" + p.YValues [0]))))
            : f.GetType ().GetField ("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue (f);
          f.Close ();
        }
      };
      Application.Idle += idle_n;
      ichart_l.Main (arg_sx);
      Application.Idle -= idle_n;
      return r;
    }
  }

  static string run_s (params string [] arg_sx)
  {
    Directory.CreateDirectory (TMP);
    AppDomain d = AppDomain.CreateDomain ("ICHART", null, AppDomain.CurrentDomain.SetupInformation);
    try
    {
      Runner run_n = (Runner) d.CreateInstanceAndUnwrap (typeof (Runner).Assembly.FullName, typeof (Runner).FullName);
      return run_n.Main_s (arg_sx);
    }
    finally
    {
      AppDomain.Unload (d);
    }
  }

  static string fresh_s (string name_s)
  {
    File.Delete (TMP + name_s);
    return TMP + name_s;
  }

  [Fact]
  public void Window_shows_the_series_of_the_definition_over_the_data_files ()
  {
    File.WriteAllText (TMP + "T_DEF.TXT", "T.TEXT=Sales\n* comment\nCHART_TYPE=LINE\nLEGEND_TEXT=Shop A\n"
                                          + "CHART_TYPE=\"SeriesChartType.Column\"; bars\n");
    File.WriteAllText (TMP + "T_DATA1.TXT", "1\t10\n2\t25\n");
    File.WriteAllText (TMP + "T_DATA2.TXT", "5\n7\n");
    Assert.Equal ("Line:SHOP A:1/10,2/25;Column:LEGEND_TEXT:0/5,0/7",
                  run_s ("T_DEF.TXT", "T_DATA1.TXT", "T_DATA2.TXT"));
  }

  [Fact]
  public void Series_setting_before_ChartType_is_refused ()
  {
    File.WriteAllText (TMP + "T_BAD.TXT", "COLOR=Red\nCHART_TYPE=LINE\n");
    File.WriteAllText (TMP + "T_DATA1.TXT", "1\t10\n");
    Assert.StartsWith ("ChartType= not found(before)", run_s ("T_BAD.TXT", "T_DATA1.TXT"));
  }

  [Fact]
  public void Version_writes_VERSION_ICHART ()
  {
    string file_s = fresh_s ("VERSION_ICHART.TXT");
    run_s ("VERSION", "version");
    Assert.Equal ("1", File.ReadAllText (file_s).Trim ());
  }

  [Fact]
  public void Setting_writes_the_settings_and_enumerations ()
  {
    string file_s = fresh_s ("SETTING_ICHART.TXT");
    run_s ("SETTING", "SETTING");
    string [] line_sx = File.ReadAllLines (file_s);
    Assert.Contains ("2\t\tCHART_TYPE\tSERIES_CHART_TYPE\t#\t系列のグラフの種類を設定します。", line_sx);
    Assert.Contains ("4\tSERIES_CHART_TYPE\tTHREE_LINE_BREAK\t\t\t", line_sx);
  }

  [Fact]
  public void No_arguments_writes_the_help_ICHART_HTML ()
  {
    string file_s = fresh_s ("ICHART.HTML");
    run_s ();
    string html_s = File.ReadAllText (file_s);
    Assert.StartsWith ("<!DOCTYPE html>", html_s);
    Assert.Contains ("<br>SERIES_CHART_TYPEの種類:SPLINE_AREA", html_s);
  }
}
