/*
 * Code-behind for the start view, which takes its view model through the constructor.
 */
using System.Windows.Controls;
using EvraTo.Framework.Maintenance.ViewModel;

namespace EvraTo.Framework.Maintenance.View
{
    /// <summary>
    /// Interaction logic for MaintenanceStartView.xaml
    /// </summary>
    public partial class MaintenanceStartView : UserControl
    {
        public MaintenanceStartView(MaintenanceMainViewModel vm)
        {
            // Set before InitializeComponent so XAML bindings resolve against the view model
            // immediately.
            DataContext = vm;
            InitializeComponent();
        }
    }
}
