/*
 * Writes items to a file as one CSV line each, and reads a file back by building a new T per line
 * and filling it from that line.
 */
using ZALROVO.Models;
using System;
using System.Collections.Generic;
using System.IO;
namespace ZALROVO.Misc
{
    public class CsvHandler
    {
        public static void writeCsv<T>(string path, IEnumerable<T> items) where T : ICsvSerializable
        {
             // FileMode.Create replaces any existing file rather than appending.
             using (StreamWriter writer = new StreamWriter(new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Write)))
            {
                foreach (T item in items)
                {
                    writer.WriteLine(item.ToCsvLine());
                }
            }
        }

        public static IEnumerable<T> readCsv<T>(string path) where T : ICsvSerializable
        {
            // Every line is read before returning, so the file is already closed when callers
            // enumerate.
            List<T> result = new List<T>();
            using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read)))
            {
                while (!reader.EndOfStream)
                {
                    // T needs a public parameterless constructor, or CreateInstance throws.
                    result.Add((T)Activator.CreateInstance<T>().FromCsvLine(reader.ReadLine()));
                }
            }
            return result;
        }
    }
}
