/*
 * Tests the sequence and project components by adding each one to a Grasshopper document with its
 * inputs, solving the document, and reading the outputs through Value and Out. Small steps from
 * the Step helper feed the merge, shift, scale, subsequence, lookup and evaluation components.
 * Inputs that take a name reach the library of the shared ScissortailProject instance through
 * DefineFrame, DefineSequence and the frame and sequence value lists. Some tests also read or set
 * the project's current frame, which an evaluation with no wired frame follows.
 */
using Rhino.Geometry;
using Scissortail.Components.Sequences;
using Scissortail.Model.Projects;
using Scissortail.Model.Sequence;
using Scissortail.Params;
using ScissortailGH.Components.Project;
using ScissortailGH.Components.Sequences;
using ScissortailGH.Params;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Camera = ScissortailGH.Model.Animation.Camera;
using StudioPoint = STUDIO.Core.Geometry.Point3d;
using StudioVector = STUDIO.Core.Geometry.Vector3d;

namespace Scissortail.Tests
{
    /// <summary>
    /// The sequence and project jobs, each through its component in a solved document.
    /// </summary>
    public class SequenceJobTests : HostTest
    {
        /// <summary>
        /// Adds a step component from start and end frames, start and end values and an
        /// interpolation type passed as a number, leaving the two inputs between the values and the
        /// type empty. The defaults give a step from 0 to 1 with type 0.
        /// </summary>
        CreateStep_Component Step(int f0, int f1, double v0 = 0, double v1 = 1, int type = 0)
        {
            return Add(new CreateStep_Component(), f0, f1, v0, v1, null, null, type);
        }

        [Fact]
        public void CreateStep_GivesALinearStepBetweenTheFrames()
        {
            var step = Step(0, 10, 0, 1);
            Solve();

            var s = Value<ISequence>(step);
            Assert.Equal(0, s.StartFrame);
            Assert.Equal(10, s.EndFrame);
            // The step runs from value 0 at frame 0 to 1 at frame 10, so frame 5, halfway,
            // evaluates to 0.5.
            Assert.Equal(0.5, s.GetValueAtFrame(5), 6);
        }

        [Fact]
        public void CreateSequenceByStepLength_CentresStepsAndHoldsTheEnds()
        {
            // Frames 0, 20 and 40 with values 0 and 1 and a step length of 10. Each change is a
            // 10-frame step centred between two frames: the one centred on 10 runs 5 to 15 and the
            // one centred on 30 runs 25 to 35. Holds from 0 to 5 and from 35 to 40 complete the
            // starts 0, 5, 25 and 35.
            var c = Add(new CreateSequenceByStepLength_Component(), new object[] { 0, 20, 40 }, new object[] { 0.0, 1.0 }, new object[] { 10 });
            Solve();

            var s = Value<ISequence>(c);
            Assert.Equal(new[] { 0, 5, 25, 35 }, s.Steps.Select(st => st.StartFrame));
            // Frame 10 is the middle of the step from 5 to 15, hence 0.5; frame 20 lies past that
            // step's end and reads 1.
            Assert.Equal(0.5, s.GetValueAtFrame(10), 6);
            Assert.Equal(1.0, s.GetValueAtFrame(20), 6);
            Assert.Equal(0.0, s.GetValueAtFrame(40), 6);
        }

        [Fact]
        public void MergeSequences_TrimsAnEarlierStepButLeavesTheInputStepAlone()
        {
            // Both steps use interpolation type 1 and overlap from frame 5 to 10; the second is
            // wired into the merge's single input after the first.
            var a = Step(0, 10, 0, 1, 1);
            var b = Step(5, 15, 1, 0, 1);
            var merge = Add(new MergeSequences_Component(), Out(a));
            merge.Params.Input[0].AddSource(Out(b));
            Solve();

            var merged = Value<ISequence>(merge);
            // In the merged result the earlier step is cut off at 5, where the later one starts,
            // while the later one keeps its full 5 to 15 span.
            Assert.Equal(new[] { (0, 5), (5, 15) }, merged.Steps.Select(st => (st.StartFrame, st.EndFrame)));
            // The first step component's own output still ends at 10, and its value at frame 8
            // stays above 0.85, so the merge did not trim the step it was given.
            var first = Value<ISequence>(a);
            Assert.Equal(10, first.EndFrame);
            Assert.True(first.GetValueAtFrame(8) > 0.85);
        }

