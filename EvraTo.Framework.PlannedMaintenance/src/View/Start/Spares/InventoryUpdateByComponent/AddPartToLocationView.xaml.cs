namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdateByComponent
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for AddPartToLocationView.xaml
    /// </summary>
    public partial class AddPartToLocationView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="AddPartToLocationView"/> class.
        /// </summary>
        public AddPartToLocationView()
        {
            // Loads AddPartToLocationView.xaml; any code touching the stock grid, the ROB and
            // vessel stock text boxes or Save must run after this call.
            this.InitializeComponent();
        }
        #endregion Constructor
    }
}
