/*
 * Round-trips saved tests through ObjectSerialize, then checks the search over saved folders and
 * the table that lists them. MakeLogic builds a two-sensor CSensorLogic in memory with fixed
 * readings and one note. Save has that logic write itself with SerializeN and records the folder
 * it should land in, Tests\yyyyMMdd\TestName under the program folder, so Dispose can remove it.
 * The tests read those folders back with DeSerializeN or LoadTestsDetailsByDate, or pass a CTest
 * to UCTableTests to check how it is shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using RenroZa;
using Xunit;

namespace RenroZa.Tests
{
    /// <summary>
    /// Saved tests live under the program folder's Tests directory; each test here uses its own
    /// names and removes what it wrote.
    /// </summary>
    public class SavedTestTests : IDisposable
    {
        /// <summary>
        /// Root of every saved test; the date folder and the test name below it come from the
        /// test's StartTime and TestName.
        /// </summary>
        private readonly string testsDir = Path.Combine(Application.StartupPath, "Tests");
        /// <summary>
        /// Test folders this instance created, in the order they were made; Dispose deletes each
        /// one.
        /// </summary>
        private readonly List<string> written = new List<string>();

        public void Dispose()
        {
            // Only folders that still exist are deleted. The date folder above each one goes too,
            // but only once nothing else is left in it, so folders other tests wrote on the same
            // date survive.
            foreach (string dir in written.Where(Directory.Exists))
            {
                Directory.Delete(dir, true);
                string dateDir = Path.GetDirectoryName(dir);
                if (!Directory.EnumerateFileSystemEntries(dateDir).Any())
                    Directory.Delete(dateDir);
            }
        }

        /// <summary>
        /// Each of the two sensors, n = 1 and 2, gets 20 readings 100 ms apart, reading i holding
        /// pressure n + 0.01*i and temperature 20 + i. For Sensor 2 with i = 5 that gives start +
        /// 500 ms, 2.05 and 25, the values the round-trip test checks. Stop is start + 2 s.
        /// </summary>
        internal static CSensorLogic MakeLogic(string name, DateTime start, params string[] comments)
        {
            COptions.bTest = true;
            var logic = new CSensorLogic();
            for (int n = 1; n <= 2; n++)
            {
                var s = new CSensor(logic, true, true, "Sensor " + n, "COM" + n, n, 0.0, "bar", "ºC", "Serial " + n);
                for (int i = 0; i < 20; i++)
                    s.dPairVal[i] = new CPairVal(start.AddMilliseconds(100 * i), n + 0.01 * i, 20 + i);
                logic.dSensors[s.SensorName] = s;
            }
            logic.TestName = name;
            logic.TestComments = comments.ToList();
            logic.StartTime = start;
            logic.StopTime = start.AddSeconds(2);
            logic.DurationSeconds = 2;
            logic.Annotations = new List<CAnnotation> { new CAnnotation(1, 2, 3, 4, "note", new List<string> { "a", "b" }, 0) };
            return logic;
        }

        private string Save(CSensorLogic logic)
        {
            // Mirrors the folder layout SerializeN is expected to write to, so the returned path
            // is where test.dat is read back from.
            string dir = Path.Combine(testsDir, logic.StartTime.ToString("yyyyMMdd"), logic.TestName);
            written.Add(dir);
            // The save only counts if SerializeN returns non-null.
            Assert.NotNull(logic.SerializeN());
            return dir;
        }

        [Fact]
        public void SerializeNThenDeSerializeNGivesBackSensorsReadingsAndNotes()
        {
            var start = new DateTime(2031, 5, 6, 10, 0, 0);
            string dir = Save(MakeLogic("roundtrip", start, "first line"));

            CSensorLogic loaded = ObjectSerialize.DeSerializeN(dir + "\\test.dat");

            Assert.Equal("roundtrip", loaded.TestName);
            Assert.Equal(new[] { "Sensor 1", "Sensor 2" }, loaded.dSensors.Keys.OrderBy(x => x));
            CSensor s2 = loaded.dSensors["Sensor 2"];
            Assert.Equal("Serial 2", s2.SensorSerialCode);
            Assert.Equal(20, s2.dPairVal.Count);
            Assert.Equal(start.AddMilliseconds(500), s2.dPairVal[5].dt);
            // Compared to 9 decimal places because 2 + 0.01*5 is a computed double.
            Assert.Equal(2.05, s2.dPairVal[5].Val, 9);
            Assert.Equal(25, s2.dPairVal[5].ValTemp);
            Assert.Equal("note", loaded.Annotations.Single().name);
            // The note's comments are read through mTest, so the annotations reached that way must
            // match as well.
            Assert.Equal(new[] { "a", "b" }, loaded.mTest.Annotations.Single().comments);
        }

        [Fact]
        public void AFileHoldingATypeTheProgramDoesNotStoreIsRefused()
        {
            // A folder laid out like a saved test, under a date folder that no save in this class
            // uses.
            string dir = Path.Combine(testsDir, "20310101", "foreign");
            written.Add(dir);
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "test.dat");
            using (var ms = new MemoryStream())
            {
                // A serializable type the program does not store. Compressing it with
                // ObjectSerialize.Compress makes the file match a saved test in everything but its
                // content.
                new BinaryFormatter().Serialize(ms, new Version(1, 2));
                File.WriteAllBytes(file, ObjectSerialize.Compress(ms.ToArray()));
            }

            // The two readers fail differently on the same file: DeSerialize returns null while
            // DeSerializeN throws.
            Assert.Null(ObjectSerialize.DeSerialize(file));
            Assert.Throws<SerializationException>(() => ObjectSerialize.DeSerializeN(file));
        }

        [Fact]
        public void LoadTestsDetailsByDateFiltersByDateRangeAndComment()
        {
            Save(MakeLogic("early", new DateTime(2031, 1, 10, 9, 0, 0), "pump check"));
            Save(MakeLogic("late", new DateTime(2031, 3, 20, 9, 0, 0), "valve leak", "second"));
            // With the date filter off, the dates passed are not checked, so the current time
            // serves for both.
            DateTime any = DateTime.Now;

            var all = ObjectSerialize.LoadTestsDetailsByDate(false, false, any, any, "");
            var byDate = ObjectSerialize.LoadTestsDetailsByDate(true, false, new DateTime(2031, 3, 1), new DateTime(2031, 3, 31), "");
            // "PUMP" finding "pump check" shows that the comment match ignores case.
            var byComment = ObjectSerialize.LoadTestsDetailsByDate(false, true, any, any, "PUMP");
            // Both filters must hold at once: the March range excludes early and "pump" excludes
            // late, so nothing is left.
            var both = ObjectSerialize.LoadTestsDetailsByDate(true, true, new DateTime(2031, 3, 1), new DateTime(2031, 3, 31), "pump");

            Assert.Contains(all, t => t.TestName == "early");
            Assert.Contains(all, t => t.TestName == "late");
            Assert.Equal(new[] { "late" }, byDate.Select(t => t.TestName));
            Assert.Equal(new[] { "early" }, byComment.Select(t => t.TestName));
            Assert.Empty(both);
            CTest late = byDate.Single();
            // DateTimeStart is the start time written as yyyyMMddHHmmss, so the late test's start
            // of 2031, 3, 20, 9:00:00 gives 20310320090000.
            Assert.Equal("20310320090000", late.DateTimeStart);
            Assert.EndsWith("late", late.SubPath);
        }

        [Fact]
        public void UCTableTestsListsATestWithItsDatesFormatted()
        {
            var table = new UCTableTests();
            // Start and stop are passed in the same yyyyMMddHHmmss form that the table reformats
            // below.
            var test = new CTest("pressure run", new List<string> { "one", "two" }, "20310320090504", "20310320091006", "302", null, new DateTime(2031, 3, 20, 9, 5, 4));

            table.SetTests(new List<CTest> { test });

            var grid = (DataGridView)table.Controls.Find("dataGridView1", true).Single();
            // The grid holds two rows, and the test is in row 1.
            Assert.Equal(2, grid.Rows.Count);
            DataGridViewRow row = grid.Rows[1];
            Assert.Equal("pressure run", row.Cells[1].Value);
            // Each comment line is followed by a line break, the last one included.
            Assert.Equal("one" + Environment.NewLine + "two" + Environment.NewLine, row.Cells[2].Value);
            // 20310320090504 is shown as 2031/03/20/09:05:04.
            Assert.Equal("2031/03/20/09:05:04", row.Cells[3].Value);
            Assert.Equal("2031/03/20/09:10:06", row.Cells[4].Value);
            Assert.Equal("302", row.Cells[5].Value);
            // Column 0 carries the CTest object itself in its Tag, which lets a clicked row be
            // traced back to its test.
            Assert.Same(test, row.Cells[0].Tag);
        }
    }
}
