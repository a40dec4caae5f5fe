using System.Windows.Controls;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component
{
    /// <summary>
    /// Interaction logic for RetrieveComponentView.xaml
    /// </summary>
    public partial class RetrieveComponentView : UserControl
    {
        /// <summary>
        /// initialises instance for RetrieveComponentView class
        /// </summary>
        public RetrieveComponentView()
        {
            // Loads the read-only grid of deleted components before any of its columns are used.
            this.InitializeComponent();
        }
    }
}
