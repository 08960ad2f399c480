// Stand-in for the chart parts of System.Windows.Forms.DataVisualization.Charting (areas, axes, titles, legends,
// series, points): plain holders (fields) of what ICHART sets, with only the members it uses. ChartElement,
// ChartInterval and ChartLine are this stand-in's own bases for the settings that several parts share.
using System.Collections.Generic;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
  public class ChartElement
  {
    public string Name, BackImage;
    public Color BackColor, BackImageTransparentColor, BackSecondaryColor, BorderColor, ShadowColor;
    public GradientStyle BackGradientStyle;
    public ChartHatchStyle BackHatchStyle;
    public ChartImageAlignmentStyle BackImageAlignment;
    public ChartImageWrapMode BackImageWrapMode;
    public ChartDashStyle BorderDashStyle;
    public int BorderWidth, ShadowOffset;
  }

  public class ChartInterval
  {
    public double Interval, IntervalOffset;
    public DateTimeIntervalType IntervalOffsetType, IntervalType;
  }

  public class ChartLine : ChartInterval
  {
    public Color LineColor;
    public ChartDashStyle LineDashStyle;
    public int LineWidth;
  }

  public class Grid : ChartLine { public bool Enabled; }

  public class TickMark : Grid
  {
    public float Size;
    public TickMarkStyle TickMarkStyle;
  }

  public class LabelStyle : ChartInterval
  {
    public int Angle;
    public bool Enabled, IsEndLabelVisible, IsStaggered, TruncatedLabels;
    public Font Font;
    public Color ForeColor;
    public string Format;
  }

  public class Cursor : ChartLine
  {
    public bool AutoScroll, IsUserEnabled, IsUserSelectionEnabled;
    public AxisType AxisType;
    public double Position, SelectionEnd, SelectionStart;
    public Color SelectionColor;
  }

  public class AxisScaleBreakStyle : ChartLine
  {
    public BreakLineStyle BreakLineStyle;
    public int CollapsibleSpaceThreshold, MaxNumberOfBreaks;
    public bool Enabled;
    public double Spacing;
    public StartFromZero StartFromZero;
  }

  public class AxisScrollBar
  {
    public Color BackColor, ButtonColor, LineColor;
    public ScrollBarButtonStyles ButtonStyle;
    public bool Enabled, IsPositionedInside;
    public double Size;
  }

  public class AxisScaleView
  {
    public double MinSize, Position, Size, SmallScrollMinSize, SmallScrollSize;
    public DateTimeIntervalType MinSizeType, SizeType, SmallScrollMinSizeType, SmallScrollSizeType;
    public bool Zoomable;
  }

  public class Axis : ChartLine
  {
    public AxisArrowStyle ArrowStyle;
    public double Crossing, LogarithmBase, Maximum = double.NaN, Minimum = double.NaN;
    public AxisEnabled Enabled;
    public Color InterlacedColor, TitleForeColor;
    public IntervalAutoMode IntervalAutoMode;
    public bool IsInterlaced, IsLabelAutoFit, IsLogarithmic, IsMarginVisible, IsMarksNextToAxis, IsReversed,
      IsStartedFromZero;
    public int LabelAutoFitMaxFontSize, LabelAutoFitMinFontSize;
    public LabelAutoFitStyles LabelAutoFitStyle;
    public float MaximumAutoSize;
    public string Name, Title, ToolTip;
    public TextOrientation TextOrientation;
    public StringAlignment TitleAlignment;
    public Font TitleFont;
    public readonly LabelStyle LabelStyle = new LabelStyle ();
    public readonly Grid MajorGrid = new Grid (), MinorGrid = new Grid ();
    public readonly TickMark MajorTickMark = new TickMark (), MinorTickMark = new TickMark ();
    public readonly AxisScaleBreakStyle ScaleBreakStyle = new AxisScaleBreakStyle ();
    public readonly AxisScaleView ScaleView = new AxisScaleView ();
    public readonly AxisScrollBar ScrollBar = new AxisScrollBar ();
  }

  public class ElementPosition
  {
    public bool Auto = true;
    public float Height, Width, X, Y;
  }

  public class ChartArea3DStyle
  {
    public bool Enable3D, IsClustered, IsRightAngleAxes;
    public int Inclination, Perspective, PointDepth, PointGapDepth, Rotation, WallWidth;
    public LightStyle LightStyle;
  }

  public class ChartArea : ChartElement
  {
    public ChartArea (string name_si) { Name = name_si; }
    public AreaAlignmentOrientations AlignmentOrientation;
    public AreaAlignmentStyles AlignmentStyle;
    public string AlignWithChartArea;
    public bool IsSameFontSizeForAllAxes, Visible = true;
    public readonly ChartArea3DStyle Area3DStyle = new ChartArea3DStyle ();
    public readonly Axis AxisX = new Axis (), AxisX2 = new Axis (), AxisY = new Axis (), AxisY2 = new Axis ();
    public readonly Cursor CursorX = new Cursor (), CursorY = new Cursor ();
    public readonly ElementPosition InnerPlotPosition = new ElementPosition (), Position = new ElementPosition ();
  }

  public class BorderSkin : ChartElement
  {
    public Color PageColor;
    public BorderSkinStyle SkinStyle;
  }

  public class Title : ChartElement
  {
    public Title (string text_si) { Text = text_si; }
    public ContentAlignment Alignment;
    public string DockedToChartArea, Text, ToolTip;
    public Docking Docking;
    public int DockingOffset;
    public Font Font;
    public Color ForeColor;
    public bool IsDockedInsideChartArea, Visible = true;
    public TextOrientation TextOrientation;
    public TextStyle TextStyle;
    public readonly ElementPosition Position = new ElementPosition ();
  }

  public class Legend : ChartElement
  {
    public Legend (string name_si) { Name = name_si; }
    public StringAlignment Alignment, TitleAlignment;
    public int AutoFitMinFontSize, ItemColumnSpacing, TextWrapThreshold;
    public string DockedToChartArea, InsideChartArea, Title;
    public Docking Docking;
    public bool Enabled = true, InterlacedRows, IsDockedInsideChartArea, IsEquallySpacedItems, IsTextAutoFit;
    public Font Font, TitleFont;
    public Color ForeColor, HeaderSeparatorColor, InterlacedRowsColor, ItemColumnSeparatorColor, TitleBackColor,
      TitleForeColor, TitleSeparatorColor;
    public LegendSeparatorStyle HeaderSeparator, ItemColumnSeparator, TitleSeparator;
    public LegendItemOrder LegendItemOrder;
    public LegendStyle LegendStyle;
    public float MaximumAutoSize;
    public LegendTableStyle TableStyle;
    public readonly ElementPosition Position = new ElementPosition ();
  }

  public class SmartLabelStyle
  {
    public LabelOutsidePlotAreaStyle AllowOutsidePlotArea;
    public Color CalloutBackColor, CalloutLineColor;
    public LineAnchorCapStyle CalloutLineAnchorCapStyle;
    public ChartDashStyle CalloutLineDashStyle;
    public int CalloutLineWidth;
    public LabelCalloutStyle CalloutStyle;
    public bool Enabled, IsMarkerOverlappingAllowed, IsOverlappedHidden;
    public double MaxMovingDistance, MinMovingDistance;
    public LabelAlignmentStyles MovingDirection;
  }

  public class DataPointCustomProperties : ChartElement
  {
    Dictionary<string, string> custom_n = new Dictionary<string, string> ();

    public string this [string name_si]
    {
      get { string s; return custom_n.TryGetValue (name_si, out s) ? s : null; }
      set { custom_n [name_si] = value; }
    }
    public string AxisLabel, CustomProperties, Label, LabelFormat, LabelToolTip, LegendText, LegendToolTip,
      MarkerImage, ToolTip;
    public Color Color, LabelBackColor, LabelBorderColor, LabelForeColor, MarkerBorderColor, MarkerColor,
      MarkerImageTransparentColor;
    public Font Font;
    public bool IsValueShownAsLabel, IsVisibleInLegend = true;
    public int LabelAngle, LabelBorderWidth, MarkerBorderWidth, MarkerSize;
    public ChartDashStyle LabelBorderDashStyle;
    public MarkerStyle MarkerStyle;
  }

  public class DataPoint : DataPointCustomProperties
  {
    public double XValue;
    public double [] YValues = new double [1];

    public void SetValueY (params object [] y_ai)
    {
      YValues = Array.ConvertAll (y_ai, Convert.ToDouble);
    }

    // a string X becomes the point's axis label (X stays 0, so the series is drawn by index)
    public void SetValueXY (object x_i, params object [] y_ai)
    {
      if (x_i is string)
        AxisLabel = (string) x_i;
      else
        XValue = Convert.ToDouble (x_i);
      SetValueY (y_ai);
    }
  }

  public class Series : DataPointCustomProperties
  {
    public string ChartArea, ChartTypeName, Legend, XValueMember, YValueMembers;
    public SeriesChartType ChartType;
    public bool Enabled = true, IsXValueIndexed;
    public int MarkerStep, YValuesPerPoint;
    public ChartColorPalette Palette;
    public AxisType XAxisType, YAxisType;
    public ChartValueType XValueType, YValueType;
    public readonly DataPointCustomProperties EmptyPointStyle = new DataPointCustomProperties ();
    public readonly List<DataPoint> Points = new List<DataPoint> ();
    public readonly SmartLabelStyle SmartLabelStyle = new SmartLabelStyle ();
  }
}
