/*
 * Callback shape for writing an untyped object to a JsonWriter during export.
 */
namespace LitJson
{
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
}
