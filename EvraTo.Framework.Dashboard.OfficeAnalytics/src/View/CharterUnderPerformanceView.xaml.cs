/*
 * Code-behind for the charter under-performance control; its constructor only loads the layout
 * declared in the matching XAML file.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View
{
    /// <summary>
    /// Interaction logic for CharterUnderPerformanceView.xaml
    /// </summary>
    public partial class CharterUnderPerformanceView : UserControl
    {
        public CharterUnderPerformanceView()
        {
            InitializeComponent();
        }
    }
}
