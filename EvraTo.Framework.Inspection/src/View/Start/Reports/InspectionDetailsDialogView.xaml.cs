/*
 * WPF user control with no logic of its own; everything it shows comes from its XAML markup.
 */
using System.Windows.Controls;

namespace EvraTo.Framework.Inspection.View.Start.Reports {
    
    /// <summary>
    /// InspectionDetailsDialogView
    /// </summary>
    public partial class InspectionDetailsDialogView : UserControl {
        
        public InspectionDetailsDialogView() {
            // Loads and connects the markup-defined elements, so it must run before any named
            // element is touched.
            InitializeComponent();
        }
    }
}
