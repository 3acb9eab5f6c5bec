/*
 * Pairs a JavaScript method name with the action that receives a string.
 */
using System;

namespace GarmeRia.Mobile.Web.Models
{
    public class JavaScriptCallback : IJavaScriptCallback
    {
        public string JavaScriptMethod { get; set; }

        public Action<string> CallbackAction { get; set; }
    }
}
