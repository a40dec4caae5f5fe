using System;
using System.Windows;
using System.Windows.Markup;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Gives a size that follows the screen: the basic size on screens narrower than 1600 pixels, the default size
    /// otherwise.
    /// </summary>
    [MarkupExtensionReturnType(typeof(double))]
    public class MultiScreenSize : MarkupExtension
    {
        /// <summary>
        /// Gets or sets the size on small screens.
        /// </summary>
        public double BasicSize { get; set; }

        /// <summary>
        /// Gets or sets the size on other screens.
        /// </summary>
        public double DefaultSize { get; set; }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return SystemParameters.PrimaryScreenWidth < 1600 ? BasicSize : DefaultSize;
        }
    }
}
