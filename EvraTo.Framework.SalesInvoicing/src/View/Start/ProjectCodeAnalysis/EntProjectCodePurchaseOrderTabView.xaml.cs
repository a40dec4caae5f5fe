using System.Windows.Documents;
using System.Windows.Navigation;

using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.SalesInvoicing.View.Start.ProjectCodeAnalysis
{
    /// <summary>
    /// Interaction logic for EntProjectCodePurchaseOrderTabView.xaml 
    /// </summary>
    public partial class EntProjectCodePurchaseOrderTabView
    {
        #region CONSTRUCTORS...

        /// <summary>
        /// Constructor
        /// </summary>
        public EntProjectCodePurchaseOrderTabView()
        {
            // InitializeComponent builds the named grid and columns from the XAML; the hyperlink
            // templates wire Hyperlink_OnRequestNavigate here.
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Process Hyperlink to open it in specified window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            // Both the order and project code hyperlink templates route here, so the handler must
            // work for either column.
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }
    }
}
