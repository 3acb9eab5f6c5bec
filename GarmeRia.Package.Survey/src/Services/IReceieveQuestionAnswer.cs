using System;
using System.Collections.Generic;

namespace GarmeRia.Package.Survey.Services
{
    /// <summary>
    /// Javascript invokes a method on this object sending a completed survey response
    /// </summary>
    public interface IReceieveQuestionAnswer
    {
        /// <summary>
        /// Gets the receive answer.
        /// </summary>
        /// <value>The receive answer.</value>
        Action<string, IDictionary<string, string>> ReceiveAnswer { get; }

        /// <summary>
        /// Called when the page asks to go back to the previous question.
        /// </summary>
        Action ReceivePreviousRequest { get; }

        /// <summary>
        /// One-button dialog. closeAction covers closing without pressing the button.
        /// </summary>
        void AppUserDialog(string title, string message, string ok, Action okAction, Action closeAction);

        /// <summary>
        /// Two-button yes/no dialog with a separate close callback.
        /// </summary>
        void AppUserDialog(string title, string message, string yes, Action yesAction, string no, Action noAction, Action closeAction);
    }
}
