/*
 * A list cell whose whole view is one ExpandableItem, created in the constructor and kept in Item.
 * The cell declares bindable properties for the expanded state, title, stack source, template,
 * footer, and the commands and parameters for each. Each property's change callback casts the new
 * value and copies it onto the same-named property of that item. The item therefore only ever
 * receives values through these callbacks. Expanded is declared two-way, but the shown callbacks
 * only push values from the cell to the item.
 */
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    public class ExpandableItemCell : ViewCell
    {
        /// <summary>
        /// The wrapped view that every change callback writes to; it is assigned once in the
        /// constructor and never replaced.
        /// </summary>
        public ExpandableItem Item { get; }

        public ExpandableItemCell()
        {
            // Bindable-property callbacks run only when a value actually changes. The item
            // therefore keeps its own defaults until a binding or setter supplies a different
            // value, for example Expanded set to true.
            Item = new ExpandableItem();
            View = Item;
        }

        /// <summary>
        /// Goes through GetValue/SetValue so that setting Title from code raises TitleChanged just
        /// as a binding would.
        /// </summary>
        public View Title
        {
            get { return (View)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Like Title, setting this runs StackTemplateChanged, which forwards the template to the
        /// item.
        /// </summary>
        public DataTemplate StackTemplate
        {
            get { return (DataTemplate)GetValue(StackTemplateProperty); }
            set { SetValue(StackTemplateProperty, value); }
        }

        /// <summary>
        /// Each callback assumes bindable is this cell type and newValue has the declared property
        /// type. Expanded's value is unboxed to bool and cannot be null, because its default is
        /// false.
        /// </summary>
        private static void ExpandedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.Expanded = (bool) newValue;
        }

        private static void TitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.Title = (View) newValue;
        }

        private static void TitleCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.TitleCommand = (ICommand) newValue;
        }

        /// <summary>
        /// Command parameters are forwarded as plain objects with no cast, so any value, including
        /// null, reaches the item unchanged.
        /// </summary>
        private static void TitleCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.TitleCommandParameter = newValue;
        }

        /// <summary>
        /// A null source passes through the cast, so clearing the binding also clears the item's
        /// stack source.
        /// </summary>
        private static void StackSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.StackSource = (IList) newValue;
        }

        private static void StackTemplateChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.StackTemplate = (DataTemplate) newValue;
        }

        private static void StackCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.StackCommand = (ICommand) newValue;
        }

        private static void StackCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.StackCommandParameter = newValue;
        }

        private static void FooterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.Footer = (View) newValue;
        }

        private static void FooterCommandChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.FooterCommand = (ICommand) newValue;
        }

        private static void FooterCommandParameterChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ExpandableItemCell)bindable).Item.FooterCommandParameter = newValue;
        }

        /// <summary>
        /// The arguments are name, value type, declaring type, default, default binding mode, no
        /// validation callback, and the change callback that forwards to Item.
        /// </summary>
        public static readonly BindableProperty ExpandedProperty = BindableProperty.Create("Expanded", typeof(bool), typeof(ExpandableItemCell), false, BindingMode.TwoWay, null, ExpandedChanged);
        /// <summary>
        /// default(View) is null, so the item's title is only touched once a view is supplied.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(View), typeof(ExpandableItemCell), default(View), BindingMode.OneWay, null, TitleChanged);
        public static readonly BindableProperty TitleCommandProperty = BindableProperty.Create("TitleCommand", typeof(ICommand), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, TitleCommandChanged);
        public static readonly BindableProperty TitleCommandParameterProperty = BindableProperty.Create("TitleCommandParameter", typeof(object), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, TitleCommandParameterChanged);
        public static readonly BindableProperty StackSourceProperty = BindableProperty.Create("StackSource", typeof(IList), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, StackSourceChanged);
        public static readonly BindableProperty StackTemplateProperty = BindableProperty.Create("StackTemplate", typeof(DataTemplate), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, StackTemplateChanged);
        public static readonly BindableProperty StackCommandProperty = BindableProperty.Create("StackCommand", typeof(ICommand), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, StackCommandChanged);
        public static readonly BindableProperty StackCommandParameterProperty = BindableProperty.Create("StackCommandParameter", typeof(object), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, StackCommandParameterChanged);
        public static readonly BindableProperty FooterProperty = BindableProperty.Create("Footer", typeof(View), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, FooterChanged);
        public static readonly BindableProperty FooterCommandProperty = BindableProperty.Create("FooterCommand", typeof(ICommand), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, FooterCommandChanged);
        public static readonly BindableProperty FooterCommandParameterProperty = BindableProperty.Create("FooterCommandParameter", typeof(object), typeof(ExpandableItemCell), null, BindingMode.OneWay, null, FooterCommandParameterChanged);
    }
}
