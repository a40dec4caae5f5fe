/*
 * WPF user control with no code-behind logic beyond loading its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    /// <summary>
    /// Interaction logic for PerformanceMainDetailsView.xaml
    /// </summary>
    public partial class PerformanceMainDetailsView : UserControl
    {
        public PerformanceMainDetailsView()
        {
            // Builds the element tree from XAML before the control is shown.
            this.InitializeComponent();
        }
    }
}
