/*
 * Code-behind for a WPF user control that holds no logic of its own.
 */
#region NameSpaces

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    public partial class MainEnginePerformanceStartItemView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Builds the visual tree declared in the paired XAML markup.
        /// </summary>
        public MainEnginePerformanceStartItemView() { InitializeComponent(); }
        #endregion
    }
}
