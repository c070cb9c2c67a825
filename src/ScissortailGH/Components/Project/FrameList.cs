/*
 * Drop-down value list of the library's named frames, sorted by frame number, each item labelled
 * with name and number and carrying the quoted name as its value. Refresh rebuilds the items from
 * ScissortailProject.Instance.Library and re-selects entries whose values are still present. It
 * runs once at construction and again from the added Refresh context-menu item, whose handler
 * records an undo step, rebuilds, then expires the solution so downstream components recompute.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Scissortail.Model.Projects;

namespace ScissortailGH.Components.Project
{
    public class FrameList : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("d56ad543-91f9-4fb8-8a1e-81f257b3e49b");

        public override string Name => "Frames";
        public override string NickName => "Frames";
        public override string Description => "Global Frames";
        public override string Category => "Scissortail";
        public override string SubCategory => "Project";
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        public FrameList()
        {
            this.ListMode = GH_ValueListMode.DropDown;
            Refresh();
        }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);

            GH_Component.Menu_AppendSeparator(menu);

            GH_Component.Menu_AppendItem(menu, "Refresh", MenuHandler);
        }

        /// <summary>
        /// Senders that are not menu items are ignored; the item's text, Refresh, names the undo
        /// record, which is taken before the list changes.
        /// </summary>
        protected void MenuHandler(object sender, EventArgs e)
        {
            var toolStripMenuItem = sender as ToolStripMenuItem;
            if (toolStripMenuItem is null)
            {
                return;
            }

            this.RecordUndoEvent(toolStripMenuItem.Text);

            Refresh();
            this.ExpireSolution(true);
        }

        protected void Refresh()
        {
            var originalSelections = SelectedItems.Select(i => i.Value.ToString());

            this.ListItems.Clear();

            foreach (var key in ScissortailProject.Instance.Library.Frames.Keys.OrderBy(f => ScissortailProject.Instance.Library.GetFrame(f)).ToList())
            {
                var name = key + $" ({ScissortailProject.Instance.Library.GetFrame(key)})";
                // A frame named Intro at 10 shows as "Intro (10)" with value "\"Intro\"", so
                // downstream the name arrives as text for GH_Frame to look up.
                ListItems.Add(new GH_ValueListItem(name, $"\"{key}\""));
            }

            var itemValues = ListItems.Select(i => i.Value.ToString()).ToList();

            foreach (var name in originalSelections)
            {
                int index = itemValues.IndexOf(name);

                if (index >= 0)
                {
                    ListItems[index].Selected = true;
                }
            }
        }
    }
}