        [Fact]
        public void ShiftSequence_MovesACopy()
        {
            var step = Step(0, 10);
            var shift = Add(new ShiftSequence_Component(), Out(step), 5);
            Solve();

            // Shifting 0 to 10 by 5 gives 5 to 15, while the source step still starts at 0.
            Assert.Equal((5, 15), (Value<ISequence>(shift).StartFrame, Value<ISequence>(shift).EndFrame));
            Assert.Equal(0, Value<ISequence>(step).StartFrame);

            // A shifted state sequence still gives states.
            var states = Add(new CreateStateSequence_Component(), new object[] { 10.0, 20.0 }, Out(step));
            // The state sequence maps the states 10 and 20 onto the step from 0 to 10; after a
            // shift of 5 its end is frame 15, where the second state, 20, is read back.
            var shiftStates = Add(new ShiftSequence_Component(), Out(states), 5);
            Solve();
            Assert.Equal(20.0, (double)Value<ISequence>(shiftStates).GetStateAtFrame(15), 6);
        }

        [Fact]
        public void ScaleSequence_StretchesAroundTheCentreFrame()
        {
            var step = Step(10, 20);
            // Scale factor 2 around frame 10 keeps the start at 10 and doubles the 10-frame
            // length, moving the end from 20 to 10 + 2 × 10 = 30.
            var scale = Add(new ScaleSequence_Component(), Out(step), 2.0, 10);
            Solve();

            var s = Value<ISequence>(scale);
            Assert.Equal((10, 30), (s.StartFrame, s.EndFrame));
        }

        [Fact]
        public void CreateSubsequence_MapsParametersOntoFrames()
        {
            var step = Step(100, 150);
            // Parameters 0.2 and 0.8 over the 50 frames from 100 to 150 give 100 + 10 = 110 and
            // 100 + 40 = 140.
            var sub = Add(new CreateSubSequence(), Out(step), 0.2, 0.8);
            Solve();

            var s = Value<ISequence>(sub);
            Assert.Equal((110, 140), (s.StartFrame, s.EndFrame));
        }

        [Fact]
        public void GetFrameAtParameter_RoundsToTheNearestFrame()
        {
            var step = Step(10, 35);
            // Parameter 0.5 over frames 10 to 35 gives 10 + 12.5 = 22.5, which comes back as the
            // integer 22.
            var at = Add(new GetFrameAtParameter(), Out(step), 0.5);
            Solve();

            Assert.Equal(22, Value<int>(at));
        }

        [Fact]
        public void GetStepAtFrame_ReturnsTheStepHoldingTheFrame()
        {
            var a = Step(0, 10);
            var b = Step(20, 30, 1, 0);
            // The merge holds two steps with a gap from 10 to 20; frame 25 falls in the second, so
            // the lookup returns that step's 20 to 30 bounds.
            var merge = Add(new MergeSequences_Component(), Out(a));
            merge.Params.Input[0].AddSource(Out(b));
            var get = Add(new GetStepAtFrame_Component(), 25, Out(merge));
            Solve();

            var s = Value<ISequence>(get);
            Assert.Equal((20, 30), (s.StartFrame, s.EndFrame));
        }

