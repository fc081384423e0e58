// Stand-in for System.Windows.Forms.DataVisualization.Charting (see ChartTypes.cs). This file:
// the four kinds of annotation the graph draws. Positions are axis values.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public abstract class Annotation
    {
        internal Chart Chart;
        /// <summary>
        /// Where the annotation was last drawn, in pixels, for clicks.
        /// </summary>
        internal RectangleF Bounds = RectangleF.Empty;

        public string Name { get; set; } = "";
        public object Tag { get; set; }
        public double X { get; set; } = double.NaN;
        public double Y { get; set; } = double.NaN;
        public double Width { get; set; } = double.NaN;
        public double Height { get; set; } = double.NaN;
        public double AnchorX { get; set; } = double.NaN;
        public double AnchorY { get; set; } = double.NaN;
        public DataPoint AnchorDataPoint { get; set; }
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public bool IsSelected { get; set; }
        public bool AllowSelecting { get; set; }
        public bool AllowMoving { get; set; }
        public bool AllowAnchorMoving { get; set; }
        public bool IsSizeAlwaysRelative { get; set; } = true;
        public string ClipToChartArea { get; set; } = "";
        public Color LineColor { get; set; } = Color.Black;
        public int LineWidth { get; set; } = 1;
        public Color ForeColor { get; set; } = Color.Black;
        public Color BackColor { get; set; } = Color.Empty;
        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();

        /// <summary>
        /// Anchors the annotation to a point: X and Y follow it.
        /// </summary>
        public void SetAnchor(DataPoint dataPoint)
        {
            AnchorDataPoint = dataPoint;
            AnchorX = dataPoint.XValue;
            AnchorY = dataPoint.YValues[0];
        }

        /// <summary>
        /// Draws the annotation over the span from the first point to the second.
        /// </summary>
        public void SetAnchor(DataPoint dataPoint1, DataPoint dataPoint2)
        {
            SetAnchor(dataPoint1);
            X = dataPoint1.XValue;
            Y = dataPoint1.YValues[0];
            Width = dataPoint2.XValue - dataPoint1.XValue;
            Height = dataPoint2.YValues[0] - dataPoint1.YValues[0];
            IsSizeAlwaysRelative = false;
        }

        /// <summary>
        /// Draws this annotation after the others.
        /// </summary>
        public void BringToFront()
        {
            if (Chart == null)
                return;
            Chart.Annotations.Remove(this);
            Chart.Annotations.Add(this);
        }

        internal abstract void Draw(Graphics g, Axis axisX, Axis axisY);

        protected static PointF ToPixel(Axis axisX, Axis axisY, double x, double y)
        {
            return new PointF((float)axisX.ValueToPixelPosition(x), (float)axisY.ValueToPixelPosition(y));
        }

        /// <summary>
        /// A text box with its top left corner at the given pixel and a line to the anchor.
        /// </summary>
        protected void DrawTextBox(Graphics g, string text, PointF corner, PointF anchor)
        {
            using (var font = new Font("Arial", 8F))
            using (var line = new Pen(LineColor))
            using (var back = new SolidBrush(BackColor.IsEmpty ? Color.White : BackColor))
            using (var fore = new SolidBrush(ForeColor))
            {
                SizeF size = g.MeasureString(text ?? "", font);
                Bounds = new RectangleF(corner, new SizeF(size.Width + 6, size.Height + 4));
                g.DrawLine(line, anchor, new PointF(Bounds.Left, Bounds.Top + Bounds.Height / 2));
                g.FillRectangle(back, Bounds);
                g.DrawRectangle(IsSelected ? Pens.White : line, Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                g.DrawString(text ?? "", font, fore, Bounds.X + 3, Bounds.Y + 2);
            }
        }
    }

    public class RectangleAnnotation : Annotation
    {
        public string Text { get; set; } = "";

        internal override void Draw(Graphics g, Axis axisX, Axis axisY)
        {
            DrawTextBox(g, Text, ToPixel(axisX, axisY, X, Y), ToPixel(axisX, axisY, AnchorX, AnchorY));
        }
    }

    /// <summary>
    /// A box placed above and right of its anchor point, with a line to it.
    /// </summary>
    public class CalloutAnnotation : Annotation
    {
        public string Text { get; set; } = "";
        public CalloutStyle CalloutStyle { get; set; }

        internal override void Draw(Graphics g, Axis axisX, Axis axisY)
        {
            PointF anchor = ToPixel(axisX, axisY, AnchorX, AnchorY);
            PointF corner = double.IsNaN(X) || double.IsNaN(Y) ? new PointF(anchor.X + 20, anchor.Y - 60) : ToPixel(axisX, axisY, X, Y);
            DrawTextBox(g, Text, corner, anchor);
        }
    }

    /// <summary>
    /// A line from (X, Y) over (Width, Height), with arrow heads on the chosen ends.
    /// </summary>
    public class LineAnnotation : Annotation
    {
        public LineAnchorCapStyle StartCap { get; set; }
        public LineAnchorCapStyle EndCap { get; set; }

        internal override void Draw(Graphics g, Axis axisX, Axis axisY)
        {
            PointF start = ToPixel(axisX, axisY, X, Y);
            PointF end = ToPixel(axisX, axisY, X + (double.IsNaN(Width) ? 0 : Width), Y + (double.IsNaN(Height) ? 0 : Height));
            using (var pen = new Pen(LineColor, LineWidth))
            {
                if (StartCap == LineAnchorCapStyle.Arrow)
                    pen.CustomStartCap = new AdjustableArrowCap(4, 4);
                if (EndCap == LineAnchorCapStyle.Arrow)
                    pen.CustomEndCap = new AdjustableArrowCap(4, 4);
                g.DrawLine(pen, start, end);
            }
        }
    }

    /// <summary>
    /// A line across the whole plot at AnchorY.
    /// </summary>
    public class HorizontalLineAnnotation : LineAnnotation
    {
        public bool IsInfinitive { get; set; }

        internal override void Draw(Graphics g, Axis axisX, Axis axisY)
        {
            float y = (float)axisY.ValueToPixelPosition(double.IsNaN(AnchorY) ? Y : AnchorY);
            Rectangle plot = Chart.PlotRectangle;
            using (var pen = new Pen(LineColor, LineWidth))
                g.DrawLine(pen, plot.Left, y, plot.Right, y);
        }
    }
}
