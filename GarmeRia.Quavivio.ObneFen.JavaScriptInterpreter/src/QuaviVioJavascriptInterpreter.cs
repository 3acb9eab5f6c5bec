/*
 * Runs caller-supplied JavaScript against a context object using the Jint engine. Each call builds
 * one script from three parts: a getContext function that returns the context serialized to JSON
 * by Json.NET, a wrapper that passes that object to an entry function, and the caller's script,
 * which must define that entry function. A new Engine runs the script, the wrapper is invoked, and
 * its result is converted to a bool or a string. Failures are logged as critical and thrown again.
 */
using System;
using System.Text;
using Jint;
using GarmeRia.Quavivio.ObneFen.Common.Client;
using Newtonsoft.Json;

namespace GarmeRia.Quavivio.ObneFen.JavaScriptInterpreter
{
    public class QuaviVioJavascriptInterpreter : IQuaviVioJavascriptInterpreter
    {
        public IProcessorLogger Logger { get; set; }

         
        public QuaviVioJavascriptInterpreter(IProcessorLogger logger)
        {
            Logger = logger;
        }

        public bool Evaluate(string evaluateJsFunction, QuaviVioJSContext context )
        {
            var evaluateScript = new StringBuilder();

            evaluateScript.AppendLine("function getContext() {" );
            // The JSON text is pasted in as a JavaScript object literal, so the rule sees the
            // context's serialized properties, not the .NET object.
            evaluateScript.AppendLine("	return " +JsonConvert.SerializeObject(context)+";" );
            evaluateScript.AppendLine("}");
            evaluateScript.AppendLine("");
            evaluateScript.AppendLine("function executeIsTrue() {");
            evaluateScript.AppendLine("   var context = getContext();" );
            // evaluateRule is not defined here. The appended evaluateJsFunction must declare it,
            // or invoking executeIsTrue fails and the exception is logged and thrown again.
            evaluateScript.AppendLine("   return evaluateRule(context);" );
            evaluateScript.AppendLine("}" );
            evaluateScript.AppendLine(" " );
            evaluateScript.Append(evaluateJsFunction);


            Logger.Log("Starting to execute js: " +evaluateScript,LogSeverity.Debug);
            try
            {
                // Execute runs the function declarations before the lookup, so executeIsTrue
                // exists when GetValue asks for it. A new Engine per call keeps no state between
                // evaluations.
                var result = new Engine().Execute(evaluateScript.ToString()).GetValue("executeIsTrue").Invoke();
                if (result != null)
                {
                    return result.AsBoolean();
                }
            }
            catch (Exception ex)
            {
                this.Logger.Log("Error evaluating js", ex, LogSeverity.Critical);
                throw ex;
            }

            return false;
        }

        public string EvaluateString(string evaluateJsFunction, QuaviVioJSContext context )
        {
            var evaluateScript = new StringBuilder();

            evaluateScript.AppendLine("function getContext() {");
            evaluateScript.AppendLine("return " +JsonConvert.SerializeObject(context)+";");
            evaluateScript.AppendLine("}");
            evaluateScript.AppendLine("function executeGetString() {");
            evaluateScript.AppendLine("   var context = getContext();");
            // Here the caller's script must define evaluateScript, a different entry name from the
            // evaluateRule that Evaluate calls.
            evaluateScript.AppendLine("   return evaluateScript(context);" );
            evaluateScript.AppendLine("}" );
            evaluateScript.AppendLine(" " );
            evaluateScript.Append(evaluateJsFunction);


            Logger.Log("Starting to execute js: " + evaluateScript,LogSeverity.Debug);
            try
            {
                var result = new Engine().Execute(evaluateScript.ToString()).GetValue("executeGetString").Invoke();
                if (result != null)
                {
                    return result.AsString();
                }
            }
            catch (Exception ex)
            {
                Logger.Log("Error evaluating js", ex, LogSeverity.Critical);
                throw ex;
            }

            // Reached only when Invoke returns null.
            return string.Empty;
        }
    }
}
