/*
 * Code-behind for a dialog's WPF content control, which only loads the layout declared in its
 * XAML.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.AddEditManagement.ViewHistory
{
    /// <summary>
    /// Interaction logic for ViewHistoryManagementDialogView.xaml
    /// </summary>
    public partial class ViewHistoryManagementDialogView : UserControl
    {
        public ViewHistoryManagementDialogView()
        {
            // Generated loader that parses the XAML and assigns the named element fields.
            InitializeComponent();
        }
    }
}
