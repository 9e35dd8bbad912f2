/*
 * Checks the raster classes and the fuzzy-logic member functions: DoD and budget CSV, three
 * threshold rules, priors, window percentages, errors naming files, and the FIS member-function
 * and operator math. Raster classes take an output path, a GDAL driver name ("AAIGrid" here), a
 * -9999 no-data value and input paths, and are disposed before their output is read back with
 * TestRasters.Read. AssertGrid compares shape, then each cell to four decimals, with NaN standing
 * for no data.
 */
using System;
using System.IO;
using Xunit;

public class LibgcdTests
{
    const double N = double.NaN;
    readonly string folder = TestRasters.Folder();

    /// <summary>
    /// Raster writes into this test's folder; Out only builds a path for an output.
    /// </summary>
    string Raster(string name, double[,] values, double cellSize = 1.0)
    {
        return TestRasters.Write(Path.Combine(folder, name), values, cellSize);
    }

    string Out(string name)
    {
        return Path.Combine(folder, name);
    }

    /// <summary>
    /// Shapes are compared first, so a size mismatch fails before any cell index goes out of range.
    /// </summary>
    static void AssertGrid(double[,] expected, double[,] actual)
    {
        Assert.Equal(expected.GetLength(0), actual.GetLength(0));
        Assert.Equal(expected.GetLength(1), actual.GetLength(1));
        for (int r = 0; r < expected.GetLength(0); r++)
            for (int c = 0; c < expected.GetLength(1); c++)
                if (double.IsNaN(expected[r, c]))
                    Assert.True(double.IsNaN(actual[r, c]), string.Format("cell {0},{1}: {2}", r, c, actual[r, c]));
                else
                    Assert.Equal(expected[r, c], actual[r, c], 4);
    }

    [Fact]
    public void DoDIsNewLessOldAndItsBudgetGoesToCsv()
    {
        // DoD = new - old per cell: 1.5 - 1 = 0.5, 1 - 2 = -1, 3 - 3 = 0, and no data where old is
        // no data.
        string oldDem = Raster("old.asc", new double[,] { { 1, 2 }, { 3, N } }, 2.0);
        string newDem = Raster("new.asc", new double[,] { { 1.5, 1 }, { 3, 4 } }, 2.0);
        using (DoDClass dod = new DoDClass(Out("dod.asc"), "AAIGrid", -9999, oldDem, newDem))
            AssertGrid(new double[,] { { 0.5, -1 }, { 0, N } }, TestRasters.Read(Out("dod.asc")));

        // Opening by path alone reads the written DoD; writeCSV is given null for its last three
        // arguments.
        using (DoDClass dod = new DoDClass(Out("dod.asc")))
            Assert.True(dod.writeCSV(Out("budget.csv"), null, null, null));
        string[] lines = File.ReadAllLines(Out("budget.csv"));
        Assert.Equal("Type,Cells,Area,Volume", lines[0]);
        // With 2-by-2 cells (area 4), -1 gives erosion volume 4 and 0.5 deposition volume 2, so
        // net is 2 - 4 = -2; the zero cell counts as neither.
        Assert.Equal("Erosion,1,4,4", lines[1]);
        Assert.Equal("Deposition,1,4,2", lines[2]);
        Assert.Equal("Net,,,-2", lines[3]);
        Assert.Equal(4, lines.Length);
    }

    [Fact]
    public void ThresholdsKeepOnlyChangeBeyondTheError()
    {
        // sigma = sqrt(0.3^2 + 0.4^2) = 0.5; at 95 % the limit is 1.96 * 0.5 = 0.98.
        string dod = Raster("dod.asc", new double[,] { { 0.5, -1 }, { 0.97, N } });
        // Against the 0.98 limit, 0.5 and 0.97 are dropped and -1 is kept.
        new CIThresholdUniformClass(Out("uniform.asc"), "AAIGrid", -9999, dod, 0.3f, 0.4f, 0.95f).Dispose();
        AssertGrid(new double[,] { { N, -1 }, { N, N } }, TestRasters.Read(Out("uniform.asc")));

        string oldError = Raster("olderr.asc", new double[,] { { 0.1, 0.6 }, { 0.3, 0.3 } });
        string newError = Raster("newerr.asc", new double[,] { { 0.1, 0.8 }, { 0.4, 0.4 } });
        // Per-cell sigma: sqrt(0.1^2 + 0.1^2) = 0.141 gives a limit of 0.277, so 0.5 stays;
        // sqrt(0.6^2 + 0.8^2) = 1 gives 1.96, so -1 goes; sqrt(0.3^2 + 0.4^2) = 0.5 gives 0.98, so
        // 0.97 goes.
        new CIThresholdVariableClass(Out("variable.asc"), "AAIGrid", -9999, dod, oldError, newError, 0.95f).Dispose();
        AssertGrid(new double[,] { { 0.5, N }, { N, N } }, TestRasters.Read(Out("variable.asc")));

        string prob = Raster("prob.asc", new double[,] { { 0.96, 0.5 }, { 0.95, 1 } });
        // Cells whose probability is 0.95 or more are kept (0.96 and exactly 0.95); 0.5 is
        // dropped, and the last cell has no DoD.
        new CIThresholdProbabilityClass(Out("prob_out.asc"), "AAIGrid", -9999, dod, prob, 0.95f).Dispose();
        AssertGrid(new double[,] { { 0.5, N }, { 0.97, N } }, TestRasters.Read(Out("prob_out.asc")));
    }

