using System.Windows.Controls;
using System.Windows.Data;

namespace EvraTo.Framework.Resource.Controls
{
    /// <summary>
    /// Content control of the views; holds the converters the views read through x:Static.
    /// </summary>
    public class VContentControl : ContentControl
    {
        /// <summary>
        /// Visible (or true) when the bound value holds something: true, a non-empty text or
        /// collection, any other object.
        /// </summary>
        public static readonly IValueConverter ShowItemsOnConditionConverter = new ItemsConditionConverter(true);

        /// <summary>
        /// The opposite of <see cref="ShowItemsOnConditionConverter"/>.
        /// </summary>
        public static readonly IValueConverter HideItemsOnConditionConverter = new ItemsConditionConverter(false);

        /// <summary>
        /// Visible when the bound object is there to validate, collapsed when it is missing.
        /// </summary>
        public static readonly IValueConverter ValidationVisibilityConverter = new ItemsConditionConverter(true);

        /// <summary>
        /// Passes a nullable flag on as a boolean, null reading as false.
        /// </summary>
        public static readonly IValueConverter ReceiveApplicableConverter = new NullableBooleanConverter();

        /// <summary>
        /// Negates a boolean.
        /// </summary>
        public static readonly IValueConverter InverseConverter = new BooleanInverseConverter();
    }
}
