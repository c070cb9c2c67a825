/*
 * Tests the loading, camera, annotation and viewport-annotation components by adding them to a
 * Grasshopper document, solving it, and checking both their outputs and what a redraw of the Rhino
 * views shows. Drawing is checked by counting dark or coloured pixels in regions of the bitmap
 * that Redraw returns. Viewport looks up a named view's active viewport, and AssertPoint compares
 * points within 1e-6. Tests that move a view's camera, toggle the project's animation mode or
 * enable display conduits restore that state afterwards. They do so in finally blocks or by a
 * second click, so the shared Rhino document and project carry nothing into the next test.
 */
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino;
using Rhino.Display;
using Rhino.Geometry;
using Scissortail.Components.Annotations;
using Scissortail.Components.Sequences;
using Scissortail.Components.Viewport;
using Scissortail.Controls;
using Scissortail.Model.Annotation;
using Scissortail.Model.Projects;
using Scissortail.Model.Viewport;
using Scissortail.Params;
using ScissortailGH.Components.Camera;
using ScissortailGH.Params;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Camera = ScissortailGH.Model.Animation.Camera;
using StudioPoint = STUDIO.Core.Geometry.Point3d;
using StudioVector = STUDIO.Core.Geometry.Vector3d;

namespace Scissortail.Tests
{
    /// <summary>
    /// Loading, cameras, annotations and viewport annotations, each through its component in a
    /// solved document, and what reached the view.
    /// </summary>
    public class ViewJobTests : HostTest
    {
        /// <summary>
        /// Looks the view up by name and returns its active viewport, whose camera the tests read
        /// and move.
        /// </summary>
        static RhinoViewport Viewport(string name) => RhinoDoc.ActiveDoc.Views.Find(name, false).ActiveViewport;

        static void AssertPoint(double x, double y, double z, Point3d p)
        {
            // A distance under 1e-6 rather than exact equality allows for rounding in projected
            // and offset points; the message shows both points.
            Assert.True(p.DistanceTo(new Point3d(x, y, z)) < 1e-6, $"{p} is not ({x},{y},{z})");
        }

        [Fact]
        public void PluginLoad_AddsTheAliasAndTheScissortailMenu()
        {
            Assert.Equal("Scissortail", new ScissortailInfo().Name);
            // The assembly priority loader returns Proceed, and the component server then holds
            // the alias col.
            Assert.Equal(GH_LoadingInstruction.Proceed, new Scissortail_AssemblyPriority().PriorityLoad());
            Assert.True(Instances.ComponentServer.Aliases.ContainsKey("col"));

            var editor = Instances.OpenEditor();
            var menu = editor.MainMenuStrip.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Scissortail");
            // The Scissortail menu holds exactly one item, Sign In, and clicking it flips the
            // project's animation mode.
            var item = menu.DropDownItems.OfType<ToolStripMenuItem>().Single();
            Assert.Equal("Sign In", item.Text);

            bool before = ScissortailProject.Instance.AnimationModeEnable;
            item.PerformClick();
            Assert.NotEqual(before, ScissortailProject.Instance.AnimationModeEnable);
            // A second click flips the mode back, so the project leaves this test as it entered.
            item.PerformClick();

            // The editor's shortcut menu carries its own Sign In item with the same toggle, again
            // clicked twice.
            var shortcut = editor.BuildShortcutMenu().Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Sign In");
            shortcut.PerformClick();
            Assert.NotEqual(before, ScissortailProject.Instance.AnimationModeEnable);
            shortcut.PerformClick();
        }

        [Fact]
        public void CreateCamera_AndDeconstructCamera_RoundTripTheValues()
        {
            // Only location and target are given, so the lens length of 35 and the up vector along
            // Z come from the component's defaults.
            var create = Add(new CreateCamera(), new Point3d(1, 2, 3), new Point3d(4, 5, 6));
            var de = Add(new DeconstructCamera(), Out(create));
            Solve();

            var cam = Value<Camera>(create);
            Assert.Equal((1.0, 6.0, 35.0, 1.0), (cam.Location.X, cam.Target.Z, cam.LensLength, cam.Up.Z));
            AssertPoint(1, 2, 3, Value<Point3d>(de, 0));
            AssertPoint(4, 5, 6, Value<Point3d>(de, 1));
            Assert.Equal(35.0, Value<double>(de, 2));
            Assert.Equal(new Vector3d(0, 0, 1), Value<Vector3d>(de, 3));
        }

