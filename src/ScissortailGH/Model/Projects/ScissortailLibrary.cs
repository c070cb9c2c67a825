/*
 * Holds named frame numbers and named sequences in two case-sensitive dictionaries. The add
 * methods insert or overwrite, so the last definition of a name wins. The get methods index
 * directly and throw KeyNotFoundException for unknown names.
 */
using Scissortail.Model.Sequence;
using System.Collections.Generic;

namespace ScissortailGH.Model.Projects
{
    public class ScissortailLibrary
    {
        public Dictionary<string, int> Frames { get; private set; } = new Dictionary<string, int>();
        public Dictionary<string, ISequence> Sequences { get; private set; } = new Dictionary<string, ISequence>();
        public ScissortailLibrary()
        {
        }

        public int GetFrame(string name)
        {
            return Frames[name];
        }

        /// <summary>
        /// Redefining a name replaces its number: AddFrame("Intro", 10) then AddFrame("Intro", 24)
        /// leaves Intro at 24. A null name throws.
        /// </summary>
        public void AddFrame(string name, int value)
        {
            if (Frames.ContainsKey(name))
            {
                Frames[name] = value;
            }
            else
            {
                Frames.Add(name, value);
            }
        }

        public ISequence GetSequence(string name)
        {
            return Sequences[name];
        }

        public void AddSequence(string name, ISequence value)
        {
            if (Sequences.ContainsKey(name))
            {
                Sequences[name] = value;
            }
            else
            {
                Sequences.Add(name, value);
            }
        }

    }
}
