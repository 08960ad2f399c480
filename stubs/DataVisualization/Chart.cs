// Stand-in for System.Windows.Forms.DataVisualization.Charting.Chart (Mono's assembly is a placeholder that throws):
// a Control that keeps what ICHART sets and paints plainly on white: the first title, the first area's axis titles,
// each series' points as a line (bars for the bar and column types; by index when no point has an X value), the values
// when IsValueShownAsLabel is on, and a legend of the series' LegendText.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
  public class Chart : Control, ISupportInitialize
  {
    static readonly Color [] palette_a =
      { Color.SteelBlue, Color.OrangeRed, Color.SeaGreen, Color.Goldenrod, Color.MediumPurple };

    public Chart ()
    {
      Printing = new PrintingManager (this);
      BackColor = Color.White;
      SetStyle (ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
    }

    public readonly List<ChartArea> ChartAreas = new List<ChartArea> ();
    public readonly List<Legend> Legends = new List<Legend> ();
    public readonly List<Title> Titles = new List<Title> ();
    public readonly List<Series> Series = new List<Series> ();
    public readonly PrintingManager Printing;
    public readonly BorderSkin BorderSkin = new BorderSkin ();
    public AntiAliasingStyles AntiAliasing;
    public GradientStyle BackGradientStyle;
    public ChartHatchStyle BackHatchStyle;
    public string BackImage;
    public ChartImageAlignmentStyle BackImageAlignment;
    public ChartImageWrapMode BackImageWrapMode;
    public Color BackImageTransparentColor, BackSecondaryColor, BorderColor, BorderlineColor;
    public ChartDashStyle BorderDashStyle, BorderlineDashStyle;
    public int BorderWidth, BorderlineWidth;
    public bool IsSoftShadows, SuppressExceptions;
    public ChartColorPalette Palette;
    public double RenderingDpiX, RenderingDpiY;
    public TextAntiAliasingQuality TextAntiAliasingQuality;

    public void BeginInit () { }
    public void EndInit () { }

    protected override void OnPaint (PaintEventArgs e)
    {
      base.OnPaint (e);
      PaintChart (e.Graphics, ClientRectangle);
    }

    // X of each point: its XValue, or its place (1, 2, ...) when the series is indexed
    static double [] x_a (Series s)
    {
      bool index_b = s.IsXValueIndexed || s.Points.TrueForAll (p => 0 == p.XValue);
      double [] x = new double [s.Points.Count];
      for (int i = 0; i < x.Length; i++)
        x [i] = index_b ? i + 1 : s.Points [i].XValue;
      return x;
    }

    internal void PaintChart (Graphics g, Rectangle r)
    {
      Rectangle a = new Rectangle (r.X + 60, r.Y + 30, r.Width - 190, r.Height - 75);
      double x0 = double.MaxValue, x1 = double.MinValue, y0 = 0, y1 = 0;

      using (Brush back_n = new SolidBrush (BackColor))
        g.FillRectangle (back_n, r);
      if (0 < Titles.Count)
        g.DrawString (Titles [0].Text, Font, Brushes.Black, r.X + 8, r.Y + 6);
      if (10 > a.Width || 10 > a.Height)
        return;
      foreach (Series s in Series)
      {
        foreach (double x in x_a (s))
        {
          x0 = Math.Min (x0, x);
          x1 = Math.Max (x1, x);
        }
        foreach (DataPoint p in s.Points)
        {
          y0 = Math.Min (y0, p.YValues [0]);
          y1 = Math.Max (y1, p.YValues [0]);
        }
      }
      if (x0 > x1)
        x0 = x1 = 0;
      x0 -= 0.5;
      x1 += 0.5;
      if (y1 <= y0)
        y1 = y0 + 1;
      g.DrawRectangle (Pens.Gray, a);
      g.DrawString (y1.ToString ("G6"), Font, Brushes.Black, r.X + 4, a.Y);
      g.DrawString (y0.ToString ("G6"), Font, Brushes.Black, r.X + 4, a.Bottom - 14);
      if (0 < ChartAreas.Count)
      {
        g.DrawString (ChartAreas [0].AxisX.Title, Font, Brushes.Black, a.X + a.Width / 2, a.Bottom + 22);
        g.DrawString (ChartAreas [0].AxisY.Title, Font, Brushes.Black, r.X + 4, a.Y + a.Height / 2);
      }
      float zero_f = (float) (a.Bottom + y0 / (y1 - y0) * a.Height);
      float bar_f = Math.Max (2, (float) (a.Width / (x1 - x0) / (Series.Count + 1)));
      for (int k = 0; k < Series.Count; k++)
      {
        Series s = Series [k];
        Color c = s.Color.IsEmpty ? palette_a [k % palette_a.Length] : s.Color;
        string type_s = s.ChartType.ToString ();
        bool bar_b = type_s.Contains ("Bar") || type_s.Contains ("Column");
        double [] x = x_a (s);
        PointF last_n = PointF.Empty;

        using (Pen pen_n = new Pen (c, 2))
        using (Brush brush_n = new SolidBrush (c))
        {
          for (int i = 0; i < x.Length; i++)
          {
            DataPoint p = s.Points [i];
            PointF at_n = new PointF ((float) (a.X + (x [i] - x0) / (x1 - x0) * a.Width),
                                      (float) (a.Bottom - (p.YValues [0] - y0) / (y1 - y0) * a.Height));
            if (bar_b)
              g.FillRectangle (brush_n, at_n.X + (k - Series.Count / 2f) * bar_f, Math.Min (at_n.Y, zero_f),
                               bar_f, Math.Abs (zero_f - at_n.Y));
            else
            {
              if (0 < i)
                g.DrawLine (pen_n, last_n, at_n);
              g.FillRectangle (brush_n, at_n.X - 3, at_n.Y - 3, 6, 6);
            }
            last_n = at_n;
            if (s.IsValueShownAsLabel)
              g.DrawString (p.YValues [0].ToString ("G6"), Font, Brushes.Black, at_n.X, at_n.Y - 16);
            if (!string.IsNullOrEmpty (p.AxisLabel))
              g.DrawString (p.AxisLabel, Font, Brushes.Black, at_n.X, a.Bottom + 4);
          }
          if (0 < Legends.Count && Legends [0].Enabled)
          {
            g.FillRectangle (brush_n, a.Right + 12, a.Y + k * 20, 12, 12);
            g.DrawString (s.LegendText ?? s.Name, Font, Brushes.Black, a.Right + 28, a.Y + k * 20);
          }
        }
      }
    }
  }

  public class PrintingManager
  {
    Chart chart_n;

    public PrintingManager (Chart chart_ni) { chart_n = chart_ni; }

    public void PrintPaint (Graphics g, Rectangle r) { chart_n.PaintChart (g, r); }
  }
}