        [Fact]
        public void GetCamera_ReadsTheActiveOrNamedViewAndWarnsOfAnUnknownName()
        {
            // The first input is true on all three; one reads the active view, one the named Top
            // view and one the unknown name Side.
            var active = Add(new GetCamera(), true);
            var top = Add(new GetCamera(), true, "Top");
            var unknown = Add(new GetCamera(), true, "Side");
            Solve();

            var perspective = Viewport("Perspective").CameraLocation;
            Assert.Equal(perspective.Z, Value<Camera>(active).Location.Z);
            Assert.Equal(Viewport("Top").CameraLocation.Z, Value<Camera>(top).Location.Z);
            // An unknown name falls back to the active Perspective camera and raises exactly one
            // warning, while the known name Top raises none.
            Assert.Equal(perspective.Z, Value<Camera>(unknown).Location.Z);
            Assert.Single(unknown.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
            Assert.Empty(top.RuntimeMessages(GH_RuntimeMessageLevel.Warning));
        }

        [Fact]
        public void SetCamera_MovesTheNamedViewsCamera()
        {
            var viewport = Viewport("Top");
            // The Top camera is saved first, so the finally block can restore location, target, up
            // vector and lens whatever the assertions do.
            var (location, target, up, lens) = (viewport.CameraLocation, viewport.CameraTarget, viewport.CameraUp, viewport.Camera35mmLensLength);
            try
            {
                var camera = new Camera(new StudioPoint(5, 5, 80), new StudioPoint(5, 5, 0), 28, new StudioVector(0, 1, 0));
                // The camera looks straight down from (5, 5, 80) onto (5, 5, 0) with a 28 mm lens
                // and Y up; the component reports true once the Top view has taken it.
                var set = Add(new SetCamera(), new GH_Camera(camera), "Top", true);
                Solve();

                Assert.True(Value<bool>(set));
                AssertPoint(5, 5, 80, viewport.CameraLocation);
                AssertPoint(5, 5, 0, viewport.CameraTarget);
                Assert.Equal(28, viewport.Camera35mmLensLength);
            }
            finally
            {
                viewport.Camera35mmLensLength = lens;
                // Passing false to SetCameraLocation and SetCameraTarget moves only the given end
                // of the camera, so the saved location and target are restored independently.
                viewport.SetCameraLocation(location, false);
                viewport.SetCameraTarget(target, false);
                viewport.CameraUp = up;
            }
        }

        [Fact]
        public void CameraParam_WritesAndReadsBackAKeptCamera()
        {
            var kept = new Camera_Param();
            // The camera is kept as persistent data, so Write stores it in the chunk and a fresh
            // parameter's Read restores location, target, lens and up.
            kept.SetPersistentData(new GH_Camera(new Camera(new StudioPoint(1.5, -2, 3), new StudioPoint(0, 0.25, 0), 50, new StudioVector(0, 0, 1))));
            var chunk = new GH_Chunk("Camera");
            Assert.True(kept.Write(chunk));

            var read = new Camera_Param();
            Assert.True(read.Read(chunk));

            var cam = ((GH_Camera)read.PersistentData.Single()).Value;
            Assert.Equal((1.5, -2.0, 3.0, 0.25, 50.0, 1.0), (cam.Location.X, cam.Location.Y, cam.Location.Z, cam.Target.Y, cam.LensLength, cam.Up.Z));

            // A camera wrapper built with no value is not valid, yet still gives a string.
            var empty = new GH_Camera();
            Assert.False(empty.IsValid);
            Assert.NotNull(empty.ToString());
        }

        /// <summary>
        /// A linear annotation from (0,0,0) to (10,0,0) on the world XY plane with offset 8, shared
        /// by several tests below.
        /// </summary>
        CreateLinearAnnotation_Component Linear() =>
            Add(new CreateLinearAnnotation_Component(), new Point3d(0, 0, 0), new Point3d(10, 0, 0), Plane.WorldXY, 8.0);

        [Fact]
        public void CreateLinearAnnotation_OffsetsTheDimensionLineAndIsDrawnInTheView()
        {
            var lin = Linear();
            Solve();

            // The offset of 8 along the plane's Y lifts the dimension line to y 8 over the full
            // 10-unit span.
            var line = Value<GH_Annotation>(lin).Annotation.ArrowLines.Single();
            AssertPoint(0, 8, 0, line.PointAtStart);
            AssertPoint(10, 8, 0, line.PointAtEnd);
            // More than 50 reddish pixels after a redraw show the annotation reached the view, and
            // the clipping box reaches x 10, the far measured point.
            Assert.True(CountPixels(Redraw(), Reddish) > 50);
            Assert.Equal(10, ((Annotation_Param)Out(lin)).ClippingBox.Max.X);
        }

        [Fact]
        public void CreateAngularAnnotation_SweepsFromTheFirstRayToTheSecond()
        {
            // Centre at the origin, rays toward (10,0,0) and (0,10,0) and radius 5, a quarter turn
            // anticlockwise.
            var ang = Add(new CreateAngularAnnotation_Component(), new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(0, 10, 0), 5.0);
            Solve();

            var a = Value<GH_Annotation>(ang).Annotation;
            // The arc ends on the second ray at radius 5, (0, 5, 0). The text sits on the 45
            // degree bisector at distance 8, so its x is 8 × √0.5 ≈ 5.657.
            AssertPoint(0, 5, 0, a.ArrowLines.Single().PointAtEnd);
            Assert.Equal(8 * System.Math.Sqrt(0.5), a.TextPoint.X, 6);
        }

        [Fact]
        public void CreateLeader_FollowsThePointsWithTheTextBehindTheStart()
        {
            // Three points make one arrow line ending at the last point, (10,10,0). The text is
            // placed 3 units behind the start, opposite the first segment, at (-3,0,0).
            var leader = Add(new CreateLeader_Component(), new object[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 0) }, "Note");
            Solve();

            var a = Value<GH_Annotation>(leader).Annotation;
            AssertPoint(10, 10, 0, a.ArrowLines.Single().PointAtEnd);
            AssertPoint(-3, 0, 0, a.TextPoint);
            Assert.Equal("Note", a.Label);
        }

