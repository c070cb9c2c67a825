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
        hidden,
        primary,
        secondary,
        tertiary,
        quarternary,
        quinary,
        senary,
        septenary,
        obscure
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

        string Category { get; set; }

        string SubCategory { get; set; }

        Guid ComponentGuid { get; }

        GH_Exposure Exposure { get; }

        event GH_SolutionExpiredEventHandler SolutionExpired;

        void ExpireSolution(bool recompute);

        void RemovedFromDocument(GH_Document document);
    }

    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        private string m_name;
        private string m_nickName;
        private string m_description;
        private string m_category;
        private string m_subCategory;

        // Solution state, kept on top-level objects (a component, or a parameter placed on its
        // own). A new object is expired until it has been solved once.
        internal GH_Document m_document;
        internal bool m_expired = true;
        private bool m_expiredRaised;

        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            m_name = name;
            m_nickName = nickname;
            m_description = description;
            m_category = category;
            m_subCategory = subCategory;
        }

        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public virtual string NickName
        {
            get { return m_nickName; }
            set { m_nickName = value; }
        }

        public virtual string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public virtual string Category
        {
            get { return m_category; }
            set { m_category = value; }
        }

        public virtual string SubCategory
        {
            get { return m_subCategory; }
            set { m_subCategory = value; }
        }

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
        /// Marks the object expired and raises SolutionExpired. With recompute and outside a
        /// solution, the document then solves anew; during a solution the object is only marked,
        /// and the running (or next) solution raises the event and solves it.
        /// </summary>
        public void ExpireSolution(bool recompute)
        {
            var document = Document;
            if (document == null)
            {
                TopLevelObject.m_expired = true;
                OnSolutionExpired();
                return;
            }
            TopLevelObject.m_expired = true;
            if (document.IsSolving)
            {
                return;
            }
            RaiseSolutionExpiredOnce();
            if (recompute)
            {
                document.NewSolution(false);
            }
        }

        /// <summary>
        /// Raises SolutionExpired unless it was already raised since the last time this object
        /// was solved.
        /// </summary>
        internal void RaiseSolutionExpiredOnce()
        {
            if (m_expiredRaised)
            {
                return;
            }
            m_expiredRaised = true;
            OnSolutionExpired();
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
        internal virtual void Solve()
        {
        }

        /// <summary>
        /// The parameters whose data this object reads during its solution.
        /// </summary>
        internal virtual IEnumerable<IGH_Param> InputSources()
        {
            return new IGH_Param[0];
        }

        private void OnSolutionExpired()
        {
            SolutionExpired?.Invoke(this, new GH_SolutionExpiredEventArgs());
        }

        /// <summary>
        /// Records the name of an undoable change in the document's undo list.
        /// </summary>
        public void RecordUndoEvent(string name)
        {
            Document?.RecordUndoEvent(name);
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
            if (click != null)
            {
                item.Click += click;
            }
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
