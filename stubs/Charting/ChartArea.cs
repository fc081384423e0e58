// Stand-in for System.Windows.Forms.DataVisualization.Charting (see ChartTypes.cs). This file:
// the chart area and its axes, which turn values into pixels and back and hold the zoom view.
using System;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class ChartArea
    {
        internal Chart Chart;

        public string Name { get; set; } = "";
        public Color BackColor { get; set; } = Color.White;
        public Color BorderColor { get; set; } = Color.Black;
        public Cursor CursorX { get; } = new Cursor();
        public Cursor CursorY { get; } = new Cursor();
        public Axis AxisX { get; }
        public Axis AxisY { get; }
        public Axis AxisX2 { get; }
        public Axis AxisY2 { get; }
        public Axis[] Axes => new[] { AxisX, AxisY, AxisX2, AxisY2 };

        public ChartArea()
        {
            AxisX = new Axis(this, AxisName.X);
            AxisY = new Axis(this, AxisName.Y);
            AxisX2 = new Axis(this, AxisName.X2);
            AxisY2 = new Axis(this, AxisName.Y2);
        }

        public void RecalculateAxesScale()
        {
            Chart?.Invalidate();
        }
    }

    public class AxisScaleView
    {
        private readonly Axis mAxis;

        internal AxisScaleView(Axis axis)
        {
            mAxis = axis;
        }

        public bool Zoomable { get; set; } = true;
        public bool IsZoomed { get; private set; }
        public double Position { get; set; } = double.NaN;
        public double Size { get; set; } = double.NaN;
        public double MinSize { get; set; }
        public double SmallScrollSize { get; set; }
        public double SmallScrollMinSize { get; set; }

        /// <summary>
        /// Start of the part of the axis on screen: the zoom start, or the axis minimum.
        /// </summary>
        public double ViewMinimum => IsZoomed ? Position : mAxis.GetRange().Item1;
        public double ViewMaximum => IsZoomed ? Position + Size : mAxis.GetRange().Item2;

        public void Zoom(double viewStart, double viewEnd)
        {
            Position = Math.Min(viewStart, viewEnd);
            Size = Math.Max(Math.Abs(viewEnd - viewStart), MinSize);
            IsZoomed = true;
            mAxis.Area.Chart?.Invalidate();
        }

        /// <summary>
        /// Undoes the zoom; one stored level is kept, so any count undoes all of it.
        /// </summary>
        public void ZoomReset(int numberOfViews)
        {
            IsZoomed = false;
            Position = Size = double.NaN;
            mAxis.Area.Chart?.Invalidate();
        }

        public void Scroll(double newPosition)
        {
            if (!IsZoomed)
                return;
            Position = newPosition;
            mAxis.Area.Chart?.Invalidate();
        }
    }

    public class Axis
    {
        internal readonly ChartArea Area;
        private double mMinimum = double.NaN;
        private double mMaximum = double.NaN;

        internal Axis(ChartArea area, AxisName name)
        {
            Area = area;
            AxisName = name;
            ScaleView = new AxisScaleView(this);
        }

        public AxisName AxisName { get; }
        public AxisScaleView ScaleView { get; }
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid();
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark();
        public AxisScrollBar ScrollBar { get; } = new AxisScrollBar();
        public Color LineColor { get; set; } = Color.Black;
        public bool IsStartedFromZero { get; set; }
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }

        /// <summary>
        /// Limits last drawn, which an automatic limit reads back as; NaN before any drawing.
        /// </summary>
        private double mDrawnMinimum = double.NaN;
        private double mDrawnMaximum = double.NaN;

        /// <summary>
        /// Set NaN for automatic: the axis then spans the points of the series drawn on it, and
        /// reads back as the limit it was last drawn with.
        /// </summary>
        public double Minimum
        {
            get { return double.IsNaN(mMinimum) ? mDrawnMinimum : mMinimum; }
            set { mMinimum = value; Area.Chart?.Invalidate(); }
        }

        public double Maximum
        {
            get { return double.IsNaN(mMaximum) ? mDrawnMaximum : mMaximum; }
            set { mMaximum = value; Area.Chart?.Invalidate(); }
        }

        /// <summary>
        /// Called when the chart is drawn, so automatic limits can be read back.
        /// </summary>
        internal void KeepDrawnRange()
        {
            var range = GetRange();
            mDrawnMinimum = range.Item1;
            mDrawnMaximum = range.Item2;
        }

        internal bool IsHorizontal => AxisName == AxisName.X || AxisName == AxisName.X2;

        /// <summary>
        /// Value at a pixel of the chart control, along this axis.
        /// </summary>
        public double PixelPositionToValue(double position)
        {
            Rectangle plot = Area.Chart == null ? new Rectangle(0, 0, 1, 1) : Area.Chart.PlotRectangle;
            double min = ScaleView.ViewMinimum, max = ScaleView.ViewMaximum;
            if (IsHorizontal)
                return min + (position - plot.Left) * (max - min) / Math.Max(1, plot.Width);
            return max - (position - plot.Top) * (max - min) / Math.Max(1, plot.Height);
        }

        public double ValueToPixelPosition(double value)
        {
            return ValueToPixelPosition(value, ScaleView.ViewMinimum, ScaleView.ViewMaximum);
        }

        /// <summary>
        /// Pixel of a value when the axis shows min to max; for drawing many points at once.
        /// </summary>
        internal double ValueToPixelPosition(double value, double min, double max)
        {
            Rectangle plot = Area.Chart == null ? new Rectangle(0, 0, 1, 1) : Area.Chart.PlotRectangle;
            double span = max - min == 0 ? 1 : max - min;
            if (IsHorizontal)
                return plot.Left + (value - min) * plot.Width / span;
            return plot.Bottom - (value - min) * plot.Height / span;
        }

        /// <summary>
        /// The axis limits: the set Minimum and Maximum, with NaN ones taken from the enabled
        /// series drawn on this axis (the Y range rounded out to a step, and from zero when
        /// IsStartedFromZero).
        /// </summary>
        internal Tuple<double, double> GetRange()
        {
            double min = mMinimum, max = mMaximum;
            if (double.IsNaN(min) || double.IsNaN(max))
            {
                var values = (Area.Chart == null ? Enumerable.Empty<Series>() : Area.Chart.Series.Where(s => s.Enabled && OnThisAxis(s)))
                    .SelectMany(s => s.Points.Select(p => IsHorizontal ? p.XValue : p.YValues[0]))
                    .Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToList();
                double dataMin = values.Any() ? values.Min() : 0;
                double dataMax = values.Any() ? values.Max() : 1;
                if (!IsHorizontal)
                {
                    if (IsStartedFromZero)
                        dataMin = Math.Min(0, dataMin);
                    double step = NiceStep(dataMax - dataMin);
                    dataMin = Math.Floor(dataMin / step) * step;
                    dataMax = Math.Ceiling(dataMax / step) * step;
                }
                if (double.IsNaN(min))
                    min = dataMin;
                if (double.IsNaN(max))
                    max = dataMax;
            }
            if (max <= min)
                max = min + (IsHorizontal && min > 1 ? 1.0 / 86400 : 1);
            return Tuple.Create(min, max);
        }

        private bool OnThisAxis(Series s)
        {
            switch (AxisName)
            {
                case AxisName.Y: return s.YAxisType == AxisType.Primary;
                case AxisName.Y2: return s.YAxisType == AxisType.Secondary;
                default: return true;
            }
        }

        /// <summary>
        /// 1, 2 or 5 times a power of ten, giving about five steps over the span.
        /// </summary>
        internal static double NiceStep(double span)
        {
            if (span <= 0 || double.IsNaN(span))
                return 1;
            double rough = span / 5;
            double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
            double f = rough / power;
            return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * power;
        }
    }
}
