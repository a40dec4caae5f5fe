/*
 * Code-behind for a tab's WPF content control, whose constructor only builds the content its XAML
 * declares.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.ViewHistory
{
    /// <summary>
    /// Interaction logic for ViewHistoryManagementResponsibilityTabView.xaml
    /// </summary>
    public partial class ViewHistoryManagementResponsibilityTabView : UserControl
    {
        /// <summary>
        /// Parameterless, so XAML and designers can create the control directly.
        /// </summary>
        public ViewHistoryManagementResponsibilityTabView()
        {
            InitializeComponent();
        }
    }
}
