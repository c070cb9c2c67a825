/*
 * Drop-down value list of the library's named sequences, ordered by each sequence's start frame
 * and labelled by name, with the quoted name as each item's value. Refresh reads
 * ScissortailProject.Instance.Library at construction and whenever the added Refresh menu item
 * runs. That handler records an undo step named after the item, rebuilds the list, and expires the
 * solution so downstream components recompute.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using Scissortail.Model.Projects;

namespace ScissortailGH.Components.Project
{
    public class SequenceList : GH_ValueList
    {
        public override Guid ComponentGuid => new Guid("7259f755-a8d8-43a7-a55d-7890d0419da2");

        public override string Name => "Sequences";
        public override string NickName => "Sequences";
        public override string Description => "Global Sequences";
        public override string Category => "Scissortail";
        public override string SubCategory => "Project";
        public override GH_Exposure Exposure => GH_Exposure.secondary;

        public SequenceList()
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

            // ToList fixes the ordered keys before items are added; keys whose sequences share a
            // start frame keep dictionary order, because OrderBy is stable.
            foreach (var key in ScissortailProject.Instance.Library.Sequences.Keys.OrderBy(f => ScissortailProject.Instance.Library.GetSequence(f).StartFrame).ToList())
            {
                ListItems.Add(new GH_ValueListItem(key, $"\"{key}\""));
            }

            // Earlier selections are matched by value, the quoted name, so an entry no longer in
            // the library simply drops out of the selection.
            var itemValues = ListItems.Select(i => i.Value.ToString()).ToList();

            foreach (var name in originalSelections)
            {
                int index = itemValues.IndexOf(name);

                if (index >= 0)
                {
                    SelectItem(index);
                }
            }
        }
    }
}
