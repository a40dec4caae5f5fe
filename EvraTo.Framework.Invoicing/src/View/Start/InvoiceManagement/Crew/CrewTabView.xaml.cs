/*
 * Code-behind for a WPF user control with no logic of its own.
 */
namespace EvraTo.Framework.Invoicing.View.Start.InvoiceManagement.Crew {
    
    
    /// <summary>
    /// CrewTabView
    /// </summary>
    public partial class CrewTabView : System.Windows.Controls.UserControl {

        /// <summary>
        /// CrewTabView
        /// </summary>
        public CrewTabView() {
            // Builds the control from its XAML markup; without this call the control shows
            // nothing.
            this.InitializeComponent();
        }
    }
}
