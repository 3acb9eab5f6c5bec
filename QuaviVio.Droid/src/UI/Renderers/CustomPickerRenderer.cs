/*
 * Replaces the default Android renderer for every Xamarin.Forms Picker. It gives the underlying
 * EditText a drop-down arrow at its end and a thin gray rectangular border. The style is applied
 * again whenever the element or any of its properties changes.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Graphics.Drawables.Shapes;
using Android.OS;
using Android.Widget;
using QuaviVio.Driod;
using QuaviVio.Droid;
using QuaviVio.Driod.UI.Renderers;
using Xamarin.Forms.Platform.Android;
using PickerRenderer = Xamarin.Forms.Platform.Android.PickerRenderer;

[assembly: Xamarin.Forms.ExportRenderer(typeof(Xamarin.Forms.Picker), typeof(CustomPickerRenderer))]
namespace QuaviVio.Driod.UI.Renderers
{
    public class CustomPickerRenderer : PickerRenderer
    {
        /// <summary>
        /// Used when no context is passed; it depends on MainActivity.Instance already being set.
        /// </summary>
        public CustomPickerRenderer():base(MainActivity.Instance)
        {
        }

        public CustomPickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);
            SetControlStyle();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            SetControlStyle();
        }

        private void SetControlStyle()
        {
            if (Control != null)
            {
                Drawable dropDownImg = Resources.GetDrawable(Resource.Drawable.downarrow);
                dropDownImg.SetBounds(5, 5, 5, 5);

                // The arrow goes in the end slot, which is on the right in left-to-right layouts
                // and on the left in right-to-left layouts.
                Control.SetCompoundDrawablesRelativeWithIntrinsicBounds(null, null, dropDownImg, null);
          
            }
            SetBackgroudShape();
        }

        private void SetBackgroudShape()
        {
            if (Control != null)
            {
                EditText editText = Control;
                // A stroked rectangle outlines the field and replaces its whole background.
                ShapeDrawable border = new ShapeDrawable(new RectShape());
                border.Paint.Color = Xamarin.Forms.Color.Gray.ToAndroid();
                border.Paint.SetStyle(Paint.Style.Stroke);
                editText.Background = border;
            }
        }
    }
}
