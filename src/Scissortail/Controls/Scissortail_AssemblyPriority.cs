using Scissortail.Model.Projects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace Scissortail.Controls
{
  public class Scissortail_AssemblyPriority : GH_AssemblyPriority
  {
    private ToolStripMenuItem toggleAnimationMode_ToolStripMenuItem;

    public override GH_LoadingInstruction PriorityLoad()
    {
      // Add some component aliases to overwrite no longer traditional componentry
      Instances.ComponentServer.AddAlias("col", new Guid("03ad926b-5642-402e-88b2-14f752595928"));

      // Register a menu to open up for our STUDIO app
      Instances.CanvasCreated += RegisterNewMenuItems;
      return GH_LoadingInstruction.Proceed;
    }



    /// <summary>
    /// Register a new menu
    /// </summary>
    /// <param name="canvas"></param>
    void RegisterNewMenuItems(GH_Canvas canvas)
    {
      // Unsubscribe
      Instances.CanvasCreated -= RegisterNewMenuItems;

      // Add the menu once the document editor exists
      if (Instances.DocumentEditor is GH_DocumentEditor docEditor)
      {
        SetupScissortailMenu(docEditor);
      }
    }



    void SetupScissortailMenu(GH_DocumentEditor docEditor)
    {
      ToolStripMenuItem STUDIOToolStripMenuItem = new ToolStripMenuItem();

      // Add to GH Menu
      docEditor.MainMenuStrip.SuspendLayout();
      // Layout is suspended while the item is added and filled, and then performed once
      // afterwards.
      docEditor.MainMenuStrip.Items.AddRange(new ToolStripItem[] { STUDIOToolStripMenuItem });

      // Studio
      STUDIOToolStripMenuItem.DropDownItems.AddRange(StudioMenuItems.ToArray());
      STUDIOToolStripMenuItem.Name = "ScissortailToolStripMenuItem";
      STUDIOToolStripMenuItem.Size = new Size(125, 29);
      STUDIOToolStripMenuItem.Text = "Scissortail";
      docEditor.MainMenuStrip.ResumeLayout(false);
      docEditor.MainMenuStrip.PerformLayout();

      // Setup right click menu item
      GH_DocumentEditor.AggregateShortcutMenuItems += GH_DocumentEditor_AggregateShortcutMenuItems;
    }



    private void GH_DocumentEditor_AggregateShortcutMenuItems(object sender, GH_MenuShortcutEventArgs e)
    {
      // An item belongs to one menu, so every right-click menu gets its own item with the same
      // text and toggle, and the main menu keeps its item.
      e.AppendItem(new ToolStripMenuItem(toggleAnimationMode_ToolStripMenuItem.Text, null, toggleAnimationMode_ToolStripMenuItem_Click));
    }



    /// <summary>
    /// Creates the menu items available to this plugin, defined in code
    /// </summary>
    List<ToolStripMenuItem> StudioMenuItems
    {
      get
      {
        var items = new List<ToolStripMenuItem>();

        // Toggle Animation Mode
        toggleAnimationMode_ToolStripMenuItem = new ToolStripMenuItem();
        toggleAnimationMode_ToolStripMenuItem.Name = "toggleAnimationMode_ToolStripMenuItem";
        toggleAnimationMode_ToolStripMenuItem.Size = new Size(265, 30);
        toggleAnimationMode_ToolStripMenuItem.Text = "Sign In";
        toggleAnimationMode_ToolStripMenuItem.Click += toggleAnimationMode_ToolStripMenuItem_Click;
        items.Add(toggleAnimationMode_ToolStripMenuItem);

        return items;
      }
    }

    /// <summary>
    /// This flips the project-wide animation mode. The menu item's own text stays the same.
    /// </summary>
    private void toggleAnimationMode_ToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ScissortailProject.Instance.AnimationModeEnable = !ScissortailProject.Instance.AnimationModeEnable;
    }
  }
}
