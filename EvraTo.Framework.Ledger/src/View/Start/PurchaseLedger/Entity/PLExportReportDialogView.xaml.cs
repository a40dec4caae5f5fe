using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Ledger.View.Start.PurchaseLedger.Entity
{
    /// <summary>
    /// Dialog for Entity purchase ledger export report
    /// </summary>
    public partial class PLExportReportDialogView : UserControl
    {
        #region Constructor (s)

        /// <summary>
        /// Create a new instance of the <see cref="PLExportReportDialogView"/>
        /// </summary>
        public PLExportReportDialogView()
        {
            // Creates the busy indicator, request fields and buttons from the XAML. Any code that
            // reads the date pickers or combo boxes must run after this call.
            this.InitializeComponent();
        }

        #endregion

    }
}
