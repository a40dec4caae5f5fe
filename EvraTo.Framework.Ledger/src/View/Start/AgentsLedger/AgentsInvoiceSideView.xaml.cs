using System.Windows.Controls;
namespace EvraTo.Framework.Ledger.View.Start.AgentsLedger
{
    /// <summary>
    /// This class is the UI component for AgentsInvoiceSideView.xaml
    /// </summary>
    public partial class AgentsInvoiceSideView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="AgentsInvoiceSideView"/> class.
        /// </summary>
        public AgentsInvoiceSideView()
        {
            // Loads the linked advances grid and the comparison grid, each in its own row of equal
            // height.
            InitializeComponent();
        }

        #endregion
    }
}
