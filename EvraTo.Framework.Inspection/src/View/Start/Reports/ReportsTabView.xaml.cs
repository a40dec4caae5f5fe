using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for ReportsTabView.xaml
    /// </summary>
    public partial class ReportsTabView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportsTabView"/> class.
        /// </summary>
        public ReportsTabView()
        {
            // Loading the markup here creates the busy indicator and the tab control; tabs cannot
            // be added before this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
