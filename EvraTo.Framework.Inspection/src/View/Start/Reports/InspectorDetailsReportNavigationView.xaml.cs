using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for InspectorDetailsReportNavigationView.xaml
    /// </summary>
    public partial class InspectorDetailsReportNavigationView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="InspectorDetailsReportNavigationView"/> class.
        /// </summary>
        public InspectorDetailsReportNavigationView()
        {
            // The named pickers and combo boxes are only created when the markup loads here, so
            // any setup that reads them belongs after this call.
            this.InitializeComponent();
        }

        #endregion
    }
}
