/*
 * Writes and reads back the small grid files that every test class builds its rasters from, each
 * inside its own temporary folder.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;

/// <summary>
/// Small ESRI ASCII grids for the tests: written from rows of values (NaN = no data, written as
/// -9999), read back with no data as NaN.
/// </summary>
public static class TestRasters
{
    public static string Folder()
    {
        // A new GUID per call keeps test classes, which xUnit may run at the same time, out of
        // each other's files.
        string folder = Path.Combine(Path.GetTempPath(), "gcdtests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string Write(string path, double[,] values, double cellSize = 1.0, double left = 0.0)
    {
        using (StreamWriter w = new StreamWriter(path))
        {
            // Rows come from dimension 0 and columns from dimension 1; yllcorner is always 0, so a
            // grid's top is rows * cellSize.
            w.WriteLine("ncols {0}\nnrows {1}", values.GetLength(1), values.GetLength(0));
            // Invariant culture keeps the decimal point a dot whatever the machine's locale.
            w.WriteLine(string.Format(CultureInfo.InvariantCulture, "xllcorner {0}\nyllcorner 0\ncellsize {1}\nNODATA_value -9999", left, cellSize));
            for (int r = 0; r < values.GetLength(0); r++)
                w.WriteLine(string.Join(" ", Enumerable.Range(0, values.GetLength(1)).Select(c =>
                    double.IsNaN(values[r, c]) ? "-9999" : values[r, c].ToString(CultureInfo.InvariantCulture))));
        }
        return path;
    }

    public static double[,] Read(string path)
    {
        // A null separator splits on any whitespace, so the header and the data rows become one
        // token stream.
        string[] tokens = File.ReadAllText(path).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        int cols = 0, rows = 0, i = 0;
        double noData = double.NaN;
        // Header pairs are read while the token starts with a letter; the first number ends the
        // header. With no NODATA_value, noData stays NaN, which never equals any value, so no cell
        // becomes NaN.
        while (char.IsLetter(tokens[i][0]))
        {
            string key = tokens[i].ToLowerInvariant();
            double value = double.Parse(tokens[i + 1], CultureInfo.InvariantCulture);
            if (key == "ncols") cols = (int)value;
            if (key == "nrows") rows = (int)value;
            if (key == "nodata_value") noData = value;
            i += 2;
        }
        double[,] result = new double[rows, cols];
        for (int r = 0; r < rows; r++)
            for (int c = 0; c < cols; c++)
            {
                double v = double.Parse(tokens[i++], CultureInfo.InvariantCulture);
                result[r, c] = v == noData ? double.NaN : v;
            }
        return result;
    }
}
