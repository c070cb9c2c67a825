// Stand-in for Grasshopper (the host can't be had here): components, their input and output
// parameters, runtime messages, and the data access handed to SolveInstance.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    /// <summary>
    /// Only Warning and Error exist here; Grasshopper's enum also has Blank and Remark.
    /// </summary>
    public enum GH_RuntimeMessageLevel
    {
        Warning,
        Error
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();

        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);

        bool GetDataList<T>(int index, List<T> list);

        bool SetData(int index, object data);

        bool SetDataList(int index, IEnumerable data);
    }

    public abstract class GH_Component : GH_DocumentObject
    {
        private readonly List<(GH_RuntimeMessageLevel Level, string Text)> m_messages = new List<(GH_RuntimeMessageLevel Level, string Text)>();

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            Params = new GH_ComponentParamServer();
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);

        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);

        protected abstract void SolveInstance(IGH_DataAccess DA);

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            m_messages.Add((level, text));
        }

        /// <summary>
        /// The messages of this level added during the last solution, in order.
        /// </summary>
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            return m_messages.Where(m => m.Level == level).Select(m => m.Text).ToList();
        }

        internal override IEnumerable<IGH_Param> InputSources()
        {
            return Params.Input.SelectMany(input => ((GH_DocumentObject)input).InputSources());
        }

        /// <summary>
        /// Runs SolveInstance once per item of the longest item-access input (at least once);
        /// an exception thrown by it becomes an error message.
        /// </summary>
        internal override void Solve()
        {
            m_messages.Clear();
            foreach (var input in Params.Input)
            {
                ((IGH_ParamData)input).CollectData();
            }
            foreach (var output in Params.Output)
            {
                ((IGH_ParamData)output).ClearData();
            }

            // Runs SolveInstance at least once even when an item input is empty; Grasshopper
            // instead skips solving when a required input collects no data and reports a warning.
            int iterations = 1;
            // Items are counted as flat lists with no data-tree paths, unlike Grasshopper, whose
            // parameters hold data trees matched branch by branch.
            foreach (var input in Params.Input)
            {
                if (input.Access == GH_ParamAccess.item)
                {
                    iterations = Math.Max(iterations, input.VolatileData.Count);
                }
            }

            for (int i = 0; i < iterations; i++)
            {
                try
                {
                    SolveInstance(new GH_DataAccess(this, i));
                }
                catch (Exception ex)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + ex.Message);
                }
            }
        }

        private int AddParam(List<IGH_Param> list, IGH_Param param, string name, string nickname, string description, GH_ParamAccess access)
        {
            param.Name = name;
            param.NickName = nickname;
            param.Description = description;
            param.Access = access;
            ((IGH_ParamData)param).Owner = this;
            list.Add(param);
            return list.Count - 1;
        }

        /// <summary>
        /// Adds parameters to one side of a component; the built-in kinds hold raw values.
        /// </summary>
        public abstract class GH_ParamManager
        {
            protected readonly GH_Component m_owner;
            private readonly List<IGH_Param> m_list;

            internal GH_ParamManager(GH_Component owner, List<IGH_Param> list)
            {
                m_owner = owner;
                m_list = list;
            }

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
            {
                return m_owner.AddParam(m_list, parameter, name, nickname, description, access);
            }

            /// <summary>
            /// Adds a built-in parameter; a default value given becomes its persistent data.
            /// </summary>
            protected int AddBuiltIn(string name, string nickname, string description, GH_ParamAccess access, params object[] default_value)
            {
                // Every Add…Parameter here makes the same untyped GH_BuiltInParam holding raw
                // values, unlike Grasshopper, which makes a typed parameter such as Param_Number
                // that converts incoming data to its goo type.
                var param = new GH_BuiltInParam();
                param.SetPersistentData(default_value);
                return AddParameter(param, name, nickname, description, access);
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);

            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access) => AddBuiltIn(name, nickname, description, access);
        }

        public class GH_InputParamManager : GH_ParamManager
        {
            internal GH_InputParamManager(GH_Component owner)
                : base(owner, owner.Params.Input)
            {
            }

            public int ParamCount => m_owner.Params.Input.Count;

            public IGH_Param this[int index] => m_owner.Params.Input[index];

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double default_value) => AddBuiltIn(name, nickname, description, access, default_value);

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string default_value) => AddBuiltIn(name, nickname, description, access, default_value);

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool default_value) => AddBuiltIn(name, nickname, description, access, default_value);

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access, Point3d default_value) => AddBuiltIn(name, nickname, description, access, default_value);

            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access, Vector3d default_value) => AddBuiltIn(name, nickname, description, access, default_value);
        }

        public class GH_OutputParamManager : GH_ParamManager
        {
            internal GH_OutputParamManager(GH_Component owner)
                : base(owner, owner.Params.Output)
            {
            }
        }
    }

    /// <summary>
    /// The data access for one run of SolveInstance: item inputs give the item of this run (a
    /// shorter input repeats its last item), list inputs give all their items, and outputs
    /// collect what is set, in order.
    /// </summary>
    internal sealed class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component m_component;
        private readonly int m_iteration;

        internal GH_DataAccess(GH_Component component, int iteration)
        {
            m_component = component;
            m_iteration = iteration;
        }

        public bool GetData<T>(int index, ref T destination)
        {
            var items = m_component.Params.Input[index].VolatileData;
            if (items.Count == 0 || !GH_DataConversion.TryConvert(items[Math.Min(m_iteration, items.Count - 1)], out T value))
            {
                return false;
            }
            destination = value;
            return true;
        }

        /// <summary>
        /// Adds the input's items to the list, leaving out those that cannot be converted. False
        /// when nothing is given.
        /// </summary>
        public bool GetDataList<T>(int index, List<T> list)
        {
            foreach (var item in m_component.Params.Input[index].VolatileData)
            {
                if (GH_DataConversion.TryConvert(item, out T value))
                {
                    list.Add(value);
                }
            }
            return list.Count > 0;
        }

        public bool SetData(int index, object data)
        {
            ((IGH_ParamData)m_component.Params.Output[index]).AddData(data);
            return true;
        }

        public bool SetDataList(int index, IEnumerable data)
        {
            foreach (var item in data)
            {
                SetData(index, item);
            }
            return true;
        }
    }
}
