using Xamarin.Forms;

namespace GarmeRia.UI.Common.Components
{
    /// <summary>
    /// Shows the steps of a multi-step flow as numbered marks in a row, e.g. 1 2 3 for StepCount
    /// 3. Steps up to and including StepAt are drawn in DefaultStepDoneColor, the rest in
    /// DefaultStepColor.
    /// </summary>
    public class StepCounter : Grid
    {
        public static readonly Color DefaultStepColor = Color.LightGray;
        public static readonly Color DefaultStepDoneColor = Color.FromHex("#077891");

        public static readonly BindableProperty StepAtProperty = BindableProperty.Create("StepAt", typeof(int), typeof(StepCounter), 0, BindingMode.OneWay, propertyChanged: StepsChanged);
        public static readonly BindableProperty StepCountProperty = BindableProperty.Create("StepCount", typeof(int), typeof(StepCounter), 0, BindingMode.OneWay, propertyChanged: StepsChanged);

        public StepCounter()
        {
            ColumnSpacing = 10;
        }

        public int StepAt
        {
            get => (int)GetValue(StepAtProperty);
            set => SetValue(StepAtProperty, value);
        }

        public int StepCount
        {
            get => (int)GetValue(StepCountProperty);
            set => SetValue(StepCountProperty, value);
        }

        private static void StepsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((StepCounter)bindable).DrawSteps();
        }

        /// <summary>
        /// Rebuilds the row: one equal column and one numbered mark per step.
        /// </summary>
        private void DrawSteps()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            for (var step = 1; step <= StepCount; step++)
            {
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                Children.Add(new Label
                {
                    Text = step.ToString(),
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = Color.White,
                    BackgroundColor = step <= StepAt ? DefaultStepDoneColor : DefaultStepColor,
                    HeightRequest = 30
                }, step - 1, 0);
            }
        }
    }
}
