/*
 * WPF user control code-behind that only loads its XAML-defined layout.
 */
namespace EvraTo.Framework.GrossPayroll.View.Start {
    using System.Windows;
    using System.Windows.Controls;
    
    /// <summary>
    /// GrossPayrollStartView
    /// </summary>
    public partial class GrossPayrollStartView: UserControl {
        
        /// <summary>
        /// GrossPayrollStartView
        /// </summary>
        public GrossPayrollStartView() {
            // Builds the element tree from the XAML; skipping it leaves the control empty.
            this.InitializeComponent();
        }
    }
}
