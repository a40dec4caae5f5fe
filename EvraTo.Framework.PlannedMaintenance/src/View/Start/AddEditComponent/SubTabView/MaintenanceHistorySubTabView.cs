namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    using System.Windows.Controls;

    /// <summary>
    /// Component - Maintenance History - View
    /// </summary>
    public partial class MaintenanceHistorySubTabView : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MaintenanceHistorySubTabView()
        {
            // Loads the XAML-defined tab layout and bindings; without this call the control
            // renders empty and named elements stay null.
            this.InitializeComponent();
        }
    }
}
