/*
 * Provides an abstract base for viewport-driven components, and one component built on it that
 * converts a world point to viewport client coordinates. The base creates and enables a
 * ComponentUpdateWithCameraConduit for itself on construction. It lets the user switch the conduit
 * on and off through a checked "Live Update" menu item, and disables and drops it when the
 * component leaves the document.
 */
using Grasshopper.Kernel;
using Rhino;
using Rhino.Display;
using Scissortail.Components.Annotations;
using STUDIO.GH.Components;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Scissortail.Components.Viewport
{
    public abstract class GH_ViewportComponent : STUDIOLicensedComponent
    {
        private ComponentUpdateWithCameraConduit m_conduit;
        /// <summary>
        /// Mirrors the menu item's check state and is copied to the conduit's Enabled each time the
        /// handler runs.
        /// </summary>
        bool LiveUpdate = true;
        public GH_ViewportComponent(string name, string nickname, string description, string category, string subcategory) : base(name, nickname, description, category, subcategory)
        {
            m_conduit = new ComponentUpdateWithCameraConduit(this);
            m_conduit.Enabled = true;
        }
        public override void RemovedFromDocument(GH_Document document)
        {
            base.RemovedFromDocument(document);
            m_conduit.Enabled = false;
            m_conduit = null;
        }

        protected void LiveUpdateHandler(object sender, EventArgs e)
        {
            // The flag is toggled only when the clicked item's text is exactly "Live Update", but
            // the conduit's Enabled is re-synced with the flag on every call.
            if ((sender as ToolStripMenuItem).Text == "Live Update")
            {
                LiveUpdate = !LiveUpdate;
            }
            m_conduit.Enabled = LiveUpdate;
        }
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);
            GH_DocumentObject.Menu_AppendItem(menu, "Live Update", LiveUpdateHandler, true, LiveUpdate);
        }
    }

    public class PointWorldToScreen_Component : GH_ViewportComponent
    {
        public PointWorldToScreen_Component() : base("World To Viewport Point", "3dTo2d", "Convert a point in world coordinates to viewport coordinates", "Scissortail", "Viewport")
        { }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("World Point", "P", "Point in 3D world coordinates", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddPointParameter("Viewport Point", "P", "Point in 2D viewport coordinates", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Rhino.Geometry.Point3d worldPoint = Rhino.Geometry.Point3d.Unset;
            if (!DA.GetData(0, ref worldPoint))
            {
                return;
            }

            // Uses the active viewport of the active view of the active Rhino document at solve
            // time, so the result follows whichever view is active; WorldToClient gives a 2D point
            // in that viewport's client area.
            Rhino.Geometry.Point2d viewportPoint = Rhino.RhinoDoc.ActiveDoc.Views.ActiveView.ActiveViewport.WorldToClient(worldPoint);
            DA.SetData(0, viewportPoint);
        }
        protected override Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("75307518-1344-4AC6-BA02-6F818B80AEA2");
    }
}
