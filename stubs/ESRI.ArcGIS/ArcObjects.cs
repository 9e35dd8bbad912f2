// Stand-in for ArcObjects (ArcMap's object model), not ArcObjects itself: only the types and members
// that GCDArc and the ArcMap stand-in use, doing just what those callers need.
using System.Collections.Generic;
using Microsoft.Win32;

namespace ESRI.ArcGIS.esriSystem
{
    public interface UID
    {
        object Value { get; set; }
    }

    public class UIDClass : UID
    {
        /// <summary>
        /// Value gives back whatever was set, so a ProgId stays a ProgId. ArcObjects' UIDClass
        /// turns a ProgId into its CLSID and fails on an unknown one.
        /// </summary>
        public object Value { get; set; }
    }

    public interface IExtension
    {
        string Name { get; }
        void Startup(ref object initializationData);
        void Shutdown();
    }
}

namespace ESRI.ArcGIS.SystemUI
{
    public enum esriCmdBarType
    {
        esriCmdBarTypeToolbar,
        esriCmdBarTypeMenu,
        esriCmdBarTypeShortcutMenu
    }

    public interface ICompletionNotify
    {
    }

    public interface ICommandSubType
    {
        int GetCount();
        void SetSubType(int SubType);
    }

    public interface IToolControl
    {
        int hWnd { get; }
        bool OnDrop(esriCmdBarType barType);
        void OnFocus(ICompletionNotify complete);
    }
}

namespace ESRI.ArcGIS.Carto
{
    public interface ILayer
    {
        string Name { get; set; }
    }

    public interface IRasterLayer : ILayer
    {
        void CreateFromFilePath(string path);
    }

    public class RasterLayerClass : IRasterLayer
    {
        public string Name { get; set; }

        /// <summary>
        /// Only names the layer after the file and opens nothing, so a missing or unreadable raster
        /// raises no error here. ArcObjects' raster layer loads the dataset and fails on such a
        /// file.
        /// </summary>
        public void CreateFromFilePath(string path)
        {
            Name = System.IO.Path.GetFileName(path);
        }
    }

    public interface IMap
    {
        int LayerCount { get; }
        ILayer get_Layer(int index);
        void AddLayer(ILayer layer);
    }
}

namespace ESRI.ArcGIS.Framework
{
    public interface IDocument
    {
    }

    public interface IApplication
    {
        IDocument Document { get; }
        esriSystem.IExtension FindExtensionByCLSID(esriSystem.UID extensionCLSID);
    }
}

namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxApplication
    {
    }

    public interface IMxDocument : Framework.IDocument
    {
        Carto.IMap FocusMap { get; }
    }
}

namespace ESRI.ArcGIS.ADF.CATIDs
{
    // Component categories: registering writes the category under the class's key.
    public static class CategoryRegistry
    {
        /// <summary>
        /// Writes the category's name as the key, where ArcObjects' CATIDs classes write the
        /// category's CLSID.
        /// </summary>
        public static void Register(string regKey, string category)
        {
            Registry.SetValue(regKey + @"\Implemented Categories\" + category, "", "");
        }

        public static void Unregister(string regKey, string category)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(regKey.Substring(regKey.IndexOf('\\') + 1) + @"\Implemented Categories", true))
                if (key != null)
                    key.DeleteSubKeyTree(category, false);
        }
    }

    public static class MxCommands
    {
        public static void Register(string regKey) { CategoryRegistry.Register(regKey, "MxCommands"); }
        public static void Unregister(string regKey) { CategoryRegistry.Unregister(regKey, "MxCommands"); }
    }

    public static class MxCommandBars
    {
        public static void Register(string regKey) { CategoryRegistry.Register(regKey, "MxCommandBars"); }
        public static void Unregister(string regKey) { CategoryRegistry.Unregister(regKey, "MxCommandBars"); }
    }

    public static class MxExtensionJIT
    {
        public static void Register(string regKey) { CategoryRegistry.Register(regKey, "MxExtensionJIT"); }
        public static void Unregister(string regKey) { CategoryRegistry.Unregister(regKey, "MxExtensionJIT"); }
    }
}

namespace ESRI.ArcGIS.ADF.BaseClasses
{
    public abstract class BaseCommand
    {
        protected string m_category;
        protected string m_caption;
        protected string m_message;
        protected string m_toolTip;
        protected string m_name;
        protected System.Drawing.Bitmap m_bitmap;
        protected bool m_enabled = true;

        public virtual string Caption { get { return m_caption; } }
        public virtual string Tooltip { get { return m_toolTip; } }
        public virtual System.Drawing.Bitmap Bitmap { get { return m_bitmap; } }
        public virtual bool Enabled { get { return m_enabled; } }

        public abstract void OnCreate(object hook);

        public virtual void OnClick()
        {
        }
    }

    // An item of a menu or toolbar: a command, menu or control by ProgId, with its subtype (0 for none).
    public class CommandBarItem
    {
        public string ProgId;
        public int SubType;
        public bool BeginGroup;
    }

    public abstract class BaseCommandBar
    {
        private readonly List<CommandBarItem> items = new List<CommandBarItem>();
        private bool beginGroup;

        public IList<CommandBarItem> Items { get { return items; } }
        public abstract string Caption { get; }
        public abstract string Name { get; }

        public void AddItem(string progId, int subType = 0)
        {
            items.Add(new CommandBarItem { ProgId = progId, SubType = subType, BeginGroup = beginGroup });
            beginGroup = false;
        }

        public void BeginGroup()
        {
            beginGroup = true;
        }
    }

    public abstract class BaseMenu : BaseCommandBar
    {
    }

    public abstract class BaseToolbar : BaseCommandBar
    {
    }
}
