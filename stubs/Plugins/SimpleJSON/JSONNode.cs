// Stand-in for the SimpleJSON plug-in's node classes: only what EEJson_SimpleJSON and JSON.cs call; System.Text.Json parses and writes.
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    /// <summary>
    /// One JSON value; wraps a System.Text.Json node, so wrappers of the same value share it.
    /// </summary>
    public class JSONNode
    {
        protected JsonNode mNode;

        protected JSONNode(JsonNode node)
        {
            mNode = node;
        }

        /// <summary>
        /// Null for empty text and for a bare null; malformed text throws JsonException.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            if (string.IsNullOrWhiteSpace(aJSON))
            {
                return null;
            }
            return Wrap(JsonNode.Parse(aJSON));
        }

        protected static JSONNode Wrap(JsonNode node)
        {
            if (node is JsonObject)
            {
                return new JSONClass(node);
            }
            if (node is JsonArray)
            {
                return new JSONArray(node);
            }
            if (node is JsonValue)
            {
                return new JSONData(node);
            }
            return null;
        }

        /// <summary>
        /// A node already inside another tree is copied, since a System.Text.Json node has one parent.
        /// </summary>
        protected static JsonNode Unwrap(JSONNode aNode)
        {
            if (aNode == null || aNode.mNode == null)
            {
                return null;
            }
            return aNode.mNode.Parent == null ? aNode.mNode : aNode.mNode.DeepClone();
        }

        public virtual JSONNode this[string aKey]
        {
            get { return null; }
            set { }
        }

        public virtual JSONNode this[int aIndex]
        {
            get { return null; }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual string Value
        {
            get { return string.Empty; }
            set { }
        }

        public virtual int AsInt { set { } }
        public virtual long AsLong { set { } }
        public virtual float AsFloat { set { } }
        public virtual double AsDouble { set { } }
        public virtual bool AsBool { set { } }

        public override string ToString()
        {
            return mNode == null ? "null" : mNode.ToJsonString();
        }
    }

    /// <summary>
    /// A JSON object; a missing key or a null value reads as null.
    /// </summary>
    public class JSONClass : JSONNode
    {
        public JSONClass() : base(new JsonObject())
        {
        }

        internal JSONClass(JsonNode node) : base(node)
        {
        }

        public override JSONNode this[string aKey]
        {
            get
            {
                JsonNode node;
                ((JsonObject)mNode).TryGetPropertyValue(aKey, out node);
                return Wrap(node);
            }
            set { mNode[aKey] = Unwrap(value); }
        }

        /// <summary>
        /// The value of the aIndex-th key, in file order.
        /// </summary>
        public override JSONNode this[int aIndex]
        {
            get
            {
                JsonObject obj = (JsonObject)mNode;
                return aIndex < 0 || aIndex >= obj.Count ? null : Wrap(obj.GetAt(aIndex).Value);
            }
        }

        public override int Count
        {
            get { return ((JsonObject)mNode).Count; }
        }
    }

    public class JSONArray : JSONNode
    {
        internal JSONArray(JsonNode node) : base(node)
        {
        }

        public override JSONNode this[int aIndex]
        {
            get
            {
                JsonArray array = (JsonArray)mNode;
                return aIndex < 0 || aIndex >= array.Count ? null : Wrap(array[aIndex]);
            }
        }

        public override int Count
        {
            get { return ((JsonArray)mNode).Count; }
        }
    }

    /// <summary>
    /// A string, number or bool. Value is a string as it is, and otherwise the JSON text (12, 1.5, true).
    /// Setting a value replaces it in its parent too, so the tree it was read from sees the change.
    /// </summary>
    public class JSONData : JSONNode
    {
        internal JSONData(JsonNode node) : base(node)
        {
        }

        public JSONData(string aData) : base(JsonValue.Create(aData)) { }
        public JSONData(int aData) : base(JsonValue.Create(aData)) { }
        public JSONData(long aData) : base(JsonValue.Create(aData)) { }
        public JSONData(float aData) : base(JsonValue.Create(aData)) { }
        public JSONData(double aData) : base(JsonValue.Create(aData)) { }
        public JSONData(bool aData) : base(JsonValue.Create(aData)) { }

        public override string Value
        {
            get { return mNode.GetValueKind() == JsonValueKind.String ? mNode.GetValue<string>() : mNode.ToJsonString(); }
            set { Replace(JsonValue.Create(value)); }
        }

        public override int AsInt { set { Replace(JsonValue.Create(value)); } }
        public override long AsLong { set { Replace(JsonValue.Create(value)); } }
        public override float AsFloat { set { Replace(JsonValue.Create(value)); } }
        public override double AsDouble { set { Replace(JsonValue.Create(value)); } }
        public override bool AsBool { set { Replace(JsonValue.Create(value)); } }

        private void Replace(JsonNode node)
        {
            if (mNode.Parent != null)
            {
                mNode.ReplaceWith(node);
            }
            mNode = node;
        }
    }
}
