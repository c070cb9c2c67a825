// Stand-in for Grasshopper (the host can't be had here): the editor window, its canvas and its
// right-click menu.
using System;
using System.Windows.Forms;
using Grasshopper.GUI.Canvas;

namespace Grasshopper.GUI.Canvas
{
    /// <summary>
    /// The control on which the document is drawn.
    /// </summary>
    public class GH_Canvas : Control
    {
        public GH_Canvas()
        {
            Dock = DockStyle.Fill;
        }
    }
}

namespace Grasshopper.GUI
{
    public class GH_MenuShortcutEventArgs : EventArgs
    {
        public GH_MenuShortcutEventArgs(ToolStripDropDown menu)
        {
            Menu = menu;
        }

        public ToolStripDropDown Menu { get; }

        public void AppendItem(ToolStripItem item)
        {
            Menu.Items.Add(item);
        }
    }

    /// <summary>
    /// The editor window: a main menu strip above the canvas.
    /// </summary>
    public class GH_DocumentEditor : Form
    {
        /// <summary>
        /// Raised each time the canvas right-click menu is built, so plug-ins can add items.
        /// </summary>
        public static event EventHandler<GH_MenuShortcutEventArgs> AggregateShortcutMenuItems;

        public GH_DocumentEditor()
        {
            Text = "Grasshopper";
            Canvas = new GH_Canvas();
            Controls.Add(Canvas);
            MainMenuStrip = new MenuStrip();
            Controls.Add(MainMenuStrip);
        }

        public GH_Canvas Canvas { get; }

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
