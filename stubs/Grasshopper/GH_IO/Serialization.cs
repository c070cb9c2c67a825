// Stand-in for Grasshopper's GH_IO (the host can't be had here): the writer/reader interfaces
// through which goo and parameters store themselves, and one in-memory chunk implementing both.
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetString(string item_name, string item_value);

        /// <summary>
        /// Creates (or replaces) the nested chunk with this name and index and returns it.
        /// </summary>
        GH_IWriter CreateChunk(string chunk_name, int chunk_index);
    }

    public interface GH_IReader
    {
        string GetString(string item_name);

        /// <summary>
        /// The nested chunk with this name and index, or null when there is none.
        /// </summary>
        GH_IReader FindChunk(string chunk_name, int chunk_index);
    }

    /// <summary>
    /// A named block of string items and nested chunks, kept in memory.
    /// </summary>
    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, string> m_items = new Dictionary<string, string>();
        private readonly Dictionary<string, GH_Chunk> m_chunks = new Dictionary<string, GH_Chunk>();

        // The name is not kept: nothing reads it back.
        public GH_Chunk(string name)
        {
        }

        public void SetString(string item_name, string item_value)
        {
            m_items[item_name] = item_value;
        }

        public string GetString(string item_name)
        {
            return m_items[item_name];
        }

        public GH_IWriter CreateChunk(string chunk_name, int chunk_index)
        {
            var chunk = new GH_Chunk(chunk_name);
            m_chunks[chunk_name + "\u0000" + chunk_index] = chunk;
            return chunk;
        }

        public GH_IReader FindChunk(string chunk_name, int chunk_index)
        {
            return m_chunks.TryGetValue(chunk_name + "\u0000" + chunk_index, out var chunk) ? chunk : null;
        }
    }
}
