using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Spares
{
    /// <summary>
    /// Interaction logic for SparesStocktakeHistoryTabView.xaml
    /// </summary>
    public partial class SparesStocktakeHistoryTabView : UserControl
    {
        /// <summary>
        /// Constructor SparesStocktakeHistoryTabView
        /// </summary>
        public SparesStocktakeHistoryTabView()
        {
            // Loads the stocktake history grid and its six columns; the named column fields are
            // null before this call.
            InitializeComponent();
        }
    }
}
