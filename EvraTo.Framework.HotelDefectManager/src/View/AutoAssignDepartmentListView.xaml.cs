/*
 * Code-behind for the auto-assign department list view. Its constructor only calls
 * InitializeComponent to load the markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View
{
    /// <summary>
    /// Interaction logic for AutoAssignDepartmentListView.xaml
    /// </summary>
    public partial class AutoAssignDepartmentListView : UserControl
    {
        public AutoAssignDepartmentListView()
        {
            this.InitializeComponent();
        }
    }
}
