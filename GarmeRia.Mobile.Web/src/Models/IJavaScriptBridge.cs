/*
 * A registry of JavaScript callbacks. Callbacks can be added, looked up by JavaScript method name,
 * listed and counted. They can be removed either by instance or by name.
 */
using System.Collections.Generic;

namespace GarmeRia.Mobile.Web.Models
{

  public interface IJavaScriptBridge
  {
    void AddJavaScriptCallback(JavaScriptCallback jsCallback);
    JavaScriptCallback GetJavaScriptCallback(string jsMethod);
    IEnumerable<JavaScriptCallback> GetJavaScriptCallbacks();
    void RemoveJavaScriptCallback(JavaScriptCallback jsCallback);
    void RemoveJavaScriptCallback(string jsMethod);

    int JavaScriptCallbackCount { get; }
  }
}
