// Stand-in for Grasshopper (the host can't be had here): components, their input and output
// parameters, runtime messages, and the data access handed to SolveInstance.
using System;
using System.Collections;
using System.Collections.Generic;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public enum GH_RuntimeMessageLevel
    {
        Blank,
        Remark,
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
        /// <summary>
        /// Index of the current run of SolveInstance within this solution.
        /// </summary>
        int Iteration { get; }

        bool GetData<T>(int index, ref T destination);

        bool GetDataList<T>(int index, List<T> list);

        bool SetData(int index, object data);

        bool SetDataList(int index, IEnumerable data);
    }

    public abstract class GH_Component : GH_DocumentObject
    {
        private readonly Dictionary<GH_RuntimeMessageLevel, List<string>> m_messages = new Dictionary<GH_RuntimeMessageLevel, List<string>>();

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
            if (!m_messages.TryGetValue(level, out var list))
            {
                list = new List<string>();
                m_messages[level] = list;
            }
            list.Add(text);
        }

        /// <summary>
        /// The messages of this level added during the last solution, in order.
        /// </summary>
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            return m_messages.TryGetValue(level, out var list) ? new List<string>(list) : new List<string>();
        }

        internal override IEnumerable<IGH_Param> InputSources()
        {
            foreach (var input in Params.Input)
            {
                foreach (var source in input.Sources)
                {
                    yield return source;
                }
            }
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

            int iterations = 1;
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
            if (!(param is IGH_ParamData data))
            {
                throw new ArgumentException("Only parameters derived from GH_Param<T> can be added to a component.", nameof(param));
            }
            param.Name = name;
            param.NickName = nickname;
            param.Description = description;
            param.Access = access;
            data.Owner = this;
            list.Add(param);
            return list.Count - 1;
        }

        private static IGH_Param BuiltIn(string guid, string name, string nickname, string description, GH_ParamAccess access)
        {
            return new GH_BuiltInParam(new Guid(guid), name, nickname, description, access);
        }

        public class GH_InputParamManager
        {
            private readonly GH_Component m_owner;

            internal GH_InputParamManager(GH_Component owner)
            {
                m_owner = owner;
            }

            public int ParamCount => m_owner.Params.Input.Count;

            public IGH_Param this[int index] => m_owner.Params.Input[index];

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
            {
                return m_owner.AddParam(m_owner.Params.Input, parameter, name, nickname, description, access);
            }

            private int AddBuiltIn(string guid, string name, string nickname, string description, GH_ParamAccess access, bool hasDefault, object defaultValue)
            {
                var param = BuiltIn(guid, name, nickname, description, access);
                if (hasDefault)
                {
                    param.SetPersistentData(defaultValue);
                }
                return AddParameter(param, name, nickname, description, access);
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(NumberGuid, name, nickname, description, access, false, null);
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double default_value)
            {
                return AddBuiltIn(NumberGuid, name, nickname, description, access, true, default_value);
            }

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(IntegerGuid, name, nickname, description, access, false, null);
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(TextGuid, name, nickname, description, access, false, null);
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string default_value)
            {
                return AddBuiltIn(TextGuid, name, nickname, description, access, true, default_value);
            }

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(BooleanGuid, name, nickname, description, access, false, null);
            }

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool default_value)
            {
                return AddBuiltIn(BooleanGuid, name, nickname, description, access, true, default_value);
            }

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(PointGuid, name, nickname, description, access, false, null);
            }

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access, Point3d default_value)
            {
                return AddBuiltIn(PointGuid, name, nickname, description, access, true, default_value);
            }

            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(VectorGuid, name, nickname, description, access, false, null);
            }

            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access, Vector3d default_value)
            {
                return AddBuiltIn(VectorGuid, name, nickname, description, access, true, default_value);
            }

            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(PlaneGuid, name, nickname, description, access, false, null);
            }

            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(CurveGuid, name, nickname, description, access, false, null);
            }

            public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(GeometryGuid, name, nickname, description, access, false, null);
            }

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(GenericGuid, name, nickname, description, access, false, null);
            }

            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(ColourGuid, name, nickname, description, access, false, null);
            }
        }

        public class GH_OutputParamManager
        {
            private readonly GH_Component m_owner;

            internal GH_OutputParamManager(GH_Component owner)
            {
                m_owner = owner;
            }

            public int ParamCount => m_owner.Params.Output.Count;

            public IGH_Param this[int index] => m_owner.Params.Output[index];

            public int AddParameter(IGH_Param parameter, string name, string nickname, string description, GH_ParamAccess access)
            {
                return m_owner.AddParam(m_owner.Params.Output, parameter, name, nickname, description, access);
            }

            private int AddBuiltIn(string guid, string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddParameter(BuiltIn(guid, name, nickname, description, access), name, nickname, description, access);
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(NumberGuid, name, nickname, description, access);
            }

            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(IntegerGuid, name, nickname, description, access);
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(TextGuid, name, nickname, description, access);
            }

            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(BooleanGuid, name, nickname, description, access);
            }

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(PointGuid, name, nickname, description, access);
            }

            public int AddVectorParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(VectorGuid, name, nickname, description, access);
            }

            public int AddPlaneParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(PlaneGuid, name, nickname, description, access);
            }

            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(CurveGuid, name, nickname, description, access);
            }

            public int AddGeometryParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(GeometryGuid, name, nickname, description, access);
            }

            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(GenericGuid, name, nickname, description, access);
            }

            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access)
            {
                return AddBuiltIn(ColourGuid, name, nickname, description, access);
            }
        }

        // Identifiers of the built-in parameter kinds.
        private const string NumberGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a01";
        private const string IntegerGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a02";
        private const string TextGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a03";
        private const string BooleanGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a04";
        private const string PointGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a05";
        private const string VectorGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a06";
        private const string PlaneGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a07";
        private const string CurveGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a08";
        private const string GeometryGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a09";
        private const string GenericGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a0a";
        private const string ColourGuid = "6a1f1a3c-2b0d-4c55-9b8e-0d3f6c1e7a0b";
    }

    /// <summary>
    /// The data access for one run of SolveInstance: item inputs give the item of this run (a
    /// shorter input repeats its last item), list inputs give all their items (GetData on one
    /// gives its first), and outputs collect what is set, in order.
    /// </summary>
    internal sealed class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component m_component;

        internal GH_DataAccess(GH_Component component, int iteration)
        {
            m_component = component;
            Iteration = iteration;
        }

        public int Iteration { get; }

        public bool GetData<T>(int index, ref T destination)
        {
            if (index < 0 || index >= m_component.Params.Input.Count)
            {
                return false;
            }
            var input = m_component.Params.Input[index];
            var items = input.VolatileData;
            if (items.Count == 0)
            {
                return false;
            }
            var item = input.Access == GH_ParamAccess.item ? items[Math.Min(Iteration, items.Count - 1)] : items[0];
            if (!GH_DataConversion.TryConvert(item, out T value))
            {
                return false;
            }
            destination = value;
            return true;
        }

        /// <summary>
        /// Replaces the list's content with the input's items. Null items stay as null where T
        /// allows it; items that cannot be converted are left out. False when nothing is given.
        /// </summary>
        public bool GetDataList<T>(int index, List<T> list)
        {
            if (list == null || index < 0 || index >= m_component.Params.Input.Count)
            {
                return false;
            }
            list.Clear();
            bool nullable = default(T) == null;
            foreach (var item in m_component.Params.Input[index].VolatileData)
            {
                if (item == null)
                {
                    if (nullable)
                    {
                        list.Add(default(T));
                    }
                    continue;
                }
                if (GH_DataConversion.TryConvert(item, out T value))
                {
                    list.Add(value);
                }
            }
            return list.Count > 0;
        }

        public bool SetData(int index, object data)
        {
            if (index < 0 || index >= m_component.Params.Output.Count)
            {
                return false;
            }
            ((IGH_ParamData)m_component.Params.Output[index]).AddData(data);
            return true;
        }

        public bool SetDataList(int index, IEnumerable data)
        {
            if (index < 0 || index >= m_component.Params.Output.Count)
            {
                return false;
            }
            var output = (IGH_ParamData)m_component.Params.Output[index];
            if (data != null)
            {
                foreach (var item in data)
                {
                    output.AddData(item);
                }
            }
            return true;
        }
    }
}
