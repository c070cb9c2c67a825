using Grasshopper;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System;
using System.Drawing;

namespace Scissortail
{
    /// <summary>
    /// Assembly metadata that Grasshopper reads to list this plugin.
    /// </summary>
    public class ScissortailInfo : GH_AssemblyInfo
    {
        public override string Name => "Scissortail";

        //Return a 24x24 pixel bitmap to represent this GHA library.
        public override Bitmap Icon => null;

        //Return a short string describing the purpose of this GHA library.
        public override string Description => "Animation framework for Grasshopper";

        /// <summary>
        /// This GUID identifies the plugin assembly to Grasshopper and must stay fixed between
        /// releases.
        /// </summary>
        public override Guid Id => new Guid("B7C8776C-2FB5-4217-B350-D8BC1F200E06");

        //Return a string identifying you or your company.
        public override string AuthorName => "Sample Vendor";

        //Return a string representing your preferred contact details.
        public override string AuthorContact => "contact@sample-vendor.example";
    }
}
