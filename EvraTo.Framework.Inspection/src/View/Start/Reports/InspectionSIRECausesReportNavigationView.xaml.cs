using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for InspectionSIRECausesReportNavigationView.xaml
    /// </summary>
    public partial class InspectionSIRECausesReportNavigationView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="InspectionSIRECausesReportNavigationView"/> class.
        /// </summary>
        public InspectionSIRECausesReportNavigationView()
        {
            // InitializeComponent loads the XAML and wires up named elements such as GridView and
            // ButtonPrint; those fields stay null until this call returns.
            this.InitializeComponent();
        }

        #endregion
    }
}
