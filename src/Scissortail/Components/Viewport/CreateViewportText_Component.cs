/*
 * Builds an on-screen text annotation from text, a screen point, font, height, padding and border
 * and fill flags, all of them optional. The result is output as a ViewportText wrapped in a
 * GH_ViewportAnnotation. Only the X and Y of the point are used, as the screen location. Height
 * and padding are rounded to integers before the text object is built, so fractional inputs are
 * lost.
 */
using Grasshopper.Kernel;
using Rhino.Display;
using Rhino.Geometry;
using Scissortail.Params;
using STUDIO.GH.Components;
using Scissortail.Model.Viewport;
using System;
using System.Drawing;

namespace Scissortail.Components.Viewport
{
  /// <summary>
  /// DisplayTextGraphic
  /// </summary>
  public class CreateViewportText_Component : STUDIOLicensedComponent
  {
    #region Constructor

    public CreateViewportText_Component()
      : base("Viewport Text", "VPText", "Create a viewport text animation", "Scissortail", "Annotation")
    {
    }
    #endregion

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // Every input is optional, so with nothing connected the component still outputs a text
      // built from the registered defaults.
      pManager.AddTextParameter("Text", "T", "Label text", GH_ParamAccess.item, "LABEL");
      pManager[0].Optional = true;
      pManager.AddPointParameter("Point", "P", "Point on screen for label", GH_ParamAccess.item, new Point3d(100, 100, 0));
      pManager[1].Optional = true;
      pManager.AddTextParameter("Font", "F", "Label font", GH_ParamAccess.item, "Roboto");
      pManager[2].Optional = true;
      pManager.AddNumberParameter("Height", "H", "Text height", GH_ParamAccess.item, 50);
      pManager[3].Optional = true;
      pManager.AddNumberParameter("Padding", "P", "Label padding", GH_ParamAccess.item, 10);
      pManager[4].Optional = true;
      pManager.AddBooleanParameter("Border", "B", "Draw border", GH_ParamAccess.item, true);
      pManager[5].Optional = true;
      pManager.AddBooleanParameter("Fill", "F", "Draw fill", GH_ParamAccess.item, true);
      pManager[6].Optional = true;
    }



    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddParameter(new ViewportAnnotation_Param(),
        "Annotation",
        "A",
        "Animatable Annotation",
        GH_ParamAccess.item);
    }



    protected override void SolveInstance(IGH_DataAccess DA)
    {
      var text = "LABEL";
      var point = new Point3d(100, 100, 0);
      var font = "Roboto";

      // These locals apply only when a read fails, because optional inputs return their registered
      // defaults, such as a height of 50.
      double height = 10;
      double padding = 10;

      bool drawBorder = true;
      bool drawFill = true;

      // No input is required, so no read result stops the solve.
      DA.GetData(0, ref text);
      DA.GetData(1, ref point);
      DA.GetData(2, ref font);
      DA.GetData(3, ref height);
      DA.GetData(4, ref padding);
      DA.GetData(5, ref drawBorder);
      DA.GetData(6, ref drawFill);

      // Rounding is half-to-even, so a height of 50.5 becomes 50 and a padding of 10.5 becomes 10.
      var viewportText = new ViewportText(text, new Point2d(point.X, point.Y), (int)Math.Round(height), font)
      {
        Padding = (int)Math.Round(padding),
        DrawBorder = drawBorder,
        DrawFill = drawFill
      };

      DA.SetData(0, new GH_ViewportAnnotation(viewportText, this));
    }


    protected override System.Drawing.Bitmap Icon => null;


    /// <summary>
    /// Grasshopper uses this fixed identity to reconnect saved instances, so it must not change.
    /// </summary>
    public override Guid ComponentGuid => new Guid("9afc5d37-363a-4579-b687-9dac0bb86663");
  }
}
