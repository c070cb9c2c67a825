/*
 * Builds and solves a small Scissortail definition outside the Grasshopper window, then reports
 * each component's output. It loads the plug-in, opens the editor and finds its menu. It then
 * places five components, each input being a constant or a wire to an earlier output. Components
 * are added without updating, so nothing runs until the single NewSolution call. After that it
 * prints the results and saves the active Rhino view to viewport.png.
 */
using Grasshopper;
using Grasshopper.Kernel;
using Rhino;
using Rhino.Geometry;
using Scissortail;
using Scissortail.Components.Annotations;
using Scissortail.Components.Sequences;
using Scissortail.Components.Viewport;
using Scissortail.Controls;
using Scissortail.Params;
using System;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Scissortail.Example
{
    /// <summary>
    /// Does Grasshopper's part: loads the plug-in, opens the editor, builds and solves one small
    /// document, and saves the redrawn active view as viewport.png.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var info = new ScissortailInfo();
            Console.WriteLine($"{info.Name}: {info.Description}");

            // The priority load runs before OpenEditor, which raises CanvasCreated only while
            // creating the editor; a handler attached afterwards would miss that event.
            new Scissortail_AssemblyPriority().PriorityLoad();
            var editor = Instances.OpenEditor();
            // Single throws unless exactly one top-level menu item has the text Scissortail.
            var menu = editor.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Scissortail");
            Console.WriteLine($"Menu {menu.Text}: {string.Join(", ", menu.DropDownItems.OfType<ToolStripItem>().Select(i => i.Text))}");

            var doc = new GH_Document();

            // A linear step from frame 0 to 20, evaluated at frame 5.
            var step = Place(doc, new CreateStep_Component(), 0, 20, 0.0, 2.0, null, null, 0);
            var evaluate = Place(doc, new EvaluateSequence_Component(), 5, step.Params.Output[0]);

            // A dimension animated by that value, and a viewport text.
            var dimension = Place(doc, new CreateLinearAnnotation_Component(), new Point3d(0, 0, 0), new Point3d(20, 0, 0), Plane.WorldXY, 6.0, "20 m");
            var animate = Place(doc, new AnimateAnnotation_Component(), evaluate.Params.Output[0], dimension.Params.Output[0]);
            var text = Place(doc, new CreateViewportText_Component(), "Scissortail", new Point3d(400, 80, 0), null, 40.0);

            doc.NewSolution(false);

            var sequence = ((GH_Sequence)step.Params.Output[0].VolatileData[0]).Value;
            Console.WriteLine($"Create Step: frames {sequence.StartFrame} to {sequence.EndFrame}");
            Console.WriteLine($"Evaluate Sequence at frame 5: {evaluate.Params.Output[0].VolatileData[0]}");
            var annotation = ((GH_Annotation)animate.Params.Output[0].VolatileData[0]).Annotation;
            var line = annotation.ArrowLines[0];
            Console.WriteLine($"Animate Annotation: status {annotation.Status}, dimension line {line.PointAtStart} to {line.PointAtEnd}");
            var viewportText = (Model.Viewport.ViewportText)((GH_ViewportAnnotation)text.Params.Output[0].VolatileData[0]).Value;
            Console.WriteLine($"Viewport Text: \"{viewportText.Text}\" at {viewportText.Location}, height {viewportText.Height}");

            // Redraw is needed because NewSolution does not redraw views; the document's display
            // conduit draws the component previews while the view redraws.
            var view = RhinoDoc.ActiveDoc.Views.ActiveView;
            view.Redraw();
            view.CaptureToBitmap().Save("viewport.png", ImageFormat.Png);
            Console.WriteLine("Saved viewport.png");
        }

        /// <summary>
        /// Fills inputs by position: a parameter argument is wired as a source, any other non-null
        /// value becomes persistent data, and null keeps the registered default, as for inputs 4
        /// and 5 of Create Step. Arguments must follow the component's input order, and the object
        /// is added without solving.
        /// </summary>
        static T Place<T>(GH_Document doc, T component, params object[] inputs) where T : GH_Component
        {
            for (int i = 0; i < inputs.Length; i++)
            {
                if (inputs[i] is IGH_Param source)
                    component.Params.Input[i].AddSource(source);
                else if (inputs[i] != null)
                    component.Params.Input[i].SetPersistentData(inputs[i]);
            }
            doc.AddObject(component, false);
            return component;
        }
    }
}
