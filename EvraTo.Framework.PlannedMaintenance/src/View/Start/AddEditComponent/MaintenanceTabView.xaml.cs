/*
 * Code-behind for a WPF user control that adds no logic of its own and only builds its
 * XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent
{
    /// <summary>
    /// Interaction logic for MaintenanceTabView.xaml
    /// </summary>
    public partial class MaintenanceTabView : UserControl
    {
        public MaintenanceTabView()
        {
            // Loads the markup so its named elements exist once the constructor returns.
            InitializeComponent();
        }
    }
}
