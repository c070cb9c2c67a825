/*
 * Xunit tests that pin down the model's rules by exact expected numbers: step insertion and gap
 * bridging in sequences, step interpolation, multi-step building, state lookup, library-based
 * casts, status clamping and polyline growth. Each test inherits HostTest, whose constructor
 * resets the current frame and empties the frame and sequence libraries. Tests also run one at a
 * time, so each library-based cast starts from a clean shared project.
 */
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Scissortail.Model.Animation;
using Scissortail.Model.Animation.Animators;
using Scissortail.Model.Animation.Interpolation;
using Scissortail.Model.Annotation;
using Scissortail.Model.Projects;
using Scissortail.Model.Sequence;
using Scissortail.Model.Viewport;
using Scissortail.Params;
using ScissortailGH.Params;
using System.Linq;
using Xunit;

namespace Scissortail.Tests
{
    /// <summary>
    /// The rules the jobs rest on: sequences, states, casts, the library, statuses and growth.
    /// </summary>
    public class RuleTests : HostTest
    {
        /// <summary>
        /// Flattens each step to its (start, end) frame pair, so a whole sequence layout is checked
        /// in one assertion.
        /// </summary>
        static (int, int)[] Frames(ISequence s) => s.Steps.Select(st => (st.StartFrame, st.EndFrame)).ToArray();

        [Fact]
        public void AddStep_TrimsOverlappedEdgesDropsCoveredStepsAndKeepsOrder()
        {
            var seq = new Sequence(new ISequence[] { new Step(0, 10, 0, 10, InterpolationType.Linear), new Step(20, 30, 0, 10, InterpolationType.Linear) });

            // Step 5–25 overlaps the tail of 0–10 and the head of 20–30. The neighbours are
            // expected to be trimmed to 0–5 and 25–30 and to keep their value at the cut: the
            // linear 0→10 step over frames 0–10 is 5 at frame 5.
            seq.AddStep(new Step(5, 25, 100, 100));
            Assert.Equal(new[] { (0, 5), (5, 25), (25, 30) }, Frames(seq));
            Assert.Equal(5, seq.Steps[0].EndValue);
            Assert.Equal(5, seq.Steps[2].StartValue);

            // Frames -5 to 40 cover all three steps, so they are expected to be replaced by this
            // one.
            seq.AddStep(new Step(-5, 40, 1, 1));
            Assert.Equal(new[] { (-5, 40) }, Frames(seq));

            // A step inside a longer one cuts it in two.
            seq.AddStep(new Step(10, 20, 7, 7));
            Assert.Equal(new[] { (-5, 10), (10, 20), (20, 40) }, Frames(seq));
            // Frame 15 falls in the inserted 10–20 step, whose value is 7 at both ends.
            Assert.Equal(7, seq.GetValueAtFrame(15));
        }

        [Fact]
        public void GetStepAtFrame_BridgesAGapAndIsNullOutsideWhenAsked()
        {
            // The steps leave a gap from 10 to 20. A bridge from 1 to 2 is expected there, so
            // frame 15, halfway, gives 1.5. NullBeforeStart makes frame -1 null, while frame 40
            // past the end still gets the last step.
            var seq = new Sequence(new ISequence[] { new Step(0, 10, 0, 1), new Step(20, 30, 2, 3) }) { NullBeforeStart = true };

            var bridge = seq.GetStepAtFrame(15);
            Assert.Equal((10, 20, 1.0, 2.0), (bridge.StartFrame, bridge.EndFrame, bridge.StartValue, bridge.EndValue));
            Assert.Equal(1.5, seq.GetValueAtFrame(15), 6);
            Assert.Null(seq.GetStepAtFrame(-1));
            Assert.Same(seq.Steps[1], seq.GetStepAtFrame(40));

            // Here the first step ends at 1 and the next starts at 1, so the gap is expected to
            // return the first step itself rather than a new bridge.
            var level = new Sequence(new ISequence[] { new Step(0, 10, 0, 1), new Step(20, 30, 1, 0) });
            Assert.Same(level.Steps[0], level.GetStepAtFrame(15));
        }

        [Fact]
        public void Step_InterpolatesLinearlyOrSmoothlyAndHoldsItsEnds()
        {
            Assert.Equal(5, new Step(0, 10, 0, 10, InterpolationType.Linear).GetValueAtFrame(5), 6);
            var smooth = new Step(0, 8, 0, 10);
            // With no type given, the step is expected to be smooth. Frame 2 of 0–8 is fraction
            // 0.25, and 3·0.25² − 2·0.25³ = 0.15625, times 10 gives 1.5625.
            Assert.Equal(1.5625, smooth.GetValueAtFrame(2), 6);
            Assert.Equal(0, smooth.GetValueAtFrame(-3));
            Assert.Equal(10, smooth.GetValueAtFrame(12));
            Assert.Equal(10, new Step(5, 5, 0, 10).GetValueAtFrame(5));
        }

