using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
    /// <summary>
    /// Tag byte that starts each node in the binary form.
    /// </summary>
    public enum JSONBinaryTag
    {
        Array = 1
    }

    /// <summary>
    /// Base of all JSON nodes. A plain node has no children: reads give null, writes are ignored.
    /// </summary>
    public abstract class JSONNode
    {
        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual void Add(string aKey, JSONNode aItem)
        {
        }

        public virtual JSONNode Remove(int aIndex)
        {
            return null;
        }

        public virtual JSONNode Remove(JSONNode aNode)
        {
            return aNode;
        }

        public virtual IEnumerable<JSONNode> Childs
        {
            get { yield break; }
        }

        public virtual string ToString(string aPrefix)
        {
            return ToString();
        }

        public virtual void Serialize(BinaryWriter aWriter)
        {
        }
    }

    /// <summary>
    /// Stands for a child that does not exist yet. The first value written into it makes a new
    /// JSONArray holding that value and adds the array to the node it came from; later writes go
    /// into the same array.
    /// </summary>
    public class JSONLazyCreator : JSONNode
    {
        private readonly JSONNode m_Node;
        private JSONArray m_Created;

        public JSONLazyCreator(JSONNode aNode)
        {
            m_Node = aNode;
        }

        private JSONArray Create()
        {
            if (m_Created == null)
            {
                m_Created = new JSONArray();
                m_Node.Add("", m_Created);
            }
            return m_Created;
        }

        public override JSONNode this[int aIndex]
        {
            get { return m_Created != null ? m_Created[aIndex] : new JSONLazyCreator(this); }
            set { Create()[aIndex] = value; }
        }

        public override JSONNode this[string aKey]
        {
            get { return m_Created != null ? m_Created[aKey] : new JSONLazyCreator(this); }
            set { Create()[aKey] = value; }
        }

        public override void Add(string aKey, JSONNode aItem)
        {
            Create().Add(aKey, aItem);
        }

        public override string ToString()
        {
            return m_Created != null ? m_Created.ToString() : "";
        }
    }
}
