// Stand-in for Grasshopper (the host can't be had here): parameters, which hold persistent data
// set by hand, wires to source parameters, and the volatile data of the last solution.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess
    {
        item,
        list
    }

    public enum GH_GetterResult
    {
        cancel
    }

    public interface IGH_Param : IGH_DocumentObject
    {
        GH_ParamAccess Access { get; set; }

        bool Optional { get; set; }

        /// <summary>
        /// Wires the output of source into this parameter.
        /// </summary>
        void AddSource(IGH_Param source);

        IList<object> PersistentData { get; }

        void SetPersistentData(params object[] values);

        IList<object> VolatileData { get; }
    }

    /// <summary>
    /// What a component needs from its parameters while solving.
    /// </summary>
    internal interface IGH_ParamData
    {
        GH_Component Owner { set; }

        void CollectData();

        void ClearData();

        void AddData(object item);
    }

    public abstract class GH_Param<T> : GH_DocumentObject, IGH_Param, IGH_ParamData where T : IGH_Goo
    {
        private readonly List<IGH_Param> m_sources = new List<IGH_Param>();
        private readonly List<object> m_persistent = new List<object>();
        private readonly List<object> m_volatile = new List<object>();
        private GH_Component m_owner;

        protected GH_Param(string name, string nickname, string description, string category, string subCategory, GH_ParamAccess access)
            : base(name, nickname, description, category, subCategory)
        {
            Access = access;
        }

        public GH_ParamAccess Access { get; set; }

        public bool Optional { get; set; }

        public IList<object> PersistentData => m_persistent;

        public IList<object> VolatileData => m_volatile;

        /// <summary>
        /// Adds a wire from source. The owning object is marked expired, so the next solution
        /// recomputes it.
        /// </summary>
        public void AddSource(IGH_Param source)
        {
            if (!m_sources.Contains(source))
            {
                m_sources.Add(source);
                TopLevelObject.m_expired = true;
            }
        }

        /// <summary>
        /// Replaces the persistent data; each argument is one item. The owning object is marked
        /// expired, so the next solution recomputes it.
        /// </summary>
        public void SetPersistentData(params object[] values)
        {
            m_persistent.Clear();
            m_persistent.AddRange(values);
            TopLevelObject.m_expired = true;
        }

        internal override GH_DocumentObject TopLevelObject => m_owner != null ? (GH_DocumentObject)m_owner : this;

        internal override IEnumerable<IGH_Param> InputSources()
        {
            return m_sources;
        }

        internal override void Solve()
        {
            CollectData();
        }

        /// <summary>
        /// Fills the volatile data from the sources, in source order, or from the persistent data
        /// when there are no sources.
        /// </summary>
        internal virtual void CollectData()
        {
            m_volatile.Clear();
            if (m_sources.Count > 0)
            {
                foreach (var source in m_sources)
                {
                    m_volatile.AddRange(source.VolatileData);
                }
            }
            else
            {
                m_volatile.AddRange(m_persistent);
            }
        }

        internal void ReplaceVolatileData(IEnumerable<object> items)
        {
            m_volatile.Clear();
            m_volatile.AddRange(items);
        }

        GH_Component IGH_ParamData.Owner
        {
            set { m_owner = value; }
        }

        void IGH_ParamData.CollectData()
        {
            CollectData();
        }

        void IGH_ParamData.ClearData()
        {
            m_volatile.Clear();
        }

        void IGH_ParamData.AddData(object item)
        {
            m_volatile.Add(item);
        }

        /// <summary>
        /// The box around the clipping boxes of every previewable item of the volatile data.
        /// </summary>
        protected Rhino.Geometry.BoundingBox Preview_ComputeClippingBox()
        {
            var boxes = m_volatile.OfType<IGH_PreviewData>().Select(data => data.ClippingBox);
            return new Rhino.Geometry.BoundingBox(boxes.SelectMany(box => new[] { box.Min, box.Max }));
        }

        /// <summary>
        /// Hands every previewable item of the volatile data to its DrawViewportWires.
        /// </summary>
        protected void Preview_DrawWires(IGH_PreviewArgs args)
        {
            foreach (var item in m_volatile)
            {
                if (item is IGH_PreviewData data)
                {
                    data.DrawViewportWires(new GH_PreviewWireArgs(args.Viewport, args.Display));
                }
            }
        }

        /// <summary>
        /// Hands every previewable item of the volatile data to its DrawViewportMeshes.
        /// </summary>
        protected void Preview_DrawMeshes(IGH_PreviewArgs args)
        {
            foreach (var item in m_volatile)
            {
                if (item is IGH_PreviewData data)
                {
                    data.DrawViewportMeshes(new GH_PreviewMeshArgs(args.Viewport, args.Display));
                }
            }
        }
    }

    /// <summary>
    /// A parameter whose persistent data can be set from its menu and is kept with the document.
    /// </summary>
    public abstract class GH_PersistentParam<T> : GH_Param<T> where T : class, IGH_Goo
    {
        protected GH_PersistentParam(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory, GH_ParamAccess.item)
        {
        }

        /// <summary>
        /// Asks the user for several values. There is no canvas to prompt from here, so the
        /// default is a cancel.
        /// </summary>
        protected virtual GH_GetterResult Prompt_Plural(ref List<T> values)
        {
            return GH_GetterResult.cancel;
        }

        /// <summary>
        /// Asks the user for one value. There is no canvas to prompt from here, so the default is
        /// a cancel.
        /// </summary>
        protected virtual GH_GetterResult Prompt_Singular(ref T value)
        {
            return GH_GetterResult.cancel;
        }

        protected virtual void Menu_AppendPromptOne(ToolStripDropDown menu)
        {
        }

        protected virtual void Menu_AppendPromptMore(ToolStripDropDown menu)
        {
        }

        protected virtual void Menu_AppendManageCollection(ToolStripDropDown menu)
        {
        }

        /// <summary>
        /// Writes the persistent data into a "PersistentData" chunk: one "Item" chunk per value,
        /// written by the value itself.
        /// </summary>
        public virtual bool Write(GH_IWriter writer)
        {
            var data = writer.CreateChunk("PersistentData", 0);
            for (int i = 0; i < PersistentData.Count; i++)
            {
                if (!((T)PersistentData[i]).Write(data.CreateChunk("Item", i)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads back what Write stored, replacing the persistent data.
        /// </summary>
        public virtual bool Read(GH_IReader reader)
        {
            var items = new List<object>();
            var data = reader.FindChunk("PersistentData", 0);
            GH_IReader chunk;
            for (int i = 0; (chunk = data.FindChunk("Item", i)) != null; i++)
            {
                var goo = (T)Activator.CreateInstance(typeof(T));
                if (!goo.Read(chunk))
                {
                    return false;
                }
                items.Add(goo);
            }
            SetPersistentData(items.ToArray());
            return true;
        }
    }

    /// <summary>
    /// The parameter behind the component managers' Add...Parameter methods; it holds raw values.
    /// </summary>
    internal sealed class GH_BuiltInParam : GH_Param<IGH_Goo>
    {
        // The component's parameter manager gives the names and the access.
        internal GH_BuiltInParam()
            : base(null, null, null, "Params", "Primitive", GH_ParamAccess.item)
        {
        }

        public override Guid ComponentGuid => Guid.Empty;
    }
}
