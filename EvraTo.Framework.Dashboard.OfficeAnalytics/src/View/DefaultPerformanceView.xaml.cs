/*
 * Code-behind for the default performance control; its constructor only loads the layout declared
 * in the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for DefaultPerformanceView.xaml
    /// </summary>
    public partial class DefaultPerformanceView : UserControl
    {
        public DefaultPerformanceView()
        {
            InitializeComponent();
        }
    }
}
