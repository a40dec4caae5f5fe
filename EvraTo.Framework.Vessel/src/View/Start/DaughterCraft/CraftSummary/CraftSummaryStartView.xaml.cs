using System.Windows.Controls;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Vessel.View.Start.DaughterCraft.CraftSummary
{
    /// <summary>
    /// Interaction logic for CraftSummaryStartView.xaml
    /// </summary>
    public partial class CraftSummaryStartView : UserControl
    {
        //---------------------------------------------------------------------

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CraftSummaryStartView"/> class.
        /// </summary>
        public CraftSummaryStartView()
        {
            // Creates the ribbon, toolbar and craft grid from the XAML. Named elements stay null
            // until this call completes.
            InitializeComponent();
        }

        #endregion
    }
}
