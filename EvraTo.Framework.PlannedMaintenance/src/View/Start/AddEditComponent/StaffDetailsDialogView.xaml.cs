/*
 * Code-behind for a WPF dialog control with no behaviour beyond building its XAML-defined content
 * when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for StaffDetailsDialogView.xaml
    /// </summary>
    public partial class StaffDetailsDialogView : UserControl
    {
        public StaffDetailsDialogView()
        {
            // Builds the visual tree declared in the markup.
            InitializeComponent();
        }
    }
}
