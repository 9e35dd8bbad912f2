/*
 * Command-line example of the library: builds the DoD of the DEMs named by the first two
 * arguments, writes its budget CSV, then thresholds the DoD at 95 % confidence from the two
 * uniform errors. Outputs go to the fifth argument's folder, or the current one. It prints the
 * three paths and the CSV text. Exit code 0 on success, 1 on too few arguments or on an
 * ApplicationException.
 */
using System;
using System.Globalization;
using System.IO;

/// <summary>
/// libgcd's example: the DoD of two DEMs, the DoD thresholded at 95 % confidence from the DEMs'
/// uniform errors, and the DoD's budget as CSV.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length < 4)
        {
            Console.Error.WriteLine("usage: GCDExample.exe oldDEM newDEM oldError newError [outputFolder]");
            return 1;
        }
        // Invariant culture, so "0.1" parses the same way under every locale.
        float oldError = float.Parse(args[2], CultureInfo.InvariantCulture);
        float newError = float.Parse(args[3], CultureInfo.InvariantCulture);
        string folder = args.Length > 4 ? args[4] : ".";
        string dodFile = Path.Combine(folder, "dod.tif");
        string thresholdFile = Path.Combine(folder, "dod_thresholded.tif");
        string csvFile = Path.Combine(folder, "budget.csv");
        try
        {
            using (DoDClass dod = new DoDClass(dodFile, libgcd.GCD_DEFAULT_DRIVER, libgcd.GCD_NODATA, args[0], args[1]))
            {
                dod.writeCSV(csvFile);
            }
            // The object is built only for the file it writes, so it is disposed at once. It reads
            // dodFile, so it must come after the DoD block.
            new CIThresholdUniformClass(thresholdFile, libgcd.GCD_DEFAULT_DRIVER, libgcd.GCD_NODATA, dodFile, oldError, newError, 0.95f).Dispose();
        }
        catch (ApplicationException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
        Console.WriteLine("DoD:             " + dodFile);
        Console.WriteLine("Thresholded DoD: " + thresholdFile);
        Console.WriteLine("Budget:          " + csvFile);
        Console.Write(File.ReadAllText(csvFile));
        return 0;
    }
}
