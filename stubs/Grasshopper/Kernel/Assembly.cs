// Stand-in for Grasshopper (the host can't be had here): what a plug-in assembly tells the host
// about itself, and the hook the host calls first when loading it.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Grasshopper.Kernel
{
    public enum GH_LoadingInstruction
    {
        Proceed
    }

    public abstract class GH_AssemblyInfo
    {
        public abstract string Name { get; }

        public abstract Bitmap Icon { get; }

        public abstract string Description { get; }

        public abstract Guid Id { get; }

        public abstract string AuthorName { get; }

        public abstract string AuthorContact { get; }
    }

    public abstract class GH_AssemblyPriority
    {
        public abstract GH_LoadingInstruction PriorityLoad();
    }

    /// <summary>
    /// The host's register of component aliases (short names typed on the canvas).
    /// </summary>
    public class GH_ComponentServer
    {
        public Dictionary<string, Guid> Aliases { get; } = new Dictionary<string, Guid>();

        /// <summary>
        /// Maps alias to the component with this id.
        /// </summary>
        public bool AddAlias(string alias, Guid id)
        {
            Aliases[alias] = id;
            return true;
        }
    }
}
