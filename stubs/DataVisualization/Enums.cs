// Stand-in for the enumerations of System.Windows.Forms.DataVisualization.Charting that ICHART parses and lists
// (ii_chart_l.Generate writes every value of each one to SETTING_ICHART.TXT and ICHART.HTML): names and values as published.
namespace System.Windows.Forms.DataVisualization.Charting
{
  [Flags] public enum AntiAliasingStyles { None = 0, Text = 1, Graphics = 2, All = 3 }
  [Flags] public enum AreaAlignmentOrientations { None = 0, Vertical = 1, Horizontal = 2, All = 3 }
  [Flags] public enum AreaAlignmentStyles { None = 0, Position = 1, PlotPosition = 2, AxesView = 4, Cursor = 8, All = 15 }
  public enum AxisArrowStyle { None, Triangle, SharpTriangle, Lines }
  public enum AxisEnabled { Auto, True, False }
  public enum AxisType { Primary, Secondary }
  public enum BorderSkinStyle { None, Emboss, Raised, Sunken, FrameThin1, FrameThin2, FrameThin3, FrameThin4, FrameThin5,
    FrameThin6, FrameTitle1, FrameTitle2, FrameTitle3, FrameTitle4, FrameTitle5, FrameTitle6, FrameTitle7, FrameTitle8 }
  public enum BreakLineStyle { None, Straight, Wave, Ragged }
  public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry,
    Chocolate, Fire, SeaGreen, BrightPastel }
  public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
  public enum ChartHatchStyle { None, BackwardDiagonal, Cross, DarkDownwardDiagonal, DarkHorizontal, DarkUpwardDiagonal,
    DarkVertical, DashedDownwardDiagonal, DashedHorizontal, DashedUpwardDiagonal, DashedVertical, DiagonalBrick,
    DiagonalCross, Divot, DottedDiamond, DottedGrid, ForwardDiagonal, Horizontal, HorizontalBrick, LargeCheckerBoard,
    LargeConfetti, LargeGrid, LightDownwardDiagonal, LightHorizontal, LightUpwardDiagonal, LightVertical,
    NarrowHorizontal, NarrowVertical, OutlinedDiamond, Percent05, Percent10, Percent20, Percent25, Percent30, Percent40,
    Percent50, Percent60, Percent70, Percent75, Percent80, Percent90, Plaid, Shingle, SmallCheckerBoard, SmallConfetti,
    SmallGrid, SolidDiamond, Sphere, Trellis, Vertical, Wave, Weave, WideDownwardDiagonal, WideUpwardDiagonal, ZigZag }
  public enum ChartImageAlignmentStyle { TopLeft, Top, TopRight, Right, BottomRight, Bottom, BottomLeft, Left, Center }
  public enum ChartImageWrapMode { Tile = 0, TileFlipX = 1, TileFlipXY = 3, TileFlipY = 2, Unscaled = 100, Scaled = 4 }
  public enum ChartValueType { Auto, Double, Single, Int32, Int64, UInt32, UInt64, String, DateTime, Date, Time,
    DateTimeOffset }
  public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds,
    NotSet }
  public enum Docking { Top, Right, Bottom, Left }
  public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter,
    VerticalCenter }
  public enum IntervalAutoMode { FixedCount, VariableCount }
  [Flags] public enum LabelAlignmentStyles { Top = 1, Bottom = 2, Right = 4, Left = 8, TopLeft = 16, TopRight = 32,
    BottomLeft = 64, BottomRight = 128, Center = 256 }
  [Flags] public enum LabelAutoFitStyles { None = 0, IncreaseFont = 1, DecreaseFont = 2, StaggeredLabels = 4,
    LabelsAngleStep30 = 8, LabelsAngleStep45 = 16, LabelsAngleStep90 = 32, WordWrap = 64 }
  public enum LabelCalloutStyle { Underlined, Box, None }
  public enum LabelOutsidePlotAreaStyle { Yes, No, Partial }
  public enum LegendItemOrder { Auto, SameAsSeriesOrder, ReversedSeriesOrder }
  public enum LegendSeparatorStyle { None, Line, ThickLine, DoubleLine, DashLine, DotLine, GradientLine,
    ThickGradientLine }
  public enum LegendStyle { Column, Row, Table }
  public enum LegendTableStyle { Auto, Wide, Tall }
  public enum LightStyle { None, Simplistic, Realistic }
  public enum LineAnchorCapStyle { None, Arrow, Diamond, Square, Round }
  public enum MarkerStyle { None, Square, Circle, Diamond, Triangle, Cross, Star4, Star5, Star6, Star10 }
  [Flags] public enum ScrollBarButtonStyles { None = 0, SmallScroll = 1, ResetZoom = 2, All = 3 }
  public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar,
    StackedBar100, Column, StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut,
    Stock, Candlestick, Range, SplineRange, RangeBar, RangeColumn, Radar, Polar, ErrorBar, BoxPlot, Renko,
    ThreeLineBreak, Kagi, PointAndFigure, Funnel, Pyramid }
  public enum StartFromZero { Auto, Yes, No }
  public enum TextAntiAliasingQuality { Normal, High, SystemDefault }
  public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }
  public enum TextStyle { Default, Shadow, Emboss, Embed, Frame }
  public enum TickMarkStyle { None, OutsideArea, InsideArea, AcrossAxis }
}
