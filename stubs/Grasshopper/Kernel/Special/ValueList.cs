// Stand-in for Grasshopper (the host can't be had here): the value list, a parameter placed in the
// document that outputs the values of the items selected in it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Special
{
    public enum GH_ValueListMode
    {
        CheckList,
        DropDown,
        Sequence,
        Cycle
    }

    public class GH_ValueListItem
    {
        public GH_ValueListItem(string name, string expression)
        {
            Name = name;
            Expression = expression;
        }

        public string Name { get; set; }

        public string Expression { get; set; }

        public bool Selected { get; set; }

        /// <summary>
        /// The evaluated expression: a quoted expression is text, anything else is read as a
        /// number; null when it is neither.
        /// </summary>
        public IGH_Goo Value
        {
            get
            {
                var text = (Expression ?? string.Empty).Trim();
                if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
                {
                    return new GH_String(text.Substring(1, text.Length - 2));
                }
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                {
                    return new GH_Number(number);
                }
                return null;
            }
        }
    }

    public class GH_ValueList : GH_Param<IGH_Goo>
    {
        public GH_ValueList()
            : base("Value List", "List", "Provides a list of preset values to choose from", "Params", "Input", GH_ParamAccess.item)
        {
        }

        public override Guid ComponentGuid => new Guid("9d3c8a5e-4f0b-4e7b-a1c2-5b6d7e8f9a10");

        public GH_ValueListMode ListMode { get; set; } = GH_ValueListMode.CheckList;

        public List<GH_ValueListItem> ListItems { get; } = new List<GH_ValueListItem>();

        /// <summary>
        /// A new list of the selected items. In DropDown mode with nothing selected, the first
        /// item counts as selected.
        /// </summary>
        public List<GH_ValueListItem> SelectedItems
        {
            get
            {
                var selected = ListItems.Where(i => i.Selected).ToList();
                if (selected.Count == 0 && ListMode == GH_ValueListMode.DropDown && ListItems.Count > 0)
                {
                    selected.Add(ListItems[0]);
                }
                return selected;
            }
        }

        /// <summary>
        /// Selects the item at index and deselects all others; the list is marked expired. An
        /// index outside the list changes nothing.
        /// </summary>
        public void SelectItem(int index)
        {
            if (index < 0 || index >= ListItems.Count)
            {
                return;
            }
            for (int i = 0; i < ListItems.Count; i++)
            {
                ListItems[i].Selected = i == index;
            }
            m_expired = true;
        }

        /// <summary>
        /// The solution puts the selected items' values in the volatile data.
        /// </summary>
        internal override void CollectData()
        {
            ReplaceVolatileData(SelectedItems.Select(i => (object)i.Value));
        }

        /// <summary>
        /// Adds one checkable item per list mode; choosing one switches the mode and solves anew.
        /// </summary>
        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);
            foreach (GH_ValueListMode mode in Enum.GetValues(typeof(GH_ValueListMode)))
            {
                var chosen = mode;
                Menu_AppendItem(menu, chosen.ToString(), (sender, e) => SetListMode(chosen), true, ListMode == chosen);
            }
        }

        private void SetListMode(GH_ValueListMode mode)
        {
            if (ListMode == mode)
            {
                return;
            }
            RecordUndoEvent("List mode");
            ListMode = mode;
            ExpireSolution(true);
        }
    }
}
