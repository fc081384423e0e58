// Stand-in for System.Windows.Forms.DataVisualization.Charting, whose Mono copy throws
// NotImplementedException as soon as a chart area is added. This file: the enums, event
// arguments and small style classes of the plain chart in Chart.cs.
using System;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum AxisName { X = 0, Y = 1, X2 = 2, Y2 = 3 }
    public enum AxisType { Primary, Secondary }
    /// <summary>
    /// Only two of the library's chart types, numbered 0 and 1 here, where the library gives Line
    /// and FastLine other values.
    /// </summary>
    public enum SeriesChartType { FastLine, Line }
    public enum ChartValueType { Auto, DateTime }
    public enum DateTimeIntervalType { Auto, Number }
    public enum MarkerStyle { None, Cross }
    public enum LineAnchorCapStyle { None, Arrow }
    public enum CalloutStyle { Borderline }
    public enum ChartImageFormat { Png }
    public enum ChartElementType { Nothing, AxisLabels, AxisTitle, Annotation }

    public class SmartLabelStyle
    {
        public bool Enabled { get; set; }
    }

    public class LabelStyle
    {
        public Color ForeColor { get; set; } = Color.Black;
        public string Format { get; set; } = "";
        public double IntervalOffset { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; } = Color.Gray;
        public double Interval { get; set; }
        public double IntervalOffset { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
    }

    public class TickMark
    {
        public double Interval { get; set; } = 1;
        public double IntervalOffset { get; set; }
    }

    public class AxisScrollBar
    {
        public bool IsPositionedInside { get; set; }
    }

    public class Cursor
    {
        public bool IsUserEnabled { get; set; }
        public bool IsUserSelectionEnabled { get; set; }
        public double Interval { get; set; }
        public Color LineColor { get; set; }
    }

    public class ViewEventArgs : EventArgs
    {
        public Axis Axis { get; }
        public ChartArea ChartArea { get; }
        public double NewPosition { get; }
        public double NewSize { get; }

        public ViewEventArgs(Axis axis, double newPosition, double newSize)
        {
            Axis = axis;
            ChartArea = axis.Area;
            NewPosition = newPosition;
            NewSize = newSize;
        }
    }

    public class AnnotationPositionChangingEventArgs : EventArgs
    {
        public double NewAnchorLocationX { get; set; } = double.NaN;
    }

    /// <summary>
    /// The library's result also carries the series, point index, axis and hit object; this one
    /// keeps only two.
    /// </summary>
    public class HitTestResult
    {
        public ChartElementType ChartElementType { get; set; }
        public ChartArea ChartArea { get; set; }
    }
}
