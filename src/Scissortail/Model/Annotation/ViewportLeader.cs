using Grasshopper.Kernel;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Scissortail.Model.Viewport;
using STUDIO.RhinoCommon.RhinoGeometryExtensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;


namespace Scissortail.Model.Annotation
{
  public class ViewportLeader : ViewportAnnotation
  {
    /// <summary>
    /// The viewport representation of the Geometry, with a bounding rectangle
    /// </summary>
    public ViewportPolyline Tag { get; set; }


    /// <summary>
    /// The polyline connecting the Tag to the Label
    /// </summary>
    public ViewportPolyline LeaderLine { get; set; }


    /// <summary>
    /// The label 
    /// </summary>
    public ViewportText Label { get; set; }


    /// <summary>
    /// Any Geometry that can be displayed in the viewport
    /// </summary>
    public GeometryBase Geometry { get; set; }


    /// <summary>
    /// Label location
    /// </summary>
    public Point2d LabelLocation { get; set; }


    /// <summary>
    /// Text
    /// </summary>
    public string Text { get; set; } = "Text";


    /// <summary>
    /// Padding around the text in the label
    /// </summary>
    public double Padding { get; set; } = 10;


    /// <summary>
    /// The font name
    /// </summary>
    public string FontName { get; set; } = "Roboto";


    /// <summary>
    /// The text color
    /// </summary>
    public Color TextColor { get; set; } = Color.Black;


    /// <summary>
    /// The text height
    /// </summary>
    public int Height { get; set; } = 50;


    /// <summary>
    /// The default constructor
    /// </summary>
    public ViewportLeader(string text, Point2d labelLocation, GeometryBase geometry, string fontName)
    {
      Text = text;
      LabelLocation = labelLocation;
      FontName = fontName;
      Geometry = geometry;
    }



    /// <summary>
    /// Draws the stuff
    /// </summary>
    public override void Draw(DisplayPipeline display)
    {
      // Tag, Label and LeaderLine are rebuilt on every draw, so changes to Geometry, Text or
      // LabelLocation show up on the next frame. The Tag must exist before GetLeaderLine runs,
      // because the leader is routed from the Tag's centre.
      Tag = new BoundingRectangle_ViewportPolyline(Geometry);
      Label = GetLabel();
      LeaderLine = GetLeaderLine(display);

      // Statuses are pushed to the freshly built children here. Doing it before construction would
      // set them on the previous frame's objects, which are then thrown away.
      UpdateChildrenStatus(Status);

      Tag.Draw(display);
      Label.Draw(display);
      LeaderLine.Draw(display);
    }



    /// <summary>
    /// Gets the rectangle of the label in screen space
    /// </summary>
    private ViewportPolyline GetLabelBox(DisplayPipeline display)
    {
      if (display == null)
      {
        return null;
      }

      var screenRectangle = display.Measure2dText(Text, LabelLocation, true, 0, Height, FontName);
      // Centered gives an interval symmetric about zero. With a 200-pixel-wide text and Padding 10
      // this yields [-110, 110], so the box sits centred on LabelLocation.
      var intervalX = (screenRectangle.Width + (2 * Padding)).Centered();
      // Abs is taken because the measured screen rectangle height may come back negative.
      var intervalY = (Math.Abs(screenRectangle.Height) + (2 * Padding)).Centered();

      var screenPlane = new Plane(LabelLocation.ToPoint3d(), Vector3d.XAxis, Vector3d.YAxis);
      var boundingRect = new Rectangle3d(screenPlane, intervalX, intervalY);
      return new ViewportPolyline(boundingRect.ToPolyline());
    }



    /// <summary>
    /// Gets a label that can be animated
    /// </summary>
    private ViewportText GetLabel()
    {
      var newLabel = new ViewportText(Text, LabelLocation, Height, FontName)
      {
        TextColor = TextColor,
        Padding = (int)Math.Round(Padding)
      };
      return newLabel;
    }



