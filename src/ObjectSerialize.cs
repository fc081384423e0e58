/*
 * Saves recorded tests, their sensor readings and program settings as files under the
 * application's startup folder, and loads them back. A test is stored in three parts in its own
 * folder: a details.xml summary, one ZeroFormatter file of readings per sensor, and test.dat, a
 * gzip-compressed BinaryFormatter image of the whole test object. DeSerializeN reads test.dat
 * first, then refills each sensor's readings from the .dat files beside it, named by the sensor
 * dictionary's keys. The other methods store timed, triggered and sensor-configuration data as
 * compressed binary, and list saved tests by reading the details.xml files. Every binary read
 * shown goes through StoredTypesBinder and Decompress, and every binary write through Compress.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using System.Xml.Serialization;
using ZeroFormatter;
using static RenroZa.Form_Dashboard;

namespace RenroZa
{
    public static class ObjectSerialize
    {
        /// <summary>
        /// Writes all three parts of a test. It returns a one-byte array as a success marker rather
        /// than the serialized bytes, and returns null if obj is null or if any step throws,
        /// including a failure inside the parallel loop.
        /// </summary>
        public static byte[] SerializeN(this CSensorLogic obj)
        {
            try
            {
                if (obj == null) { return null; }
                // The folder is StartupPath\Tests\<yyyyMMdd of StartTime>\<TestName>.
                // CreateDirectory does nothing if the folder already exists, so saving a test
                // again with the same name and day overwrites its files.
                string sBaseDir = System.Windows.Forms.Application.StartupPath + "\\Tests\\" + obj.StartTime.ToString("yyyyMMdd") + "\\" + obj.TestName;
                System.IO.Directory.CreateDirectory(sBaseDir);

                string sXMLFilePath = sBaseDir + "\\details.xml";

                
                // Both times are stored in the XML as yyyyMMddHHmmss strings, and StartTime is
                // also passed as a DateTime. mTest and sensorNames are assigned before the object
                // is binary-serialized further down.
                CTest tempCtest= new CTest(obj.TestName, obj.TestComments, obj.StartTime.ToString("yyyyMMddHHmmss"), obj.StopTime.ToString("yyyyMMddHHmmss"), obj.DurationSeconds.ToString(), obj.Annotations, obj.StartTime);
                obj.mTest = tempCtest;

                using (System.IO.StreamWriter xmlSw = new System.IO.StreamWriter(sXMLFilePath))
                {
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(CTest));
                    x.Serialize(xmlSw, tempCtest);
                    xmlSw.Flush();
                }

                // The names are taken in the order in which dSensors enumerates its values.
                obj.sensorNames = obj.dSensors.Values.Select(x => x.SensorName).ToList();

                // Each sensor goes to its own <SensorName>.dat file. WriteBytes holds one shared
                // lock while it serializes and writes, so only opening and closing the files
                // overlap. Two sensors with the same SensorName target the same file, and the
                // second open can fail with an AggregateException.
                Parallel.ForEach(obj.dSensors.Values, sensor =>
                {
                    using (var fs = new FileStream(sBaseDir + "\\" + sensor.SensorName + ".dat", FileMode.Create, FileAccess.ReadWrite))
                    {
                        ObjectSerialize.WriteBytes(fs, sensor);
                        // CompactOnce makes the next blocking full collection compact the large
                        // object heap. The runtime then resets the setting to Default, so it is
                        // set again before each GC.Collect.
                        System.Runtime.GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
                        GC.Collect();
                    }
                });

                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binformat.Serialize(memStream, obj);

                    byte[] bytes = ObjectSerialize.Compress(memStream.ToArray());
                    using (System.IO.FileStream fs = new System.IO.FileStream(sBaseDir + "\\test.dat", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }
                }

                return new byte[1];
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a sensor's readings to a dictionary of (ticks, Val, ValTemp) tuples. The reader
        /// deserializes this data as Dictionary&lt;int, Tuple&lt;long, double, double&gt;&gt;, so
        /// dPairVal's keys must be ints for a round trip. The lock is the same one
        /// InternalDeSerializeN takes when it replaces dPairVal.
        /// </summary>
        private static void WriteBytes(System.IO.FileStream fs, CSensor sensor)
        {
            lock (CSensor._lockerSensor)
            {
                // Only the Ticks of each DateTime are kept. On load, new DateTime(ticks) returns
                // Kind Unspecified, whatever the Kind was when saved.
                var data = ZeroFormatterSerializer.Serialize(sensor.dPairVal.ToDictionary(x => x.Key, x => new System.Tuple<long, double, double>(x.Value.dt.Ticks, x.Value.Val, x.Value.ValTemp)));
                fs.Write(data, 0, data.Length);
            }
        }

        /// <summary>
        /// Unlike DeSerialize, this catches nothing. A missing or corrupt test.dat or sensor file
        /// throws to the caller.
        /// </summary>
        public static CSensorLogic DeSerializeN(string sFileName)
        {
            CSensorLogic test1= InternalDeSerializeN(sFileName);
            System.Runtime.GCSettings.LargeObjectHeapCompactionMode = GCLargeObjectHeapCompactionMode.CompactOnce;
            GC.Collect();
            return test1;
        }

        /// <summary>
        /// sFileName is the path of test.dat. The sensor files are expected in the same folder.
        /// </summary>
        private static CSensorLogic InternalDeSerializeN(string sFileName)
        {
            CSensorLogic ret = null;
            string folder = Path.GetDirectoryName(sFileName);

            byte[] bytes = System.IO.File.ReadAllBytes(sFileName);

            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            {
                // The binder rejects any type outside the permitted set, so Deserialize throws
                // SerializationException instead of creating that type.
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new StoredTypesBinder() };
                byte[] bytestosave = ObjectSerialize.Decompress(bytes);

                memStream.Write(bytestosave, 0, bytestosave.Length);
                memStream.Seek(0, System.IO.SeekOrigin.Begin);
                ret = (CSensorLogic)binformat.Deserialize(memStream);

                // Each key of dSensors names a file, <key>.dat, in the test folder. A missing file
                // throws FileNotFoundException out of the method, and no partly loaded object is
                // returned.
                foreach (var serial in ret.dSensors.Keys)
                {
                    var bytes1 = System.IO.File.ReadAllBytes(folder + "\\" + serial + ".dat");
                    // This type has to match the dictionary that WriteBytes produced.
                    var dict = ZeroFormatterSerializer.Deserialize<Dictionary<int, System.Tuple<long, double, double>>>(bytes1);
                    // Item1 holds ticks and is turned back into a DateTime. Item2 and Item3 become
                    // Val and ValTemp.
                    lock (CSensor._lockerSensor) { ret.dSensors[serial].dPairVal = dict.ToDictionary(y => y.Key, y => new CPairVal(new DateTime(y.Value.Item1), y.Value.Item2, y.Value.Item3)); }
                }
            }

            return ret;
        }

        /// <summary>
        /// Does the same as SerializeN, except that no per-sensor files are written. It returns the
        /// compressed bytes that were written to test.dat, or null if obj is null or any step
        /// throws.
        /// </summary>
        public static byte[] Serialize(this CSensorLogic obj)
        {
            try
            {
                if (obj == null) { return null; }
                string sBaseDir = System.Windows.Forms.Application.StartupPath + "\\Tests\\" + obj.StartTime.ToString("yyyyMMdd") + "\\" + obj.TestName;
                System.IO.Directory.CreateDirectory(sBaseDir);

                string sXMLFilePath = sBaseDir + "\\details.xml";


                CTest tempCtest = new CTest(obj.TestName, obj.TestComments, obj.StartTime.ToString("yyyyMMddHHmmss"), obj.StopTime.ToString("yyyyMMddHHmmss"), obj.DurationSeconds.ToString(), obj.Annotations, obj.StartTime);

                obj.mTest = tempCtest;
                using (System.IO.StreamWriter xmlSw = new System.IO.StreamWriter(sXMLFilePath))
                {
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(CTest));
                    x.Serialize(xmlSw, tempCtest);
                    xmlSw.Flush();
                }

                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binformat.Serialize(memStream, obj);
                    byte[] bytes = ObjectSerialize.Compress(memStream.ToArray());
                    using (System.IO.FileStream fs = new System.IO.FileStream(sBaseDir + "\\test.dat", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }
                    return bytes;
                }
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns whatever object graph the file holds, provided the binder permits its types, and
        /// leaves the cast to the caller. Any failure, such as a missing file, data that is not
        /// gzip, or a refused type, yields null.
        /// </summary>
        public static object DeSerialize(string sFileName)
        {
            try
            {
                byte[] bytes = System.IO.File.ReadAllBytes(sFileName);
                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new StoredTypesBinder() };
                    byte[] bytestosave = ObjectSerialize.Decompress(bytes);

                    memStream.Write(bytestosave, 0, bytestosave.Length);
                    memStream.Seek(0, System.IO.SeekOrigin.Begin);
                    return binformat.Deserialize(memStream);
                }
            }
            catch(Exception exc)
            {
                string sLogText = exc.ToString();
            }

            return null;
        }

        /// <summary>
        /// Writes obj to timedTests.dat in the startup folder. It returns the compressed bytes, or
        /// null if obj is null or any step throws.
        /// </summary>
        public static byte[] SerializeTimed(CAllTimed obj)
        {
            try
            {
                if (obj == null) { return null; }

                string filePath = System.Windows.Forms.Application.StartupPath + "\\timedTests.dat";

                using (System.IO.StreamWriter xmlSw = new System.IO.StreamWriter(filePath))
                {
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(CAllTimed));
                    x.Serialize(xmlSw, obj);
                    xmlSw.Flush();
                }

                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binformat.Serialize(memStream, obj);
                    byte[] bytes = ObjectSerialize.Compress(memStream.ToArray());
                    using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }
                    return bytes;
                }
            }
            catch (Exception exc)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Writes obj to triggered.dat in the startup folder. It returns the compressed bytes, or
        /// null if obj is null or any step throws.
        /// </summary>
        public static byte[] SerializeTrigger(CAllTriggered obj)
        {
            try
            {
                if (obj == null) { return null; }

                string filePath = System.Windows.Forms.Application.StartupPath + "\\triggered.dat";

                using (System.IO.StreamWriter xmlSw = new System.IO.StreamWriter(filePath))
                {
                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(CAllTriggered));
                    x.Serialize(xmlSw, obj);
                    xmlSw.Flush();
                }

                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binformat.Serialize(memStream, obj);
                    byte[] bytes = ObjectSerialize.Compress(memStream.ToArray());
                    using (System.IO.FileStream fs = new System.IO.FileStream(filePath, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }
                    return bytes;
                }
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Stores obj in SensorConfig.mSensorConfig under its SensorSerialCode, replacing any
        /// earlier entry with that code, and then saves the whole SensorConfig object to
        /// Preconf\sensorconfig.dat, not just obj. The in-memory entry stays in place even if the
        /// write then fails.
        /// </summary>
        public static byte[] SerializeSensorConfig(CSensor obj)
        {
            try
            {
                if (obj == null) { return null; }
                SensorConfig.mSensorConfig[obj.SensorSerialCode] = obj;
                string preconfigPath = System.Windows.Forms.Application.StartupPath + "\\Preconf";
                System.IO.Directory.CreateDirectory(preconfigPath);
                string sensorconfigfilename = preconfigPath + "\\sensorconfig.dat";
                using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
                {
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binformat = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binformat.Serialize(memStream, SensorConfig);
                    byte[] bytes = ObjectSerialize.Compress(memStream.ToArray());
                    using (System.IO.FileStream fs = new System.IO.FileStream(sensorconfigfilename, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                    {
                        fs.Write(bytes, 0, bytes.Length);
                    }
                    return bytes;
                }
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Scans Tests\&lt;day folder&gt;\&lt;test folder&gt;\*.xml for CTest summaries. It returns
        /// them newest first, or null if the scan fails, for example when the Tests folder does not
        /// exist.
        /// </summary>
        public static List<CTest> LoadTestsDetailsByDate(bool bDate, bool bComments, DateTime dtSelectedDateInit, DateTime dtSelectedDateEnd, string testComments)
        {
            try
            {
                List<CTest> ctests = new List<CTest>();

                string startPath = System.Windows.Forms.Application.StartupPath + "\\Tests\\";
                // This descending order only sets the scan order. The result is sorted again by
                // DateTimeStart before it is returned.
                var dateDirs= System.IO.Directory.GetDirectories(startPath).ToList().OrderByDescending(p => p);

                string sInit = dtSelectedDateInit.ToString("yyyyMMdd");
                string sEnd = dtSelectedDateEnd.ToString("yyyyMMdd");

                foreach (var dateDir in dateDirs)
                {
                    String name = System.IO.Path.GetFileName(dateDir);

                    // Folder names are compared as strings against the yyyyMMdd bounds, and both
                    // bounds are inclusive. Fixed-width digit strings sort in date order, and the
                    // time of day in the bounds is ignored.
                    if (bDate && (name.CompareTo(sInit) < 0 || name.CompareTo(sEnd) > 0)) { continue; }

                    string sBaseDir = System.Windows.Forms.Application.StartupPath + "\\Tests\\" + name;
                    String[] subdirs = System.IO.Directory.GetDirectories(sBaseDir);

                    foreach (var subdir in subdirs)
                    {
                        // Every .xml file in a test folder is read as a CTest. A file of another
                        // shape makes Deserialize throw InvalidOperationException, and the catch
                        // below skips it.
                        String[] sFiles = System.IO.Directory.GetFiles(subdir, "*.xml");

                        foreach (var sFile in sFiles)
                        {
                            // A details file that can't be read is skipped, so the other tests
                            // are still listed.
                            try
                            {
                                using (System.IO.FileStream reader = System.IO.File.OpenRead(sFile))
                                {
                                    System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(CTest));
                                    var ltest = x.Deserialize(reader) as CTest;
                                    // SubPath is set from the folder the file was found in, not
                                    // read from the XML.
                                    ltest.SubPath = subdir;

                                    string sComments = "";
                                    // The comment lines are joined, each followed by a space. The
                                    // filter is then a case-insensitive substring test, so an
                                    // empty testComments matches every test. A null testComments
                                    // with bComments set throws past the inner catch, and the
                                    // whole method then returns null.
                                    foreach (var line in ltest.TestComments) { sComments += line + " "; }

                                    if (bComments && !sComments.ToLower().Contains(testComments.ToLower())) { continue; }

                                    ctests.Add(ltest);
                                }
                            }
                            catch (InvalidOperationException) { }
                        }

                    }
                }

                // Newest first, by the start time stored in each CTest.
                return ctests.OrderByDescending(x => x.DateTimeStart).ToList();
            }
            catch (Exception exc)
            {
                return null;
            }
        }

        /// <summary>
        /// Lets the formatter make only what the program stores: its own classes and the
        /// framework's primitives, strings, dates, colours, bitmaps and generic collections of
        /// these. A file naming any other type is refused.
        /// </summary>
        private sealed class StoredTypesBinder : SerializationBinder
        {
            /// <summary>
            /// The exact framework types allowed besides primitives and the types of this assembly.
            /// </summary>
            private static readonly HashSet<Type> StoredTypes = new HashSet<Type> { typeof(string), typeof(DateTime), typeof(System.Drawing.Color), typeof(System.Drawing.Bitmap) };
            /// <summary>
            /// The generic type definitions allowed. Besides the collections, these include the
            /// runtime's default comparer classes for string and object keys, because a serialized
            /// Dictionary carries its comparer with it.
            /// </summary>
            private static readonly HashSet<Type> StoredGenerics = new HashSet<Type> { typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition(), EqualityComparer<object>.Default.GetType().GetGenericTypeDefinition() };

            public override Type BindToType(string assemblyName, string typeName)
            {
                // A name that does not resolve gives null and is refused in the same way as a type
                // outside the set.
                Type type = Type.GetType(typeName + ", " + assemblyName);
                if (type == null || !IsStored(type))
                    throw new SerializationException("A stored file may not hold " + typeName);
                return type;
            }

            private static bool IsStored(Type type)
            {
                // An array is allowed when its element type is. For example, double[][] reduces to
                // double, which is primitive.
                if (type.IsArray)
                    return IsStored(type.GetElementType());
                if (type.IsGenericType)
                    return StoredGenerics.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsStored);
                // Any type defined in the same assembly as ObjectSerialize is accepted.
                return type.Assembly == typeof(ObjectSerialize).Assembly || type.IsPrimitive || StoredTypes.Contains(type);
            }
        }

        /// <summary>
        /// Returns input as a single gzip member. The GZipStream is disposed before ToArray so that
        /// its final block and footer reach the buffer. ToArray still works after the MemoryStream
        /// is closed with it.
        /// </summary>
        public static byte[] Compress(byte[] input)
        {
            byte[] compressedBytes;

            using (var compressedStream = new MemoryStream())
            {
                using (var compressorStream = new GZipStream(compressedStream, CompressionMode.Compress))
                {
                    compressorStream.Write(input, 0, input.Length);
                }

                compressedBytes = compressedStream.ToArray();
            }

            return compressedBytes;
        }

        /// <summary>
        /// Inflates the whole gzip input in memory. Input that is not gzip throws
        /// InvalidDataException.
        /// </summary>
        public static byte[] Decompress(byte[] input)
        {
            byte[] decompressedBytes;

            using (MemoryStream outStream = new MemoryStream())
            {
                using (var compressedStream = new MemoryStream(input))
                {
                    using (GZipStream tinyStream = new GZipStream(compressedStream,
                                                                    CompressionMode.Decompress))
                    {
                        tinyStream.CopyTo(outStream);
                    }
                }

                decompressedBytes = outStream.ToArray();
            }

            return decompressedBytes;
        }
    }



    /// <summary>
    /// A single reading: a timestamp with two double values. The ZeroFormatter attributes fix the
    /// field order, and ZeroFormatter requires the properties to be virtual. The sensor files,
    /// however, store tuples built from these values, not CPairVal itself.
    /// </summary>
    [Serializable]
    [ZeroFormattable]
    public class CPairVal
    {
        [Index(0)]
        public virtual DateTime dt { get; set; }
        [Index(1)]
        public virtual double Val { get; set; }
        [Index(2)]
        public virtual double ValTemp { get; set; }

        public CPairVal(DateTime l_dt, double l_Val, double l_ValTemp)
        {
            dt = l_dt;
            Val = l_Val;
            ValTemp = l_ValTemp;
        }
    }
}
