using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftSummary
{
    /// <summary>
    /// Interaction logic for CraftSummaryDefectsDialogView.xaml
    /// </summary>
    public partial class CraftSummaryDefectsDialogView
    {
        //---------------------------------------------------------------------

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CraftSummaryDefectsDialogView"/> class.
        /// </summary>
        public CraftSummaryDefectsDialogView()
        {
            // Loads the XAML tree for the defects dialog. Named elements such as the grid and the
            // filter buttons can be used only after this call.
            InitializeComponent();
        }

        #endregion
    }
}
