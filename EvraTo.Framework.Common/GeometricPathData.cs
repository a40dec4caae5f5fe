using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Gives the icon geometry of a standard button: the application resource "&lt;Option&gt;Geometry".
    /// </summary>
    [MarkupExtensionReturnType(typeof(Geometry))]
    public class GeometricPathData : MarkupExtension
    {
        /// <summary>
        /// Creates the extension without option.
        /// </summary>
        public GeometricPathData()
        {
        }

        /// <summary>
        /// Creates the extension for an option.
        /// </summary>
        public GeometricPathData(ButtonOptions option)
        {
            Option = option;
        }

        /// <summary>
        /// Gets or sets the button option.
        /// </summary>
        [ConstructorArgument("option")]
        public ButtonOptions Option { get; set; }

        /// <inheritdoc />
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var key = Option + "Geometry";
            var resource = Application.Current?.TryFindResource(key);
            return resource as Geometry ?? Geometry.Empty;
        }
    }
}
