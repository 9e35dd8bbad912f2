// Stand-in for ArcMap's application object, not ArcMap itself: it makes the add-in's classes by
// ProgId (there is no COM), starts an extension the first time it is asked for (JIT) and holds a
// document whose map lists its layers.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Framework;

namespace ArcMap
{
    public class Map : IMap
    {
        private readonly List<ILayer> layers = new List<ILayer>();

        public event Action<ILayer> LayerAdded;

        public int LayerCount { get { return layers.Count; } }

        public ILayer get_Layer(int index)
        {
            return layers[index];
        }

        public void AddLayer(ILayer layer)
        {
            layers.Add(layer);
            if (LayerAdded != null)
                LayerAdded(layer);
        }
    }

    public class MxDocument : IMxDocument
    {
        private readonly Map map = new Map();

        public IMap FocusMap { get { return map; } }
    }

    public class ArcMapApplication : IApplication, IMxApplication
    {
        private readonly MxDocument document = new MxDocument();
        private readonly Dictionary<string, IExtension> extensions = new Dictionary<string, IExtension>();

        public IDocument Document { get { return document; } }

        public IExtension FindExtensionByCLSID(UID extensionCLSID)
        {
            string progId = extensionCLSID.Value.ToString();
            IExtension extension;
            if (!extensions.TryGetValue(progId, out extension))
            {
                extension = (IExtension)Create(progId);
                extensions[progId] = extension;
                object initializationData = this;
                extension.Startup(ref initializationData);
            }
            return extension;
        }

        /// <summary>
        /// Makes the add-in's class whose ProgId attribute is progId.
        /// </summary>
        public static object Create(string progId)
        {
            foreach (Type type in Assembly.Load("GCDArc").GetTypes())
            {
                ProgIdAttribute attribute = (ProgIdAttribute)Attribute.GetCustomAttribute(type, typeof(ProgIdAttribute));
                if (attribute != null && attribute.Value == progId)
                    return Activator.CreateInstance(type);
            }
            throw new ArgumentException("No class has the ProgId " + progId);
        }

        public void Shutdown()
        {
            foreach (IExtension extension in extensions.Values)
                extension.Shutdown();
        }
    }
}
