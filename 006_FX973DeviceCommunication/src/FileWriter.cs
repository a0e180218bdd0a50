/*
 * Appends the text to the file in UTF-8, creating its folder first; a path without a folder part
 * returns without writing anything, and any failure is passed on to the caller.
 */
using System;
using System.IO;
using System.Text;

namespace FX973_DeviceCommunication
{
    public static class FileWriter
    {
        public static void WriteLine(string filePath, string data)
        {
            try
            {
                var dir = Path.GetDirectoryName(filePath);
                if (dir == null || dir == String.Empty)
                {
                    return;
                }

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // No line break is added, so the data must carry its own.
                File.AppendAllText(filePath, data, Encoding.GetEncoding("UTF-8"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
