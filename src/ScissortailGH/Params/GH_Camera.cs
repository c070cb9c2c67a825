using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ScissortailGH.Model.Animation;
using System.Text;
using System.Text.Json;

namespace ScissortailGH.Params
{
    /// <summary>
    /// Grasshopper wrapper for a Camera, so it can flow between components and be saved in a
    /// document.
    /// </summary>
    public class GH_Camera : GH_Goo<Camera>
    {
        /// <summary>
        /// Valid only while it holds a camera.
        /// </summary>
        public override bool IsValid => Value != null;
        public override string TypeName => "Scissortail Camera";
        public override string TypeDescription => "Scissortail Camera";
        public GH_Camera()
        {
        }

        public GH_Camera(Camera camera)
        : base(camera)
        {
        }

        public override IGH_Goo Duplicate()
        {
            // The new wrapper holds the same Camera reference, so changes to that camera show
            // through both.
            return new GH_Camera(Value);
        }

        public override string ToString()
        {
            return Value == null ? "Null" : Value.ToString();
        }

        /// <summary>
        /// This method allows your data type to be written to GH.
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool Write(GH_IWriter writer)
        {
            // The camera is stored as a single JSON string under the key "value"; Read must use
            // the same key and format.
            var s = JsonSerializer.Serialize(Value);
            writer.SetString("value", s);
            return true;
        }
        
        /// <summary>
        /// This method allows you to read your data type from GH.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public override bool Read(GH_IReader reader)
        {
            var s = reader.GetString("value");
            // Documents saved before this format, or with a damaged string, make the deserializer
            // throw instead of returning false.
            Value = JsonSerializer.Deserialize<Camera>(s);
            return true;
        }

        public override bool CastFrom(object source)
        {
            if (source == null)
            {
                return false;
            }

            if (source is Camera cam)
            {
                Value = cam;
                return true;
            }
            
            // Takes the Camera from any goo that wraps one, not only a GH_Camera.
            if (source is GH_Goo<Camera> goo)
            {
                Value = goo.Value;
                return true;
            }
            return false;
        }
    }
}
