// Stand-in for System.Windows.Forms.DataVisualization.Charting (see ChartTypes.cs). This file:
// series and their points.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class DataPoint
    {
        public double XValue { get; set; }
        public double[] YValues { get; set; } = new double[1];

        public DataPoint(double xValue, double yValue)
        {
            XValue = xValue;
            YValues = new[] { yValue };
        }
    }

    public class Series
    {
        internal Chart Chart;
        private bool mEnabled = true;
        private Color mColor = Color.Empty;

        public Series()
        {
            Points = new DataPointCollection(this);
        }

        public string Name { get; set; } = "";
        public string ChartArea { get; set; } = "";
        public bool IsVisibleInLegend { get; set; } = true;
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public ChartValueType XValueType { get; set; }
        public AxisType YAxisType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
        public object Tag { get; set; }
        public DataPointCollection Points { get; }

        public bool Enabled
        {
            get { return mEnabled; }
            set { mEnabled = value; Chart?.Invalidate(); }
        }

        public Color Color
        {
            get { return mColor; }
            set { mColor = value; Chart?.Invalidate(); }
        }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series mSeries;
        private int mSuspended;

        internal DataPointCollection(Series series)
        {
            mSeries = series;
        }

        /// <summary>
        /// Adds a point; a DateTime X is stored as its OLE date.
        /// </summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            // Y values after the first are dropped here; the library stores each given one in the
            // point's YValues.
            Add(new DataPoint(ToDouble(xValue), ToDouble(yValue[0])));
            return Count - 1;
        }

        public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
        {
            // Only the first Y source is bound; the others are ignored.
            Bind(xValue.Cast<object>().Select(ToDouble), yValues[0].Cast<object>().Select(ToDouble));
        }

        /// <summary>
        /// Binds to the named property of each item of the two sources.
        /// </summary>
        public void DataBindXY(IEnumerable xValue, string xField, IEnumerable yValue, string yFields)
        {
            // yFields is read as one property name, whereas the library also accepts a
            // comma-separated list of Y fields.
            Bind(xValue.Cast<object>().Select(o => ToDouble(o.GetType().GetProperty(xField).GetValue(o))),
                yValue.Cast<object>().Select(o => ToDouble(o.GetType().GetProperty(yFields).GetValue(o))));
        }

        public void SuspendUpdates()
        {
            mSuspended++;
        }

        public void ResumeUpdates()
        {
            if (mSuspended > 0)
                mSuspended--;
            Changed();
        }

        private void Bind(System.Collections.Generic.IEnumerable<double> xs, System.Collections.Generic.IEnumerable<double> ys)
        {
            mSuspended++;
            Clear();
            foreach (var p in xs.Zip(ys, (x, y) => new DataPoint(x, y)))
                Add(p);
            mSuspended--;
            Changed();
        }

        private static double ToDouble(object o)
        {
            return o is DateTime ? ((DateTime)o).ToOADate() : Convert.ToDouble(o);
        }

        private void Changed()
        {
            if (mSuspended == 0)
                mSeries.Chart?.Invalidate();
        }

        protected override void InsertItem(int index, DataPoint item)
        {
            base.InsertItem(index, item);
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed();
        }
    }
}
