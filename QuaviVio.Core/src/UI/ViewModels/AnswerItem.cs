using GarmeRia.Package.CommunityPolls.Network;
using GarmeRia.UI.Common.ViewModels;
using Xamarin.Forms;

namespace QuaviVio.Core.UI.ViewModels
{
    /// <summary>
    /// Bindable item for one poll answer. Count, Sum and Percent are set independently and never
    /// derived from each other here, so whoever fills them must keep Percent consistent with Count
    /// over Sum.
    /// </summary>
    public class AnswerItem : NotifyBase
    {
        /// <summary>
        /// Each setter goes through SetProperty with the property name, so bindings are told of
        /// changes; Stats is a plain property and raises no notification.
        /// </summary>
        private Color _color;
        private string _text;
        private int _count;
        private int _sum;
        private float _percent;

        /// <summary>
        /// The color for the mark this answer makes.
        /// </summary>
        public Color Color
        {
            get => _color;
            set => SetProperty(ref _color, value, nameof(Color));
        }

        /// <summary>
        /// The text of this answer
        /// </summary>
        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value, nameof(Text));
        }

        /// <summary>
        /// The number this answer has been chosen
        /// </summary>
        public int Count
        {
            get => _count;
            set => SetProperty(ref _count, value, nameof(Count));
        }

        /// <summary>
        /// The number of total counts for the question this answer belongs with
        /// </summary>
        public int Sum
        {
            get => _sum;
            set => SetProperty(ref _sum, value, nameof(Sum));
        }
        
        /// <summary>
        /// The precentage of the choice this answer has over the selection
        /// </summary>
        public float Percent
        {
            // Nothing checks the range; Sum of zero must be handled by the caller before computing
            // a value like Count 3 of Sum 12 giving 25.
            get => _percent;
            set => SetProperty(ref _percent, value, nameof(Percent));
        }
        
        /// <summary>
        /// The statistics for this answer
        /// </summary>
        public Stats Stats { get; set; }
    }
}
