/*
 * Pairs a JavaScript method name with an action taking a string.
 */
using System;

namespace GarmeRia.Mobile.Web.Models
{

  public interface IJavaScriptCallback
  {
    string JavaScriptMethod { get; }
    Action<string> CallbackAction { get; }
  }
}