        [Fact]
        public void AnimateAnnotation_GrowsTheDimensionWithTheStatus()
        {
            var lin = Linear();
            // Two animations read the same linear annotation at different statuses in one solve.
            var anim = Add(new AnimateAnnotation_Component(), 0.5, Out(lin));
            var other = Add(new AnimateAnnotation_Component(), 0.25, Out(lin));
            Solve();

            var a = Value<GH_Annotation>(anim).Annotation;
            Assert.Equal(0.5, a.Status);
            // The arrow line's end is (5, 4, 0), half of the full (10, 8, 0), so the status scales
            // the offset as well as the span.
            AssertPoint(5, 4, 0, a.ArrowLines.Single().PointAtEnd);
            // Each animated copy keeps its own status, and the annotation they share keeps its own.
            Assert.Equal(0.25, Value<GH_Annotation>(other).Annotation.Status);
            Assert.Equal(1, Value<GH_Annotation>(lin).Annotation.Status);
        }

        [Fact]
        public void SetAnnotationOptions_AppliesOnlyTheGivenOptions()
        {
            var lin = Linear();
            // Only the label and the arrow colour are given; the four null inputs between them are
            // left unset.
            var options = Add(new SetAnnotationOptions_Component(), Out(lin), "Width", null, null, null, null, Color.Blue);
            Solve();

            var a = Value<GH_Annotation>(options).Annotation;
            Assert.Equal("Width", a.Label);
            Assert.Equal(Color.Blue.ToArgb(), a.ArrowLineColor.ToArgb());
            // The source's offset of 8 survives, and the source annotation keeps its own label, so
            // the options do not change the annotation they were given.
            Assert.Equal(8, a.Offset);
            Assert.NotEqual("Width", Value<GH_Annotation>(lin).Annotation.Label);
        }

        [Fact]
        public void ViewportText_IsDrawnAtItsScreenPoint()
        {
            // Text of height 40 anchored at screen point (200, 150); the region checked below
            // spans x 150 to 250 and y 110 to 190 around it.
            var text = Add(new CreateViewportText_Component(), "Hello", new Point3d(200, 150, 0), null, 40.0);
            Solve();

            Assert.IsType<ViewportText>(Value<ViewportAnnotation>(text));
            var bitmap = Redraw();
            Assert.True(CountPixels(bitmap.Clone(new Rectangle(150, 110, 100, 80), bitmap.PixelFormat), Dark) > 30);

            // A copy Grasshopper makes of the text stops drawing with the component that made it.
            ((GH_ViewportAnnotation)Out(text).VolatileData[0]).Duplicate();
            // ExpireSolution(false) clears the component's output without recomputing. The next
            // redraw must find the region empty, even though a duplicate of the text was made from
            // that output.
            text.ExpireSolution(false);
            bitmap = Redraw();
            Assert.Equal(0, CountPixels(bitmap.Clone(new Rectangle(150, 110, 100, 80), bitmap.PixelFormat), Dark));
        }

