/*
 * Context states that name where a JSON value sits: array, object, property or plain value.
 */
namespace LitJson
{
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
