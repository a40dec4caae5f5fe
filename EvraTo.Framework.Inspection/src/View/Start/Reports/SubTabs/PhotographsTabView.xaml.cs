using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports.SubTabs
{
    /// <summary>
    /// Photographs Tab View Interaction logic.
    /// </summary>
    public partial class PhotographsTabView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the PhotographsTabView class.
        /// </summary>
        public PhotographsTabView()
        {
            // Builds the busy indicator and the photograph content host.
            this.InitializeComponent();
        }
    }
}