        /// <summary>
        /// A leader to a 10-unit closed square around the origin, with padding 40 and the label
        /// Box. The label goes at screen point (680, 90) by default, with text height 30.
        /// </summary>
        CreateViewportLeader_Component Leader(double x = 680, double y = 90) =>
            Add(new CreateViewportLeader_Component(), new PolylineCurve(new[] { new Point3d(-5, -5, 0), new Point3d(5, -5, 0), new Point3d(5, 5, 0), new Point3d(-5, 5, 0), new Point3d(-5, -5, 0) }),
                40.0, "Box", new Point3d(x, y, 0), null, 30.0);

        [Fact]
        public void ViewportLeader_DrawsTheTagLeaderAndLabel()
        {
            var leader = Leader();
            Solve();

            var bitmap = Redraw();
            var model = (ViewportLeader)Value<ViewportAnnotation>(leader);
            Assert.NotNull(model.LeaderLine);
            // The checked region, x 620 to 740 and y 60 to 120, surrounds the label point (680,
            // 90).
            Assert.True(CountPixels(bitmap.Clone(new Rectangle(620, 60, 120, 60), bitmap.PixelFormat), Dark) > 30);
            // Padding 40 around a 30-pixel text: the label's box runs from y 35 to 145.
            Assert.True(CountPixels(bitmap.Clone(new Rectangle(620, 33, 120, 5), bitmap.PixelFormat), Dark) > 30);

            // A label over the tag leaves no leader between them.
            var overTag = Leader(400, 300);
            Solve();
            Redraw();
            var over = (ViewportLeader)Value<ViewportAnnotation>(overTag);
            // Screen point (400, 300) is where the world origin projects in the Perspective view,
            // as the next test asserts, so the label lies over the tag and the leader polyline
            // reduces to one distinct point.
            Assert.Single(over.LeaderLine.GetPolyline().Distinct());
        }