        [Fact]
        public void DeconstructSequence_ReportsBoundsAndSteps()
        {
            // Two frames with values 2 and 4 and step length 10. The five outputs are start frame,
            // end frame, start value, end value and the steps: a hold, the change centred on frame
            // 10, and a closing hold.
            var c = Add(new CreateSequenceByStepLength_Component(), new object[] { 0, 20 }, new object[] { 2.0, 4.0 }, new object[] { 10 });
            var de = Add(new DeconstructSequence_Component(), Out(c));
            Solve();

            Assert.Equal(0, Value<int>(de, 0));
            Assert.Equal(20, Value<int>(de, 1));
            Assert.Equal(2.0, Value<double>(de, 2));
            Assert.Equal(4.0, Value<double>(de, 3));
            Assert.Equal(3, Out(de, 4).VolatileData.Count);
        }

        [Fact]
        public void EvaluateSequence_AtAWiredFrameAndFollowingTheCurrentFrame()
        {
            var step = Step(0, 10);
            var wired = Add(new EvaluateSequence_Component(), 4, Out(step));
            // A null frame leaves the frame input unwired, and this evaluation then follows the
            // project's current frame.
            var follow = Add(new EvaluateSequence_Component(), null, Out(step));
            Solve();
            Assert.Equal(0.4, Value<double>(wired), 6);
            Assert.Equal(0.0, Value<double>(follow), 6);

            // Changing the current frame, with no further Solve, moves the following evaluation to
            // 0.7, while the one wired to frame 4 keeps 0.4.
            ScissortailProject.Instance.CurrentFrame = 7;

            Assert.Equal(0.7, Value<double>(follow), 6);
            Assert.Equal(0.4, Value<double>(wired), 6);
        }

        [Fact]
        public void EvaluateSequence_IsNullOutsideANullBeforeSequence()
        {
            // The fifth input is set to true on a step from 10 to 20; frame 5 lies before the
            // start and gives a null entry instead of a value.
            var step = Add(new CreateStep_Component(), 10, 20, null, null, true);
            var eval = Add(new EvaluateSequence_Component(), 5, Out(step));
            Solve();

            Assert.Null(Out(eval).VolatileData[0]);
        }

        [Fact]
        public void CreateStateSequence_BlendsNumbersPointsVectorsPlanesCurvesAndCameras()
        {
            var step = Step(0, 10);
            // Each call adds a new state sequence over the current step and an evaluator at frame
            // 5, re-solves the document and returns the raw output. Numbers, points, vectors,
            // planes, curves and cameras can each be checked at the halfway point.
            object Halfway(params object[] states)
            {
                var stateSequence = Add(new CreateStateSequence_Component(), states, Out(step));
                var eval = Add(new EvaluateSequence_Component(), 5, Out(stateSequence));
                Solve();
                return Out(eval).VolatileData[0];
            }

            Assert.Equal(15.0, (double)Halfway(10.0, 20.0), 6);
            Assert.Equal(new Point3d(5, 0, 0), (Point3d)Halfway(new Point3d(0, 0, 0), new Point3d(10, 0, 0)));
            Assert.Equal(2.0, ((Vector3d)Halfway(new Vector3d(0, 0, 0), new Vector3d(0, 4, 0))).Y, 6);
            Assert.Equal(5.0, ((Plane)Halfway(Plane.WorldXY, new Plane(new Point3d(0, 0, 10), Vector3d.XAxis, Vector3d.YAxis))).Origin.Z, 6);
            var curve = (Curve)Halfway(new LineCurve(new Point3d(0, 0, 0), new Point3d(10, 0, 0)), new LineCurve(new Point3d(0, 10, 0), new Point3d(10, 10, 0)));
            Assert.Equal(5.0, curve.PointAtStart.Y, 1);
            // Cameras at x 0 and 10 with lens lengths 20 and 60 blend to x 5 and lens 40.
            var camera = (Camera)Halfway(
                new GH_Camera(new Camera(new StudioPoint(0, 0, 0), new StudioPoint(0, 1, 0), 20, new StudioVector(0, 0, 1))),
                new GH_Camera(new Camera(new StudioPoint(10, 0, 0), new StudioPoint(0, 1, 0), 60, new StudioVector(0, 0, 1))));
            Assert.Equal((5.0, 40.0), (camera.Location.X, camera.LensLength));

            // Halfway captures the variable step, so reassigning it here makes the next call build
            // on a step from 10 to 20 that is null before its start. Frame 5 then gives null.
            step = Add(new CreateStep_Component(), 10, 20, null, null, true);
            Assert.Null(Halfway(10.0, 20.0));
        }

