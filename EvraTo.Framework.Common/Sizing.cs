using System;
using System.Windows;
using System.Windows.Markup;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Gives a font size that follows the screen: the default size, increased by the basic size on screens wider
    /// than full HD.
    /// </summary>
    [MarkupExtensionReturnType(typeof(double))]
    public class Sizing : MarkupExtension
    {
        /// <summary>
        /// Gets or sets the size on a full HD screen.
        /// </summary>
        public double DefaultSize { get; set; }

        /// <summary>
        /// Gets or sets the increase on larger screens.
        /// </summary>
        public double BasicSize { get; set; }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return SystemParameters.PrimaryScreenWidth > 1920 ? DefaultSize + BasicSize : DefaultSize;
        }
    }
}
