/*
 * Code-behind for a WPF view whose base type comes from its XAML root element.
 */
#region NameSpaces

using System.Windows;

#endregion

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    public partial class MainEnginePerformanceStartView
    {
        #region Constructors/Destructor

        /// <summary>
        /// Builds the visual tree declared in the paired XAML markup.
        /// </summary>
        public MainEnginePerformanceStartView() { InitializeComponent(); }
        #endregion
    }
}
