using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino;
using Scissortail.Model.Projects;
using System;
using System.Collections.Generic;
using System.Drawing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scissortail.Tests
{
    /// <summary>
    /// Does Grasshopper's part for a test: places components in a document, gives or wires their
    /// inputs, solves, and clears the shared project state afterwards.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly GH_Document Doc = new GH_Document();

        protected HostTest()
        {
            ScissortailProject.Instance.CurrentFrame = 0;
            ScissortailProject.Instance.Library.Frames.Clear();
            ScissortailProject.Instance.Library.Sequences.Clear();
        }

        /// <summary>
        /// Adds the component; input i takes inputs[i]: a param is wired as its source, an array
        /// becomes a list of persistent values, null leaves the input as registered.
        /// </summary>
        protected T Add<T>(T obj, params object[] inputs) where T : GH_Component
        {
            for (int i = 0; i < inputs.Length; i++)
            {
                if (inputs[i] is IGH_Param source)
                    obj.Params.Input[i].AddSource(source);
                else if (inputs[i] is object[] list)
                    obj.Params.Input[i].SetPersistentData(list);
                else if (inputs[i] != null)
                    obj.Params.Input[i].SetPersistentData(inputs[i]);
            }
            Doc.AddObject(obj, false);
            return obj;
        }

        protected void Solve() => Doc.NewSolution(false);

        protected static IGH_Param Out(GH_Component c, int index = 0) => c.Params.Output[index];

        /// <summary>The first item of an output, unwrapped from its goo.</summary>
        protected static T Value<T>(GH_Component c, int index = 0)
        {
            var item = c.Params.Output[index].VolatileData[0];
            return item is GH_Goo<T> goo ? goo.Value : (T)item;
        }

        protected static Bitmap Redraw(string viewName = "Perspective")
        {
            var view = RhinoDoc.ActiveDoc.Views.Find(viewName, false);
            view.Redraw();
            return view.CaptureToBitmap();
        }

        protected static int CountPixels(Bitmap bitmap, Func<Color, bool> match)
        {
            int n = 0;
            for (int x = 0; x < bitmap.Width; x++)
                for (int y = 0; y < bitmap.Height; y++)
                    if (match(bitmap.GetPixel(x, y))) n++;
            return n;
        }

        protected static bool Reddish(Color c) => c.R > 200 && c.G < 120 && c.B < 120;
        protected static bool Dark(Color c) => c.R < 90 && c.G < 90 && c.B < 90;

        public void Dispose()
        {
            foreach (var obj in new List<IGH_DocumentObject>(Doc.Objects))
            {
                obj.ExpireSolution(false);
                Doc.RemoveObject(obj, false);
            }
            Doc.Dispose();
        }
    }
}
