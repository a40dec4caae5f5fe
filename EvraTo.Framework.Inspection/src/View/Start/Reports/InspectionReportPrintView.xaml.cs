/*
 * WPF user control whose constructor just loads the layout declared in its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports {
    
    /// <summary>
    /// InspectionReportPrintView
    /// </summary>
    public partial class InspectionReportPrintView : UserControl {
        
        public InspectionReportPrintView() {
            // Generated from the XAML, this call creates the child controls and wires named
            // fields.
            InitializeComponent();
        }
    }
}
