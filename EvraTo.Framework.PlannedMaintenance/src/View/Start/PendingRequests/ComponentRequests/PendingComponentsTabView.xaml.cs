using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.PendingRequests.ComponentRequests
{
    /// <summary>
    /// Interaction logic for PendingComponentsTabView.xaml.
    /// </summary>
    public partial class PendingComponentsTabView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PendingComponentsTabView" /> class.
        /// </summary>
        public PendingComponentsTabView()
        {
            // Loads the XAML that defines the toolbar and the pending components grid. Named
            // elements such as GridViewComponents are null before this.
            this.InitializeComponent();
        }

        #endregion
    }
}
