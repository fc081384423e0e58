// Stand-in for the ZeroFormatter library, which no package registry here serves. It holds the
// attributes the program marks its classes with and a serializer for the one shape the program
// stores: Dictionary<int, Tuple<long, double, double>> (a sensor's readings).
using System;
using System.Collections.Generic;
using System.IO;

namespace ZeroFormatter
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class ZeroFormattableAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IndexAttribute : Attribute
    {
        public IndexAttribute(int index)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreFormatAttribute : Attribute
    {
    }

    /// <summary>
    /// Little-endian layout: the entry count (int32), then per entry the key (int32) and the
    /// three tuple items (int64, double, double).
    /// </summary>
    public static class ZeroFormatterSerializer
    {
        public static byte[] Serialize<T>(T obj)
        {
            var dict = AsReadings(obj);
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms))
            {
                w.Write(dict.Count);
                foreach (var pair in dict)
                {
                    w.Write(pair.Key);
                    w.Write(pair.Value.Item1);
                    w.Write(pair.Value.Item2);
                    w.Write(pair.Value.Item3);
                }
                w.Flush();
                return ms.ToArray();
            }
        }

        public static T Deserialize<T>(byte[] bytes)
        {
            var dict = new Dictionary<int, Tuple<long, double, double>>();
            using (var r = new BinaryReader(new MemoryStream(bytes)))
            {
                int count = r.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int key = r.ReadInt32();
                    dict[key] = Tuple.Create(r.ReadInt64(), r.ReadDouble(), r.ReadDouble());
                }
            }
            return (T)(object)dict;
        }

        private static Dictionary<int, Tuple<long, double, double>> AsReadings<T>(T obj)
        {
            if (obj is Dictionary<int, Tuple<long, double, double>> dict)
                return dict;
            throw new NotSupportedException("Only Dictionary<int, Tuple<long, double, double>> is supported, not " + typeof(T));
        }
    }
}
