/*
 * Static entry point that hands a JSON string straight to JSONNode.Parse and returns the root
 * node.
 */
namespace SimpleJSON {
    public static class JSON {

        public static JSONNode Parse(string aJSON) {
            return JSONNode.Parse(aJSON);
        }
    }
}
