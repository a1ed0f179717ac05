// Stand-in for the SimpleJSON library: the members AvatarController calls, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        public static JSONNode Parse(string text) => new JSONNode(JsonDocument.Parse(text).RootElement);
    }

    public class JSONNode
    {
        private readonly JsonElement element;

        public JSONNode(JsonElement element)
        {
            this.element = element;
        }

        public JSONNode this[string key] => new JSONNode(element.GetProperty(key));

        public JSONNode this[int index] => new JSONNode(element[index]);

        public IEnumerable<JSONNode> Children => element.EnumerateArray().Select(child => new JSONNode(child));

        public int AsInt => element.GetInt32();

        public float AsFloat => element.GetSingle();

        public JSONNode AsArray => this;

        public static explicit operator string(JSONNode node) => node.element.GetString();

        public override string ToString() => element.ToString();
    }
}
