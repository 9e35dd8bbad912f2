/*
 * Reads a raster's size, extent, cell size, no-data value and coordinate system through GDAL, and
 * keeps them so the caller can query them or check whether another raster lines up with this one.
 * The constructors that take a path and setPath all run init. init opens the file read-only,
 * copies the values into fields, disposes the dataset and sets valid. If Open returns null, valid
 * becomes false; path and filename are still updated, but the other fields keep their previous
 * values. The extent getters round on every read, so changing Precision later changes what they
 * return.
 */
using System;

namespace GCDArc
{
    public class DEMInfoClass
    {
        private string path;
        private string filename;
        /// <summary>
        /// Map coordinates are stored unrounded, and rounding happens only in the getters.
        /// </summary>
        private double top;
        private double left;
        private double bottom;
        private double right;
        private double cellWidth;
        /// <summary>
        /// Kept with GDAL's sign, which is normally negative for a north-up raster.
        /// </summary>
        private double cellHeight;
        private double noData;
        private int rows;
        private int columns;
        /// <summary>
        /// Number of decimal places used by Top, Left, Bottom and Right.
        /// </summary>
        private int precision;
        private bool hasNoData;
        private OSGeo.OSR.SpatialReference spatialReference;
        private string projection;
        private string datum;
        private bool valid;

        private void init(string path)
        {
            this.path = path;
            this.filename = System.IO.Path.GetFileName(path);
            // Read-only access is enough because the dataset is only inspected and then disposed.
            OSGeo.GDAL.Dataset dataset = OSGeo.GDAL.Gdal.Open(path, OSGeo.GDAL.Access.GA_ReadOnly);

            if(dataset == null)
            {
                valid = false;
                return;
            }

            rows = dataset.RasterYSize;
            columns = dataset.RasterXSize;

            double[] gt = new double[6];
            // The geotransform gives origin x in gt[0], pixel width in gt[1], origin y in gt[3]
            // and pixel height in gt[5]; the rotation terms gt[2] and gt[4] are not used.
            dataset.GetGeoTransform(gt);

            top = gt[3];
            left = gt[0];
            // With top 1000, gt[5] = -2 and 100 rows, bottom = 1000 + (-2 × 100) = 800.
            bottom = gt[3] + (gt[5] * dataset.RasterYSize);
            // With left 500, gt[1] = 2 and 50 columns, right = 500 + 2 × 50 = 600.
            right = gt[0] + (gt[1] * dataset.RasterXSize);
            cellWidth = gt[1];
            cellHeight = gt[5];

            int hasNoDataInt = 0;
            // Only band 1 is read, so a no-data value on any other band is not seen.
            dataset.GetRasterBand(1).GetNoDataValue(out noData, out hasNoDataInt);

            if(hasNoDataInt == 1) //GetNoDataVale is weird in this wrapper...
            {
                hasNoData = true;
            }
            else
            {
                hasNoData = false;
            }

            // Built from the WKT text that GetProjectionRef returns.
            spatialReference = new OSGeo.OSR.SpatialReference(dataset.GetProjectionRef());

            // A raster with no PROJCS node, such as one in plain geographic coordinates, gets
            // "Unknown" here.
            if(spatialReference.GetAttrValue("PROJCS", 0) != null)
            {
                projection = spatialReference.GetAttrValue("PROJCS", 0);
            }
            else
            {
                projection = "Unknown";
            }

            if(spatialReference.GetAttrValue("GEOGCS", 0) != null)
            {
                datum = spatialReference.GetAttrValue("GEOGCS", 0);
            }
            else
            {
                datum = "Unknown";
            }

            dataset.Dispose();
            valid = true;
        }

        private void init(string path, int precision)
        {
            this.precision = precision;
            init(path);
        }

        /// <summary>
        /// With no path given, the object starts invalid with 3 decimal places.
        /// </summary>
        public DEMInfoClass()
        {
            precision = 3;
            valid = false;
        }
        public DEMInfoClass(string path)
        {
            init(path, 3);
        }
        /// <summary>
        /// Sets only precision; setPath must be called before the raster values mean anything.
        /// </summary>
        public DEMInfoClass(int precision)
        {
            this.precision = precision;
        }
        public DEMInfoClass(string path, int precision)
        {
            init(path, precision);
        }

        /// <summary>
        /// The other raster is read with this instance's precision. Only the top-left corner is
        /// compared, because rows, columns and cell sizes fix the rest of the extent. Cell sizes must
        /// match exactly.
        /// </summary>
        public bool compare(string path)
        {
            // compareDEM.Valid is tested first, so for an unreadable file the && chain stops
            // before the null spatialReference is touched. Because Top and Left are rounded,
            // 100.0004 and 100.0001 at precision 3 both become 100.0 and count as equal.
            DEMInfoClass compareDEM = new DEMInfoClass(path, this.precision);
            if (compareDEM.Valid && compareDEM.Rows == this.rows && compareDEM.Columns == this.columns &&
                compareDEM.CellWidth == this.cellWidth && compareDEM.CellHeight == this.cellHeight &&
                compareDEM.Top == this.Top && compareDEM.Left == this.Left &&
                compareDEM.spatialReference.IsSame(this.spatialReference) == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps the current precision; it does not reset it to 3.
        /// </summary>
        public void setPath(string path)
        {
            init(path);
        }

        #region Getters/Setters

        public double Bottom
        {
            get
            {
                // At precision 3, 4321.98765 is returned as 4321.988.
                return Math.Round(bottom, Precision);
            }
        }

        public double CellHeight
        {
            get
            {
                return cellHeight;
            }
        }

        public double CellWidth
        {
            get
            {
                return cellWidth;
            }
        }

        public int Columns
        {
            get
            {
                return columns;
            }
        }

        public string Datum
        {
            get
            {
                return datum;
            }
        }

        public string Filename
        {
            get
            {
                return filename;
            }
        }

        public bool HasNoData
        {
            get
            {
                return hasNoData;
            }
        }

        public double Left
        {
            get
            {
                return Math.Round(left, Precision);
            }
        }

        public double NoData
        {
            get
            {
                return noData;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }
        }

        public int Precision
        {
            get
            {
                return precision;
            }
            set
            {
                precision = value;
            }
        }

        /// <summary>
        /// Returns the projection name string, not the OSR object.
        /// </summary>
        public string SpatialReference
        {
            get
            {
                return projection;
            }
        }

        public double Right
        {
            get
            {
                return Math.Round(right, Precision);
            }
        }

        public int Rows
        {
            get
            {
                return rows;
            }
        }

        public double Top
        {
            get
            {
                return Math.Round(top, Precision);
            }
        }

        public bool Valid
        {
            get
            {
                return valid;
            }
            set
            {
                valid = value;
            }
        }

        #endregion
    }
}
