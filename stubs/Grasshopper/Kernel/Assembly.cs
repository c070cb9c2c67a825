// Stand-in for Grasshopper (the host can't be had here): what a plug-in assembly tells the host
// about itself, and the hook the host calls first when loading it.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Grasshopper.Kernel
{
    public enum GH_LoadingInstruction
    {
        Proceed,
        Abort
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => GetType().Assembly.GetName().Name;

        public virtual Bitmap Icon => null;

        public virtual string Description => string.Empty;

        public virtual Guid Id => Guid.Empty;

        public virtual string AuthorName => string.Empty;

        public virtual string AuthorContact => string.Empty;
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
        private readonly Dictionary<string, Guid> m_aliases = new Dictionary<string, Guid>(StringComparer.OrdinalIgnoreCase);

        public IReadOnlyDictionary<string, Guid> Aliases => m_aliases;

        /// <summary>
        /// Maps alias to the component with this id; false when the alias is empty or taken.
        /// </summary>
        public bool AddAlias(string alias, Guid id)
        {
            if (string.IsNullOrWhiteSpace(alias) || m_aliases.ContainsKey(alias))
            {
                return false;
            }
            m_aliases.Add(alias, id);
            return true;
        }
    }
}
