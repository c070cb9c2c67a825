// Stand-in for Grasshopper's GH_IO (the host can't be had here): the writer/reader interfaces
// through which goo and parameters store themselves, and one in-memory chunk implementing both.
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetString(string item_name, string item_value);

        void SetInt32(string item_name, int item_value);

        /// <summary>
        /// Creates (or replaces) the nested chunk with this name and index and returns it.
        /// </summary>
        GH_IWriter CreateChunk(string chunk_name, int chunk_index);
    }

    public interface GH_IReader
    {
        /// <summary>
        /// The stored string, or null when no item of that name was written.
        /// </summary>
        string GetString(string item_name);

        /// <summary>
        /// The stored integer, or 0 when no item of that name was written.
        /// </summary>
        int GetInt32(string item_name);

        bool ItemExists(string item_name);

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

        public GH_Chunk(string name)
            : this(name, 0)
        {
        }

        public GH_Chunk(string name, int index)
        {
            Name = name;
            Index = index;
        }

        public string Name { get; }

        public int Index { get; }

        public int ItemCount => m_items.Count;

        public int ChunkCount => m_chunks.Count;

        public void SetString(string item_name, string item_value)
        {
            m_items[item_name] = item_value;
        }

        public string GetString(string item_name)
        {
            return m_items.TryGetValue(item_name, out var value) ? value : null;
        }

        public void SetInt32(string item_name, int item_value)
        {
            m_items[item_name] = item_value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        public int GetInt32(string item_name)
        {
            var text = GetString(item_name);
            return text == null ? 0 : int.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
        }

        public bool ItemExists(string item_name)
        {
            return m_items.ContainsKey(item_name);
        }

        public GH_IWriter CreateChunk(string chunk_name, int chunk_index)
        {
            var chunk = new GH_Chunk(chunk_name, chunk_index);
            m_chunks[Key(chunk_name, chunk_index)] = chunk;
            return chunk;
        }

        public GH_IReader FindChunk(string chunk_name, int chunk_index)
        {
            return m_chunks.TryGetValue(Key(chunk_name, chunk_index), out var chunk) ? chunk : null;
        }

        private static string Key(string name, int index)
        {
            return name + "\u0000" + index;
        }
    }
}