        [Fact]
        public void SequenceBuilder_AddsHoldStepsAndCyclesValues()
        {
            // Each 4-frame step is expected to sit centred in its interval (3–7, 13–17, 23–27).
            // Hold steps fill 0–3 and 27–30, and the values 1 and 2 repeat in turn.
            var seq = SequenceBuilder.CreateMultiStepSequenceByStepLength(new[] { 0, 10, 20, 30 }, new[] { 1.0, 2.0 }, new[] { 4 });
            Assert.Equal(new[] { (0, 3), (3, 7), (13, 17), (23, 27), (27, 30) }, Frames(seq));
            Assert.Equal(new[] { 1.0, 1.0, 2.0, 1.0, 2.0 }, seq.Steps.Select(s => s.StartValue));

            // With no values or lengths, each step spans a whole interval and the end value is
            // expected to be the step count, 2.
            var counted = SequenceBuilder.CreateMultiStepSequenceByStepLength(new[] { 0, 10, 20 }, null, null);
            Assert.Equal(new[] { (0, 10), (10, 20) }, Frames(counted));
            Assert.Equal(2, counted.EndValue);
        }

        [Fact]
        public void StateSequence_WrapsIndicesAndStepsBackToAnEarlierState()
        {
            // At frame 10 the step gives 5; with three states this is expected to wrap to index 2
            // (5 mod 3), which is 30.
            var wrapped = new StateSequence<double>(new[] { 10.0, 20.0, 30.0 }, new DoubleInterpolator(), new Step(0, 10, 0, 5, InterpolationType.Linear));
            Assert.Equal(30.0, (double)wrapped.GetStateAtFrame(10));

            var back = new StateSequence<double>(new[] { 0.0, 100.0 }, new DoubleInterpolator(),
                SequenceBuilder.CreateMultiStepSequenceByStepLength(new[] { 0, 10, 20 }, new[] { 0.0, 1.0, 0.0 }, null));
            Assert.Equal(0.0, (double)back.GetStateAtFrame(20), 6);
            // At frame 15 the sequence value is 0.5, halfway from state 1 back to state 0, so 100
            // and 0 blend to 50.
            Assert.Equal(50.0, (double)back.GetStateAtFrame(15), 6);

            var builder = new StateSequenceBuilder();
            // AddItems is expected to return false here and to keep only the non-null items.
            Assert.False(builder.AddItems(new object[] { null, 1.0, null, 2.0 }));
            Assert.Equal(new object[] { 1.0, 2.0 }, builder.Items);
        }

        [Fact]
        public void FrameCasts_TakeALibraryNameBeforeANumber()
        {
            // A library frame named "10" holds 40, so casting "10" is expected to give 40, not 10.
            // Numeric text and doubles are truncated: 7.8 gives 7 and 12.9 gives 12.
            ScissortailProject.Instance.Library.AddFrame("10", 40);
            var frame = new GH_Frame();

            Assert.True(frame.CastFrom("10"));
            Assert.Equal(40, frame.Value);
            Assert.True(frame.CastFrom(new GH_String("7.8")));
            Assert.Equal(7, frame.Value);
            Assert.True(frame.CastFrom(12.9));
            Assert.Equal(12, frame.Value);
            Assert.False(frame.CastFrom("Unknown"));
        }

        [Fact]
        public void SequenceCasts_TakeOnlyLibraryNames()
        {
            var step = new Step(0, 10, 0, 1);
            ScissortailProject.Instance.Library.AddSequence("Fade", step);
            var seq = new GH_Sequence();

            Assert.True(seq.CastFrom(new GH_String("Fade")));
            Assert.Same(step, seq.Value);
            Assert.False(seq.CastFrom("Missing"));
            Assert.False(seq.CastFrom(5));
        }

        [Fact]
        public void Library_OverwritesARepeatedName()
        {
            var library = ScissortailProject.Instance.Library;
            library.AddFrame("Intro", 1);
            library.AddFrame("Intro", 2);

            Assert.Equal(2, library.GetFrame("Intro"));
            Assert.Single(library.Frames);
        }

        [Fact]
        public void Status_IsClampedAndSplitOverAViewportTextsHalves()
        {
            var leader = new Leader(new[] { new Point3d(0, 0, 0), new Point3d(1, 0, 0) }, "a") { Status = 1.4 };
            Assert.Equal(1, leader.Status);

            var text = new ViewportText("Hi", new Point2d(0, 0), 40, "Roboto") { Status = -0.2 };
            Assert.Equal(0, text.Status);
            text.Status = 0.25;
            Assert.Equal(20, text.CurrentHeight);
            text.Status = 0.75;
            Assert.Equal(40, text.CurrentHeight);
        }

        [Fact]
        public void GrowPolylineAnimator_IsEmptyAtZeroPartialBetweenAndWholeAtOne()
        {
            // The polyline is 20 long, so growth 0.25 reaches 5 units along the first segment,
            // giving two points that end at (5,0,0).
            var polyline = new Polyline(new[] { new Point3d(0, 0, 0), new Point3d(10, 0, 0), new Point3d(10, 10, 0) });
            var grow = new Grow_PolylineAnimator();

            Assert.Empty(grow.Animate(polyline, 0));
            var part = grow.Animate(polyline, 0.25);
            Assert.Equal(2, part.Count);
            Assert.True(part.Last().DistanceTo(new Point3d(5, 0, 0)) < 1e-9);
            Assert.Equal(polyline, grow.Animate(polyline, 1));
        }
    }
}
