// Stand-in for Grasshopper (the host can't be had here): the value list, a parameter placed in the
// document that outputs the values of the items selected in it.
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Special
{
    public enum GH_ValueListMode
    {
        CheckList,
        DropDown
    }

    public class GH_ValueListItem
    {
        public GH_ValueListItem(string name, string expression)
        {
            Name = name;
            Expression = expression;
        }

        public string Name { get; }

        public string Expression { get; }

        public bool Selected { get; set; }

        /// <summary>
        /// The evaluated expression; the callers give quoted text, whose value is that text.
        /// </summary>
        /// <summary>
        /// A quoted expression is text, anything else a number.
        /// </summary>
        public IGH_Goo Value => Expression.StartsWith("\"")
            ? (IGH_Goo)new GH_String(Expression.Trim('"'))
            : new GH_Number(double.Parse(Expression, System.Globalization.CultureInfo.InvariantCulture));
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
        /// Selects the item at index and deselects all others; the list is marked expired.
        /// </summary>
        public void SelectItem(int index)
        {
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
    }
}
