/*
 * A registry of callbacks keyed by their JavaScript method name, with one callback per name.
 * Adding checks the name and the action and rejects duplicates with ArgumentException. Looking up
 * or removing an unknown name returns null or does nothing. Keys compare exactly and
 * case-sensitively.
 */
using GarmeRia.Mobile.Web.Renderers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarmeRia.Mobile.Web.Models
{
    public class JavaScriptBridge : IJavaScriptBridge
    {
        public int JavaScriptCallbackCount {  get { return _callbacks.Count; } }
        private Dictionary<string, JavaScriptCallback> _callbacks = new Dictionary<string, JavaScriptCallback>();

        /// <summary>
        /// jsCallback must be non-null, its name must not be blank and its action must be set.
        /// Registering "save" twice throws on the second call rather than replacing the first.
        /// </summary>
        public void AddJavaScriptCallback(JavaScriptCallback jsCallback)
        {
            if (string.IsNullOrWhiteSpace(jsCallback.JavaScriptMethod))
            {
                throw new ArgumentException("The provided JavaScriptCallback does not have a method name.");
            }

            if (jsCallback.CallbackAction == null)
            {
                throw new ArgumentException($"The provided JavaScriptCallback does not have a {nameof(JavaScriptCallback.CallbackAction)} set");
            }

            if (_callbacks.ContainsKey(jsCallback.JavaScriptMethod))
            {
                throw new ArgumentException($"A {nameof(JavaScriptCallback)} has already been added with the method name {jsCallback.JavaScriptMethod}");
            }

            _callbacks.Add(jsCallback.JavaScriptMethod, jsCallback);
        }

        /// <summary>
        /// jsMethod must not be null, since the dictionary rejects null keys.
        /// </summary>
        public JavaScriptCallback GetJavaScriptCallback(string jsMethod)
        {
            if(_callbacks.ContainsKey(jsMethod))
            {
                return _callbacks[jsMethod];
            }
            return null;
        }

        /// <summary>
        /// Returns a copied list, so the caller may change it without affecting the registry; the
        /// list is empty when nothing is registered.
        /// </summary>
        public IEnumerable<JavaScriptCallback> GetJavaScriptCallbacks()
        {
            if (_callbacks.Count > 0)
            {
                return _callbacks.Values.ToList();
            }
            return new List<JavaScriptCallback>();
        }

        /// <summary>
        /// Removal is by name only, so whatever callback is registered under that method name is
        /// removed, even a different instance.
        /// </summary>
        public void RemoveJavaScriptCallback(JavaScriptCallback jsCallback)
        {
            if (jsCallback == null)
            {
                throw new ArgumentNullException($"{nameof(jsCallback)} can not be null.");
            }
            if (string.IsNullOrWhiteSpace(jsCallback.JavaScriptMethod))
            {
                throw new ArgumentException($"{nameof(jsCallback)} does not have a method.");
            }

            RemoveJavaScriptCallback(jsCallback.JavaScriptMethod);
        }

        public void RemoveJavaScriptCallback(string jsMethod)
        {
            if(_callbacks.ContainsKey(jsMethod))
            {
                _callbacks.Remove(jsMethod);
            }
        }
    }
}
