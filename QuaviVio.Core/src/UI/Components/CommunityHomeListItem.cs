/*
 * Base for community home list entries: it holds a command and the parameter to pass it when the
 * item is selected, with both setters going through the base class SetProperty.
 */
using GarmeRia.UI.Common.ViewModels;
using System.Windows.Input;

namespace QuaviVio.Core.UI.Components
{
    public abstract class CommunityHomeListItem : NotifyBase
    {
        private ICommand _itemSelectedCommand;
        public ICommand ItemSelectedCommand
        {
            get => _itemSelectedCommand;
            set => SetProperty(ref _itemSelectedCommand, value);
        }

        private object _itemSelectedCommandParameter;
        public object ItemSelectedCommandParameter
        {
            get => _itemSelectedCommandParameter;
            set => SetProperty(ref _itemSelectedCommandParameter, value);
        }
    }
}
