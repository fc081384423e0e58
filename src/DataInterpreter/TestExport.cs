using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using RenroZa;

namespace DataInterpreter
{
    /// <summary>
    /// Writes a saved test, read back with ObjectSerialize.DeSerializeN, into its own folder as
    /// &lt;test name&gt;.csv or &lt;test name&gt;.pdf.
    /// </summary>
    public static class TestExport
    {
        /// <summary>
        /// A header, then one row per reading: sensor, serial, time, pressure and temperature in
        /// the chosen units. Returns the file's path.
        /// </summary>
        public static string ExportCsv(CSensorLogic test, string folder)
        {
            string path = folder + "\\" + test.TestName + ".csv";
            var csv = new StringBuilder();
            csv.AppendLine("Sensor,Serial,Time,Pressure (" + COptions.PressureUnits + "),Temperature (" + COptions.TemperatureUnits + ")");
            foreach (CSensor s in test.dSensors.Values)
            {
                foreach (CPairVal v in s.dPairVal.Values.OrderBy(x => x.dt))
                {
                    csv.AppendLine(string.Join(",", Field(DisplayName(s)), Field(s.SensorSerialCode),
                        v.dt.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
                        CSensor.ConvertUnits(v.Val).ToString(COptions.GetPressureFormat(), CultureInfo.InvariantCulture),
                        CSensor.ConvertUnitsTemp(v.ValTemp).ToString(COptions.GetTempFormat(), CultureInfo.InvariantCulture)));
                }
            }
            File.WriteAllText(path, csv.ToString(), Encoding.UTF8);
            return path;
        }

        /// <summary>
        /// One page: name, start, end, duration and comments, then the test's graph. Returns the
        /// file's path.
        /// </summary>
        public static string ExportPdf(CSensorLogic test, string folder)
        {
            string path = folder + "\\" + test.TestName + ".pdf";
            // The graph's title bar takes 79 pixels, so the chart itself is 1000 x 600.
            using (var graph = new UCGraph { Size = new Size(1000, 679) })
            using (var png = new MemoryStream())
            using (var document = new PdfDocument())
            {
                // The graph draws nothing while bFirst, which only means that nothing is shown
                // yet, so it is lifted while this picture is made.
                bool first = Form_Dashboard.bFirst;
                Form_Dashboard.bFirst = false;
                try
                {
                    graph.SetSensors(test.dSensors);
                    graph.LoadTests(test.Annotations);
                    graph.SetName(test.TestName);
                    using (Bitmap image = graph.GetImage())
                        image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                }
                finally
                {
                    Form_Dashboard.bFirst = first;
                }

                document.Info.Title = test.TestName;
                PdfPage page = document.AddPage();
                page.Orientation = PdfSharpCore.PageOrientation.Landscape;
                using (XGraphics gfx = XGraphics.FromPdfPage(page))
                {
                    var title = new XFont("Arial", 16, XFontStyle.Bold);
                    var text = new XFont("Arial", 10);
                    double y = 40;
                    gfx.DrawString(test.TestName, title, XBrushes.Black, 40, y);
                    y += 24;
                    foreach (string line in new[] {
                        "Start: " + test.StartTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        "End: " + test.StopTime.ToString("yyyy-MM-dd HH:mm:ss"),
                        "Duration: " + test.DurationSeconds + " s" }
                        .Concat((test.TestComments ?? Enumerable.Empty<string>()).Select(c => "  " + c)))
                    {
                        gfx.DrawString(line, text, XBrushes.Black, 40, y);
                        y += 14;
                    }
                    XImage picture = XImage.FromStream(() => new MemoryStream(png.ToArray()));
                    double width = page.Width - 80;
                    double height = Math.Min(page.Height - y - 40, width * picture.PixelHeight / picture.PixelWidth);
                    gfx.DrawImage(picture, 40, y + 10, height * picture.PixelWidth / picture.PixelHeight, height);
                }
                document.Save(path);
            }
            return path;
        }

        private static string DisplayName(CSensor s)
        {
            return string.IsNullOrEmpty(s.SensorNewName) ? s.SensorName : s.SensorNewName;
        }

        /// <summary>
        /// A CSV field, quoted when it holds a comma or a quote.
        /// </summary>
        private static string Field(string s)
        {
            s = s ?? "";
            return s.IndexOfAny(new[] { ',', '"' }) < 0 ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
        }
    }
}
