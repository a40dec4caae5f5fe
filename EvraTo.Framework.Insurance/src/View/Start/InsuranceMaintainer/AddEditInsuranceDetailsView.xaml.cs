/*
 * WPF user control code-behind whose only work is loading its XAML-defined layout when
 * constructed.
 */
namespace EvraTo.Framework.Insurance.View.Start.InsuranceMaintainer {
    
    
    /// <summary>
    /// AddEditInsuranceDetailsView
    /// </summary>
    public partial class AddEditInsuranceDetailsView : System.Windows.Controls.UserControl {
        
        public AddEditInsuranceDetailsView() {
            // Without this call the control's XAML content and named elements are never created.
            InitializeComponent();
        }
    }
}
