// Stand-in for Grasshopper (the host can't be had here): the document, which holds the objects,
// solves them in order and previews them through a display conduit of its own.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Display;

namespace Grasshopper.Kernel
{
    public class GH_Document : IDisposable
    {
        private readonly List<IGH_DocumentObject> m_objects = new List<IGH_DocumentObject>();
        private readonly GH_DocumentPreviewConduit m_conduit;

        public GH_Document()
        {
            m_conduit = new GH_DocumentPreviewConduit(this);
            m_conduit.Enabled = true;
        }

        public IList<IGH_DocumentObject> Objects => m_objects;

        internal bool IsSolving { get; private set; }

        /// <summary>
        /// Places the object at the end of the document; with update a new solution runs.
        /// </summary>
        public bool AddObject(IGH_DocumentObject obj, bool update)
        {
            m_objects.Add(obj);
            ((GH_DocumentObject)obj).m_document = this;
            if (update)
            {
                NewSolution(false);
            }
            return true;
        }

        /// <summary>
        /// Takes the object out of the document and calls its RemovedFromDocument. With update a
        /// new solution runs.
        /// </summary>
        public bool RemoveObject(IGH_DocumentObject obj, bool update)
        {
            m_objects.Remove(obj);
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
        /// (once) and is solved again; the others keep their data. Views are not redrawn.
        /// </summary>
        public void NewSolution(bool expireAllObjects)
        {
            foreach (GH_DocumentObject obj in m_objects)
            {
                obj.m_expired |= expireAllObjects;
            }
            IsSolving = true;
            var visited = new HashSet<GH_DocumentObject>();
            var solved = new HashSet<GH_DocumentObject>();
            foreach (GH_DocumentObject obj in m_objects)
            {
                SolveObject(obj, visited, solved);
            }
            IsSolving = false;
        }

        private void SolveObject(GH_DocumentObject obj, HashSet<GH_DocumentObject> visited, HashSet<GH_DocumentObject> solved)
        {
            if (!visited.Add(obj))
            {
                return;
            }

            bool upstreamSolved = false;
            foreach (GH_DocumentObject source in obj.InputSources())
            {
                var upstream = source.TopLevelObject;
                SolveObject(upstream, visited, solved);
                upstreamSolved |= solved.Contains(upstream);
            }

            if (!obj.m_expired && !upstreamSolved)
            {
                return;
            }
            obj.RaiseSolutionExpiredOnce();
            obj.ClearExpiry();
            obj.Solve();
            solved.Add(obj);
        }

        /// <summary>
        /// Draws every previewable output of the components.
        /// </summary>
        internal void DrawPreview(DisplayPipeline display, RhinoViewport viewport)
        {
            var args = new GH_PreviewArgs(display, viewport);
            foreach (var component in m_objects.OfType<GH_Component>())
            {
                foreach (var param in component.Params.Output)
                {
                    if (param is IGH_PreviewObject preview)
                    {
                        preview.DrawViewportWires(args);
                        preview.DrawViewportMeshes(args);
                    }
                }
            }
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
                m_document.DrawPreview(e.Display, e.Viewport);
            }
        }
    }
}
