/*
 * Code-behind for a WPF user control; construction loads the XAML markup and nothing more is
 * defined here.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    /// <summary>
    /// Interaction logic for PerformanceExtendedView.xaml
    /// </summary>
    public partial class PerformanceExtendedView : UserControl
    {
        public PerformanceExtendedView()
        {
            InitializeComponent();
        }
    }
}
