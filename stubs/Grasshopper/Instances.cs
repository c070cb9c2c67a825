// Stand-in for Grasshopper (the host can't be had here): the host's shared objects, including the
// call the host makes to open the editor.
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace Grasshopper
{
    public delegate void GH_CanvasCreatedEventHandler(GH_Canvas canvas);

    /// <summary>
    /// The host's shared objects.
    /// </summary>
    public static class Instances
    {
        public static GH_ComponentServer ComponentServer { get; } = new GH_ComponentServer();

        public static GH_DocumentEditor DocumentEditor { get; private set; }

        public static event GH_CanvasCreatedEventHandler CanvasCreated;

        /// <summary>
        /// What the host does when the editor is first opened: creates it (without showing it),
        /// makes it the DocumentEditor and raises CanvasCreated with a new canvas.
        /// </summary>
        public static GH_DocumentEditor OpenEditor()
        {
            DocumentEditor = new GH_DocumentEditor();
            CanvasCreated?.Invoke(new GH_Canvas());
            return DocumentEditor;
        }
    }
}
