// Stand-in for Grasshopper (the host can't be had here): the document, which holds the objects,
// solves them in order and previews them through a display conduit of its own.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.Display;

namespace Grasshopper.Kernel
{
    public class GH_Document : IDisposable
    {
        private static readonly Color PreviewColour = Color.FromArgb(150, 0, 0);
        private const int PreviewCurveThickness = 2;

        private readonly List<IGH_DocumentObject> m_objects = new List<IGH_DocumentObject>();
        private readonly List<string> m_undoEvents = new List<string>();
        private readonly GH_DocumentPreviewConduit m_conduit;

        public GH_Document()
        {
            m_conduit = new GH_DocumentPreviewConduit(this);
            m_conduit.Enabled = true;
        }

        public IList<IGH_DocumentObject> Objects => m_objects.AsReadOnly();

        /// <summary>
        /// The names given to RecordUndoEvent by the objects of this document, oldest first.
        /// </summary>
        public IList<string> UndoEvents => m_undoEvents.AsReadOnly();

        internal bool IsSolving { get; private set; }

        /// <summary>
        /// Places the object in the document (at index, or at the end when index is out of
        /// range). The object is expired; with update a new solution runs.
        /// </summary>
        public bool AddObject(IGH_DocumentObject obj, bool update, int index = -1)
        {
            var docObject = obj as GH_DocumentObject;
            if (docObject == null)
            {
                throw new ArgumentException("Only objects derived from GH_DocumentObject can be added to a document.", nameof(obj));
            }
            if (!ReferenceEquals(docObject.TopLevelObject, docObject))
            {
                throw new ArgumentException("A component's parameter cannot be placed in a document on its own.", nameof(obj));
            }
            if (docObject.m_document == this)
            {
                return false;
            }
            if (docObject.m_document != null)
            {
                throw new InvalidOperationException("The object already belongs to another document.");
            }

            if (index < 0 || index > m_objects.Count)
            {
                m_objects.Add(obj);
            }
            else
            {
                m_objects.Insert(index, obj);
            }
            docObject.m_document = this;
            docObject.m_expired = true;

            if (update)
            {
                NewSolution(false);
            }
            return true;
        }

        /// <summary>
        /// Takes the object out of the document, cutting the wires that lead out of it, and calls
        /// its RemovedFromDocument. With update a new solution runs.
        /// </summary>
        public bool RemoveObject(IGH_DocumentObject obj, bool update)
        {
            if (!m_objects.Remove(obj))
            {
                return false;
            }

            var removedParams = ParamsOf(obj).ToList();
            foreach (var other in m_objects)
            {
                foreach (var param in ParamsOf(other))
                {
                    foreach (var removed in removedParams)
                    {
                        param.RemoveSource(removed);
                    }
                }
            }

            obj.RemovedFromDocument(this);
            ((GH_DocumentObject)obj).m_document = null;

            if (update)
            {
                NewSolution(false);
            }
            return true;
        }

        /// <summary>
        /// Solves the document: in document order, with every object's upstream objects first,
        /// each object that is expired or downstream of a re-solved object raises SolutionExpired
        /// (once) and is solved again; the others keep their data. Views are not redrawn. A call
        /// made while a solution runs does nothing.
        /// </summary>
        public void NewSolution(bool expireAllObjects)
        {
            if (IsSolving)
            {
                return;
            }
            if (expireAllObjects)
            {
                foreach (GH_DocumentObject obj in m_objects)
                {
                    obj.m_expired = true;
                }
            }

            IsSolving = true;
            try
            {
                var visited = new HashSet<GH_DocumentObject>();
                var solved = new HashSet<GH_DocumentObject>();
                foreach (GH_DocumentObject obj in m_objects.ToList())
                {
                    SolveObject(obj, visited, solved);
                }
            }
            finally
            {
                IsSolving = false;
            }
        }

        private void SolveObject(GH_DocumentObject obj, HashSet<GH_DocumentObject> visited, HashSet<GH_DocumentObject> solved)
        {
            if (!visited.Add(obj))
            {
                return;
            }

            bool upstreamSolved = false;
            foreach (var source in obj.InputSources().ToList())
            {
                var upstream = source is GH_DocumentObject sourceObject ? sourceObject.TopLevelObject : null;
                if (upstream == null || upstream.m_document != this)
                {
                    continue;
                }
                SolveObject(upstream, visited, solved);
                upstreamSolved |= solved.Contains(upstream);
            }

            if (obj.m_document != this || (!obj.m_expired && !upstreamSolved))
            {
                return;
            }
            obj.RaiseSolutionExpiredOnce();
            obj.ClearExpiry();
            obj.Solve();
            solved.Add(obj);
        }

        internal void RecordUndoEvent(string name)
        {
            m_undoEvents.Add(name);
        }

        /// <summary>
        /// Draws every previewable output of the components, and every previewable parameter
        /// placed on its own, that is not hidden.
        /// </summary>
        internal void DrawPreview(DisplayPipeline display, RhinoViewport viewport)
        {
            var args = new GH_PreviewArgs(display, viewport, PreviewColour, PreviewCurveThickness);
            foreach (var obj in m_objects.ToList())
            {
                IEnumerable<IGH_Param> candidates = obj is GH_Component component ? component.Params.Output : ParamsOf(obj);
                foreach (var param in candidates)
                {
                    if (param is IGH_PreviewObject preview && !preview.Hidden && preview.IsPreviewCapable)
                    {
                        preview.DrawViewportWires(args);
                        preview.DrawViewportMeshes(args);
                    }
                }
            }
        }

        private static IEnumerable<IGH_Param> ParamsOf(IGH_DocumentObject obj)
        {
            if (obj is GH_Component component)
            {
                return component.Params.Input.Concat(component.Params.Output);
            }
            if (obj is IGH_Param param)
            {
                return new[] { param };
            }
            return Enumerable.Empty<IGH_Param>();
        }

        /// <summary>
        /// Switches the document's preview off.
        /// </summary>
        public void Dispose()
        {
            m_conduit.Enabled = false;
        }

        private sealed class GH_DocumentPreviewConduit : DisplayConduit
        {
            private readonly GH_Document m_document;

            internal GH_DocumentPreviewConduit(GH_Document document)
            {
                m_document = document;
            }

            protected override void DrawForeground(DrawEventArgs e)
            {
                base.DrawForeground(e);
                m_document.DrawPreview(e.Display, e.Viewport);
            }
        }
    }
}
