/*
 * Conversion callbacks: an untyped internal form and a typed public TJson-to-TValue form.
 */
namespace LitJson
{
    internal delegate object ImporterFunc(object input);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
