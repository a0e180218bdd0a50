/*
 * Appends CSV rows to a file in UTF-8. Every field is quoted and embedded quotes are doubled. One
 * overload joins many rows and writes them in a single append; the other writes one row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FR850_DeviceCommunication
{
    public static class CsvWriter
    {
        public static void WriteLine(string filePath, IEnumerable<IEnumerable<string>> values)
        {
            var lines = new List<string>();

            foreach(var line in values)
            {
                lines.Add(string.Join(",", line.Select(ToCsvValue).ToArray()));
            }

            File.AppendAllLines(filePath, lines, Encoding.GetEncoding("UTF-8"));
        }

        public static void WriteLine(string filePath, IEnumerable<string> values)
        {
            var line = string.Join(",", values.Select(ToCsvValue).ToArray());
            File.AppendAllLines(filePath, new[] { line }, Encoding.GetEncoding("UTF-8"));
        }

        public static string ToCsvValue(string value)
        {
            if (string.IsNullOrEmpty(value))
                value = "";

            // Null and empty both become two quote characters, and the value a"b is written as
            // "a""b".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
