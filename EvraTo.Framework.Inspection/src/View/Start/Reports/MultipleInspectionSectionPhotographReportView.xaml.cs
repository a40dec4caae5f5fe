using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports
{
    /// <summary>
    /// Interaction logic for MultipleInspectionSectionPhotographReportView.xaml
    /// </summary>
    public partial class MultipleInspectionSectionPhotographReportView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the 
        /// <see cref="MultipleInspectionSectionPhotographReportView"/> class.
        /// </summary>
        public MultipleInspectionSectionPhotographReportView()
        {
            // The date pickers, search button and previous inspections grid with its select column
            // exist only once this call has loaded the markup.
            this.InitializeComponent();
        }

        #endregion
    }
}
