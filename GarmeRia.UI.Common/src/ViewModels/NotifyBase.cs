using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GarmeRia.UI.Common.ViewModels
{
    /// <summary>
    /// Base of the view models and page controllers: a property setter calls SetProperty, which
    /// stores a changed value and tells the watchers (PropertyChanged subscribers such as bindings)
    /// and then the model itself through OnPropertyHasChanged.
    /// </summary>
    public class NotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns false and notifies nobody when the value equals the stored one, so a setter
        /// that is handed its current value raises no change.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }

            field = value;
            NotifyWatchers(propertyName);
            return true;
        }

        /// <summary>
        /// Without an argument the calling member's name is used, so a property setter notifies
        /// its own property.
        /// </summary>
        protected virtual void NotifyWatchers([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            OnPropertyHasChanged(propertyName);
        }

        /// <summary>
        /// Called after the watchers have been told of a change; derived models override it to
        /// react to their own properties.
        /// </summary>
        public virtual void OnPropertyHasChanged(string propertyName)
        {
        }

        /// <summary>
        /// Hands this model to the state action, typed as the caller asked for it, so the caller
        /// can set it up before it is bound to its view. A null action does nothing.
        /// </summary>
        public void SetState<T>(Action<T> state)
        {
            state?.Invoke((T)(object)this);
        }
    }
}
