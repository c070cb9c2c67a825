/*
 * Evaluates a sequence at a frame and outputs its state there, or null when the sequence has no
 * value at that frame. If the frame input is empty, the project-wide current frame from
 * ScissortailProject.Instance is used instead, and _usingGlobalCurrentFrame records this. The
 * component subscribes to the project's CurrentFrameChanged event when constructed and
 * unsubscribes when removed from the document. The handler re-solves only while that flag is set,
 * so components fed an explicit frame ignore frame changes.
 */
using Grasshopper.Kernel;
using Scissortail.Model.Projects;
using Scissortail.Model.Sequence;
using Scissortail.Params;
using ScissortailGH.Params;
using STUDIO.GH.Components;
using System;

namespace Scissortail.Components.Sequences
{
    public class EvaluateSequence_Component : STUDIOLicensedComponent
    {
        public EvaluateSequence_Component() : base("Evaluate Sequence", "Eval", "Evaluate a squence at a frame", "Scissortail", "Sequence")
        {
            ScissortailProject.Instance.CurrentFrameChanged += OnCurrentFrameChanged;
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Frame", "F", "Frame number at which to evaluate sequence", GH_ParamAccess.item);
            pManager[0].Optional = true;

            pManager.AddParameter(new Sequence_Param(), "Sequence", "S", "Sequence to evaluate", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Value", "V", "Value of sequence at frame", GH_ParamAccess.item);
        }
        /// <summary>
        /// Set on every solve that gets past the sequence check; a solve that stops for a missing
        /// sequence leaves the previous value.
        /// </summary>
        bool _usingGlobalCurrentFrame = false;
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int frame = -1;
            GH_Sequence sequence = null;
            bool frameSupplied = DA.GetData(0, ref frame);

            if (!DA.GetData(1, ref sequence))
            {
                return;
            }

            if(!frameSupplied)
            {
                frame = ScissortailProject.Instance.CurrentFrame;
                _usingGlobalCurrentFrame = true;
            }

            else
            {
                _usingGlobalCurrentFrame = false;
            }

            var seq = sequence.Value;
            if (seq != null)
            {
                // GetStateAtFrame is called only after HasValueAtFrame returns true for the same
                // frame.
                if (seq.HasValueAtFrame(frame))
                {
                    DA.SetData(0, seq.GetStateAtFrame(frame));
                }
                else
                {
                    DA.SetData(0, null);
                }
            }
            else
            {
                DA.SetData(0, null);
            }
        }

        private void OnCurrentFrameChanged(object sender, EventArgs e)
        {
            if(_usingGlobalCurrentFrame)
            {
                // ExpireSolution(true) marks this component expired and asks for a new solution,
                // which then reads the new current frame.
                ExpireSolution(true);
            }
        }

        public override void RemovedFromDocument(GH_Document document)
        {
            ScissortailProject.Instance.CurrentFrameChanged -= OnCurrentFrameChanged;
            base.RemovedFromDocument(document);
        }
        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("59DC8194-6B87-41DB-A121-17436F5D5CF7");
    }
}
