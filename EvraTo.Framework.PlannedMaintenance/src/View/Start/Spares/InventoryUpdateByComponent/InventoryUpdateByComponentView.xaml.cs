namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdateByComponent
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for InventoryUpdateByComponentView.xaml
    /// </summary>
    public partial class InventoryUpdateByComponentView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="InventoryUpdateByComponentView"/> class.
        /// </summary>
        public InventoryUpdateByComponentView()
        {
            // Loads the markup, including the spare list grid, its context menu and the search
            // checkboxes, which stay null until this call completes.
            this.InitializeComponent();
        }
        #endregion Constructor
    }
}
