using Grasshopper.Kernel;

namespace STUDIO.GH.Components
{
    /// <summary>
    /// Base of every Scissortail component. It holds no licence check of its own, only the name.
    /// </summary>
    public abstract class STUDIOLicensedComponent : GH_Component
    {
        protected STUDIOLicensedComponent(string name, string nickname, string description, string category, string subCategory)
          : base(name, nickname, description, category, subCategory)
        {
        }
    }
}
