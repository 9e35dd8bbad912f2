// Stand-in for GDAL's C# bindings (OSGeo.GDAL, OSGeo.OSR), not the bindings themselves: the members
// that GCDArc calls, doing the work through Debian's libgdal by P/Invoke of GDAL's C API.
using System;
using System.Runtime.InteropServices;

namespace OSGeo.GDAL
{
    /// <summary>
    /// Only read access is defined here; GDAL's bindings also have GA_Update.
    /// </summary>
    public enum Access
    {
        GA_ReadOnly = 0
    }

    public enum CPLErr
    {
        CE_None = 0,
        CE_Debug = 1,
        CE_Warning = 2,
        CE_Failure = 3,
        CE_Fatal = 4
    }

    internal static class Native
    {
        internal const string Lib = "gdal";

        [DllImport(Lib)] internal static extern void GDALAllRegister();
        [DllImport(Lib)] internal static extern IntPtr GDALOpen(string path, int access);
        [DllImport(Lib)] internal static extern void GDALClose(IntPtr dataset);
        [DllImport(Lib)] internal static extern int GDALGetRasterXSize(IntPtr dataset);
        [DllImport(Lib)] internal static extern int GDALGetRasterYSize(IntPtr dataset);
        [DllImport(Lib)] internal static extern int GDALGetGeoTransform(IntPtr dataset, [Out] double[] transform);
        [DllImport(Lib)] internal static extern IntPtr GDALGetProjectionRef(IntPtr dataset);
        [DllImport(Lib)] internal static extern IntPtr GDALGetRasterBand(IntPtr dataset, int band);
        [DllImport(Lib)] internal static extern double GDALGetRasterNoDataValue(IntPtr band, out int hasNoData);
        [DllImport(Lib)] internal static extern int GDALRasterIO(IntPtr band, int rwFlag, int xOff, int yOff, int xSize, int ySize,
            [Out] float[] buffer, int bufXSize, int bufYSize, int bufType, int pixelSpace, int lineSpace);
        [DllImport(Lib)] internal static extern IntPtr OSRNewSpatialReference(string wkt);
        [DllImport(Lib)] internal static extern void OSRDestroySpatialReference(IntPtr srs);
        [DllImport(Lib)] internal static extern IntPtr OSRGetAttrValue(IntPtr srs, string name, int child);
        [DllImport(Lib)] internal static extern int OSRIsSame(IntPtr srs, IntPtr other);
    }

    public static class Gdal
    {
        public static void AllRegister()
        {
            Native.GDALAllRegister();
        }

        /// <summary>
        /// Null when the file can't be opened.
        /// </summary>
        public static Dataset Open(string path, Access access)
        {
            IntPtr handle = Native.GDALOpen(path, (int)access);
            return handle == IntPtr.Zero ? null : new Dataset(handle);
        }
    }

    public class Dataset : IDisposable
    {
        private IntPtr handle;

        internal Dataset(IntPtr handle)
        {
            this.handle = handle;
        }

        ~Dataset()
        {
            Dispose();
        }

        public int RasterXSize { get { return Native.GDALGetRasterXSize(handle); } }
        public int RasterYSize { get { return Native.GDALGetRasterYSize(handle); } }

        public void GetGeoTransform(double[] argout)
        {
            Native.GDALGetGeoTransform(handle, argout);
        }

        public string GetProjectionRef()
        {
            return Marshal.PtrToStringAnsi(Native.GDALGetProjectionRef(handle));
        }

        public Band GetRasterBand(int nBand)
        {
            IntPtr band = Native.GDALGetRasterBand(handle, nBand);
            return band == IntPtr.Zero ? null : new Band(band, this);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Native.GDALClose(handle);
                handle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }
    }

    public class Band
    {
        private readonly IntPtr handle;
        // Keeps the dataset, and so the band, open while the band is used.
        private readonly Dataset dataset;

        internal Band(IntPtr handle, Dataset dataset)
        {
            this.handle = handle;
            this.dataset = dataset;
        }

        public void GetNoDataValue(out double val, out int hasval)
        {
            val = Native.GDALGetRasterNoDataValue(handle, out hasval);
        }

        public CPLErr ReadRaster(int xOff, int yOff, int xSize, int ySize, float[] buffer, int buf_xSize, int buf_ySize, int pixelSpace, int lineSpace)
        {
            const int GF_Read = 0, GDT_Float32 = 6;
            return (CPLErr)Native.GDALRasterIO(handle, GF_Read, xOff, yOff, xSize, ySize, buffer, buf_xSize, buf_ySize, GDT_Float32, pixelSpace, lineSpace);
        }
    }
}

namespace OSGeo.OSR
{
    using Native = OSGeo.GDAL.Native;

    public class SpatialReference : IDisposable
    {
        private IntPtr handle;

        public SpatialReference(string wkt)
        {
            handle = Native.OSRNewSpatialReference(wkt);
        }

        ~SpatialReference()
        {
            Dispose();
        }

        /// <summary>
        /// Null when the node is missing.
        /// </summary>
        public string GetAttrValue(string name, int child)
        {
            return Marshal.PtrToStringAnsi(Native.OSRGetAttrValue(handle, name, child));
        }

        public int IsSame(SpatialReference rhs)
        {
            return Native.OSRIsSame(handle, rhs.handle);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                Native.OSRDestroySpatialReference(handle);
                handle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }
    }
}
