// Stand-in for Grasshopper (the host can't be had here): the base of everything placed in a
// document, with its description, expiry and context-menu helpers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Grasshopper.Kernel
{
    public enum GH_Exposure
    {
        primary,
        secondary
    }

    public class GH_SolutionExpiredEventArgs : EventArgs
    {
    }

    public delegate void GH_SolutionExpiredEventHandler(IGH_DocumentObject sender, GH_SolutionExpiredEventArgs e);

    public interface IGH_DocumentObject
    {
        string Name { get; set; }

        string NickName { get; set; }

        string Description { get; set; }

        event GH_SolutionExpiredEventHandler SolutionExpired;

        void ExpireSolution(bool recompute);

        void RemovedFromDocument(GH_Document document);
    }

    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        // Solution state, kept on top-level objects (a component, or a parameter placed on its
        // own). A new object is expired until it has been solved once.
        internal GH_Document m_document;
        internal bool m_expired = true;
        private bool m_expiredRaised;

        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
        }

        public virtual string Name { get; set; }

        public virtual string NickName { get; set; }

        public virtual string Description { get; set; }

        public virtual string Category { get; }

        public virtual string SubCategory { get; }

        public abstract Guid ComponentGuid { get; }

        public virtual GH_Exposure Exposure => GH_Exposure.primary;

        protected virtual Bitmap Icon => null;

        public event GH_SolutionExpiredEventHandler SolutionExpired;

        /// <summary>
        /// The object whose solution this one is part of: itself, or the component owning a
        /// parameter.
        /// </summary>
        internal virtual GH_DocumentObject TopLevelObject => this;

        internal GH_Document Document => TopLevelObject.m_document;

        /// <summary>
        /// Marks the object expired. In a document and outside a solution it raises
        /// SolutionExpired and, with recompute, the document solves anew; during a solution the
        /// running solution raises the event and solves it.
        /// </summary>
        public void ExpireSolution(bool recompute)
        {
            TopLevelObject.m_expired = true;
            var document = Document;
            if (document != null && !document.IsSolving)
            {
                RaiseSolutionExpiredOnce();
                if (recompute)
                {
                    document.NewSolution(false);
                }
            }
        }

        /// <summary>
        /// Raises SolutionExpired unless it was already raised since the last time this object
        /// was solved.
        /// </summary>
        internal void RaiseSolutionExpiredOnce()
        {
            if (!m_expiredRaised)
            {
                m_expiredRaised = true;
                SolutionExpired?.Invoke(this, new GH_SolutionExpiredEventArgs());
            }
        }

        /// <summary>
        /// Called by the document right before the object is solved.
        /// </summary>
        internal void ClearExpiry()
        {
            m_expired = false;
            m_expiredRaised = false;
        }

        /// <summary>
        /// Recomputes the object's volatile data; called by the document's solution.
        /// </summary>
        internal abstract void Solve();

        /// <summary>
        /// The parameters whose data this object reads during its solution.
        /// </summary>
        internal abstract IEnumerable<IGH_Param> InputSources();

        // The stand-in keeps no undo history.
        public void RecordUndoEvent(string name)
        {
        }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
        }

        public virtual void RemovedFromDocument(GH_Document document)
        {
        }

        public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click)
        {
            return Menu_AppendItem(menu, text, click, true, false);
        }

        public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click, bool enabled, bool @checked)
        {
            var item = new ToolStripMenuItem(text);
            item.Click += click;
            item.Enabled = enabled;
            item.Checked = @checked;
            menu.Items.Add(item);
            return item;
        }

        public static ToolStripSeparator Menu_AppendSeparator(ToolStripDropDown menu)
        {
            var separator = new ToolStripSeparator();
            menu.Items.Add(separator);
            return separator;
        }
    }
}