    [Fact]
    public void PriorsAreTheProbabilityThatTheChangeIsReal()
    {
        // erf(|dod| / (sqrt(2) * 0.5)): 0.5 -> 0.6827, -1 -> 0.9545.
        string dod = Raster("dod.asc", new double[,] { { 0.5, -1 }, { 0, N } });
        new PriorUniformClass(Out("uniform.asc"), "AAIGrid", -9999, dod, 0.3f, 0.4f).Dispose();
        // A zero change has probability 0.
        AssertGrid(new double[,] { { 0.6827, 0.9545 }, { 0, N } }, TestRasters.Read(Out("uniform.asc")));

        string oldError = Raster("olderr.asc", new double[,] { { 0.3, 0.6 }, { 1, 1 } });
        string newError = Raster("newerr.asc", new double[,] { { 0.4, 0.8 }, { 1, 1 } });
        // Both nonzero cells give 0.6827: 0.5 / sigma 0.5 and 1 / sigma 1 are both one sigma.
        new PriorVariableClass(Out("variable.asc"), "AAIGrid", -9999, dod, oldError, newError).Dispose();
        AssertGrid(new double[,] { { 0.6827, 0.6827 }, { 0, N } }, TestRasters.Read(Out("variable.asc")));
    }

    [Fact]
    public void WindowGivesThePercentOfErosionAndDepositionAround()
    {
        string dod = Raster("dod.asc", new double[,] { { -1, 1, 0 }, { 1, N, -1 }, { 1, 1, 1 } });
        // Each cell's 3-by-3 window, clipped at the edges and including the cell itself, counts
        // the valid cells. For the top middle cell the window holds -1, 1, 0, 1, no data and -1:
        // five valid, two negative (40 %) and two positive (40 %), with the zero counted only in
        // the total. A no-data centre gives no data.
        new GCDWindowClass(Out("ero.asc"), Out("dep.asc"), "AAIGrid", -9999, dod, 3, 3).Dispose();
        AssertGrid(new double[,] { { 100.0 / 3, 40, 100.0 / 3 }, { 20, N, 20 }, { 0, 20, 100.0 / 3 } }, TestRasters.Read(Out("ero.asc")));
        AssertGrid(new double[,] { { 200.0 / 3, 40, 100.0 / 3 }, { 80, N, 60 }, { 100, 80, 200.0 / 3 } }, TestRasters.Read(Out("dep.asc")));
    }

    [Fact]
    public void RasterErrorsNameTheFiles()
    {
        string dem = Raster("dem.asc", new double[,] { { 1, 2 } });
        string missing = Out("missing.asc");
        // A missing input fails with its path in the message.
        ApplicationException e = Assert.Throws<ApplicationException>(() => new DoDClass(Out("dod.asc"), "AAIGrid", -9999, missing, dem));
        Assert.Contains(missing, e.Message);

        string other = Raster("other.asc", new double[,] { { 1 }, { 2 } });
        // A 1-by-2 and a 2-by-1 grid don't match, and the message names both files.
        e = Assert.Throws<ApplicationException>(() => new DoDClass(Out("dod.asc"), "AAIGrid", -9999, dem, other));
        Assert.Contains(dem, e.Message);
        Assert.Contains(other, e.Message);

        // Null FIS arguments raise ArgumentNullException rather than an ApplicationException.
        Assert.Throws<ArgumentNullException>(() => new FISClass(Out("fis.asc"), "AAIGrid", -9999, dem, null, null));
    }

    [Fact]
    public void MemberFunctionFuzzifiesAndSaysWhyItIsInvalid()
    {
        // The side rises from 0 to 1 over 0..1 and falls to 0 over 1..3, so 0.5 gives 0.5 and 2.5
        // gives (3 - 2.5) / 2 = 0.25; points outside 0..3 give 0.
        FISMemberFunction triangle = new FISMemberFunction(0, 1, 3, 1);
        Assert.Equal(0.5, triangle.fuzzify(0.5), 6);
        Assert.Equal(0.25, triangle.fuzzify(2.5), 6);
        Assert.Equal(0, triangle.fuzzify(-1));
        Assert.Equal(0, triangle.fuzzify(3.5));
        Assert.Equal(2, triangle.getX(1, 2, 0.5), 6);
        Assert.True(triangle.valid());

        // Out-of-order x values, a default-constructed function and a height of 1.5 are all
        // invalid.
        FISMemberFunction unordered = new FISMemberFunction(2, 1, 3, 1);
        Assert.False(unordered.valid());
        Assert.Contains("order", unordered.getMsg());
        Assert.False(new FISMemberFunction().valid());
        Assert.False(new FISMemberFunction(0, 1, 2, 1.5).valid());
    }

