namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares.InventoryUpdate
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StockDetailsView.xaml
    /// </summary>
    public partial class StockDetailsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="StockDetailsView"/> class.
        /// </summary>
        public StockDetailsView()
        {
            // Builds the named elements declared in StockDetailsView.xaml, so fields such as
            // GridViewStockDetails and ButtonCancel are null until this call returns.
            this.InitializeComponent();
        }
        #endregion Constructor
    }
}
