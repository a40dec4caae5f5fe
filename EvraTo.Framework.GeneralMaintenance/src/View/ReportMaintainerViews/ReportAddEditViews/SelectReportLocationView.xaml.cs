using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.GeneralMaintenance.View.ReportMaintainerViews.ReportAddEditViews
{
    /// <summary>
    /// Interaction logic for SelectReportLocationView.xaml
    /// </summary>
    public partial class SelectReportLocationView : UserControl
    {
        /// <summary>
        /// Constructor of Class
        /// </summary>
        public SelectReportLocationView()
        {
            // Loading the markup creates the three radio buttons and the named action buttons
            // before any use.
            InitializeComponent();
        }
    }
}
