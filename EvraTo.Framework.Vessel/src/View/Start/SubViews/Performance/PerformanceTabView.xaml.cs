/*
 * WPF user control whose visuals and bindings are all declared in XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Performance
{
    /// <summary>
    /// Interaction logic for PerformanceTabView.xaml
    /// </summary>
    public partial class PerformanceTabView : UserControl
    {
        public PerformanceTabView()
        {
            // Must run in the constructor so the XAML content exists.
            this.InitializeComponent();
        }
    }
}