    [Fact]
    public void ImplicationCutsOrScales()
    {
        FISMemberFunction triangle = new FISMemberFunction(0, 1, 2, 1);
        FISMemberFunction cut = new FISMemberFunction();
        // Min implication cuts the triangle at 0.5 into a flat top from x = 0.5 to 1.5, the
        // smallest and largest maxima; 0.25 lies under the cut and keeps its height.
        FISMemberFunction.FISImpMin(triangle, cut, 0.5, 1);
        Assert.Equal(0.5, cut.fuzzify(1), 6);
        Assert.Equal(0.25, cut.fuzzify(0.25), 6);
        Assert.Equal(0.5, FISMemberFunction.FISDefuzzSmallMax(cut), 6);
        Assert.Equal(1.5, FISMemberFunction.FISDefuzzLargeMax(cut), 6);

        FISMemberFunction scaled = new FISMemberFunction();
        // Product implication scales the shape: peak 1 becomes 0.25 and 0.5 at x = 0.5 becomes
        // 0.125.
        FISMemberFunction.FISImpProduct(triangle, scaled, 0.5, 0.5);
        Assert.Equal(0.25, scaled.fuzzify(1), 6);
        Assert.Equal(0.125, scaled.fuzzify(0.5), 6);
    }

    [Fact]
    public void AggregationCombinesAtBreakpointsAndCrossings()
    {
        FISMemberFunction max = new FISMemberFunction(1, 2, 3, 1);
        // The result goes into the second function. The triangles cross at x = 1.5 with height
        // 0.5; max keeps 1 at x = 1, and the symmetric shape has its centroid at 1.5.
        FISMemberFunction.FISAggMax(new FISMemberFunction(0, 1, 2, 1), max);
        Assert.Equal(0.5, max.fuzzify(1.5), 6);
        Assert.Equal(1, max.fuzzify(1), 6);
        Assert.Equal(1.5, FISMemberFunction.FISDefuzzCentroid(max), 6);

        FISMemberFunction probor = new FISMemberFunction(1, 2, 3, 1);
        // Probabilistic or at the crossing: 0.5 + 0.5 - 0.25 = 0.75.
        FISMemberFunction.FISAggProbor(new FISMemberFunction(0, 1, 2, 1), probor);
        Assert.Equal(0.75, probor.fuzzify(1.5), 6);

        FISMemberFunction sum = new FISMemberFunction(1, 2, 3, 1);
        FISMemberFunction.FISAggSum(new FISMemberFunction(0, 1, 2, 1), sum);
        // Sum at the crossing is 0.5 + 0.5 = 1, and beyond both shapes it is 0.
        Assert.Equal(1, sum.fuzzify(1.5), 6);
        Assert.Equal(0, sum.fuzzify(3.5), 6);
    }

    [Fact]
    public void Defuzzification()
    {
        FISMemberFunction triangle = new FISMemberFunction(0, 1, 3, 1);
        // The triangle's centroid is (0 + 1 + 3) / 3. Its area is 1.5, and the right part from x
        // to 3 has area (3 - x)^2 / 4; setting that to 0.75 gives x = 3 - sqrt(3).
        Assert.Equal(4.0 / 3, FISMemberFunction.FISDefuzzCentroid(triangle), 6);
        Assert.Equal(3 - Math.Sqrt(3), FISMemberFunction.FISDefuzzBisect(triangle), 6);

        FISMemberFunction trapezoid = new FISMemberFunction(0, 1, 2, 4, 1);
        // The flat top runs from 1 to 2, so the smallest, largest and middle maxima are 1, 2 and
        // 1.5.
        Assert.Equal(1, FISMemberFunction.FISDefuzzSmallMax(trapezoid), 6);
        Assert.Equal(2, FISMemberFunction.FISDefuzzLargeMax(trapezoid), 6);
        Assert.Equal(1.5, FISMemberFunction.FISDefuzzMidMax(trapezoid), 6);
    }

    [Fact]
    public void OperatorsAndIntersection()
    {
        Assert.Equal(0.7, libgcd.FISOpMax(0.2, 0.7), 6);
        Assert.Equal(0.2, libgcd.FISOpMin(0.2, 0.7), 6);
        // Probabilistic or: 0.2 + 0.7 - 0.2 * 0.7 = 0.76.
        Assert.Equal(0.76, libgcd.FISOpProbor(0.2, 0.7), 6);
        Assert.Equal(0.14, libgcd.FISOpProduct(0.2, 0.7), 6);

        // The diagonals cross at (1, 1); the second pair are parallel lines of slope 1; in the
        // third, the lines meet at x = 1.5, beyond both segments. null is passed for the point
        // outputs.
        Assert.True(libgcd.FISIntersectLines(0, 0, 2, 2, 0, 2, 2, 0, null, null));
        Assert.False(libgcd.FISIntersectLines(0, 0, 2, 2, 0, 1, 2, 3, null, null));
        Assert.False(libgcd.FISIntersectLines(0, 0, 1, 1, 3, 0, 2, 1, null, null));
    }
}
