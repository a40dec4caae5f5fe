using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftSummary
{
    /// <summary>
    /// Interaction logic for CraftSummaryInspectionDialogView.xaml
    /// </summary>
    public partial class CraftSummaryInspectionDialogView
    {
        //---------------------------------------------------------------------

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CraftSummaryInspectionDialogView"/> class.
        /// </summary>
        public CraftSummaryInspectionDialogView()
        {
            // Loads the XAML tree for the inspection dialog. Named elements such as the grid and
            // the Outstanding filter can be used only after this call.
            InitializeComponent();
        }

        #endregion
    }
}