    /// <summary>
    /// Gets a leader line polyline given the current state of the Tag and the Label
    /// </summary>
    private ViewportPolyline GetLeaderLine(DisplayPipeline display)
    {
      var polyline = Tag.GetPolyline();
      var tagCenter = polyline.CenterPoint();
      // This plane's axes run along the diagonals, so its X and Y quadrants split the screen into
      // four wedges (right, top, left, bottom) around the tag centre.
      var plane = new Plane(tagCenter, new Vector3d(1, 1, 0), new Vector3d(-1, 1, 0));

      // The label centre in the diagonal plane's coordinates decides which wedge the label sits
      // in.
      plane.RemapToPlaneSpace(Label.GetRectangle3d(display).Center, out var planeSpaceLabelCenter);

      Vector3d direction = Vector3d.Unset;

      var planes = new List<Plane>
      {
        plane.GetRelativeXZPlane(),
        plane.GetRelativeYZPlane(),
      };

      // Get four quadrants
      if (planeSpaceLabelCenter.X > 0)
      {
        if (planeSpaceLabelCenter.Y > 0)
        {
          direction = new Vector3d(0, -1, 0);
        }
        else
        {
          direction = new Vector3d(-1, 0, 0);
        }
      }
      else
      {
        if (planeSpaceLabelCenter.Y > 0)
        {
          direction = new Vector3d(1, 0, 0);
        }
        else
        {
          direction = new Vector3d(0, 1, 0);
        }
      }

      var startPoint = Label.GetRectangle3d(display).Center;
      // The Line is built from a point and a direction vector, so it is one unit long. The
      // LinePlane parameter is therefore measured in those units and may fall outside [0, 1].
      var line = new Line(startPoint, direction);

      var points = new List<Point3d>();
      foreach (var p in planes)
      {
        // The intersection result is not checked. If the line is parallel to one of the planes,
        // that point comes from whatever t is left behind.
        Intersection.LinePlane(line, p, out var t);
        var pt = line.PointAt(t);
        points.Add(pt);
      }
      // The nearer crossing of the two diagonal planes becomes the elbow of the leader.
      points = points.OrderBy(p => p.DistanceTo(startPoint)).ToList();

      // The polyline runs from the tag centre, through the elbow, to the label centre. Its two
      // ends are trimmed below.
      var leaderLine = new Polyline(new List<Point3d>()
      {
        tagCenter,
        points[0],
        startPoint,
      });
      
      var tol = RhinoDoc.ActiveDoc.ModelAbsoluteTolerance;
      var ang = RhinoDoc.ActiveDoc.ModelAngleToleranceRadians;
      var leaderCurve = new PolylineCurve(leaderLine);

      var labelRect = Label.GetRectangle3d(display);
      // Parameters from all crossings, with the label box and with the tag outline, are measured
      // on the same leader polyline. Splitting at all of them leaves each piece wholly inside or
      // outside each box.
      var labelIntersections = Intersection.CurveCurve(leaderCurve, new PolylineCurve(labelRect.ToPolyline()), tol, tol);
      var tagIntersections = Intersection.CurveCurve(new PolylineCurve(leaderLine), new PolylineCurve(Tag.GetPolyline()), tol, tol);

      var parameters = new List<double>();
      if (labelIntersections.Any())
      {
        foreach (var i in labelIntersections)
        {
          parameters.Add(i.ParameterA);
        }
      }

      if (tagIntersections.Any())
      {
        foreach (var i in tagIntersections)
        {
          parameters.Add(i.ParameterA);
        }
      }

      var splitLine = new PolylineCurve(leaderLine).Split(parameters);
      // The leader is the last piece outside both boxes, the one that leaves the tag for the
      // label. Boxes that overlap leave no such piece, and the leader shrinks to the label centre.
      var tagBox = new BoundingBox(polyline);
      var labelBox = new BoundingBox(labelRect.ToPolyline());
      var leader = splitLine.LastOrDefault(c =>
      {
        var middle = c.PointAt(c.Domain.Mid);
        return !tagBox.Contains(middle) && !labelBox.Contains(middle);
      });
      var newLeaderLine = new Polyline { startPoint, startPoint };
      leader?.TryGetPolyline(out newLeaderLine);

      return new ViewportPolyline(newLeaderLine)
      {
        LineThickness = 1
      };
    }



    /// <summary>
    /// Update the status of all children in this item's state space
    /// </summary>
    public override void UpdateChildrenStatus(double status)
    {
      // The children are built in the first Draw, which pushes the status to them itself.
      if (Tag is null || LeaderLine is null || Label is null)
      {
        return;
      }

      // The 0–1 status is split into three parts of the timeline. The Tag draws over 0–0.25, the
      // leader over 0.25–0.5 and the label over 0.5–1. For example, a status of 0.75 gives a label
      // status of 0.5.
      Tag.Status = status.Remap(new Interval(0, 0.25), new Interval(0, 1));
      LeaderLine.Status = status.Remap(new Interval(0.25, 0.5), new Interval(0, 1));
      Label.Status = status.Remap(new Interval(0.5, 1), new Interval(0, 1));

      base.UpdateChildrenStatus(status);
    }
  }
}
