// Stand-in for Grasshopper (the host can't be had here): the editor window, its canvas and its
// right-click menu.
using System;
using System.Windows.Forms;

namespace Grasshopper.GUI.Canvas
{
    /// <summary>
    /// The control on which the document is drawn.
    /// </summary>
    public class GH_Canvas : Control
    {
    }
}

namespace Grasshopper.GUI
{
    public class GH_MenuShortcutEventArgs : EventArgs
    {
        private readonly ToolStripDropDown m_menu;

        public GH_MenuShortcutEventArgs(ToolStripDropDown menu)
        {
            m_menu = menu;
        }

        public void AppendItem(ToolStripItem item)
        {
            m_menu.Items.Add(item);
        }
    }

    /// <summary>
    /// The editor window, with its main menu strip.
    /// </summary>
    public class GH_DocumentEditor : Form
    {
        /// <summary>
        /// Raised each time the canvas right-click menu is built, so plug-ins can add items.
        /// </summary>
        public static event EventHandler<GH_MenuShortcutEventArgs> AggregateShortcutMenuItems;

        public GH_DocumentEditor()
        {
            MainMenuStrip = new MenuStrip();
        }

        /// <summary>
        /// Builds the canvas right-click menu, letting AggregateShortcutMenuItems handlers add to it.
        /// </summary>
        public ContextMenuStrip BuildShortcutMenu()
        {
            var menu = new ContextMenuStrip();
            AggregateShortcutMenuItems?.Invoke(this, new GH_MenuShortcutEventArgs(menu));
            return menu;
        }
    }
}