        [Fact]
        public void DefineFrame_LetsFrameInputsTakeANameANumberOrNumericText()
        {
            // Defines frame 12 under the name Intro; the step below takes its start by that name
            // and its end as the text "30".
            Add(new DefineFrame(), "Intro", 12);
            var step = Add(new CreateStep_Component(), "Intro", "30");
            // A number passes as a frame, but the name Unknown was never defined, so this step
            // yields no value at all.
            var other = Add(new CreateStep_Component(), 12.0, "Unknown");
            Solve();

            var s = Value<ISequence>(step);
            Assert.Equal((12, 30), (s.StartFrame, s.EndFrame));
            Assert.DoesNotContain(Out(other).VolatileData, v => v != null);
        }

        [Fact]
        public void DefineSequence_LetsSequenceInputsTakeAName()
        {
            var step = Step(0, 10);
            Add(new DefineSequence(), "Fade", Out(step));
            var eval = Add(new EvaluateSequence_Component(), 5, "Fade");
            Solve();

            Assert.Equal(0.5, Value<double>(eval), 6);
        }

        /// <summary>
        /// Builds the list's context menu and clicks its Refresh item; Single throws, failing the
        /// test, if there is no such item or more than one.
        /// </summary>
        static void ClickRefresh(Grasshopper.Kernel.Special.GH_ValueList list)
        {
            var menu = new ContextMenuStrip();
            list.AppendAdditionalMenuItems(menu);
            menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Refresh").PerformClick();
        }

        [Fact]
        public void FrameList_RefreshesFromTheLibraryAndFeedsAFrameInput()
        {
            var list = new FrameList();
            Doc.AddObject(list, false);
            ScissortailProject.Instance.Library.AddFrame("End", 40);
            ScissortailProject.Instance.Library.AddFrame("Start", 8);
            // Frames added to the library do not reach the list until it is refreshed.
            Assert.Empty(list.ListItems);

            ClickRefresh(list);
            // After the refresh each entry shows its name and frame, and Start at 8 comes before
            // End at 40 though it was added second.
            Assert.Equal(new[] { "Start (8)", "End (40)" }, list.ListItems.Select(i => i.Name));

            // Selecting index 1, End, feeds 40 into the step's start frame input.
            list.SelectItem(1);
            var step = Add(new CreateStep_Component(), list, 50);
            Solve();
            Assert.Equal(40, Value<ISequence>(step).StartFrame);
        }

        [Fact]
        public void SequenceList_RefreshesFromTheLibraryAndFeedsASequenceInput()
        {
            var list = new SequenceList();
            Doc.AddObject(list, false);
            ScissortailProject.Instance.Library.AddSequence("Late", new Step(50, 60, 0, 1, InterpolationType.Linear));
            ScissortailProject.Instance.Library.AddSequence("Early", new Step(0, 10, 0, 1, InterpolationType.Linear));

            ClickRefresh(list);
            // Early is listed before Late though added after it. Index 1 then selects Late, the
            // step from 50 to 60, whose value at frame 55 is 0.5.
            Assert.Equal(new[] { "Early", "Late" }, list.ListItems.Select(i => i.Name));

            list.SelectItem(1);
            var eval = Add(new EvaluateSequence_Component(), 55, list);
            Solve();
            Assert.Equal(0.5, Value<double>(eval), 6);
        }

        [Fact]
        public void SetCurrentFrame_SetsTheProjectFrame()
        {
            // Solving the component writes 42 into the shared project's current frame.
            Add(new SetCurrentFrame(), 42);
            Solve();

            Assert.Equal(42, ScissortailProject.Instance.CurrentFrame);
        }
    }
}
