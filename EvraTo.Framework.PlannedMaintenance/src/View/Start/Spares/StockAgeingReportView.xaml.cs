using System.Windows.Controls;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for StockAgeingReportView.xaml
    /// </summary>
    public partial class StockAgeingReportView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor for StockAgeingReportView
        /// </summary>
        public StockAgeingReportView()
        {
            // Loads the busy indicator, header details and history grid; the named text blocks are
            // null until this call completes.
            InitializeComponent();
        }
        #endregion
    }
}
