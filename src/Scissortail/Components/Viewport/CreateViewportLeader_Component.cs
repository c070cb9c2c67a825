/*
 * Builds a leader annotation from one required geometry input and optional padding, text, screen
 * point, font and height. The result is output as a ViewportLeader wrapped in a
 * GH_ViewportAnnotation. Only the X and Y of the input point are used, as a screen-space label
 * location. Without geometry the solve returns early and the output stays empty.
 */
using Grasshopper.Kernel;
using Rhino.Display;
using Rhino.Geometry;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;
using System.Drawing;
using ViewportLeader = Scissortail.Model.Annotation.ViewportLeader;

namespace Scissortail.Components.Viewport
{
  /// <summary>
  /// DisplayLeaderGraphic
  /// </summary>
  public class CreateViewportLeader_Component : STUDIOLicensedComponent
  {
    #region Constructor

    public CreateViewportLeader_Component()
      : base("Viewport Leader", "VPLeader", "Create a viewport leader", "Scissortail", "Annotation")
    {
    }
    #endregion

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      // Indices 1 to 5 are optional with registered defaults, so connecting the geometry alone is
      // enough to produce a leader.
      pManager.AddGeometryParameter("Geometry", "G", "Geometry to outline", GH_ParamAccess.item);
      pManager.AddNumberParameter("Padding", "P", "Label padding", GH_ParamAccess.item, 10);
      pManager[1].Optional = true;
      pManager.AddTextParameter("Text", "T", "Label text", GH_ParamAccess.item, "LABEL");
      pManager[2].Optional = true;
      pManager.AddPointParameter("Point", "P", "Point on screen for label", GH_ParamAccess.item, new Point3d(100, 100, 0));
      pManager[3].Optional = true;
      pManager.AddTextParameter("Font", "F", "Label font", GH_ParamAccess.item, "Roboto");
      pManager[4].Optional = true;
      pManager.AddNumberParameter("Height", "H", "Text height", GH_ParamAccess.item, 50);
      pManager[5].Optional = true;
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
      GeometryBase geometry = null;
      double padding = 10;
      var text = "LABEL";
      var point = new Point3d(100, 100, 0);
      var font = "Roboto";
      // With nothing connected, GetData returns the registered default of 50, so this 10 survives
      // only if reading index 5 fails.
      double height = 10;

      // Geometry is the only input whose read result is checked.
      if (!DA.GetData(0, ref geometry))
      {
        return;
      }

      // Return values are ignored, so a failed read leaves the local default in place.
      DA.GetData(1, ref padding);
      DA.GetData(2, ref text);
      DA.GetData(3, ref point);
      DA.GetData(4, ref font);
      DA.GetData(5, ref height);

      // Math.Round uses round-half-to-even, so a height of 12.5 becomes 12 and 13.5 becomes 14.
      var vpLeader = new ViewportLeader(text, new Point2d(point.X, point.Y), geometry, font)
      {
        Padding = padding,
        Height = (int)Math.Round(height)
      };

      DA.SetData(0, new GH_ViewportAnnotation(vpLeader, this));
    }


    protected override System.Drawing.Bitmap Icon => null;


    /// <summary>
    /// Grasshopper matches saved component instances to this class by this identity, so changing it
    /// orphans existing definitions.
    /// </summary>
    public override Guid ComponentGuid => new Guid("db4bf6df-a1a0-46e0-868b-9c844b57051e");
  }
}
