/*
 * Shows a chart window built from a settings file and tab-separated data files. With no arguments,
 * or with "SETTING SETTING", it writes an HTML help page or a settings list instead. Setting names
 * are split at dots by class_cmd_v one segment at a time: the constructor takes the first segment,
 * and each ni_*_v method splits the rest and either sets a property or passes a sub-object down.
 * CHARTTYPE adds the series that later series settings target, and the argument at index n (n ≥ 1)
 * fills series n-1. The current setting lives in shared fields, and sw_err with z_p.err_s records
 * errors, which end the reading loops.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Windows.Forms.DataVisualization.Charting;

/// <summary>
/// グラフ表示
/// </summary>
public class ichart_l : Form
{
  /// <summary>
  /// Default client and chart size in pixels. C.WIDTH and C.HEIGHT overwrite these values, capped
  /// at width_max and height_max. They are read again after parsing to size the chart and client
  /// area and to place the window, and print_v reads them for the printed rectangle.
  /// </summary>
  static int width = 660;
  static int height = 442;

  /// <summary>
  /// Upper limits for height and width: the primary monitor's maximized window size minus 50
  /// pixels. The constructor sets them before any setting is parsed, so the WIDTH and HEIGHT cases
  /// in ni_chart_v can cap against them.
  /// </summary>
  static int height_max;
  static int width_max;

  /// <summary>
  /// Part of the setting name not yet consumed. class_cmd_v stores everything after the first dot
  /// here, so each nested ni_*_v call sees one segment less; it becomes empty once the last segment
  /// has been taken.
  /// </summary>
  string cmd_s;

  /// <summary>
  /// z_n and z_p are set to the same helper object in Main. Instance code uses z_p for string,
  /// parse and file-name helpers and for the shared error text err_s, and hands z_n to the reader
  /// and writer objects.
  /// </summary>
  static ii_z_l z_n;
  static ii_z_l z_p = null;
  /// <summary>
  /// Writer used only on the help and settings path in help_setting_b, together with ii_chart_n;
  /// the chart-building constructor does not use either.
  /// </summary>
  static ii_write_l write_n;
  /// <summary>
  /// Reader for the settings and data files. The constructor opens and closes it once per
  /// command-line argument, and its last read line is appended to the error box.
  /// </summary>
  ii_read_l read_n;
  static ii_chart_l ii_chart_n;

  /// <summary>
  /// Error flag shared by all methods: 0 until something fails, then ERR. Nothing here resets it,
  /// so after the first error the constructor stops reading lines and files and shows z_p.err_s.
  /// </summary>
  static int sw_err = 0;
  /// <summary>
  /// Index of the newest series, -1 before the first CHARTTYPE. While it is -1, any series setting
  /// is an error. A data file at argument index lp is used only when this index is at least lp-1.
  /// </summary>
  static int sereis_count = -1;

  /// <summary>
  /// Per-line parse results. cmd_org_s is the raw text left of '=', kept for error messages.
  /// class_cmd_s is the normalized name, class_s is the segment being matched, and data_s is the
  /// value without surrounding quotes. data_enum_s is the last dot segment of data_s, which every
  /// Enum.Parse call uses, so a value may be written as "Type.Member" or just "Member".
  /// </summary>
  string cmd_org_s = "";
  string class_cmd_s = "";
  string class_s = "";
  string data_s = "";
  string data_enum_s = "";

  /// <summary>
  /// Static so that print_v and every setting handler reach the one chart the constructor builds.
  /// </summary>
  static Chart chart_n;

  System.ComponentModel.IContainer components_n = null;

  /// <summary>
  /// メインルーチン
  /// </summary>
  /// <param name="arg_sxi">（I/-)</param>
  [STAThread]
  public static void Main (string [] arg_sxi)
  {
    int lp;

    // The helper object must exist first. The argument copy, the version check, help_setting_b and
    // the constructor all go through z_p, and the constructor hands z_n to the file reader.
    z_n = new ii_z_l ("ICHART");
    z_p = z_n;
    ArrayList sx = new ArrayList ();
    // Copies the arguments into an ArrayList with add_s, looping count_sx_i times, so version_b
    // can inspect them. If version_b returns true, Main returns at once without help output or a
    // form.
    for (lp = 0;lp < z_p.count_sx_i (arg_sxi);++lp)
      z_p.add_s (sx, arg_sxi [lp]);
    if (z_p.version_n.version_b (sx))
    {
      return;
    }

    // Two argument shapes bypass the chart. No arguments sets help to 1, which selects the HTML
    // help page. Exactly two arguments that both match "SETTING" leave help at 0, which selects
    // the plain settings list. Any other argument list, including a single file, goes to the chart
    // form.
    if ((2 == (arg_sxi.Length)
         && (z_p.e2s_b (arg_sxi [0], "SETTING")
           && z_p.e2s_b (arg_sxi [1], "SETTING"))) || (0 == (arg_sxi.Length)))
    {
      if (0 == (arg_sxi.Length))
        help = 1;
      if (!(help_setting_b ()))
      {
        // help_setting_b reports failure only through its false result and z_p.err_s, so the
        // message box is shown here. The program then ends, because no form is run on this path.
        MessageBox.Show (z_p.err_s, "ICHART", MessageBoxButtons.OKCancel,
                         MessageBoxIcon.Stop, MessageBoxDefaultButton.Button2);
      }
    }
    else
      Application.Run (new ichart_l (arg_sxi));
  }

  public ichart_l (string [] arg_sxi)
  {
    string [] s;
    double d1;
    bool sw;
    double [] d_sx;
    int lp, lp2;
    int equal_i, tab_i;

    // The Print context menu is attached before the try block. It therefore exists even when
    // parsing fails, because Application.Run still shows the window after the constructor returns.
    popup_menu_v ();
    try
    {
      // Computed before the settings are read, because ni_chart_v caps WIDTH and HEIGHT against
      // these values and SetDesktopLocation uses them at the end. Example: a maximized size of
      // 1936 by 1056 gives width_max 1886 and height_max 1006.
      height_max =
        (SystemInformation.
         PrimaryMonitorMaximizedWindowSize.
         Height -
         50);
      width_max =
        (SystemInformation.
         PrimaryMonitorMaximizedWindowSize.
         Width -
         50);

      read_n = new ii_read_l (z_n);
      chart_n = new Chart ();
      ((System.ComponentModel.ISupportInitialize) (chart_n)).BeginInit ();
      // BeginInit and SuspendLayout open a bracket around all configuration. On the normal path
      // they are closed by EndInit and ResumeLayout after every file has been read.
      this.SuspendLayout ();

      // One chart area, one legend and one title are created, and every handler addresses them by
      // index 0. The texts assigned here stay visible unless a setting such as X.TITLE or T.TEXT
      // replaces them, and the window caption starts as the title text.
      ChartArea a_n = new ChartArea ("CHART_AREA");
      chart_n.ChartAreas.Add (a_n);
      // X interval defaults to 1 unit, so the X axis is marked at every whole step until
      // X.INTERVAL or A.AXISX.INTERVAL changes it.
      chart_n.ChartAreas [0].AxisX.Interval = 1;
      chart_n.ChartAreas [0].AxisX.Title = "X.TITLE";
      chart_n.ChartAreas [0].AxisX2.Title = "X2.TITLE";
      chart_n.ChartAreas[0].AxisY.Title = "Y.TITLE";
      chart_n.ChartAreas[0].AxisY2.Title = "Y2.TITLE";
      Legend l_n = new Legend ("LEGEND");
      chart_n.Legends.Add (l_n);
      Title t_n = new Title ("TITLE");
      chart_n.Titles.Add (t_n);
      this.Text = chart_n.Titles [0].Text = "T.TEXT";
      chart_n.TabIndex = 0;

      // Argument 0 is the settings file and each later argument is a data file. get_tmp_file_s
      // turns the argument into the path that is opened. A failed open sets the error flag and
      // ends the loop, so no further files are read.
      for (lp = 0;arg_sxi.Length > lp;++lp)
      {
        if (!(read_n.open_b (z_p.get_tmp_file_s (arg_sxi [lp]), "")))
        {
          sw_err = ERR;
          break;
        }
        // The loop runs while read returns 0, with each line delivered in read_data_s; any other
        // return value ends the current file.
        while (0 == (read_n.read ()))
        {
          if (0 == lp)
          {
            // Settings lines are trimmed first, so a "*" or "//" preceded by blanks still marks
            // the whole line as a comment.
            read_n.read_data_s = z_p.trim_s (read_n.read_data_s);
            if (z_p.starts_with_b (read_n.read_data_s, "*")
                || z_p.starts_with_b (read_n.read_data_s, "//"))
            {
              continue;
            }
            // A tab before the first '=' means the line has no name, so equal_i is set to -1 and
            // the whole line is then taken as the value. Example: "A\tB=C" gives tab_i 1 and
            // equal_i 3, so equal_i is reset to -1.
            equal_i = z_p.index2s_i (read_n.read_data_s, "=");
            tab_i = z_p.index2c_i (read_n.read_data_s, '\t');
            if ((-1 != tab_i) && (tab_i < equal_i))
              equal_i = -1;
            // A name exists only when '=' is at index 1 or later. When '=' is missing or the line
            // starts with '=', cmd_org_s is empty.
            cmd_org_s =
              (1 > equal_i)
              ? ""
              : z_p.
              trim_s (z_p.substring3_s (read_n.read_data_s, 0, equal_i));
            // The value is the text after '=' (the whole line when equal_i is -1), trimmed,
            // stripped of every underscore, uppercased and split on ';'. Only the part before the
            // first ';' is used, so the rest serves as a remark. Example: "T.Text = my_title ;
            // note" gives s[0] "MYTITLE ". String values such as titles and font names therefore
            // also reach their properties uppercased and without underscores.
            s =
              z_p.split_sx (z_p.
                            upper_s (z_p.
                                     replace_s_s (z_p.
                                                  trim_s (z_p.
                                                          substring2_s
                                                          (read_n.read_data_s,
                                                           equal_i + 1)), "_",
                                                  "")), ';');
            // Surrounding quotes are removed from the value. data_enum_s then keeps only what
            // follows the last dot, so "CHARTDASHSTYLE.DASH" becomes "DASH" for Enum.Parse.
            data_s = double_quote_cut_s (s [0]);
            data_enum_s = dot_s (data_s);
            // err_s is preloaded with the value in brackets. An exception from Enum.Parse or from
            // a Color or Font constructor, caught at the end of the constructor, is then reported
            // as its message followed by "(value)". Handlers that detect errors themselves
            // overwrite this text.
            z_p.err_s = "(" + data_s + ")";
            class_s = "";
            class_cmd_s = "";

            // When a name is present, it is uppercased and its underscores removed just like the
            // value, then split at the first dot. "Chart_Area.Back_Color" gives class_s
            // "CHARTAREA" and cmd_s "BACKCOLOR". A name without a dot leaves cmd_s empty, and "?"
            // is stored instead, so a bare "C=..." reaches ni_chart_v and is rejected there.
            if (0 < equal_i)
            {
              class_cmd_s =
                z_p.upper_s (z_p.replace_s_s (z_p.trim_s (cmd_org_s), "_", ""));
              class_cmd_v (class_cmd_s);
              if (z_p.e2s_b (cmd_s, ""))
                cmd_s = "?";
            }
            // Lines with an empty value are skipped, which covers blank lines and "name=" with
            // nothing after it. A non-empty line without a usable '=' is not skipped: its name is
            // empty, so it falls to the series path and ends as an error.
            if (z_p.e2s_b (data_s, ""))
            {
              continue;
            }
            // Only the first segment is matched here. The long names and the one-letter forms C,
            // A, L and T are interchangeable, and X, X2, Y and Y2 go straight to the axes of the
            // single chart area.
            switch (class_s)
            {
            case "CHART":
            case "C":
              ni_chart_v (chart_n);
              break;
            case "CHARTAREA":
            case "A":
              ni_chart_area_v (chart_n.ChartAreas [0]);
              break;
            case "LEGEND":
            case "L":
              ni_legend_v (chart_n.Legends[0]);
              break;
            case "TITLE":
            case "T":
              ni_title_v (chart_n.Titles[0]);
              break;
            case "X":
              ni_axis_v (chart_n.ChartAreas[0].AxisX);
              break;
            case "X2":
              ni_axis_v (chart_n.ChartAreas[0].AxisX2);
              break;
            case "Y":
              ni_axis_v (chart_n.ChartAreas[0].AxisY);
              break;
            case "Y2":
              ni_axis_v(chart_n.ChartAreas[0].AxisY2);
              break;
            // A first segment that is not a chart-wide class marks a series setting. class_s is
            // cleared as the flag tested below, and cmd_s gets back the full name, so
            // "MARKERSTYLE" or "SMARTLABELSTYLE.ENABLED" is handed whole to ni_series_v.
            default:
              class_s = "";
              cmd_s = class_cmd_s;
              break;
            }
            // Handlers report problems by setting sw_err rather than throwing, so the flag is
            // checked after each dispatch. Breaking here stops the current file, and the outer
            // loop then skips the remaining files.
            if (ERR == (sw_err))
            {
              break;
            }
            // A non-empty class_s means a chart-wide handler took the line, since each handler
            // overwrites class_s with the next segment. Nothing more is done for that line.
            if (!(z_p.e2s_b (class_s, "")))
            {
              continue;
            }
            // CHARTTYPE always adds a new series, which becomes the target of all following series
            // settings in file order. Example: "ChartType=SeriesChartType.Line" reaches Enum.Parse
            // as "LINE" and matches Line because case is ignored. Each new series starts with
            // value labels shown and a fixed legend text that LEGENDTEXT can replace.
            if (z_p.e2s_b (cmd_s, "CHARTTYPE"))
            {
              Series se_n = new Series ();
            
              chart_n.Series.Add (se_n);
              sereis_count++;
              chart_n.Series [sereis_count].ChartType =
                (SeriesChartType) (System.
                                   Enum.Parse (typeof (SeriesChartType),
                                               data_enum_s, true));
              chart_n.Series [sereis_count].IsValueShownAsLabel = true;
              chart_n.Series [sereis_count].LegendText = "LEGEND_TEXT";
            }
            else
            {
              // Series settings need an existing series. Before the first CHARTTYPE, a series
              // setting is an error with its own message, and the file loop ends.
              if (-1 == (sereis_count))
              {
                z_p.err_s = "ChartType= not found(before)";
                sw_err = ERR;
                break;
              }
              // Settings always go to the most recently added series, so the settings for one
              // series must follow its CHARTTYPE line and come before the next one.
              ni_series_v (chart_n.Series [sereis_count]);
              if (ERR == (sw_err))
              {
                break;
              }
            }
          }
          else if (!(sereis_count < (lp - 1)))
          {
            DataPoint datapoint_n = new DataPoint ();
            // Data lines are split on tabs with no trimming and no comment check. The first column
            // is parsed here only to learn from return_b whether it is a number; this helper call
            // does not touch sw_err.
            s = z_p.split_sx (read_n.read_data_s, '\t');
            d1 = z_p.to_double_o (s [0], '-', 0, 0);
            sw = z_p.return_b;
            // With a single column, only the Y value is set. This class's to_double_o records a
            // non-number as an error and turns an empty column into 0.
            if (1 == (s.Length))
              datapoint_n.SetValueY (to_double_o (s [0]));
            else
            {
              // With several columns, columns 1 onward become the Y values. Example: "3\t10\t20"
              // gives XValue 3 and YValues {10, 20}. If the first column is not a number, it is
              // passed to SetValueXY as the X value, and the Y set in that call is replaced by the
              // array on the next assignment.
              d_sx = new double [s.Length - 1];
              for (lp2 = 1;s.Length > lp2;++lp2)
                d_sx [lp2 - 1] = to_double_o (s [lp2]);
              if (sw)
                datapoint_n.XValue = d1;
              else
                datapoint_n.SetValueXY (s[0], d1);
              datapoint_n.YValues = d_sx;
            }
            // Each point's legend text is its first column, whether or not that column parsed as a
            // number.
            datapoint_n.LegendText = s [0];
            // Points go to series lp-1, so the data file at argument index 1 feeds the first
            // series created by CHARTTYPE.
            chart_n.Series[lp - 1].Points.Add (datapoint_n);
            datapoint_n =  null;
          }
        }
        // The file is closed after its last line or after a break, and before the error check, so
        // it is released on both paths.
        read_n.read_close_v ();
        // Conversion errors in data lines do not interrupt the file they occur in; sw_err is
        // checked only once the file is closed. Each failure overwrites err_s, so the last bad
        // value is the one reported, and the remaining files are skipped.
        if (ERR == (sw_err))
        {
          break;
        }
      }
      // The final width and height are applied after parsing. They override a C.SIZE setting,
      // because SIZE does not update the static fields. The client area gets the same size.
      chart_n.Size = new Size (width, height);
      ClientSize = new Size (width, height);
      this.Controls.Add (chart_n);
      this.Name = "ICHART";
      ((System.ComponentModel.ISupportInitialize) (chart_n)).EndInit ();
      this.ResumeLayout (false);
      // Places the window's top-left corner width and height pixels back from the two limits,
      // toward the lower right of the primary screen. Example: width_max 1886 and width 660 give
      // an X of 1226.
      SetDesktopLocation (width_max - width, height_max - height);
    }
    catch (System.Exception ex)
    {
      // Any exception, such as Enum.Parse meeting an unknown member name, ends parsing. Its
      // message is put in front of the text already in err_s, which for setting lines holds
      // "(value)".
      z_p.err_s = ex.Message + z_p.new_line_s () + z_p.err_s;
      sw_err = ERR;
    }

    // When parsing stopped through sw_err, the chart has still been sized and added above. After
    // an exception those steps are skipped, and Application.Run shows the window without the
    // chart. Either way the box shows the error text followed by the last line read.
    if (ERR == (sw_err))
    {
      MessageBox.Show (z_p.err_s + z_p.new_line_s () +
                       read_n.read_data_s, "ICHART",
                       MessageBoxButtons.OKCancel, MessageBoxIcon.Stop,
                       MessageBoxDefaultButton.Button2);
    }
  }

  /// <summary>
  /// Handles names starting with C or CHART. It splits cmd_s at its first dot and matches the
  /// segment against Chart properties. It then converts data_s with the helper for the property
  /// type, or reports an unknown segment through err_cmd_v. Example: "C.BORDERSKIN.SKINSTYLE"
  /// arrives as cmd_s "BORDERSKIN.SKINSTYLE", matches BORDERSKIN and leaves "SKINSTYLE" for
  /// ni_border_skin_v. The other ni_*_v methods follow the same pattern for their own objects.
  /// </summary>
  void ni_chart_v (Chart ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ACCESSIBLEDEFAULTACTIONDESCRIPTION":
      ni.AccessibleDefaultActionDescription = data_s;
      break;
    case "ACCESSIBLEDESCRIPTION":
      ni.AccessibleDescription = data_s;
      break;
    case "ACCESSIBLENAME":
      ni.AccessibleName = data_s;
      break;
    // Enum values are parsed from data_enum_s with case ignored, so "AccessibleRole.Graphic" and
    // "GRAPHIC" give the same member. An unknown member makes Enum.Parse throw, which ends parsing
    // through the constructor's catch.
    case "ACCESSIBLEROLE":
      ni.AccessibleRole = (AccessibleRole) (System.Enum.Parse
                                            (typeof (AccessibleRole),
                                             data_enum_s, true));
      break;
    case "ALLOWDROP":
      // bool_b, to_int, to_double_o, color_n, font_n, point_n and size_n all read data_s. They
      // give correct results only while data_s holds the value of the line being handled.
      ni.AllowDrop = bool_b ();
      break;
    case "ANTIALIASING":
      ni.AntiAliasing = (AntiAliasingStyles) (System.
                                              Enum.Parse (typeof
                                                          (AntiAliasingStyles),
                                                          data_enum_s,
                                                          true));
      break;
    case "AUTOSCROLLOFFSET":
      ni.AutoScrollOffset = point_n ();
      break;
    case "BACKCOLOR":
      ni.BackColor = color_n ();
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKGROUNDIMAGELAYOUT":
      ni.BackgroundImageLayout = ( ImageLayout ) (System.
						     Enum.Parse (typeof
								 ( ImageLayout),
								 data_enum_s,
								 true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERLINECOLOR":
      ni.BorderlineColor = color_n ();
      break;
    case "BORDERLINEDASHSTYLE":
      ni.BorderlineDashStyle = (ChartDashStyle) (System.
                                                 Enum.Parse (typeof
                                                             (ChartDashStyle),
                                                             data_enum_s,
                                                             true));
      break;
    case "BORDERLINEWIDTH":
      ni.BorderlineWidth = to_int ();
      break;
    // Nested object: the rest of the name is matched by ni_border_skin_v against the chart's
    // BorderSkin.
    case "BORDERSKIN":
      ni_border_skin_v (ni.BorderSkin);
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    case "CAPTURE":
      ni.Capture = bool_b ();
      break;
    case "DOCK":
      ni.Dock = (DockStyle) (System.Enum.Parse
                             (typeof (DockStyle), data_enum_s, true));
      break;
    case "FONT":
      ni.Font = font_n ();
      break;
    case "FORECOLOR":
      ni.ForeColor = color_n ();
      break;
    // HEIGHT writes both the chart and the static height, which sizes the chart and client area
    // after parsing. Values above height_max are cut down. Example: with height_max 1006,
    // "C.HEIGHT=1200" leaves both at 1006.
    case "HEIGHT":
      ni.Height = to_int ();
      height = to_int ();
      if (height > (height_max)) 
      {
        ni.Height = (height = height_max);
      }
      break;
    case "ISSOFTSHADOWS":
      ni.IsSoftShadows = bool_b ();
      break;
    case "LEFT":
      ni.Left = to_int ();
      break;
    case "LOCATION":
      ni.Location = point_n ();
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "PALETTE":
      ni.Palette = (ChartColorPalette) (System.
                                        Enum.Parse (typeof
                                                    (ChartColorPalette),
                                                    data_enum_s, true));
      break;
    case "RENDERINGDPIX":
      ni.RenderingDpiX = to_double_o ();
      break;
    case "RENDERINGDPIY":
      ni.RenderingDpiY = to_double_o ();
      break;
    case "RIGHTTOLEFT":
      ni.RightToLeft = (RightToLeft) (System.
                                      Enum.Parse (typeof (RightToLeft),
                                                  data_enum_s, true));
      break;
    // SIZE changes only the chart control and leaves the static width and height untouched, so the
    // sizing after parsing replaces it.
    case "SIZE":
      ni.Size = size_n ();
      break;
    case "SUPPRESSEXCEPTIONS":
      ni.SuppressExceptions = bool_b ();
      break;
    // The chart's Text is set here without changing the window caption; only T.TEXT changes the
    // caption.
    case "TEXT":
      ni.Text = data_s;
      break;
    case "TEXTANTIALIASINGQUALITY":
      ni.TextAntiAliasingQuality =
        (TextAntiAliasingQuality) (System.
                                   Enum.Parse (typeof
                                               (TextAntiAliasingQuality),
                                               data_enum_s, true));
      break;
    case "TOP":
      ni.Top = to_int ();
      break;
    // Same rule as HEIGHT: the chart and the static width both receive the value, capped at
    // width_max.
    case "WIDTH":
      ni.Width = to_int ();
      width = to_int ();
      if (width > (width_max))
      {
        ni.Width = (width = width_max);
      }
      break;
    // err_cmd_v only records the error. The constructor sees sw_err after this method returns and
    // stops reading.
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Applies settings under C.BORDERSKIN to the chart's BorderSkin, for example
  /// "C.BORDERSKIN.PAGECOLOR=Control". Every segment here must name a direct property, since
  /// nothing below the border skin is nested.
  /// </summary>
  void ni_border_skin_v (BorderSkin ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "BACKCOLOR":
      ni.BackColor = color_n ();
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    case "PAGECOLOR":
      ni.PageColor = color_n ();
      break;
    // SkinStyle picks the frame drawn around the chart; the name is taken from data_enum_s like
    // every other enum.
    case "SKINSTYLE":
      ni.SkinStyle = (BorderSkinStyle) (System.
                                        Enum.Parse (typeof
                                                    (BorderSkinStyle),
                                                    data_enum_s, true));
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Handles A or CHARTAREA names for the single chart area. It also reaches that area's axes, 3D
  /// style, cursors and positions, so "A.AXISX.TITLE" and "X.TITLE" address the same axis.
  /// </summary>
  void ni_chart_area_v (ChartArea ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ALIGNMENTORIENTATION":
      ni.AlignmentOrientation =
        (AreaAlignmentOrientations) (System.
                                     Enum.Parse (typeof
                                                 (AreaAlignmentOrientations),
                                                 data_enum_s, true));
      break;
    case "ALIGNMENTSTYLE":
      ni.AlignmentStyle = (AreaAlignmentStyles) (System.
                                                 Enum.Parse (typeof
                                                             (AreaAlignmentStyles),
                                                             data_enum_s,
                                                             true));
      break;
    case "ALIGNWITHCHARTAREA":
      ni.AlignWithChartArea = data_s;
      break;
    // Nested: the rest of the name goes to ni_chart_area_3d_style_v, for example
    // "A.AREA3DSTYLE.ENABLE3D=TRUE".
    case "AREA3DSTYLE":
      ni_chart_area_3d_style_v (ni.Area3DStyle);
      break;
    case "AXISX":
      ni_axis_v (ni.AxisX);
      break;
    case "AXISX2":
      ni_axis_v (ni.AxisX2);
      break;
    case "AXISY":
      ni_axis_v(ni.AxisY);
      break;
    case "AXISY2":
      ni_axis_v (ni.AxisY2);
      break;
    case "BACKCOLOR":
      ni.BackColor = color_n ();
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    // CursorX and CursorY share one handler, so every cursor setting is available for both
    // directions.
    case "CURSORX":
      ni_cursor_v (ni.CursorX);
      break;
    case "CURSORY":
      ni_cursor_v (ni.CursorY);
      break;
    // InnerPlotPosition and Position share ni_element_position_v; "A.POSITION.X=10" sets the X of
    // the area's outer position.
    case "INNERPLOTPOSITION":
      ni_element_position_v (ni.InnerPlotPosition);
      break;
    case "ISSAMEFONTSIZEFORALLAXES":
      ni.IsSameFontSizeForAllAxes = bool_b ();
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "POSITION":
      ni_element_position_v (ni.Position);
      break;
    case "SHADOWCOLOR":
      ni.ShadowColor = color_n ();
      break;
    case "SHADOWOFFSET":
      ni.ShadowOffset = to_int ();
      break;
    case "VISIBLE":
      ni.Visible = bool_b ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under A.AREA3DSTYLE. The integer values go through to_int; a number the chart library
  /// rejects raises an exception, which ends parsing through the constructor's catch.
  /// </summary>
  void
  ni_chart_area_3d_style_v (ChartArea3DStyle ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ENABLE3D":
      ni.Enable3D = bool_b ();
      break;
    case "INCLINATION":
      ni.Inclination = to_int ();
      break;
    case "ISCLUSTERED":
      ni.IsClustered = bool_b ();
      break;
    case "ISRIGHTANGLEAXES":
      ni.IsRightAngleAxes = bool_b ();
      break;
    case "LIGHTSTYLE":
      ni.LightStyle = (LightStyle) (System.
                                    Enum.Parse (typeof (LightStyle),
                                                data_enum_s, true));
      break;
    case "PERSPECTIVE":
      ni.Perspective = to_int ();
      break;
    case "POINTDEPTH":
      ni.PointDepth = to_int ();
      break;
    case "POINTGAPDEPTH":
      ni.PointGapDepth = to_int ();
      break;
    case "ROTATION":
      ni.Rotation = to_int ();
      break;
    case "WALLWIDTH":
      ni.WallWidth = to_int ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under A.CURSORX and A.CURSORY. Unlike the other handlers, this switch has no default
  /// branch, so an unmatched name sets no error and the line is passed over.
  /// </summary>
  void ni_cursor_v (System.Windows.Forms.DataVisualization.Charting.Cursor ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "AUTOSCROLL":
      ni.AutoScroll = bool_b ();
      break;
    case "AXISTYPE":
      ni.AxisType = (AxisType) (System.Enum.Parse
                                (typeof (AxisType), data_enum_s, true));
      break;
    case "INTERVAL":
      ni.Interval = to_double_o ();
      break;
    case "INTERVALOFFSET":
      ni.IntervalOffset = to_double_o ();
      break;
    case "INTERVALOFFSETTYPE":
      ni.IntervalOffsetType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "INTERVALTYPE":
      ni.IntervalType = (DateTimeIntervalType) (System.
                                                Enum.Parse (typeof
                                                            (DateTimeIntervalType),
                                                            data_enum_s,
                                                            true));
      break;
    case "ISUSERENABLED":
      ni.IsUserEnabled = bool_b ();
      break;
    case "ISUSERSELECTIONENABLED":
      ni.IsUserSelectionEnabled = bool_b ();
      break;
    case "LINECOLOR":
      ni.LineColor = color_n ();
      break;
    case "LINEDASHSTYLE":
      ni.LineDashStyle = (ChartDashStyle) (System.
                                           Enum.Parse (typeof
                                                       (ChartDashStyle),
                                                       data_enum_s, true));
      break;
    case "LINEWIDTH":
      ni.LineWidth = to_int ();
      break;
    case "POSITION":
      ni.Position = to_double_o ();
      break;
    case "SELECTIONCOLOR":
      ni.SelectionColor = color_n ();
      break;
    case "SELECTIONEND":
      ni.SelectionEnd = to_double_o ();
      break;
    case "SELECTIONSTART":
      ni.SelectionStart = to_double_o ();
      break;
    }
  }

  /// <summary>
  /// Settings under any POSITION or INNERPLOTPOSITION segment. The four coordinates go through
  /// to_float_f, so fractional values are accepted here.
  /// </summary>
  void ni_element_position_v (ElementPosition ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "AUTO":
      ni.Auto = bool_b ();
      break;
    case "HEIGHT":
      ni.Height = to_float_f ();
      break;
    case "WIDTH":
      ni.Width = to_float_f ();
      break;
    case "X":
      ni.X = to_float_f ();
      break;
    case "Y":
      ni.Y = to_float_f ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Handles T or TITLE names for the single title, and POSITION nests into ni_element_position_v.
  /// </summary>
  void ni_title_v (Title ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ALIGNMENT":
      ni.Alignment = ( ContentAlignment) (System.
                                         Enum.Parse (typeof
                                                     ( ContentAlignment),
                                                     data_enum_s, true));
      break;
    case "BACKCOLOR":
      ni.BackColor = color_n ();
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    case "DOCKEDTOCHARTAREA":
      ni.DockedToChartArea = data_s;
      break;
    case "DOCKING":
      ni.Docking = (Docking) (System.Enum.Parse
                              (typeof (Docking), data_enum_s, true));
      break;
    case "DOCKINGOFFSET":
      ni.DockingOffset = to_int ();
      break;
    case "FONT":
      ni.Font = font_n ();
      break;
    case "FORECOLOR":
      ni.ForeColor = color_n ();
      break;
    case "ISDOCKEDINSIDECHARTAREA":
      ni.IsDockedInsideChartArea = bool_b ();
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "POSITION":
      ni_element_position_v (ni.Position);
      break;
    case "SHADOWCOLOR":
      ni.ShadowColor = color_n ();
      break;
    case "SHADOWOFFSET":
      ni.ShadowOffset = to_int ();
      break;
    case "TEXT":
      ni.Text = data_s;
      // Title text is also copied to the window caption, which print_print_vn later uses as the
      // print document name.
      this.Text = data_s;
      break;
    case "TEXTORIENTATION":
      ni.TextOrientation = (TextOrientation) (System.
                                              Enum.Parse (typeof
                                                          (TextOrientation),
                                                          data_enum_s,
                                                          true));
      break;
    case "TEXTSTYLE":
      ni.TextStyle = (TextStyle) (System.
                                  Enum.Parse (typeof (TextStyle),
                                              data_enum_s, true));
      break;
    case "TOOLTIP":
      ni.ToolTip = data_s;
      break;
    case "VISIBLE":
      ni.Visible = bool_b ();
      break;

    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Handles L or LEGEND names for the single legend, and POSITION nests into
  /// ni_element_position_v.
  /// </summary>
  void ni_legend_v (Legend ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ALIGNMENT":
      // Alignment here is a StringAlignment, unlike the ContentAlignment used for the title, so
      // the accepted member names differ between T.ALIGNMENT and L.ALIGNMENT.
      ni.Alignment = ( StringAlignment) (System.
                                         Enum.Parse (typeof
                                                     ( StringAlignment),
                                                     data_enum_s, true));
      break;
    case "AUTOFITMINFONTSIZE":
      ni.AutoFitMinFontSize = to_int ();
      break;
    case "BACKCOLOR":
      ni.BackColor = color_n ();
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    case "DOCKEDTOCHARTAREA":
      ni.DockedToChartArea = data_s;
      break;
    case "DOCKING":
      ni.Docking = (Docking) (System.Enum.Parse
                              (typeof (Docking), data_enum_s, true));
      break;
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "FONT":
      ni.Font = font_n ();
      break;
    case "FORECOLOR":
      ni.ForeColor = color_n ();
      break;
    case "HEADERSEPARATOR":
      ni.HeaderSeparator =
        (LegendSeparatorStyle) (System.
                                Enum.Parse (typeof
                                            (LegendSeparatorStyle),
                                            data_enum_s, true));
      break;
    case "HEADERSEPARATORCOLOR":
      ni.HeaderSeparatorColor = color_n ();
      break;
    case "INSIDECHARTAREA":
      ni.InsideChartArea = data_s;
      break;
    case "INTERLACEDROWS":
      ni.InterlacedRows = bool_b ();
      break;
    case "INTERLACEDROWSCOLOR":
      ni.InterlacedRowsColor = color_n ();
      break;
    case "ISDOCKEDINSIDECHARTAREA":
      ni.IsDockedInsideChartArea = bool_b ();
      break;
    case "ISEQUALLYSPACEDITEMS":
      ni.IsEquallySpacedItems = bool_b ();
      break;
    case "ISTEXTAUTOFIT":
      ni.IsTextAutoFit = bool_b ();
      break;
    case "ITEMCOLUMNSEPARATOR":
      ni.ItemColumnSeparator =
        (LegendSeparatorStyle) (System.
                                Enum.Parse (typeof
                                            (LegendSeparatorStyle),
                                            data_enum_s, true));
      break;
    case "ITEMCOLUMNSEPARATORCOLOR":
      ni.ItemColumnSeparatorColor = color_n ();
      break;
    case "ITEMCOLUMNSPACING":
      ni.ItemColumnSpacing = to_int ();
      break;
    case "LEGENDITEMORDER":
      ni.LegendItemOrder = (LegendItemOrder) (System.
                                              Enum.Parse (typeof
                                                          (LegendItemOrder),
                                                          data_enum_s,
                                                          true));
      break;
    case "LEGENDSTYLE":
      ni.LegendStyle = (LegendStyle) (System.
                                      Enum.Parse (typeof (LegendStyle),
                                                  data_enum_s, true));
      break;
    case "MAXIMUMAUTOSIZE":
      ni.MaximumAutoSize = to_float_f ();
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "POSITION":
      ni_element_position_v (ni.Position);
      break;
    case "SHADOWCOLOR":
      ni.ShadowColor = color_n ();
      break;
    case "SHADOWOFFSET":
      ni.ShadowOffset = to_int ();
      break;
    case "TABLESTYLE":
      ni.TableStyle = (LegendTableStyle) (System.
                                          Enum.Parse (typeof
                                                      (LegendTableStyle),
                                                      data_enum_s, true));
      break;
    case "TEXTWRAPTHRESHOLD":
      ni.TextWrapThreshold = to_int ();
      break;
    case "TITLE":
      ni.Title = data_s;
      break;
    case "TITLEALIGNMENT":
      ni.TitleAlignment = ( StringAlignment) (System.
                                              Enum.Parse (typeof
                                                          ( StringAlignment),
                                                          data_enum_s,
                                                          true));
      break;
    case "TITLEBACKCOLOR":
      ni.TitleBackColor = color_n ();
      break;
    case "TITLEFONT":
      ni.TitleFont = font_n ();
      break;
    case "TITLEFORECOLOR":
      ni.TitleForeColor = color_n ();
      break;
    case "TITLESEPARATOR":
      ni.TitleSeparator =
        (LegendSeparatorStyle) (System.
                                Enum.Parse (typeof
                                            (LegendSeparatorStyle),
                                            data_enum_s, true));
      break;
    case "TITLESEPARATORCOLOR":
      ni.TitleSeparatorColor = color_n ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Handles one axis, reached through X, X2, Y or Y2 or through A.AXISX and its siblings. Label
  /// style, grids, tick marks, scale break, scale view and scroll bar nest into their own handlers.
  /// </summary>
  void ni_axis_v (Axis ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ARROWSTYLE":
      ni.ArrowStyle = (AxisArrowStyle) (System.
                                        Enum.Parse (typeof
                                                    (AxisArrowStyle),
                                                    data_enum_s, true));
      break;
    case "CROSSING":
      ni.Crossing = to_double_o ();
      break;
    case "ENABLED":
      ni.Enabled = (AxisEnabled) (System.
                                  Enum.Parse (typeof (AxisEnabled),
                                              data_enum_s, true));
      break;
    case "INTERLACEDCOLOR":
      ni.InterlacedColor = color_n ();
      break;
    // INTERVAL is read as an integer and then widened, so "0.5" fails to_int and records an error,
    // while LABELSTYLE.INTERVAL accepts decimals.
    case "INTERVAL":
      ni.Interval = (double) (to_int ());
      break;
    case "INTERVALAUTOMODE":
      ni.IntervalAutoMode = (IntervalAutoMode) (System.
                                                Enum.Parse (typeof
                                                            (IntervalAutoMode),
                                                            data_enum_s,
                                                            true));
      break;
    case "INTERVALOFFSET":
      ni.IntervalOffset = to_double_o ();
      break;
    case "INTERVALOFFSETTYPE":
      ni.IntervalOffsetType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "INTERVALTYPE":
      ni.IntervalType = (DateTimeIntervalType) (System.
                                                Enum.Parse (typeof
                                                            (DateTimeIntervalType),
                                                            data_enum_s,
                                                            true));
      break;
    case "ISINTERLACED":
      ni.IsInterlaced = bool_b ();
      break;
    case "ISLABELAUTOFIT":
      ni.IsLabelAutoFit = bool_b ();
      break;
    case "ISLOGARITHMIC":
      ni.IsLogarithmic = bool_b ();
      break;
    case "ISMARGINVISIBLE":
      ni.IsMarginVisible = bool_b ();
      break;
    case "ISMARKSNEXTTOAXIS":
      ni.IsMarksNextToAxis = bool_b ();
      break;
    case "ISREVERSED":
      ni.IsReversed = bool_b ();
      break;
    case "ISSTARTEDFROMZERO":
      ni.IsStartedFromZero = bool_b ();
      break;
    case "LABELAUTOFITMAXFONTSIZE":
      ni.LabelAutoFitMaxFontSize = to_int ();
      break;
    case "LABELAUTOFITMINFONTSIZE":
      ni.LabelAutoFitMinFontSize = to_int ();
      break;
    case "LABELAUTOFITSTYLE":
      ni.LabelAutoFitStyle = (LabelAutoFitStyles) (System.
                                                   Enum.Parse (typeof
                                                               (LabelAutoFitStyles),
                                                               data_enum_s,
                                                               true));
      break;
    // Nested: "X.LABELSTYLE.ANGLE=45" reaches ni_label_style_v with cmd_s "ANGLE".
    case "LABELSTYLE":
      ni_label_style_v (ni.LabelStyle);
      break;
    case "LINECOLOR":
      ni.LineColor = color_n ();
      break;
    case "LINEDASHSTYLE":
      ni.LineDashStyle = (ChartDashStyle) (System.
                                           Enum.Parse (typeof
                                                       (ChartDashStyle),
                                                       data_enum_s, true));
      break;
    case "LINEWIDTH":
      ni.LineWidth = to_int ();
      break;
    case "LOGARITHMBASE":
      ni.LogarithmBase = to_double_o ();
      break;
    // MajorGrid and MinorGrid share ni_grid_v, and the two tick marks below share ni_tick_mark_v.
    case "MAJORGRID":
      ni_grid_v (ni.MajorGrid);
      break;
    case "MAJORTICKMARK":
      ni_tick_mark_v (ni.MajorTickMark);
      break;
    case "MAXIMUM":
      ni.Maximum = to_double_o ();
      break;
    case "MAXIMUMAUTOSIZE":
      ni.MaximumAutoSize = to_float_f ();
      break;
    case "MINIMUM":
      ni.Minimum = to_double_o ();
      break;
    case "MINORGRID":
      ni_grid_v (ni.MinorGrid);
      break;
    case "MINORTICKMARK":
      ni_tick_mark_v (ni.MinorTickMark);
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "SCALEBREAKSTYLE":
      ni_axis_scale_break_style_v (ni.ScaleBreakStyle);
      break;
    case "SCALEVIEW":
      ni_axis_scale_view_v (ni.ScaleView);
      break;
    case "SCROLLBAR":
      ni_axis_scroll_bar_v (ni.ScrollBar);
      break;
    case "TEXTORIENTATION":
      ni.TextOrientation = (TextOrientation) (System.
                                              Enum.Parse (typeof
                                                          (TextOrientation),
                                                          data_enum_s,
                                                          true));
      break;
    case "TITLE":
      ni.Title = data_s;
      break;
    case "TITLEALIGNMENT":
      ni.TitleAlignment = ( StringAlignment) (System.
                                              Enum.Parse (typeof
                                                          ( StringAlignment),
                                                          data_enum_s,
                                                          true));
      break;
    case "TITLEFONT":
      ni.TitleFont = font_n ();
      break;
    case "TITLEFORECOLOR":
      ni.TitleForeColor = color_n ();
      break;
    case "TOOLTIP":
      ni.ToolTip = data_s;
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings for a major or minor grid, for example "Y.MAJORGRID.LINECOLOR=LightGray". INTERVAL is
  /// read as an integer, as on the axis.
  /// </summary>
  void ni_grid_v (Grid ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "INTERVAL":
      ni.Interval = (double) (to_int ());
      break;
    case "INTERVALOFFSET":
      ni.IntervalOffset = to_double_o ();
      break;
    case "INTERVALOFFSETTYPE":
      ni.IntervalOffsetType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "INTERVALTYPE":
      ni.IntervalType = (DateTimeIntervalType) (System.
                                                Enum.Parse (typeof
                                                            (DateTimeIntervalType),
                                                            data_enum_s,
                                                            true));
      break;
    case "LINECOLOR":
      ni.LineColor = color_n ();
      break;
    case "LINEDASHSTYLE":
      ni.LineDashStyle = (ChartDashStyle) (System.
                                           Enum.Parse (typeof
                                                       (ChartDashStyle),
                                                       data_enum_s, true));
      break;
    case "LINEWIDTH":
      ni.LineWidth = to_int ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings for a major or minor tick mark. SIZE is a float, while INTERVAL is read as an
  /// integer.
  /// </summary>
  void ni_tick_mark_v (TickMark ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "INTERVAL":
      ni.Interval = (double) (to_int ());
      break;
    case "INTERVALOFFSET":
      ni.IntervalOffset = to_double_o ();
      break;
    case "INTERVALOFFSETTYPE":
      ni.IntervalOffsetType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "INTERVALTYPE":
      ni.IntervalType = (DateTimeIntervalType) (System.
                                                Enum.Parse (typeof
                                                            (DateTimeIntervalType),
                                                            data_enum_s,
                                                            true));
      break;
    case "LINECOLOR":
      ni.LineColor = color_n ();
      break;
    case "LINEDASHSTYLE":
      ni.LineDashStyle = (ChartDashStyle) (System.
                                           Enum.Parse (typeof
                                                       (ChartDashStyle),
                                                       data_enum_s, true));
      break;
    case "LINEWIDTH":
      ni.LineWidth = to_int ();
      break;
    case "SIZE":
      ni.Size = to_float_f ();
      break;
    case "TICKMARKSTYLE":
      ni.TickMarkStyle = (TickMarkStyle) (System.
                                          Enum.Parse (typeof
                                                      (TickMarkStyle),
                                                      data_enum_s, true));
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under an axis's LABELSTYLE. Unlike the axis, grid and tick mark handlers, INTERVAL
  /// here goes through to_double_o and accepts decimals.
  /// </summary>
  void ni_label_style_v (LabelStyle ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ANGLE":
      ni.Angle = to_int ();
      break;
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "FONT":
      ni.Font = font_n ();
      break;
    case "FORECOLOR":
      ni.ForeColor = color_n ();
      break;
    case "FORMAT":
      ni.Format = data_s;
      break;
    case "INTERVAL":
      ni.Interval = to_double_o ();
      break;
    case "INTERVALOFFSET":
      ni.IntervalOffset = to_double_o ();
      break;
    case "INTERVALOFFSETTYPE":
      ni.IntervalOffsetType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "INTERVALTYPE":
      ni.IntervalType = (DateTimeIntervalType) (System.
                                                Enum.Parse (typeof
                                                            (DateTimeIntervalType),
                                                            data_enum_s,
                                                            true));
      break;
    case "ISENDLABELVISIBLE":
      ni.IsEndLabelVisible = bool_b ();
      break;
    case "ISSTAGGERED":
      ni.IsStaggered = bool_b ();
      break;
    case "TRUNCATEDLABELS":
      ni.TruncatedLabels = bool_b ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under an axis's SCROLLBAR; SIZE is parsed as a double.
  /// </summary>
  void ni_axis_scroll_bar_v (AxisScrollBar ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "BACKCOLOR":
      ni.BackColor = color_n ();
      break;
    case "BUTTONCOLOR":
      ni.ButtonColor = color_n ();
      break;
    case "BUTTONSTYLE":
      ni.ButtonStyle =
        (ScrollBarButtonStyles) (System.
                                 Enum.Parse (typeof
                                             (ScrollBarButtonStyles),
                                             data_enum_s, true));
      break;
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "ISPOSITIONEDINSIDE":
      ni.IsPositionedInside = bool_b ();
      break;
    case "LINECOLOR":
      ni.LineColor = color_n ();
      break;
    case "SIZE":
      ni.Size = to_double_o ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under an axis's SCALEBREAKSTYLE. ENABLED switches the breaks, and the other values
  /// shape them.
  /// </summary>
  void ni_axis_scale_break_style_v (AxisScaleBreakStyle ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "BREAKLINESTYLE":
      ni.BreakLineStyle =
        (BreakLineStyle) (System.
                          Enum.Parse (typeof (BreakLineStyle),
                                      data_enum_s, true));
      break;
    case "COLLAPSIBLESPACETHRESHOLD":
      ni.CollapsibleSpaceThreshold = to_int ();
      break;
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "LINECOLOR":
      ni.LineColor = color_n ();
      break;
    case "LINEDASHSTYLE":
      ni.LineDashStyle = (ChartDashStyle)(System.Enum.Parse
                                          (typeof(ChartDashStyle),data_enum_s, true ));
      break;
    case "LINEWIDTH":
      ni.LineWidth = to_int ();
      break;
    case "MAXNUMBEROFBREAKS":
      ni.MaxNumberOfBreaks = to_int ();
      break;
    case "SPACING":
      ni.Spacing = to_double_o ();
      break;
    case "STARTFROMZERO":
      ni.StartFromZero = (StartFromZero) (System.
                                          Enum.Parse (typeof
                                                      (StartFromZero),
                                                      data_enum_s, true));
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under an axis's SCALEVIEW. Each size value has a matching ...TYPE setting parsed as
  /// DateTimeIntervalType.
  /// </summary>
  void ni_axis_scale_view_v (AxisScaleView ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "MINSIZE":
      ni.MinSize = to_double_o ();
      break;
    case "MINSIZETYPE":
      ni.MinSizeType = (DateTimeIntervalType) (System.
                                               Enum.Parse (typeof
                                                           (DateTimeIntervalType),
                                                           data_enum_s,
                                                           true));
      break;
    case "POSITION":
      ni.Position = to_double_o ();
      break;
    case "SIZE":
      ni.Size = to_double_o ();
      break;
    case "SIZETYPE":
      ni.SizeType = (DateTimeIntervalType) (System.
                                            Enum.Parse (typeof
                                                        (DateTimeIntervalType),
                                                        data_enum_s, true));
      break;
    case "SMALLSCROLLMINSIZE":
      ni.SmallScrollMinSize = to_double_o ();
      break;
    case "SMALLSCROLLMINSIZETYPE":
      ni.SmallScrollMinSizeType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "SMALLSCROLLSIZE":
      ni.SmallScrollSize = to_double_o ();
      break;
    case "SMALLSCROLLSIZETYPE":
      ni.SmallScrollSizeType =
        (DateTimeIntervalType) (System.
                                Enum.Parse (typeof
                                            (DateTimeIntervalType),
                                            data_enum_s, true));
      break;
    case "ZOOMABLE":
      ni.Zoomable = bool_b ();
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Handles every name whose first segment is not chart-wide, applied to the newest series.
  /// EMPTYPOINTSTYLE and SMARTLABELSTYLE nest into their own handlers.
  /// </summary>
  void ni_series_v (Series ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "AXISLABEL":
      ni.AxisLabel = data_s;
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    case "CHARTAREA":
      ni.ChartArea = data_s;
      break;
    case "CHARTTYPENAME":
      ni.ChartTypeName = data_s;
      break;
    case "COLOR":
      ni.Color = color_n ();
      break;
    case "CUSTOMPROPERTIES":
      ni.CustomProperties = data_s;
      break;
    // Nested: "EMPTYPOINTSTYLE.COLOR=Gray" styles the series' empty points through
    // ni_data_point_custom_properties_v.
    case "EMPTYPOINTSTYLE":
      ni_data_point_custom_properties_v (ni.EmptyPointStyle);
      break;
    case "ENABLED":
      ni.Enabled = bool_b ();
      break;
    case "FONT":
      ni.Font = font_n ();
      break;
    case "ISVALUESHOWNASLABEL":
      ni.IsValueShownAsLabel = bool_b ();
      break;
    case "ISVISIBLEINLEGEND":
      ni.IsVisibleInLegend = bool_b ();
      break;
    case "ISXVALUEINDEXED":
      ni.IsXValueIndexed = bool_b ();
      break;
    case "LABEL":
      ni.Label = data_s;
      break;
    case "LABELANGLE":
      ni.LabelAngle = to_int ();
      break;
    case "LABELBACKCOLOR":
      ni.LabelBackColor = color_n ();
      break;
    case "LABELBORDERCOLOR":
      ni.LabelBorderColor = color_n ();
      break;
    case "LABELBORDERDASHSTYLE":
      ni.LabelBorderDashStyle =
        (ChartDashStyle) (System.
                          Enum.Parse (typeof (ChartDashStyle),
                                      data_enum_s, true));
      break;
    case "LABELBORDERWIDTH":
      ni.LabelBorderWidth = to_int ();
      break;
    case "LABELFORECOLOR":
      ni.LabelForeColor = color_n ();
      break;
    case "LABELFORMAT":
      ni.LabelFormat = data_s;
      break;
    case "LABELTOOLTIP":
      ni.LabelToolTip = data_s;
      break;
    case "LEGEND":
      ni.Legend = data_s;
      break;
    case "LEGENDTEXT":
      ni.LegendText = data_s;
      break;
    case "LEGENDTOOLTIP":
      ni.LegendToolTip = data_s;
      break;
    case "MARKERBORDERCOLOR":
      ni.MarkerBorderColor = color_n ();
      break;
    case "MARKERBORDERWIDTH":
      ni.MarkerBorderWidth = to_int ();
      break;
    case "MARKERCOLOR":
      ni.MarkerColor = color_n ();
      break;
    case "MARKERIMAGE":
      ni.MarkerImage = data_s;
      break;
    case "MARKERIMAGETRANSPARENTCOLOR":
      ni.MarkerImageTransparentColor = color_n ();
      break;
    case "MARKERSIZE":
      ni.MarkerSize = to_int ();
      break;
    case "MARKERSTEP":
      ni.MarkerStep = to_int ();
      break;
    case "MARKERSTYLE":
      ni.MarkerStyle = (MarkerStyle) (System.
                                      Enum.Parse (typeof (MarkerStyle),
                                                  data_enum_s, true));
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "PALETTE":
      ni.Palette = (ChartColorPalette) (System.
                                        Enum.Parse (typeof
                                                    (ChartColorPalette),
                                                    data_enum_s, true));
      break;
    case "SHADOWCOLOR":
      ni.ShadowColor = color_n ();
      break;
    case "SHADOWOFFSET":
      ni.ShadowOffset = to_int ();
      break;
    case "SMARTLABELSTYLE":
      ni_smart_label_style_v (ni.SmartLabelStyle);
      break;
    case "TOOLTIP":
      ni.ToolTip = data_s;
      break;
    case "XAXISTYPE":
      ni.XAxisType = (AxisType) (System.Enum.Parse
                                 (typeof (AxisType), data_enum_s, true));
      break;
    case "XVALUEMEMBER":
      ni.XValueMember = data_s;
      break;
    case "XVALUETYPE":
      ni.XValueType = (ChartValueType) (System.
                                        Enum.Parse (typeof
                                                    (ChartValueType),
                                                    data_enum_s, true));
      break;
    case "YAXISTYPE":
      ni.YAxisType = (AxisType) (System.Enum.Parse
                                 (typeof (AxisType), data_enum_s, true));
      break;
    case "YVALUEMEMBERS":
      ni.YValueMembers = data_s;
      break;
    case "YVALUESPERPOINT":
      ni.YValuesPerPoint = to_int ();
      break;
    case "YVALUETYPE":
      ni.YValueType = (ChartValueType) (System.
                                        Enum.Parse (typeof
                                                    (ChartValueType),
                                                    data_enum_s, true));
      break;
    // These three are custom properties set through the series indexer. The value is stored as
    // text, uppercased and without underscores like every value, and no conversion is done here.
    case "MAXPIXELPOINTWIDTH":
      ni["MaxPixelPointWidth"] = data_s;
      break;
    case "MINPIXELPOINTWIDTH":
      ni["MinPixelPointWidth"] = data_s;
      break;
    case "POINTWIDTH":
      ni["PointWidth"] = data_s;
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Returns the text after the last dot, after removing surrounding quotes. Example:
  /// "\"COLOR.RED\"" becomes "COLOR.RED" and then "RED". A value without a dot comes back whole.
  /// This lets enum, color and font style values carry their type name in front.
  /// </summary>
  string dot_s (string si)
  {
    string [] s_sx;

    s_sx = z_p.split_sx (double_quote_cut_s (si), '.');
    return s_sx [s_sx.Length - 1];
  }
  
  /// <summary>
  /// Trims and removes one pair of double quotes only when the text is longer than one character
  /// and both its ends are quotes. Example: "\"ABC\"" gives ABC, while a lone quote character or
  /// "\"ABC" stays as it is.
  /// </summary>
  string double_quote_cut_s (string si)
  {
    string s;

    s = z_p.trim_s (si);
    return (1 < s.Length
            && '\"' == s [0]
            && '\"' == s [s.Length - 1]
            ) ? z_p.substring3_s (s, 1,
                                  s.Length - 2) : s;
  }

  /// <summary>
  /// Splits a name at its first dot: the part before goes to class_s and the rest to cmd_s.
  /// Example: "X.MAJORGRID.LINEWIDTH" gives "X" and "MAJORGRID.LINEWIDTH"; ni_axis_v then gets
  /// "MAJORGRID" and "LINEWIDTH", and ni_grid_v gets "LINEWIDTH" and an empty cmd_s. Segments left
  /// after a leaf property are not examined.
  /// </summary>
  void class_cmd_v (string cmd_si)
  {
    int dot_i;

    dot_i = z_p.index2c_i (cmd_si, '.');
    if (-1 == (dot_i))
    {
      class_s = cmd_si;
      cmd_s = "";
    }
    else
    {
      class_s = z_p.substring3_s (cmd_si, 0, dot_i);
      cmd_s = z_p.substring2_s (cmd_si, dot_i + 1);
    }
  }

  /// <summary>
  /// Settings under a series' EMPTYPOINTSTYLE. It accepts most of the series' styling names but not
  /// the series-only ones such as CHARTAREA or MARKERSTEP.
  /// </summary>
  void
  ni_data_point_custom_properties_v (DataPointCustomProperties ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "AXISLABEL":
      ni.AxisLabel = data_s;
      break;
    case "BACKGRADIENTSTYLE":
      ni.BackGradientStyle = (GradientStyle) (System.
                                              Enum.Parse (typeof
                                                          (GradientStyle),
                                                          data_enum_s,
                                                          true));
      break;
    case "BACKHATCHSTYLE":
      ni.BackHatchStyle = (ChartHatchStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartHatchStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BACKIMAGE":
      ni.BackImage = data_s;
      break;
    case "BACKIMAGEALIGNMENT":
      ni.BackImageAlignment =
        (ChartImageAlignmentStyle) (System.
                                    Enum.Parse (typeof
                                                (ChartImageAlignmentStyle),
                                                data_enum_s, true));
      break;
    case "BACKIMAGETRANSPARENTCOLOR":
      ni.BackImageTransparentColor = color_n ();
      break;
    case "BACKIMAGEWRAPMODE":
      ni.BackImageWrapMode = (ChartImageWrapMode) (System.
                                                   Enum.Parse (typeof
                                                               (ChartImageWrapMode),
                                                               data_enum_s,
                                                               true));
      break;
    case "BACKSECONDARYCOLOR":
      ni.BackSecondaryColor = color_n ();
      break;
    case "BORDERCOLOR":
      ni.BorderColor = color_n ();
      break;
    case "BORDERDASHSTYLE":
      ni.BorderDashStyle = (ChartDashStyle) (System.
                                             Enum.Parse (typeof
                                                         (ChartDashStyle),
                                                         data_enum_s,
                                                         true));
      break;
    case "BORDERWIDTH":
      ni.BorderWidth = to_int ();
      break;
    case "COLOR":
      ni.Color = color_n ();
      break;
    case "CUSTOMPROPERTIES":
      ni.CustomProperties = data_s;
      break;
    case "FONT":
      ni.Font = font_n ();
      break;
    case "ISVALUESHOWNASLABEL":
      ni.IsValueShownAsLabel = bool_b ();
      break;
    case "ISVISIBLEINLEGEND":
      ni.IsVisibleInLegend = bool_b ();
      break;
    case "LABEL":
      ni.Label = data_s;
      break;
    case "LABELANGLE":
      ni.LabelAngle = to_int ();
      break;
    case "LABELBACKCOLOR":
      ni.LabelBackColor = color_n ();
      break;
    case "LABELBORDERCOLOR":
      ni.LabelBorderColor = color_n ();
      break;
    case "LABELBORDERDASHSTYLE":
      ni.LabelBorderDashStyle =
        (ChartDashStyle) (System.
                          Enum.Parse (typeof (ChartDashStyle),
                                      data_enum_s, true));
      break;
    case "LABELBORDERWIDTH":
      ni.LabelBorderWidth = to_int ();
      break;
    case "LABELFORECOLOR":
      ni.LabelForeColor = color_n ();
      break;
    case "LABELFORMAT":
      ni.LabelFormat = data_s;
      break;
    case "LABELTOOLTIP":
      ni.LabelToolTip = data_s;
      break;
    case "LEGENDTEXT":
      ni.LegendText = data_s;
      break;
    case "LEGENDTOOLTIP":
      ni.LegendToolTip = data_s;
      break;
    case "MARKERBORDERCOLOR":
      ni.MarkerBorderColor = color_n ();
      break;
    case "MARKERBORDERWIDTH":
      ni.MarkerBorderWidth = to_int ();
      break;
    case "MARKERCOLOR":
      ni.MarkerColor = color_n ();
      break;
    case "MARKERIMAGE":
      ni.MarkerImage = data_s;
      break;
    case "MARKERIMAGETRANSPARENTCOLOR":
      ni.MarkerImageTransparentColor = color_n ();
      break;
    case "MARKERSIZE":
      ni.MarkerSize = to_int ();
      break;
    case "MARKERSTYLE":
      ni.MarkerStyle = (MarkerStyle) (System.
                                      Enum.Parse (typeof (MarkerStyle),
                                                  data_enum_s, true));
      break;
    case "NAME":
      ni.Name = data_s;
      break;
    case "TOOLTIP":
      ni.ToolTip = data_s;
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Settings under a series' SMARTLABELSTYLE. The moving distances are doubles, and the styles are
  /// enums read from data_enum_s.
  /// </summary>
  void ni_smart_label_style_v (SmartLabelStyle ni)
  {
    class_cmd_v (cmd_s);
    switch (class_s)
    {
    case "ALLOWOUTSIDEPLOTAREA":
      ni.AllowOutsidePlotArea =
        (LabelOutsidePlotAreaStyle) (System.
                                     Enum.Parse (typeof
                                                 (LabelOutsidePlotAreaStyle),
                                                 data_enum_s, true));
      break;
    case "CALLOUTBACKCOLOR":
      ni.CalloutBackColor = color_n ();
      break;
    case "CALLOUTLINEANCHORCAPSTYLE":
      ni.CalloutLineAnchorCapStyle =
        (LineAnchorCapStyle) (System.
                              Enum.Parse (typeof
                                          (LineAnchorCapStyle),
                                          data_enum_s, true));
      break;
    case "CALLOUTLINECOLOR":
      ni.CalloutLineColor = color_n ();
      break;
    case "CALLOUTLINEDASHSTYLE":
      ni.CalloutLineDashStyle =
        (ChartDashStyle) (System.Enum.Parse (typeof
                                             ( ChartDashStyle),
                                             data_enum_s, true));
      break;
    case "CALLOUTLINEWIDTH":
      ni.CalloutLineWidth = to_int ();
      break;
    case "CALLOUTSTYLE":
      ni.CalloutStyle =
        (LabelCalloutStyle) (System.Enum.Parse (typeof
                                                (LabelCalloutStyle),
                                                data_enum_s, true));
      break;
    case "ENABLED":
      ni.Enabled = (bool_b ());
      break;
    case "ISMARKEROVERLAPPINGALLOWED":
      ni.IsMarkerOverlappingAllowed = bool_b ();
      break;
    case "ISOVERLAPPEDHIDDEN":
      ni.IsOverlappedHidden = bool_b ();
      break;
    case "MAXMOVINGDISTANCE":
      ni.MaxMovingDistance = to_double_o ();
      break;
    case "MINMOVINGDISTANCE":
      ni.MinMovingDistance = to_double_o ();
      break;
    case "MOVINGDIRECTION":
      ni.MovingDirection = (LabelAlignmentStyles) (System.
                                                   Enum.Parse (typeof
                                                               (LabelAlignmentStyles),
                                                               data_enum_s,
                                                               true));
      break;
    default:
      err_cmd_v ();
      break;
    }
  }

  /// <summary>
  /// Records an unknown name. The message holds the raw name and the segment that failed to match.
  /// Example: "C.Widht=5" gives "CMD:C.Widht(WIDHT)".
  /// </summary>
  void err_cmd_v ()
  {
    sw_err = ERR;
    z_p.err_s = "CMD:" + cmd_org_s + "(" + class_s + ")";
  }

  /// <summary>
  /// Reuses point_n, so "800,600" gives width 800 and height 600, and a single number gives a
  /// height of 0.
  /// </summary>
  Size size_n ()
  {
    return new Size (point_n ());
  }

  /// <summary>
  /// Splits data_s on commas. Part 0 is X, part 1 is Y, or 0 when there is no second part; further
  /// parts are ignored.
  /// </summary>
  Point point_n ()
  {
    string [] s_sx;

    s_sx = z_p.split_sx (data_s, ',');
    return new Point (to_int (z_p.trim_s (s_sx [0])),
                      (2 > s_sx.Length)
                      ? 0 : to_int (z_p.trim_s (s_sx [1])));
  }

  /// <summary>
  /// Builds a font from comma-separated parts. One part gives that name at 12 points, two give a
  /// size, and three to five add font styles combined with OR. Parts after the fifth are ignored.
  /// Example: "Arial,10,Bold,Italic" gives 10-point bold italic. Sizes come from to_int, so only
  /// whole point sizes are accepted.
  /// </summary>
  Font font_n ()
  {
    string [] s_sx;


    s_sx = z_p.split_sx (data_s, ',');
    if (3 > (s_sx.Length))
      return new Font (double_quote_cut_s (s_sx [0]),
                       (float)
                       ((2 > s_sx.Length)
                        ? 12 : to_int (z_p.trim_s (s_sx [1]))));
    else if (3 == (s_sx.Length))
      return new Font (double_quote_cut_s (s_sx [0]), to_int (z_p.trim_s (s_sx [1])),
                       (FontStyle) (System.
                                    Enum.Parse (typeof (FontStyle), dot_s (s_sx [2]),
                                                true)));
    else if (4 == (s_sx.Length))
      return new Font (double_quote_cut_s (s_sx [0]), to_int (z_p.trim_s (s_sx [1])),
                       (FontStyle) (System.
                                    Enum.Parse (typeof (FontStyle), dot_s (s_sx [2]),
                                                true)) | (FontStyle)
                       (System.Enum.Parse (typeof (FontStyle), dot_s (s_sx [3]),
                                           true)));
    else
      return new Font (double_quote_cut_s (s_sx [0]), to_int (z_p.trim_s (s_sx [1])),
                       (FontStyle) (System.
                                    Enum.Parse (typeof (FontStyle), dot_s (s_sx [2]),
                                                true)) | (FontStyle)
                       (System.Enum.Parse (typeof (FontStyle), dot_s (s_sx [3]),
                                           true)) | (FontStyle)
                       (System.Enum.Parse (typeof (FontStyle), dot_s (s_sx [4]),
                                           true)));
  }

  /// <summary>
  /// Returns the result of e3s_b on the uppercased value with "TRUE" and "1". A value that fails
  /// this test gives false and records no error.
  /// </summary>
  bool bool_b ()
  {
    return (z_p.e3s_b (z_p.upper_s (data_s), "TRUE", "1")) ? true : false;
  }

  /// <summary>
  /// Builds a color from comma-separated parts. One part is a KnownColor name ("Red" or
  /// "Color.Red"). Two parts are an alpha and a known color ("128,Red"). Three parts are red, green
  /// and blue, and four are alpha, red, green and blue; parts after the fourth are ignored.
  /// Color.FromArgb throws for components outside 0 to 255, which ends parsing through the
  /// constructor's catch.
  /// </summary>
  Color color_n ()
  {
    string [] s_sx;

    s_sx = z_p.split_sx (data_s, ',');
    if (1 == (s_sx.Length))
      return Color.FromKnownColor (( KnownColor) (System.Enum.Parse (typeof 
                                              ( KnownColor),
                                              dot_s (s_sx [0]), true)));
    else if (2 == (s_sx.Length))
      return
        Color.FromArgb (to_int (z_p.trim_s (s_sx [0])),
                        Color.FromKnownColor (( KnownColor) (System.Enum.Parse (typeof 
                                                     ( KnownColor),
                                                     dot_s (s_sx [1]),
                                                     true))));
    else if (3 == (s_sx.Length))
      return Color.FromArgb (to_int (z_p.trim_s (s_sx [0])), to_int (z_p.trim_s (s_sx [1])),
                             to_int (z_p.trim_s (s_sx [2])));
    else
      return Color.FromArgb (to_int (z_p.trim_s (s_sx [0])), to_int (z_p.trim_s (s_sx [1])),
                             to_int (z_p.trim_s (s_sx [2])),
                             to_int (z_p.trim_s (s_sx [3])));
  }

  /// <summary>
  /// Narrows the double result to float, so parsing and error recording follow to_double_o.
  /// </summary>
  float to_float_f ()
  {
    return (float) (to_double_o (data_s));
  }

  double to_double_o ()
  {
    return to_double_o (data_s);
  }

  /// <summary>
  /// An empty string gives 0 with no error. A value the helper cannot parse records "&lt;value&gt;
  /// not double" and sets sw_err, but its result is still returned and assigned. Callers rely on
  /// the sw_err check made after the handler returns.
  /// </summary>
  double to_double_o (string s_si)
  {
    double d1;

    if (z_p.e2s_b (s_si, ""))
    {
      return 0;
    }
    d1 = z_p.to_double_o (s_si, '-', 0, 0);
    if (!(z_p.return_b))
    {
      z_p.err_s = s_si + " not double";
      sw_err = ERR;
    }
    return d1;
  }

  int to_int ()
  {
    return to_int (data_s);
  }

  /// <summary>
  /// Same contract as to_double_o for integers. Empty gives 0, and a failed parse records
  /// "&lt;value&gt; not int" and sets sw_err while still returning the helper's result.
  /// </summary>
  int to_int (string s_si)
  {
    int i1;

    if (z_p.e2s_b (s_si, ""))
    {
      return 0;
    }
    i1 = z_p.to_int_check (s_si, '-', 0, 0);
    if (!(z_p.return_b))
    {
      z_p.err_s = s_si + " not int";
      sw_err = ERR;
    }
    return i1;
  }

  ContextMenu popup_menu_n = null;

  /// <summary>
  /// Builds a context menu with a single Print item and attaches it to the form, so a right click
  /// anywhere on the window offers printing.
  /// </summary>
  void popup_menu_v ()
  {
    popup_menu_n = new ContextMenu ();
    popup_menu_n.MenuItems.Add (new MenuItem ("Print", new EventHandler (print_print_vn)));
    ContextMenu = popup_menu_n;
  }

  /// <summary>
  /// Lets the user choose a printer; printing starts only on OK. The document name is the window
  /// caption, which T.TEXT can set.
  /// </summary>
  void print_print_vn (System.Object o_ni, EventArgs e_ni)
  {
    PrintDocument pd = new PrintDocument ();
    PrintDialog pdlg = new PrintDialog ();
    DialogResult res;

    pdlg.Document = pd;
    pd.DocumentName = this.Text;

    res = pdlg.ShowDialog ();
    if (res == DialogResult.OK)
    {
      // The page handler is attached only after OK, so a cancelled dialog attaches nothing.
      pd.PrintPage += new PrintPageEventHandler (print_v);

      pd.Print ();
    }
  }

  /// <summary>
  /// Draws the chart into a rectangle at the page origin, sized by the final width and height.
  /// PrintPageEventArgs.HasMorePages is left false, so one page is printed.
  /// </summary>
  void print_v (object sender, PrintPageEventArgs ppe_ni)
  {
    Rectangle r = new Rectangle (0, 0, width,height);
    chart_n.Printing.PrintPaint (ppe_ni.Graphics, r);
  }

  /// <summary>
  /// rc_b starts true and becomes false on any failed WriteLine; it is later set to the result of
  /// Generate. help is 1 for the HTML help page and 0 for the settings list. ERR is the value
  /// sw_err takes on any error.
  /// </summary>
  static bool rc_b = true;
  static int help = 0;
  static int ERR = 5;

  /// <summary>
  /// Writes the help page or the settings list to a work file. After the optional help header,
  /// ii_chart_n.Generate writes the setting list; then the color names, custom property names and
  /// installed font names follow through w_enum_v. Write failures surface as a false result, with
  /// the file left open on the early-return paths.
  /// </summary>
  static bool help_setting_b ()
  {
    write_n = new ii_write_l (z_n);
    // The output file name depends on help: ICHART.HTML for the help page and SETTING_ICHART.TXT
    // for the list, both resolved by get_tmp_file_s.
    if (!(write_n.open_b
          (z_p.get_tmp_file_s (1 ==
                               help ? "ICHART.HTML" : "SETTING_ICHART.TXT"),
           "OT", "")))
      return false;

    // The generator gets the same writer and the help flag, so its lines go into the file opened
    // above after the header.
    ii_chart_n = new ii_chart_l (z_n, write_n, help);

    if (1 == help)
    {
      // In help mode, an HTML head is written first, and every WriteLine line below is prefixed
      // with "<br>".
      if (!(write_n.write_b
            ("<!DOCTYPE html><html><head><meta charset=\"UTF-8\"><title>ICHARTW4.EXEの説明</title></head><body>")))
        return false;

      WriteLine ("  ICHARTW4.EXEの説明");
      WriteLine ("  グラフを画面に出すプログラムです。");
      WriteLine ("◎コマンドラインの指定方法で４種類の動きをします。");
      WriteLine ("〇ICHARTW4.EXE 定義ファイル １個目のデータファイル　[２個目のデータファイル ...]");
      WriteLine ("〇ICHARTW4.EXE VERSION VERSION　---バージョン情報を作業ファイルに出力します。（VERSION_ICHART.TXT）");
      WriteLine ("〇ICHARTW4.EXE SETTING SETTING  ---設定一覧を作業ファイルに出力します。（SETTING_ICHART.TXT）");
      WriteLine ("〇ICHARTW4.EXE --- ヘルプをHTMLで画面に出します。（ICHART.HTML)");
      WriteLine ("☆説明の中の[..]内は省略可で、(a,b,..)内はどれか１個を選択する意味です。");
      WriteLine ("☆設定は「名前=設定値; 備考」とします。");
      WriteLine ("☆設定の順番は全体の設定後にChartType=でグラフ設定の開始となり、グラフの設定とグラフ値を続けます。");
      WriteLine ("☆名前と設定値は大文字小文字を区別しません、また、アンダーバーは無視し、両端に二重引用符が有る場合も無視します。");
      WriteLine ("☆画面上で右ボタン「print」をクリックで紙に印刷出来ます。");
      WriteLine ("◎全体の設定を最初にします(C.,A.,T.,L.,X.,X2.,Y.,Y2.で始まります。");
      WriteLine ("◎次にデータ関連の設定をします、全体以外で始まる物全てです、CHART_TYLPEから設定します。");
      WriteLine ("◎データファイルにデータをタブ区切りで設定します。CHART_TYLPEを複数指定して、複数のチャートを画面に出す事も出来ます。");
      WriteLine ("〇X値{タブ}Y値[{タブ}Y2値{タブ}...]");

      WriteLine ("◎設定値の種類。（名前毎に使用する設定値が決まっています。）");
      WriteLine ("〇STRING --- 文字列");
      WriteLine ("〇BOOL --- 論理値(TRUE,FALSE)");
      WriteLine ("〇INT --- 整数値");
      WriteLine ("〇DOUBLE --- 小数値");
      WriteLine ("〇FLOAT --- 小数値");
      WriteLine ("〇POINT --- 整数値,整数値");
      WriteLine ("〇SIZE --- 整数値,整数値");
      WriteLine ("〇種類 --- (列挙型から選びます）");
      WriteLine ("〇COLOR/1 --- 色名称");
      WriteLine ("〇COLOR/2 ---アルファ値(0～255),色名称");
      WriteLine ("〇COLOR/3 --- 赤(0～255),緑(0～255),青(0～255)");
      WriteLine ("〇COLOR/4 --- アルファ値(0～255),赤(0～255),緑(0～255),青(0～255)");
      WriteLine ("〇FONT/1--フォント名");
      WriteLine ("〇FONT/2--フォント名,サイズ(ポイント数)");
      WriteLine ("〇FONT/3--フォント名,サイズ(ポイント数),(FontStyle)");
      WriteLine ("〇FONT/4--フォント名,サイズ(ポイント数),(FontStyle),(FontStyle)");

      WriteLine ("◎下記が設定出来る一覧です。");
    }

    // Header lines do not stop on a failed write. Their failures accumulate in rc_b and are
    // checked once here, before Generate runs.
    if (!rc_b)
    {
      return false;
    }
    if (!(rc_b = ii_chart_n.Generate ()))
    {
      return false;
    }

    // Lists every public static property of Color by reflection, casting each value to Color and
    // writing its Name under the "Color" heading. The list therefore follows whatever named colors
    // the runtime defines.
    PropertyInfo[] myPropertyInfo = typeof(System.Drawing.Color).
      GetProperties(BindingFlags.Public | 
                    BindingFlags.Static);
    for (int i = 0; i < myPropertyInfo.Length; i ++) {
      PropertyInfo colorProperty = myPropertyInfo[i];
      Color col = (Color)colorProperty.GetValue(null, null);
      ii_chart_n.w_enum_v ("Color", col.Name);
    }

    // Adds the fixed list of custom property names under the "CustomProperties" heading.
    custom_properties_v ();

    // Lists the font families installed on the machine, so the output differs between computers.
    System.Drawing.FontFamily[] families =
      System.Drawing.FontFamily.Families;
    
    for (int i = 0;i < families.Length;i++) {
      string fName = families[i].Name;
      ii_chart_n.w_enum_v ("Font", fName);
    }



    if (1 == help)
      if (!(write_n.write_b ("<body></html>")))
        return false;
    write_n.write_close_v ();
    // The HTML page is passed to z_p.process only in help mode and only when every step succeeded.
    if (rc_b)
      if (1 == help)
        z_p.process (z_p.get_tmp_file_s ("ICHART.HTML"), "", false);
    return rc_b;
  }

  /// <summary>
  /// Writes one line through write_n, prefixed with "&lt;br&gt;" in help mode. A failure only
  /// clears rc_b, so callers keep writing and check rc_b afterwards.
  /// </summary>
  public static void WriteLine (string s_si)
  {
    if (!(write_n.write_b
          ((1 == help ? "<br>" : "") + s_si)))
      rc_b = false;
  }

  /// <summary>
  /// Standard Dispose override: components_n is disposed when it exists, then the base form
  /// releases its own resources.
  /// </summary>
  protected override void Dispose (bool disposing)
  {
    if (disposing && (null != (components_n)))
      components_n.Dispose ();
    base.Dispose (disposing);
  }

  /// <summary>
  /// Writes one name under the "CustomProperties" heading through the generator created in
  /// help_setting_b, so it must not run before that object exists.
  /// </summary>
  static void custom_properties_v (string si)
  {
    ii_chart_n.w_enum_v ("CustomProperties", si);
  }
  
  /// <summary>
  /// Writes a fixed list of series custom property names in a set order. The MaxPixelPointWidth,
  /// MinPixelPointWidth and PointWidth names listed here are also settable directly through
  /// ni_series_v.
  /// </summary>
  static void custom_properties_v ()
  {
    custom_properties_v ("3DLabelLineSize" );
    custom_properties_v ("AreaDrawingStyle" );
    custom_properties_v ("BarLabelStyle" );
    custom_properties_v ("BoxPlotPercentile" );
    custom_properties_v ("BoxPlotSeries" );
    custom_properties_v ("BoxPlotShowAverage" );
    custom_properties_v ("BoxPlotShowMedian" );
    custom_properties_v ("BoxPlotShowUnusualValues" );
    custom_properties_v ("BoxPlotWhiskerPercentile" );
    custom_properties_v ("BoxSize" );
    custom_properties_v ("BubbleMaxSize" );
    custom_properties_v ("BubbleMinSize" );
    custom_properties_v ("BubbleScaleMax" );
    custom_properties_v ("BubbleScaleMin" );
    custom_properties_v ("BubbleUseSizeForLabel" );
    custom_properties_v ("CalloutLineColor" );
    custom_properties_v ("CircularLabelStyle" );
    custom_properties_v ("CollectedColor" );
    custom_properties_v ("CollectedLabel" );
    custom_properties_v ("CollectedLegendText" );
    custom_properties_v ("CollectedSliceExploded" );
    custom_properties_v ("CollectedThreshold" );
    custom_properties_v ("CollectedThresholdUsePercent" );
    custom_properties_v ("CollectedToolTip" );
    custom_properties_v ("DoughnutRadius" );
    custom_properties_v ("DrawingStyle" );
    custom_properties_v ("DrawSideBySide" );
    custom_properties_v ("EmptyPointValue" );
    custom_properties_v ("ErrorBarCenterMarkerStyle" );
    custom_properties_v ("ErrorBarSeries" );
    custom_properties_v ("ErrorBarStyle" );
    custom_properties_v ("ErrorBarType" );
    custom_properties_v ("Exploded" );
    custom_properties_v ("Funnel3DDrawingStyle" );
    custom_properties_v ("Funnel3DRotationAngle" );
    custom_properties_v ("FunnelInsideLabelAlignment" );
    custom_properties_v ("FunnelLabelStyle" );
    custom_properties_v ("FunnelMinPointHeight" );
    custom_properties_v ("FunnelNeckHeight" );
    custom_properties_v ("FunnelNeckWidth" );
    custom_properties_v ("FunnelOutsideLabelPlacement" );
    custom_properties_v ("FunnelPointGap" );
    custom_properties_v ("FunnelStyle" );
    custom_properties_v ("LabelsHorizontalLineSize" );
    custom_properties_v ("LabelsRadialLineSize" );
    custom_properties_v ("LabelStyle" );
    custom_properties_v ("LabelValueType" );
    custom_properties_v ("LineTension" );
    custom_properties_v ("MaxPixelPointWidth" );
    custom_properties_v ("MinimumRelativePieSize" );
    custom_properties_v ("MinPixelPointWidth" );
    custom_properties_v ("NumberOfLinesInBreak" );
    custom_properties_v ("OpenCloseStyle" );
    custom_properties_v ("PieDrawingStyle" );
    custom_properties_v ("PieLabelStyle" );
    custom_properties_v ("PieLineColor" );
    custom_properties_v ("PieStartAngle" );
    custom_properties_v ("PixelPointDepth" );
    custom_properties_v ("PixelPointGapDepth" );
    custom_properties_v ("PixelPointWidth" );
    custom_properties_v ("PointWidth" );
    custom_properties_v ("PolarDrawingStyle" );
    custom_properties_v ("PriceDownColor" );
    custom_properties_v ("PriceUpColor" );
    custom_properties_v ("ProportionalSymbols" );
    custom_properties_v ("Pyramid3DDrawingStyle" );
    custom_properties_v ("Pyramid3DRotationAngle" );
    custom_properties_v ("PyramidInsideLabelAlignment" );
    custom_properties_v ("PyramidLabelStyle" );
    custom_properties_v ("PyramidMinPointHeight" );
    custom_properties_v ("PyramidOutsideLabelPlacement" );
    custom_properties_v ("PyramidPointGap" );
    custom_properties_v ("PyramidValueType" );
    custom_properties_v ("RadarDrawingStyle" );
    custom_properties_v ("ReversalAmount" );
    custom_properties_v ("ShowMarkerLines" );
    custom_properties_v ("ShowOpenClose" );
    custom_properties_v ("StackedGroupName" );
    custom_properties_v ("UsedYValue" );
    custom_properties_v ("UsedYValueHigh" );
    custom_properties_v ("UsedYValueLow" );
  }

  public static void class_clear_v ()
  {
  }
}