        [Fact]
        public void CreateOutline_TakesAPolylineAndReportsAnyOtherCurve()
        {
            // Three points form an open polyline, which is enough for an outline, and all three
            // come through.
            var square = new PolylineCurve(new[] { new Point3d(-20, -20, 0), new Point3d(20, -20, 0), new Point3d(20, 20, 0) });
            var outline = Add(new CreateOutline_Component(), new Point3d(0, 0, 0), square);
            // An arc is not a polyline, so that outline reports one error while the polyline one
            // reports none; the redraw then shows over 20 strongly red pixels.
            var arc = Add(new CreateOutline_Component(), new Point3d(0, 0, 0), new ArcCurve(new Arc(Plane.WorldXY, 5, 1)));
            Solve();

            Assert.Equal(3, ((Outline)Value<ViewportAnnotation>(outline)).Polyline.Count);
            Assert.Empty(outline.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            Assert.Single(arc.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            Assert.True(CountPixels(Redraw(), c => c.R > 200 && c.G < 80 && c.B < 80) > 20);
        }

        [Fact]
        public void AnimateViewportAnnotation_SplitsALeadersStatusBeforeAndAfterItsFirstDraw()
        {
            var leader = Leader();
            // Status 0.75 is held by the leader as a whole before anything is drawn.
            var anim = Add(new AnimateViewportAnnotation_Component(), 0.75, Out(leader));
            Solve();

            Assert.Empty(anim.RuntimeMessages(GH_RuntimeMessageLevel.Error));
            var model = (ViewportLeader)Value<ViewportAnnotation>(anim);
            Assert.Equal(0.75, model.Status);

            // The first redraw spreads it over the parts: tag and leader line complete at 1.0 and
            // the label half drawn at 0.5.
            Redraw();
            Assert.Equal(1.0, model.Tag.Status);
            Assert.Equal(1.0, model.LeaderLine.Status);
            Assert.Equal(0.5, model.Label.Status, 6);

            // At status 0 the creator's own drawing shows nothing of the text either.
            var text = Add(new CreateViewportText_Component(), "Hello", new Point3d(200, 150, 0), null, 40.0);
            Add(new AnimateViewportAnnotation_Component(), 0.0, Out(text));
            Solve();
            var bitmap = Redraw();
            // This is the same region that held Hello earlier, so any dark pixel there would come
            // from the text animated to 0.
            Assert.Equal(0, CountPixels(bitmap.Clone(new Rectangle(150, 110, 100, 80), bitmap.PixelFormat), Dark));
        }

        [Fact]
        public void WorldToViewportPoint_ProjectsAndFollowsTheCameraWhileLiveUpdateIsOn()
        {
            var viewport = Viewport("Perspective");
            var target = viewport.CameraTarget;
            // The world origin is projected to screen coordinates; with the Perspective camera on
            // its saved target it lands on (400, 300).
            var toScreen = Add(new PointWorldToScreen_Component(), new Point3d(0, 0, 0));
            try
            {
                Solve();
                Assert.Equal(new Point2d(400, 300), Value<Point2d>(toScreen));

                // Moving the target and redrawing, with no Solve, changes the output, so Live
                // Update re-solves the component on a camera change.
                viewport.SetCameraTarget(new Point3d(5, 0, 0), false);
                Redraw();
                var moved = Value<Point2d>(toScreen);
                Assert.NotEqual(new Point2d(400, 300), moved);
                // A redraw with the camera where it was solves nothing again.
                int expired = 0;
                // The handler is attached only after the move, so it counts expiries from the
                // unchanged-camera redraw alone.
                toScreen.SolutionExpired += (sender, e) => expired++;
                Redraw();
                Assert.Equal(0, expired);

                var menu = new ContextMenuStrip();
                toScreen.AppendAdditionalMenuItems(menu);
                // Live Update starts checked; clicking it turns it off.
                var live = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Live Update");
                Assert.True(live.Checked);
                live.PerformClick();

                viewport.SetCameraTarget(target, false);
                Redraw();
                // With Live Update off, restoring the target and redrawing leaves the moved point
                // in place.
                Assert.Equal(moved, Value<Point2d>(toScreen));
            }
            finally
            {
                // The target is restored again here so a failed assertion does not leave the
                // Perspective camera moved.
                viewport.SetCameraTarget(target, false);
            }
        }

        [Fact]
        public void PublicCalls_ScaleSilhouetteAndTable()
        {
            var view = RhinoDoc.ActiveDoc.Views.ActiveView;
            // The viewport point (400, 300) scales to (1920, 1080) in animation coordinates.
            Assert.Equal(new Point2d(1920, 1080), ScissortailProject.Instance.ScaleViewportToAnimation(new Point2d(400, 300), view));

            var square = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 0), new Point3d(0, 10, 0), new Point3d(0, 0, 0) });
            var silhouette = new Silhouette_ViewportPolyline(square).GetPolyline();
            var corner = view.ActiveViewport.WorldToClient(new Point3d(10, 10, 0));
            // The silhouette is in screen coordinates with z 0, so it contains the client point of
            // the square's (10, 10, 0) corner, and it is closed, its first point equal to its
            // last.
            Assert.Contains(silhouette, p => p.DistanceTo(new Point3d(corner.X, corner.Y, 0)) < 1e-6);
            Assert.Equal(silhouette.First(), silhouette.Last());
            var small = new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(0.2, 0, 0), new Point3d(0.2, 0.1, 0) });
            // A triangle only 0.2 by 0.1 in size comes back as just two points.
            Assert.Equal(2, new Silhouette_ViewportPolyline(small).GetPolyline().Count);

            var table = new Table(new Point2d(40, 40), "Results", new List<string> { "Name", "Frames" }, new List<List<string>> { new List<string> { "Intro", "0-20" } });
            // Both conduits are enabled directly, outside any component, and disabled in finally
            // so they do not draw in later tests.
            var conduit = new ViewportAnnotation_DisplayConduit(table) { Enabled = true };
            // A point has no silhouette, and draws nothing.
            var point = new ViewportAnnotation_DisplayConduit(new Silhouette_ViewportPolyline(new Rhino.Geometry.Point(new Point3d(0, 0, 0)))) { Enabled = true };
            try
            {
                var bitmap = Redraw();
                Assert.True(CountPixels(bitmap.Clone(new Rectangle(30, 30, 300, 150), bitmap.PixelFormat), Dark) > 50);
                // The title (y 40 to 50), the headers (60 to 85) and the data (95 to 110) share no pixel row.
                var inked = Enumerable.Range(30, 150).Select(y => CountPixels(bitmap.Clone(new Rectangle(30, y, 300, 1), bitmap.PixelFormat), Dark) > 0).ToList();
                // Each row from 30 to 179 across x 30 to 329 is marked if it has any dark pixel. A
                // marked row whose row above is unmarked starts a band, so three starts mean three
                // separate bands.
                Assert.Equal(3, inked.Where((ink, i) => ink && (i == 0 || !inked[i - 1])).Count());
            }
            finally
            {
                conduit.Enabled = false;
                point.Enabled = false;
            }
        }
    }
}
