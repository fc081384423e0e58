// Stand-in for System.Windows.Forms.DataVisualization.Charting: Mono's copy of that assembly
// throws NotImplementedException as soon as a chart area is added, and no package registry serves
// a replacement. This plain chart has what the graph uses: axes with labels and grids, each
// enabled series drawn as a line, the annotations, a left drag that zooms the X axis, clicks and
// drags on annotations, hit tests and PNG export.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        private const int MarginLeft = 60, MarginRight = 60, MarginTop = 15, MarginBottom = 30;

        /// <summary>
        /// X pixels where a zoom drag began and now is; -1 when no drag.
        /// </summary>
        private int mSelectStart = -1, mSelectEnd = -1;
        /// <summary>
        /// The annotation being dragged, and the mouse and its box's corner at the press.
        /// </summary>
        private Annotation mDragged;
        private Point mDragFrom;
        private PointF mDraggedFrom;

        public Chart()
        {
            ChartAreas = new ChartAreaCollection(this);
            Series = new SeriesCollection(this);
            Annotations = new AnnotationCollection(this);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public ChartAreaCollection ChartAreas { get; }
        public SeriesCollection Series { get; }
        public AnnotationCollection Annotations { get; }

        public event EventHandler<ViewEventArgs> AxisViewChanged;
        public event EventHandler<AnnotationPositionChangingEventArgs> AnnotationPositionChanging;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        internal Rectangle PlotRectangle => new Rectangle(MarginLeft, MarginTop,
            Math.Max(1, Width - MarginLeft - MarginRight), Math.Max(1, Height - MarginTop - MarginBottom));

        /// <summary>
        /// Only the first chart area is drawn, hit-tested and zoomed in this stub, whereas the
        /// library's chart lays out and draws every chart area in the collection.
        /// </summary>
        private ChartArea Area => ChartAreas.Count > 0 ? ChartAreas[0] : null;

        /// <summary>
        /// This stub reports only Annotation, AxisLabels or Nothing, and a note's box wins over the
        /// labels under it; the library's HitTest also reports data points, grid lines, the plot
        /// area and other elements under the pixel.
        /// </summary>
        public HitTestResult HitTest(int x, int y)
        {
            var result = new HitTestResult { ChartArea = Area, ChartElementType = ChartElementType.Nothing };
            Rectangle plot = PlotRectangle;
            // A note's box may hang over the axis labels; a press on it is not a press on them.
            if (Annotations.Any(a => a.Bounds.Contains(x, y)))
                result.ChartElementType = ChartElementType.Annotation;
            else if (Area != null && y >= plot.Top && y <= plot.Bottom && (x < plot.Left || x > plot.Right))
                result.ChartElementType = ChartElementType.AxisLabels;
            else if (Area != null && x >= plot.Left && x <= plot.Right && y > plot.Bottom)
                result.ChartElementType = ChartElementType.AxisLabels;
            return result;
        }

        public void SaveImage(Stream imageStream, ChartImageFormat format)
        {
            using (var bitmap = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Draw(g);
                // The format argument is ignored and the image is always written as PNG, unlike
                // the library, which encodes the image in the chosen ChartImageFormat.
                bitmap.Save(imageStream, ImageFormat.Png);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Draw(e.Graphics);
            base.OnPaint(e);
        }

        #region Drawing
        private void Draw(Graphics g)
        {
            g.Clear(BackColor);
            ChartArea area = Area;
            if (area == null)
                return;
            Rectangle plot = PlotRectangle;
            using (var back = new SolidBrush(area.BackColor))
                g.FillRectangle(back, plot);
            foreach (Axis axis in area.Axes)
                axis.KeepDrawnRange();
            bool dates = Series.Any(s => s.XValueType == ChartValueType.DateTime);
            DrawAxis(g, area.AxisX, plot, dates);
            DrawAxis(g, area.AxisY, plot, false);
            if (Series.Any(s => s.Enabled && s.YAxisType == AxisType.Secondary && s.Points.Count > 0))
                DrawAxis(g, area.AxisY2, plot, false);

            g.SetClip(plot);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Series s in Series.Where(x => x.Enabled && x.Color.A != 0))
                DrawSeries(g, s, area.AxisX, s.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY, plot);
            g.ResetClip();
            foreach (Annotation a in Annotations)
                a.Draw(g, a.AxisX ?? area.AxisX, a.AxisY ?? area.AxisY);
            if (mSelectStart >= 0)
            {
                using (var brush = new SolidBrush(Color.FromArgb(60, Color.White)))
                    g.FillRectangle(brush, Math.Min(mSelectStart, mSelectEnd), plot.Top, Math.Abs(mSelectEnd - mSelectStart), plot.Height);
            }
        }

        private static void DrawSeries(Graphics g, Series s, Axis axisX, Axis axisY, Rectangle plot)
        {
            double min = axisX.ScaleView.ViewMinimum, max = axisX.ScaleView.ViewMaximum;
            double minY = axisY.ScaleView.ViewMinimum, maxY = axisY.ScaleView.ViewMaximum;
            var points = s.Points.Where(p => p.XValue >= min && p.XValue <= max)
                .Select(p => new PointF((float)axisX.ValueToPixelPosition(p.XValue, min, max), (float)axisY.ValueToPixelPosition(p.YValues[0], minY, maxY)))
                .Where(p => !float.IsNaN(p.Y) && !float.IsInfinity(p.Y)).ToList();
            // Long records are thinned to about two points a pixel column.
            int step = Math.Max(1, points.Count / Math.Max(1, plot.Width * 2));
            var drawn = points.Where((p, i) => i % step == 0).ToArray();
            using (var pen = new Pen(s.Color, s.BorderWidth))
            {
                if (drawn.Length > 1)
                    g.DrawLines(pen, drawn);
                if (s.MarkerStyle == MarkerStyle.Cross)
                    foreach (PointF p in drawn)
                    {
                        g.DrawLine(pen, p.X - 4, p.Y, p.X + 4, p.Y);
                        g.DrawLine(pen, p.X, p.Y - 4, p.X, p.Y + 4);
                    }
            }
        }

        /// <summary>
        /// Grid lines and labels at round steps; X values are OLE dates when the series say so.
        /// </summary>
        private void DrawAxis(Graphics g, Axis axis, Rectangle plot, bool dates)
        {
            double min = axis.ScaleView.ViewMinimum, max = axis.ScaleView.ViewMaximum;
            double step = axis.IsHorizontal && axis.MajorGrid.Interval > 0 ? axis.MajorGrid.Interval
                : axis.Interval > 0 ? axis.Interval
                : dates && axis.IsHorizontal ? Axis.NiceStep((max - min) * 86400) / 86400 : Axis.NiceStep(max - min);
            if (max - min > step * 50)
                step = Axis.NiceStep(max - min);
            double offset = axis.IsHorizontal && axis.MajorGrid.Interval > 0 ? axis.MajorGrid.IntervalOffset : axis.IntervalOffset;
            double first = Math.Ceiling((min - offset) / step) * step + offset;
            using (var font = new Font("Arial", 8F))
            using (var grid = new Pen(Color.FromArgb(80, axis.MajorGrid.LineColor)))
            using (var label = new SolidBrush(axis.LabelStyle.ForeColor))
            {
                for (double v = first; v <= max + step / 1000; v += step)
                {
                    float p = (float)axis.ValueToPixelPosition(v, min, max);
                    string text = dates && axis.IsHorizontal ? DateTime.FromOADate(v).ToString(string.IsNullOrEmpty(axis.LabelStyle.Format) ? "HH:mm:ss" : axis.LabelStyle.Format)
                        : v.ToString(axis.LabelStyle.Format);
                    SizeF size = g.MeasureString(text, font);
                    if (axis.IsHorizontal)
                    {
                        if (axis.AxisName == AxisName.X)
                            g.DrawLine(grid, p, plot.Top, p, plot.Bottom);
                        g.DrawString(text, font, label, p - size.Width / 2, plot.Bottom + 4);
                    }
                    else if (axis.AxisName == AxisName.Y)
                    {
                        g.DrawLine(grid, plot.Left, p, plot.Right, p);
                        g.DrawString(text, font, label, plot.Left - size.Width - 4, p - size.Height / 2);
                    }
                    else
                    {
                        g.DrawString(text, font, label, plot.Right + 4, p - size.Height / 2);
                    }
                }
            }
        }
        #endregion

        #region Mouse
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // The graph's own handler runs first: it may turn selection off for this press.
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || Area == null)
                return;
            Annotation hit = Annotations.LastOrDefault(a => a.AllowSelecting && a.Bounds.Contains(e.Location));
            foreach (Annotation a in Annotations)
                a.IsSelected = a == hit;
            if (hit != null)
            {
                if (hit.AllowMoving)
                {
                    mDragged = hit;
                    mDragFrom = e.Location;
                    mDraggedFrom = hit.Bounds.Location;
                }
            }
            else if (PlotRectangle.Contains(e.Location) && Area.CursorX.IsUserSelectionEnabled && Area.AxisX.ScaleView.Zoomable)
            {
                mSelectStart = mSelectEnd = e.X;
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (mDragged != null)
            {
                Axis axisX = mDragged.AxisX ?? Area.AxisX, axisY = mDragged.AxisY ?? Area.AxisY;
                mDragged.X = axisX.PixelPositionToValue(mDraggedFrom.X + e.X - mDragFrom.X);
                mDragged.Y = axisY.PixelPositionToValue(mDraggedFrom.Y + e.Y - mDragFrom.Y);
                // X and Y are already moved when this event fires, and its arguments are empty, so
                // a handler can neither read nor alter the new position through them. With the
                // library's event arguments, a handler can read and adjust the new location before
                // it is applied.
                AnnotationPositionChanging?.Invoke(mDragged, new AnnotationPositionChangingEventArgs());
                Invalidate();
            }
            else if (mSelectStart >= 0)
            {
                Rectangle plot = PlotRectangle;
                mSelectEnd = Math.Max(plot.Left, Math.Min(plot.Right, e.X));
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            mDragged = null;
            if (mSelectStart >= 0)
            {
                int start = mSelectStart, end = mSelectEnd;
                mSelectStart = mSelectEnd = -1;
                if (Math.Abs(end - start) > 3)
                {
                    Axis axisX = Area.AxisX;
                    double from = axisX.PixelPositionToValue(Math.Min(start, end)), to = axisX.PixelPositionToValue(Math.Max(start, end));
                    axisX.ScaleView.Zoom(from, to);
                    AxisViewChanged?.Invoke(this, new ViewEventArgs(axisX, axisX.ScaleView.Position, axisX.ScaleView.Size));
                }
                Invalidate();
            }
            base.OnMouseUp(e);
        }
        #endregion
    }

    /// <summary>
    /// A collection of the chart's parts: each part added learns its chart, and any change
    /// redraws the chart.
    /// </summary>
    public abstract class ChartElementCollection<T> : Collection<T>
    {
        internal readonly Chart Chart;

        internal ChartElementCollection(Chart chart)
        {
            Chart = chart;
        }

        internal abstract void Attach(T item);

        protected override void InsertItem(int index, T item)
        {
            Attach(item);
            base.InsertItem(index, item);
            Chart.Invalidate();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Chart.Invalidate();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Chart.Invalidate();
        }
    }

    public class ChartAreaCollection : ChartElementCollection<ChartArea>
    {
        internal ChartAreaCollection(Chart chart) : base(chart)
        {
        }

        internal override void Attach(ChartArea item)
        {
            item.Chart = Chart;
        }
    }

    public class SeriesCollection : ChartElementCollection<Series>
    {
        internal SeriesCollection(Chart chart) : base(chart)
        {
        }

        public Series this[string name]
        {
            get
            {
                Series s = this.FirstOrDefault(x => x.Name == name);
                if (s == null)
                    throw new ArgumentException("No series named " + name);
                return s;
            }
        }

        /// <summary>
        /// A series without a chart area is drawn in the first one.
        /// </summary>
        internal override void Attach(Series item)
        {
            item.Chart = Chart;
            if (string.IsNullOrEmpty(item.ChartArea) && Chart.ChartAreas.Count > 0)
                item.ChartArea = Chart.ChartAreas[0].Name;
        }
    }

    public class AnnotationCollection : ChartElementCollection<Annotation>
    {
        internal AnnotationCollection(Chart chart) : base(chart)
        {
        }

        internal override void Attach(Annotation item)
        {
            item.Chart = Chart;
        }
    }
}
