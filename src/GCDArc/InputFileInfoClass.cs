/*
 * Pairs an input's ID with its full path and caches the file name part of the path. ToString joins
 * the ID and file name, so that text appears wherever the object is shown as a string.
 */
namespace GCDArc
{
    public class InputFileInfoClass
    {
        private string id;
        private string path;
        private string filename;

        public InputFileInfoClass(string id, string path)
        {
            this.id = id;
            this.path = path;
            this.filename = System.IO.Path.GetFileName(path);
        }

        public override string ToString()
        {
            // With id "DEM1" and path C:\data\b.tif, this gives "DEM1: b.tif".
            return string.Format("{0}: {1}", id, filename);
        }

        #region Getters/Setters

        public string Filename
        {
            get
            {
                return filename;
            }
        }

        public string ID
        {
            get
            {
                return id;
            }
        }

        public string Path
        {
            get
            {
                return path;
            }
        }

        #endregion
    }
}
