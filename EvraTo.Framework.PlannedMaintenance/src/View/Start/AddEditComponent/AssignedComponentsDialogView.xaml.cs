/*
 * Code-behind for a WPF user control; its constructor only loads the elements declared in the
 * matching XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for AssignedComponentsDialogView.xaml
    /// </summary>
    public partial class AssignedComponentsDialogView : UserControl
    {
        public AssignedComponentsDialogView()
        {
            InitializeComponent();
        }
    }
}
