/*
 * Grasshopper component that takes an annotation and overrides any of its display options: the
 * label, offset, line thicknesses and colors, arrow size, point radius and color, and text offset,
 * size and color. It then outputs the result. Every option input is optional, and only inputs that
 * carry data change their property on a duplicated annotation, so unconnected inputs keep the
 * incoming values. A null annotation inside the wrapper produces a null output instead of an
 * error.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Scissortail.Params;
using STUDIO.GH.Components;
using System;
using System.Drawing;

namespace Scissortail.Components.Annotations
{
    public class SetAnnotationOptions_Component : STUDIOLicensedComponent
    {
        public SetAnnotationOptions_Component() : base("Set Annotation Options", "AnnOptions", "Set display options for an annotation", "Scissortail", "Annotation") { }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddParameter(new Annotation_Param(),
                                  "Annotation",
                                  "A",
                                  "Animatable Annotation",
                                  GH_ParamAccess.item);    // 0
            // The option descriptions are empty strings. The input order here sets the indices 1
            // to 12 that SolveInstance reads, so any inserted or reordered input must be matched
            // there.
            pManager.AddTextParameter("Label", "L", "", GH_ParamAccess.item);             // 1
            pManager.AddNumberParameter("Offset", "O", "", GH_ParamAccess.item);        // 2
            pManager.AddIntegerParameter("Guide Thickness", "GT", "", GH_ParamAccess.item);      // 3
            pManager.AddColourParameter("Guide Color", "GC", "", GH_ParamAccess.item);        // 4
            pManager.AddIntegerParameter("Main Thickness", "MT", "", GH_ParamAccess.item);       // 5
            pManager.AddColourParameter("Main Color", "MC", "", GH_ParamAccess.item);         // 6
            pManager.AddNumberParameter("Arrow Size", "AS", "", GH_ParamAccess.item);      // 7 
            pManager.AddNumberParameter("Point Radius", "PR", "", GH_ParamAccess.item);      // 8
            pManager.AddColourParameter("Point Color", "PC", "", GH_ParamAccess.item);      // 9
            pManager.AddNumberParameter("Text Offset", "TO", "", GH_ParamAccess.item);      // 10
            pManager.AddNumberParameter("Text Size", "TS", "", GH_ParamAccess.item);      // 11
            pManager.AddColourParameter("Text Color", "TC", "", GH_ParamAccess.item);      // 12

            // The loop starts at 1 so the annotation at index 0 stays required while every option
            // input becomes optional.
            for (int i = 1; i < pManager.ParamCount; i++) { pManager[i].Optional = true; }
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddParameter(new Annotation_Param(),
                                  "Annotation",
                                  "A",
                                  "Animated Annotation",
                                  GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Annotation inputWrapper = null;
            string label = string.Empty;
            // NaN, -1 and Color.Empty are only starting values, because each is assigned to the
            // annotation only inside a branch where GetData succeeded, so they are never applied.
            double offset = double.NaN;
            int guideThickness = -1;
            Color guideColor = Color.Empty;
            int mainThickness = -1;
            Color mainColor = Color.Empty;
            double arrowSize = double.NaN;
            double pointRadius = double.NaN;
            Color pointColor = Color.Empty;
            double textOffset = double.NaN;
            double textSize = double.NaN;
            Color textColor = Color.Empty;

            // Without an annotation input the solve stops and the output is left unset.
            if (!DA.GetData(0, ref inputWrapper)) return;

            // A copy of the incoming annotation is changed and wrapped, so the upstream wire keeps
            // its own.
            var input = inputWrapper.Annotation?.Duplicate();

            if (input == null)
            {
                // An explicit null is set instead of returning early, so downstream receives null
                // for this item.
                DA.SetData(0, null);
                return;
            }

            if (DA.GetData(1, ref label)) input.Label = label;
            if (DA.GetData(2, ref offset)) input.Offset = offset;
            if (DA.GetData(3, ref guideThickness)) input.GuideThickness = guideThickness;
            if (DA.GetData(4, ref guideColor)) input.GuideColor = guideColor;
            // The Main Thickness and Main Color inputs map onto the ArrowLine properties.
            if (DA.GetData(5, ref mainThickness)) input.ArrowLineThickness = mainThickness;
            if (DA.GetData(6, ref mainColor)) input.ArrowLineColor = mainColor;
            if (DA.GetData(7, ref arrowSize)) input.ArrowSize = arrowSize;
            if (DA.GetData(8, ref pointRadius)) input.PointRadius = pointRadius;
            if (DA.GetData(9, ref pointColor)) input.PointColor = pointColor;
            if (DA.GetData(10, ref textOffset)) input.TextOffset = textOffset;
            if (DA.GetData(11, ref textSize)) input.TextSize = textSize;
            if (DA.GetData(12, ref textColor)) input.TextColor = textColor;

            DA.SetData(0, new GH_Annotation(input));
        }

        protected override System.Drawing.Bitmap Icon => null;
        public override Guid ComponentGuid => new Guid("53108683-AA93-4D3D-8D04-3062084E74DF");
    }
}
