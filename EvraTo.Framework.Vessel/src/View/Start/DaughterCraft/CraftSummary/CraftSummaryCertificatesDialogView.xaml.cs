using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftSummary
{
    /// <summary>
    /// Interaction logic for CraftSummaryCertificatesDialogView.xaml
    /// </summary>
    public partial class CraftSummaryCertificatesDialogView
    {
        //--------------------------------------------------------------------

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CraftSummaryCertificatesDialogView"/> class.
        /// </summary>
        public CraftSummaryCertificatesDialogView()
        {
            // Builds the elements declared in the XAML, including the busy indicator, filter
            // buttons and certificate grid. Named elements stay null until this call returns, so
            // any setup touching them must follow it.
            InitializeComponent();
        }

        #endregion
    }
}
