/*
 * Side list filter control code-behind; construction only loads the XAML layout that defines it.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Dashboard.OfficeAnalytics.View.Filters
{
    /// <summary>
    /// Interaction logic for SideListFilterView.xaml
    /// </summary>
    public partial class SideListFilterView : UserControl
    {
        public SideListFilterView()
        {
            InitializeComponent();
        }
    }
}
