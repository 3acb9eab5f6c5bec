/*
 * Evaluates JavaScript function text against a context, returning a boolean or a string.
 */
namespace GarmeRia.Quavivio.ObneFen.Common.Client
{
    public interface IQuaviVioJavascriptInterpreter
    {
        bool Evaluate(string evaluateJsFunction, QuaviVioJSContext context);
        string EvaluateString(string evaluateJsFunction, QuaviVioJSContext context);
    }
}
